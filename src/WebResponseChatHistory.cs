/*
 * Reads chat history from a server response into a list of entries, each with item type, index and
 * level, a nickname, three string parameters and message text; Create does one JsonUtility pass.
 */
using System.Collections.Generic;
using UnityEngine;

public class WebResponseChatHistory {
    public List<ChatHistory> messages;

    [System.Serializable]
    public class ChatHistory {
        public int strIdx;
        public int itemType;
        public int itemIdx;
        public int itemLevel;

        public string nickname;
        public string param1;
        public string param2;
        public string param3;
        public string messageStr;
    }

    public static WebResponseChatHistory Create(WebResponse.ResponseData source) {
        return JsonUtility.FromJson<WebResponseChatHistory>(source.Value.ToString());
    }
}
