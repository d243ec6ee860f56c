/*
 * Builds friend-invite data from a parsed web response. Create reads the invite counters, rewarded
 * indexes and invite records, while Set reads the added item count and reward items. Each call
 * returns a new instance, so properties the called method does not read stay 0 or null.
 */
using System.Collections.Generic;
using UnityEngine;

public class WebResponseFriendInviteEvent {
    public SocialInviteEventReward InviteRewardValue { get; private set; }  //초대 보상

    /// <summary>
    /// JsonUtility fills fields by name and cannot read a bare JSON array, so each wrapper expects
    /// its list under a "current" key.
    /// </summary>
    [System.Serializable]
    public class SocialInviteEventReward {
        public List<Item> current;
    }

    public SocialEventReward Value { get; private set; }    //초대 기록

    [System.Serializable]
    public class SocialEventReward {
        public List<SNSPopUp> current;
    }

    public SocialRewardedEvent InviteIdxList { get; private set; }

    [System.Serializable]
    public class SocialRewardedEvent {
        public List<int> current;
    }

    public int InviteCount { get; private set; }

    public int AddItemCount { get; private set; }

    public int FriendTodayCount { get; private set; }

    /// <summary>
    /// Absent keys leave defaults: a response holding only invite_count = 3 yields InviteCount 3,
    /// FriendTodayCount 0 and null InviteIdxList and Value.
    /// </summary>
    public static WebResponseFriendInviteEvent Create(WebResponse.ResponseData source) {
        WebResponseFriendInviteEvent data = new WebResponseFriendInviteEvent();

        // invite_count
        if (source.Value.ContainsKey("invite_count")) {
            data.InviteCount = (int)source.Value["invite_count"];
        }
        // rewarded_event
        if (source.Value.ContainsKey("rewarded_event")) {
            var tempData = (IDictionary<string, Newtonsoft.Json.Linq.JToken>)source.Value["rewarded_event"];
            // Only a section that WebResponse.IsCurrent accepts is deserialized; otherwise
            // InviteIdxList stays null, so callers must check it before reading current.
            if (WebResponse.IsCurrent(tempData)) {
                // The section is turned back into JSON text because JsonUtility parses only
                // strings.
                data.InviteIdxList = JsonUtility.FromJson<SocialRewardedEvent>(tempData.ToString());
            }
        }
        // fb_invite_friends
        if (source.Value.ContainsKey("fb_invite_friends")) {
            // Read whether or not rewarded_event is present, so a reply carrying both keys fills
            // Value too.
            var tempData = (IDictionary<string, Newtonsoft.Json.Linq.JToken>)source.Value["fb_invite_friends"];
            if (WebResponse.IsCurrent(tempData)) {
                data.Value = JsonUtility.FromJson<SocialEventReward>(tempData.ToString());
            }
        }
        // fb_today_count
        if (source.Value.ContainsKey("fb_today_count")) {
            data.FriendTodayCount = (int)source.Value["fb_today_count"];
        }

        return data;
    }

    /// <summary>
    /// Reads only addItemCount and rewards, so the fields that Create fills stay at their defaults
    /// here.
    /// </summary>
    public static WebResponseFriendInviteEvent Set(WebResponse.ResponseData source) {
        WebResponseFriendInviteEvent data = new WebResponseFriendInviteEvent();

        if (source.Value.ContainsKey("addItemCount")) {
            data.AddItemCount = (int)source.Value["addItemCount"];
        }
        if (source.Value.ContainsKey("rewards")) {
            var tempData = (IDictionary<string, Newtonsoft.Json.Linq.JToken>)source.Value["rewards"];
            if (WebResponse.IsCurrent(tempData)) {
                data.InviteRewardValue = JsonUtility.FromJson<SocialInviteEventReward>(tempData.ToString());
            }
        }

        return data;

    }
}
