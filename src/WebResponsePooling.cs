/*
 * Reads notices from the notices key of a pooling response into a list of Notices structs with
 * LitJson. This Notices struct has the same fields as WebResponseNotice.Notices but is a separate
 * type, so the two lists are not interchangeable.
 */
using System.Collections.Generic;
using LitJson;
using static dalmeTra.BlueMarbleM.Client.Global;

public class WebResponsePooling
{
    public struct Notices
    {
        public int NoticeIdx;
        public string Message;
        public string Url;
        public string TargetDate;
        public int RemainTime;
    }

    public WebResponsePooling() { }

    public List<Notices> NoticesList { get; private set; }

    public static WebResponsePooling Create(WebResponse.ResponseData source)
    {
        var response = new WebResponsePooling();

        string key = "notices";
        // NoticesList stays null, not empty, when the key is missing.
        if (source.ContainsKey(key))
        {
            response.NoticesList = JsonMapper.ToObject<List<Notices>>(source.Value[key].ToString());
        }

        return response;
    }
}
