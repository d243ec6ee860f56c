using UnityEngine;
using System.Collections.Generic;
using static Constants;
using dalmeTra.BlueMarbleM.Client;

/// <summary>
/// 옵파츠 스킬
/// </summary>
[ResourceData("OopartsSkill")]
public class CharOopartsSkillInfoData : BaseResourceData<List<CCharOopartsSkillInfo>>
{
    /// <summary> 
    /// .ctor
    /// </summary>
    public CharOopartsSkillInfoData(string name) : base(name, typeof(CharOopartsSkillInfoData)) { }

    /// <summary>
    /// 인덱스를 바탕으로 특정 데이터를 찾음
    /// </summary>
    public CCharOopartsSkillInfo FindFromIndex(int index)
    {
        // Returns the first skill row with the given index, or null when there is none.
        return Value.Find(item => item.Idx == index);
    }
}

/// <summary>
/// 옵파츠 성장 수치
/// </summary>
[ResourceData("OopartsGrowupInfo")]
public class CharOopartsGrowupInfoData : BaseResourceData<List<CCharOopartsGrowupInfo>>
{
    /// <summary> 
    /// .ctor
    /// </summary>
    public CharOopartsGrowupInfoData(string name) : base(name, typeof(CharOopartsGrowupInfoData)) { }

    /// <summary>
    /// 등급을 바탕으로 특정 데이터를 찾음
    /// </summary>
    public CCharOopartsGrowupInfo FindFromGrade(int grade)
    {
        // Returns the first growth row for the grade, or null when the grade is missing.
        return Value.Find(item => item.Grade == grade);
    }
}

/// <summary>
/// 옵파츠 강화비용
/// </summary>
[ResourceData("OopartsEnhancePrice")]
public class CharOopartsEnhancePriceInfoData : BaseResourceData<List<CCharOopartsEnhancePriceInfo>>
{
    /// <summary> 
    /// .ctor
    /// </summary>
    public CharOopartsEnhancePriceInfoData(string name) : base(name, typeof(CharOopartsEnhancePriceInfoData)){ }

    /// <summary>
    /// 등급을 바탕으로 특정 데이터를 찾음
    /// </summary>
    public CCharOopartsEnhancePriceInfo FindFromGrade(int grade)
    {
        // Returns the first enhance price row for the grade, or null when the grade is missing.
        return Value.Find(item => item.Grade == grade);
    }
}

/// <summary>
/// 옵파츠 등급 확률
/// </summary>
[ResourceData("OopartsEnhanceProb")]
public class CharOopartsEnhanceProbInfoData : BaseResourceData<List<CCharOopartsEnhanceProbInfo>>
{
    /// <summary>
    /// .ctor
    /// </summary>
    public CharOopartsEnhanceProbInfoData(string name) : base(name, typeof(CharOopartsEnhanceProbInfoData)) { }

    /// <summary>
    /// 등급을 바탕으로 특정 데이터를 찾음
    /// </summary>
    public CCharOopartsEnhanceProbInfo FindFromGrade(int grade)
    {
        // Returns the first probability row for the grade, or null when the grade is missing.
        return Value.Find(item => item.Grade == grade);
    }
}
