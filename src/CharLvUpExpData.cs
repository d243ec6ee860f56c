using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 캐릭터 레벨별 필요한 Exp
/// </summary>
[ResourceData("CharLvUpExp")]
public class CharLvUpExpData : BaseResourceData<List<CCharLvUpExp>>
{
    /// <summary>
    /// .ctor
    /// </summary>
    public CharLvUpExpData(string name) : base(name, typeof(CharLvUpExpData)) { }

    /// <summary>
    /// 등급을 바탕으로 필요 경험치 정보를 찾음
    /// </summary>
    public CCharLvUpExp FindFromGrade(int grade)
    {
        // Returns the first experience row for the grade, or null when the grade is missing.
        return Value.Find(item => item.Grade == grade);
    }
}
