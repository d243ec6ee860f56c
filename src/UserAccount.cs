/*
 * Holds the signed-in player's client-side account state in one shared component: login data,
 * profile, settings, inventories, alert flags, lobby location, tutorial states and the history of
 * viewed story scripts. Awake creates every container. Reset and SettingInventory later replace
 * the inventory objects with new ones, so any reference kept elsewhere goes on pointing at the
 * discarded object and must be read again from the fields. Story script read flags are the only
 * state here that is saved to PlayerPrefs: they are loaded once in Awake and the whole list is
 * written back after each ReadStoryScript call. The rest of the file declares plain data classes
 * for player records and server responses. Each Response* type splits a change set into current,
 * updated, created and, for most of them, deleted lists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityHelper.Network;
using dalmeTra.BlueMarbleM.Client;

/// <summary>
/// Other code reads and writes the public fields and properties directly. Only the methods below
/// add rules, such as the 1-based tutorial index, the one-step location history and saving story
/// script reads to PlayerPrefs.
/// </summary>
public sealed class UserAccount : SingletonGO<UserAccount>
{
    /// <summary>
    /// Created once in Awake. Reset only clears it, so this list instance lives as long as the
    /// component, unlike the inventories, which are replaced with new objects.
    /// </summary>
    public List<AdventureDetail> m_AdventureDetailList;
    public DateTime m_ServerTime;
    public DeckInventory m_DeckInventory;
    public OwnCharacterInven m_OwnCharacterInventory;
    public OopartsInventory OopartsInven;
    public HeroSkillInventory HeroSkillInven;
    public int HeroSkillUp;
    public OwnDiceInven m_OwnDiceInventory;
    public OwnAdventureInven m_OwnAdventureInventory;
    public OwnCollaboInven m_OwnCollaboInventory;
    public List<QuestTutorialData> AchievedQuests;
    /// <summary>
    /// These alert flags, and the int counters below them, are never touched by Reset, so they keep
    /// their values across a reset unless other code clears them.
    /// </summary>
    public bool MailAlert;
    public bool DiceAlert;
    public bool NoticeAlert;
    public bool AdventureAlert;
    public bool CollaboAlert;
    public bool HeroAlert;
    public bool FriendAlert;
    public bool MonthlyAlert;
    public bool ShopFreeAlert;
    public bool GameShopLimitedAlert;
    public bool OopartsNewAlert;
    public bool EventNewAlert;
    public bool OopartsFull;
    public bool CharFull;
    public bool FirstLogin;
    public int EventGetAlert;
    public int AtenceLoginCnt;
    public int IsAttend;
    public int InviteServer;
    public int InviteRoomIdx;
    public int Day;
    public int BoxSlotCount;
    private int nUserDiceGradeValue;
    private int nUserCharacterGradeValue;
    private int nUserChanceCardGradeValue;
    /// <summary>
    /// The previous and current location form a one-step history, kept by SetCurrentLocation and
    /// SetPrevLocation.
    /// </summary>
    public int m_nPrevLocation;
    public int m_nCurrentLocation;
    public int selChar;
    public List<string> ChatTextList;

    public UserAccount()
    {
    }

    public GameController.GameMode GameMode { get; set; }
    public string ChallengeType { get; set; }

    public int UserChallengeIndex { get; set; }

    public int LastStoryStarCount { get; set; }

    public bool ShowTollFee { get; set; }


    
    /// <summary>
    /// Awake assigns a second new instance over this one. Reset does not replace it, so challenge
    /// data survives a reset.
    /// </summary>
    public ChallengeInfo CurrentChallengeInfo = new ChallengeInfo();

    public VersusInfo CurrentVersusInfo = new VersusInfo();

    /// <summary>
    /// Tutorial states in 1-based index order. Nothing in this class adds entries, and SetTutorial
    /// only overwrites existing slots, so the list must be filled elsewhere before any state can be
    /// stored.
    /// </summary>
    public List<int> Tutorials = new List<int>();

    /// <summary>
    /// Maps the 1-based index to slot index - 1. Example with Count 3: index 3 writes slot 2, while
    /// index 4 fails the check and the write is dropped without an error. Only the upper bound is
    /// checked, so callers must pass 1 or more.
    /// </summary>
    public void SetTutorial(int index, int state)
    {
        if (Tutorials.Count > index - 1)
        {
            Tutorials[index - 1] = state;
        }
    }

    /// <summary>
    /// Uses the same 1-based mapping as SetTutorial. An index past the end returns -1; for example,
    /// with Count 3, index 5 gives -1. A stored state of -1 therefore looks the same as a missing
    /// one.
    /// </summary>
    public int GetTutorial(int index)
    {
        if (Tutorials.Count > index - 1)
        {
            return Tutorials[index - 1];
        }

        return -1;
    }

    public string InviteRoomKey = string.Empty;

    public string ChannelName = string.Empty;

    public ResultGame ThisResultGame = new ResultGame();

    public int StandardHour = -1;

    public List<int> StartItemList = new List<int>();

    /// <summary>
    /// Every property in this group is created in Awake. UserLogin and VivoxInfo are created only
    /// there, so they keep their values across Reset.
    /// </summary>
    public UserLogin UserLogin { get; set; }
    public VivoxInfo VivoxInfo { get; set; }
    public UserInfo UserInfo { get; set; }
    public UserInfoPrefs UserInfoPrefs { get; set; }
    public UserDiceInfo UserInfoDicePrefs { get; set; }
    public UserAttendanceEventInfo UserAttendanceEventInfoPrefs { get; set; }
    public UserAttendanceEventInfo UserRestEventInfoPrefs { get; set; }

    public UserGameSetting UserGameSetting { get; set; }
    public UserEventClickInfo UserEventClick { get; set; }
    public List<UserPvpInfo> UserPvpInfo { get; set; }
    public List<UserPvpInfo> UserPvpInfo10 { get; set; }
    public List<CostumeListData> UserCostumeList { get; set; }
    
    public UserLimitedAlert UserLimitedAlert { get; set; }
    public List<int> CostumeNewList { get; set; }
    
    public int _SNS_InviteCount { get; set; }
    
    #region 스토리 스크립트 시청 기록 관리


    /// <summary>
    /// Loaded from PlayerPrefs in Awake, extended and updated by ReadStoryScript and queried by
    /// IsReadScript. Reset leaves it alone, so the viewing history survives a reset.
    /// </summary>
    public List<StoryScriptReadHistory> storyScriptReadHistory { get; set; }




    #endregion

    /// <summary>
    /// Both friend lists are created in Awake and never replaced or cleared by Reset.
    /// </summary>
    public List<Friend> MarbleFriendList { get; set; }
    public List<Friend> SNSFriendList { get; set; }

    /// <summary>
    /// Builds every container before other code uses them. The order matters only for
    /// UserLimitedAlert, whose shop indices are set right after it is created.
    /// </summary>
    void Awake()
    {
        UserLogin = new UserLogin();
        VivoxInfo = new VivoxInfo();
        UserInfo = new UserInfo();
        UserInfoPrefs = new UserInfoPrefs();
        UserInfoDicePrefs = new UserDiceInfo();
        UserAttendanceEventInfoPrefs = new UserAttendanceEventInfo();
        UserRestEventInfoPrefs = new UserAttendanceEventInfo();
        UserGameSetting = new UserGameSetting();
        UserEventClick = new UserEventClickInfo();
        UserPvpInfo = new List<UserPvpInfo>();
        UserPvpInfo10 = new List<UserPvpInfo>();
        UserLimitedAlert = new UserLimitedAlert();
        UserLimitedAlert.ShopGoldIdx = 0;
        UserLimitedAlert.ShopGemIdx = 0;
        UserLimitedAlert.ShopBalloonIdx = 0;
        m_AdventureDetailList = new List<AdventureDetail>();
        OopartsInven = new OopartsInventory();
        HeroSkillInven = new HeroSkillInventory();
        m_OwnCharacterInventory = new OwnCharacterInven();
        m_OwnDiceInventory = new OwnDiceInven();
        m_DeckInventory = new DeckInventory();
        m_OwnAdventureInventory = new OwnAdventureInven();
        m_OwnCollaboInventory =  new OwnCollaboInven();
        
        //챌린지 데이터 초기화
        CurrentChallengeInfo = new ChallengeInfo();


        // TutorialSaveData starts as null at its declaration, and Reset calls Clear on it, so
        // Awake must run before Reset.
        TutorialSaveData = new List<int>();
            
        // Without a saved entry, the history starts empty. ReadStoryScript writes under this same
        // key string, so the spelling must stay identical in all three places.
        if (PlayerPrefs.HasKey("Key_StryScriptrReadHsitory"))
        {
            storyScriptReadHistory = ComUtils.LoadPlayerPrefs<List<StoryScriptReadHistory>>("Key_StryScriptrReadHsitory");
        }
        else
        {
            storyScriptReadHistory = new List<StoryScriptReadHistory>();
        }
        
        MarbleFriendList = new List<Friend>();
        SNSFriendList = new List<Friend>();
    }

    /// <summary>
    /// Replaces the profile, preferences, settings, PvP records, limited alert and all seven
    /// inventories with new objects, and clears the adventure detail and tutorial save lists in
    /// place. Login data, voice info, challenge and versus info, Tutorials, story history, friend
    /// lists, alert flags and FirebaseToken are left unchanged.
    /// </summary>
    public void Reset()
    {

        UserInfo = new UserInfo();
        UserInfoPrefs = new UserInfoPrefs();
        UserInfoDicePrefs = new UserDiceInfo();
        UserAttendanceEventInfoPrefs = new UserAttendanceEventInfo();
        UserRestEventInfoPrefs = new UserAttendanceEventInfo();
        UserGameSetting = new UserGameSetting();
        UserEventClick = new UserEventClickInfo();
        UserPvpInfo = new List<UserPvpInfo>();
        UserPvpInfo10 = new List<UserPvpInfo>();
        UserLimitedAlert = new UserLimitedAlert();
        // A new UserLimitedAlert gets these three shop indices set to 0 right away, the same as in
        // Awake.
        UserLimitedAlert.ShopGoldIdx = 0;
        UserLimitedAlert.ShopGemIdx = 0;
        UserLimitedAlert.ShopBalloonIdx = 0;
        // Clear keeps the same list instance, so code holding a reference to it sees it empty
        // instead of left stale.
        m_AdventureDetailList.Clear();
        OopartsInven = new OopartsInventory();
        HeroSkillInven = new HeroSkillInventory();
        m_OwnCharacterInventory = new OwnCharacterInven();
        m_OwnDiceInventory = new OwnDiceInven();
        m_DeckInventory = new DeckInventory();
        m_OwnAdventureInventory = new OwnAdventureInven();
        m_OwnCollaboInventory =  new OwnCollaboInven();
        TutorialSaveData.Clear();
    }

    /// <summary>
    /// Performs the same seven inventory replacements as Reset without touching the profile,
    /// settings or any other state.
    /// </summary>
    public void SettingInventory()
    {
        OopartsInven = new OopartsInventory();
        HeroSkillInven = new HeroSkillInventory();
        m_OwnCharacterInventory = new OwnCharacterInven();
        m_OwnDiceInventory = new OwnDiceInven();
        m_DeckInventory = new DeckInventory();
        m_OwnAdventureInventory = new OwnAdventureInven();
        m_OwnCollaboInventory = new OwnCollaboInven();
    }

    /// <summary>
    /// Moves the current location into the previous one before storing the new value. Example: with
    /// current 3, SetCurrentLocation(5) leaves previous 3 and current 5.
    /// </summary>
    public void SetCurrentLocation(int _location)
    {
        m_nPrevLocation    =   m_nCurrentLocation;
        m_nCurrentLocation =   _location;
    }

    /// <summary>
    /// Goes back only one step, and the previous location is not updated. Continuing the example,
    /// current becomes 3 while previous stays 3, so a second call changes nothing.
    /// </summary>
    public void SetPrevLocation()
    {
        m_nCurrentLocation =    m_nPrevLocation;
    }

    #region 로비 튜토리얼 체크


    /// <summary>
    /// Stays null until Awake assigns a new list.
    /// </summary>
    public List<int> TutorialSaveData  = null;

    #endregion
    
    public bool m_AlertSkip = false;

    #region 친구 추가

    #region 친구 배틀 초대 메시지 유저 정보
    
    public ResponseFriendBattleInviteMessage FriendBattleInviteMessage;

    #endregion
    
    #endregion 친구 추가

 
    /// <summary>
    /// 스토리 스크립트 시청 여부 확인
    /// </summary>
    public bool IsReadScript(StoryScriptReadHistory.TPYE scriptType,int stageIdx)
    {
        // Inside the editor this always returns false, whatever has been saved.
        if (Application.isEditor)
        {
            return false;
        }
        
        bool bIsScriptRead = false;

        // Takes the first entry with a matching stage index. ReadStoryScript adds an entry only
        // when none exists for the stage, so that path keeps at most one entry per stage.
        var findData = storyScriptReadHistory.Find(item =>
        {
            return item.StageIdx == stageIdx;
        });

        // A stage with no entry counts as unread for all three script types.
        if (findData == null)
        {
            return false;
        }
        
        // Reads the one flag that matches the script type. Any value outside the three enum
        // members leaves the result false.
        switch (scriptType)
        {
            case StoryScriptReadHistory.TPYE.START:
                bIsScriptRead = findData.IsStartScriptRead;
                break;
            case StoryScriptReadHistory.TPYE.WIN:
                bIsScriptRead = findData.IsWinScriptRead;
                break;
            case StoryScriptReadHistory.TPYE.LOSE:
                bIsScriptRead = findData.IsLoseScriptRead;
                break;
        }

        return bIsScriptRead;


    }

    /// <summary>
    ///  스토리 스크립트 영화 재생
    /// </summary>
    public void ReadStoryScript(StoryScriptReadHistory.TPYE scriptType,int stageIdx)
    {
        // 영화를 본 적이 있는지 체크 
        
        int findIndex = storyScriptReadHistory.FindIndex(item =>
        {
            return item.StageIdx == stageIdx;
        });

        // First view for this stage: the constructor sets only the flag for scriptType, and the
        // list is saved at once before returning.
        if (findIndex == -1) //영화를 본적이 없다.
        {
            StoryScriptReadHistory newHistory = new StoryScriptReadHistory(scriptType,stageIdx);
            storyScriptReadHistory.Add(newHistory);
            
            // Serializes the whole list under the key that Awake loads from, so the history is
            // restored on the next start.
            ComUtils.SavePlayerPrefs("Key_StryScriptrReadHsitory",storyScriptReadHistory);
                
            return;
        }
        
        // Existing stage: sets the one matching flag to true and leaves the others as they are.
        // Flags are never set back to false here. Example: if stage 4 already has START read,
        // ReadStoryScript(WIN, 4) leaves both START and WIN true.
        switch (scriptType)
        {
            case StoryScriptReadHistory.TPYE.START:
                storyScriptReadHistory[findIndex].IsStartScriptRead = true;
                break;
            case StoryScriptReadHistory.TPYE.WIN:
                storyScriptReadHistory[findIndex].IsWinScriptRead = true;
                break;
            case StoryScriptReadHistory.TPYE.LOSE:
                storyScriptReadHistory[findIndex].IsLoseScriptRead = true;
                break;
        }
        
        // Saves even when the flag was already true, rewriting the entire list each time.
        ComUtils.SavePlayerPrefs("Key_StryScriptrReadHsitory",storyScriptReadHistory);
    }
    
    /// <summary>
    /// Firebase Token
    /// </summary>
    public static string FirebaseToken = string.Empty;




}
/// <summary>
/// Player profile record. A new instance, as created by Awake and Reset, has every number at 0 and
/// every string and nested object null.
/// </summary>
[Serializable]
public class UserInfo
{
    public long UserId;
    public string NickName;
    public string ProfileImage;
    public int VipGrade;
    public int VipExp;
    public int Exp;
    public int MaxExp;
    public int TotalExp;
    public int NextNeedExp;
    public int Level;    
    public int UnReadMailCnt;
    public int CurStage;
    public int CurChapter;
    public int CurStar;
    public int LastStage;
    public int LastChapter;
    public int UserCharIdx;
    public int UserDiceIdx;
    public int DeckIdx;
    public int UserCharInfo;
    public int UserDiceInfo;
    public int LoginCnt;
    public int LoginDate;
    public int PushAll;
    public int PushGame;
    public int PushNotice;
    public int PushNight;
    public int Language;
    public int Clover;
    public int CloverChargeTime;
    public int Seed;
    public int Gold;
    public int MysteryKey;
    public int BattlePoint;
    public int GiftPoint;
    public int MaxFriendCnt;    
    public int CharInvenLv;    
    public int MaxCharCnt;
    public int OpartInvenLv;
    public int MaxOpartCnt;
    public int Wins;
    public int MaxChapter;
    public int Tutorial;
    public int Cash;
    public int nickNamechange;
    public int InBattle;
    public int UseZemCnt;
    public int UseGoldCnt;
    public int UseCloverCnt;
    public double CreateTime;
    public string Nation;
    /// <summary>
    /// CurDeck and CurDice are null on a new instance until they are assigned.
    /// </summary>
    public CUserDeck CurDeck;    
    public CUserDice CurDice;
}

/// <summary>
/// Game options, stored mostly as ints, with FXVoice as a float and nightPushTime as a string.
/// </summary>
public class UserGameSetting
{
    public int resolution;
    public int zoom;
    public int BGM;
    public float FXVoice;
    public int vibration;
    public int ingameeffect;
    public int showDiceCri;
    public int push;
    public int nightPush;
    public int friendInvate;
    public int friendProfile;
    public int friendBalloon;
    public int friendPvp;
    public int sleepOn;
    public int ratio;
    public int coupon;
    public string nightPushTime;
    public int changeAccountCnt;
    public int rematchInvite;
    public int teamInvite;
}

/// <summary>
/// Counts for each ticket and item kind, all starting at 0.
/// </summary>
public class UserItem
{
    public UserItem()
    {
    }

    public int TicketNormalChanceCardCount { get; set; }
    public int TicketNormalDicePieceCount { get; set; }
    public int TicketNormalCharacterCount { get; set; }

    public int TicketPremiumChanceCardCount { get; set; }
    public int TicketPremiumDicePiceCount { get; set; }
    public int TicketPremiumCharacterCount { get; set; }

    public int Ticket3ChanceCardCount { get; set; }
    public int Ticket4ChanceCardCount { get; set; }
    public int Ticket5ChanceCardCount { get; set; }

    public int Ticket3CharacterCount { get; set; }
    public int Ticket4CharacterCount { get; set; }
    public int Ticket5CharacterCount { get; set; }

    public int StItemGoldSpoonCount { get; set; }
    public int StItemPlusOneCount { get; set; }
    public int StItemChargeEnergyCount { get; set; }
    public int StItemGodJobCount { get; set; }
    public int StItemStealCityCount { get; set; }

    public int SeItemLandmarkCount { get; set; }
    public int SeItemEventLandmarkCount { get; set; }

    public int ItemLoanCount { get; set; }
    public int ItemAddTurnCount { get; set; }
    public int ItemSubChanceCardCount { get; set; }
}

/// <summary>
/// The Type and ChaPop arrays are null until assigned.
/// </summary>
public class UserCard
{
    public UserCard()
    {
    }

    public int UserCardIdx { get; set; }
    public int CardIdx { get; set; }
    public int EnchantLevel { get; set; }
    public int Index { get; set; }
    public int Name { get; set; }
    public int Text { get; set; }
    public int Oder { get; set; }
    public int Action { get; set; }
    public int Grade { get; set; }
    public int WearType { get; set; }
    public int[] Type { get; set; }
    public int ActiveRatio { get; set; }
    public int NeedMana { get; set; }
    public int WaitTurn { get; set; }
    public int PriceType { get; set; }
    public int PriceID { get; set; }
    public int SellPrice { get; set; }
    public string Image { get; set; }
    public int MidPop { get; set; }
    public int[] ChaPop { get; set; }
    public int Select { get; set; }
}

/// <summary>
/// Empty common base shared by CUserDeck, UserCharCard, CUserDice, CharHero, Oopart and
/// CUserAdventureInventory, so those slot entries can be handled through one type.
/// </summary>
public class CUserSlotBaseForCard
{
    public CUserSlotBaseForCard()
    { }
}


/// <summary>
/// A deck links one character card with arrays of heroes and oopart entries. All three are null on
/// a new instance.
/// </summary>
[Serializable]
public class CUserDeck : CUserSlotBaseForCard
{
    public int DeckIdx;
    public UserCharCard UserChar;
    public CharHero[] UserHeros;
    public Oopart[] UserOparts;

    public CUserDeck()
    { }
}

/// <summary>
/// Unlike the hero, oopart, character and dice responses, the deck response has no deleted list.
/// </summary>
[Serializable]
public class ResponseUserDeck
{
    public DeckData decks;

    [Serializable]
    public class DeckData
    {
        public List<CUserDeck> current;
        public List<CUserDeck> updated;
        public List<CUserDeck> created;
    }
}

/// <summary>
/// Changed heroes arrive as full CharHero objects, while deleted ones are listed as ints only.
/// </summary>
[Serializable]
public class ResponseUserHero
{
    public HeroData heros;

    [Serializable]
    public class HeroData
    {
        public List<CharHero> current;
        public List<CharHero> updated;
        public List<CharHero> created;
        public List<int> deleted;
    }
}

/// <summary>
/// Follows the same shape as the hero response: full objects for current, updated and created, and
/// ints for deleted.
/// </summary>
[Serializable]
public class ResponseUserOoparts
{
    public OopartsData oparts;
    [Serializable]
    public class OopartsData
    {
        public List<Oopart> current;
        public List<Oopart> updated;
        public List<Oopart> created;
        public List<int> deleted;
    }
}

/// <summary>
/// Follows the same shape as the hero response, with UserCharCard entries and int deletions.
/// </summary>
[Serializable]
public class ResponseUserCharacter
{
    public CharData chars;
    [Serializable]
    public class CharData
    {
        public List<UserCharCard> current;
        public List<UserCharCard> updated;
        public List<UserCharCard> created;
        public List<int> deleted;
    }
}

/// <summary>
/// Decks is an int array, NewGet is an int and NewCostume is a bool.
/// </summary>
[Serializable]
public class UserCharCard : CUserSlotBaseForCard
{
    public int UserCharIdx;
    public int Used;
    public int Adventure;
    public int Level;
    public int Exp;
    public int CharIdx;
    public int CostumeIdx;
    public int ActLimitTime;
    public int UpdateDate;
    public int[] Decks;
    public int NewGet;
    public bool NewCostume;
}

/// <summary>
/// OrderIdx is an auto-property, unlike the other members, which are public fields, so a serializer
/// that reads only public fields would leave it out.
/// </summary>
[Serializable]
public class CUserDice : CUserSlotBaseForCard
{
    public int UserDiceIdx;
    public int DiceIdx;
    public int ResIdx;
    public int Type;
    public int Level;
    public int Used;
    public int BuyGold;
    public int Adventure;
    public int MissionCnt;
    public int OnSale;
    public int OrgGemCnt;
    public int SaleGemCnt;
    public int OrgGoldCnt;
    public int SaleGoldCnt;
    public int OrderIdx { get; set; }
}

/// <summary>
/// Unlike the other responses, the deleted dice list holds full CUserDice objects rather than ints.
/// </summary>
[Serializable]
public class ResponseUserDice
{
    public DiceData dices;

    [Serializable]
    public class DiceData
    {
        public List<CUserDice> current;
        public List<CUserDice> updated;
        public List<CUserDice> created;
        public List<CUserDice> deleted;
    }
}

/// <summary>
/// Decks is an int array, null until it is assigned.
/// </summary>
[Serializable]
public class CharHero : CUserSlotBaseForCard
{
    public int SlotIdx;
    public int UserHeroIdx;
    public int ResIdx;
    public int Used;
    public int HeroIdx;
    public int HeroLv;
    public int PieceCnt;
    public int[] Decks;
}

/// <summary>
/// Decks is an int array, null until it is assigned.
/// </summary>
[Serializable]
public class Oopart : CUserSlotBaseForCard
{
    public int SlotIdx;
    public int UserOpartIdx;
    public int OpartIdx;
    public int Used;
    public int Kind;
    public int Level;
    public int LevelupCnt;
    public int MinLevelupRate;
    public int[] Decks;
    public int LimitPeriod;
    public int UsageLimitTime;
    public int NewGet;
}

/// <summary>
/// 어드벤쳐 인벤토리 
/// </summary>
[Serializable]
public class CUserAdventureInventory : CUserSlotBaseForCard
{
    public int InvenIdx;
    public int ItemType;
    public int ItemIdx;
    public int ItemCnt;
    public int UpdateDate;
}

/// <summary>
/// Wraps only a current list, with no updated, created or deleted lists.
/// </summary>
[Serializable]
public class UserAdventureInventory
{
    public List<CUserAdventureInventory> current;
}
/// <summary>
/// A separate type from CUserDice, with auto-properties instead of fields.
/// </summary>
public class UserDice
{
    public UserDice()
    {
    }
    
    public int UserDiceIdx { get; set; }
    public int DiceIdx { get; set; }
    public int DiceKind { get; set; }
    public int DPIdx { get; set; }
    public int EnchantLevel { get; set; }
    public int PieceCnt { get; set; }
    public int CreateDate { get; set; }
}

public class UserLandmark
{
    public UserLandmark()
    {
    }

    public int LandmarkId { get; set; }
    public string LandmarkName { get; set; }
    public string LandmarkImageUrl { get; set; }
    public string LandmarkDetail { get; set; }
    public int Gain { get; set; }
    public int WaitingTime { get; set; }
    public double RemainTime { get; set; }
    public int RewardItemType { get; set; }
    public int RewardItemId { get; set; }
    public int RewardItemCnt { get; set; }
    public int EventRate { get; set; }
    public int VipRate { get; set; }
}

/// <summary>
/// Created only in Awake and kept across Reset. UserSecretKey stays null until it is set.
/// </summary>
public class UserLogin
{
    public long UserId;
    public string UserSecretKey = null;
    public NetworkCommon.AccountType LoginType;
    public string LoginId;
    public string ServerKey;
    public int isAttend;
    public int IsOperator;
}

/// <summary>
/// Created only in Awake and kept across Reset. The API key pair is a nested class.
/// </summary>
public class VivoxInfo
{
    public string VivoxAPIEndPoint;
    public string VivoxDomain;
    public Apikey VivoxAPIKeys;
    
    [Serializable]
    public class Apikey
    {
        public string Issuer;
        public string SecretKey;
    }
}

public class UserTask : CInfoBase
{
    public UserTask()
    {
    }

    public int MissionIndex { get; set; }
    public int MissionGroup { get; set; }
    public int Reward { get; set; }
    public int AchiveCnt { get; set; }
    public int CreateDate { get; set; }
    public int RewardDate { get; set; }
}

public class UserChapter
{
    public UserChapter()
    { }

    public int Chapter { get; set; }
    public int StageCnt { get; set; }
    public int MaxStar { get; set; }
    public int UserStar { get; set; }
    public int IsOpen { get; set; }
}

/// <summary>
/// Friends stays null until it is assigned.
/// </summary>
public class UserStage
{
    public UserStage()
    { }
    
    public int Chapter { get; set; }
    public int Number { get; set; }
    public int StageId { get; set; }
    public int State { get; set; }
    public int Star { get; set; }
    public int Point { get; set; }
    public int ClearDate { get; set; }
    public int StartDate { get; set; }
    public int ClearCnt { get; set; }
    public List<UserStageFriend> Friends { get; set; }
}

public class UserStageFriend
{
    public UserStageFriend()
    { }
    
    public long UserId { get; set; }
    public string NickName { get; set; }
    public string ProfileImage { get; set; }
    public int Star { get; set; }
    public int CharIdx { get; set; }
}

public class StarReward
{
    public StarReward()
    { }

    public int StarRewardIdx { get; set; }
    public int ClearGrade { get; set; }
    public int ItemType { get; set; }
    public int ItemId { get; set; }
    public int ItemCount { get; set; }
    public int Rewarded { get; set; }
}

public class RewardItem
{
    public RewardItem()
    {
    }

    public int ItemType { get; set; }
    public int ItemId { get; set; }
    public int ItemCnt { get; set; }
}

public class LevelUpRewardItem
{
    public LevelUpRewardItem()
    {
    }

    public int ItemType { get; set; }
    public int ItemId { get; set; }
    public int ItemCnt { get; set; }
}

public class useChar
{
    public useChar()
    { }

    public int CharIdx { get; set; }
    public int Grade { get; set; }
    public int EnchantLevel { get; set; }
}

public class useDice
{
    public useDice()
    { }

    public int DiceIdx { get; set; }
    public int Grade { get; set; }
}

/// <summary>
/// Entry type for both MarbleFriendList and SNSFriendList.
/// </summary>
[Serializable]
public class Friend
{
    public long uId;
    public string nickname;
    public string Nation;
    public string pfImg;
    public int sType;
    public int fTime;
    public int on;
    public int battle;
    public int battlePoint;
    public int charIdx;
    public int logindate;
    public int friendPvp;
    public int friendInvate;
    public int friendRequest;
    public int friendBalloon;
}

[Serializable]
public class FriendlyMatchFriendList
{
    public long UserId;
    public string NickName;
    public string ProfileImage;
    public string Nation;
    public int CharIdx;
    public int CharLevel;
    public int BattlePt;
    public int LoginDate;
    public int InviteState;
    public int Connected;
}


/// <summary>
/// Adds mail content and an attached item to the sender, icon, state and close time inherited from
/// UserInfoMail.
/// </summary>
[Serializable]
public class UserMail : UserInfoMail
{
  
    public int UserMailIdx;
    public int DeckIdx;
    public string Message;
    public int ItemType;
    public int ItemIdx;
    public int ItemCount;
    public string Nation;
}

/// <summary>
/// Adds a title and contents to the same UserInfoMail base used by UserMail.
/// </summary>
[Serializable]
public class UserMessageInfo : UserInfoMail
{
    public int UserMessageIdx;
    public int CharIdx;
    public string Title;
    public string Contents;
    
}



/// <summary>
/// Common base holding the fields that UserMail and UserMessageInfo share.
/// </summary>
public class UserInfoMail
{
    public int MailIcon;
    public long SendUserId;
    public string SendNickname;
    public string ProfileImg;
    public int State;
    public int CloseTime;
}

public class UserAttendance
{
    public UserAttendance()
    { }

    public int LoginCnt { get; set; }
    public int RewardItemType { get; set; }
    public int RewardItemId { get; set; }
    public int RewardItemCnt { get; set; }
    public int completed { get; set; }
}

public class Shop
{
    public Shop()
    { }

    public int ShopIndex { get; set; }
    public int ShopType { get; set; }
    public string Name { get; set; }
    public string ImageUrl { get; set; }
    public string Detail { get; set; }
    public int PriceType { get; set; }
    public int PriceId { get; set; }
    public int PriceCount { get; set; }
    public int PriceSale { get; set; }
    public int SaleRate { get; set; }
    public string MarketPayCode { get; set; }
    public ShopItem[] Items { get; set; }
}

public class ShopItem
{
    public ShopItem()
    { }

    public int ItemType { get; set; }
    public int ItemId { get; set; }
    public int ItemCount { get; set; }
}

public class MailItem
{
    public MailItem()
    {
    }

    public int ItemType { get; set; }
    public int ItemId { get; set; }
    public int ItemCnt { get; set; }
    public string ItemName { get; set; }
}

public class SaleItem
{
    public SaleItem()
    { }

    public int ItemType { get; set; }
    public int ItemId { get; set; }
    public int ItemCnt { get; set; }
    public int BuyItemType { get; set; }
    public int BuyItemId { get; set; }
    public int BuyItemCount { get; set; }
    public int SaleRate { get; set; }
    public int SalePrice { get; set; }
    public int State { get; set; }
    public int HaveCount { get; set; }
}

/// <summary>
/// RewardItems is a list of RewardItem and stays null until it is assigned.
/// </summary>
public class RankingReward
{
    public RankingReward()
    { }

    public int RankType { get; set; }
    public int RankMin { get; set; }
    public int RankMax { get; set; }
    public List<RewardItem> RewardItems { get; set; }
}


public class UserRank
{
    public UserRank()
    { }

    public int Rank { get; set; }
    public long UserId { get; set; }
    public string Nickname { get; set; }
    public string ProfileImg { get; set; }
    public int Score { get; set; }
    public int Grade { get; set; }
    public int Crown { get; set; }
}

public class BuildUpCompose
{
    public BuildUpCompose()
    { }

    public int Grade { get; set; }
    public int PriceType { get; set; }
    public int PriceId { get; set; }
    public int PriceCnt { get; set; }
    public int SaleCnt { get; set; }
}

public class Notice
{
    public Notice()
    { }

    public int NoticeIdx { get; set; }
    public string ThumbImage { get; set; }
    public string MainImage { get; set; }
    public string Title { get; set; }
    public string LinkUrl { get; set; }
    public int CreateDate { get; set; }
}
/// <summary>
/// Uses the RewardItems class in an array, which is a different type from RewardItem.
/// </summary>
public class AdventureGroup
{
    public AdventureGroup()
    { }

    public int AdventureType { get; set; }
    public int AdventureIdx { get; set; }
    public int State { get; set; }
    public int RemainTime { get; set; }

    public RewardItems[] RewardItems { get; set; }
}

public class RewardItems
{
    public RewardItems()
    { }

    public int ItemType { get; set; }
    public int ItemIdx { get; set; }
    public int ItemCount { get; set; }
}

/// <summary>
/// 어드벤쳐 데이터 
/// </summary>
[Serializable]
public class AdventureDetail
{
    /// <summary>
    /// Entries of this type are kept in UserAccount.m_AdventureDetailList.
    /// </summary>
    public int AdventureIdx; 
    public int AdventureType; 
    public int State; 
    public int NextOpenTime; 
    public int TravelTime; 
}

#region 스토리 스크립트 시청 여부


/// <summary>
/// 스토리 스크립트 시청 여부
/// </summary>
[Serializable]
public class StoryScriptReadHistory
{
    /// <summary>
    /// The three script moments. The switches in IsReadScript and ReadStoryScript map each one to
    /// one flag.
    /// </summary>
    public enum TPYE
    {
        START,
        WIN,
        LOSE
    }
    
    /// <summary>
    /// For a defined type, exactly one flag ends up true. Example: START gives start true, win
    /// false and lose false.
    /// </summary>
    public StoryScriptReadHistory(TPYE type,int stageIdx)
    {
        StageIdx = stageIdx;
        IsStartScriptRead = type == TPYE.START;
        IsWinScriptRead = type == TPYE.WIN;
        IsLoseScriptRead = type == TPYE.LOSE;
    }


    /// <summary>
    ///  스테이지 인덱스 
    /// </summary>
    public int StageIdx { get; set; }
    
    /// <summary>
    /// 시작 보이스 시청 여부
    /// </summary>
    public bool IsStartScriptRead { get; set; }
    
    /// <summary>
    /// 승리 보이스 시청 여부
    /// </summary>
    public bool IsWinScriptRead { get; set; }
    
    /// <summary>
    /// 패배 보이스 시청 여부
    /// </summary>
    public bool IsLoseScriptRead { get; set; }



}


# endregion
/// <summary>
/// UserAccount holds two lists of these, UserPvpInfo and UserPvpInfo10. Both are new in Awake and
/// after Reset.
/// </summary>
[Serializable]
public class UserPvpInfo
{
    public string chapterId; 
    public int winCnt;
    public int failCnt;
    public int pvpCnt;
    public int ruptcy;
    public int decision;
    public int monopoly;
    public int streak;
    public int arcStreak;
    public int loseStreak;
    public int ptBattle;
    public int arcPtBattle;
    public int singleCnt;
    public int singleWinCnt;
    public int teamCnt;
    public int teamWinCnt;
}

public class InventoryInfo
{
    public InventoryInfo()
    {
    }
    public int Step { get; set; }             // 해당단계 (1 ~ n 단계)
    public int Slot { get; set; }           //최대 가능 슬롯
    public int OnOff { get; set; }                 //버프 가용 여부
    public int OnOff_TH { get; set; }
    public int UseItemType { get; set; }     
    public int UseItemIdx { get; set; } 
    public int UseItemCnt { get; set; }

    /// <summary>
    /// Thailand reads OnOff_TH and every other target reads OnOff, and only a value above 0 counts
    /// as on. Example: with OnOff 1 and OnOff_TH 0, Thailand gets false and other targets get true.
    /// </summary>
    public bool GetOnOff(AppSettings.eServiceTarget serviceTarget)
    {
        return serviceTarget == AppSettings.eServiceTarget.Thailand ? OnOff_TH > 0 : OnOff > 0;
    }
}
