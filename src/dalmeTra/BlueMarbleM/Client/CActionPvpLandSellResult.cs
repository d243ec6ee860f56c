/*
 * Closes the toll-shortage sell phase for one player within a single Update. It refreshes the
 * player's countdown, tells LandMGR the shortage has ended, and runs bankruptcy when Action is 2.
 * Bankruptcy updates the HUD, clears the balloon and calls the player's Bankrupt. MarbleShock then
 * decides, from the player count and who is bankrupt, whether to show a Marble Shock toast naming
 * the player.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
// PacketEvent.Param : server message Json based

namespace dalmeTra.BlueMarbleM.Client
{
    /// <summary>
    /// 땅 매각 처리(ServerState변경) : 톨비 부족 후
    /// </summary>
    public sealed class CActionPvpLandSellResult : CActionBase
    {
        public CActionPvpLandSellResult() : base()
        {
            Init(ActionQueueType.ByOrder, ActorType.None, ActorType.None, null);
        }

        public override void Enter()
        {
        }

        public override bool Update(float deltaTime)
        {
            PacketEvent packetEvent = (PacketEvent)Params[0];
            ResponseLandSellResult response = ResponseGame.Create<ResponseLandSellResult>(packetEvent);

            GameController.Instance.SetGageTime(response.UserId, response.LimitTime);

            CPlayer player = GameController.Instance.GetPlayerByTurn(response.UserId);
            SingletonGO<LandMGR>.Instance.SetForTollLackEnd(player);
            // Only an Action value of 2 leads to bankruptcy; any other value just ends the sell
            // phase.
            if (response.Action == 2)
                Bankrupt(player);

            return true;
        }

        /// <summary>
        /// 서버에서 허가된 파산 처리
        /// </summary>
        /// <param name="targetPlayer"></param>
        private void Bankrupt(CPlayer targetPlayer)
        {
            // 서버에서 파산 허가
            if (targetPlayer == null)
                return;

            targetPlayer.HudInstance.SetBankruptcy(); // HUD UI로 말풍선 처리
            targetPlayer.ShowBalloon(CPlayer.eBaloonType.NONE, true);
            targetPlayer.Bankrupt(null);
            MarbleShock(targetPlayer);
        }

        /// <summary>
        /// 파산 선언을 했을 경우, 인원 수에 따른 특수 상황을 출력한다.
        /// </summary>
        /// <param name="targetPlayer"></param>
        private void MarbleShock(CPlayer targetPlayer)
        {
            if (targetPlayer == null)
                return;

            List<CPlayer> _players = GameController.Instance.Players;
            // A missing or empty player list ends the check before any counting.
            if (_players == null || _players.Count <= 0)
                return;

            // 2인 이하에서는 출력하지 않음
            if (_players.Count <= 2)
                return;

            // Every non-null player flagged IsBankrupted is counted, not only the target.
            List<CPlayer> myBankrupts = _players.FindAll(target => target != null && target.IsBankrupted);
            if (myBankrupts == null || myBankrupts.Count < 0)
                return;

            // @ 4인 팀전 기준
            if (_players.Count >= 4)
            {
                // With four or more players, the toast is skipped when bankrupt players exceed
                // NumberOfTeamMembers. When the count equals it, the toast is skipped if the first
                // two bankrupt players in list order are teammates.
                if (myBankrupts.Count > GlobalDefine.TeamMGR.NumberOfTeamMembers)
                {
                    return;
                }
                else if (myBankrupts.Count >= GlobalDefine.TeamMGR.NumberOfTeamMembers)
                {
                    // (4인 팀전) 파산한 두 유저가 같은 팀인 경우 출력하지 않음
                    CPlayer myBankrupt1 = myBankrupts[0];
                    CPlayer myBankrupt2 = myBankrupts[1];
                    if (SingletonGO<TeamMGR>.Instance.IsTeammates(myBankrupt1, myBankrupt2) == true)
                    {
                        return;
                    }
                }
            }
            // @ 3인 팀전 기준
            else if (_players.Count >= 3)
            {
                // With exactly three players the limit is NumberOfLastOpponentLimit_LandMortgage
                // instead. A count at or below that limit shows the toast.
                if (myBankrupts.Count > GlobalDefine.TeamMGR.NumberOfLastOpponentLimit_LandMortgage)
                {
                    return;
                }
            }

            /// --------------------------------------
            /// 전광판 UI(프리팹) 활용
            /// --------------------------------------
            Debug.LogFormat("<br><color=#FF2255>CActionPvpLandSellResult.MarbleShock() : Marble shock! Count = {0}</color></br>", myBankrupts.Count);
            string message = SingletonGO<StrMGR>.Instance.GetString(GlobalDefine.ExcelBase.StringTableDefine.UI,
                                                                     (int)GlobalDefine.ExcelBase.UIStrIndex.UIStr_MarbleShock);
            // The UI string is a format pattern, and targetPlayer.name fills its {0} placeholder.
            string finalMsg = string.Format(message, targetPlayer.name);
            // Shown as a MarbleShock-type toast for 2 seconds.
            SingletonGO<ViewControllerMGR>.Instance.ShowToast(finalMsg,
                                                              0,
                                                              Global.ToastType.MarbleShock,
                                                              2f);
        }
    }
}
