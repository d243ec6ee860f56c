/*
 * Holds shared serializable records (SNS popup, event, limited item, challenge info) and the
 * alert-list response, which JsonUtility reads into counters, flags and lists. The Create overload
 * for a WebResponse also writes shared state on every call. It pushes the balloon values into the
 * UserAccount singleton, sets the blackmarket targeting value and stamps each grow-guide entry
 * with the account's server time. The PoolingResponse overload reads only the invited list and
 * returns null when the data has no invited key.
 */
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;
using LitJson;
using static dalmeTra.BlueMarbleM.Client.Global;
using System.Net;
using Newtonsoft.Json.Linq;

[Serializable]
public class SNSPopUp
{
    public string nickname;
    public string profileImg;
    public int state;
    public long rId;
    public string snsId;
}

[Serializable]
public class EventInfo
{
    public int EvtIdx;
    public string EvtName;
    public int EvtType;
    public string OpenTime;
    public string CloseTime;
}

[Serializable]
public class LimitedItem
{
    public int itemType;
    public int itemIdx;
}

[Serializable]
public class ChallengesInfo
{
    public int ChallengeKindIdx;
    public int Opened;
    public int Playing;
    public int RemainTime;
}

public class WebResponseAlertList
{
    [Serializable]
    public class GrowGuide
    {
        public int growIdx;
        public int difftime;
        /// <summary>
        /// Create overwrites this field after parsing, giving every entry UserAccount's current
        /// server time whatever the JSON held.
        /// </summary>
        public DateTime NowTime;
    }

    [Serializable]
    public class MnAAlert
    {
        public int UserMissionIdx;
        public int MissionIdx;
        public int MissionType;
        public int CurrentCnt;
        public int NoticeState;
        public int State;
    }

    [Serializable]
    public class Invited
    {
        public int ServerId;
        public string RoomKey;
        public int RoomId;
        public long UserId;
        public string NickName;
        public string ProfileImage;
        public int CharIdx;
        public int CharLevel;
        public string InviteDate;
    }

    [Serializable]
    public class PopUpFriend
    {
        public List<SNSPopUp> current = null;
    }

    /// <summary>
    /// Only used as the top-level parse target in the pooling overload, where just its invited
    /// field is read.
    /// </summary>
    public class InvitedData
    {
        public List<Invited> invited;
    }

    public List<MnAAlert> achieved;
    public List<DailyQuestData> achievedQuest;
    public int alertQuest;
    public QuestTutorialData alertQuestTutorial;
    public int ingQuestTutorial;
    public int recvmail;
    public int recvnotice;
    public int ChallengeCount;
    public int PvpCount;
    public int HeroUpgrade;
    public int CompAdv;
    public int OpenBlackShop;
    public int waitFriends;
    public int buyMonthlyItem;
    public int receiveMonthlyItem;
    public int freeGacha;
    public int mileage;
    public int facebookEvent;
    public int balloon;
    public int balloonTime;
    public int CollaboCombination;
    public int DailySpecialMission;
    public int WeeklySpecialMission;
    public PopUpFriend PopUpFriends;
    public List<GrowGuide> Growdata;

    public List<EventInfo> EventHotTimes = null;
    public CostumeInfo costumes;

    public WebResponseAlertList() { }

    /// <summary>
    /// Returns the invited entries from a pooling message, or null when the data lacks an invited
    /// key. With the key present, the whole data object is parsed as InvitedData, and JsonUtility
    /// ignores any other keys.
    /// </summary>
    public static List<Invited> Create(PoolingResponse response)
    {
        if (response.Data.Value.ContainsKey("invited"))
        {
            var source = UnityEngine.JsonUtility.FromJson<InvitedData>(response.Data.Value.ToString());
            return source.invited;
        }
        return null;
    }


    public static WebResponseAlertList Create(WebResponse.ResponseData source)
    {
        // JsonUtility fills only public fields whose names match JSON keys, so absent int keys
        // leave 0.
        var response = UnityEngine.JsonUtility.FromJson<WebResponseAlertList>(source.Value.ToString());


        //풍선 관련 데이터 설정
        SingletonGO<UserAccount>.Instance.UserInfo.Clover = response.balloon;
        SingletonGO<UserAccount>.Instance.UserInfo.CloverChargeTime = response.balloonTime;

        //설정할 PA항목 [블랙마켓]
        IGAWorksManager.Instance.SetTargetingData("blackmarket", response.OpenBlackShop);

        // Each grow-guide entry reads UserAccount.m_ServerTime during this loop, so all entries
        // are stamped at parse time.
        for (int i = 0; i < response.Growdata.Count; i++)
        {
            response.Growdata[i].NowTime = SingletonGO<UserAccount>.Instance.m_ServerTime;
        }

        return response;
    }
}
