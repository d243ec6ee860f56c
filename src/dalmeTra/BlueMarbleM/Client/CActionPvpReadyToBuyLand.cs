/*
 * Handles the server's ready-to-buy-land packet. In a single Update it parses the response, starts
 * the turn gauge for the deciding player, shows a buy balloon over other users, and passes the
 * purchase options and discount to the player's MakeDecision.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace dalmeTra.BlueMarbleM.Client
{
    public class CActionPvpReadyToBuyLand : CActionBase
    {
        public class ResponseReadyToBuyLand
        {
            [System.Serializable]
            public class BuyData
            {
                public Int32 DcPrice;
                public Int32 Level;
                public Int32 Price;
                public Int32 State;
            }

            /// <summary>
            /// One entry per purchasable option. When the list is null or empty, no decision is
            /// requested.
            /// </summary>
            public List<BuyData> BuyList;
            public Int32 Discount;
            public Int32 LandId;
            public Int32 LimitTime;
            public Int64 UserId;
        }

        public CActionPvpReadyToBuyLand()
        {
            Command = H_SERVERPACKET.VA_RES_BUYLAND_S2AC;
            this.Init(ActionQueueType.ByOrder, ActorType.None, ActorType.None, null);
        }

        // Use this for initialization
        override public void Enter()
        {

        }

        // Update is called once per frame
        override public bool Update(float deltaTime)
        {
            // All the work runs in Update rather than Enter, and Update returns true, so the
            // action ends on its first frame.
            PacketEvent packetEvent = (PacketEvent)Params[0];
            ResponseReadyToBuyLand response = ResponseGame.Create<ResponseReadyToBuyLand>(packetEvent);
            GameController.Instance.SetGageTime(response.UserId, response.LimitTime);

            CPlayer targetPlayer = GameController.Instance.GetPlayerByTurn(response.UserId);

            // The cast requires a CNetPlayer. The balloon appears only when another user is
            // deciding.
            if (((CNetPlayer)targetPlayer).IsUserPlayer == false)
            {
                //타유저일떄 건설 가능여부를 선택합니다.
                targetPlayer.ShowBalloon(CPlayer.eBaloonType.BUY_CITY);
            }

            // This is skipped when nothing can be bought, though the gauge and balloon above are
            // still set. Otherwise MakeDecision gets the block, the raw BuyList and Discount.
            if (response.BuyList != null && response.BuyList.Count > 0)
            {
                CBlock targetBlock = SingletonGO<LandMGR>.Instance.GetLandByBoardCoord(response.LandId);
                targetPlayer.MakeDecision(CPlayer.ePlayerDecision.WHAT_TO_DO_WHEN_CAN_BUY_FOR_LAND, targetBlock, response.BuyList, response.Discount);
            }
            return true;
        }
    }
}
