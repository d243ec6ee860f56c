/*
 * Reads the response value as JSON into updated adventure inventory entries under items and
 * created character cards under chars; Set returns the parsed object and stores nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class WebResponseCollaboList {
    public CUserAdventureInventoryData items;
    [System.Serializable]
    public class CUserAdventureInventoryData {
        public List<CUserAdventureInventory> updated;
    }
    public UserCharCardData chars;
    [System.Serializable]
    public class UserCharCardData {
        public List<UserCharCard> created;
    }

    public static WebResponseCollaboList Set(WebResponse.ResponseData source) {
        WebResponseCollaboList data = JsonUtility.FromJson<WebResponseCollaboList>(source.Value.ToString());
        return data;
    }
}
