/*
 * Parses mission responses into mission lists, rewards and counters with JsonUtility. Create also
 * converts the server's week string into the integer Today. Update sets Rewarded to 1 when the
 * response omits that key.
 */
using System;
using System.Collections.Generic;
using static dalmeTra.BlueMarbleM.Client.Global;

public class WebResponseMissionList
{


    [Serializable]
    public class CurrentList
    {
        /// <summary>
        /// State 값: 진행중 1, 달성 2, 보상 받음 3
        /// </summary>
        public enum MissionState
        {
            Activate = 1,
            Satisfied = 2,
            Rewarded = 3,
        }

        public int UserMissionIdx;
        public int MissionIdx;
        public int MissionType;
        public int CurrentCnt;
        /// <summary>
        /// Stored as a plain int read from JSON; compare it against the MissionState values by
        /// casting.
        /// </summary>
        public int State;
    }

    [Serializable]
    public class MissionData
    {
        public List<CurrentList> current = null;
        public List<CurrentList> updated = null;
    }

    public MissionData missions;

    public List<Item> rewards; //해당되는게 없으면 null;

    public int AchievedCnt;

    public int Rewarded;
    public int LimitDay;
    public int LimitWeek;

    /// <summary> 서버에서 받은 일주일이 지난 날 수 (0 ~ 6) </summary>
    public string week;

    /// <summary> 변환된 오늘 </summary>
    public int Today;

    public WebResponseMissionList() { }

    public static WebResponseMissionList Create(WebResponse.ResponseData source)
    {
        var response = UnityEngine.JsonUtility.FromJson<WebResponseMissionList>(source.Value.ToString());

        // TryParse writes into the field directly and leaves 0 when parsing fails. For example,
        // week "4" gives Today 4, and a non-numeric week such as "x" gives 0.
        int.TryParse(response.week, out response.Today);
        return response;
    }

    public static WebResponseMissionList Update(WebResponse.ResponseData source)
    {
        var response = UnityEngine.JsonUtility.FromJson<WebResponseMissionList>(source.Value.ToString());

        // Without the key, JsonUtility would leave Rewarded at 0, so 1 is set explicitly.
        if (!source.Value.ContainsKey("Rewarded"))
            response.Rewarded = 1; //리스트 업데이트 이벤트일 경우 보상받지 않은 상태로 한다.
        return response;
    }
}
