/*
 * Reads AI battle statistics from a server response, with Create mapping payload keys onto the
 * four int fields by exact name.
 */
using UnityEngine;

public class WebResponseAIInfo {
    public int BattleCnt;
    public int BattleTime;
    public int TotalRank;
    public int AranaRank;

    public static WebResponseAIInfo Create(WebResponse.ResponseData source) {
        WebResponseAIInfo data = JsonUtility.FromJson<WebResponseAIInfo>(source.Value.ToString());

        return data;
    }


}
