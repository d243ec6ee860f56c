/*
 * Parses a select-box response with JsonUtility into SelectItems, the list of choosable entries.
 * Each entry carries a SelectIdx, an item type, an item index and a count.
 */
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;
using LitJson;
using static dalmeTra.BlueMarbleM.Client.Global;
using System.Net;

public class WebResponseSelectBoxList
{
    //ItemType 0 : 랜덤, 1 : 캐릭터, 2 : 주사위
    [Serializable]
    public class SelectItemData
    {
        public int SelectIdx;
        public int ItemType;
        public int ItemIdx;
        public int ItemCount;
    }

    public List<SelectItemData> SelectItems;

    public WebResponseSelectBoxList() { }

    public static WebResponseSelectBoxList Create(WebResponse.ResponseData source)
    {
        // No key check is made here, unlike the attendance parsers, so a response without
        // SelectItems still returns an object.
        var response = UnityEngine.JsonUtility.FromJson<WebResponseSelectBoxList>(source.Value.ToString());

        return response;
    }


}
