/// <summary>
/// One row of the MissionWork_Kinds table: a mission kind's icon and description text.
/// </summary>
public class CMissionKindsInfo : CInfoBase
{
    public int Idx { get; set; }
    public string Mission_Icon { get; set; }
    public int MissionWorkDetail { get; set; }
}
