/*
 * Reads one battle replay from a server response. UserReplays holds the battle's mode, stage,
 * outcome and turn count, with a per-user record of crowns, gold, ranking, heroes, Oparts, rewards
 * and starting items. Create does a single JsonUtility pass, so every field binds by exact key
 * name and absent keys leave their default values.
 */
using System.Collections.Generic;
using UnityEngine;

public class WebResponseReplayList {
    /// <summary>
    /// A single replay object here, not a list as in WebResponseBattleReplayInfo.
    /// </summary>
    public ReplayList UserReplays;

    /// <summary>
    /// Unlike the replay in WebResponseBattleReplayInfo, this one has no MapIdx, IsWin, Createdate,
    /// Winner or CostumeIdx field, so those keys are dropped if sent.
    /// </summary>
    [System.Serializable]
    public class ReplayList {
        public int BattleIdx;
        public string GameMode;
        public int StageIdx;
        public int WinType; //승리 타입
        public int LastTurn;
        public int UserCnt; // 참여유저 수
        public List<UserData> Users; //배틀에 참여하는 유저 데이터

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
            /// Key WinsCount; see WinCount in WebResponseBattleReplayInfo.
            /// </summary>
            public int WinsCount;
            public int BeWinCount;
            public int BeRanking;
            public string Nickname;

            //영웅 데이터
            public List<HeroData> Heros;
            public List<OpartsData> Oparts;
            // 상점에서 구매한 아이템
            public List<RewardData> Reward;
            //전투시작 시 사용된 아이템
            public List<int> StartItems;
        }
    }

    public static WebResponseReplayList Create(WebResponse.ResponseData source) {
        return JsonUtility.FromJson<WebResponseReplayList>(source.Value.ToString());
    }
}
