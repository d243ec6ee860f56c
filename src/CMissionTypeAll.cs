using dalmeTra.BlueMarbleM.Client;

/// <summary>
/// A daily, weekly or event mission or an achievement in one shape, as TableMGR builds it from the
/// mission tables for the mission and achievement screens. CurrentCnt is copied in from the user's
/// mission list; LeftTime is the seconds an event mission has left.
/// </summary>
public class CMissionTypeAll
{
    public int Idx { get; set; }
    public int Aparam { get; set; }
    public int Reward_Count { get; set; }
    public int OnOff { get; set; }
    public int OnOff_TH { get; set; }
    public int Use_WeekDay { get; set; }
    public int ShortCut { get; set; }
    public int Achieve_Part { get; set; }
    public int reward_Idx { get; set; }
    public int reward_TypeIdx { get; set; }
    public int MissionWork_Kind { get; set; }
    public int MissionWork_Name { get; set; }
    public int MissionWork_Detail { get; set; }
    public int BeforeMissionIdx { get; set; }
    public int MissionCountType { get; set; }
    public int CurrentCnt { get; set; }
    public long LeftTime { get; set; }

    /// <summary>
    /// Thailand reads OnOff_TH and every other target OnOff; only a value above zero is on.
    /// </summary>
    public bool GetOnOff(AppSettings.eServiceTarget serviceTarget)
    {
        return serviceTarget == AppSettings.eServiceTarget.Thailand ? OnOff_TH > 0 : OnOff > 0;
    }
}
