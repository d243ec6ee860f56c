/*
 * Names 165 sound effect codes as integer constants that run without gaps from 0 to 164, with each
 * value used once. The class holds only these constants and keeps no state.
 */
using UnityEngine;

	

public class FX {
    public const int TITLE_01 = 0;
	public const int TITLE_02 = 1;
	
	/// <summary>
	/// Codes 2 to 16 cover touch, popup, gacha, loading and building cues; the blank lines only
	/// group the list and do not change the numbering.
	/// </summary>
	public const int TOUCH_SCREEN = 2;
	public const int BUTTON_SELECT = 3;
	public const int POPUP_SELECTION = 4;
	public const int POPUP_CLOSE = 5;
	public const int DRAG = 6;
	public const int MENU_OPEN = 7;
	public const int GACHA_START = 8;
	public const int GACHA_END = 9;
	public const int LOADING = 10;
	public const int START_EVENT = 11;
	public const int BUILD_TOUCH = 12;
	public const int BUILD = 13;
	/// <summary>
	/// CHARACTOR_MOVE (14) is a separate code from CHARACTER_MOVE (79): both the spelling and the
	/// value differ.
	/// </summary>
	public const int CHARACTOR_MOVE = 14;
	public const int CHARACTOR_ARRIVE = 15;
	public const int CITY_BUY = 16;

	public const int CHARACTER_TELEPORT = 17;

	/// <summary>
	/// DICE_ROLL and DICE_ROLL_NUMBER (18, 19) come before the material dice at 20 to 23; more dice
	/// styles sit at 98 to 107 and at 158 to 161.
	/// </summary>
	public const int DICE_ROLL = 18;
	public const int DICE_ROLL_NUMBER = 19;
	public const int DICE_TREE = 20;
	public const int DICE_METAL = 21;
	public const int DICE_PLASTIC = 22;
	/// <summary>
	/// DIEC_GLASS keeps this spelling, so the name DICE_GLASS will not compile.
	/// </summary>
	public const int DIEC_GLASS = 23;

	public const int MONEY_GET = 24;

	public const int CHANCE_MAKE = 25;
	public const int CHANCE_SUCCESS = 26;
	public const int CHANCE_FAIL = 27;

	/// <summary>
	/// From 28 on, cheers and safe sounds alternate: HURRAH_1 is 28, SAFE_SOUND_1 is 29, HURRAH_2
	/// is 30, and so on.
	/// </summary>
	public const int HURRAH_1 = 28;
	public const int SAFE_SOUND_1 = 29;
	public const int HURRAH_2 = 30;
	public const int SAFE_SOUND_2 = 31;
	public const int HURRAH_3 = 32;
	public const int HOSPITAL_SOUND = 33;
	public const int POLICE_SIREN = 34;
	/// <summary>
	/// AIRPLANE_FLY_1 to AIRPLANE_FLY_4 are not consecutive: they are 35, 39, 41 and 42, with other
	/// sounds between them.
	/// </summary>
	public const int AIRPLANE_FLY_1 = 35;
	public const int GULL_ISLAND = 36;
	public const int GULL_JEJU = 37;
	public const int CAR_RUN = 38;
	public const int AIRPLANE_FLY_2 = 39;
	/// <summary>
	/// SHIP_SOUND (40) and SHIP (88) are distinct codes, and so are the AIRPLANE_FLY_ codes and
	/// AIRPLANE (87).
	/// </summary>
	public const int SHIP_SOUND = 40;
	public const int AIRPLANE_FLY_3 = 41;
	public const int AIRPLANE_FLY_4 = 42;
	public const int SPACE_STATION = 43;
	public const int SOCIAL_SAFE_SOUND = 44;
	public const int SALES_SAFE_SOUND_1 = 45;
	public const int SALES_SAFE_SOUND_2 = 46;
	public const int ISLAND_RADIO = 47;
	public const int PARTY_HURRAH = 48;
	public const int BIRTHDAY_HURRAH = 49;
	public const int BUILDING_PAY = 50;
	public const int CRIME_SIREN = 51;
	public const int INCOME_SAFE_SOUND = 52;
	public const int WORLD_INVITATION = 53;
	/// <summary>
	/// The OUTBREAK_ cues are scattered across 54, 62, 63, 64, 66, 68, 69, 70 and 73, plus
	/// OUTBREAK_OCCUR at 109.
	/// </summary>
	public const int OUTBREAK_EVENT = 54;
	public const int GREEN_BELT = 55;
	public const int EARTHQUAKE_RING = 56;
	public const int ALLIANCE_HURRAH = 57;
	public const int FESTIVAL_FIRECRACKER = 58;
	public const int SECURITY_SIREN = 59;
	public const int OILPRICES_HOSPITAL = 60;
	public const int TRADE_CLAP = 61;
	public const int OUTBREAK_RAIN = 62;
	public const int OUTBREAK_TYPHOON = 63;
	public const int OUTBREAK_SINKHOLE = 64;
	public const int SPACE_FLIGHT = 65;
	public const int OUTBREAK_BLACKHOLE = 66;
	public const int CHEERING_TRUMPET = 67;
	public const int OUTBREAK_EPIDEMIC = 68;
	public const int OUTBREAK_HACKING = 69;
	public const int OUTBREAK_BLESSING = 70;
	public const int LAND_DOCUMENT = 71;
	public const int DONBYEORAK = 72;
	public const int OUTBREAK_SPEEDING = 73;
	/// <summary>
	/// BUYBUILDING1 to BUYBUILDING4 run from 74 to 77 and are separate from BUILD (13) and
	/// BUILDING_PAY (50).
	/// </summary>
	public const int BUYBUILDING1 = 74;
	public const int BUYBUILDING2 = 75;
	public const int BUYBUILDING3 = 76;
	public const int BUYBUILDING4 = 77;
	public const int DICE_0 = 78;
	public const int CHARACTER_MOVE = 79;
	public const int GOLDKEY_CARD = 80;
	public const int MONEY_MOVE_1 = 81;
	/// <summary>
	/// GACHA (82) differs from GACHA_START and GACHA_END (8, 9) and from the GACHYA_ codes at 117,
	/// 121 and 122.
	/// </summary>
	public const int GACHA = 82;
	/// <summary>
	/// POPUP (83) differs from POPUP_SELECTION (4), POPUP_CLOSE (5), COMMON_POPUP_01 (119) and
	/// COMMON_POPUP_02 (141).
	/// </summary>
	public const int POPUP = 83;
	public const int SPACE_SHIP = 84;
	public const int INGAMECHANCESUCCESS = 85;
	public const int INGAMECHANCEFAIL = 86;
	public const int AIRPLANE = 87;
	public const int SHIP = 88;
	/// <summary>
	/// The BATTLEMODE_ codes at 89 to 93 are a separate block from the BATTLE_ codes at 128 to 138.
	/// </summary>
	public const int BATTLEMODE_DRAW = 89;
	public const int BATTLEMODE_OCCUR = 90;
	public const int BATTLEMODE_CHOICE = 91;
	public const int BATTLEMODE_WIN = 92;
	public const int BATTLEMODE_PROGRESS = 93;
	public const int CITYMANAGEMENT_CRASH = 94;
	public const int EVENT_OCCUR = 95;
	public const int SUDDEN_LEAFLET = 96;
	public const int LANDMARK_HEALTH = 97;
	public const int DICE_WHITE = 98;
	public const int DICE_BLACK = 99;
	public const int DICE_GOLD = 100;
	public const int DICE_CUBE = 101;
	public const int DICE_LOVE = 102;
	public const int DICE_BEAR = 103;
	public const int DICE_MAGICBOX = 104;
	public const int DICE_BLUEMARBLE = 105;
	public const int DICE_ROME = 106;
	public const int DICE_JEWEL = 107;
	public const int TOUCHOFLOVE_EFFECT = 108;
	public const int OUTBREAK_OCCUR = 109;
	public const int MISSION_FAIL = 110;
	public const int MISSION_SUCCESS = 111;
	public const int MISSION_STAR = 112;
	public const int MISSION_ENERGY = 113;
	public const int CHARACTER_SALE = 114;
	public const int CHANCECARD_REINFORCE = 115;
	public const int CHARACTER_EVOLUTION = 116;
	public const int GACHYA_DICE = 117;
	public const int DICE_REINFORCE = 118;
	/// <summary>
	/// COMMON_POPUP_01 and COMMON_TOUCH_01 (119, 120) pair with COMMON_POPUP_02 and COMMON_TOUCH_02
	/// at 141 and 142.
	/// </summary>
	public const int COMMON_POPUP_01 = 119;
	public const int COMMON_TOUCH_01 = 120;
	public const int GACHYA_CHARACTER_01 = 121;
	public const int GACHYA_CHARACTER_02 = 122;
	public const int MISSION_WARNING = 123;
	public const int MISSION_CLOCK = 124;
	public const int MISSION_BATTLEMODE = 125;
	public const int MISSION_POSITIONMODE = 126;
	public const int MISSION_SPECIALMODE = 127;
	public const int BATTLE_OCCUR = 128;
	public const int BATTLE_APPEAR = 129;
	public const int BATTLE_CURTAIN = 130;
	public const int BATTLE_GAWIBAWIBO = 131;
	public const int BATTLE_GAWIBAWIBO_SELECT = 132;
	public const int BATTLE_GAWIBAWIBO_DINGS = 133;
	public const int BATTLE_GAWIBAWIBO_FAIL = 134;
	public const int BATTLE_TIE = 135;
	public const int BATTLE_SUCCESS = 136;
	public const int BATTLE_FAIL = 137;
	public const int BATTLE_HEALTH = 138;
	/// <summary>
	/// The level-up codes are spread over 139, 140, 144 and 146, with other effects between them.
	/// </summary>
	public const int LVUP_MY = 139;
	public const int LVUP_PVP = 140;
	public const int COMMON_POPUP_02 = 141;
	public const int COMMON_TOUCH_02 = 142;
	public const int CHANCECARD_LIST = 143;
	public const int LVUP_PVP_FAIL = 144;
	public const int FIRECRACKER = 145;
	public const int LVUP_FANFARE = 146;
	public const int CHARACTER_EQUIP_FX = 147;
	public const int CLOUD_FX = 148;
	public const int INFLATION = 149;
	public const int MANAGEMENT = 150;
	public const int SPECIALTYMATCH = 151;
	public const int FINALMATCH = 152;
	public const int CHARACTER_GET_CAST = 153;
	public const int CHARACTER_GET_FIRE = 154;
	public const int DICE_GET_CAST = 155;
	public const int DICE_GET_FIRE = 156;
	public const int CHANCECARD_CHANGE = 157;
	public const int DICE_TOTEM = 158;
	public const int DICE_ANCIENT = 159;
	public const int DICE_DESTINY = 160;
	public const int DICE_DANGER = 161;
	/// <summary>
	/// DICE_BTN_CRITICAL and DICE_BTN_DANGER (162, 163) are distinct from DICE_DANGER (161).
	/// </summary>
	public const int DICE_BTN_CRITICAL = 162;
	public const int DICE_BTN_DANGER = 163;

	/// <summary>
	/// MAIL_ARRIVED is 164, the highest code, so the next unused value is 165.
	/// </summary>
	public const int MAIL_ARRIVED = 164;





};
