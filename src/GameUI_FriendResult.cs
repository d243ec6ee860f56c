/*
 * Shows the end-of-match result screen for friend or simulated battles and exits the game when
 * confirmed. Init picks the root object, the reward-battle limit from the system table and the
 * reward title by simulation mode and game mode. It logs analytics for non-simulation games, then
 * calls ShowUI when result data is present. ShowUI fills each rank row from the result's user
 * list, matched to network player info by user id, and chooses team or individual ranking. It also
 * writes the win streak, remaining reward battles and gold. A reconnecting client exits at once
 * instead of waiting for OK.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityHelper;
using dalmeTra.BlueMarbleM.Client.UI;

/// <summary>
///  PVP 결과
/// </summary>
public sealed class GameUI_FriendResult : ViewController
{
    [System.Serializable]
    public class RankUI
    {
        public GameObject rootSingle;
        public List<UISprite> rankUIList;

        public GameObject rootTeam;
        public UISprite m_WinTeam;
        public UISprite m_LoseTeam;

        /// <summary>
        /// The team layout is used only when the given team is not NONE and the match is team PVP.
        /// Otherwise individual slots are shown for the first PlayerCount entries; for example,
        /// with three players slots 0 to 2 are active and any later slot is hidden.
        /// </summary>
        public void SetRankUI(int winerTeam)
        {
            bool bTeamVeiw = winerTeam != H_TEAM.NONE && SingletonGO<TeamMGR>.Instance.isTeamPVP;

            rootSingle.SetActive(!bTeamVeiw);
            rootTeam.SetActive(bTeamVeiw);

            if (bTeamVeiw)
            {
                // Any winning team other than BLUE counts as the marble team, so the loser icon is
                // always the opposite one.
                m_WinTeam.spriteName   = winerTeam == H_TEAM.BLUE   ? GameUI_FriendResult.ICON_TEAM_BLUE : GameUI_FriendResult.ICON_TEAM_MARBLE;
                m_LoseTeam.spriteName  = winerTeam == H_TEAM.BLUE   ? GameUI_FriendResult.ICON_TEAM_MARBLE : GameUI_FriendResult.ICON_TEAM_BLUE;
            }
            else
            {
                int userCount = GameController.Instance.PlayerCount;
                for (int index = 0; index < rankUIList.Count; index++)
                {
                    rankUIList[index].gameObject.SetActive(index < userCount);
                }
            }
        }
    }

    private const string ICON_TEAM_BLUE = "deco_result_blueteam";
    private const string ICON_TEAM_MARBLE = "deco_result_marbleteam";


    #region Fields

    [SerializeField]
    private RankUI rankUI;

    public GameObject winStreakObj;
    public UILabel m_WinCnt;
    public UILabel FriendBattleCnt;
    public UILabel GoldGain;

    public GameObject FreindlyRootObj;
    public GameObject RankingRootObj;

    private FriendResultInfo resultInfo;

    [SerializeField]
    private UILabel rewardTitleLabel;

    #endregion

    #region Methods

    /// <summary>
    /// Rows are filled in order from resultInfo.userInfoList; rows beyond the user count stay
    /// hidden.
    /// </summary>
    public List<ItemUI_PvpResultRank> rankList = new List<ItemUI_PvpResultRank>();
    /// <summary>
    /// The starting value of 10 is replaced in Init by the system-table value for the current mode.
    /// </summary>
    private int BattleCntLimit = 10;

    public void Init(FriendResultInfo resultInfo)
    {
        if (this.winStreakObj != null)
        {
            this.winStreakObj.SetActive(false);
        }

        // Non-simulation games use the social PVP limit and title 223. Simulation uses the AI PVP
        // limit and title 226, and shows the ranking root only in Pvp game mode.
        if (SingletonGO<AppMGR>.Instance.IsSimulationMode == false)
        {
            this.FreindlyRootObj.SetActive(true);
            this.BattleCntLimit = SingletonGO<TableMGR>.Instance.SystemInfoData.FindFromId("SOCIAL_PVP_REWARD_LIMIT");
            this.rewardTitleLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 223);
        }
        else
        {
            if (SingletonGO<AppMGR>.Instance.GameMode == GameController.GameMode.Pvp)
            {
                RankingRootObj.SetActive(true);
            }
            else
            {
                this.FreindlyRootObj.SetActive(true);
            }
            this.BattleCntLimit = SingletonGO<TableMGR>.Instance.SystemInfoData.FindFromId("AIPVP_PLAYER_REWARD_LIMIT");
            this.rewardTitleLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 226);
        }

        // With a null resultInfo only the roots, limit and title above are set, and ShowUI is
        // skipped.
        if (resultInfo != null)
        {
            this.resultInfo = resultInfo;

            var userCount = resultInfo.userInfoList.Count; // 인원 수
            var resultType = resultInfo.ResultType; // 1 : 정상 종료 / 2 : 망함
            var turn = resultInfo.LastTurn; //승패를 가른 턴
            var playTime = resultInfo.PlayTime; // 게임 시간
            var winner = resultInfo.IsWin; // 승리 여부


            if (SingletonGO<AppMGR>.Instance.IsSimulationMode == false)
            {
                UnityHelper.MonoSingleton<AnalyticsManager>.Instance.EnterSocialBattleResult();                                                                              // 소셜배틀 결과 진입
                UnityHelper.MonoSingleton<AnalyticsManager>.Instance.SocialResult(SingletonGO<TeamMGR>.Instance.isTeamPVP, SingletonGO<AppMGR>.Instance.SettingInfo, userCount, winner, resultType, turn, playTime); // 소셜배틀 종료
            }

            this.ShowUI();
        }
    }

    private void ShowUI()
    {
        var netPlayerInfoList = SingletonGO<AppMGR>.Instance.PlayerInfos;
        var userInfoList = this.resultInfo.userInfoList;

        var winCount = this.resultInfo.WinCount;
        var getGold = this.resultInfo.GetGold;

        for (int index = 0; index < rankList.Count; index++)
        {
            rankList[index].rootObj.SetActive(false);

            if (index < userInfoList.Count)
            {
                // Find returns null when no network player has this user id, and that null is
                // passed on to the row's Init.
                var data = netPlayerInfoList.Find(item => item.UserId == userInfoList[index].UserId);

                rankList[index].Init(userInfoList[index], data);
                rankList[index].ShowBattlePtAni();
            }
        }

        // The first user entry's team decides the layout, so this requires at least one user
        // entry.
        this.rankUI.SetRankUI(userInfoList[0].Team);


        if (this.winStreakObj != null)
        {
            this.m_WinCnt.text = winCount.ToString();
            this.winStreakObj.SetActive(winCount != 0);
        }

        if (this.FriendBattleCnt != null)
        {
            int usecnt = 0;
            if (SingletonGO<AppMGR>.Instance.IsSimulationMode == false)
            {
                usecnt = this.resultInfo.FriendBattleCnt;
            }
            else
            {
                usecnt = this.resultInfo.AiBattleUseCnt;
            }

            // The used count is capped at the limit, so the remaining count is never negative.
            // Example: limit 10 and 12 used gives "0 / 10" in red; 3 used gives "7 / 10" in blue.
            usecnt = usecnt > this.BattleCntLimit ? this.BattleCntLimit : usecnt;

            this.FriendBattleCnt.text = (this.BattleCntLimit - usecnt).ToString() + " / " + this.BattleCntLimit.ToString();
            this.FriendBattleCnt.color = GetBattleCntColor(this.BattleCntLimit - usecnt);
        }

        if (this.GoldGain != null)
        {
            // Positive gold gets a leading plus. Zero prints as 0, and negatives take their minus
            // sign from ToString.
            this.GoldGain.text = (getGold > 0 ? "+" : string.Empty) + getGold.ToString();
        }


        GameController g = GameController.Instance;

        // While the client is reconnecting, the screen is left at once through ExitGame instead of
        // waiting for onClickOKButton.
        if (g != null && UnityHelper.MonoSingleton<GameClient>.Instance.IsReconnect == true)
        {
            SingletonGO<AppMGR>.Instance.ExitGame();
            return;
        }
    }

    public void onClickOKButton()
    {
        SingletonGO<AppMGR>.Instance.ExitGame();
    }

    /// <summary>
    /// Blue while any reward battles remain, red at zero.
    /// </summary>
    UnityEngine.Color GetBattleCntColor(int pt)
    {
        Color bluePt = new Color32(42, 196, 248, 255);
        Color redPt = new Color32(246, 42, 62, 255);
        return pt > 0 ? bluePt : redPt;
    }
    #endregion
}
