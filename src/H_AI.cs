/*
 * Sorts AI codes into ranges: KIND_ at 10 to 13, OWNER_ at 110 to 112, evaluation codes at 1001 to
 * 1024, letter ranks at 1 to 7 and block types at 0 to 27. The ranks and block types overlap in
 * value.
 */
using UnityEngine;

public class H_AI {

	public const int KIND_MOVE  = 10;
	public const int KIND_TAKEOVER  = 11;
	public const int KIND_BUY  = 12;

	public const int KIND_ALL  = 13;

	/// <summary>
	/// These owner codes are not the 1 to 3 that AILANDTYPE uses.
	/// </summary>
	public const int OWNER_EMPTY  = 110;
	public const int OWNER_OTHER  = 111;
	public const int OWNER_MY  = 112;

	public const int DEFAULT  = 1001;
	public const int OWNER_EMPTY_MIN  = 1002;
	public const int OWNER_EMPTY_MAX  = 1003;
	public const int ON_EVENT  = 1004;
	public const int ON_EVENT_GOOD  = 1005;
	public const int ON_EVENT_BAD  = 1006;
	/// <summary>
	/// The evaluation codes skip 1007 to 1012 and 1019, and NONE here is 1018 rather than 0.
	/// </summary>
	public const int PRICE_TOLL  = 1013;
	public const int PRICE_TOLL_TAKE  = 1014;
	public const int PRICE_BUY  = 1015;
	public const int BUILD_LEVEL  = 1016;
	public const int PRICE_TAKE  = 1017;
	public const int NONE  = 1018;
	public const int BLOCK_TOUR_CNT_OTHER  = 1020;
	public const int BLOCK_TOUR_CNT_MY  = 1021;
	public const int BLOCK_CITY_COLOR_CNT_OTHER  = 1022;
	public const int BLOCK_CITY_COLOR_CNT_MY  = 1023;
	public const int BLOCK_TYPE_TARGET_CITY  = 1024;

	/// <summary>
	/// S is 1 and F is 7, so S holds the smallest value.
	/// </summary>
	public const int S  = 1;
	public const int A  = 2;
	public const int B  = 3;
	public const int C  = 4;
	public const int D  = 5;
	public const int E  = 6;
	public const int F  = 7;
	
	/// <summary>
	/// These block types match H_BLOCK for 0 to 17, 19, 26 and 27. Here 18 is TYPE_DICE_CHAOS,
	/// while H_BLOCK names 18 differently; 20 and 22 to 25 appear only here, and 21 is unused.
	/// </summary>
	public const int TYPE_EMPTY  = 0;
	public const int TYPE_CITY  = 1;
	public const int TYPE_TRANSPORT  = 2;
	public const int TYPE_TOUR  = 3;
	public const int TYPE_GOLDKEY  = 4;
	public const int TYPE_STARTPOINT  = 5;
	public const int TYPE_HISTORICSITE  = 6;
	public const int TYPE_ISLAND  = 7;
	public const int TYPE_SPACETRIP  = 8;
	public const int TYPE_MULTITRANSPORT  = 9;
	public const int TYPE_SPECIAL_ARMS  = 10;
	public const int TYPE_LOCK_CITY  = 11;
	public const int TYPE_LAST_MISSION_POINT  = 12;
	public const int TYPE_TRAP_LOSSARMS  = 13;
	public const int TYPE_HURDLE_ODD  = 14;
	public const int TYPE_HURDLE_EVEN  = 15;
	public const int TYPE_HURDLE_OVER  = 16;
	public const int TYPE_HURDLE_LESS  = 17;

	public const int TYPE_DICE_CHAOS  = 18;

	public const int TYPE_TRAP_MAGNET  = 19;
	public const int TYPE_TSUNAMI  = 20;
	public const int TYPE_SWIRL  = 22;
	public const int TYPE_STORM  = 23;
	public const int TYPE_NEWWORLD  = 24;
	public const int TYPE_GOLDCITY  = 25;
	public const int TYPE_LOCKBLOCKS  = 26;
	public const int TYPE_TARGET_CITY  = 27;
};
