/// <summary>
/// Integer constants for cards: property bits, when a card acts (before the dice or after a visit),
/// and the board positions it acts on.
/// </summary>
public class H_CARD {
    /// <summary>
    /// Each property is its own bit, so properties combine by OR: OWNABLE | EARN_MONEY is 9, and
    /// NONE (0) sets none.
    /// </summary>
    public const int PROPERTY_NONE				= 0;
    public const int PROPERTY_OWNABLE			= 1;
    public const int PROPERTY_ESCAPE_PRISON		= 2;
    public const int PROPERTY_FREE_PASS_FOR_OTHERS_LAND		= 4;
    public const int PROPERTY_EARN_MONEY		= 8;
    public const int PROPERTY_SPEND_MONEY		= 16;
    public const int PROPERTY_PASS_TURN			= 32;
    public const int PROPERTY_GET_FUND			= 64;
    public const int PROPERTY_PLAYERBAR_HUD		= 128;
    public const int PROPERTY_SELECT		    = 256;
    
    public const int ACT_TIME_BEFORE_DICE       = 1; 
    public const int ACT_TIME_AFTER_VISIT       = 2;
    
    /// <summary>
    /// Positions run from 0 to 12 with no gaps, so they are plain values, not bits like PROPERTY.
    /// </summary>
    public const int ACT_POS_STARTPOINT         = 0;
    public const int ACT_POS_PRISON             = 1;
    public const int ACT_POS_GET_FUND           = 2;
    public const int ACT_POS_PAY_FUND           = 3;
    public const int ACT_POS_GOLDKEY            = 4;
    public const int ACT_POS_SPACETRIP          = 5;
    public const int ACT_POS_MOVE               = 6;
    public const int ACT_POS_TOUR               = 7;
    public const int ACT_POS_EMPTYCITY          = 8;
    public const int ACT_POS_MYCITY             = 9;
    public const int ACT_POS_OTHERSCITY         = 10;
    public const int ACT_POS_DANGEROUSLAND      = 11;
    public const int ACT_POS_LANDMARK           = 12;
};
