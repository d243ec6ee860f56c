/*
 * Handles the server's request to sell land when a player cannot cover a toll, within a single
 * Update. It first refreshes the player's countdown from LimitTime, then tests the sell bit of
 * State. For the local user with the bit set, it builds a list of distinct board blocks priced
 * from SellList and queues CActionTollLackChoice with the money figures. Without the bit, it
 * answers the server with LandSell(2, null). Any other player only shows a selling balloon.
 */
using System;
using System.Collections.Generic;

namespace dalmeTra.BlueMarbleM.Client
{
    /// <summary>
    /// 땅 매각 처리(ServerState변경) : 톨비 부족
    /// </summary>
    public sealed class CActionPvpLandSell : CActionBase
    {
        public CActionPvpLandSell() : base()
        {
            Command = GlobalDefine.Net.Command.Server.Play.LandSell;
            Init(ActionQueueType.ByOrder, ActorType.None, ActorType.None, null);
        }

        public override void Enter()
        {
        }

        public override bool Update(float deltaTime)
        {
            PacketEvent packetEvent = (PacketEvent)Params[0];
            ResponseLandSell response = ResponseGame.Create<ResponseLandSell>(packetEvent);

            GameController.Instance.SetGageTime(response.UserId, response.LimitTime);

            long UId = response.UserId;
            int State = response.State;
            long LackOfMoney = response.LackOfMoney;

            bool bLackTimeOut = false;
            // Only the SELL_STATE_BIT_SELL bit is tested; the other bits of State have no effect
            // here.
            if ((State & H_SERVERPACKET.SELL_STATE_BIT_SELL) != 0)
            {
                bLackTimeOut = true;
            }

            CNetPlayer player = (CNetPlayer)GameController.Instance.GetPlayerByTurn(UId);
            if (player != null)
            {
                if (player.IsUserPlayer == true)
                {
                    if (bLackTimeOut == true)
                    {
                        List<CBlock> _list = new List<CBlock>();
                        // A missing SellList still queues the choice action, with an empty block
                        // list.
                        if (response.SellList != null)
                        {
                            for (int i = 0; i < response.SellList.Count; ++i)
                            {
                                // Entries are looked up by board coordinate. Unknown ids and
                                // blocks already listed are skipped, so the first price given for
                                // a block wins.
                                CBlock _block = SingletonGO<LandMGR>.Instance.GetLandByBoardCoord(response.SellList[i].LandId);
                                if (_block == null)
                                    continue;

                                if (_list.Contains(_block) == true)
                                    continue;

                                _block.PriceForPVP = response.SellList[i].Price;
                                _list.Add(_block);
                            }
                        }

                        // The parameter order is LackOfMoney, block list, AbleLoan, AbleSell,
                        // NeedGold, ChargeMoney. AbleLoan comes before AbleSell, unlike the field
                        // order in ResponseLandSell.
                        SingletonGO<ActionMGR>.Instance.RequestAction(typeof(CActionTollLackChoice),
                        new object[] { LackOfMoney, _list, response.AbleLoan, response.AbleSell, response.NeedGold, response.ChargeMoney },
                        player, null, ActionQueueType.ByOrder);
                    }
                    else
                    {
                        PacketSend.LandSell(2, null);
                    }
                }
                else
                {
                    player.ShowBalloon(CPlayer.eBaloonType.SELL_CITY);// 말풍선
                }
            }

            return true;
        }
        public class ResponseLandSell
        {
            public List<ResponseLandSell.LandSellData> SellList;

            public long LackOfMoney;
            public int LimitTime;
            public int State;
            public long UserId;

            public int AbleSell;
            public int AbleLoan;
            public long NeedGold;
            public long ChargeMoney;

            public class LandSellData
            {
                public int LandId;
                public int Price;
            }
        }
    }
}
