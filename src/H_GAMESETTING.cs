/// <summary>
/// Groups game setting codes as integer constants, each block standing for one enum-like set.
/// </summary>
public class H_GAMESETTING
{
    // enum Mode
    public const int GAMEMODE_PVP = 0;
    public const int GMAEMODE_STAGE = 1;
    public const int GAMEMODE_LEAGUE = 2;

    // enum TakeOverType
    public const int TAKEOVER_BUILD2X = 1;
    public const int TAKEOVER_NOPAY = 2;

    // enum CapitalType
    public const int CAPITALTYPE_MONEY = 0;
    public const int CAPITALTYPE_TROOPS = 1;

    // enum Transport
    public const int TRANSPORTTYPE_CONCORD = 0;
    public const int TRANSPORTTYPE_QUEENELIZABETH = 1;
    public const int TRANSPORTTYPE_COLOMBIA = 2;

    // enum Team
    public const int TEAM_NONE = 0;
    public const int TEAM_BLUE = 1;
    public const int TEAM_RED = 2;

    //enum Loan
    public const int LOAN_N = 0;
    public const int LOAN_Y = 1;
}
