/*
 * Reads the ranked AI opponent list from a server response by mapping the RankPlayers key onto
 * UserAIList entries.
 */
using System.Collections.Generic;
using UnityEngine;

public class WebResponseAIPvPList {
    public List<UserAIList> RankPlayers;

    public static WebResponseAIPvPList Create(WebResponse.ResponseData source) {
        WebResponseAIPvPList data = JsonUtility.FromJson<WebResponseAIPvPList>(source.Value.ToString());

        return data;
    }
}
