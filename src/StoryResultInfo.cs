/*
 * Builds a story game result from the reward reply. It copies the reward items, and one small
 * entry per user with id, ranking and stars, into lists this object owns. A missing reward list or
 * user list becomes an empty list.
 */
using System.Collections.Generic;

// 스토리 결과 정보
public sealed class StoryResultInfo : GameResultInfo
{
    public List<UserInfo> userInfoList;

    // 보상 (Result.Reward)
    public List<IngameResultRewardItem> rewardInfoList;

    public StoryResultInfo(WebResponseInGameReward response) : base(response)
    {
        // Copies Reward into a new list, so changing rewardInfoList leaves the response untouched.
        this.rewardInfoList = response.Result.Reward != null ? new List<IngameResultRewardItem>(response.Result.Reward) : new List<IngameResultRewardItem>();

        this.userInfoList = new List<UserInfo>();
        if (response.Result.Users != null)
        {
            for (int i = 0; i < response.Result.Users.Count; i++)
            {
                userInfoList.Add(new UserInfo(response.Result.Users[i]));
            }
        }
    }

    /// <summary>
    /// The entry of the given user, or null when the result does not list it.
    /// </summary>
    public UserInfo GetUserInfo(long userId)
    {
        // Find returns the first match, so if Users lists the same id twice, the later entry is
        // never returned.
        return userInfoList.Find(item => item.UserId == userId);
    }

    public class UserInfo
    {
        public UserInfo(WebResponseInGameReward.ResultUserInfo userInfo)
        {
            this.UserId  = userInfo.UserId;
            this.Ranking = userInfo.Ranking;
            this.GetStar = userInfo.GetStar;
        }

        public long UserId { get; private set; }

        public int Ranking { get; private set; }

        public int GetStar { get; private set; }
    }
}
