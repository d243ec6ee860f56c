/*
 * Reads the sns_userInfo block of a search response into Value when WebResponse.IsCurrent accepts
 * it, keeping the matched users in Value.current. Value stays null when the key is absent or the
 * check fails, so callers must test it before reading the list.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;

public class WebResponseFriendSearchList
{
    public WebResponseFriendSearchList() { }

    [Serializable]
    public class FriendList
    {
        public List<Friend> current = null;
    }

    public FriendList Value { get; private set; }

    public static WebResponseFriendSearchList Create(WebResponse.ResponseData source)
    {
        var response = new WebResponseFriendSearchList();

        if (source.Value.ContainsKey("sns_userInfo"))
        {
            IDictionary<string, JToken> values = (IDictionary<string, JToken>)source.Value["sns_userInfo"];
            if (WebResponse.IsCurrent(values))
            {
                response.Value = JsonUtility.FromJson<FriendList>(values.ToString());
            }
        }

        return response;
    }
}
