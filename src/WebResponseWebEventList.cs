/*
 * Reads web events from a server response, each with index, type, banner image, URL, open and
 * close dates and a reward flag; the dates stay raw strings and nothing here parses them.
 */
using System.Collections.Generic;
using UnityEngine;

public class WebResponseWebEventList {
    public List<WebEventListData> wEvents;

    [System.Serializable]
    public class WebEventListData {
        public int EvtIdx;
        public string EvtType;
        public string BannerImg;
        public string Url;
        public string OpenDate;
        public string CloseDate;
        public int RewardAble;
    }

    public static WebResponseWebEventList Create(WebResponse.ResponseData source) {
        return JsonUtility.FromJson<WebResponseWebEventList>(source.Value.ToString());
    }
}
