/*
 * Wraps the loaded attendance entry list and looks an entry up by login count.
 */
using UnityEngine;
using System.Collections.Generic;

[ResourceData("Attendance")]
public class AttendanceInfoData : BaseResourceData<List<CAttendanceInfo>>
{
    /// <summary>
    /// .ctor
    /// </summary>
    public AttendanceInfoData(string name) : base(name, typeof(AttendanceInfoData)) { }

    /// <summary>
    /// LoginCount를 바탕으로 데이터를 찾음
    /// </summary>
    public CAttendanceInfo FindFromLoginCount(int loginCount)
    {
        // Returns the first entry whose LoginCnt equals loginCount, or default when none matches.
        return Value.Find(item => item.LoginCnt == loginCount);
    }
}
