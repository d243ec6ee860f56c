/*
 * An action queued in order by the game for the active player. Its Enter does nothing, and it
 * reports done on its first Update. When CTurnObject runs it, the action is entered on one call
 * and released on the next.
 */
namespace dalmeTra.BlueMarbleM.Client
{
    /// <summary>
    /// 더블로 인한 페이즈 추가
    /// </summary>
    public sealed class CActionAddPhaseByDouble : CActionBase
    {
        public CActionAddPhaseByDouble()
        {
            Init(ActionQueueType.ByOrder, ActorType.Game, ActorType.PlayerActive, null);
        }

        public override void Enter()
        {
            // No-Operation.
        }

        public override bool Update(float _deltaTime)
        {
            return true;
        }
    }
}
