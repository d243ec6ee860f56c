/*
 * Splits a friend-request response into three optional lists, all parsed into the same
 * FriendRequest shape. The request and invite blocks are read under the current check, while
 * friends_list is read only when WebResponse.IsCreate holds. Each block is checked independently,
 * and each property stays null when its key is missing or its check fails.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;
using static dalmeTra.BlueMarbleM.Client.Global;

public class WebResponseFriendRequestList
{
    public WebResponseFriendRequestList() { }

    [Serializable]
    public class FriendRequest
    {
        public List<Friend> current = null;
        public List<Friend> created = null;
    }

    public FriendRequest RequestList { get; private set; }

    public FriendRequest InviteList { get; private set; }

    public FriendRequest FriendsList { get; private set; }

    public static WebResponseFriendRequestList Create(WebResponse.ResponseData source)
    {
        var response = new WebResponseFriendRequestList();

        if (source.Value.ContainsKey("friends_request_list"))
        {
            IDictionary<string, JToken> values = (IDictionary<string, JToken>)source.Value["friends_request_list"];
            if (WebResponse.IsCurrent(values))
            {
                response.RequestList = JsonUtility.FromJson<FriendRequest>(values.ToString());
            }
        }

        if (source.Value.ContainsKey("friends_invite_list"))
        {
            IDictionary<string, JToken> values = (IDictionary<string, JToken>)source.Value["friends_invite_list"];
            if (WebResponse.IsCurrent(values))
            {
                response.InviteList = JsonUtility.FromJson<FriendRequest>(values.ToString());
            }
        }

        if (source.Value.ContainsKey("friends_list"))
        {
            IDictionary<string, JToken> values = (IDictionary<string, JToken>)source.Value["friends_list"];
            // Uses the create check, unlike the current check on the other two blocks, so a
            // friends_list that passes only the current check is not read here.
            if (WebResponse.IsCreate(values))
            {
                response.FriendsList = JsonUtility.FromJson<FriendRequest>(values.ToString());
            }
        }

        return response;
    }
}
