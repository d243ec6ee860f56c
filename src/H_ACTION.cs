/*
 * Names 83 action codes as integer constants that run without gaps from 0 to 82, with each value
 * used once. Several codes are variants of a base action, with a fixed parameter built into the
 * name. These variants sit at higher numbers rather than next to their base.
 */
using UnityEngine;

public class H_ACTION {
    
	/// <summary>
	/// GET_DICE_VALUE is 0, so it is the only action that a zero-initialised int field matches.
	/// </summary>
	public const int GET_DICE_VALUE  = 0;
	public const int GET_DICE_VALUE_WITH_NO_UI  = 1;
	public const int ROLL_DICE_NORMAL  = 2;
	public const int MOVE_ACTIVE_PLAYER_WITH_N_STEPS  = 3;
	public const int STOP_ACTIVE_PLAYER  = 4;
	public const int SELECT_CHANCE_CARD  = 5;
	public const int PASS_TURN  = 6;
	public const int GET_SALARY  = 7;
	public const int ADDITIONAL_PHASE_BY_DOUBLE  = 8;
	public const int PRISON_ACTION  = 9;
	public const int SPACE_STATION_ACTION  = 10;
	public const int OPEN_GOLDKEY_CARD  = 11;
	/// <summary>
	/// MOVE_ACTIVE_PLAYER_TO_LAND (12) has variants at 16, 17, 53, 54 and 80.
	/// </summary>
	public const int MOVE_ACTIVE_PLAYER_TO_LAND  = 12;
	/// <summary>
	/// SELECT_LAND_TO_GO (13) has the variants ODD, EVEN, LITTLE, MYLAND and EMPTYLAND at 48 to 52.
	/// </summary>
	public const int SELECT_LAND_TO_GO  = 13;
	/// <summary>
	/// GET_MONEY_FROM_BANK (14) has variants at 58 and 60.
	/// </summary>
	public const int GET_MONEY_FROM_BANK  = 14;
	/// <summary>
	/// CONSUME_MONEY_TO_BANK (15) has percent variants at 59 and 73.
	/// </summary>
	public const int CONSUME_MONEY_TO_BANK  = 15;
	public const int MOVE_ACTIVE_PLAYER_TO_LAND_BY_CITY_INDEX  = 16;
	public const int MOVE_ACTIVE_PLAYER_TO_LAND_BY_PROPERTY  = 17;
	public const int MOVE_ACTIVE_PLAYER_ROUND  = 18;
	/// <summary>
	/// GET_MONEY_FROM_OTHER_PLAYERS (19), GET_MONEY_FROM_OTHER_PLAYER (38) and
	/// GET_MONEY_FROM_ALL_PLAYERS (75) are three distinct codes, and the first two differ by a
	/// single letter.
	/// </summary>
	public const int GET_MONEY_FROM_OTHER_PLAYERS  = 19;
	public const int CONSUME_MONEY_FOR_BUILDINGS  = 20;
	public const int SELL_LAND_IN_ORDER_OF_VALUABLE  = 21;
	public const int SELL_LAND_IN_ORDER_OF_VALUELESS  = 22;
	public const int SELL_LAND_FOR_BANKRUPT  = 23;
	public const int GENERATE_SUDDEN_EVENT  = 24;
	public const int BUY_LAND  = 25;
	/// <summary>
	/// DESTORY_BUILDING keeps this spelling; no DESTROY_BUILDING constant exists.
	/// </summary>
	public const int DESTORY_BUILDING  = 26;
	public const int CONSTRUCT_BUILDING  = 27;
	public const int CONSTRUCT_LANDMARK  = 28;
	public const int GET_CHANCECARD_MANA  = 29;
	/// <summary>
	/// The SELECT_PLAYER_AND_ codes run from 30 to 36, with one more, SELECT_PLAYER_AND_HARM, at
	/// 57.
	/// </summary>
	public const int SELECT_PLAYER_AND_CONSUME_MANA  = 30;
	public const int SELECT_PLAYER_AND_SWITCH_POS  = 31;
	public const int SELECT_PLAYER_AND_PRISON_HIM  = 32;
	public const int SELECT_PLAYER_AND_MAKE_HIM_GET_FUND  = 33;
	public const int SELECT_PLAYER_AND_MAKE_HIM_PAY_FUND  = 34;
	public const int SELECT_PLAYER_AND_BRING_HIM  = 35;
	public const int SELECT_PLAYER_AND_ATTACH_EVENT  = 36;
	public const int GENERATE_EVENT  = 37;
	public const int GET_MONEY_FROM_OTHER_PLAYER  = 38;
	/// <summary>
	/// SET_EVENT_BUFF_RATE (39) has variants at 61 to 64, 71 and 72.
	/// </summary>
	public const int SET_EVENT_BUFF_RATE  = 39;
	public const int DELAY  = 40;
	public const int BATTLE  = 41;
	public const int CHANGE_OCCUPATION  = 42;
	public const int SILENCE_OTHER_PLAYER  = 43;
	public const int TRADE_LAND  = 44;
	public const int GO_WITH  = 45;
	public const int TAKEOVER  = 46;
	public const int TOLLLACKCHOICE  = 47;
	public const int SELECT_LAND_TO_GO_ODD  = 48;
	public const int SELECT_LAND_TO_GO_EVEN  = 49;
	public const int SELECT_LAND_TO_GO_LITTLE  = 50;
	public const int SELECT_LAND_TO_GO_MYLAND  = 51;
	public const int SELECT_LAND_TO_GO_EMPTYLAND  = 52;
	public const int MOVE_ACTIVE_PLAYER_TO_LAND_LIMIT  = 53;
	public const int MOVE_ACTIVE_PLAYER_TO_LAND_MYLAND  = 54;
	public const int RANDOM_PLAYER_AND_MAKE_HIM_PAY_FUND  = 55;
	public const int RANDOM_PLAYER_AND_BRING_HIM_DISTANCE  = 56;
	public const int SELECT_PLAYER_AND_HARM  = 57;
	public const int GET_MONEY_FROM_BANK_PER_COUNT_OF_CITY_OWNED  = 58;
	public const int CONSUME_MONEY_TO_BANK_BY_PERCENT_25  = 59;
	public const int GET_MONEY_FROM_BANK_BY_1000  = 60;
	public const int SET_EVENT_BUFF_RATE_INCREASE_BY_1  = 61;
	public const int SET_EVENT_BUFF_RATE_DECREASE_BY_1  = 62;
	public const int SET_EVENT_BUFF_RATE_BY_INDUSTRY_REVOLUTION  = 63;
	public const int SET_EVENT_BUFF_RATE_BY_BLACKMONDY  = 64;
	/// <summary>
	/// SET_LAND_LEVEL and its variants take 65 to 70 as one block.
	/// </summary>
	public const int SET_LAND_LEVEL  = 65;
	public const int SET_LAND_LEVEL_INCREASE  = 66;
	public const int SET_LAND_LEVEL_DECREASE  = 67;
	public const int SET_LAND_LEVEL_DECREASE_WWII  = 68;
	public const int SET_LAND_LEVEL_INCREASE_ATLANTIS  = 69;
	public const int SET_LAND_LEVEL_DECREASE_TROY  = 70;
	public const int SET_EVENT_BUFF_RATE_MAYA  = 71;
	public const int SET_EVENT_BUFF_RATE_BABYLON  = 72;
	public const int CONSUME_MONEY_TO_BANK_BY_PERCENT_25_PYRAMID  = 73;
	public const int MOVE_SELECTED_PLAYER_TO_LAND  = 74;
	public const int GET_MONEY_FROM_ALL_PLAYERS  = 75;
	/// <summary>
	/// The SET_EVENT_ codes at 76 to 79 are separate from the SET_EVENT_BUFF_RATE group.
	/// </summary>
	public const int SET_EVENT_DO_NOT_TAKEOVER  = 76;
	public const int SET_EVENT_RANDOM_DICE  = 77;
	public const int SET_EVENT_ONE_DICE  = 78;
	public const int SET_EVENT_BULID_COST_BY_PERCENT_25  = 79;
	public const int MOVE_ACTIVE_PLAYER_TO_LAND_RANDOM  = 80;
	public const int MOVE_ALL_PLAYER_TO_ISLAND  = 81;
	/// <summary>
	/// TRAP_PUSHPULL at 82 is the highest code, so the next unused value is 83.
	/// </summary>
	public const int TRAP_PUSHPULL  = 82;
};
