/*
 * Reads the system settings table, where rows pair a string ID with an int val, and exposes named
 * rows through cached getters. Each getter looks its row up once through FindFromValue and keeps
 * the result. OnLoaded fills the dice-speed and challenge rows up front and turns INGAME_SPEED
 * into a float multiplier, while the others fill on first access. A getter whose ID is missing
 * keeps a null field and searches again on every read.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

#region SystemInfo
[ResourceData("System")]
public class SystemInfoData : BaseResourceData<List<CSystemInfo>>
{
   
	public SystemInfoData(string name) : base(name, typeof(SystemInfoData))
	{

	}

    /// <summary>
    /// Cache fields for the getters below; null means either not looked up yet or not present in
    /// the table.
    /// </summary>
    private CSystemInfo cacheDiceSpeedPhase1;
    private CSystemInfo cacheDiceSpeedPhase2;
    private CSystemInfo cacheDiceSpeedPhase3;
    
    private CSystemInfo ChallengeOpenCondition;

    private CSystemInfo StoryOpenCondition;
    private CSystemInfo SocialOpenCondition;
    private CSystemInfo AIpvpPlayerRewardLimit;
    private CSystemInfo GrowPackageTime;
    private CSystemInfo SocialMarbleFriendLimit;
    private CSystemInfo BlackShopRefreshCount;

    private CSystemInfo ChannelDistributefirst;
    private CSystemInfo ChannelDistributeSecond;
    private CSystemInfo ChannelDistributeThird;

    private CSystemInfo ChannelMaxCountEnter;
    private CSystemInfo ChannelCount;

    private CSystemInfo ChatNormalchatMaxTextsize;
    /// <summary>
    /// Stays 1.0 unless OnLoaded finds an INGAME_SPEED row.
    /// </summary>
    private float inGameSpeed = 1.0f;
    private CSystemInfo PvpRewardLimitKey;
    private CSystemInfo PvpRewardLimitGold;
    private CSystemInfo PvpRewardLimitBox; 

    private CSystemInfo KeyMaxLimit;
    private CSystemInfo ChatDelay;
    private CSystemInfo CharGradeLimit;
    private CSystemInfo OopartsGradeLimit;
    private CSystemInfo HeroGradeLimit;
    private CSystemInfo QuestRefreashLimit;
    /***
     * 한 턴에 주사위를 굴릴때
     * 시스템 인포데이터에서 DICE_SPEED_MS_PHASE1 DICE_SPEED_MS_PHASE2 DICE_SPEED_MS_PHASE3 이 정보를 꺼내옴
     * 
     * */

    public CSystemInfo CacheDiceSpeedPhase1
    {
        get
        {
            // OnLoaded also sets this, so the lookup here runs only when the row was missing or
            // the getter was read before loading.
            if (cacheDiceSpeedPhase1 == null)
            {
                cacheDiceSpeedPhase1 = FindFromValue("DICE_SPEED_MS_PHASE1");
            }
            return cacheDiceSpeedPhase1;
        }
    }

    public CSystemInfo CacheDiceSpeedPhase2
    {
        get
        {
            if (cacheDiceSpeedPhase2 == null)
            {
                // Same pattern as phase 1; the three phases are separate rows, each with its own
                // ID and cache.
                cacheDiceSpeedPhase2 = FindFromValue("DICE_SPEED_MS_PHASE2");
            }
            return cacheDiceSpeedPhase2;
        }
    }
    public CSystemInfo CacheDiceSpeedPhase3
    {
        get
        {
            if (cacheDiceSpeedPhase3 == null)
            {
                cacheDiceSpeedPhase3 = FindFromValue("DICE_SPEED_MS_PHASE3");
            }
            return cacheDiceSpeedPhase3;
        }
    }

    /// <summary>
    /// CSVData란에 있는 있는 id로 검색해서 int값을 반환
    /// </summary>
    public int FindFromId(string id)
    {
        // Uses -1 as the not-found result, so a row whose val is -1 reads the same as a missing
        // one.
        CSystemInfo systemInfo = FindFromValue(id);
        if (systemInfo == null)
        {
            return -1;
        }
        return systemInfo.val;
    }

    /// <summary>
    /// CSVData란에 있는 있는 id로 검색해서 CSystemInfo값을 결과
    /// 
    /// </summary>
    public CSystemInfo FindFromValue(string id)
    {
        // Covers calls made before the table loads; getters then cache nothing and retry later.
        if (Value == null)
        {
            return null;
        }
        // IDs compare exactly and case-sensitively, and with duplicate IDs the first row wins.
        return Value.FirstOrDefault(item => item.ID == id);
    }

    public CSystemInfo GetChallengeOpenCondition
    {
        get
        {
            // OnLoaded sets this too, like the dice-speed rows.
            if(ChallengeOpenCondition == null)
            {
                ChallengeOpenCondition = FindFromValue("CHALLENGE_OPEN_CONDITION");
            }

            return ChallengeOpenCondition;
        }
    }

    public CSystemInfo GetStoryOpenCondition
    {
        get
        {
            // Unlike the rows filled in OnLoaded, this one is first read here, on first access.
            if (StoryOpenCondition == null)
            {
                StoryOpenCondition = FindFromValue("STORY_OPEN_CONDITION");
            }

            return StoryOpenCondition;
        }
    }

    public CSystemInfo GetSocialOpenCondition
    {
        get
        {
            if (SocialOpenCondition == null)
            {
                SocialOpenCondition = FindFromValue("SOCIAL_OPEN_CONDITION");
            }

            return SocialOpenCondition;
        }
    }

    public CSystemInfo GetAIpvpPlayerRewardLimit
    {
        get
        {
            if(AIpvpPlayerRewardLimit == null)
            {
                AIpvpPlayerRewardLimit = FindFromValue("AIPVP_PLAYER_REWARD_LIMIT");
            }

            return AIpvpPlayerRewardLimit;
        }
    }

    public CSystemInfo GetGrowPackageTime
    {
        get
        {
            if(GrowPackageTime == null)
            {
                // The row is returned whole; callers read its val themselves.
                GrowPackageTime = FindFromValue("GROWPACKAGE_POP_TIME");
            }

            return GrowPackageTime;
        }
    }

    public CSystemInfo GetSocialMarbleFriendLimit
    {
        get
        {
            if(SocialMarbleFriendLimit == null)
            {
                SocialMarbleFriendLimit = FindFromValue("SOCIAL_MARBLE_FRIEND_LIMIT");
            }

            return SocialMarbleFriendLimit;
        }
    }

    public CSystemInfo GetBlackShopRefreshCount
    {
        get
        {
            if(BlackShopRefreshCount == null)
            {
                BlackShopRefreshCount = FindFromValue("BLACKSHOP_REFRESH_COUNT");
            }

            return BlackShopRefreshCount;
        }
    }

    public CSystemInfo GetChannelDistributefirst
    {
        get
        {
            // The three distribute rows are cached independently, so reading one does not fill the
            // others.
            if(ChannelDistributefirst == null)
            {
                ChannelDistributefirst = FindFromValue("CHAT_CHANNEL_DISTRIBUTE_1ST");
            }
            return ChannelDistributefirst;
        }
    }
    public CSystemInfo GetChannelDistributeSecond
    {
        get
        {
            if(ChannelDistributeSecond == null)
            {
                ChannelDistributeSecond = FindFromValue("CHAT_CHANNEL_DISTRIBUTE_2ND");
            }
            return ChannelDistributeSecond;
        }
    }
    public CSystemInfo GetChannelDistributeThird
    {
        get
        {
            if(ChannelDistributeThird == null)
            {
                ChannelDistributeThird = FindFromValue("CHAT_CHANNEL_DISTRIBUTE_3RD");
            }
            return ChannelDistributeThird;
        }
    }
    public CSystemInfo GetChannelMaxCountEnter
    {
        get
        {
            if(ChannelMaxCountEnter == null)
            {
                ChannelMaxCountEnter = FindFromValue("CHAT_CHANNEL_MAXCOUNT_ENTER");
            }
            return ChannelMaxCountEnter;
        }
    }

    public CSystemInfo GetChannelCount
    {
        get
        {
            if(ChannelCount == null)
            {
                ChannelCount = FindFromValue("CHAT_CHANNEL_COUNT");
            }

            return ChannelCount;
        }
    }
    public CSystemInfo GetChatNormalchatMaxTextsize
    {
        get
        {
            if(ChatNormalchatMaxTextsize == null)
            {
                ChatNormalchatMaxTextsize = FindFromValue("CHAT_NORMALCHAT_MAX_TEXTSIZE");
            }

            return ChatNormalchatMaxTextsize;
        }
    }

    public CSystemInfo GetPvpRewardLimitKey
    {
        get
        {
            if(PvpRewardLimitKey == null)
            {
                PvpRewardLimitKey = FindFromValue("PVP_REWARD_LIMIT_KEY");
            }

            return PvpRewardLimitKey;
        }
    }
    public CSystemInfo GetPvpRewardLimitGold
    {
        get
        {
            if(PvpRewardLimitGold == null)
            {
                PvpRewardLimitGold = FindFromValue("PVP_REWARD_LIMIT_GOLD");
            }

            return PvpRewardLimitGold;
        }
    }

    public CSystemInfo GetPvpRewardLimitBox
    {
        get
        {
            if(PvpRewardLimitBox == null)
            {
                PvpRewardLimitBox = FindFromValue("PVP_REWARD_LIMIT_BOX");
            }

            return PvpRewardLimitBox;
        }
    }
    public CSystemInfo GetKeyMaxLimit
    {
        get
        {
            if(KeyMaxLimit == null)
            {
                // Once found, this row stays cached; if OnLoaded runs again it does not replace
                // this field, which keeps the earlier object.
                KeyMaxLimit = FindFromValue("KEY_MAX_LIMIT");
            }
            return KeyMaxLimit;
        }
    }
    public CSystemInfo GetChatDelay
    {
        get
        {
            if(ChatDelay == null)
            {
                ChatDelay = FindFromValue("CHAT_CHATDELAY");
            }
            return ChatDelay;
        }
    }

    public CSystemInfo GetCharGradeLimit
    {
        get
        {
            // Character, ooparts and hero grade limits are separate rows, and each getter searches
            // only its own ID.
            if(CharGradeLimit == null)
            {
                CharGradeLimit = FindFromValue("CHAR_GRADE_LIMIT");
            }

            return CharGradeLimit;
        }
    }
    public CSystemInfo GetOopartsGradeLimit
    {
        get
        {
            if(OopartsGradeLimit == null)
            {
                OopartsGradeLimit = FindFromValue("OOPARTS_GRADE_LIMIT");
            }

            return OopartsGradeLimit;
        }
    }
    public CSystemInfo GetHeroGradeLimit
    {
        get
        {
            if(HeroGradeLimit == null)
            {
                // FindFromValue compares case-sensitively, so the table row must use this exact
                // spelling and casing.
                HeroGradeLimit = FindFromValue("HERo_GRADE_LIMIT");
            }

            return HeroGradeLimit;
        }
    }

    public CSystemInfo GetQuestRefreashLimit
    {
        get
        {
            if(QuestRefreashLimit == null)
            {
                // The ID spelling differs from the property name, so search the table by this
                // string, not by the property.
                QuestRefreashLimit = FindFromValue("QUEST_REFRESH_LIMIT");
            }
            return QuestRefreashLimit;
        }
    }

    public float InGameSpeed
    {
        get
        {
            // Returns the value computed in OnLoaded, or 1.0 before loading or when the row is
            // absent.
            return inGameSpeed;
        }
    }

    protected override void OnLoaded()
    {
        // Refreshes the preloaded caches on each load and overwrites earlier lookups; the other
        // getters' fields are left as they were.
        cacheDiceSpeedPhase1 = FindFromValue("DICE_SPEED_MS_PHASE1");
        cacheDiceSpeedPhase2 = FindFromValue("DICE_SPEED_MS_PHASE2");
        cacheDiceSpeedPhase3 = FindFromValue("DICE_SPEED_MS_PHASE3");

        ChallengeOpenCondition = FindFromValue("CHALLENGE_OPEN_CONDITION");

        CSystemInfo InGameSpeedInfo = FindFromValue("INGAME_SPEED");
        // Without the row, inGameSpeed keeps its previous value, which is 1.0 on the first load.
        if (InGameSpeedInfo != null)
        {
            // val is read as a percentage: 150 becomes 1.5f and 50 becomes 0.5f.
            float inGameSpeedValue = InGameSpeedInfo.val / 100.0f;
            inGameSpeed = inGameSpeedValue;
        }
    }
}
#endregion
