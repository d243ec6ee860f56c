/*
 * Applies the outcome of a target selection. For a holder pick made on another user's turn, it
 * highlights the chosen player's HUD. In team PvP it also shows the dice button when that HUD is
 * player 4. Touch on the player bars is then disabled whoever made the pick, and the action ends
 * in one frame.
 */
using UnityEngine;

namespace dalmeTra.BlueMarbleM.Client
{
    public sealed class CActionPvpSelectTargetResult : CActionBase
    {
        public CActionPvpSelectTargetResult()
        {
            Command = H_SERVERPACKET.GA_SELECT_TARGETRESULT_S2AC;
            this.Init(ActionQueueType.ByOrder, ActorType.None, ActorType.None, null);
        }

        // Use this for initialization
        override public void Enter()
        {

        }

        // Update is called once per frame
        override public bool Update(float deltaTime)
        {
            PacketEvent packetEvent = (PacketEvent)Params[0];
            ResponseSelectTargetResult response = ResponseGame.Create<ResponseSelectTargetResult>(packetEvent);
            CNetPlayer targetPlayer = (CNetPlayer)GameController.Instance.GetPlayerByTurn(response.UserId);

            // Any other SelectType is ignored.
            if (response.SelectType == 1/*Holders*/)
            {
                if (targetPlayer.IsUserPlayer == false)
                {
                    // SelectValue holds the chosen player's id and goes through the same lookup as
                    // UserId.
                    CPlayer selectedPlayer = GameController.Instance.GetPlayerByTurn(response.SelectValue);
                    selectedPlayer.HudInstance.SelectPlayer();
                    if (SingletonGO<TeamMGR>.Instance.isTeamPVP && selectedPlayer.HudInstance.IsPlayer4)
                        SingletonGO<DiceMGR>.Instance.diceBtnUI.gameObject.SetActive(true);
                }

                GameController.Instance.DisableTouchPlayerBars();
            }
            return true;
        }
    }
}
