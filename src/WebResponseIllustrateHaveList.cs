/*
 * Reads the response value as JSON into the lists of owned character and opart indices, each entry
 * an object with one index field.
 */
using System.Collections.Generic;
using UnityEngine;

public class WebResponseIllustrateHaveList {
    /// <summary>
    /// Each element comes from a JSON object such as {"CharIdx": 5}; the structs are Serializable
    /// so JsonUtility can fill them.
    /// </summary>
    public List<bookcharsinfo> bookchars;
    public List<bookopartsinfo> bookoparts;
    [System.Serializable]
    public struct bookcharsinfo {
        public int CharIdx;
    }
    [System.Serializable]
    public struct bookopartsinfo {
        public int OpartIdx;
    }

    public static WebResponseIllustrateHaveList Create(WebResponse.ResponseData source) {
        WebResponseIllustrateHaveList data = new WebResponseIllustrateHaveList();

        data = JsonUtility.FromJson<WebResponseIllustrateHaveList>(source.Value.ToString());


        return data;
    }
}
