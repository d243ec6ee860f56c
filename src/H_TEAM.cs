/// <summary>
/// H_team.
/// チーム定義
/// </summary>
public class H_TEAM
{
    /// <summary>
    /// Zero means no team, so a default-initialised int means unassigned, not BLUE.
    /// </summary>
    public const int NONE = 0;
    public const int BLUE = 1;
    public const int RED = 2;
}
