/// <summary>
/// One row of the Attendance table: the item given on the LoginCnt-th login day.
/// </summary>
public class CAttendanceInfo : CInfoBase
{
    public int LoginCnt { get; set; }
    public int ItemIdx { get; set; }
    public int ItemCnt { get; set; }
    public string IconSpriteName { get; set; }
}
