/*
 * Reads the response value as JSON into the updated ads, the reward items and the server's current
 * time.
 */
using System.Collections.Generic;
using UnityEngine;

public class WebResponseAdsReward {
    public adsList ads;
    [System.Serializable]
    public class adsList {
        public List<ads> updated;
    }
    public List<Item> rewards;
    public long currentTime;

    public static WebResponseAdsReward Create(WebResponse.ResponseData source) {
        return JsonUtility.FromJson<WebResponseAdsReward>(source.Value.ToString());
    }
}
