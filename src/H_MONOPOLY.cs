/// <summary>
/// Codes whose tens digit groups them: 10s for color, 20s for tour, 30s for result.
/// </summary>
public class H_MONOPOLY
{
    public const int COLOR_ALET = 10;
    public const int COLOR_COMPLETE = 11;
    public const int COLOR_CHANCE = 12;
    public const int TOUR_ALET = 20;
    public const int TOUR_COMPLETE = 21;
    public const int TOUR_CHANCE = 22;
    /// <summary>
    /// Result codes run from 30 to 33 consecutively.
    /// </summary>
    public const int RESULT_BANKRUPT = 30;
    public const int RESULT_COLOR = 31;
    public const int RESULT_TURN = 32;
    public const int RESULT_MISSIONCLEAR = 33;
}
