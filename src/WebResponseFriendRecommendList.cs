/*
 * Reads the friends_advice_list block into Value when WebResponse.IsCurrent accepts it, keeping
 * its current friend list; otherwise Value stays null. WebResponseFriendList.Set reads the same
 * key but under the IsUpdate check instead.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;

public class WebResponseFriendRecommendList
{
    public WebResponseFriendRecommendList() { }

    [Serializable]
    public class FriendRecommend
    {
        public List<Friend> current = null;
    }

    public FriendRecommend Value { get; private set; }

    public static WebResponseFriendRecommendList Create(WebResponse.ResponseData source)
    {
        var response = new WebResponseFriendRecommendList();

        if (source.Value.ContainsKey("friends_advice_list"))
        {
            IDictionary<string, JToken> values = (IDictionary<string, JToken>)source.Value["friends_advice_list"];
            if (WebResponse.IsCurrent(values))
            {
                response.Value = JsonUtility.FromJson<FriendRecommend>(values.ToString());
            }
        }

        return response;
    }
}
