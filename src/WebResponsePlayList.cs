/*
 * Reads a list of battles in play from a server response, each with its room, server endpoint,
 * stage, map and start time plus the users taking part; Set does one JsonUtility pass.
 */
using System.Collections.Generic;
using UnityEngine;

public class WebResponsePlayList {
    /// <summary>
    /// Each battle's field names must match the server keys exactly, ServerIp and ServerPort
    /// included.
    /// </summary>
    public List<BattlesData> Battles;

    [System.Serializable]
    public class BattlesData {
        public string ChapterId;
        public int MapSize;
        public string Mode;

        public int RoomIdx;
        public string RoomKey;
        public int ServerIdx;
        public string ServerIp;
        public int ServerPort;
        public int StageLevel;
        public int StartTime;
        public int UserCnt;
        public int StageIdx;
        public int MapIdx;
        /// <summary>
        /// Reuses the shared GameUserData type rather than a nested class.
        /// </summary>
        public List<GameUserData> Users;
    }

    public static WebResponsePlayList Set(WebResponse.ResponseData source) {
        WebResponsePlayList data = JsonUtility.FromJson<WebResponsePlayList>(source.Value.ToString());
        return data;
    }
}
