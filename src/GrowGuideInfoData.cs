/*
 * Loads grow-guide rows, each holding a condition, up to two rewards given as count, type and
 * index, a shortcut and popup text settings, and finds a row by GuideIdx.
 */
using UnityEngine;
using System.Collections.Generic;

[ResourceData("GrowGuide")]
public class GrowGuideInfoData : BaseResourceData<List<GrowGuideInfoData.GrowGuideData>>
{

    [System.Serializable]
    public class GrowGuideData
    {
        public int GuideIdx;
        public string GuidePopID;
        public int GuideType;
        public int GuideConditonIdx;
        public int GuideConditonCnt;
        public int GuidePackageIdx;
        public int GuideRewardOneCnt;
        public int GuideRewardOneType;
        public int GuideRewardOneIdx;
        public int GuideRewardTwoCnt;
        public int GuideRewardTwoType;
        public int GuideRewardTwoIdx;
        public int GuideShortCut;
        public int GuideStringIdx;
        public int GuideTextCnt;
        public int PopType;
        public int PopStartStringIdx;
        /// <summary>
        /// An array field, so a row may list any number of texture names, including none.
        /// </summary>
        public string[] PopTexture;

    }

    public GrowGuideInfoData(string name) : base(name, typeof(GrowGuideData))
    {
    }

    /// <summary>
    /// Returns the first row with that GuideIdx, or null.
    /// </summary>
    public GrowGuideData FindByIndex(int index)
    {
        return Value.Find(item => item.GuideIdx == index);
    }
}
