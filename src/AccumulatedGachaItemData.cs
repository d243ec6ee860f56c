/*
 * Loads the cumulative gacha reward table and finds a row by its AccumulatedGachaItemIdx,
 * returning the first match or null when none exists.
 */
using UnityEngine;
using System.Collections.Generic;

[ResourceData("CumulativeGachaReward")]
public class AccumulatedGachaItemData : BaseResourceData<List<AccumulatedGachaItemData.AccumulatedGachaData>>
{

    [System.Serializable]
    public class AccumulatedGachaData
    {
        public int AccumulatedGachaItemIdx;
        public int ItemType;
        public int GachaCnt;
        public int RewardItemCnt;
        public int RewardItemIdx;
    }
    public AccumulatedGachaItemData(string name) : base(name, typeof(AccumulatedGachaData))
    {
    }

    /// <summary>
    /// Linear search; with duplicate indices the earliest row wins.
    /// </summary>
    public AccumulatedGachaData FindFromItemIndex(int itemIndex)
    {
        return Value.Find(item => item.AccumulatedGachaItemIdx == itemIndex);
    }
}
