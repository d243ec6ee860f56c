/// <summary>
/// Integer game error codes, numbered from zero for the unknown case.
/// </summary>
public static class ErrorCode
{
    public const int GAME_UNKNOWN = 0;
    public const int GAME_NO_ROOM = 1;
    public const int GAME_NO_USER = 2;
    public const int GAME_USE_USER = 3;
    public const int GAME_MIS_UNSEND = 4;
}
