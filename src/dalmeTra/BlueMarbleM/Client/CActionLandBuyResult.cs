/*
 * Finishes the client side of a land purchase result. Enter clears the current player's balloon
 * and closes the active UI, then marks the action done, so the queue moves on at the first Update.
 */
using System;
using UnityEngine;

namespace dalmeTra.BlueMarbleM.Client
{
    /// <summary>
    /// 랜드 구입 결과 처리
    /// </summary>
    public sealed class CActionLandBuyResult : CActionBase
    {
        private bool finished = false;

        public CActionLandBuyResult()
            : base()
        {
            Command = GlobalDefine.Net.Command.Server.Play.BuyResult;
            Init(ActionQueueType.ByOrder, ActorType.None, ActorType.None, null);
        }

        public override void Enter()
        {
            Action();
        }

        public override bool Update(float deltaTime)
        {
            return finished;
        }

        private void Action()
        {
            CNetPlayer player = GameController.Instance.CurrentPlayer;
            if (player != null)
            {
                player.ShowBalloon(CPlayer.eBaloonType.NONE, true);
                // BuyQuery UI 강제 종료
                SingletonGO<GuiMGR>.Instance.DestoryActiveUI();
            }

            // This is set even when there is no current player, so the action always completes on
            // its first Update.
            finished = true;
        }
    }
}
