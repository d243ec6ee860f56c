/*
 * Reads a season rank and a list of reward items from a server response in one JsonUtility pass.
 */
using System.Collections.Generic;
using UnityEngine;

public class WebResponseGetSeasonRewardInfo {
    public int rank;
    public List<Item> rewards;

    public static WebResponseGetSeasonRewardInfo Set(WebResponse.ResponseData source) {
        WebResponseGetSeasonRewardInfo data = JsonUtility.FromJson<WebResponseGetSeasonRewardInfo>(source.Value.ToString());

        return data;
    }
}
