/*
 * Defines parameter codes of three kinds: small enumerations that reuse 0, 1 and 2 across groups,
 * bit flags for land types, and byte masks that split a value into player, land and game fields.
 * Because values repeat between groups, a number has a meaning only once its group is known.
 */
using UnityEngine;

public class H_ACTIONDEF {
	// dice 사용시		착수값 -1
	// no dice 사용시	착수값	0
	public const int DICE_STEP_NORMAL  = -1;
	public const int DICE_STEP_PRISON  = 0;

    //common
    public const int MOVE_PLAYER_WITH_STEPS  = 0;
	public const int MOVE_PLAYER_WITHOUT_STEPS  = 1;
	public const int MOVE_PLAYER_VEHICLE  = 2;

	public const int COMMON_NONE  = 0;
	
	public const int GETMONEY_TYPE_NORMAL  = 0;
	public const int GETMONEY_TYPE_COUNT_OF_CITY  = 1;
	public const int GETMONEY_TYPE_PORTION_OF_OWNED_MONEY  = 2;

	public const int TOLLFEE_RATE_SET  = 0;
	public const int TOLLFEE_RATE_INCREASE  = 1;
	public const int TOLLFEE_RATE_DECREASE  = 2;

	public const int CONSTRUCT_LEVEL_SET  = 0;
	public const int CONSTRUCT_LEVEL_INCREASE  = 1;
	public const int CONSTRUCT_LEVEL_DECREASE  = 2;
	//	move

	public const int MOVE_PLAYER_PRISON  = 1;
	public const int MOVE_PLAYER_HISTORIC  = 2;
	public const int MOVE_PLAYER_BRING_ME  = 3;
	// condition
	public const int MASK_PLAYER  = 255;
	public const int PLAYER_ACTIVE  = 257;
	public const int PLAYER_WITH_INDEX  = 258;
	public const int PLAYER_OPP_ANYBODY  = 259;
	public const int PLAYER_OPP_ALL  = 260;
	public const int PLAYER_ALL  = 261;

	/// <summary>
	/// MASK_LAND is 0xFF00, and each LAND_ code is 65280 plus 1 to 17. For example, for
	/// LAND_BY_CITYINDEX, 65282 &amp; 65280 = 65280 and 65282 &amp; 255 = 2.
	/// </summary>
	public const int MASK_LAND  = 65280;
	public const int LAND_ACTIVEPLAYER_ON  = 65281;
	public const int LAND_BY_CITYINDEX  = 65282;
	public const int LAND_BY_PROPERTY  = 65283;
	public const int LAND_BY_CITYPROPERTY  = 65284;
	public const int LAND_BY_RANDOMCITY  = 65285;
	public const int LAND_BY_RANDOMANDEMPTYCITY  = 65286;
	public const int LAND_BY_RANDOMANDNOTEMPTYCITY  = 65287;
	public const int LAND_RANDOM  = 65288;
	public const int LAND_BY_PLAYER  = 65289;
	public const int LAND_BY_LANDMARK  = 65290;
	public const int LAND_ALL_OWNED_BY_ALL_OPPONENTS  = 65291;
	public const int LAND_ALL_OWNED_BY_ALL_OPPONENTS_WITH_PROB_50  = 65292;
	public const int LAND_RANDOM_OWNED_BY_ALL_OPPONENTS  = 65293;
	public const int LAND_ALL_OWNED_BY_ACTIVE_PLAYER  = 65294;
	public const int LAND_ALL_OWNED_BY_ACTIVE_PLAYER_WITH_PROB_50  = 65295;
	public const int LAND_RANDOM_OWNED_BY_ACTIVE_PLAYER  = 65296;
	public const int LAND_RANDOM_EXCEPT  = 65297;

	/// <summary>
	/// MASK_GAME is 0xFF0000, the third byte; no constant in this class sets it.
	/// </summary>
	public const int MASK_GAME  = 16711680;

	// 발동 시간
	public const int TIME_TURNSTART  = 0;
	public const int TIME_AFTER_ACTIVEPLAYER_IS_DONE  = 1;
	public const int TIME_IMMEDIATELY  = 2;
	public const int TIME_BYORDER  = 3;

	// 효과 발동 시기. 주사위를 던져서 결과가 정해질떄마다 발동, 타일을 구매할때만 발동(사용안해도 될듯)
	public const int EFX_ACT_TIME_ALWAYS  = 0;
	public const int EFX_ACT_TIME_RATE_REFRESHED  = 1;

	public const int VEHICLE_COLUMBIA  = 1;
	public const int VEHICLE_ELIZABETH  = 2;
	public const int VEHICLE_CONCORD  = 3;
	public const int VEHICLE_BUS  = 4;
	/// <summary>
	/// TYPE_NORMAL through TYPE_BLESS are powers of two from 1 to 256, so they can be OR-ed
	/// together: TYPE_NORMAL | TYPE_ISLAND = 65. TYPE_NONCITY is 0 and sets no bit.
	/// </summary>
	public const int TYPE_NONCITY  = 0;
	public const int TYPE_NORMAL  = 1;
	public const int TYPE_MOVE  = 2;
	public const int TYPE_TOUR  = 4;
	public const int TYPE_GET_GOLD_KEY  = 8;
	public const int TYPE_START_POINT  = 16;
	public const int TYPE_HISTORIC  = 32;
	public const int TYPE_ISLAND  = 64;
	public const int TYPE_SPACETRIP  = 128;
	public const int TYPE_BLESS  = 256;
	public const int TYPE_CAPA_VILLA  = 0;
	public const int TYPE_CAPA_BUILDING  = 1;
	public const int TYPE_CAPA_HOTELL  = 2;
	/// <summary>
	/// The SELECT_TYPE_PLAYER_ codes, 1 to 4, fit in the low byte, so value &amp; 65280 is 0 for
	/// each of them.
	/// </summary>
	public const int MASK_SELECT_TYPE_PLAYER  = 255;
	public const int SELECT_TYPE_PLAYER_OPP  = 1;
	public const int SELECT_TYPE_PLAYER_ALL  = 2;
	public const int SELECT_TYPE_PLAYER_MY_TEAM  = 3;
	public const int SELECT_TYPE_PLAYER_OPP_TEAM  = 4;
	public const int MASK_SELECT_TYPE_LAND  = 65280;
	/// <summary>
	/// Each SELECT_TYPE_LAND_ code is 256 plus 0 to 12, so value &amp; 65280 gives 256 for all of
	/// them (260 &amp; 65280 = 256). This separates them from the player selections.
	/// </summary>
	public const int SELECT_TYPE_LAND_ALL  = 256;
	public const int SELECT_TYPE_LAND_CITY  = 257;
	public const int SELECT_TYPE_LAND_CITY_MINE  = 258;
	public const int SELECT_TYPE_LAND_CITY_OPP  = 259;
	public const int SELECT_TYPE_LAND_CITY_MINE_AND_EMPTY  = 260;
	public const int SELECT_TYPE_LAND_CITY_OPP_AND_EMPTY  = 261;
	public const int SELECT_TYPE_LAND_CITY_EMPTY  = 262;
	public const int SELECT_TYPE_LAND_HISTORIC_MAYA  = 263;
	public const int SELECT_TYPE_LAND_HISTORIC_ATLANTIS  = 264;
	public const int SELECT_TYPE_LAND_HISTORIC_BABYLON  = 265;
	public const int SELECT_TYPE_LAND_HISTORIC_TROY  = 266;
	public const int SELECT_TYPE_LAND_CITY_MINE_AND_BUILD  = 267;
	public const int SELECT_TYPE_LAND_CITY_OPT_AND_BUILD  = 268;
};
