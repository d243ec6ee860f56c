/*
 * Defines in-game result data: a reward item type, per-user results and a game result record.
 * These are wrapped with a guide index and an optional replay packet. One Create parses a server
 * response; the other builds a result from a replay end packet and fills only the user list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class IngameResultRewardItem
{
    public int ItemIdx;
    public int ItemCnt;
    public int ItemType;
}

public class WebResponseInGameReward
{
    [Serializable]
    public class ResultUserInfo
    {
        public long UserId;
        public int Ranking;
        public int RankPoint;
        public int GetPoint;
        public int GetDefPoint;
        public int GetStar;
        public int Team;
        public int DetType;
        public int GetMysteryKey;
        public int GetMysteryKeyToday;
        public int CurMysteryKey;
        public int GetGoldToday;
        public int GetChestToday;
    }

    [Serializable]
    public class GameRewardData
    {
        public string GameMode;
        public int StageIdx;
        public int Result;
        public int PlayTime;
        public int LastTurn;
        public long UserId;
        public int Ranking;
        public int RankPoint;
        public int GetDefPoint;
        public int PtDefCnt;
        public int DefType;
        public int GetPoint;
        public int GetGold;
        public int BasicGold;
        public int WinGold;
        public int WinsBonus;
        public int GetExp;
        public int WinsCount;
        public int FriendBattleCnt;
        public int AiBattleUseCnt;
        public List<IngameResultRewardItem> Reward;
        public List<ResultUserInfo> Users;
    }

    public int UserguideIdx;
    public GameRewardData Result;
    public ResponseReplayGameEnd ReplayPacket;

    /// <summary>
    /// 인게임 보상 처리하기.
    /// </summary>
    public static WebResponseInGameReward Create(WebResponse.ResponseData source)
    {
        // Fields missing from the JSON keep their defaults, such as 0 or null.
        WebResponseInGameReward instance = JsonUtility.FromJson<WebResponseInGameReward>(source.Value.ToString());

        return instance;
    }

    /// <summary>
	/// 인게임 보상 처리하기.
	/// </summary>
	public static WebResponseInGameReward Create(ResponseReplayGameEnd source)
    {
        // Only Users is filled from the replay. GameMode, StageIdx, gold, exp and every other
        // GameRewardData value stay at their defaults, and Reward stays an empty list.
        WebResponseInGameReward instance = new WebResponseInGameReward();
        // Keeps the whole packet alongside the values copied below.
        instance.ReplayPacket = source;

        instance.Result = new GameRewardData();
        instance.Result.Users = new List<ResultUserInfo>();
        instance.Result.Reward = new List<IngameResultRewardItem>();
        
        for (int i = 0; i < source.Users.Count; i++)
        {
            ResponseReplayGameEnd.UserData item = source.Users[i];

            ResultUserInfo start_info = new ResultUserInfo();
            start_info.UserId = item.UserId;
            // Replay fields map across as Rank to Ranking, Crown to RankPoint, GetCrown to
            // GetPoint, GetDefCrown to GetDefPoint, Star to GetStar and DefType to DetType. The
            // mystery-key, gold and chest counts stay 0.
            start_info.Ranking = item.Rank;
            start_info.RankPoint = item.Crown;
            start_info.GetPoint = item.GetCrown;
            start_info.GetDefPoint = item.GetDefCrown;
            start_info.GetStar = item.Star;
            start_info.Team = item.Team;
            start_info.DetType = item.DefType;

            instance.Result.Users.Add(start_info);
        }

        return instance;
    }
}
