/// <summary>
/// Event identifiers grouped by numeric range: 1001 to 1010 for START_ events plus SPACETRIP_UFO at
/// 1011, 2001 to 2007 for HISTORIC_, 3001 to 3003 for ISLAND_, 4001 and 4002 for STORY_, 5001 and
/// 5002 for toll changes, and 173 to 182 for movement, trap and other board events.
/// </summary>
public class H_EVENTDEF {
	public const int	ISLAND_MANSOUR					= 3001;
	public const int	ISLAND_PIRATE					= 3002;
	public const int	ISLAND_TREASUREBOX				= 3003;
	public const int	HISTORIC_MAYA					= 2001;
	public const int	HISTORIC_ATLANTIS				= 2002;
	public const int	HISTORIC_PYRAMID				= 2003;
	public const int	HISTORIC_BABYLON				= 2004;
	public const int	HISTORIC_TROY					= 2005;
	public const int	HISTORIC_BERMUDA				= 2006;
	public const int	HISTORIC_PRAGUE					= 2007;
	public const int	START_BLACKMONDAY				= 1001;
	public const int	START_INDUSTRIAL_REVOLUTION		= 1002;
	public const int	START_WWII						= 1003;
	public const int	START_RENAISSANCE				= 1004;
	public const int	START_PIRATE					= 1005;
	public const int	START_TRADE_ROUTE				= 1008;
	/// <summary>
	/// START_TRADE_ROUTE, START_HUMAN_RIGHT_MOVEMENT and START_DISCOVER_NEWWORLD are declared as
	/// 1008, 1007 and 1006, out of numeric order.
	/// </summary>
	public const int	START_HUMAN_RIGHT_MOVEMENT		= 1007;
	public const int	START_DISCOVER_NEWWORLD			= 1006;			// 히어로 별자리 정의에 잡혀 있음
	public const int	START_OIL_CRISIS				= 1009;
	public const int	START_ECONOMIC_COOPERATION		= 1010;
	public const int	MOVE_COLUMBIA					= 173;
	public const int	MOVE_QUEENELIZABETH				= 174;
	public const int	MOVE_CONCORDE					= 175;
	public const int	SPACETRIP_UFO					= 1011;
	public const int    JOSEPHINE                       = 177;
    public const int    VERSAILLES                      = 178;
    public const int TRAP_MAGNET                      = 179; 
    public const int TRAP_LOSSARMS                    = 180;    
    public const int SPECIAL_ARMS                     = 181;
    public const int MOUNTAIN_ALPS                    = 182;

	public const int    STORY_ENCOUNTER                 = 4001; //나폴레옹 마주침
	public const int    STORY_MOVEDISTANCEDROP          = 4002; //나폴레옹 거리감소

	public const int	HOT_AIR_BALLOON					= 176;		// 히어로 별자리 정의에 잡혀 있음
	/// <summary>
	/// MOVE_BUS has the same value 177 as JOSEPHINE, so a comparison with 177 matches both names.
	/// </summary>
	public const int	MOVE_BUS						= 177;		// 히어로 별자리 정의에 잡혀 있음


	public const int 	TOLL_UP							= 5001;
	public const int 	TOLL_DOWN						= 5002;
};
