/*
 * Reads a chest acquisition result from a server response: chest slot entries with their state and
 * timing fields under chestready, the reward items, and a reward count. Set does one JsonUtility
 * pass with no checks.
 */
using System.Collections.Generic;
using UnityEngine;

public class WebResponseChestReady {    //상자 획득
    public ChestReadyDataList chestready;
    public List<IngameResultRewardItem> rewards;

    [System.Serializable]
    public class ChestReadyDataList {
        /// <summary>
        /// current and updated are separate arrays, each filled only from its own key.
        /// </summary>
        public List<ChestReadyData> current;
        public List<ChestReadyData> updated;
        [System.Serializable]
        public class ChestReadyData {
            public int UserChestIdx;
            public int SlotIdx;
            public int StageIdx;
            public int ChestIdx;
            public int State;
            public int StartTime;
            public int OpenTime;
            public int LimitTime;
            public int FreeOpen;
        }
    }

    /// <summary>
    /// Sits at the top level of the payload beside chestready and rewards, not inside the chest
    /// lists.
    /// </summary>
    public int chestRewardCnt;

    public static WebResponseChestReady Set(WebResponse.ResponseData source) {
        WebResponseChestReady data = JsonUtility.FromJson<WebResponseChestReady>(source.Value.ToString());
        return data;
    }
}
