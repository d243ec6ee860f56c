/*
 * Wraps tabular game data in typed lookup classes. Each BaseResourceData subclass holds its rows
 * in Value as a list and offers Find methods that filter that list by an index, product, event,
 * group or day column. The MultiResourceData subclasses hold several lists under int or string
 * keys, pick one list first and then search it. Single-row lookups use Find or FirstOrDefault and
 * give back null or the row type's default on a miss, while list lookups use FindAll. InAppData
 * adds a market and service-target switch, read from AppSettings at call time, that turns an IAP
 * index into a store product code.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

using UnityEngine;

using UnityHelper;

using dalmeTra.BlueMarbleM.Client;

/// <summary>
/// FindFromDay gathers the rows for one day, and FindFromIndex gathers every row sharing one Idx.
/// </summary>
[ResourceData("MissionWork_Daily")]
public class MissionDailyInfoData : BaseResourceData<List<CMissionDailyInfo>>
{
    public MissionDailyInfoData(string name) : base(name, typeof(MissionDailyInfoData)) { }
    public List<CMissionDailyInfo> FindFromDay(int day)
    {
        // Rows whose UseWeekDay is 0 match every day, so FindFromDay(3) returns the rows marked 3
        // plus all rows marked 0; List.FindAll gives an empty list, not null, when nothing
        // matches.
        var l = Value.FindAll(item => item.UseWeekDay == day || item.UseWeekDay == 0);
        return (l != null) ? l : new List<CMissionDailyInfo>();
    }
    //실제 하루 하루 때의 업적 배치(업적의 열을 기준으로)

    public List<CMissionDailyInfo> FindFromIndex(int index)
    {
        // Several rows can share one Idx, so a list comes back; unlike FindFromDay, the weekday is
        // not checked.
        var l = Value.FindAll(item => item.Idx == index);
        return (l != null) ? l : new List<CMissionDailyInfo>();
    }
    //요일별이 아닌 업적열 하나만

}

[ResourceData("MissionWork_Weekly")]
public class MissionWeeklyInfoData : BaseResourceData<List<CMissionWeeklyInfo>>
{
    public MissionWeeklyInfoData(string name) : base(name, typeof(MissionWeeklyInfoData)) { }

    public List<CMissionWeeklyInfo> FindFromIndex(int index)
    {
        var l = Value.FindAll(item => item.Idx == index);
        return (l != null) ? l : new List<CMissionWeeklyInfo>();
    }

    /// <summary>
    /// Takes no argument and returns the rows whose UseWeekDay is 6, 7 or 0, in table order.
    /// </summary>
    public List<CMissionWeeklyInfo> FindFromByDay()
    {
        var l = Value.FindAll(item => item.UseWeekDay == 6 || item.UseWeekDay == 7 || item.UseWeekDay == 0);
        return (l != null) ? l : new List<CMissionWeeklyInfo> ();
    }

}

[ResourceData("MissionWork_Kinds")]
public class MissionKindsInfoData : BaseResourceData<List<CMissionKindsInfo>>
{
    public MissionKindsInfoData(string name) : base(name, typeof(MissionKindsInfoData)) { }
    public CMissionKindsInfo FindFromIndex(int index)
    {
        // Returns the first row with this Idx, or the element type's default when none matches, so
        // callers must check the result.
        return Value.Find(item => item.Idx == index);
        //업적관리 비교는 idx로 하기에, 해당 idx 중의 항목을 찾아서 넘김.
    }

}

[ResourceData("Achievement")]
public class AchievementEventInfoData : BaseResourceData<List<CAchievementEventInfo>>
{
    public AchievementEventInfoData(string name) : base(name, typeof(AchievementEventInfoData)) { }

    public List<CAchievementEventInfo> FindFromByDay(int day)
    {
        // Exact match only: unlike MissionDailyInfoData.FindFromDay, rows with UseWeekDay 0 are
        // not added.
        return Value.FindAll(item => item.UseWeekDay == day);
    }

    public CAchievementEventInfo FindFromIndex(int achievementIndex)
    {
        return Value.Find(item => item.Idx == achievementIndex);
    }
}

[ResourceData("DailyQuest")]
public class DailyQuestInfoData : BaseResourceData<List<CDailyQuestInfo>>
{
    public DailyQuestInfoData(string name) : base(name, typeof(DailyQuestInfoData)) { }

    public CDailyQuestInfo FindFromQuestIndex(int index)
    {
        // Keyed on QuestIdx rather than Idx; if the column repeats, the first matching row wins.
        return Value.Find(item => item.QuestIdx == index);
    }
}

[ResourceData("Quest_kinds")]
public class Quest_kindsInfoData : BaseResourceData<List<CQuestkindsInfo>>
{
    public Quest_kindsInfoData(string name) : base(name, typeof(Quest_kindsInfoData)) { }

    public CQuestkindsInfo FindFromIndex(int index)
    {
        return Value.Find(item => item.Idx == index);
    }
}


[ResourceData("SpecialReward")]
public class SpecialRewardInfoData : BaseResourceData<List<CSpecialRewardInfo>>
{
    public SpecialRewardInfoData(string name) : base(name, typeof(SpecialRewardInfoData)) { }

    public CSpecialRewardInfo FindFromRewardIndex(int index)
    {
        // Searches RewardIdx; with no match, the default of the row type comes back.
        return Value.Find(item => item.RewardIdx == index);
    }
}



/// <summary>
/// Same row type and the same EventIdx lookup as ResourceBlockEventInfoData, but bound to its own
/// resource name, so the two tables are searched independently.
/// </summary>
[ResourceData("RES_StoryBlockEvent")]
public class StoryResourceBlockEventInfoData : BaseResourceData<List<CResBlockEventInfo>>
{
    public StoryResourceBlockEventInfoData(string name) : base(name, typeof(StoryResourceBlockEventInfoData)) { }

    public CResBlockEventInfo FindFromEventIndex(int eventIndex)
    {
        return Value.Find(item => item.EventIdx == eventIndex);
    }
}

/// <summary>
/// Shares CBlockEventInfo rows with BlockEventInfoData; only the resource name differs.
/// </summary>
[ResourceData("StoryBlockEvent")]
public class StoryBlockEventInfoData : BaseResourceData<List<CBlockEventInfo>>
{
    public StoryBlockEventInfoData(string name) : base(name, typeof(StoryBlockEventInfoData)) { }

    public CBlockEventInfo FindFromEventIndex(int eventIndex)
    {
        return Value.Find(item => item.EventIdx == eventIndex);
    }
}

[ResourceData("StoryBlockEventGroup")]
public class StoryBlockEventGroupInfoData : BaseResourceData<List<CBlockEventGroupInfo>>
{
    public StoryBlockEventGroupInfoData(string name) : base(name, typeof(StoryBlockEventGroupInfoData)) { }

    /// <summary>
    /// A group can hold many rows, so all rows with this GroupID are returned in table order, or an
    /// empty list when there are none.
    /// </summary>
    public List<CBlockEventGroupInfo> FindFromGroupId(int groupId)
    {
        return Value.FindAll(item => item.GroupID == groupId);
    }
}



[ResourceData("BlockEvent")]
public class BlockEventInfoData : BaseResourceData<List<CBlockEventInfo>>
{
    public BlockEventInfoData(string name) : base(name, typeof(BlockEventInfoData)) { }

    public CBlockEventInfo FindFromEventIndex(int eventIndex)
    {
        return Value.Find(item => item.EventIdx == eventIndex);
    }
}


[ResourceData("RES_BlockEvent")]
public class ResourceBlockEventInfoData : BaseResourceData<List<CResBlockEventInfo>>
{
    public ResourceBlockEventInfoData(string name) : base(name, typeof(ResourceBlockEventInfoData)) { }

    public CResBlockEventInfo FindFromEventIndex(int eventIndex)
    {
        return Value.Find(item => item.EventIdx == eventIndex);
    }
}


[ResourceData("BlockEventGroup")]
public class BlockEventGroupInfoData : BaseResourceData<List<CBlockEventGroupInfo>>
{
    public BlockEventGroupInfoData(string name) : base(name, typeof(BlockEventGroupInfoData)) { }

    public List<CBlockEventGroupInfo> FindFromGroupId(int groupId)
    {
        return Value.FindAll(item => item.GroupID == groupId);
    }
}


/// <summary>
/// ShopNormalData, ShopGoodsData and ShopLimitedData share CShopItem rows and the same ProductIdx
/// lookup over three separate tables.
/// </summary>
[ResourceData("ShopNormal")]
public class ShopNormalData : BaseResourceData<List<CShopItem>>
{
    public ShopNormalData(string name) : base(name, typeof(ShopNormalData)) { }

    public CShopItem FindFromProductIdx(int productIdx)
    {
        return Value.Find(item => item.ProductIdx == productIdx);
    }
}


[ResourceData("ShopGoods")]
public class ShopGoodsData : BaseResourceData<List<CShopItem>>
{
    public ShopGoodsData(string name) : base(name, typeof(ShopGoodsData)) { }

    public CShopItem FindFromProductIdx(int productIdx)
    {
        return Value.Find(item => item.ProductIdx == productIdx);
    }
}


[ResourceData("LimitedProduct")]
public class ShopLimitedData : BaseResourceData<List<CShopItem>>
{
    public ShopLimitedData(string name) : base(name, typeof(ShopLimitedData)) { }

    public CShopItem FindFromProductIdx(int productIdx)
    {
        return Value.Find(item => item.ProductIdx == productIdx);
    }
}


[ResourceData("ShopFixedItem")]
public class ShopFixedItemData : BaseResourceData<List<CFixedItem>>
{
    public ShopFixedItemData(string name) : base(name, typeof(ShopFixedItemData)) { }

    public List<CFixedItem> FindFromProductIdx(int productIdx)
    {
        // One product can carry several fixed items, so every row with the ProductIdx is returned
        // rather than only the first.
        return Value.FindAll(item => item.ProductIdx == productIdx);
    }
}


[ResourceData("ProductGachaProbBuff")]
public class ProductGachaProbBuffData : BaseResourceData<List<CProductGachaProbBuffInfo>>
{
    public ProductGachaProbBuffData(string name) : base(name, typeof(ProductGachaProbBuffData)) { }

    public List<CProductGachaProbBuffInfo> FindFromProductIdx(int productIdx)
    {
        // Returns all buff rows attached to the product; an empty list means the product has none.
        return Value.FindAll(item => item.ProductIdx == productIdx);
    }
}


[ResourceData("EtcProduct")]
public class EtcProductData : BaseResourceData<List<CEtcProductItemInfo>>
{
    public EtcProductData(string name) : base(name, typeof(EtcProductData)) { }

    public CEtcProductItemInfo FindFromProductIdx(int productIdx)
    {
        return Value.Find(item => item.ProductIdx == productIdx);
    }
}


/// <summary>
/// Maps an IAP index to per-store product identifiers; GetProductCode is the entry point, and the
/// two private helpers resolve the Google Play and App Store columns by service target.
/// </summary>
[ResourceData("IAP")]
public class InAppData : BaseResourceData<List<InAppData.InAppItem>>
{
    [System.Serializable]
    public class InAppItem
    {
        public int IAPIdx;

        public string GoogleIAP;

        public string OnestoreIAP;

        public string AppstoreIAP;

        public string FacebookIAP;

        /// <summary>
        /// Read only for the Thailand service target, by GetProductIdGooglePlayStore.
        /// </summary>
        public string GoogleIAP_TH;

        public string AppstoreIAP_TH;
    }

    public InAppData(string name) : base(name, typeof(InAppData)) { }

    public InAppItem FindFromInAppIdx(int inAppIdx)
    {
        return Value.Find(item => item.IAPIdx == inAppIdx);
    }

    /// <summary>
    /// Returns the store product id for an IAP index, or an empty string when the table is empty,
    /// the index is missing or the market has no case. Example: market GooglePlayStore with
    /// ServiceTarget Thailand reads GoogleIAP_TH, while the same index under OneStore reads
    /// OnestoreIAP whatever the target.
    /// </summary>
    public string GetProductCode(int iapIndex)
    {
        // Checked first so that an empty or absent table returns before any search or log.
        if(Value == null || Value.Count <= 0)
            return string.Empty;

        // If indices repeat, the first row with the index is used; a miss is logged with the
        // current market and target and yields an empty string.
        InAppItem item = Value.FirstOrDefault(inAppItem => inAppItem.IAPIdx == iapIndex);

        if(item == null)
        {
            Debug.Log(string.Format("{0} : Not found IapItem - [IapItemIndex] = {1}    [Market] = {2}   [Service Target] = {3}", "InAppData.GetProductId()", iapIndex
                                                                                                                                     , AppSettings.Instance.MarketKind.ToString()
                                                                                                                                     , AppSettings.Instance.ServiceTarget.ToString()));
            return string.Empty;
        }

        string productCode;

        // The market is read from currentBuildSettings on each call, so the result follows the
        // build settings active at that moment.
        switch (AppSettings.Instance.currentBuildSettings.market)
        {
            case AppSettings.eMarketKind.GooglePlayStore:
                {
                    productCode = GetProductIdGooglePlayStore(item, AppSettings.Instance.ServiceTarget);
                }
                break;
            case AppSettings.eMarketKind.OneStore:
                {
                    productCode = item.OnestoreIAP;
                }
                break;
            case AppSettings.eMarketKind.Appstore:
                {
                    productCode = GetProductIdAppstore(item, AppSettings.Instance.ServiceTarget);
                }
                break;
            case AppSettings.eMarketKind.FacebookGameRoom:
                {
                    productCode = item.FacebookIAP;
                }
                break;
            // ChinaMarket_MJ reuses the Google Play columns, so its code depends on the service
            // target in the same way.
            case AppSettings.eMarketKind.ChinaMarket_MJ:
                {
                    productCode = GetProductIdGooglePlayStore(item, AppSettings.Instance.ServiceTarget);
                }
                break;
            // Any other market yields an empty string, which is still logged and returned.
            default:
                {
                    productCode = string.Empty;
                }
                break;
        }

        // Logged whenever a row was found, even when the chosen column or the default case leaves
        // the code empty.
        Debug.Log(string.Format("{0} : [IapItemIndex] = {1}    [Market] = {2}   [Service Target] = {3}    [ProductCode] = {4}", "InAppData.GetProductId()", iapIndex
                                                                                                                                                            , AppSettings.Instance.MarketKind.ToString()
                                                                                                                                                            , AppSettings.Instance.ServiceTarget.ToString()
                                                                                                                                                            , productCode));

        return productCode;
    }

    /// <summary>
    /// Picks the App Store column: Thailand reads AppstoreIAP_TH, and the four listed targets read
    /// AppstoreIAP.
    /// </summary>
    string GetProductIdAppstore(InAppItem iapItem, AppSettings.eServiceTarget serviceTarget)
    {
        if (iapItem == null)
            return string.Empty;

        string productId;

        switch (serviceTarget)
        {
            case AppSettings.eServiceTarget.Global:
            case AppSettings.eServiceTarget.Korea:
            case AppSettings.eServiceTarget.China_Licensed:
            case AppSettings.eServiceTarget.China_NoLicensed:
                productId = iapItem.AppstoreIAP;
                break;
            case AppSettings.eServiceTarget.Thailand:
                productId = iapItem.AppstoreIAP_TH;
                break;
            // Any unlisted target recurses once with Global, which lands on the AppstoreIAP case,
            // so the recursion ends after one step.
            default:
                productId = GetProductIdAppstore(iapItem, AppSettings.eServiceTarget.Global);
                break;
        }

        return productId;
    }

    /// <summary>
    /// Same rule as GetProductIdAppstore, applied to the GoogleIAP columns.
    /// </summary>
    string GetProductIdGooglePlayStore(InAppItem iapItem, AppSettings.eServiceTarget serviceTarget)
    {
        if (iapItem == null)
            return string.Empty;

        string productId;

        switch (serviceTarget)
        {
            case AppSettings.eServiceTarget.Global:
            case AppSettings.eServiceTarget.Korea:
            case AppSettings.eServiceTarget.China_Licensed:
            case AppSettings.eServiceTarget.China_NoLicensed:
                productId = iapItem.GoogleIAP;
                break;
            case AppSettings.eServiceTarget.Thailand:
                productId = iapItem.GoogleIAP_TH;
                break;
            // Unlisted targets fall back to Global's GoogleIAP column through a single recursive
            // call.
            default:
                productId = GetProductIdGooglePlayStore(iapItem, AppSettings.eServiceTarget.Global);
                break;
        }

        return productId;
    }
}

[ResourceData("BlockData/Landmark")]
public class LandMarkInfoData : BaseResourceData<List<LandmarkInfo>>
{
    public LandMarkInfoData (string name) : base(name, typeof(LandMarkInfoData)) { }

    /// <summary>
    /// Returns the first row with this Index, or null after logging an error, so a missing landmark
    /// is reported but not thrown.
    /// </summary>
    public LandmarkInfo FindFromIndex (int index)
    {
        var findedItem = Value.FirstOrDefault (item => item.Index == index);

        if(findedItem == null)
            Debug.LogError (string.Format ("LandMarkInfoData.FindFromIndex() - Can't find data. [Index] = {0}", index ));

        return findedItem;
    }
}

[ResourceData("BlockData/Block")]
public class BlockInfoData : BaseResourceData<List<BlockInfo>> 
{
    public BlockInfoData(string name) : base(name, typeof(BlockInfoData)) { }

    /// <summary>
    /// Matches on Idx; the error text names FindFromIndex, so search logs for that name when this
    /// lookup misses.
    /// </summary>
    public BlockInfo FindFromBlockIndex (int index)
    {
        var findedItem = Value.FirstOrDefault (item => item.Idx == index);

        if(findedItem == null)
            Debug.LogError (string.Format ("BlockInfoData.FindFromIndex() - Can't find data. [Index] = {0}", index ));

        return findedItem;
    }
}

[ResourceData("Goldkey")]
public class GoldKeyInfoData : BaseResourceData<List<CCardNewInfo>> 
{
    public GoldKeyInfoData(string name) : base(name, typeof(GoldKeyInfoData)) { }

    /// <summary>
    /// Same pattern keyed on GoldkeyIdx: null plus an error log on a miss.
    /// </summary>
    public CCardNewInfo FindFromGoldKeyIndex (int goldKeyIndex)
    {
        var findedItem = Value.FirstOrDefault (item => item.GoldkeyIdx == goldKeyIndex);

        if(findedItem == null)
            Debug.LogError (string.Format ("GoldKeyInfoData.FindFromGoldKeyIndex() - Can't find data. [Index] = {0}",goldKeyIndex ));

        return findedItem;
    }
}

/// <summary>
/// Exposes its rows only by position, through Count and the indexer; no search by group or key is
/// offered.
/// </summary>
[ResourceData("GoldKeyGroup")]
public class GoldKeyGroupInfoData : BaseResourceData<List<GoldKeyGroupInfoData.GoldKeyGroup>> 
{
    [System.Serializable]
    public class GoldKeyGroup
    {
        public int GoldkeyGroupIdx;

        public int GoldkeyIdx;
    }

    public GoldKeyGroupInfoData(string name) : base(name, typeof(GoldKeyGroupInfoData)) { }

    public int Count { get { return Value.Count; } }

    public GoldKeyGroup this[int index]
    {
        get
        {
            // Positional access into Value; an index outside 0 to Count-1 throws, as any List
            // indexer does.
            return Value[index];
        }
    }
}

/// <summary>
/// Holds fixed tuning values; the two scale values are static fields rather than const, so unlike
/// the rest they can be reassigned at run time.
/// </summary>
public static class GameSettingsData
{
    public static class GameSettings
    {
        public const float DICE_CAM_ZOOM = 500.0f;

        public const int ALL_AUTO_TIME = 2;                             //!< 자동 진행 시간(다이얼로그 정보, 로고, 스토리 등)

        public const int CHANCE_CARD_AUTO_TIME = 10;          //!< 찬스 카드 유지 초

        public const int OWNER_CARD_AUTO_TIME = 10;           //!< 소유권 카드 유지 초

        public const int ISLAND_AUTO_TIME = 10;                       //!< 무인도 유지 초

        public const int LAND_SELL_AUTO_TIME = 10;                 //!< 판매 UI 유지 초

        public const int SPACE_SHIP_AUTO_TIME = 10;             //!< 이동우주선 UI 유지 초

        public const int TAKE_OVER_AUTO_TIME = 10;                 //!< 인수 유지 초

        public const int FREE_PASS_AUTO_TIME = 10;                //!< 무료 통행권 유지 초

        /// <summary>
        /// Twice the 10-second hold times used by the card and UI timers above.
        /// </summary>
        public const int DICE_AUTO_TIME = 20;                           //!< 주사위 자동 조작 타이머 초

        //주사위 혼돈율
        public const float DICE_CHAOSE_VALUE_SLOW = 20.0f;		//!< 주사위 혼돈율 값 느림

        public const float DICE_CHAOSE_VALUE_FAST = 200.0f;		//!< 주사위 혼돈율 값 빠름

        public static float CHARICTER_SCALE_MIN = 1.0f;		//!< 캐릭터 최소 스케일 값

        public static float CHARICTER_SCALE_MAX = 1.3f;		//!< 캐릭터 최대 스케일 값
    }
}


/// <summary>
/// Keeps one SoundInfo list per SoundType, keyed in the base by the enum's int value, so BGM is
/// stored under 0, FX under 1 and VOICE under 2.
/// </summary>
public class SoundInfoData : MultiResourceData<int, List<SoundInfoData.SoundInfo>>
{
    [System.Serializable]
    public class SoundInfo
    {
        public string ID;            //!< 사운드 ID

        public int idx;                  //!< 사운드 인덱스

        public string FileName;   //!< 사운드 파일 이름
    }

    public enum SoundType
    {
        UNKNOWN = -1,
        BGM,            //!< 배경음
        FX,				//!< 효과음
        VOICE,			//!< 음성
    }

    public SoundInfoData() {}

    /// <summary>
    /// The path is built under the Sound folder, so Load(SoundType.FX, name) passes key 1 and Sound
    /// combined with name to base.Load.
    /// </summary>
    public void Load(SoundType soundType, string fileName)
    {
        var path = Utility.CombinePath ("Sound", fileName);
        base.Load ((int)soundType, path);
    }

    public SoundInfo FindFromIndex (SoundType soundType, int index)
    {
        List<SoundInfo> l;
        // A type with no loaded list returns null instead of throwing.
        if(Value.TryGetValue ((int)soundType, out l))
            return l.Find (item => item.idx == index);

        return null;
    }

    /// <summary>
    /// IDs are compared ordinally, ignoring case, so an id that differs only in letter case still
    /// matches; only the list for the given type is scanned.
    /// </summary>
    public SoundInfo FindFromId (string id, SoundType soundType)
    {
        List<SoundInfo> l ;

        if(Value.TryGetValue ((int)soundType, out l))
        {
            for (int i = 0; i < l.Count; i++) 
            {
                if(l[i].ID.Equals(id ,System.StringComparison.OrdinalIgnoreCase))
                    return l[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Searches every loaded type in the order the collection enumerates; on a hit it writes the
    /// owning type into the ref argument, and on a miss it leaves that argument untouched and
    /// returns null.
    /// </summary>
    public SoundInfo FindFromId (string id, ref SoundType type)
    {
        var enumerator = Value.GetEnumerator ();

        while (enumerator.MoveNext ()) 
        {
            int i = 0;

            while (i < enumerator.Current.Value.Count) 
            {
                if(enumerator.Current.Value[i].ID.Equals(id , System.StringComparison.OrdinalIgnoreCase))
                {
                    // The key is cast back to SoundType, reversing the int key used by Load.
                    type = (SoundType)enumerator.Current.Key;
                    return enumerator.Current.Value[i];
                }
                i++;
            }
        }

        return null;
    }
}

public class SettingInfoData : MultiResourceData<string, List<CSettingInfo>> 
{
    public SettingInfoData(){}

    public CSettingInfo FindFromKey(string key)
    {
        StringBuilder stb = new StringBuilder ();

        // Builds the key as SlotData/<key>_setting, so key "abc" reads the list stored under
        // "SlotData/abc_setting".
        stb.AppendFormat ("{0}/{1}{2}", "SlotData", key, "_setting");

        List<CSettingInfo> l = GetValue (stb.ToString ());

        // Expects at least one row: l[0] is read without a count check, and only that first row is
        // returned.
        return l[0];
    }
}

public class StageSlotInfoData : MultiResourceData<string, List<CStageSlotInfo>>
{
    public StageSlotInfoData() {}

    /// <summary>
    /// Uses the _map suffix, so key "abc" maps to "SlotData/abc_map".
    /// </summary>
    public List<CStageSlotInfo> FindFromKey (string key)
    {
        StringBuilder stb = new StringBuilder ();
        stb.AppendFormat ("{0}/{1}{2}", "SlotData", key, "_map");

        return GetValue (stb.ToString ());
    }

    /// <summary>
    /// Ignores the stored data and searches by SlotIndex only in the list passed in, such as one
    /// returned by FindFromKey.
    /// </summary>
    public CStageSlotInfo FindFromSlotIndex (List<CStageSlotInfo> value, int slotIndex)
    {
        return value.Find (item => item.SlotIndex == slotIndex);
    }
}

/// <summary>
/// Script rows are keyed as SlotData/&lt;key&gt; with no suffix, unlike the setting and map tables.
/// </summary>
public class StageScriptInfoData : MultiResourceData<string,List<StageScriptInfoData.StageScriptInfo>> 
{
    /// <summary>
    /// Not marked Serializable, unlike the other nested row classes; its values live in
    /// auto-properties.
    /// </summary>
    public class StageScriptInfo
    {
        public StageScriptInfo(){}

        public string State { get; set; }

        public string Command { get; set; }

        public string Talker { get; set; }

        public string ImgLocation { get; set; }

        public int StringIdx { get; set; }
    }

    public StageScriptInfoData () {}

    public List<StageScriptInfo> FindFromKey (string key)
    {
        StringBuilder stb = new StringBuilder ();
        stb.AppendFormat ("{0}/{1}", "SlotData", key);

        return GetValue (stb.ToString ());
    }
}



public class StageSettingInfoData : MultiResourceData<string, List<CSettingInfo>>
{
    public StageSettingInfoData(){}

    /// <summary>
    /// Same key rule as SettingInfoData.FindFromKey, but returns the whole list so that callers can
    /// pick a chapter and stage from it.
    /// </summary>
    public List<CSettingInfo> FindFromKey (string key)
    {
        StringBuilder stb = new StringBuilder ();
        stb.AppendFormat ("{0}/{1}{2}", "SlotData", key, "_setting");

        return GetValue (stb.ToString ());
    }

    public CSettingInfo FindFromKeyOne (string key)
    {
        // ElementAt(0) throws on an empty list, so this needs at least one row.
        return FindFromKey (key).ElementAt (0);
    }

    /// <summary>
    /// Uses info.MapFileName as the key, then matches both ChapterNum and StageNum; chapter 2,
    /// stage 3 returns the first row with exactly those numbers, or the default when none matches.
    /// </summary>
    public CSettingInfo FindFromInfo(CSettingInfo info)
    {
        return FindFromKey (info.MapFileName).Find (item => item.ChapterNum == info.ChapterNum && item.StageNum == info.StageNum);
    }

    /// <summary>
    /// Same match, but the key comes from the game mode's StageFileName and the numbers are passed
    /// separately.
    /// </summary>
    public CSettingInfo FindFromInfo(CGameModeInfoBase info, int chapterNum, int stageNum)
    {
        return FindFromKey (info.StageFileName).Find (item => item.ChapterNum == chapterNum && item.StageNum == stageNum);
    }

    public CSettingInfo FindFromKey (string key, int chapterNum, int stageNum)
    {
        return FindFromKey (key).Find (item => item.ChapterNum == chapterNum && item.StageNum == stageNum);
    }

    /// <summary>
    /// Alias of FindFromKey, so the name is still wrapped as SlotData/&lt;key&gt;_setting.
    /// </summary>
    public List<CSettingInfo> FindFromFileName(string key)
    {
        return FindFromKey(key);
    }
}
