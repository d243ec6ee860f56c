/*
 * Reads an invite message and invite URL pair from a server response.
 */
using UnityEngine;

public class WebResponseInviteURL {
    public string InviteMessage;
    public string InviteUrl;

    public static WebResponseInviteURL Create(WebResponse.ResponseData source) {
        return JsonUtility.FromJson<WebResponseInviteURL>(source.Value.ToString());
    }
}
