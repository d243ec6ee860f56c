/*
 * Reads the replay URL from a server response; the JSON key must be lowercase replayUrl to bind.
 */
using UnityEngine;

public class WebResponseBattleReplayData {
    public string replayUrl;

    public static WebResponseBattleReplayData Create(WebResponse.ResponseData source) {
        return JsonUtility.FromJson<WebResponseBattleReplayData>(source.Value.ToString());
    }
}
