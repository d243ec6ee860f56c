/*
 * Reads normal notices from the NomalNotices key, deserializing its array with LitJson into
 * Notices structs. NoticesList stays null when the key is absent.
 */
using System.Collections.Generic;
using LitJson;
using static dalmeTra.BlueMarbleM.Client.Global;

public class WebResponseNotice
{
    public struct Notices
    {
        public int NoticeIdx;
        public string Message;
        public string Url;
        public string TargetDate;
        public int RemainTime;
    }

    public WebResponseNotice() { }

    public List<Notices> NoticesList { get; private set; }

    public static WebResponseNotice Create(WebResponse.ResponseData source)
    {
        var response = new WebResponseNotice();

        string key = "NomalNotices";
        if (source.ContainsKey(key))
        {
            // LitJson maps the bare JSON array straight to a List of structs, matching the public
            // fields by name.
            response.NoticesList = JsonMapper.ToObject<List<Notices>>(source.Value[key].ToString());
        }

        return response;
    }
}
