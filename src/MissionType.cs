/// <summary>
/// The kind of a mission, as the server numbers it (the mission menus number Daily 101 and Event
/// 103 alike).
/// </summary>
public enum MissionType
{
    Day = 101,
    Event = 103,
}
