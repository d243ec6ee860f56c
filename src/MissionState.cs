/// <summary>
/// The state of a mission the server reports; Complete is the reached goal (the mission list's
/// Satisfied, 2), before its reward is taken.
/// </summary>
public enum MissionState
{
    Complete = 2,
}
