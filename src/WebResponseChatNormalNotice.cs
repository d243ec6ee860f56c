/*
 * Reads a list of plain notice strings from a server response's notices key.
 */
using System.Collections.Generic;
using UnityEngine;

public class WebResponseChatNormalNotice {
    public List<string> notices;
    public static WebResponseChatNormalNotice Create(WebResponse.ResponseData source) {
        return JsonUtility.FromJson<WebResponseChatNormalNotice>(source.Value.ToString());
    }
}
