/*
 * Reads the response value as JSON into the four Opart integers of a RemoveOopart nested under the
 * opart key; keys absent from the JSON leave 0.
 */
using UnityEngine;

public class WebResponseChangeChar {
    public RemoveOopart opart;

    [System.Serializable]
    public class RemoveOopart {
        public int Opart1;
        public int Opart2;
        public int Opart3;
        public int Opart4;
    }

    public static WebResponseChangeChar Create(WebResponse.ResponseData source) {
        WebResponseChangeChar data = JsonUtility.FromJson<WebResponseChangeChar>(source.Value.ToString());
        return data;
    }
}
