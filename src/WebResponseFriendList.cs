/*
 * Parses friend-list responses into one FriendList value plus several counters. Create handles the
 * main list call: the marble_friends and facebook_friends blocks are each parsed when current and
 * stored on UserAccount as MarbleFriendList or SNSFriendList. Create also reads three optional
 * counters straight from the response. Set handles the recommendation and friends-list blocks
 * without touching UserAccount. Both blocks in each method write the same Value, so a response
 * carrying both leaves Value holding the later one.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;
using static dalmeTra.BlueMarbleM.Client.Global;

public class WebResponseFriendList
{
    public WebResponseFriendList() { }

    [Serializable]
    public class FriendList
    {
        public List<Friend> current = null;
        public List<Friend> updated = null;
    }

    public FriendList Value { get; private set; }

    public int FriendsRequestCount { get; private set; }

    public int FriendsEventCount { get; private set; }

    public int FriendTodayCount { get; private set; }

    public List<int> AlreadyReward { get; private set; }

    public static WebResponseFriendList Create(WebResponse.ResponseData source)
    {
        var response = new WebResponseFriendList();

        if (source.Value.ContainsKey("marble_friends"))
        {
            // values.ToString() yields the nested block's JSON, so JsonUtility reads its current
            // and updated arrays directly.
            IDictionary<string, JToken> values = (IDictionary<string, JToken>)source.Value["marble_friends"];
            if (WebResponse.IsCurrent(values))
            {
                response.Value = JsonUtility.FromJson<FriendList>(values.ToString());
                // Assigns the list reference itself, so the account and response.Value.current
                // share one list object.
                SingletonGO<UserAccount>.Instance.MarbleFriendList = response.Value.current;
            }
        }

        if (source.Value.ContainsKey("facebook_friends"))
        {
            IDictionary<string, JToken> values = (IDictionary<string, JToken>)source.Value["facebook_friends"];
            if (WebResponse.IsCurrent(values))
            {
                // Overwrites the Value set from marble_friends. After both blocks, Value describes
                // the Facebook list, while each list still lives on UserAccount.
                response.Value = JsonUtility.FromJson<FriendList>(values.ToString());
                SingletonGO<UserAccount>.Instance.SNSFriendList = response.Value.current;
            }
        }

        // Each counter keeps 0 when its key is absent.
        if (source.Value.ContainsKey("friends_request_count"))
        {
            response.FriendsRequestCount = (int)source.Value["friends_request_count"];
        }

        if (source.Value.ContainsKey("not_reward_friends"))
        {
            response.FriendsEventCount = (int)source.Value["not_reward_friends"];
        }

        if (source.Value.ContainsKey("fb_today_count"))
        {
            response.FriendTodayCount = (int)source.Value["fb_today_count"];
        }

        return response;
    }

    /// <summary>
    /// Fills only Value, leaving every counter at 0 and UserAccount untouched. friends_advice_list
    /// is accepted only when WebResponse.IsUpdate holds, whereas friends_list is taken under either
    /// the current or the update check.
    /// </summary>
    public static WebResponseFriendList Set(WebResponse.ResponseData source)
    {
        var response = new WebResponseFriendList();

        if (source.Value.ContainsKey("friends_advice_list"))
        {
            IDictionary<string, JToken> values = (IDictionary<string, JToken>)source.Value["friends_advice_list"];
            if (WebResponse.IsUpdate(values))
            {
                response.Value = JsonUtility.FromJson<FriendList>(values.ToString());
            }
        }

        if (source.Value.ContainsKey("friends_list"))
        {
            IDictionary<string, JToken> values = (IDictionary<string, JToken>)source.Value["friends_list"];
            // Both branches parse the block the same way; the checks only decide whether it is
            // read at all.
            if (WebResponse.IsCurrent(values) == true)
            {
                response.Value = JsonUtility.FromJson<FriendList>(values.ToString());
            }
            else if (WebResponse.IsUpdate(values) == true)
            {
                response.Value = JsonUtility.FromJson<FriendList>(values.ToString());
            }
        }

        return response;
    }
}
