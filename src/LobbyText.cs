/// <summary>
/// Ids of lobby strings in the outgame UI string table (Category.OUTGAMEUI).
/// </summary>
public enum LobbyText
{
    ARENA_STAGE = 144,  // arena grade label, followed by the stage level
}
