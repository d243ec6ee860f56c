/*
 * Reads isReward from the response value and stores it as UserAccount.EventGetAlert; a missing key
 * stores 0.
 */
using UnityEngine;

public class WebResponseWebEventGetReward {
    public int isReward;

    public static void Set(WebResponse.ResponseData source) {
        WebResponseWebEventGetReward data = JsonUtility.FromJson<WebResponseWebEventGetReward>(source.Value.ToString());

        SingletonGO<UserAccount>.Instance.EventGetAlert = data.isReward;
    }
}
