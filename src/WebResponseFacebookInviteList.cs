/*
 * Builds an invite list result by hand from a server response. Create reads the inviteUsers
 * object, gated by WebResponse.IsCurrent, and the inviteCount number. Both members are properties,
 * which JsonUtility would not fill.
 */
using System.Collections.Generic;
using UnityEngine;

public class WebResponseFacebookInviteList {
    public InviteUsers InviteUsersList { get; private set; }

    [System.Serializable]
    public class InviteUsers {
        public List<string> current;
    }

    public int InviteCount { get; private set; }

    /// <summary>
    /// InviteUsersList stays null unless inviteUsers is present and accepted by
    /// WebResponse.IsCurrent.
    /// </summary>
    public static WebResponseFacebookInviteList Create(WebResponse.ResponseData source) {
        WebResponseFacebookInviteList data = new WebResponseFacebookInviteList();

        if (source.Value.ContainsKey("inviteUsers")) {
            // The cast needs inviteUsers to be a JSON object; an array or plain value there
            // throws.
            var tempData = (IDictionary<string, Newtonsoft.Json.Linq.JToken>)source.Value["inviteUsers"];
            if (WebResponse.IsCurrent(tempData))
                data.InviteUsersList = JsonUtility.FromJson<WebResponseFacebookInviteList.InviteUsers>(tempData.ToString());
        }
        // A missing inviteCount leaves InviteCount at zero; a value that cannot convert to int
        // throws on the cast.
        if (source.Value.ContainsKey("inviteCount"))
            data.InviteCount = (int)source.Value["inviteCount"];

        return data;
    }
}
