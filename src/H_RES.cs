/// <summary>
/// Holds integer resource identifiers, grouped by name prefix into mostly consecutive runs from 0
/// to 308. Two numbering schemes overlap at the start, so a value alone does not say which set it
/// belongs to. The caller must know which set it expects. Several groups are laid out so that an
/// index can be added to the first member of a run. Being const, the values are copied into
/// dependent code at compile time, so any renumbering needs every user rebuilt.
/// </summary>
public class H_RES
{
    /// <summary>
    /// TYPE_PREFAB and TYPE_MATERIAL reuse 0 and 1, the same values as UI_EVENT_ICON_START and
    /// UI_EVENT_ICON_SUDDEN. Both pairs therefore cannot be case labels in one switch, and a
    /// comparison against 0 or 1 matches either meaning.
    /// </summary>
    public const int TYPE_PREFAB = 0;
	public const int TYPE_MATERIAL = 1;

    public const int UI_EVENT_ICON_START = 0;

    public const int UI_EVENT_ICON_SUDDEN = 1;

    /// <summary>
    /// DICE_OBJ_TYPE1 to DICE_OBJ_TYPE8 run from 2 to 9, so type n has the value n + 1; for example
    /// TYPE5 is 5 + 1 = 6.
    /// </summary>
    public const int DICE_OBJ_TYPE1 = 2;

    public const int DICE_OBJ_TYPE2 = 3;

    public const int DICE_OBJ_TYPE3 = 4;

    public const int DICE_OBJ_TYPE4 = 5;

    public const int DICE_OBJ_TYPE5 = 6;

    public const int DICE_OBJ_TYPE6 = 7;

    public const int DICE_OBJ_TYPE7 = 8;

    public const int DICE_OBJ_TYPE8 = 9;

    /// <summary>
    /// The 34 map icon constants run from 10 to 43 in the same order as the 34 UI icon constants
    /// from 44 to 77, so each UI icon is its map icon plus 34. HOTPLACE goes from 10 to 44, and
    /// CHARITY2 from 43 to 77. Adding an event to one list without the other breaks that offset.
    /// </summary>
    public const int ICON_EVENT_ONMAP_HOTPLACE = 10;
    
    public const int ICON_EVENT_ONMAP_CITYMANAGEMENT = 11;
    
    public const int ICON_EVENT_ONMAP_WELFARE = 12;
    
    public const int ICON_EVENT_ONMAP_INFLATION = 13;
    
    public const int ICON_EVENT_ONMAP_POPULARITY = 14;
    
    public const int ICON_EVENT_ONMAP_TAXBOMB = 15;
    
    public const int ICON_EVENT_ONMAP_RICH = 16;
    
    public const int ICON_EVENT_ONMAP_TOURBOOM = 17;
    
    public const int ICON_EVENT_ONMAP_GREATLEGACY = 18;
    
    public const int ICON_EVENT_ONMAP_HIGHTECH = 19;
    
    public const int ICON_EVENT_ONMAP_GOLDSPOON = 20;
    
    public const int ICON_EVENT_ONMAP_ONEPLUSONE = 21;
    
    public const int ICON_EVENT_ONMAP_ENERGYUP = 22;
    
    public const int ICON_EVENT_ONMAP_DOUBLESALARY = 23;
    
    public const int ICON_EVENT_ONMAP_GREENBELT = 24;
    
    public const int ICON_EVENT_ONMAP_EARTHQUAKE = 25;
    
    public const int ICON_EVENT_ONMAP_ALLIANCE = 26;
    
    public const int ICON_EVENT_ONMAP_FESTIVAL = 27;
    
    public const int ICON_EVENT_ONMAP_SECURITY = 28;
    
    public const int ICON_EVENT_ONMAP_OILSHOCK = 29;
    
    public const int ICON_EVENT_ONMAP_TRADE = 30;
    
    public const int ICON_EVENT_ONMAP_SQUALL = 31;
    
    public const int ICON_EVENT_ONMAP_TORNADO = 32;
    
    public const int ICON_EVENT_ONMAP_SINKHOLE = 33;
    
    public const int ICON_EVENT_ONMAP_ASTRONAUT = 34;
    
    public const int ICON_EVENT_ONMAP_BLACKHOLE = 35;
    
    public const int ICON_EVENT_ONMAP_WORLDCUP = 36;
    
    public const int ICON_EVENT_ONMAP_PLAGUE = 37;
    
    public const int ICON_EVENT_ONMAP_HACKING = 38;
    
    public const int ICON_EVENT_ONMAP_CHARITY = 39;
    
    public const int ICON_EVENT_ONMAP_LANDOCCUPATION = 40;
    
    public const int ICON_EVENT_ONMAP_MONEYFALLS = 41;
    
    public const int ICON_EVENT_ONMAP_NOOVERSPEED = 42;
    
    public const int ICON_EVENT_ONMAP_CHARITY2 = 43;

    /// <summary>
    /// This run ends at 77, and STORY_DIALOG takes 78 right after it, so there is no free value
    /// between this run and the next group.
    /// </summary>
    public const int ICON_EVENT_UI_HOTPLACE = 44;
    
    public const int ICON_EVENT_UI_CITYMANAGEMENT = 45;
    
    public const int ICON_EVENT_UI_WELFARE = 46;
    
    public const int ICON_EVENT_UI_INFLATION = 47;
    
    public const int ICON_EVENT_UI_POPULARITY = 48;
    
    public const int ICON_EVENT_UI_TAXBOMB = 49;
    
    public const int ICON_EVENT_UI_RICH = 50;
    
    public const int ICON_EVENT_UI_TOURBOOM = 51;
    
    public const int ICON_EVENT_UI_GREATLEGACY = 52;
    
    public const int ICON_EVENT_UI_HIGHTECH = 53;
    
    public const int ICON_EVENT_UI_GOLDSPOON = 54;
    
    public const int ICON_EVENT_UI_ONEPLUSONE = 55;
    
    public const int ICON_EVENT_UI_ENERGYUP = 56;
    
    public const int ICON_EVENT_UI_DOUBLESALARY = 57;
    
    public const int ICON_EVENT_UI_GREENBELT = 58;
    
    public const int ICON_EVENT_UI_EARTHQUAKE = 59;
    
    public const int ICON_EVENT_UI_ALLIANCE = 60;
    
    public const int ICON_EVENT_UI_FESTIVAL = 61;
    
    public const int ICON_EVENT_UI_SECURITY = 62;
    
    public const int ICON_EVENT_UI_OILSHOCK = 63;
    
    public const int ICON_EVENT_UI_TRADE = 64;
    
    public const int ICON_EVENT_UI_SQUALL = 65;
    
    public const int ICON_EVENT_UI_TORNADO = 66;
    
    public const int ICON_EVENT_UI_SINKHOLE = 67;
    
    public const int ICON_EVENT_UI_ASTRONAUT = 68;
    
    public const int ICON_EVENT_UI_BLACKHOLE = 69;
    
    public const int ICON_EVENT_UI_WORLDCUP = 70;
    
    public const int ICON_EVENT_UI_PLAGUE = 71;
    
    public const int ICON_EVENT_UI_HACKING = 72;
    
    public const int ICON_EVENT_UI_CHARITY = 73;
    
    public const int ICON_EVENT_UI_LANDOCCUPATION = 74;
    
    public const int ICON_EVENT_UI_MONEYFALLS = 75;
    
    public const int ICON_EVENT_UI_NOOVERSPEED = 76;
    
    public const int ICON_EVENT_UI_CHARITY2 = 77;

    public const int STORY_DIALOG = 78;

    /// <summary>
    /// Foothold constants are grouped by style. METAL and CLASSIC each cover sizes 5, 7, 9 and 11,
    /// at 79 to 82 and 83 to 86. The BATTLE, ICE, DESERT and WATER sets appear later at 152 to 155,
    /// 164 to 166, 261 to 263 and 264 to 266. The last three start at 7X7 and have no 5X5 entry.
    /// </summary>
    public const int FOOTHOLD_METAL_5 = 79;

    public const int FOOTHOLD_METAL_7 = 80;

    public const int FOOTHOLD_METAL_9 = 81;

    public const int FOOTHOLD_METAL_11 = 82;

    public const int FOOTHOLD_CLASSIC_5 = 83;

    public const int FOOTHOLD_CLASSIC_7 = 84;

    public const int FOOTHOLD_CLASSIC_9 = 85;

    public const int FOOTHOLD_CLASSIC_11 = 86;

    /// <summary>
    /// This is a separate value from PREVIEW_DICE_JEWEL at 273, so the two names for a jewel die
    /// are not interchangeable.
    /// </summary>
    public const int DICE_JEWEL___ = 87;

    public const int ICON_TY1 = 88;

    public const int ICON_TY1_2 = 89;

    public const int ICON_TY2 = 90;

    public const int ICON_TY2_2 = 91;

    public const int CLASSIC_BUILDING = 92;

    public const int CLASSIC_HOTEL = 93;

    public const int CLASSIC_VILLA = 94;

    /// <summary>
    /// The colored story constants use four colors per kind across 95 to 118. BUILDING uses yellow
    /// as its fourth color, while HOTEL, HOUSE, FACTORY, PENSION and FARM use violet. The white
    /// variants are not in this run but at 144 to 149, ordered HOUSE, BUILDING, HOTEL, FACTORY,
    /// FARM, PENSION, so color cannot be found by a fixed offset for white.
    /// </summary>
    public const int STORY_BUILDING_RED = 95;

    public const int STORY_BUILDING_BLUE = 96;

    public const int STORY_BUILDING_GREEN = 97;

    public const int STORY_BUILDING_YELLOW = 98;

    public const int STORY_HOTEL_RED = 99;

    public const int STORY_HOTEL_BLUE = 100;

    public const int STORY_HOTEL_GREEN = 101;

    public const int STORY_HOTEL_VIOLET = 102;

    public const int STORY_HOUSE_RED = 103;

    public const int STORY_HOUSE_BLUE = 104;

    public const int STORY_HOUSE_GREEN = 105;

    public const int STORY_HOUSE_VIOLET = 106;

    public const int STORY_FACTORY_RED = 107;

    public const int STORY_FACTORY_BLUE = 108;

    public const int STORY_FACTORY_GREEN = 109;

    public const int STORY_FACTORY_VIOLET = 110;

    public const int STORY_PENSION_RED = 111;

    public const int STORY_PENSION_BLUE = 112;

    public const int STORY_PENSION_GREEN = 113;

    public const int STORY_PENSION_VIOLET = 114;

    public const int STORY_FARM_RED = 115;

    public const int STORY_FARM_BLUE = 116;

    public const int STORY_FARM_GREEN = 117;

    public const int STORY_FARM_VIOLET = 118;

    public const int UI_OWNERCARD = 119;

    public const int UI_OWNERCARDITEM = 120;

    public const int UI_BATTLE = 121;

    public const int UI_BATTLESELECTICON = 122;

    public const int VEHICLE_SPACESHUTTLE = 123;

    public const int VEHICLE_CONCORD = 124;

    public const int VEHICLE_QUEENELIZABETH = 125;

    public const int EFFECT_TOUCH = 126;

    public const int EFFECT_MONEY = 127;

    public const int DICE_A = 128;

    public const int DICE_B = 129;

    public const int DICE_C = 130;

    /// <summary>
    /// No constant in this class uses 131 to 137, so the run jumps from DICE_C at 130 to 138.
    /// </summary>
    public const int LAND_CORNER = 138;

    public const int LAND_NORMAL = 139;

    public const int UI_LAND_STEPCOUNTER = 140;

    public const int UI_LAND_TOLLFEE = 141;

    public const int UI_BASEOCCUPIED = 142;

    /// <summary>
    /// This value differs from MONEY_CAPTION at 194, so the two caption names are not aliases.
    /// </summary>
    public const int EFFECT_MONEY_CAPTION = 143;

    public const int STORY_HOUSE_WHITE = 144;

    public const int STORY_BUILDING_WHITE = 145;

    public const int STORY_HOTEL_WHITE = 146;

    public const int STORY_FACTORY_WHITE = 147;

    public const int STORY_FARM_WHITE = 148;

    public const int STORY_PENSION_WHITE = 149;

    public const int BOARD_OBJ_MYLAND_4_PREFAB = 150;

    /// <summary>
    /// UI_TAKEOVER at 151 and GAMEUI_TAKEOVER at 188 are separate values, so picking by a similar
    /// name can select the wrong resource.
    /// </summary>
    public const int UI_TAKEOVER = 151;

    public const int FOOTHOLD_BATTLE_5X5 = 152;

    public const int FOOTHOLD_BATTLE_7X7 = 153;

    public const int FOOTHOLD_BATTLE_9X9 = 154;

    public const int FOOTHOLD_BATTLE_11X11 = 155;

    /// <summary>
    /// MONEY_0 to MONEY_6 run from 156 to 162, so MONEY_n is 156 + n; for example MONEY_4 is 156 +
    /// 4 = 160.
    /// </summary>
    public const int MONEY_0 = 156;

    public const int MONEY_1 = 157;

    public const int MONEY_2 = 158;

    public const int MONEY_3 = 159;

    public const int MONEY_4 = 160;

    public const int MONEY_5 = 161;

    public const int MONEY_6 = 162;

    public const int UI_DANGERESCAPE = 163;

    public const int FOOTHOLD_ICE_7X7 = 164;

    public const int FOOTHOLD_ICE_9X9 = 165;

    public const int FOOTHOLD_ICE_11X11 = 166;

    /// <summary>
    /// UITUTORIALFOCUS at 167 and UI_TUTORIALFOCUS at 216 differ only by an underscore yet hold
    /// different values.
    /// </summary>
    public const int UITUTORIALFOCUS = 167;

    public const int UI_PVP_RESULT = 168;

    public const int BTN_AUTOPLAY = 169;

    public const int BTN_AUTOPLAY_NET = 170;

    public const int CHANCE_CARD = 171;

    public const int CHANCE_CARD_LIST = 172;

    public const int CHANCE_CARD_NOTICE = 173;

    public const int CHANCECARDBALLOON = 174;

    public const int CONNECTING = 175;

    public const int EMOTICON = 176;

    public const int EVENT_TURN_SELECT = 177;

    public const int GAMEUI_CHANCECARDNOTICE = 178;

    public const int GAMEUI_CITYMANAGEEVENT = 179;

    public const int GAMEUI_DICEBUTTON = 180;

    public const int GAMEUI_DICEDOUBLE = 181;

    public const int GAMEUI_DICENORMAL = 182;

    public const int GAMEUI_FREEPASSCARD = 183;

    public const int GAMEUI_IMAGEPOPUP = 184;

    public const int GAMEUI_MISSION = 185;

    public const int GAMEUI_MUISLAND = 186;

    public const int GAMEUI_SPACETRIPEVENT = 187;

    public const int GAMEUI_TAKEOVER = 188;

    public const int GAMEUI_TURNMESSAGE = 189;

    public const int INGAMEPOPUP = 190;

    public const int LANDINFO = 191;

    public const int LANDINFOPREFAB = 192;

    public const int LANDMARKHP = 193;

    public const int MONEY_CAPTION = 194;

    public const int MONEY_PLAYER = 195;

    public const int MONEY_TEXT = 196;

    public const int NETMIDDLEPOPUP = 197;

    /// <summary>
    /// The four player bar constants run from 198 to 201 for P0 through P3, so player index i maps
    /// to 198 + i; for example P2 is 200.
    /// </summary>
    public const int P0_BAR_PREFAB = 198;

    public const int P1_BAR_PREFAB = 199;

    public const int P2_BAR_PREFAB = 200;

    public const int P3_BAR_PREFAB = 201;

    public const int PAUSE_BUTTON = 202;

    public const int PAUSE_MENU = 203;

    public const int POPUP_GAME_CHAT_INPUT = 204;

    public const int SIMPLEMESSAGE = 205;

    public const int STAGEEVENT = 206;

    public const int STARTEEVNTBUFF = 207;

    public const int STARTEVENT_ICON = 208;

    public const int TOPEVENINFO = 209;

    public const int TOPEVENINFOPREFAB = 210;

    public const int TOPEVENTDETAILPREFAB = 211;

    public const int TURN_COUNT = 212;

    public const int TURN_OFF = 213;

    /// <summary>
    /// No constant here uses 214, so the run jumps from TURN_OFF at 213 to 215.
    /// </summary>
    public const int UI_STARTITEMEVENT = 215;

    public const int UI_TUTORIALFOCUS = 216;

    public const int UI_TUTORIALINFO = 217;

    public const int GAME_MISSION = 218;

    public const int MISSION_COMPLETE = 219;

    public const int MSGBOXMISSION = 220;

    /// <summary>
    /// Values 221 and 222 are unused. This run of 38 constants then covers 223 to 260 without a
    /// break.
    /// </summary>
    public const int TOWER101 = 223;

    public const int ALCALA = 224;

    public const int ALOHA = 225;

    public const int AYASOFYA = 226;

    public const int BELLASKYHOTEL = 227;

    public const int BIGBEN = 228;

    public const int BRANDENBURG = 229;

    public const int COLOSSEUM = 230;

    public const int EIFFELTOWER = 231;

    public const int FLORENCECATHEDRAL = 232;

    public const int GOLDTEMPLE = 233;

    public const int GROSSMUNSTER = 234;

    public const int IFC = 235;

    public const int JESUS = 236;

    public const int KOROBSERVATORY = 237;

    public const int MAGELLANSCROSS = 238;

    public const int MANILACATHEDRAL = 239;

    public const int MARINABAY = 240;

    public const int NONSANBARRACK = 241;

    public const int OBELISK = 242;

    public const int OPERA = 243;

    public const int OSAKACASTLE = 244;

    public const int PANTHEON = 245;

    public const int PARTHENON = 246;

    public const int PETRONASTWINTOWER = 247;

    public const int PYEONGCHANGSKI = 248;

    public const int PYRAMID = 249;

    public const int SAIGONNOTREDAME = 250;

    public const int SAINTJOSEPHS = 251;

    public const int SAPPORODOME = 252;

    public const int STATUE = 253;

    public const int STOCKHOLMPALACE = 254;

    public const int SZECHENYLANCHID = 255;

    public const int TEAHWARU = 256;

    public const int TOKYOTOWER = 257;

    public const int TOWEROFBELEM = 258;

    public const int VANMIEU = 259;

    public const int YOKOHAMACHAINA = 260;

    public const int FOOTHOLD_DESERT_7X7 = 261;

    public const int FOOTHOLD_DESERT_9X9 = 262;

    public const int FOOTHOLD_DESERT_11X11 = 263;

    public const int FOOTHOLD_WATER_7X7 = 264;

    public const int FOOTHOLD_WATER_9X9 = 265;

    public const int FOOTHOLD_WATER_11X11 = 266;

    /// <summary>
    /// The ten preview dice constants occupy 267 to 276 consecutively.
    /// </summary>
    public const int PREVIEW_DICE_WHITE = 267;

    public const int PREVIEW_DICE_BLACK = 268;

    public const int PREVIEW_DICE_GOLD = 269;

    public const int PREVIEW_DICE_LOVE = 270;

    public const int PREVIEW_DICE_BEAR = 271;

    public const int PREVIEW_DICE_CUBE = 272;

    public const int PREVIEW_DICE_JEWEL = 273;

    public const int PREVIEW_DICE_BLUEMARBLE = 274;

    public const int PREVIEW_DICE_MAGICBOX = 275;

    public const int PREVIEW_DICE_ROME = 276;

    public const int BOARD_OBJECT_SPACE_STAION = 277;

    public const int BOARD_OBJECT_COLUMBIA = 278;

    /// <summary>
    /// Effect constants fill 279 to 291 in order, but the number inside each name does not follow
    /// the value: EFFECT_18_SUPPORT_MONEY is 281 and EFFECT_11_EVENT_ALARM is 282.
    /// </summary>
    public const int EFFECT_BUILDING_CONSTRUCT = 279;

    public const int EFFECT_BUILDING_DESTROY = 280;

    public const int EFFECT_18_SUPPORT_MONEY = 281;

    public const int EFFECT_11_EVENT_ALARM = 282;

    public const int EFFECT_17_BACCHUS = 283;

    public const int EFFECT_39_STUN = 284;

    public const int EFFECT_32_BOARD_BLACKHOLE = 285;

    public const int EFFECT_21_AMBUSH = 286;

    public const int EFFECT_1_EVENT_CARD_LIGHT = 287;

    public const int EFFECT_15_CHARGING_STAR = 288;

    public const int EFFECT_31_CARD_CASTING = 289;

    public const int EFFECT_4_CCARD_SUCCESS = 290;

    public const int EFFECT_43_CCARD_FAIL = 291;

    /// <summary>
    /// LAND_TAG_P0 to LAND_TAG_P3 map player index i to 292 + i, and LAND_TAG_EMPTY follows at 296.
    /// </summary>
    public const int LAND_TAG_P0 = 292;

    public const int LAND_TAG_P1 = 293;

    public const int LAND_TAG_P2 = 294;

    public const int LAND_TAG_P3 = 295;

    public const int LAND_TAG_EMPTY = 296;

    /// <summary>
    /// The twelve TOUR_BUILDING constants form a 4 by 3 grid with value = 297 + 3 × color + rank.
    /// Colors are red 0, blue 1, green 2 and yellow 3, and ranks are first 0, second 1 and third 2.
    /// For example, green third is 297 + 6 + 2 = 305. YELLOW_THIRD at 308 is the highest value in
    /// the class.
    /// </summary>
    public const int TOUR_BUILDING_RED_FIRST = 297;

    public const int TOUR_BUILDING_RED_SECOND = 298;

    public const int TOUR_BUILDING_RED_THIRD = 299;

    public const int TOUR_BUILDING_BLUE_FIRST = 300;

    public const int TOUR_BUILDING_BLUE_SECOND = 301;

    public const int TOUR_BUILDING_BLUE_THIRD = 302;

    public const int TOUR_BUILDING_GREEN_FIRST = 303;

    public const int TOUR_BUILDING_GREEN_SECOND = 304;

    public const int TOUR_BUILDING_GREEN_THIRD = 305;

    public const int TOUR_BUILDING_YELLOW_FIRST = 306;

    public const int TOUR_BUILDING_YELLOW_SECOND = 307;

    public const int TOUR_BUILDING_YELLOW_THIRD = 308;
}
