/*
 * Parses two attendance responses: the list of attendance events, and the item schedule of one
 * event. Each Create first checks for its marker key (EventInfo or EventItem) and only then hands
 * the whole response JSON to JsonUtility. When the key is absent, Value stays null, so callers
 * must handle a null Value.
 */
using static dalmeTra.BlueMarbleM.Client.Global;
using System;
using System.Collections.Generic;
using LitJson;
public class WebResponseAttendanceList
{
    [Serializable]
    public class AttendanceInfo
    {
        public int EventIdx;
        public string EventName;
        public string StartDate;
        public string EndDate;
        public int Period;
        public int UserPeriod;
        public int complete_Code ;
    }

    [Serializable]
    public class EventInfoList
    {
        public List<AttendanceInfo> EventInfo;
    }

    public EventInfoList Value { get; private set; }

    public WebResponseAttendanceList()
    {
    }

    public static WebResponseAttendanceList Create(WebResponse.ResponseData source)
    {
        var response = new WebResponseAttendanceList();

        if(source.Value.ContainsKey("EventInfo"))
        {
            // The whole response object is parsed rather than the EventInfo array alone, because
            // EventInfoList wraps the array under the same key. JsonUtility cannot read a bare
            // top-level array.
            response.Value = UnityEngine.JsonUtility.FromJson<EventInfoList>((source.Value).ToString());
        }

        return response;
    }
}

public class WebResponseAttendanceEvent
{
    [Serializable]
    public class EventItemInfo
    {
        public int Day;
        public int ItemType;
        public string ItemImg;
		public string Itemname;
    }

    [Serializable]
    public class EventItemInfoList
    {
        public int complete_Code;
        public int UserPeriod;
        public int Period;
        public string bgUrl;
        public List<EventItemInfo> EventItem;
    }

    public EventItemInfoList Value { get; private set; }

    public WebResponseAttendanceEvent()
    {
    }

    public static WebResponseAttendanceEvent Create(WebResponse.ResponseData source)
    {
        var response = new WebResponseAttendanceEvent();

        if (source.Value.ContainsKey("EventItem"))
        {
            // Uses the same wrapping as the list parser: complete_Code, the periods and bgUrl sit
            // beside EventItem at the top level, so one pass fills them all.
            response.Value = UnityEngine.JsonUtility.FromJson<EventItemInfoList>((source.Value).ToString());
        }

        return response;
    }
}
