/*
 * Handles a toll payment packet within one Update. It refreshes the player's countdown, reads the
 * landing tile and payment figures, and hands them to the player's MakeDecision for the
 * pay-for-land case. What happens next is left to that player object.
 */
using System;
// PacketEvent.Param : server message Json based

namespace dalmeTra.BlueMarbleM.Client
{
    /// <summary>
    /// 통행료 지불 처리
    /// </summary>
    public sealed class CActionPvpPayTollFee : CActionBase
    {
        public CActionPvpPayTollFee() : base()
        {
            Init(ActionQueueType.ByOrder, ActorType.None, ActorType.None, null);
        }

        public override void Enter()
        {
        }

        public override bool Update(float deltaTime)
        {
            PacketEvent packetEvent = (PacketEvent)Params[0];
            ResponsePayTollFee response = ResponseGame.Create<ResponsePayTollFee>(packetEvent);

            GameController.Instance.SetGageTime(response.UserId, response.LimitTime);

            CPlayer player = GameController.Instance.GetPlayerByTurn(response.UserId);
            int landId = response.LandId;
            int countOfFreePass = response.ActionParam.CountOfFreePass;
            int goldKey = response.ActionParam.GoldKey;
            int moneyForPay = response.ActionParam.MoneyForPay;
            int afterMoney = response.ActionParam.AfterMoney;

            // The land id is a board coordinate here, so it is looked up with GetLandByBoardCoord
            // rather than by city index.
            CBlock block = SingletonGO<LandMGR>.Instance.GetLandByBoardCoord(landId);
            // The argument array order is block, free-pass count, gold key, money to pay, money
            // after paying.
            player.MakeDecision(CPlayer.ePlayerDecision.WHAT_TO_DO_WHEN_SHOULD_PAY_FOR_LAND,
                new object[] { block, countOfFreePass, goldKey, moneyForPay, afterMoney });

            return true;
        }

        private class ResponsePayTollFee
        {
            public ResponsePayTollFee.ParamData ActionParam;
            public int LandId;
            public int LimitTime;
            public long UserId;

            [Serializable]
            public class ParamData
            {
                public int AfterMoney;
                public int CountOfFreePass;
                public int GoldKey;
                public int MoneyForPay;
                public int UnableEscapePay;
                public int TxtCodeReason;
            }
        }
    }
}
