/*
 * Builds a friend-battle result from a WebResponseInGameReward. After the base constructor runs,
 * it copies the result's gold, win count, last turn, play time and battle counters into properties
 * that only the constructor sets. It then turns each returned user into a nested UserInfo and
 * sorts the list by Ranking, lowest first.
 */
using System.Collections.Generic;

// 친구결투 보상 정보
public sealed class FriendResultInfo : GameResultInfo
{
	// 순위별로 정렬된 리스트
    public List<UserInfo> userInfoList;

    #region [Properties] - Only One

    public int GetGold
    {
        get;
        private set;
    }

    public int WinCount
    {
        get;
        private set;
    }

    public int LastTurn
    {
        get;
        private set;
    }

    public int PlayTime
    {
        get;
        private set;
    }
    
    public int FriendBattleCnt
    {
        get;
        private set;
    }

    public int AiBattleUseCnt
    {
        get;
        private set;
    }

    #endregion [Properties]

    public FriendResultInfo(WebResponseInGameReward response) : base(response)
    {
        this.GetGold            = response.Result.GetGold;
        this.WinCount           = response.Result.WinsCount;
        this.LastTurn           = response.Result.LastTurn;
        this.PlayTime           = response.Result.PlayTime;
        this.FriendBattleCnt    = response.Result.FriendBattleCnt;
        this.AiBattleUseCnt     = response.Result.AiBattleUseCnt;

        // The list is always created, so it is empty rather than null when the response has no
        // users.
        this.userInfoList       = new List<UserInfo>();
        if (response.Result.Users != null &&
            response.Result.Users.Count > 0)
        {
            // 일단 추가
            for (int i=0; i<response.Result.Users.Count; i++)
            {
                userInfoList.Add(new UserInfo(response.Result.Users[i]));
            }

            // 순위별로 정렬
            userInfoList.Sort
            (
                delegate (UserInfo info1, UserInfo info2)
                {
                    // The comparison sorts ascending by Ranking, so rankings 3, 1, 2 come out as
                    // 1, 2, 3. List.Sort is not stable, so users with equal rankings may end up in
                    // any order.
                    int rank1 = info1.Ranking;
                    int rank2 = info2.Ranking;                    

                    if (rank1 > rank2) return 1;
                    if (rank1 < rank2) return -1;

                    return 0;
                }
            );
        }
    }

    /// <summary>
    /// 최종 결과
    /// </summary>
    public class UserInfo
    {
        /// <summary>
        /// Copies the four fields of one response entry, and the private setters keep them fixed
        /// afterwards.
        /// </summary>
        public UserInfo(WebResponseInGameReward.ResultUserInfo userInfo)
        {
            this.UserId   = userInfo.UserId;
            this.Ranking  = userInfo.Ranking;
            this.GetPoint = userInfo.GetPoint;
            this.Team   = userInfo.Team;
        }

        public long UserId
        {
            get;
            private set;
        }

        public int Ranking
        {
            get;
            private set;
        }

        public int GetPoint
        {
            get;
            private set;
        }

        public int Team
        {
            get;
            private set;
        }
    }
}
