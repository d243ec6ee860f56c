/*
 * Handles a take-over offer. Update parses the land, full price, discounted price and time limit,
 * and starts the deciding player's gauge. It shows a take-over balloon when another user is
 * deciding. It then hands the block and both prices to MakeDecision for every player, local or
 * not, and ends in one frame.
 */
using System;
using UnityEngine;

namespace dalmeTra.BlueMarbleM.Client
{
    public sealed class CActionPvpTakeOver : CActionBase
    {
        private sealed class ResponseTakeOver
        {
            public Int32 DcPrice;
            public Int32 LandId;
            public Int32 LimitTime;
            public Int32 Price;
            public Int64 UserId;
        }

        public CActionPvpTakeOver()
        {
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
            ResponseTakeOver response = ResponseGame.Create<ResponseTakeOver>(packetEvent);
            GameController.Instance.SetGageTime(response.UserId, response.LimitTime);
            CNetPlayer targetPlayer = (CNetPlayer)GameController.Instance.GetPlayerByTurn(response.UserId);

            int LandId = response.LandId;
            int takeOverFee = response.Price;
            int DcPrice = response.DcPrice;

            CBlock block = SingletonGO<LandMGR>.Instance.GetLandByBoardCoord(LandId);

            //타유저일때 인수 가능여부를 선택합니다.
            if (targetPlayer.IsUserPlayer == false)
            {

                targetPlayer.ShowBalloon(CPlayer.eBaloonType.TAKE_OVER);
            }

            // The argument order is block, full fee, then discounted price.
            targetPlayer.MakeDecision(CPlayer.ePlayerDecision.WHAT_TO_DO_TO_TAKE_OVER, block, takeOverFee, DcPrice);

            return true;
        }
    }
}
