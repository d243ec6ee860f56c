/// <summary>
/// Kinds of match: rematch, team invite, or friendly.
/// </summary>
public enum MatchState
{
    Rematch,
    InviteTeam,
    Friendly
}
