/*
 * Reads chat settings from a server response, namely the per-channel user cap nested under the
 * Setting key.
 */
using UnityEngine;

public class WebResponseChatSetting {
    public ChatSetting Setting;

    [System.Serializable]
    public class ChatSetting {
        public int MaxUserPerChannel;
    }

    public static WebResponseChatSetting Create(WebResponse.ResponseData source) {
        return JsonUtility.FromJson<WebResponseChatSetting>(source.Value.ToString());
    }
}
