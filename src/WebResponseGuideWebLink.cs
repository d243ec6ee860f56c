/*
 * Reads guide web links from a server response into GuideWebLinkInfo entries under the links key.
 */
using System.Collections.Generic;
using UnityEngine;

public class WebResponseGuideWebLink {
    public List<GuideWebLinkData.GuideWebLinkInfo> links;

    public static WebResponseGuideWebLink Create(WebResponse.ResponseData source) {
        return JsonUtility.FromJson<WebResponseGuideWebLink>(source.Value.ToString());
    }
}
