/*
 * Reads the response value as JSON into the current messages under Messages, a separate message
 * list and a total count.
 */
using System.Collections.Generic;
using UnityEngine;

public class WebResponseMessageList {
    public MessageBox Messages;

    [System.Serializable]
    public class MessageBox {
        public List<UserMessageInfo> current;
    }

    public List<UserMessageInfo> message;    //보상 항목
    public int totalCnt;

    public static WebResponseMessageList Create(WebResponse.ResponseData source) {
        WebResponseMessageList data = JsonUtility.FromJson<WebResponseMessageList>(source.Value.ToString());
        return data;
    }
}
