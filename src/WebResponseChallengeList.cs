/*
 * Holds a parsed challenge-list response: challenge entries in current and updated lists, reward
 * items and four challenge totals. Both static methods only deserialize the JSON and change no
 * account state.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class WebResponseChallengeList
{
    [Serializable]
    public class ChallengeData
    {
        [Serializable]
        public class ChallengeInfo
        {
            public int UserChallengeIdx;
            public List<int> RewardWinCount;
            public int CurWinCount;
            public int CurLoseCount;
            public int State;
            public int ChallengeIdx;
            public int ChallengeKindIdx;
            /// <summary>
            /// ChallengeType, OpenDate and CloseDate stay strings exactly as sent; nothing here
            /// parses them into other types.
            /// </summary>
            public string ChallengeType;
            public int ReChallenge;
            public int MaxLoseCount;
            public int MaxWinCount;
            public int OpenType;
            public string OpenDate;
            public string CloseDate;
            /// <summary>
            /// UseItem and RetryItem reuse the shared Item type of type, index and count.
            /// </summary>
            public Item UseItem;
            public int FreeCount;
            public Item RetryItem;
        }

        public List<ChallengeInfo> current;
        public List<ChallengeInfo> updated;
    }
    public ChallengeData challenges;

    public List<Item> rewards;

    public int totalCharChallenge;
    public int totalOpartChallenge;
    public int totalHeroChallenge;
    public int totalCollaboChallenge;

    public static WebResponseChallengeList Create(WebResponse.ResponseData source)
    {
        return JsonUtility.FromJson<WebResponseChallengeList>(source.Value.ToString());
    }

    /// <summary>
    /// Same parse as Create; the caller applies the returned data.
    /// </summary>
    public static WebResponseChallengeList Set(WebResponse.ResponseData source)
    {
        return JsonUtility.FromJson<WebResponseChallengeList>(source.Value.ToString());
    }
}
