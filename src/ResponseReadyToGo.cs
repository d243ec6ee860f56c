/*
 * Carries what the client needs before play starts: board files, stage and challenge ids, turn
 * limits, added items, player order, starting map slots and stage settings. GetStageSlotInfos
 * converts the map entries into CStageSlotInfo objects. GetSettingInfo copies the first settings
 * entry into a CSettingInfo. Both return null rather than an empty result when their source list
 * is missing or empty, so callers must check for null.
 */
using System;
using System.Collections.Generic;

public class ResponseReadyToGo
{
    public string BoardBg;
    public string BoardFile;

    public int ChallengeIdx;
    public int ChallengeKind;
    public string ChallengeType;

    public int CurStageLevel;
    public int Foothold; //입장료 
    public string GameMode;

    public int MaxTurnCount;

    public string Mode;
    public int NeedSelectType;
    public int PlayMode;
    public int RoomIdx;
    public int StageId;
    public int SubMode;
    public long UserId;
    public int UserStageLevel;

    public int MiddleTurn;
    public int EndTurn;
    public int TurnCount;

    /// <summary>
    /// Each added item is an object holding one index. The JSON must look like [{"CharIdx": 5}],
    /// not [5].
    /// </summary>
    public List<CharData> AddChar;
    public List<DiceData> AddDice;
    public List<HeroData> AddHeros;
    public List<CostumeData> AddCostume;

    /// <summary>
    /// The first player and turn, which are given apart from the full PlayersOrder list.
    /// </summary>
    public long FirstUserId;
    public int FirstUserTurn;

    public List<OrderData> PlayersOrder;
    public List<MapData> Maps;

    public List<SettingData> Settings;
    /// 스테이지 설정 데이터 정보 

    public List<CStageSlotInfo> GetStageSlotInfos()
    {
        // A null or empty Maps list gives null, not an empty list.
        if (Maps == null || Maps.Count == 0)
        {
            return null;
        }

        var list = new List<CStageSlotInfo>();
        for (int i = 0; i < Maps.Count; ++i)
        {
            // Each map entry goes through CStageSlotInfo.Clone one to one, so the result keeps the
            // count and order of Maps. Three entries give three slot infos.
            list.Add(CStageSlotInfo.Clone(Maps[i]));
        }

        return list;
    }

    public CSettingInfo GetSettingInfo()
    {
        // Only Settings[0] is read. With two settings entries, the CSettingInfo comes from the
        // first alone.
        if (Settings == null || Settings.Count == 0)
        {
            return null;
        }
        
        // A SettingData field reaches CSettingInfo only if it is also assigned here. StartMoney,
        // PhaseTurns and NPCHeroGroupID are not assigned in this initializer.
        return new CSettingInfo()
        {
            GameMode = Settings[0].GameMode,    // 모드 : 홀수(싱글 스테이지), 짝수[2,4,6,8 : 싱글 플레이(인원 정보)], 그외(99,96...01)
            Island_Turns = Settings[0].Island_Turns,    // 무인도 정보 :  대기 턴수
            Island_EscapeCost = Settings[0].Island_EscapeCost,  // 무인도 정보 : 탈출비용(골드비율)
            SpaceTrip_Cost = Settings[0].SpaceTrip_Cost,    // 우주여행 정보 : 탈출비용(골드비율)
            MapFileName = Settings[0].MapFileName,  // 사용되는 맵의 파일 이름
            MapSize = Settings[0].MapSize,  // 보드/지도 크기
            ChapterNum = Settings[0].ChapterNum,    // 현재 플레이 중인 챕터 번호(GMSetting 상단 모드가 짝수인 경우에만 사용 : 싱글플레이인 경우)
            StageNum = Settings[0].StageNum,    // 현재 플레이 중인 스테이지 번호(GMSetting 상단 모드가 짝수인 경우에만 사용 : 싱글플레이인 경우)
            StartPoint_GetMoney = Settings[0].StartPoint_GetMoney,  // 스탑포인트 황금 지급 비율
            EventGroupID = Settings[0].EventGroupID,    // 이벤트 그룹ID
            GoldKey_GroupID = Settings[0].GoldKey_GroupID,  // 황금열쇠 그룹ID
            MultiTransport_Order = Settings[0].MultiTransport_Order,
            LimitOfTurns = Settings[0].LimitOfTurns,
            RES_MapBG = Settings[0].RES_MapBG,
            SoundBGMId = Settings[0].SoundBGMId,
            UseDouble = Settings[0].UseDouble,
            UseLineColor = Settings[0].UseLineColor,
            UseTourMonopoly = Settings[0].UseTourMonopoly,
            WinConditions = Settings[0].WinConditions,
            CapitalType = Settings[0].CapitalType,
            BuildingStyle = Settings[0].BuildingStyle,
            BuildMaxLevel = Settings[0].BuildMaxLevel,
            TakeoverType = Settings[0].TakeoverType,
            LoanMoneyAfterBankrupt = Settings[0].LoanMoneyAfterBankrupt,
            OpenOrdered_LockBlocks = Settings[0].OpenOrdered_LockBlocks,
            EncounterAi_Type = Settings[0].EncounterAi_Type,
            EncounterAi_Param = Settings[0].EncounterAi_Param,
            CenterImg = Settings[0].CenterImg,
        };
    }

    [Serializable]
    public class CharData
    {
        public int CharIdx;
    }

    [Serializable]
    public class DiceData
    {
        public int DiceIdx;
    }

    [Serializable]
    public class HeroData
    {
        public int HeroIdx;
    }

    [Serializable]
    public class CostumeData
    {
        public int CostumeIdx;
    }

    [Serializable]
    public class MapData
    {
        public int BlockIdx;
        public int BuildLevel;
        public int ColorIdx;
        /// <summary>
        /// Typed long, like the user id fields of the other responses.
        /// </summary>
        public long Owner;
        public int SlotIndex;
    }

    [Serializable]
    public class SettingData
    {
        public int BuildMaxLevel;
        public int BuildingStyle;
        public int CapitalType;
        // 스테이지
        public int ChapterNum;
        public int EventGroupID;
        public string GameMode;
        public int GoldKey_GroupID;
        public int Island_EscapeCost;
        // 무인도
        public int Island_Turns;

        public int LimitOfTurns;
        public int LoanMoneyAfterBankrupt;

        public string MapFileName; //사용되는 맵의 파일 이름
        public int MapSize;
        /// <summary>
        /// JsonUtility fills these int arrays from plain JSON number arrays.
        /// </summary>
        public int[] MultiTransport_Order;
        public int NPCHeroGroupID;

        // 점령 페이즈
        public int[] PhaseTurns;

        public int[] OpenOrdered_LockBlocks;
        public string RES_MapBG; // 사용되는 보드맵 파일명
        public string SoundBGMId;
        public int SpaceTrip_Cost;
        public int StageNum;

        // 골드 & 통행세
        public int StartMoney;
        public int StartPoint_GetMoney;

        public int TakeoverType;

        public int UseDouble;

        public int UseLineColor;

        // 투어모노폴리 사용여부
        public int UseTourMonopoly;

        // 스테이지 클리어 조건
        public int[] WinConditions;
        public int EncounterAi_Type;
        public int EncounterAi_Param;
        public int CenterImg; // 센터 이미지 
    }

    [Serializable]
    public class OrderData
    {
        /// <summary>
        /// Has the same fields as the order entries of ResponseSelectStartCard, but is a separate
        /// type.
        /// </summary>
        public int DiceNum;
        public int SalaryMoney;
        public int TeamId;
        public long UserId;
        public int UserTurn;
    }
}
