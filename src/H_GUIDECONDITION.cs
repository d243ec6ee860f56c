public class H_GUIDECONDITION
{
    /// <summary>
    /// Guide mission ids start at 1, and the three cover accumulated, consecutive and repeated PVP
    /// losses.
    /// </summary>
    public const int G_MISSION_PVP_LOSE_ACCUMULATE = 1; // PVP 패배 누적 미션
    public const int G_MISSION_PVP_LOSE_CONTINUITY = 2; // PVP 패배 연속 미션
    public const int G_MISSION_PVP_LOSE_REPEAT = 3; // PVP 패배 반복 미션
}
