/// <summary>
/// Defines script trigger codes numbered 0 to 17 consecutively, then STAGEREWARD at 19, and no
/// constant uses 18. Being const, the values are compiled into callers, so changing one needs those
/// callers rebuilt.
/// </summary>
public class H_SCRIPTTRIGGER
{
    public const int INTRO = 0;

    public const int SCRIPT = 1;

    public const int LAND = 2;

    public const int EVENT = 3;

    public const int TURN = 4;

    public const int VISIT = 5;

    public const int PRISONON = 6;

    public const int PRISONOFF = 7;

    public const int CHANCECARDSUCCEESS = 8;

    public const int CHANCECARDFAIL = 9;

    public const int TOLLPAY = 10;

    public const int TOLLGET = 11;

    public const int CITYBUY = 12;

    public const int LANDMARKBUILD = 13;

    public const int TURNOVER = 14;

    public const int BANKRUPTCY = 15;

    public const int CLEAR = 16;

    public const int FIRSTTURN = 17;

    public const int STAGEREWARD = 19;
}
