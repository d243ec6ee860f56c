/*
 * Room-level details plus a profile for each user in the room: character, dice, costume, nation,
 * win and loss counts, and owned parts and heroes.
 */
using System;
using System.Collections.Generic;

public class ResponseGameUserInfo
{
    public string ChapterId;
    public int MapIdx;
    public int MapSize;
    public string Mode;
    public int RoomIdx;
    public int StageLevel;
    public int UserCnt;
    public List<GameUserData> Users;
}

[Serializable]
public class GameUserData
{
    public int BattlePt;
    public int CharIdx;
    public int CharLevel;
    public int CharType;
    public int DiceIdx;
    public int DiceLevel;

    public int Level;

    public int Master;
    public string Nickname;
    public int Num;
    public string ProfileImg;
    public int Rank;
    public int Ready; // 0 : 대기, 1 : 준비, 2 : 게임 

    public int Team;
    public long UserId;

    public int Win10;
    public int WinBank10;
    public int WinMomo10;
    public int ContWin10;
    public int Lose10;

    public int WinS;
    public int WinBankS;
    public int WinMonoS;
    public int LoseS;
    public int ConstWinS;
    public int ConstWin;

    public string Nation;
    public int CostumeIdx;
    public int CostumeLevel;
    public int CostumeActPRSkill;

    /// <summary>
    /// These nested OpartsData and HeroData classes shadow the top-level classes of the same names
    /// inside GameUserData. Their JSON keys are therefore Idx and Level, not OpartIdx or HeroIdx.
    /// </summary>
    public List<OpartsData> Oparts;
    public List<HeroData> Heros;
    public List<NPCHeroData> NpcHeros;

    /// <summary>
    /// Serializable lets JsonUtility fill the lists of these nested entries.
    /// </summary>
    [Serializable]
    public class OpartsData
    {
        public int Idx;
        public int Level;
    }

    [Serializable]
    public class HeroData
    {
        public int Idx;
        public int Level;
        public int DiceCriRate;
    }

    /// <summary>
    /// Has the same fields as HeroData, but is a separate type, so a HeroData list and an
    /// NPCHeroData list can't be assigned to each other.
    /// </summary>
    [Serializable]
    public class NPCHeroData
    {
        public int Idx;
        public int Level;
        public int DiceCriRate;
    }
}
