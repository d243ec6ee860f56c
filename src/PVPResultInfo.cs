/*
 * Turns the reply to a finished PvP match into the data the result screen reads. The constructor
 * hands the response to GameResultInfo, copies the match totals from response.Result, keeps a copy
 * of the reward list and wraps each player entry of Result.Users in a nested UserInfo. Besides the
 * two public lists, only the IsWinningStreak flags can be set after construction; every other
 * property is fixed once built.
 */
using System.Collections.Generic;

// 대전(PvP) 결과 정보
public sealed class PVPResultInfo : GameResultInfo
{
	// 순위별로 정렬된 리스트
    public List<UserInfo> userInfoList;

    // 보상 상자 (Result.Reward)
    public List<IngameResultRewardItem> rewardInfoList;

    /// <summary>
    /// Set by the result screen when this win broke an opponent's winning streak.
    /// </summary>
    public bool IsWinningStreak { get; set; }

    public int BasicGold { get; private set; }

    public int WinGold { get; private set; }

    public int WinCount { get; private set; }

    public int LastTurn { get; private set; }

    public int PlayTime { get; private set; }

    public int DefType { get; private set; }

    public int PtDefCnt { get; private set; }

    /// <summary>
    /// Copies the totals from the response and builds userInfoList sorted by ascending Ranking,
    /// as FriendResultInfo does.
    /// </summary>
    public PVPResultInfo(WebResponseInGameReward response) : base(response)
    {
        this.BasicGold  = response.Result.BasicGold;
        this.WinGold    = response.Result.WinGold;
        this.WinCount   = response.Result.WinsCount;
        this.LastTurn   = response.Result.LastTurn;
        this.PlayTime   = response.Result.PlayTime;
        this.DefType    = response.Result.DefType;
        this.PtDefCnt   = response.Result.PtDefCnt;

        // The reward list is copied into a new list, so adding to or removing from rewardInfoList
        // does not change the response's list; a null Reward gives an empty list, so callers can
        // loop over it without a null check.
        this.rewardInfoList = response.Result.Reward != null ? new List<IngameResultRewardItem>(response.Result.Reward) : new List<IngameResultRewardItem>();

        // userInfoList is never null: when Users is null it stays empty, and the sort below is
        // skipped.
        this.userInfoList = new List<UserInfo>();
        if (response.Result.Users != null)
        {
            for (int i = 0; i < response.Result.Users.Count; i++)
            {
                userInfoList.Add(new UserInfo(response.Result.Users[i]));
            }

            // Ascending Ranking puts the winner first, for example Rankings 3, 1, 2 end up as 1,
            // 2, 3; List.Sort is not stable, so players with equal Ranking may come out in either
            // order.
            userInfoList.Sort((info1, info2) => info1.Ranking.CompareTo(info2.Ranking));
        }
    }

    /// <summary>
    /// 최종 결과
    /// </summary>
    public class UserInfo
    {
        /// <summary>
        /// Each value is a number copied once here, so later changes to the response entry do not
        /// reach this object.
        /// </summary>
        public UserInfo(WebResponseInGameReward.ResultUserInfo userInfo)
        {
            this.UserId             = userInfo.UserId;
            this.Ranking            = userInfo.Ranking;
            this.RankPoint          = userInfo.RankPoint;
            this.GetPoint           = userInfo.GetPoint;
            this.GetDefPoint        = userInfo.GetDefPoint;
            this.Team               = userInfo.Team;
            this.GetMysteryKey      = userInfo.GetMysteryKey;
            this.GetMysteryKeyToday = userInfo.GetMysteryKeyToday;
            this.CurMysteryKey      = userInfo.CurMysteryKey;
            this.GetGoldToday       = userInfo.GetGoldToday;
            this.GetChestToday      = userInfo.GetChestToday;
        }

        public long UserId { get; private set; }

        public int Ranking { get; private set; }

        public int RankPoint { get; private set; }

        public int GetPoint { get; private set; }

        public int GetDefPoint { get; private set; }

        public int Team { get; private set; }

        public int GetMysteryKey { get; private set; }

        public int GetMysteryKeyToday { get; private set; }

        public int CurMysteryKey { get; private set; }

        public int GetGoldToday { get; private set; }

        public int GetChestToday { get; private set; }

        /// <summary>
        /// Set by the result screen on the opponent whose winning streak this game ended.
        /// </summary>
        public bool IsWinningStreak { get; set; }
    }
}
