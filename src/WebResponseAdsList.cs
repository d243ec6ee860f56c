/*
 * Reads the response value as JSON into the current list of ads, nested under an ads object.
 */
using System.Collections.Generic;
using UnityEngine;

public class WebResponseAdsList {
    public adsList ads;
    [System.Serializable]
    public class adsList {
        public List<ads> current;
    }

    public static WebResponseAdsList Create(WebResponse.ResponseData source) {
        return JsonUtility.FromJson<WebResponseAdsList>(source.Value.ToString());
    }
}
