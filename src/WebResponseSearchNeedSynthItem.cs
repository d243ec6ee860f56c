/*
 * Reads synthesis requirements from a server response. Each entry names an item with its current
 * and needed counts, plus the item type, index and count listed as the one to use, all read in one
 * JsonUtility pass.
 */
using System.Collections.Generic;
using UnityEngine;

public class WebResponseSearchNeedSynthItem {
    public List<AdvNeedItemInfo> AdvNeedItem;

    [System.Serializable]
    public class AdvNeedItemInfo {
        public int ItemType;
        public int ItemIdx;
        public int CurrentCount;
        public int NeedCount;
        public int UseItemType;
        public int UseItemIdx;
        public int UseItemCount;
    }

    public static WebResponseSearchNeedSynthItem Create(WebResponse.ResponseData source) {
        WebResponseSearchNeedSynthItem data = JsonUtility.FromJson<WebResponseSearchNeedSynthItem>(source.Value.ToString());
        return data;
    }
}
