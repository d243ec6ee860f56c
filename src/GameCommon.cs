/*
 * Holds the game's shared numeric codes, table column indexes, layout sizes, small lookup tables
 * and static scene references in one static class. Most groups are plain integer codes with no
 * enum type, so the compiler cannot catch a code from one group passed where another is expected;
 * several groups reuse the same values. Index groups name columns of data rows, and separate
 * groups cover the numeric and string tables. The static Transform fields have no initializer, so
 * they read null until other code assigns them. TutorialState and nMainSeq are mutable values
 * shared by the whole process.
 */
using UnityEngine;

/// <summary>
/// Being static, the class cannot be instantiated. Its const members are copied into each
/// referencing assembly at compile time, while its static fields are read at run time.
/// </summary>
public static class GameCommon {
    /// <summary>
    /// Entries 0 to 6 match the values of KTYPE_CONSTRUCT_LAND through KTYPE_CONSTRUCT_WARP. The
    /// array has eight entries, so indexing it with KTYPE_CONSTRUCT_FARMING (8) or
    /// KTYPE_CONSTRUCT_LODGE (9) throws IndexOutOfRangeException. The field is not readonly, so
    /// entries can be replaced at run time.
    /// </summary>
    public static string[] ContructName = { "land","villa","building","hotel","landmark","landmark2","warp","defense" };
    
    public const string VER                         = "1.0.7";
    public const string ORIGNAEL_FILE               = "data";

	/// <summary>
	/// These are integer sentinels and flags. The two negative values cannot collide with any
	/// zero-based index. kTRUE and kFALSE let yes/no values live in the same int fields and table
	/// cells as other codes.
	/// </summary>
	public const int kIMPOSSIBLE                    = -2;
	public const int kEMPTY                         = -1;
	public const int kTRUE                          = 1;
	public const int kFALSE                         = 0;
    public const float AUTO_TIME                    = 3.0f;

    public const int CHANCECARD_SLOT_MAX            = 11;

    /// <summary>
    /// The inventory type codes run from 0 to 7 with no gaps, so they can index an array of length
    /// 8.
    /// </summary>
    public const int kINVEN_TYPE_CHARACTER          = 0;
    public const int kINVEN_TYPE_CHANCECARD         = 1;
    public const int kINVEN_TYPE_DICE               = 2;
    public const int kINVEN_TYPE_ACHIEVEMENT        = 3;
    public const int kINVEN_TYPE_DECK               = 4;
    public const int kINVEN_TYPE_OOPARTS          = 5;
    public const int kINVEN_TYPE_HEROSKILL          = 6;
    public const int kINVEN_TYPE_ADVENTURE_INVENTORY = 7;


    public const int kSHOP_STATE_DICE               = 0;
    public const int kSHOP_STATE_MARBLE             = 1;
    public const int kSHOP_STATE_KEY                = 2;
    public const int kSHOP_STATE_GEM                = 3;
    

	public const int kSTAGE_MAX_CONSTRUCT               = 3;
    public const int kSTAGE_AI_MAX                      = 3;
    /// <summary>
    /// These values overlap other groups: 0 to 3 equal KTYPE_LAND_TYPE_START through SPACE, while
    /// kSTAGE_BOARD_CORNER (4) equals KTYPE_LAND_TYPE_SOCALFUND. A bare 4 therefore means different
    /// things depending on its group.
    /// </summary>
    public const int kSTAGE_BOARD_START                 = 0;
    public const int kSTAGE_BOARD_ISLAND                = 1;
    public const int kSTAGE_BOARD_RECEPTION             = 2;
    public const int kSTAGE_BOARD_SPACE                 = 3;
    public const int kSTAGE_BOARD_CORNER                = 4;

    public const float kSTAGE_CORNER_WIDTH              = 7.5f;
    public const float kSTAGE_LAND_WIDTH                = 3.1f;
    public const float kSTAGE_INTERVAL                  = 1.2f;

    public const int KTYPE_LAND_ORIGINAL                = -1;
    public const int KTYPE_LAND_NORMAL                  = 1;
    /// <summary>
    /// The land type codes are not contiguous: 0 to 5, then 29, 31, 33 and 35 to 39. They cannot
    /// serve as dense array indexes without a table sized to at least 40.
    /// </summary>
    public const int KTYPE_LAND_TYPE_START              = 0;
    public const int KTYPE_LAND_TYPE_ISLAND             = 1;
    public const int KTYPE_LAND_TYPE_RECEPTION          = 2;
    public const int KTYPE_LAND_TYPE_SPACE              = 3;
    public const int KTYPE_LAND_TYPE_SOCALFUND          = 4;
    public const int KTYPE_LAND_TYPE_GOLDKEY            = 5;
    public const int KTYPE_LAND_TYPE_COLOMBIA           = 29;
    public const int KTYPE_LAND_TYPE_CONCORDE           = 31;
    public const int KTYPE_LAND_TYPE_QUEEN              = 33;
    public const int KTYPE_LAND_TYPE_DOUBLE             = 35;
    public const int KTYPE_LAND_TYPE_BACK               = 36;
    public const int KTYPE_LAND_TYPE_WARP               = 37;
    public const int KTYPE_LAND_TYPE_ODD                = 38;
    public const int KTYPE_LAND_TYPE_EVEN               = 39;

    /// <summary>
    /// The board type numbering differs from the land type numbering above. For example, Colombia
    /// is land type 29 but board type 12, and Concorde is 31 against 9. Converting between the two
    /// needs an explicit mapping, not a cast.
    /// </summary>
    public const int KTYPE_LAND_BOARD_TYPE_START        = 0;
    public const int KTYPE_LAND_BOARD_TYPE_ISLAND       = 1;
    public const int KTYPE_LAND_BOARD_TYPE_RECEPTION    = 2;
    public const int KTYPE_LAND_BOARD_TYPE_SPACE        = 3;
    public const int KTYPE_LAND_BOARD_TYPE_JEJU         = 8;
    public const int KTYPE_LAND_BOARD_TYPE_SOCALFUND    = 13;
    public const int KTYPE_LAND_BOARD_TYPE_GOLDKEY      = 15;
    public const int KTYPE_LAND_BOARD_TYPE_COLOMBIA     = 12;
    public const int KTYPE_LAND_BOARD_TYPE_CONCORDE     = 9;
    public const int KTYPE_LAND_BOARD_TYPE_QUEEN        = 11;
    public const int KTYPE_LAND_BOARD_TYPE_DOUBLE       = 16;
    public const int KTYPE_LAND_BOARD_TYPE_BACK         = 17;
    public const int KTYPE_LAND_BOARD_TYPE_WARP         = 18;

    /// <summary>
    /// These are column positions in one numeric land data row. Columns 0 to 16 are named, with 14
    /// to 16 declared further down, and so are 20 to 25 and 30 to 39. Columns 17 to 19 and 26 to 29
    /// have no name. A row must hold at least 40 values before column 39 can be read.
    /// </summary>
    public const int KTYPE_LAND_DATA_INDEX              = 0;
    public const int KTYPE_LAND_DATA_BOARD_TYPE         = 1;    
    public const int KTYPE_LAND_DATA_TYPE               = 2;
    public const int KTYPE_LAND_DATA_TYPE2              = 3;
    public const int KTYPE_LAND_DATA_BUY_PRICE          = 4;
    public const int KTYPE_LAND_DATA_FLAG               = 5;
    public const int KTYPE_LAND_DATA_BUILD_PRICE_VILLA  = 6;
    public const int KTYPE_LAND_DATA_BUILD_PRICE_BUILDING   = 7;
    public const int KTYPE_LAND_DATA_BUILD_PRICE_HOTEL      = 8;
    public const int KTYPE_LAND_DATA_BUILD_PRICE_LANDMARK   = 9;
    public const int KTYPE_LAND_DATA_TOLL_LAND              = 10;
    public const int KTYPE_LAND_DATA_TOLL_VILLA             = 11;
    public const int KTYPE_LAND_DATA_TOLL_BUILDING          = 12;
    public const int KTYPE_LAND_DATA_TOLL_HOTEL             = 13;

    /// <summary>
    /// The second and third build price tiers sit in their own column ranges (20–22 and 23–25), not
    /// next to the first tier at 6–8. For example, the tier-3 hotel price is column 25.
    /// </summary>
    public const int KTYPE_LAND_DATA_BUILD_PRICE_VILLA2         = 20;
    public const int KTYPE_LAND_DATA_BUILD_PRICE_BUILDING2      = 21;
    public const int KTYPE_LAND_DATA_BUILD_PRICE_HOTEL2         = 22;

    public const int KTYPE_LAND_DATA_BUILD_PRICE_VILLA3         = 23;
    public const int KTYPE_LAND_DATA_BUILD_PRICE_BUILDING3      = 24;
    public const int KTYPE_LAND_DATA_BUILD_PRICE_HOTEL3         = 25;

    /// <summary>
    /// The toll tiers follow the same pattern as the build tiers. Tier 1 is at 11–13, tier 2 at
    /// 30–32 and tier 3 at 33–35, so the hotel toll for tier 2 is column 32.
    /// </summary>
    public const int KTYPE_LAND_DATA_TOLL_VILLA2                = 30;
    public const int KTYPE_LAND_DATA_TOLL_BUILDING2             = 31;
    public const int KTYPE_LAND_DATA_TOLL_HOTEL2                = 32;

    public const int KTYPE_LAND_DATA_TOLL_VILLA3                = 33;
    public const int KTYPE_LAND_DATA_TOLL_BUILDING3             = 34;
    public const int KTYPE_LAND_DATA_TOLL_HOTEL3                = 35;

    /// <summary>
    /// For defence the toll column (36) comes before the build column (37). For historics the order
    /// is reversed: build is 38 and toll is 39. Don't derive one column from the other by a fixed
    /// offset.
    /// </summary>
    public const int KTYPE_LAND_DATA_TOLL_PRICE_DEFENCE         = 36;
    public const int KTYPE_LAND_DATA_BUILD_PRICE_DEFENCE        = 37;

    public const int KTYPE_LAND_DATA_BUILD_PRICE_HISTORICS      = 38;
    public const int KTYPE_LAND_DATA_TOLL_PRICE_HISTORICS       = 39;

    /// <summary>
    /// These three columns fill positions 14 to 16, between TOLL_HOTEL (13) and BUILD_PRICE_VILLA2
    /// (20).
    /// </summary>
    public const int KTYPE_LAND_DATA_TOLL_LANDMARK         = 14;
    public const int KTYPE_LAND_DATA_GET_MONEY          = 15;
    public const int KTYPE_LAND_DATA_GET                = 16;

	/// <summary>
	/// These index a separate string table. Their values 0 to 4 reuse the numbers of the numeric
	/// columns above, so KTYPE_LAND_DATA_KR_NAME and KTYPE_LAND_DATA_INDEX are both 0 and must be
	/// used against different arrays.
	/// </summary>
	public const int KTYPE_LAND_DATA_KR_NAME            = 0;
	public const int KTYPE_LAND_DATA_EN_NAME            = 1;
	public const int KTYPE_LAND_DATA_LAND_INFO          = 2;
	public const int KTYPE_LAND_DATA_KR_CARD_NAME       = 3;
	public const int KTYPE_LAND_DATA_KR_CARD_INFO       = 4;

	/// <summary>
	/// These values equal EGoldKey_Type.KTYPE_GOLDKEY_FREE (4), KTYPE_GOLDKEY_RADIO (6) and
	/// KTYPE_GOLDKEY_SPACE (16).
	/// </summary>
	public const int KTYPE_GETGOLDKEYINDEX_FREETICKET	= 4;
	public const int KTYPE_GETGOLDKEYINDEX_RADIOTICKET	= 6;
	public const int KTYPE_GETGOLDKEYINDEX_SPACETICKET	= 16;
    
    /// <summary>
    /// The construct codes run from 0 to 9. ContructName covers only 0 to 7, and its entry 7 is
    /// "defense" while code 7 here is named INDUSTRY.
    /// </summary>
    public const int KTYPE_CONSTRUCT_LAND               = 0;
    public const int KTYPE_CONSTRUCT_VILLA              = 1;
    public const int KTYPE_CONSTRUCT_BUILDING           = 2;
    public const int KTYPE_CONSTRUCT_HOTEL              = 3;
    public const int KTYPE_CONSTRUCT_LANDMARK           = 4;
    public const int KTYPE_CONSTRUCT_LANDMARK2          = 5;
    public const int KTYPE_CONSTRUCT_WARP               = 6;
    public const int KTYPE_CONSTRUCT_INDUSTRY           = 7;
    public const int KTYPE_CONSTRUCT_FARMING            = 8;
    public const int KTYPE_CONSTRUCT_LODGE              = 9;

    public const int kDICE_MAX                      = 2;
    public const int kDICE_STATE_IDLE               = 0;
    public const int kDICE_STATE_CATCH              = 1;
    public const int kDICE_STATE_THROW              = 2;
    public const int kDICE_STATE_RESULT             = 3;
    public const int kDICE_STATE_RESULT_OK          = 4;

    public const int kDICE_ROLL_DELAY               = 1;
    /// <summary>
    /// If each die shows 1 to kDICE_NUMBER_MAX, the sum of kDICE_MAX dice lies between 2 and 2 × 6
    /// = 12.
    /// </summary>
    public const int kDICE_NUMBER_MAX               = 6;

    public const int kPLAYER_STATE_IDLE             = 0;
    public const int kPLAYER_STATE_MOVE             = 1;
    public const int kPLAYER_STATE_STOP             = 2;
    public const int kPLAYER_STATE_GETON            = 3;
    public const int kPLAYER_STATE_GETOFF           = 4;
    public const int kPLAYER_STATE_WARP             = 5;
    public const int kPLAYER_STATE_TURN             = 6;
    public const int kPLAYER_STATE_NET_DELAY        = 7;
    public const int kPLAYER_STATE_NET_RETURN       = 8;
    /// <summary>
    /// The values 0 and 1 repeat in kPLAYER_TYPE_USER and kPLAYER_TYPE_AI further down, so a player
    /// type value alone doesn't show which pair it came from.
    /// </summary>
    public const int kPLAYER_TYPE_HERO              = 0;
    public const int kPLAYER_TYPE_ENEMY             = 1;
    /// <summary>
    /// kSTAGE_AI_MAX (3) plus one user equals this count of 4. Zero-based player slots therefore
    /// run from 0 to 3.
    /// </summary>
    public const int kPLAYER_MAX_COUNT              = 4;
	
    /// <summary>
    /// The card states start at -1, the same value as kEMPTY, before SHOW at 0. A zero-initialized
    /// int field therefore reads as SHOW, not INIT, until it is set.
    /// </summary>
    public const int kCARD_STATE_INIT               = -1;
    public const int kCARD_STATE_SHOW               = 0;
    public const int kCARD_STATE_STAND              = 1;
    public const int kCARD_STATE_TURN_0             = 2;
    public const int kCARD_STATE_TURN_1             = 3;
    public const int kCARD_STATE_HIDE               = 4;
    public const int kCARD_STATE_CONSTRUCT          = 5;
    public const int kCARD_STATE_MONEYMOVE          = 6;
    public const int kCARD_STATE_GEN_HURRICANE      = 7;
    public const int kCARD_STATE_GEN_STORM          = 8;
    public const int kCARD_STATE_INVITE_ISLAND      = 9;
    public const int kCARD_STATE_HALF_PRICE         = 10;
    public const int kCARD_STATE_MOVE_PLAYER        = 11;
    public const int kCARD_STATE_CHECK_POPUP        = 12;
    public const int kCARD_STATE_SELL               = 13;
    public const int kCARD_STATE_WARP               = 14;

    
    public const int kPLAYER_TYPE_USER              = 0;
    public const int kPLAYER_TYPE_AI                = 1;
    /// <summary>
    /// The value -1 equals kEMPTY and kCARD_STATE_INIT.
    /// </summary>
    public const int kPLAYER_TYPE_NONE              = -1;

    /// <summary>
    /// The ticket types are numbered 0 to 2, unlike the gold key indexes for the same tickets (4, 6
    /// and 16) declared above.
    /// </summary>
    public const int KTYPE_TICKET_SPECIAL           = 0;
    public const int KTYPE_TICKET_RADIO             = 1;
    public const int KTYPE_TICKET_SPACETRIP         = 2;

    // Transform
    public static GameObject Obj_Stage_Level;
    /// <summary>
    /// Static references outlive scene loads. After their objects are destroyed, they compare equal
    /// to null through Unity's overloaded == even though the reference itself is still set.
    /// </summary>
    public static Transform World_Map;
    public static Transform World_Map_Light;
    
    public static Transform Tr_MainLobbyTopMenu;
    public static Transform Tr_MainLobbyBottomMenu;
    public static Transform Tr_MainLobbyLeftMenu;
    public static Transform Tr_MainLobbyRightMenu;
    public static Transform Tr_MainLobbyMyInfoMenu;
    public static Transform m_UiCenter;

    /// <summary>
    /// These nine anchor references cover a 3×3 grid of screen positions: center, left, right, and
    /// the top and bottom rows of three each.
    /// </summary>
    public static Transform Anchor_Center;        
    public static Transform Anchor_Left;          
    public static Transform Anchor_Right;         
    public static Transform Anchor_TopCenter;     
    public static Transform Anchor_TopLeft;       
    public static Transform Anchor_TopRight;      
    public static Transform Anchor_BottomRight;   
    public static Transform Anchor_BottomLeft;    
    public static Transform Anchor_BottomCenter;  

    /// <summary>
    /// PreTutorialState starts at 0 and TutorialState at -1 (the kEMPTY value). These and the other
    /// mutable statics reset only when the script domain reloads.
    /// </summary>
    public static int  PreTutorialState;
    public static int TutorialState                 = -1;
    /// <summary>
    /// These hold 0 until assigned. Float division by them then yields Infinity or NaN instead of
    /// throwing.
    /// </summary>
    public static float nScreenW;
    public static float nScreenH;

    /// <summary>
    /// The values are not contiguous: 2, 9 and 15 are unnamed, and KTYPE_GOLDKEY_MOVE_SPACE is 100
    /// although it is declared before MAN (17). Casting an unlisted int such as 2 to this enum
    /// gives an unnamed value without an exception, and Enum.IsDefined is needed to detect it.
    /// </summary>
    public enum EGoldKey_Type
    {
        KTYPE_GOLDKEY_LOTTERY = 1,
        KTYPE_GOLDKEY_MOVE = 3,
        KTYPE_GOLDKEY_FREE = 4,
        KTYPE_GOLDKEY_DISCOUNT = 5,
        KTYPE_GOLDKEY_RADIO = 6,
        KTYPE_GOLDKEY_BACK = 7,
        KTYPE_GOLDKEY_ADVANCE = 8,
        KTYPE_GOLDKEY_STORM = 10,
        KTYPE_GOLDKEY_HURRICANE = 11,
        KTYPE_GOLDKEY_PLUS_TURN = 12,
        KTYPE_GOLDKEY_MINUS_TURN = 13,
        KTYPE_GOLDKEY_ISLAND = 14,
        KTYPE_GOLDKEY_SPACE = 16,
        KTYPE_GOLDKEY_MOVE_SPACE = 100,
        KTYPE_GOLDKEY_MAN = 17,
        KTYPE_GOLDKEY_WOMAN = 18,
    }

    /// <summary>
    /// These directions index the rows of DIR. They go N, E, S, W in clockwise order, so (dir + 1)
    /// % 4 turns clockwise; for example, West (3) wraps to North (0).
    /// </summary>
    public const int KTYPE_DIR_NORTH                = 0;
    public const int KTYPE_DIR_EAST                 = 1;
    public const int KTYPE_DIR_SOUTH                = 2;
    public const int KTYPE_DIR_WEST                 = 3;

    public const int KTYPE_AI_BASE                  = 10;

    /// <summary>
    /// The land codes start at 0, while the owner codes start at 1. Together with the tile codes
    /// from 4 to 9, the owner and tile groups form one range from 1 to 9 with no overlap, all below
    /// KTYPE_AI_BASE (10).
    /// </summary>
    public const int KTYPE_AI_LAND_EMPTY            = 0;
    public const int KTYPE_AI_LAND_MY               = 1;
    public const int KTYPE_AI_LAND_ENEMY            = 2;

    public const int KTYPE_AI_OWNER_EMPTY           = 1;
    public const int KTYPE_AI_OWNER_MY              = 2;
    public const int KTYPE_AI_OWNER_OTHER           = 3;

    public const int KTYPE_AI_START                 = 4;
    public const int KTYPE_AI_ISLAND                = 5;
    public const int KTYPE_AI_GOLDCARD              = 6;
    public const int KTYPE_AI_SOCIALFUND            = 7;
    public const int KTYPE_AI_SOCIALFUND_RECEPTION  = 8;
    public const int KTYPE_AI_SPACETRIP             = 9;

    /// <summary>
    /// The card types cover 0 to 19 with no gaps. The exception is KTYPE_CARD_LANDMARK at 99,
    /// declared out of order between SPACETRIP (7) and LANDBUY (8).
    /// </summary>
    public const int KTYPE_CARD_NORMAL              = 0;
    public const int KTYPE_CARD_GOLDKEY             = 1;
    public const int KTYPE_CARD_PAY                 = 2;
    public const int KTYPE_CARD_SPECIAL             = 3;
    public const int KTYPE_CARD_ISLAND              = 4;
    public const int KTYPE_CARD_SOCIALFUND          = 5;
    public const int KTYPE_CARD_SOCIALFUND_RECEPTION = 6;
    public const int KTYPE_CARD_SPACETRIP           = 7;
    public const int KTYPE_CARD_LANDMARK            = 99;
    public const int KTYPE_CARD_LANDBUY             = 8;
    public const int KTYPE_CARD_HUNTER              = 9;
    public const int KTYPE_CARD_EMPTY               = 10;
    public const int KTYPE_CARD_STARTEVENT          = 11;
    public const int KTYPE_CARD_BATTLE              = 12;
    public const int KTYPE_CARD_SCENARIO            = 13;
    public const int KTYPE_CARD_PAY_EVENT           = 14;
    public const int KTYPE_CARD_CHANCE_BEFORE       = 15;
    public const int KTYPE_CARD_CHANCE_AFTER        = 16;
    public const int KTYPE_CARD_BASE                = 17;
    public const int KTYPE_CARD_LOCAL_BATTLE        = 18;
    public const int KTYPE_CARD_START               = 19;

    public const int KTYPE_ANI_PLAYER_TURN_OFF      = 0;
    public const int KTYPE_ANI_PLAYER_TURN_ON      = 1;

    public const int kGOLDCARD_MAX                  = 27;

    /// <summary>
    /// These are the numeric columns of a gold key row, from 0 to 6. The next group, from 0 to 2,
    /// indexes that key's text row, so the same numbers mean different columns depending on the
    /// table.
    /// </summary>
    public const int KTYPE_GOLDKEY_DATA_INDEX        = 0;
    public const int KTYPE_GOLDKEY_DATA_CARD_TYPE    = 1;
    public const int KTYPE_GOLDKEY_DATA_DATA0        = 2;
    public const int KTYPE_GOLDKEY_DATA_DATA1        = 3;
    public const int KTYPE_GOLDKEY_DATA_DATA2        = 4;
    public const int KTYPE_GOLDKEY_DATA_DATA3        = 5;
    public const int KTYPE_GOLDKEY_DATA_GRADE        = 6;

    public const int KTYPE_GOLDKEY_DATA_CARD_NAME    = 0;
    public const int KTYPE_GOLDKEY_DATA_CARD_INFO    = 1;
    public const int KTYPE_GOLDKEY_DATA_CARD_DETAIL  = 2;
   
    /// <summary>
    /// Both chance card groups start at 1 and share values 1 to 4. A value alone therefore doesn't
    /// tell which group it belongs to.
    /// </summary>
    public const int KTYPE_CHANCECARD_TYPE1_1       = 1;
    public const int KTYPE_CHANCECARD_TYPE1_2       = 2;
    public const int KTYPE_CHANCECARD_TYPE1_3       = 3;
    public const int KTYPE_CHANCECARD_TYPE1_4       = 4;
    
    public const int KTYPE_CHANCECARD_TYPE2_1       = 1;
    public const int KTYPE_CHANCECARD_TYPE2_2       = 2;
    public const int KTYPE_CHANCECARD_TYPE2_3       = 3;
    public const int KTYPE_CHANCECARD_TYPE2_4       = 4;
    public const int KTYPE_CHANCECARD_TYPE2_5       = 5;

    public const int KTYPE_MONEY_MOVE_IN            = 0;
    public const int KTYPE_MONEY_MOVE_OUT           = 1;
    public const int KTYPE_MONEY_MONEY_DELETE       = 2;
    public const int KTYPE_MONEY_MOVE_COMPLETE      = 3;

    /// <summary>
    /// The motion codes run from 0 to 9 with no gaps.
    /// </summary>
    public const int KTYPE_MOTION_IDEL              = 0;
    public const int KTYPE_MOTION_HAPPY             = 1;
    public const int KTYPE_MOTION_SAD               = 2;
    public const int KTYPE_MOTION_JUMP0             = 3;
    public const int KTYPE_MOTION_JUMP1             = 4;
    public const int KTYPE_MOTION_JUMP2             = 5;
    public const int KTYPE_MOTION_ANGRY             = 6;
    public const int KTYPE_MOTION_BANKRUPTCY        = 7;
    public const int KTYPE_MOTION_WARP_ON           = 8;
    public const int KTYPE_MOTION_WARP_OFF          = 9;

    /// <summary>
    /// The MUSTHAVE codes are the plain codes plus 6: LAND 3 becomes 9, VILLA 4 becomes 10, and so
    /// on up to HISTORISITE 8, which becomes 14. DEFENSE (33) and MUSTHAVE_DEFENSE (34) differ by
    /// only 1, so that offset does not hold for them.
    /// </summary>
    public const int KTYPE_CLEAR_TERMS_EMPTY                  = 0;  
    public const int KTYPE_CLEAR_TERMS_START                  = 1; 
    public const int KTYPE_CLEAR_TERMS_MONEY                  = 2;   
    public const int KTYPE_CLEAR_TERMS_LAND                   = 3;   
    public const int KTYPE_CLEAR_TERMS_VILLA                  = 4;   
    public const int KTYPE_CLEAR_TERMS_BUILDING               = 5;   
    public const int KTYPE_CLEAR_TERMS_HOTEL                  = 6;   
    public const int KTYPE_CLEAR_TERMS_LANDMARK               = 7;   
    public const int KTYPE_CLEAR_TERMS_HISTORISITE            = 8;   
    public const int KTYPE_CLEAR_TERMS_MUSTHAVE_LAND          = 9;     
    public const int KTYPE_CLEAR_TERMS_MUSTHAVE_VILLA         = 10;     
    public const int KTYPE_CLEAR_TERMS_MUSTHAVE_BUILDING      = 11;     
    public const int KTYPE_CLEAR_TERMS_MUSTHAVE_HOTEL         = 12;     
    public const int KTYPE_CLEAR_TERMS_MUSTHAVE_LANDMARK      = 13;     
    public const int KTYPE_CLEAR_TERMS_MUSTHAVE_HISTORISITE   = 14;     
    public const int KTYPE_CLEAR_TERMS_TARGET_LAND            = 15;      
    public const int KTYPE_CLEAR_TERMS_DOUBLE                 = 16;   
    public const int KTYPE_CLEAR_TERMS_BANKRUPTCY             = 17;     
    public const int KTYPE_CLEAR_TERMS_HUNTER                 = 18; 
    public const int KTYPE_CLEAR_TERMS_SOCIALFUND             = 19;     
    public const int KTYPE_CLEAR_TERMS_RECEPTIONFUND          = 20;     
    public const int KTYPE_CLEAR_TERMS_PAY                    = 21;  
    public const int KTYPE_CLEAR_TERMS_GOLDKEY_OPEN           = 22;       
    public const int KTYPE_CLEAR_TERMS_SPACE                  = 23;  
    public const int KTYPE_CLEAR_TERMS_ISLAND_STAND           = 24;       
    public const int KTYPE_CLEAR_TERMS_GOLDKEY_SEX            = 25;      
    public const int KTYPE_CLEAR_TERMS_BATTLE_WIN             = 26;      
    public const int KTYPE_CLEAR_TERMS_BATTLE                 = 27;      
    public const int KTYPE_CLEAR_TERMS_PASSING                = 28;      
    public const int KTYPE_CLEAR_TERMS_BATTLE_LOSE            = 29;      
    public const int KTYPE_CLEAR_TERMS_MY_BANKRUPTCY          = 30; 
    public const int KTYPE_CLEAR_TERMS_TURNOUT_LANDING_COUNT  = 31;      
    public const int KTYPE_CLEAR_TERMS_LANDING_COUNT          = 32;      
    public const int KTYPE_CLEAR_TERMS_DEFENSE                = 33;      
    public const int KTYPE_CLEAR_TERMS_MUSTHAVE_DEFENSE       = 34;     

    public const int KTYPE_BONUS_MISSION_TYPE1      = 1;
    public const int KTYPE_BONUS_MISSION_TYPE2      = 2;
    public const int KTYPE_BONUS_MISSION_TYPE3      = 3;
    public const int KTYPE_BONUS_MISSION_TYPE4      = 4;
    public const int KTYPE_BONUS_MISSION_TYPE5      = 5;
    public const int KTYPE_BONUS_MISSION_TYPE6      = 6;
    public const int KTYPE_BONUS_MISSION_TYPE7      = 7;
    public const int KTYPE_BONUS_MISSION_TYPE8      = 8;
    public const int KTYPE_BONUS_MISSION_TYPE9      = 9;
    public const int KTYPE_BONUS_MISSION_TYPE10     = 10;
    public const int KTYPE_BONUS_MISSION_TYPE11     = 11;
    public const int KTYPE_BONUS_MISSION_TYPE12     = 12;
    public const int KTYPE_BONUS_MISSION_TYPE13     = 13;
    public const int KTYPE_BONUS_MISSION_TYPE14     = 14;
    public const int KTYPE_BONUS_MISSION_TYPE15     = 15;

    public const int KTYPE_NORMAL_GAUGE_NORMAL_DICE_NUMBER  = 0;
    public const int KTYPE_NORMAL_GAUGE_EVEN_DICE_NUMBER    = 1;
    public const int KTYPE_NORMAL_GAUGE_ODD_DICE_NUMBER     = 2;

    /// <summary>
    /// The same abilities sit at different positions in three groups. DOUBLE through LUCKY are
    /// columns 1 to 9 in dice data, columns 3 to 11 in character data (plus 2) and slots 0 to 8 in
    /// the ability group (minus 1). For example, LAND_SALE is 4, 6 and 3 respectively.
    /// </summary>
    public const int KTYPE_DICEDATA_LV                  = 0;
    public const int KTYPE_DICEDATA_DOUBLE              = 1;
    public const int KTYPE_DICEDATA_ISLAND_SALE         = 2;
    public const int KTYPE_DICEDATA_PAY                 = 3;
    public const int KTYPE_DICEDATA_LAND_SALE           = 4;
    public const int KTYPE_DICEDATA_BUILD_SALE          = 5;
    public const int KTYPE_DICEDATA_TAKE_LAND_SALE      = 6;
    public const int KTYPE_DICEDATA_BONUS_SCORE         = 7;
    public const int KTYPE_DICEDATA_BONUS_MARBLE        = 8;
    public const int KTYPE_DICEDATA_LUCKY               = 9;
    public const int KTYPE_DICEDATA_N_MARBLE            = 10;

    public const int KTYPE_CHARACTER_IDX                    = 0;
    public const int KTYPE_CHARACTER_GRADE                  = 1;
    public const int KTYPE_CHARACTER_LV                     = 2;
    public const int KTYPE_CHARACTER_DOUBLE                 = 3;
    public const int KTYPE_CHARACTER_ISLAND_SALE            = 4;
    public const int KTYPE_CHARACTER_PAY                    = 5;
    public const int KTYPE_CHARACTER_LAND_SALE              = 6;
    public const int KTYPE_CHARACTER_BUILD_SALE             = 7;
    public const int KTYPE_CHARACTER_TAKE_LAND_SALE         = 8;
    public const int KTYPE_CHARACTER_BONUS_SCORE            = 9;
    public const int KTYPE_CHARACTER_BONUS_MARBLE           = 10;
    public const int KTYPE_CHARACTER_LUCKY                  = 11;
    public const int KTYPE_CHARACTER_N_EXP                  = 12;
    public const int KTYPE_CHARACTER_T_EXP                  = 13;
    public const int KTYPE_CHARACTER_G_EXP                  = 14;
    public const int KTYPE_CHARACTER_MARBLE                 = 15;

    public const int KTYPE_CHAR_ABILITY_DOUBLE              = 0;
    public const int KTYPE_CHAR_ABILITY_ISLAND_SALE         = 1;
    public const int KTYPE_CHAR_ABILITY_PAY                 = 2;
    public const int KTYPE_CHAR_ABILITY_LAND_SALE           = 3;
    public const int KTYPE_CHAR_ABILITY_BUILD_SALE          = 4;
    public const int KTYPE_CHAR_ABILITY_TAKE_LAND_SALE      = 5;
    public const int KTYPE_CHAR_ABILITY_BONUS_SCORE         = 6;
    public const int KTYPE_CHAR_ABILITY_BONUS_MARBLE        = 7;
    public const int KTYPE_CHAR_ABILITY_LUCKY               = 8;

    /// <summary>
    /// KIND and NAME_KR both have the value 0.
    /// </summary>
    public const int KTYPE_CHARACTER_NAME_KIND              = 0;
    public const int KTYPE_CHARACTER_NAME_NAME_KR           = 0;
    public const int KTYPE_CHARACTER_NAME_NAME_EN           = 1;

    /// <summary>
    /// Gem is 1 and marble is 0 here, while the shop states use MARBLE 1 and GEM 3. The two groups
    /// can't be passed for one another.
    /// </summary>
    public const int KTYPE_PRICE_GEM                        = 1;
    public const int KTYPE_PRICE_MARBLE                     = 0;


    /// <summary>
    /// The popup types use 1 to 7, 9, 10 and 99, and 8 has no name. GO_MART (10) is declared before
    /// NETERROR (9).
    /// </summary>
    public const int kTYPE_POPUP_ONE_BUTTON                 = 1;
    public const int kTYPE_POPUP_TWO_BUTTON                 = 2;
    public const int kTYPE_POPUP_NO_BUTTON                  = 3;
    public const int kTYPE_POPUP_ERROR                      = 4;
    public const int kTYPE_POPUP_INVITE                     = 5;
    public const int kTYPE_POPUP_GO_SHOP                    = 6;
    public const int kTYPE_POPUP_BUY_TICKET                 = 7;
    public const int kTYPE_POPUP_GO_MART                    = 10;
    public const int kTYPE_POPUP_NETERROR                   = 9;
    public const int kTYPE_POPUP_NO_BUTTON_NOCANCEL         = 99;

    /// <summary>
    /// The island popup codes are declared in descending order, from 8 down to 4, and then 2; the
    /// value 3 has no name.
    /// </summary>
    public const int KTYPE_PLAYER_POPUP_ISLAND_COUNTOUT      = 8;
    public const int KTYPE_PLAYER_POPUP_ISLAND_PAY           = 7;
    public const int KTYPE_PLAYER_POPUP_ISLAND_TICKET        = 6;
    public const int KTYPE_PLAYER_POPUP_ISLAND_DOUBLE_OK     = 5;
    public const int KTYPE_PLAYER_POPUP_ISLAND_ING           = 4;
    public const int KTYPE_PLAYER_POPUP_TICKET_USE           = 2;

    public const int KTYPE_ITEM_START_MONEY             = 0;
    public const int KTYPE_ITEM_DOUBLE_DICE             = 1;
    public const int KTYPE_ITEM_GOLD_DICE               = 2;
    public const int KTYPE_ITEM_BLACK_DICE              = 3;

    /// <summary>
    /// The dice abilities start at 1, so a zero-initialized field matches none of them.
    /// </summary>
    public const int KTYPE_DICE_ABILITY_NORMAL          = 1;
    public const int KTYPE_DICE_ABILITY_WOOD            = 2;
    public const int KTYPE_DICE_ABILITY_IRON            = 3;
    public const int KTYPE_DICE_ABILITY_MARBLE          = 4;
    public const int KTYPE_DICE_ABILITY_GOLD            = 5;
    public const int KTYPE_DICE_ABILITY_DARK            = 6;
    public const int KTYPE_DICE_ABILITY_COMET           = 7;
    public const int KTYPE_DICE_ABILITY_LED             = 8;

    public const int KTYPE_USER_DICE_IDX                = 0;
    public const int KTYPE_USER_DICE_LV                 = 1;
    public const int KTYPE_USER_DICE_DOUBLE             = 2;
    public const int KTYPE_USER_DICE_PAY_DOUBLE         = 3;
    public const int KTYPE_USER_DICE_HURRICANE          = 4;
    public const int KTYPE_USER_DICE_STORM              = 5;
    public const int KTYPE_USER_DICE_DOUBLE_BONUS       = 6;
    public const int KTYPE_USER_DICE_FREE_TOLL          = 7;
    public const int KTYPE_USER_DICE_LAND_BONUS         = 8;
    public const int KTYPE_USER_DICE_INCREASE_TOLL      = 9;

    /// <summary>
    /// The row-type group (0 to 7) and the column group that follows it (0 to 8) reuse the same
    /// numbers. For example, TYPE_TUTORIAL_INDEX and TYPE_TUTORIAL_PATH are both 4.
    /// </summary>
    public const int TYPE_TUTORIAL_TUTORIAL             = 0;
    public const int TYPE_TUTORIAL_DEALY                = 1;
    public const int TYPE_TUTORIAL_USER                 = 2;
    public const int TYPE_TUTORIAL_AI                   = 3;
    public const int TYPE_TUTORIAL_INDEX                = 4;

    public const int TYPE_TUTORIAL_CHA                  = 5;
    public const int TYPE_TUTORIAL_FACE                 = 6;
    public const int TYPE_TUTORIAL_LO                   = 7;

    public const int TYPE_TUTORIAL_STATUS               = 0;
    public const int TYPE_TUTORIAL_STEP                 = 1;
    public const int TYPE_TUTORIAL_STRING               = 2;
    public const int TYPE_TUTORIAL_NEXT                 = 3;
    public const int TYPE_TUTORIAL_PATH                 = 4;
    public const int TYPE_TUTORIAL_PREFAB               = 5;
    public const int TYPE_TUTORIAL_IN_ANIMATION         = 6;
    public const int TYPE_TUTORIAL_OUT_ANIMATION        = 7;
    public const int TYPE_TUTORIAL_ACTIVE_BUTTON        = 8;

    public const int KTUTORIAL_CHAR_IN          = 0;
    public const int KTUTORIAL_CHAR_TALK        = 1;
    public const int KTUTORIAL_CHAR_OUT         = 2;
    public const int KTUTORIAL_SCENE_STAGE      = 3;
    public const int KTUTORIAL_USER_SELECT      = 4;
    public const int KTUTORIAL_TOOLTIP          = 5;
    public const int KTUTORIAL_FIX_DICE         = 6;
    public const int KTUTORIAL_AI_ACTION        = 7;
    public const int KTUTORIAL_CURSOR_IN        = 8;
    public const int KTUTORIAL_CURSOR_OUT       = 9;
    public const int KTUTORIAL_FIX_GOLDKEY      = 10;
    public const int KTUTORIAL_PASS             = 11;
    public const int KTUTORIAL_DELAY            = 12;
    public const int KTUTORIAL_END              = 13;

    /// <summary>
    /// These are shifted by one from the KTUTORIAL character codes. IN is 1, TALK is 2 and OUT is 3
    /// here, against 0, 1 and 2 there, because 0 is taken by INIT.
    /// </summary>
    public const int SCENARIO_CHAR_INIT         = 0;
    public const int SCENARIO_CHAR_IN           = 1;
    public const int SCENARIO_CHAR_TALK         = 2;
    public const int SCENARIO_CHAR_OUT          = 3;

    /// <summary>
    /// INIT is -1, so a zero-initialized field reads as START.
    /// </summary>
    public const int SCENARIO_STAGE_INIT        = -1;
    public const int SCENARIO_STAGE_START       = 0;
    public const int SCENARIO_STAGE_CLEAR       = 1;
    public const int SCENARIO_STAGE_FAIL        = 2;
    public const int SCENARIO_STAGE_END         = 3;
    public const int SCENARIO_STAGE_REWARD      = 4;
    public const int SCENARIO_STAGE_INGAME      = 5;

    /// <summary>
    /// The values 0 to 4 for LAND through LANDMARK equal KTYPE_CONSTRUCT_LAND through
    /// KTYPE_CONSTRUCT_LANDMARK.
    /// </summary>
    public const int KTUTORIAL_AI_LAND_BUY          = 0;
    public const int KTUTORIAL_AI_VILLA_BUY         = 1;
    public const int KTUTORIAL_AI_BUILDING_BUY      = 2;
    public const int KTUTORIAL_AI_HOTEL_BUY         = 3;
    public const int KTUTORIAL_AI_LANDMARK_BUY      = 4;
    public const int KTUTORIAL_AI_TAKEOUT_BUY       = 5;
    public const int KTUTORIAL_AI_NO_BUY            = 6;

    /// <summary>
    /// Each row is an {x, y} step indexed by the KTYPE_DIR codes. North is {0, -1}, so north
    /// decreases y. For example, a step East from (2, 3) gives (3, 3). The array is not readonly,
    /// so its entries can be overwritten.
    /// </summary>
    public static int[,] DIR    = new int[,] { { 0, -1 }, { 1, 0 }, { 0, 1 }, { -1, 0 } };

    /// <summary>
    /// The table has nine entries, as many as the KTYPE_CHAR_ABILITY codes 0 to 8. Any index
    /// outside 0 to 8 throws IndexOutOfRangeException.
    /// </summary>
    public static int[] bonusScore = { 150, 250, 100, 150, 200, 250, 500, 300, 700 };

    /// <summary>
    /// Only NONEEVENT (-1) has an explicit value; the rest count up from NONE = 0, so TakeOver is 1
    /// and HealthCharge is 14. Inserting a member in the middle shifts every later value, which
    /// changes the meaning of any stored or transmitted integer.
    /// </summary>
    public enum enumStageEventType
    {
        NONEEVENT = -1, NONE, TakeOver, OneLandMark, Monopoly, MyLandToll, SocialFundReceptionMoney, TurnOverToll, YourLandToll, TurnOverRental, GoldSpoon, TaxBoom, RichGold, OnePlusOne, TourSeason, HealthCharge
    };
    /// <summary>
    /// The values start at 1, so default(AdventureType) is 0 and matches no named member.
    /// </summary>
    public enum AdventureType
    {
        SPACE = 1, HISTORIC = 2, TIME = 3
    }

    /// <summary>
    /// The scenario row columns (0 to 4) and the scenario string columns that follow (0 to 6) are
    /// separate index spaces that reuse the same numbers.
    /// </summary>
    public const int TYPE_SCENARIO_INDEX        = 0;
    public const int TYPE_SCENARIO_START        = 1;
    public const int TYPE_SCENARIO_STAGE        = 2;
    public const int TYPE_SCENARIO_FACE         = 3;
    public const int TYPE_SCENARIO_LAND_INDEX   = 4;

    public const int TYPE_SCENARIO_STATUS       = 0;
    public const int TYPE_SCENARIO_STRING       = 1;
    public const int TYPE_SCENARIO_PATH         = 2;
    public const int TYPE_SCENARIO_PREFAB       = 3;
    public const int TYPE_SCENARIO_IN_ANIMATION = 4;
    public const int TYPE_SCENARIO_OUT_ANIMATION= 5;
    public const int TYPE_SCENARIO_NAME         = 6;

    public const int KTYPE_NO_STOP = 0;
    public const int KTYPE_WIN = 1;
    public const int KTYPE_LOSE = 2;

    /// <summary>
    /// A mission's clear state as the stage end sends it: 1 cleared, 0 not.
    /// </summary>
    public const int KTYPE_MISSION_CLEAR            = 1;
    public const int KTYPE_MISSION_NO_CLEAR         = 0;

    /// <summary>
    /// This is a mutable shared int that starts at 1000000. In C#'s default unchecked context,
    /// adding past int.MaxValue wraps to a negative number without an exception.
    /// </summary>
    public static int nMainSeq = 1000000;

    public const int KTYPE_BANK = 4;
}
