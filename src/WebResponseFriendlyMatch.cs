/*
 * Parses two friendly-match responses. WebResponseFriendlyMatchUp converts an optional state value
 * to int, leaving 0 when the key is missing. WebResponseFriendlyMatchInviteList reads the players
 * block into Value when WebResponse.IsCurrent accepts it.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;
using static dalmeTra.BlueMarbleM.Client.Global;

public class WebResponseFriendlyMatchUp
{
    public WebResponseFriendlyMatchUp() { }

    /// <summary>
    /// A missing state key and a state of 0 both leave this at 0.
    /// </summary>
    public int State { get; private set; }

    public static WebResponseFriendlyMatchUp Create(WebResponse.ResponseData source)
    {
        var response = new WebResponseFriendlyMatchUp();

        if (source.Value.ContainsKey("state"))
        {
            response.State = (int)source.Value["state"];
        }

        return response;
    }
}

public class WebResponseFriendlyMatchInviteList
{
    public WebResponseFriendlyMatchInviteList() { }

    [Serializable]
    public class FriendMatchInvite
    {
        public List<FriendlyMatchFriendList> current = null;
    }

    /// <summary>
    /// Stays null when players is absent or fails the current check; otherwise Value.current lists
    /// the FriendlyMatchFriendList entries.
    /// </summary>
    public FriendMatchInvite Value { get; private set; }

    public static WebResponseFriendlyMatchInviteList Create(WebResponse.ResponseData source)
    {
        var response = new WebResponseFriendlyMatchInviteList();

        if (source.Value.ContainsKey("players"))
        {
            IDictionary<string, JToken> values = (IDictionary<string, JToken>)source.Value["players"];
            if (WebResponse.IsCurrent(values))
            {
                response.Value = JsonUtility.FromJson<FriendMatchInvite>(values.ToString());
            }
        }

        return response;
    }
}
