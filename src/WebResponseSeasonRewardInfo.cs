/*
 * Reads the season reward table from a server response into CSeasonRewardDataInfo entries in one
 * JsonUtility pass.
 */
using System.Collections.Generic;
using UnityEngine;

public class WebResponseSeasonRewardInfo {
    public List<CSeasonRewardDataInfo> seasonRewards;

    public static WebResponseSeasonRewardInfo Set(WebResponse.ResponseData source) {
        WebResponseSeasonRewardInfo data = JsonUtility.FromJson<WebResponseSeasonRewardInfo>(source.Value.ToString());

        return data;
    }
}
