/*
 * Reads the single AdKey integer from a server response payload.
 */
using UnityEngine;

public class WebResponseAdsStart {
    public int AdKey;

    public static WebResponseAdsStart Create(WebResponse.ResponseData source) {
        return JsonUtility.FromJson<WebResponseAdsStart>(source.Value.ToString());
    }
}
