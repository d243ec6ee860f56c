/*
 * Deserializes an in-game box-opening result into its reward list; Create only parses and applies
 * nothing to the account.
 */
using System.Collections.Generic;
using UnityEngine;

public class WebResponseIngameResultOpenBox
{
    public List<IngameResultRewardItem> rewards;

    /// <summary>
    /// 인게임 보상 처리하기.
    /// </summary>
    public static WebResponseIngameResultOpenBox Create(WebResponse.ResponseData source)
    {
        WebResponseIngameResultOpenBox instance = JsonUtility.FromJson<WebResponseIngameResultOpenBox>(source.Value.ToString());

        return instance;
    }
}
