/*
 * Defines three table wrappers for dice data: enhancement rows looked up by grade index, growth
 * rows looked up by grade, and dice stat point rows. The stat point wrapper follows the same
 * caching pattern: six getters each fetch one row by a fixed StatID through FindFromValue and keep
 * it in a private field. Each lookup returns the first match in list order.
 */
using UnityEngine;
using System.Collections.Generic;
using static Constants;
using dalmeTra.BlueMarbleM.Client;

/// <summary>
/// 다이스 강화
/// </summary>
[ResourceData("DiceEnhancing")]
public class DiceEnhancingData : BaseResourceData<List<CDiceEnhancing>>
{
	/// <summary>
	/// .ctor
	/// </summary>
	public DiceEnhancingData(string name) : base(name, typeof(DiceEnhancingData)) { }

    /// <summary>
    /// 해당인덱스를 바탕으로 찾기
    /// </summary>
    public CDiceEnhancing FindFromGradeIndex(int gradeIndex)
    {
        // Matches on GradeIdx and returns the first entry with that value, or default when none
        // has it.
        return Value.Find(item => item.GradeIdx == gradeIndex);
    }
}

/// <summary>
/// 다이스 성장 정보
/// </summary>
[ResourceData("DiceGrowupInfo")]
public class DiceGrowupInfoData : BaseResourceData<List<DiceGrowupInfo>>
{
    /// <summary>
    /// .ctor
    /// </summary>
    public DiceGrowupInfoData(string name) : base(name, typeof(DiceGrowupInfoData)) { }

    /// <summary>
    /// 등급을 바탕으로 특정 데이터를 찾음
    /// </summary>
    public DiceGrowupInfo FindFromGrade(int grade) {
        // Returns the first entry whose Grade equals grade, or default if none matches.
        return Value.Find(item => item.Grade == grade);
    }
}

/// <summary>
/// 다이스 스탯 포인트
/// </summary>
[ResourceData("DiceStatPt")]
public class DiceStatPtData : BaseResourceData<List<CStatPt>>
{
    /// <summary>
    /// Get 속성 값
    /// </summary>
    private CStatPt GetStatGoldKeyLuck;
    /// <summary>
    /// Each field caches one row after its getter first finds it; a row that is never found stays
    /// null and is searched for again on each call.
    /// </summary>
    private CStatPt GetStatSalaryUP;
    private CStatPt GetStatGoldBonusUP;
    private CStatPt GetStatLoanBonusUP;
    private CStatPt GetStatIslandEscapeDC;
    private CStatPt GetStatDiceDoubleUP;
   
    /// <summary>
    /// .ctor
    /// </summary>
    public DiceStatPtData(string name) : base(name, typeof(DiceStatPtData)) { }

    /// <summary>
    /// The first call scans the list; once a row is stored, later calls return it without
    /// searching.
    /// </summary>
    public CStatPt GetStatGoldKeyLuckValue()
    {
        if (GetStatGoldKeyLuck == null)
        {
            GetStatGoldKeyLuck = FindFromValue("StatGoldKeyLuck");
        }
        return GetStatGoldKeyLuck;
    }

    public CStatPt GetStatSalaryUPValue()
    {
        if (GetStatSalaryUP == null)
        {
            GetStatSalaryUP = FindFromValue("StatSalaryUP");
        }
        return GetStatSalaryUP;
    }

    public CStatPt GetStatGoldBonusUPValue()
    {
        if (GetStatGoldBonusUP == null)
        {
            GetStatGoldBonusUP = FindFromValue("StatGoldBonusUP");
        }
        return GetStatGoldBonusUP;
    }

    public CStatPt GetStatLoanBonusUPValue()
    {
        if (GetStatLoanBonusUP == null)
        {
            GetStatLoanBonusUP = FindFromValue("StatLoanBonusUP");
        }
        return GetStatLoanBonusUP;
    }

    public CStatPt GetStatIslandEscapeDCValue()
    {
        if (GetStatIslandEscapeDC == null)
        {
            GetStatIslandEscapeDC = FindFromValue("StatIslandEscapeDC");
        }
        return GetStatIslandEscapeDC;
    }

    public CStatPt GetStatDiceDoubleUPValue()
    {
        if (GetStatDiceDoubleUP == null)
        {
            GetStatDiceDoubleUP = FindFromValue("StatDiceDoubleUP");
        }
        return GetStatDiceDoubleUP;
    }

    public CStatPt FindFromValue(string id)
    {
        // The StatID comparison is exact and case-sensitive, so a misspelled id in a getter leaves
        // that getter returning null.
        return Value.Find(item => item.StatID == id);
    }
}
