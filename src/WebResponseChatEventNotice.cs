/*
 * Parses a raw JSON string, not response data, into a chat event notice's indices, nickname,
 * parameters and message text.
 */
using UnityEngine;

public class WebResponseChatEventNotice {
    public int strIdx;
    public int itemType;
    public int itemIdx;
    public int itemLevel;

    public string nickname;
    public string param1;
    public string param2;
    public string param3;
    public string messageStr;

    public static WebResponseChatEventNotice Create(string source) {
        return JsonUtility.FromJson<WebResponseChatEventNotice>(source);
    }
}
