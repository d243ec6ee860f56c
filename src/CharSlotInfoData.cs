using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 캐릭터 슬롯 수
/// </summary>
[ResourceData("CharSlotInfo")]
public class CharSlotInfoData : BaseResourceData<List<CCharSlotInfo>>
{
    /// <summary>
    /// .ctor
    /// </summary>
    public CharSlotInfoData(string name) : base(name, typeof(CharSlotInfoData)) { }

    /// <summary>
    /// 등급을 바탕으로 슬롯 정보를 찾음
    /// </summary>
    public CCharSlotInfo FindFromGrade(int grade)
    {
        return Value.Find(item => item.Grade == grade);
    }

    /// <summary>
    /// 등급을 바탕으로 수집가능한 옵파츠 수를 반환
    /// </summary>
    public int FindFromAllowOpartsCount(int grade)
    {
        // Returns 0 when no row exists for the grade.
        int cnt = 0;
        
        CCharSlotInfo data = FindFromGrade(grade);
        
        if (data != null)
        {
            for (int i = 0; i < data.OopartsSlot.Length; i++)
            {
                // Only entries greater than zero count as usable slots. For example, a row with
                // slots {1, 2, 0} gives 2.
                if (data.OopartsSlot[i] > 0)
                {
                    cnt++;
                }
            }
        }

        return cnt;
    }
}
