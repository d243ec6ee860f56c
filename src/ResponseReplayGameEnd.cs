/*
 * An end-of-game record kept for a replay. It holds room, server, stage, timing and win data, plus
 * a detailed result for each user covering gold, crowns, ranks, missions, heroes, parts and
 * rewards. ResponseGameEnd.Create reads Team, WinMissionIdx and WinType from it. For each user it
 * also reads Rank, Team, UserId, GetDefCrown and GetCrown.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ResponseReplayGameEnd
{
    public string AINickname;
    public long AIUserId;
    public int ChallengeIdx;

    public string ChapterIdx;
    public int EndTime;
    public string GameMode;
    public int MapSize;
    public int PlayAi;
    public int PlayerCnt;
    public int PlayerID;
    public int RoomIdx;
    public int ServerIdx;
    public string ServerIp;
    public int ServerPort;
    public int StageIdx;
    public int StartTime;
    public int Team;
    public int Turns;
    public long UserId;

    public int WinMissionIdx;
    public int WinType;

    public string _ConnID;
    public List<UserData> Users;

    [Serializable]
    public class UserData
    {
        public int BasicGold;
        public int BeforeStageLevel;
        public int Capital;
        public int CharIdx;
        public int CharLevel;
        public int Connected;
        public int Crown;
        public int DefType;
        public int DiceIdx;
        public int DiceLevel;
        public int FriendBattleCnt;
        public int GetCrown;
        public int GetDefCrown;
        public int GetGold;
        public int Loan;
        public string Nickname;
        public int PlayerType;
        public int PtDefCnt;
        public int Rank;
        public int StageLevel;
        public int Star;
        public int Team;
        public long UserId;
        public int WinGold;
        public int WinsBonus;
        public int WinsCount;
        /// <summary>
        /// HeroData, OpartsData and RewardData here are the top-level classes. Their JSON keys are
        /// HeroIdx and Used, OpartIdx and OpartLevel, and ItemCnt, ItemIdx and ItemType.
        /// </summary>
        public List<HeroData> Heros;

        public List<MissionData> Missions;

        public List<OpartsData> Oparts;
        public List<RewardData> Reward;

        /// <summary>
        /// Each mission entry pairs a mission index with a count.
        /// </summary>
        [Serializable]
        public class MissionData
        {
            public int Cnt;
            public int Idx;
        }
    }
}
