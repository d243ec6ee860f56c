/// <summary>
/// One row of the Achievement table. BeforeMissionIdx is the achievement that must come first
/// (-1 for none).
/// </summary>
public class CAchievementEventInfo : CInfoBase
{
    public int Idx { get; set; }
    public int UseWeekDay { get; set; }
    public int AchievePart { get; set; }
    public int MissionWorkKind { get; set; }
    public int MissionWorkDetail { get; set; }
    public int MissionCountType { get; set; }
    public int BeforeMissionIdx { get; set; }
    public int Aparam { get; set; }
    public int ShortCut { get; set; }
    public int RewardType { get; set; }
    public int RewardIdx { get; set; }
    public int RewardCnt { get; set; }
    public int OnOff { get; set; }
    public int OnOff_TH { get; set; }
}
