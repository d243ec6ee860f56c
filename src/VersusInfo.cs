/// <summary>
/// Versus match settings: arena number, match count and play mode.
/// </summary>
public class VersusInfo
{
    public int ArenaNumber;

    public int MatchCount;

    public int PlayMode;
}
