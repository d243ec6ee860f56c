/*
 * Parses the gold-bar reward response by passing the whole response JSON to Unity's JsonUtility.
 * JsonUtility fills the public rewards field, and RewardData.current then holds the list of
 * granted items.
 */
using System;
using System.Collections.Generic;
using static dalmeTra.BlueMarbleM.Client.Global;

/// <summary> 월드맵 완료 보상(한바퀴 다 돌았을때.) </summary>
public class WebResponseAdventureGoldBarReward
{
    [Serializable]
    public class RewardData
    {
        public List<Item> current = null;
    }

    public RewardData rewards;

    public WebResponseAdventureGoldBarReward() { }
    public static WebResponseAdventureGoldBarReward Create(WebResponse.ResponseData source)
    {
        var response = UnityEngine.JsonUtility.FromJson<WebResponseAdventureGoldBarReward>(source.Value.ToString());

        return response;
    }
}
