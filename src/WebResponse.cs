/*
 * Parses server JSON replies and copies their contents into the client's shared singletons.
 * WebResponse.Create reads the envelope fields (success flag, sequence, code, message, date) and
 * wraps the "data" object in ResponseData, whose getters read typed values by key. Handler classes
 * then take that ResponseData: the Set methods write into UserAccount, AppMGR, Config and similar
 * singletons, while the Create methods only return a parsed object. Many sections are keyed by the
 * event names "current", "deleted", "updated" and "created", and handlers branch on which of these
 * keys a section holds; the inventory and dice handlers replace state for "current" and patch it
 * for "updated" and "created".
 */
using System;
using System.Collections;
using UnityEngine;
using Newtonsoft.Json;
using System.Collections.Generic;
using UnityEngine.Analytics;
using UnityEngine.Advertisements;
using DG.Tweening;
using Newtonsoft.Json.Linq;
using Assets.SimpleAndroidNotifications;
using DG.Tweening.Core;
using UnityHelper;
using LitJson;

#region WebResponse
public class WebResponse
{
    /// <summary>
    /// Order matters: IsCurrent, IsDelete, IsUpdate and IsCreate read positions 0 to 3 directly,
    /// and handlers loop over the array in this order, so when they assign once per key and several
    /// keys are present, the later name wins.
    /// </summary>
    public static string[] EventNames = { "current", "deleted", "updated", "created" };  // 생성 수정 삭제가 있다.... 
    public const string ResultKey = "result";
    public const string SuccessKey = "success";
    public const string SequenceKey = "sequence";
    public const string ResponseCodeKey = "resCode";
    public const string ResponseMessageKey = "resMessage";
    public const string DataKey = "data";
    public const string CurrentDateKey = "currentDate";
    /// <summary>
    /// These are copied from EventNames when the type initializes; IsCurrent and its siblings read
    /// EventNames, not these fields.
    /// </summary>
    public static string EventCurrent = EventNames[0];
    public static string EventDelete = EventNames[1];
    public static string EventUpdate = EventNames[2];
    public static string EventCreate = EventNames[3];	
	public string currentDate { get ; private set ; }
    public bool Success { get; private set; }
    public int Sequence { get; private set; }
    public int ResponseCode { get; private set; }
    public string ResponseMessage { get; private set; }
    public ResponseData Data { get; private set; }

    /// <summary>
    /// Keys of sections inside the data object; the handlers below read userLogin, userInfo,
    /// userGameSet and inventory as dictionaries keyed by event name.
    /// </summary>
    public const string CommonKeyUserLogin = "userLogin";
    public const string CommonKeyUserInfo = "userInfo";
    public const string CommonKeyUserGameSet = "userGameSet";
    public const string CommonKeyUserPVPInfo = "userPVPinfo";
    public const string CommonKeyInventory = "inventory";
    public const string CommonKeyDices = "dices";
    public const string CommonKeyAdventures = "adventures";
    public const string CommonKeyDecks = "decks";
    public const string CommonKeyChars = "chars";
    public const string CommonKeyOparts = "oparts";
    public const string CommonKeyHeros = "heros";

    public const string CommonKeyEventGet = "isReward";
	public const string CommonKeyAchievedQuests = "achievedQuests";


    public WebResponse()
    {
    }

    /// <summary>
    /// Wraps the data object of a web reply or push message; Value keeps the whole dictionary for
    /// the handler classes, and the typed getters read single keys from it.
    /// </summary>
    public class ResponseData
    {
        /// <summary>
        /// Each status key is optional; a missing result, resCode or resMessage leaves false, 0 or
        /// null.
        /// </summary>
        public ResponseData(IDictionary<string, JToken> data)
        {
            Value = data;

            if (data.ContainsKey(ResultKey))
                Success = data[ResultKey].Value<string>().Equals("Y") ? true : false;

            if (data.ContainsKey(ResponseCodeKey))
                ResponseCode = data[ResponseCodeKey].Value<int>();

            if (data.ContainsKey(ResponseMessageKey))
                ResponseMessage = data[ResponseMessageKey].Value<string>();
        }

        public bool Success { get; private set; }
        public int ResponseCode { get; private set; }
        public string ResponseMessage { get; private set; }
        public IDictionary<string, JToken> Value { get; private set; }

        public bool ContainsKey(string key)
        {
            return Value.ContainsKey(key);
        }

        /// <summary>
        /// Returns default(T) for a missing key, so a result of 0 or null can't tell a missing key
        /// from a stored zero; TryGetValue tells the two apart.
        /// </summary>
        public T GetValue<T>(string key)
        {
            if (ContainsKey(key))
                return Value[key].Value<T>();

            return default(T);
        }

        /// <summary>
        /// Reports whether the key was found through the return value and sets value to default(T)
        /// when it is absent.
        /// </summary>
        public bool TryGetValue<T>(string key, out T value)
        {
            JToken jToken;
            if (Value.TryGetValue(key, out jToken))
            {
                value = jToken.Value<T>();
                return true;
            }

            value = default(T);
            return false;
        }

        /// <summary>
        /// Turns the token back into JSON text and maps it with LitJson's JsonMapper rather than
        /// Newtonsoft, so T must fit LitJson's mapping rules; a missing key gives default(T).
        /// </summary>
        public T ToObject<T>(string key)
        {
            if (ContainsKey(key))
                return JsonMapper.ToObject<T>(Value[key].ToString());

            return default(T);
        }
    }

    #region -- StaticMethods --

    /// <summary>
    /// The source is a plain Dictionary, so success, sequence, resCode, resMessage, currentDate and
    /// data must all be present, or the indexer throws KeyNotFoundException. The envelope flag
    /// comes from "success", while ResponseData reads its own flag from "result".
    /// </summary>
    public static WebResponse Create(string json)
    {
        var source = JsonConvert.DeserializeObject<Dictionary<string, JToken>>(json);

        return new WebResponse()
        {
            Success = source[SuccessKey].Value<string>().Equals("Y") ? true : false,
            Sequence = source[SequenceKey].Value<int>(),
            ResponseCode = source[ResponseCodeKey].Value<int>(),
            ResponseMessage = source[ResponseMessageKey].Value<string>(),
            currentDate = source[CurrentDateKey].Value<string>(),
            Data = new WebResponse.ResponseData((IDictionary<string, JToken>)source[DataKey]),
        };
    }

    /// <summary>
    /// data must not be null; handlers pass the result of an as-cast, which is null when the
    /// section isn't a JSON object.
    /// </summary>
    public static bool IsContains(string key, IDictionary<string, JToken> data)
    {
        return data.ContainsKey(key);
    }

    /// <summary>
    /// IsCurrent, IsDelete, IsUpdate and IsCreate test for the names at positions 0, 1, 2 and 3 of
    /// EventNames.
    /// </summary>
    public static bool IsCurrent(IDictionary<string, JToken> data)
    {
        return data.ContainsKey(EventNames[0]);
    }
    public static bool IsDelete(IDictionary<string, JToken> data)
    {
        return data.ContainsKey(EventNames[1]);
    }

    public static bool IsUpdate(IDictionary<string, JToken> data)
    {
        return data.ContainsKey(EventNames[2]);
    }

    public static bool IsCreate(IDictionary<string, JToken> data)
    {
        return data.ContainsKey(EventNames[3]);
    }

    #endregion
}
#endregion

#region WebResponseLogin
public class WebResponseLogin
{
    /// <summary>
    /// Reads the userLogin section and deserializes every event entry present into
    /// UserAccount.UserLogin with Unity's JsonUtility, so with several entries the last one in
    /// EventNames order wins. CurrentMapIdx comes from the top level of data, not from the section.
    /// </summary>
    public static void Set(WebResponse.ResponseData source)
    {
        var userLogin = source.Value[WebResponse.CommonKeyUserLogin] as IDictionary<string, JToken>;
        for (int i = 0; i < WebResponse.EventNames.Length; i++)
            if (WebResponse.IsContains(WebResponse.EventNames[i], userLogin))
            {
                SingletonGO<UserAccount>.Instance.UserLogin = JsonUtility.FromJson<UserLogin>(userLogin[WebResponse.EventNames[i]].ToString());
                // IsOperator is applied inside the loop because each FromJson creates a new
                // UserLogin, which would drop a value set earlier.
                if (source.ContainsKey("IsOperator"))
                    SingletonGO<UserAccount>.Instance.UserLogin.IsOperator = (int)source.Value["IsOperator"];
            }

        // CurrentMapIdx is optional; when it is absent, AppMGR keeps its previous value.
        if (source.ContainsKey("CurrentMapIdx"))
            SingletonGO<AppMGR>.Instance.CurrentMapIdx = (int)source.Value["CurrentMapIdx"];
            
    }
}
#endregion

#region WebResponseServerList

public sealed class WebResponseServerList
{
    /// <summary>
    /// Builds a map from server group to ServerInfo out of the "servers" array, filling each entry
    /// through ServerInfo.Set. Dictionary.Add throws ArgumentException on a repeated Group, so
    /// groups must be unique within the array.
    /// </summary>
    public static Dictionary<int, NetworkMGR.ServerInfo> Create(WebResponse.ResponseData source)
    {
        var lst = new Dictionary<int, NetworkMGR.ServerInfo>();
        var data = source.Value["servers"] as IList;
        for (int i = 0; i < data.Count; i++)
        {
            var serverInfo = data[i] as IDictionary<string, JToken>;
            var info = new NetworkMGR.ServerInfo();

            info.Set(serverInfo);

            lst.Add(info.Group, info);
        }

        // VivoxInfo is replaced only when the lookup yields a token; otherwise the previous value
        // stays.
        if (source.Value["voiceServer"] != null)
            SingletonGO<UserAccount>.Instance.VivoxInfo = JsonUtility.FromJson<VivoxInfo>(source.Value["voiceServer"].ToString());

        int Theme;
        // TryGetValue leaves Theme at 0 when ThemeIdx is absent, so Config.GameTheme is set to 0
        // rather than kept.
        source.TryGetValue("ThemeIdx", out Theme);
        Config.GameTheme = Theme;
        Debug.Log("WebResponseServerList.Create() : [Theme index] = " + Theme);

        return lst;
    }
}
#endregion

#region WebResponseUserInfo
public class WebResponseUserInfo
{
    /// <summary>
    /// Applies the userInfo section, then brings dependent state in line: the tutorial list, the
    /// inventory capacities and the lobby top bar. ParseUserData must replace UserInfo first,
    /// because the capacity check below reads MaxCharCnt and MaxOpartCnt from the new object.
    /// </summary>
    public static void Set(WebResponse.ResponseData source)
    {
        var dataDic = source.Value[WebResponse.CommonKeyUserInfo] as IDictionary<string, JToken>;
        for (int i = 0; i < WebResponse.EventNames.Length; i++)
        {
            string eventName = WebResponse.EventNames[i];
            if (string.IsNullOrEmpty(eventName))
                continue;

            if (WebResponse.IsContains(eventName, dataDic))
                ParseUserData(dataDic, eventName);
        }

        if (source.Value.ContainsKey("tutorials"))
        {
            var tutorials = source.Value["tutorials"] as IDictionary<string, JToken>;
            if(WebResponse.IsContains(WebResponse.EventCurrent, tutorials))
            { 
                // Only a "current" tutorials entry is applied, and it replaces the whole list:
                // Clear, then each array element is added as an int, so the list mirrors the
                // server's array, duplicates included.
                var curTutorialDatas = JsonMapper.ToObject(tutorials[WebResponse.EventCurrent].ToString());

                SingletonGO<UserAccount>.Instance.Tutorials.Clear();
                for (int i = 0; i < curTutorialDatas.Count; ++i)
                {
                    SingletonGO<UserAccount>.Instance.Tutorials.Add((int)curTutorialDatas[i]);
                }
            }
        }

        // Creates the inventories on first use; the capacity check below reads both
        // m_OwnCharacterInventory and OopartsInven.
        if (SingletonGO<UserAccount>.Instance.m_OwnCharacterInventory == null)
            SingletonGO<UserAccount>.Instance.SettingInventory();


        // Both capacities are set together whenever either one differs; for example, a character
        // capacity of 50 against a MaxCharCnt of 60 resets both, even if the oparts capacity
        // already matches.
        if (SingletonGO<UserAccount>.Instance.m_OwnCharacterInventory.GetMaxCapa() != SingletonGO<UserAccount>.Instance.UserInfo.MaxCharCnt
            || SingletonGO<UserAccount>.Instance.OopartsInven.GetMaxCapa() != SingletonGO<UserAccount>.Instance.UserInfo.MaxOpartCnt)
        {
            SingletonGO<UserAccount>.Instance.m_OwnCharacterInventory.SetMaxCapa(SingletonGO<UserAccount>.Instance.UserInfo.MaxCharCnt);
            SingletonGO<UserAccount>.Instance.OopartsInven.SetMaxCapa(SingletonGO<UserAccount>.Instance.UserInfo.MaxOpartCnt);
        }

        // The top bar refresh is skipped when no lobby menu exists.
        if (SingletonGO<ViewControllerMGR>.Instance.LobbyUITopMenu != null)
            SingletonGO<ViewControllerMGR>.Instance.LobbyUITopMenu.SetUpdateUserInfo();
    }

    /// <summary>
    /// Replaces UserInfo from one event entry, then reschedules or cancels the energy refill
    /// notification and sends currency and usage figures to the analytics and targeting managers.
    /// </summary>
    private static void ParseUserData(IDictionary<string, JToken> userInfoData, string eventName)
    {
        if (userInfoData == null)
            return;

        if (string.IsNullOrEmpty(eventName))
            return;

        string json = userInfoData[eventName].ToString();

        if (string.IsNullOrEmpty(json))
            return;

        // FromJson builds a fresh object, so a field absent from the JSON takes its initial value
        // instead of keeping the old one.
        SingletonGO<UserAccount>.Instance.UserInfo = JsonUtility.FromJson<UserInfo>(json);



        // When Push is 1 a reminder may be scheduled; any other value only cancels it on Android
        // and iOS.
        if (Config.Push == 1)
        {
            if (SingletonGO<UserAccount>.Instance.UserInfo.Clover < SingletonGO<TableMGR>.Instance.SystemInfoData.FindFromId("ENERGY_RECOVERY_LIMIT"))
            {
                // Minutes until full are (limit − Clover) × period; for example, with a limit of
                // 5, Clover at 2 and a period of 30, time = 3 × 30 = 90 minutes.
                int time = (SingletonGO<TableMGR>.Instance.SystemInfoData.FindFromId("ENERGY_RECOVERY_LIMIT") - SingletonGO<UserAccount>.Instance.UserInfo.Clover) *
                           SingletonGO<TableMGR>.Instance.SystemInfoData.FindFromId("ENERGY_RECOVERY_PERIOD_MINUTE");

                if (Application.platform == RuntimePlatform.Android)
                {
                    // Cancelling the same id before sending leaves a single pending notification
                    // carrying the new delay; the iOS branch does the same with its own id.
                    Assets.SimpleAndroidNotifications.NotificationManager.Cancel(100003);
                    var notification = new NotificationParams
                    {
                        Id = 100003,
                        Delay = TimeSpan.FromMinutes(time),
                        Title = string.Empty,
                        Message = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 745),
                        Sound = true,
                        Vibrate = false,
                        LargeIcon = "app_icon",
                        ExecuteMode = NotificationExecuteMode.Inexact,
                        Multiline = true,
                        CallbackData = string.Format("Balloon Charged")
                    };
                    Assets.SimpleAndroidNotifications.NotificationManager.SendCustom(notification);
                }
                else if (Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    UnityHelper.NotificationManager.iOS.CancelLocalNotification(100003L);
                    string text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 745);
                    UnityHelper.NotificationManager.iOS.ScheduleLocalNotification(100003L, text, TimeSpan.FromMinutes(time));
                }
            }
            else
            {
                // Clover at or above the limit means no refill is pending, so the notification is
                // only cancelled.
                if (Application.platform == RuntimePlatform.Android)
                {
                    Assets.SimpleAndroidNotifications.NotificationManager.Cancel(100003);
                }
                else if (Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    UnityHelper.NotificationManager.iOS.CancelLocalNotification(100003L);
                }
            }
        }
        else
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                Assets.SimpleAndroidNotifications.NotificationManager.Cancel(100003);
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                UnityHelper.NotificationManager.iOS.CancelLocalNotification(100003L);
            }
        }

        // These figures are sent on every userInfo entry parsed, after UserInfo has been replaced
        // above.
        MonoSingleton<AnalyticsManager>.Instance.UserPropertyGold(SingletonGO<UserAccount>.Instance.UserInfo.Gold);
        MonoSingleton<AnalyticsManager>.Instance.UserPropertyMarbleGem(SingletonGO<UserAccount>.Instance.UserInfo.Seed);
        MonoSingleton<AnalyticsManager>.Instance.UserPropertyBalloon(SingletonGO<UserAccount>.Instance.UserInfo.Clover);

        // The trophy figure needs a PvP entry; it uses ptBattle of the first entry and is skipped
        // when the list is null or empty.
        if (SingletonGO<UserAccount>.Instance.UserPvpInfo != null && SingletonGO<UserAccount>.Instance.UserPvpInfo.Count > 0)
            MonoSingleton<AnalyticsManager>.Instance.UserPropertyTrophy(SingletonGO<UserAccount>.Instance.UserPvpInfo[0].ptBattle);

        MonoSingleton<IGAWorksManager>.Instance.SetTargetingData("use1", SingletonGO<UserAccount>.Instance.UserInfo.UseZemCnt);
        MonoSingleton<IGAWorksManager>.Instance.SetTargetingData("use2", SingletonGO<UserAccount>.Instance.UserInfo.UseGoldCnt);
        MonoSingleton<IGAWorksManager>.Instance.SetTargetingData("use3", SingletonGO<UserAccount>.Instance.UserInfo.UseCloverCnt);
    }
}
#endregion

#region WebResponseSelChar
public class WebResponseSelChar
{
    public static void Set(WebResponse.ResponseData source)
    {
        // selChar is optional; when it is absent, the current selection stays.
        if(source.Value.ContainsKey("selChar"))
            SingletonGO<UserAccount>.Instance.selChar = (int)source.Value["selChar"];
    }
}
#endregion

#region WebResponseGameSetting
public class WebResponseGameSetting
{
    /// <summary>
    /// Replaces UserGameSetting from each event entry present, with the last entry in EventNames
    /// order winning, then applies the top-level coupon after the loop, since each FromJson
    /// produces a fresh object.
    /// </summary>
    public static void Set(WebResponse.ResponseData source)
    {
        var dataDic = source.Value[WebResponse.CommonKeyUserGameSet] as IDictionary<string, JToken>;

        for (int i = 0; i < WebResponse.EventNames.Length; i++)
            if (WebResponse.IsContains(WebResponse.EventNames[i], dataDic))
                SingletonGO<UserAccount>.Instance.UserGameSetting = JsonUtility.FromJson<UserGameSetting>(dataDic[WebResponse.EventNames[i]].ToString());

        // When coupon is present, UserGameSetting must already be set, either by the loop above or
        // earlier.
        if (source.Value.ContainsKey("coupon"))
            SingletonGO<UserAccount>.Instance.UserGameSetting.coupon = (int)source.Value["coupon"];

        MonoSingleton<GameClient>.Instance.SleepCoroutinecheck();
    }
}
#endregion

#region WebResponseInventory
public class WebResponseInventory
{
    public WebResponseInventory()
    {
    }

    /// <summary>
    /// Syncs the adventure and collabo inventories from the inventory section in up to three
    /// passes: current replaces both, updated patches entries with a matching InvenIdx in place,
    /// and created appends. An ItemType of 41 routes an item to m_OwnCollaboInventory; every other
    /// type goes to m_OwnAdventureInventory.
    /// </summary>
    public static void Set(WebResponse.ResponseData source)
    {
        var dataDic = source.Value[WebResponse.CommonKeyInventory] as IDictionary<string, JToken>;

        if (WebResponse.IsCurrent(dataDic))
        {
            // Both inventories are emptied first so that current acts as a full snapshot; any item
            // missing from it is gone afterwards.
            SingletonGO<UserAccount>.Instance.m_OwnAdventureInventory.RemoveAllBySlot();
            SingletonGO<UserAccount>.Instance.m_OwnCollaboInventory.RemoveAllBySlot();           
            // The whole section's JSON is parsed, not only the current entry, because
            // UserAdventureInventory reads the list from its own current field.
            string json = dataDic.ToString();
            var userAdventureInventory = JsonUtility.FromJson<UserAdventureInventory>(json);

            if (userAdventureInventory != null && userAdventureInventory.current != null)
            {
                for (int i = 0; i < userAdventureInventory.current.Count; i++)
                {
                    int iType = userAdventureInventory.current[i].ItemType;
                    switch (iType)
                    {
                        case 41:
                            SingletonGO<UserAccount>.Instance.m_OwnCollaboInventory.Add(userAdventureInventory.current[i]);
                            break;
                        default:
                            SingletonGO<UserAccount>.Instance.m_OwnAdventureInventory.Add(userAdventureInventory.current[i]);
                            break;
                    }
                }
            }
        }

        if (WebResponse.IsUpdate(dataDic))
        {
            // The updated and created lists are mapped with Newtonsoft's ToObject, while current
            // goes through JsonUtility, so CUserAdventureInventory has to map correctly under
            // both.
            var adventureItems = dataDic[WebResponse.EventUpdate].ToObject<List<CUserAdventureInventory>>();

            for (int i = 0; i < adventureItems.Count; i++)
            {
                int iType = adventureItems[i].ItemType;

                switch (iType)
                {
                    case 41:
                        var invenC = SingletonGO<UserAccount>.Instance.m_OwnCollaboInventory;
                        // FindIndex runs on a shallow copy made by ConvertAll; the copy keeps the
                        // same order, so the index matches the live Slot, and the new item takes
                        // the old one's position. An InvenIdx that isn't found is appended
                        // instead.
                        var slotC = invenC.Slot.ConvertAll(item => item);
                        var findIdxC = slotC.FindIndex(item => item.InvenIdx == adventureItems[i].InvenIdx);

                        if (findIdxC != -1)
                        {
                            SingletonGO<UserAccount>.Instance.m_OwnCollaboInventory.Slot.RemoveAt(findIdxC);
                            SingletonGO<UserAccount>.Instance.m_OwnCollaboInventory.Slot.Insert(findIdxC, adventureItems[i]);
                        }
                        else
                        {
                            SingletonGO<UserAccount>.Instance.m_OwnCollaboInventory.Add(adventureItems[i]);
                        }

                        break;
                    default:
                        var inven = SingletonGO<UserAccount>.Instance.m_OwnAdventureInventory;
                        var slot = inven.Slot.ConvertAll(item => item);
                        var findIdx = slot.FindIndex(item => item.InvenIdx == adventureItems[i].InvenIdx);

                        if (findIdx != -1)
                        {
                            SingletonGO<UserAccount>.Instance.m_OwnAdventureInventory.Slot.RemoveAt(findIdx);
                            SingletonGO<UserAccount>.Instance.m_OwnAdventureInventory.Slot.Insert(findIdx, adventureItems[i]);
                        }
                        else
                        {
                            SingletonGO<UserAccount>.Instance.m_OwnAdventureInventory.Add(adventureItems[i]);
                        }

                        break;
                }
            }
        }

        if (WebResponse.IsCreate(dataDic))
        {
            // Created items are appended as they arrive, with no InvenIdx lookup.
            List<CUserAdventureInventory> adventureItems = dataDic[WebResponse.EventCreate].ToObject<List<CUserAdventureInventory>>();

            for (int i = 0; i < adventureItems.Count; i++)
            {
                int iType = adventureItems[i].ItemType;

                switch (iType)
                {
                    case 41:
                        SingletonGO<UserAccount>.Instance.m_OwnCollaboInventory.Add(adventureItems[i]);
                        break;
                    default:
                        SingletonGO<UserAccount>.Instance.m_OwnAdventureInventory.Add(adventureItems[i]);
                        break;
                }
            }
        }
    }
}
#endregion

#region WebResponsePVPInfo
public class WebResponsePVPInfo
{
    [Serializable]
    public class UserPvpInfoData
    {
        public List<UserPvpInfo> current;
        public List<UserPvpInfo> updated;
    }

    public UserPvpInfoData userPVPinfo;
    public UserPvpInfoData userPVPinfo_10;
    public int TotalRank = 0;
    public int AranaRank = 0;


    public WebResponsePVPInfo()
    {
    }

    /// <summary>
    /// Parses the whole data object with JsonUtility into the userPVPinfo and userPVPinfo_10 fields
    /// and the rank numbers, then copies the lists to UserAccount. For userPVPinfo, a non-empty
    /// current list takes precedence over updated, and when both are empty UserPvpInfo stays as it
    /// was.
    /// </summary>
    public static WebResponsePVPInfo Set(WebResponse.ResponseData source)
    {
        var result = JsonUtility.FromJson<WebResponsePVPInfo>(source.Value.ToString());
        if (source.Value.ContainsKey("userPVPinfo"))
        {
            if(result.userPVPinfo.current.Count > 0)
                SingletonGO<UserAccount>.Instance.UserPvpInfo = result.userPVPinfo.current;
            else if(result.userPVPinfo.updated.Count > 0)
                SingletonGO<UserAccount>.Instance.UserPvpInfo = result.userPVPinfo.updated;
        }
        // For userPVPinfo_10, only the current list is read.
        if (source.Value.ContainsKey("userPVPinfo_10"))
            SingletonGO<UserAccount>.Instance.UserPvpInfo10 = result.userPVPinfo_10.current;


        return result;
    }

    /// <summary>
    /// Performs the same parse as Set without writing to UserAccount.
    /// </summary>
    public static WebResponsePVPInfo Create(WebResponse.ResponseData source)
    {
        var result = JsonUtility.FromJson<WebResponsePVPInfo>(source.Value.ToString());
        return result;
    }
}
#endregion

#region WebResponseCurrentMap
public class WebResponseCurrentMap
{
    public int CurrentMapIdx;
    public int RemainTime;
    public int NextMapIdx;

    public WebResponseCurrentMap()
    {
    }

    public static WebResponseCurrentMap Create(WebResponse.ResponseData source)
    {
        // JsonUtility maps by field name, so CurrentMapIdx, RemainTime and NextMapIdx must match
        // the JSON keys exactly; a missing key leaves its field at 0.
        var result = JsonUtility.FromJson<WebResponseCurrentMap>(source.Value.ToString());

        return result;
    }
}
#endregion

#region WebResponseStory
/// <summary>
/// Marked Serializable so that JsonUtility fills it inside lists such as StoryActive.Stages.
/// </summary>
[Serializable]
public class Stage
{
    public int StageIdx;
    public int Opened;
    public int StarCount;
    public int Playing;
}

[Serializable]
public class StoryActive
{
    public int ChapterIdx;
    public int Opened;
    public int Playing;
    public int MissionCount;
    public List<Stage> Stages;
}

public class WebResponseStory
{
    [Serializable]
    public class StoryData
    {
        public List<StoryActive> current;
    }

    public StoryData story;

    /// <summary>
    /// Only story.current is mapped; other event entries under story are ignored.
    /// </summary>
    public static WebResponseStory Create(WebResponse.ResponseData source)
    {
        var result = JsonUtility.FromJson<WebResponseStory>(source.Value.ToString());

        return result;
    }
}

public class WebResponseStoryStart
{
    public class Start
    {
        public bool Result = false;
        public string resMessage = string.Empty;
    }
    public Start Storydata { get; private set; }
    public WebResponseStoryStart()
    {
    }

    /// <summary>
    /// Storydata is always null on a new object, so a fresh Start is created; only Result is set,
    /// from the data's result flag, and resMessage stays empty.
    /// </summary>
    public static WebResponseStoryStart Create(WebResponse.ResponseData source)
    {
        var result = new WebResponseStoryStart();

        if (result.Storydata == null)
            result.Storydata = new Start();

        result.Storydata.Result = source.Success;

        return result;
    }
}

public class WebStoryEnd
{
    [Serializable]
    public class StoryData
    {
        public List<StoryActive> updated;
    }

    public StoryData story;

    /// <summary>
    /// Only story.updated is mapped.
    /// </summary>
    public static WebStoryEnd Create(WebResponse.ResponseData source)
    {
        var result = JsonUtility.FromJson<WebStoryEnd>(source.Value.ToString());
        return result;
    }
}
#endregion

#region WebResponseAdventureGroup
public class WebResponseAdventureGroup
{
    public WebResponseAdventureGroup()
    {
    }
    public JToken AdventureGroup { get; private set; }
    public int TotalTravelTime { get; private set; }
    public int GoldbarStep { get; private set; }

    /// <summary>
    /// Reads optional fields: totalTravelTime and goldbarStep stay 0 when absent, and
    /// AdventureGroup holds the raw current token, or null when adventureGroup or its current entry
    /// is missing.
    /// </summary>
    public static WebResponseAdventureGroup Create(WebResponse.ResponseData source)
    {
        WebResponseAdventureGroup result = new WebResponseAdventureGroup();
        result.AdventureGroup = null;
        if(source.Value.ContainsKey("totalTravelTime"))
            result.TotalTravelTime = Convert.ToInt32(source.Value["totalTravelTime"]);

        if (source.Value.ContainsKey("goldbarStep"))
            result.GoldbarStep = Convert.ToInt32(source.Value["goldbarStep"]);

        if (source.ContainsKey("adventureGroup"))
        {
            var dataDic = source.Value["adventureGroup"] as IDictionary<string, JToken>;
            if (WebResponse.IsCurrent(dataDic))
            {
                result.AdventureGroup = dataDic[WebResponse.EventCurrent];
            }
        }
        return result;
    }
}
#endregion

#region WebResponseAdventureDetail
public class WebResponseAdventureDetail
{
    [Serializable]
    public class AdventuresData
    {
        public List<AdventureDetail> current;
    }

    public WebResponseAdventureDetail()
    {
    }

    public AdventuresData adventures;

    public static void Set(WebResponse.ResponseData source)
    {
        if (source.Value.ContainsKey("adventures"))
        {
            // Clear empties the old list object itself, so any code still holding that reference
            // sees it empty before the field is pointed at the newly parsed list.
            SingletonGO<UserAccount>.Instance.m_AdventureDetailList.Clear();
            WebResponseAdventureDetail response = JsonUtility.FromJson<WebResponseAdventureDetail>(source.Value.ToString());
            SingletonGO<UserAccount>.Instance.m_AdventureDetailList = response.adventures.current;
        }
        // When week is present, it is stored in Day.
        if(source.Value.ContainsKey("week"))
            SingletonGO<UserAccount>.Instance.Day = Convert.ToInt32(source.Value["week"]);
    }
}
#endregion
#region WebResponseDice
public class WebResponseDiceList
{
    /// <summary>
    /// Syncs m_OwnDiceInventory: a non-empty current list replaces all dice, updated entries
    /// replace the die with the same ResIdx in place, and created dice are appended. An empty
    /// current list leaves the inventory as it is.
    /// </summary>
    public static void Set(WebResponse.ResponseData source)
    {
        ResponseUserDice dices = JsonUtility.FromJson<ResponseUserDice>(source.Value.ToString());

        if(dices.dices.current != null && dices.dices.current.Count > 0)
        {
            SingletonGO<UserAccount>.Instance.m_OwnDiceInventory.RemoveAllBySlot();

            for (int i = 0; i < dices.dices.current.Count; ++i)
            {
                SingletonGO<UserAccount>.Instance.m_OwnDiceInventory.Add(dices.dices.current[i]);
            }
        }

        if(dices.dices.updated != null && dices.dices.updated.Count > 0)
        {
            for(int i = 0; i < dices.dices.updated.Count; ++i)
            {
                CUserDice dice = dices.dices.updated[i];

                List<CUserDice> diceList = SingletonGO<UserAccount>.Instance.m_OwnDiceInventory.Slot;
                // The search runs on the live Slot; RemoveAt followed by Insert at the same index
                // keeps the slot order. Updated dice whose ResIdx isn't found are skipped.
                int find = diceList.FindIndex(item => item.ResIdx == dice.ResIdx);

                if(find != -1)
                {
                    SingletonGO<UserAccount>.Instance.m_OwnDiceInventory.Slot.RemoveAt(find);
                    SingletonGO<UserAccount>.Instance.m_OwnDiceInventory.Slot.Insert(find, dice);
                    
                    if(dice.Used == 1)
                    {
                        // CurDice is set only for a die found in the inventory whose Used value is
                        // 1.
                        SingletonGO<UserAccount>.Instance.UserInfo.CurDice = dice;
                    }
                }
            }
        }

        if(dices.dices.created != null && dices.dices.created.Count > 0)
        {
            for(int i = 0; i < dices.dices.created.Count; ++i)
                SingletonGO<UserAccount>.Instance.m_OwnDiceInventory.Add(dices.dices.created[i]);
        }
    }
}
#endregion

#region WebResponseBuyDice
public class WebResponseDiceBuy
{
    [Serializable]
    public class DiceData
    {
        public List<CUserDice> created;
    }

    public DiceData dices;

    /// <summary>
    /// Returns the created dice without adding them to the dice inventory.
    /// </summary>
    public static WebResponseDiceBuy Create(WebResponse.ResponseData source)
    {
        WebResponseDiceBuy buyDice = JsonUtility.FromJson<WebResponseDiceBuy>(source.Value.ToString());

        return buyDice;
    }
}
#endregion
