/// <summary>
/// One row of the MissionWork_Weekly table.
/// </summary>
public class CMissionWeeklyInfo : CInfoBase
{
    /// <summary>
    /// Every field is a plain settable int with no range checks, so any limits on these values live
    /// with the code that loads or reads the table.
    /// </summary>
    public int Idx { get; set; }
    public int UseWeekDay { get; set; }
    public int MissionWorkKind { get; set; }
    public int MissionWorkName { get; set; }
    public int MissionWorkDetail { get; set; }
    public int Aparam { get; set; }
    public int ShortCut { get; set; }
    public int RewardType { get; set; }
    public int RewardIdx { get; set; }
    public int RewardCnt { get; set; }
}
