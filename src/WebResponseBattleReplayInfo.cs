/*
 * Reads a player's battle replay history from a server response. Create parses the payload once
 * with JsonUtility into a list of replays. Each replay holds the battle's index, mode, stage, map,
 * outcome and turn count, plus one record per user with crowns, gold, stage levels, ranking,
 * heroes, Oparts and rewards. Binding is by exact public field name through the serializable
 * nested classes, and no other logic runs.
 */
using System.Collections.Generic;
using UnityEngine;

public class WebResponseBattleReplayInfo {
    /// <summary>
    /// A list of replays, each with its own user list.
    /// </summary>
    public List<UserBattleReplay> UserReplays;

    /// <summary>
    /// JsonUtility fills nested objects only for classes marked serializable, so this attribute is
    /// what lets UserReplays entries be read.
    /// </summary>
    [System.Serializable]
    public class UserBattleReplay {
        public int BattleIdx;
        public string GameMode;
        public int StageIdx;
        public int MapIdx;
        public int WinType;
        public int IsWin;
        public int LastTurn;
        public int UserCnt;
        /// <summary>
        /// Kept as the raw string from the payload; no date parsing happens here.
        /// </summary>
        public string Createdate;

        public List<UserData> Users;

        [System.Serializable]
        public class UserData {
            public int Capital;
            public int CharIdx;
            public int CharLevel;
            /// <summary>
            /// Declared long so user ids past the int range still bind.
            /// </summary>
            public long UserId;
            public int Connected;
            public int Crown;
            public int DiceIdx;
            public int DiceLevel;
            public int Team;
            public int FriendBattleCnt;
            public int GetCrown;
            public int GetGold;
            public int BasicGold;
            public int WinGold;
            public int WinsBonus;
            public int GetDefCrown;
            public int PtDefCnt;
            public int StageLevel;
            public int BeforeStageLevel;
            public int DefType;
            public int PlayerType;
            public int Loan;
            public int Rank;
            public int Star;
            /// <summary>
            /// Named WinCount here, while WebResponseReplayList reads WinsCount; each class fills
            /// only from the key that matches its own field name.
            /// </summary>
            public int WinCount;
            public int BeWinCount;
            public int BeRanking;
            public string Nickname;
            public int Winner;
            public int CostumeIdx;
            /// <summary>
            /// Spelled Heros, so the payload key must be Heros as well.
            /// </summary>
            public List<HeroData> Heros;
            public List<OpartsData> Oparts;
            public List<RewardData> Reward;

            [System.Serializable]
            public class HeroData {
                public int HeroIdx;
                public int HeroLv;
                public int Used;
            }

            [System.Serializable]
            public class OpartsData {
                public int OpartIdx;
                public int OpartLevel;
            }

            [System.Serializable]
            public class RewardData {
                public int ItemType;
                public int ItemIdx;
                public int ItemCnt;
            }
        }
    }
    /// <summary>
    /// Keys absent from the payload leave their fields at defaults, such as zero for ints; keys
    /// with no matching field are dropped.
    /// </summary>
    public static WebResponseBattleReplayInfo Create(WebResponse.ResponseData source) {
        return JsonUtility.FromJson<WebResponseBattleReplayInfo>(source.Value.ToString());
    }
}
