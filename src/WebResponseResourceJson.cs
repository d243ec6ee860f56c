/*
 * Reads the resource JSON manifest. When the jsons key is present, Data gets LastJsonVersion as
 * Version and the jsons array, converted to ResourceInfo entries, as List. Without the key, Data
 * stays null. Values come through the source's GetValue and ToObject helpers, since JsonUtility
 * would not fill Version and List, which are properties.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using LitJson;
using static dalmeTra.BlueMarbleM.Client.Global;
using UnityEngine.UI;


public class WebResponseResourceJson
{
    public WebResponseResourceJson() { }

    public ResourceJsonData Data { get; private set; }

    [Serializable]
    public class ResourceJsonData
    {
        public int Version { get; internal set; }
        public ResourceInfo[] List { get; internal set; }
    }

    [Serializable]
    public struct ResourceInfo
    {
        public string ResDir;
        public string ResName;
        public int ResVer;
        public string ResUrl;
        public int ResSize;
    }

    public static WebResponseResourceJson Create(WebResponse.ResponseData source)
    {
        var response = new WebResponseResourceJson();

        string key = "jsons";
        if (source.ContainsKey(key))
        {
            response.Data = new ResourceJsonData();
            // Read only inside the jsons branch, so a version sent without a jsons array is
            // ignored.
            response.Data.Version = source.GetValue<int>("LastJsonVersion");
            response.Data.List = source.ToObject<List<ResourceInfo>>(key).ToArray();
        }

        return response;
    }
}
