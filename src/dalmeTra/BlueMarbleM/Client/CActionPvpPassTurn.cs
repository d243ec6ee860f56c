/*
 * Turn-pass action that does nothing on Enter and reports finished on its first Update, so it only
 * takes one slot in the ordered queue.
 */
namespace dalmeTra.BlueMarbleM.Client
{
    /**
     * @brief 턴 패스
     */
    public sealed class CActionPvpPassTurn : CActionBase
    {
        public CActionPvpPassTurn()
            : base()
        {
            Init(ActionQueueType.ByOrder, ActorType.None, ActorType.None, null);
        }

        public override void Enter()
        {
        }

        public override bool Update(float deltaTime)
        {
            return true;
        }
    }
}
