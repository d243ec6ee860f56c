/*
 * Reads the result of a nickname change from a server response: the new nickname and a zem amount.
 */
using UnityEngine;

public class WebResponseNickNameChange {
    public string afternick;
    public int zem;

    public static WebResponseNickNameChange Create(WebResponse.ResponseData source) {
        WebResponseNickNameChange data = JsonUtility.FromJson<WebResponseNickNameChange>(source.Value.ToString());
        return data;
    }
}
