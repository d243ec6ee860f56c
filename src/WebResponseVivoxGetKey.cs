/*
 * Reads the single lowercase key string from a server response in one JsonUtility pass.
 */
using UnityEngine;

public class WebResponseVivoxGetKey {
    public string key;
    public static WebResponseVivoxGetKey Set(WebResponse.ResponseData source) {
        WebResponseVivoxGetKey data = JsonUtility.FromJson<WebResponseVivoxGetKey>(source.Value.ToString());

        return data;
    }
}
