/*
 * Reads chat messages from a server response; the payload nests them as ChatMessages.current, so
 * each ChatData with its index, slot and text sits two levels down.
 */
using System.Collections.Generic;
using UnityEngine;

public class WebResponseChatMessages {
    public ChatHistory ChatMessages;

    [System.Serializable]
    public class ChatHistory {
        public List<ChatData> current;

        [System.Serializable]
        public class ChatData {
            public int Idx;
            public int Slot;
            public string Message;
        }
    }

    public static WebResponseChatMessages Create(WebResponse.ResponseData source) {
        return JsonUtility.FromJson<WebResponseChatMessages>(source.Value.ToString());
    }
}
