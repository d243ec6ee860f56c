/// <summary>
/// Mission work type codes, numbered consecutively from 101 to 104.
/// </summary>
public class H_MISSIONWORK_TYPE
{
    public const int MISSION_DAILY = 101;
    public const int MISSION_WEEKLY = 102;
    public const int MISSION_EVENT = 103;
    public const int MISSION_ACHIEVE = 104;
}
