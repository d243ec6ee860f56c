/*
 * Holds the character stat point rows and gives cached access to six of them by fixed StatID
 * strings. On first use, each getter searches with FindFromValue and stores the row in its private
 * field, so later calls skip the list scan.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 캐릭터 성장 스탯
/// </summary>
[ResourceData("CharStatPt")]
public class CharStatPtData : BaseResourceData<List<CStatPt>>
{
    /// <summary>
    /// These are per-row caches; a null field means the row has not been found yet, so its getter
    /// searches again on every call until a match exists.
    /// </summary>
    private CStatPt GetStatDiceLuckyUP;
    private CStatPt GetStatDiceControlUP;
    private CStatPt GetStatStartMoneyUP;
    private CStatPt GetStatBuildCostDC;
    private CStatPt GetStatTollCostDC;
    private CStatPt GetStatTakeOverDC;

	/// <summary>
	/// .ctor
	/// </summary>
	public CharStatPtData(string name) : base(name, typeof(CharStatPtData)) { }

    public CStatPt GetStatDiceLuckyUPValue()
    {
        if (GetStatDiceLuckyUP == null)
        {
            GetStatDiceLuckyUP = FindFromValue("StatDiceLuckyUP");
        }
        return GetStatDiceLuckyUP;
    }

    public CStatPt GetStatDiceControlUPValue()
    {
        if (GetStatDiceControlUP == null)
        {
            GetStatDiceControlUP = FindFromValue("StatDiceControlUP");
        }
        return GetStatDiceControlUP;
    }

    public CStatPt GetStatStartMoneyUPValue()
    {
        if (GetStatStartMoneyUP == null)
        {
            GetStatStartMoneyUP = FindFromValue("StatStartMoneyUP");
        }
        return GetStatStartMoneyUP;
    }

    public CStatPt GetStatBuildCostDCValue()
    {
        if (GetStatBuildCostDC == null)
        {
            GetStatBuildCostDC = FindFromValue("StatBuildCostDC");
        }
        return GetStatBuildCostDC;
    }

    public CStatPt GetStatTollCostDCValue()
    {
        if (GetStatTollCostDC == null)
        {
            GetStatTollCostDC = FindFromValue("StatTollCostDC");
        }
        return GetStatTollCostDC;
    }

    public CStatPt GetStatTakeOverDCValue()
    {
        if (GetStatTakeOverDC == null)
        {
            GetStatTakeOverDC = FindFromValue("StatTakeOverDC");
        }
        return GetStatTakeOverDC;
    }

    public CStatPt FindFromValue(string id)
    {
        // Does a linear search by exact, case-sensitive StatID and returns the first match or
        // null.
        return Value.Find(item => item.StatID == id);
    }
}
