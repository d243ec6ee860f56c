/*
 * Loads guide package product rows and finds one by ProductIdx, returning the first match or null.
 */
using UnityEngine;
using System.Collections.Generic;

[ResourceData("GuidePackage")]
public class GuidePackageInfoData : BaseResourceData<List<GuidePackageInfoData.GuidePackageData>>
{

    [System.Serializable]
    public class GuidePackageData
    {
        public int ProductIdx;
        public int SaleType;
        public int ItemType;
        public int ItemIdx;
        public int ItemCnt;
        public int itembonus;
        public int itembonusCnt;
        /// <summary>
        /// Kept as a plain int; the lookup below returns rows whatever its value.
        /// </summary>
        public int OnOff;
        public int UseItemType;
        public int UseItemIdx;
        public int UseItemCnt;
        public int Discount;
        public int FinalUsetemCnt;
        public int Product_Stridx;
        public int Product_Deidx;
        public int IAPIdx;
    }

    public GuidePackageInfoData(string name) : base(name, typeof(GuidePackageData))
    {
    }

    /// <summary>
    /// Linear search over all rows; when several rows share a ProductIdx, the earliest one is
    /// returned.
    /// </summary>
    public GuidePackageData GetGuidePackageDataFromdIdx(int productIdx)
    {
        return Value.Find(item => item.ProductIdx == productIdx);
    }
}
