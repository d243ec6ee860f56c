/// <summary>
/// Declares a flat table of 1018 integer constants, numbered 0 through 1017, where each value is
/// exactly one above the constant declared before it, so no value repeats and none is skipped. The
/// type has no instance fields, methods or mutable state. Every member is a const, which C# makes
/// implicitly static, so each is reached through the type name and its value is copied into any
/// code compiled against it. Members that share a name stem are mostly, but not always, adjacent,
/// so stride or offset arithmetic holds only within the runs the values actually show. The
/// preprocessor regions near the end only group later members for editor folding and leave the
/// numbering untouched.
/// </summary>
public class TXOUTGAMEUI
{
    /// <summary>
    /// The run starts at zero. OUT_STAT_STARTEVENTUP through OUT_STAT_ISLANDESCAPEDC take 0 to 11,
    /// twelve consecutive values, so the k-th stat in declaration order (counting from zero) equals
    /// k. For example, OUT_STAT_LUCKY is 5. Because each value is a written literal rather than an
    /// enum auto-increment, inserting or removing a declaration does not shift the others. Writing
    /// a literal twice would make two names equal, and the compiler reports that only where both
    /// names appear as case labels in one switch.
    /// </summary>
    public const int OUT_STAT_STARTEVENTUP = 0;
    public const int OUT_STAT_STARTMONEYUP = 1;
    public const int OUT_STAT_BUILDCOSTDC = 2;
    public const int OUT_STAT_TOLLCOSTDC = 3;
    public const int OUT_STAT_TAKEOVERDC = 4;
    public const int OUT_STAT_LUCKY = 5;
    public const int OUT_STAT_DICECONTORLUP = 6;
    public const int OUT_STAT_DICEDOUBLEUP = 7;
    public const int OUT_STAT_LOANBONUSUP = 8;
    public const int OUT_STAT_SALARYUP = 9;
    public const int OUT_STAT_GOLDBONUSUP = 10;
    public const int OUT_STAT_ISLANDESCAPEDC = 11;
    /// <summary>
    /// The OUT_BUTTON_ names begin at 12, directly after the last stat at 11. A range test such as
    /// "below 12" therefore separates the stat constants from everything else only while no new
    /// member is numbered into that span.
    /// </summary>
    public const int OUT_BUTTON_GAMESTART = 12;
    public const int OUT_BUTTON_CONFIRM = 13;
    public const int OUT_BUTTON_CANCEL = 14;
    public const int OUT_BUTTON_COLSE = 15;
    public const int OUT_BUTTON_ENHANCING = 16;
    public const int OUT_BUTTON_CHANGE = 17;
    public const int OUT_BUTTON_EQUIP = 18;
    public const int OUT_BUTTON_WEARING = 19;
    public const int OUT_BUTTON_RELEASE = 20;
    public const int OUT_BUTTON_SYNTHESIZE = 21;
    public const int OUT_BUTTON_GRADEUP = 22;
    /// <summary>
    /// OUT_HERO_ADVANCEMENT_DO takes 23 in the middle of the button run, so the OUT_BUTTON_ names
    /// from 12 to 29 do not form a clean block. Counting 11 steps from OUT_BUTTON_GAMESTART (12)
    /// lands on this member, not on a button. OUT_BUTTON_BUY follows at 24.
    /// </summary>
    public const int OUT_HERO_ADVANCEMENT_DO = 23;
    public const int OUT_BUTTON_BUY = 24;
    public const int OUT_BUTTON_BUY2 = 25;
    public const int OUT_BUTTON_SELL = 26;
    public const int OUT_BUTTON_MAX = 27;
    public const int OUT_BUTTON_COMEBACK = 28;
    public const int OUT_BUTTON_DECKSETTING = 29;
    public const int OUT_ITEM_SHORTCUT = 30;
    public const int OUT_STRENGTHENING_SUCCESS = 31;
    public const int OUT_COMMON_ENHANCING_COST = 32;
    public const int OUT_COMMON_SYNTHESIZE_COST = 33;
    public const int OUT_LACK_MATERIAL = 34;
    public const int OUT_SYNTHESIS_RESULT = 35;
    public const int OUT_ITEM_INFO = 36;
    public const int OUT_ACQUISITION = 37;
    public const int OUT_STNTHETIC_ITEM = 38;
    /// <summary>
    /// OUT_TIME_DAY, OUT_TIME_HOUR and OUT_TIME_MINTE are 39, 40 and 41, in that order.
    /// OUT_TIME_DAY plus 0, 1 or 2 therefore steps from day to hour to minute. They are distinct
    /// from OUT_COMMON_TEXT_HOUR, which is 904.
    /// </summary>
    public const int OUT_TIME_DAY = 39;
    public const int OUT_TIME_HOUR = 40;
    public const int OUT_TIME_MINTE = 41;
    /// <summary>
    /// The seven OUT_OOPARTS_GRADE values run 42 to 48, so grade g corresponds to 41 + g for g from
    /// 1 to 7. For example, grade 4 gives 45. Grade 8 would give 49, which is OUT_LEVEL_TYPE1 and
    /// not a grade.
    /// </summary>
    public const int OUT_OOPARTS_GRADE1 = 42;
    public const int OUT_OOPARTS_GRADE2 = 43;
    public const int OUT_OOPARTS_GRADE3 = 44;
    public const int OUT_OOPARTS_GRADE4 = 45;
    public const int OUT_OOPARTS_GRADE5 = 46;
    public const int OUT_OOPARTS_GRADE6 = 47;
    public const int OUT_OOPARTS_GRADE7 = 48;
    /// <summary>
    /// OUT_LEVEL_TYPE1 and OUT_LEVEL_TYPE2 are the adjacent values 49 and 50. OUT_LEVEL_TYPE3 is
    /// 241, far from them, so 48 + n gives the right member for n = 1 and n = 2 but not for n = 3.
    /// </summary>
    public const int OUT_LEVEL_TYPE1 = 49;
    public const int OUT_LEVEL_TYPE2 = 50;
    public const int OUT_MAIL = 51;
    /// <summary>
    /// OUT_MAIL_TAP1 and OUT_MAIL_TAP2 are 52 and 53, between OUT_MAIL (51) and OUT_MAIL_NONE (54),
    /// so the tab number n maps to 51 + n for n = 1 or 2.
    /// </summary>
    public const int OUT_MAIL_TAP1 = 52;
    public const int OUT_MAIL_TAP2 = 53;
    public const int OUT_MAIL_NONE = 54;
    public const int OUT_MAIL_BUTTON1 = 55;
    /// <summary>
    /// The four OUT_POP_LACK_ members take 56 to 59 in the order gold, cash, energy, item. Index i
    /// from 0 to 3 added to 56 selects them in that order.
    /// </summary>
    public const int OUT_POP_LACK_GOLD = 56;
    public const int OUT_POP_LACK_CASH = 57;
    public const int OUT_POP_LACK_ENERGY = 58;
    public const int OUT_POP_LACK_ITEM = 59;
    /// <summary>
    /// OUT_SORT_TYPE1 to OUT_SORT_TYPE6 are 60 to 65, so sort type n equals 59 + n for n from 1 to
    /// 6. The next value, 66, already belongs to OUT_TITLE_PVP.
    /// </summary>
    public const int OUT_SORT_TYPE1 = 60;
    public const int OUT_SORT_TYPE2 = 61;
    public const int OUT_SORT_TYPE3 = 62;
    public const int OUT_SORT_TYPE4 = 63;
    public const int OUT_SORT_TYPE5 = 64;
    public const int OUT_SORT_TYPE6 = 65;
    public const int OUT_TITLE_PVP = 66;
    /// <summary>
    /// OUT_TITLE_EXPEDITION, _SPACE, _HISTORIC and _TIME (67 to 70) list the same suffixes in the
    /// same order as OUT_ADVENTURE, _SPACE, _HISTORIC and _TIME (187 to 190). Adding 120 maps one
    /// onto the other. For example, OUT_TITLE_EXPEDITION_HISTORIC 69 + 120 = 189, which is
    /// OUT_ADVENTURE_HISTORIC.
    /// </summary>
    public const int OUT_TITLE_EXPEDITION = 67;
    public const int OUT_TITLE_EXPEDITION_SPACE = 68;
    public const int OUT_TITLE_EXPEDITION_HISTORIC = 69;
    public const int OUT_TITLE_EXPEDITION_TIME = 70;
    public const int OUT_TITLE_STORY1 = 71;
    public const int OUT_TITLE_STORY2 = 72;
    public const int OUT_TITLE_CHALLENGE1 = 73;
    public const int OUT_TITLE_CHALLENGE2 = 74;
    public const int OUT_TITLE_SHOP_GOODS = 75;
    public const int OUT_TITLE_SHOP_NORMAL = 76;
    public const int OUT_TITLE_SOCIAL = 77;
    public const int OUT_TITLE_ACHIEVEMENT = 78;
    public const int OUT_TITLE_DECK = 79;
    public const int OUT_TITLE_DICE = 80;
    public const int OUT_TITLE_HERO = 81;
    public const int OUT_TITLE_COLLABO_EXCHANGE = 82;
    public const int OUT_CHAR_STATINFO = 83;
    public const int OUT_CHAR_STATINFO_CHAR = 84;
    public const int OUT_CHAR_STATINFO_DICE = 85;
    public const int OUT_CHAR_SKILLINFO = 86;
    public const int OUT_CHAR_DECK_INFOTYPE1 = 87;
    public const int OUT_CHAR_DECK_INFOTYPE2 = 88;
    public const int OUT_CHAR_SLOTOPEN = 89;
    /// <summary>
    /// OUT_CHAR_TAP1 to OUT_CHAR_TAP3 are 90, 91 and 92, so tab n maps to 89 + n for n from 1 to 3.
    /// The value just before them, 89, is OUT_CHAR_SLOTOPEN.
    /// </summary>
    public const int OUT_CHAR_TAP1 = 90;
    public const int OUT_CHAR_TAP2 = 91;
    public const int OUT_CHAR_TAP3 = 92;
    public const int OUT_CHAR_BUTTON_CHARBUY = 93;
    public const int OUT_CHAR_BUTTON_OPPABUY = 94;
    public const int OUT_CHAR_BUTTON_LISTBOOK = 95;
    public const int OUT_CHAR_WEARING = 96;
    public const int OUT_CHAR_WEARING2 = 97;
    public const int OUT_CHAR_SETHEROES = 98;
    public const int OUT_CHAR_INFO = 99;
    public const int OUT_CHAR_TOASTPOP_MAXLEVEL = 100;
    public const int OUT_CHAR_GRADE_OPEN = 101;
    public const int OUT_CHAR_MAXLEVEL = 102;
    public const int OUT_CHAR_MAXLEVEL_REWARD = 103;
    /// <summary>
    /// OUT_CHAR_POP_WARNING1 to 3 take 104 to 106. The similarly shaped OUT_CHAR_POP_SELL_WARNING1
    /// to 3 (126 to 128) and OUT_OPARTS_POP_SELL_WARNING1 to 3 (173 to 175) are separate
    /// three-value blocks. Each block is contiguous inside, but the blocks sit at unrelated
    /// distances from one another.
    /// </summary>
    public const int OUT_CHAR_POP_WARNING1 = 104;
    public const int OUT_CHAR_POP_WARNING2 = 105;
    public const int OUT_CHAR_POP_WARNING3 = 106;
    public const int OUT_CHAR_ENHANCING = 107;
    public const int OUT_CHAR_ENHANCING_COST = 108;
    /// <summary>
    /// The six OUT_CHAR_CHARINHANING_TEXT values are 109 to 114, so text n equals 108 + n for n
    /// from 1 to 6. n = 7 would give 115, which is OUT_CHAR_CURRENTLEVEL.
    /// </summary>
    public const int OUT_CHAR_CHARINHANING_TEXT1 = 109;
    public const int OUT_CHAR_CHARINHANING_TEXT2 = 110;
    public const int OUT_CHAR_CHARINHANING_TEXT3 = 111;
    public const int OUT_CHAR_CHARINHANING_TEXT4 = 112;
    public const int OUT_CHAR_CHARINHANING_TEXT5 = 113;
    public const int OUT_CHAR_CHARINHANING_TEXT6 = 114;
    public const int OUT_CHAR_CURRENTLEVEL = 115;
    public const int OUT_CHAR_EXPECTEDLEVEL = 116;
    public const int OUT_CHAR_INHANING_HELP_TEXT1 = 117;
    public const int OUT_CHAR_SYNTHESIZE = 118;
    public const int OUT_CHAR_SYNTHESIZE_COST = 119;
    public const int OUT_CHAR_SYNTHESIZE_MATERIAL = 120;
    /// <summary>
    /// OUT_CHAR_SYNTHESIZE_TEXT1 to 5 run 121 to 125, so text n is 120 + n. The next value, 126,
    /// starts OUT_CHAR_POP_SELL_WARNING1.
    /// </summary>
    public const int OUT_CHAR_SYNTHESIZE_TEXT1 = 121;
    public const int OUT_CHAR_SYNTHESIZE_TEXT2 = 122;
    public const int OUT_CHAR_SYNTHESIZE_TEXT3 = 123;
    public const int OUT_CHAR_SYNTHESIZE_TEXT4 = 124;
    public const int OUT_CHAR_SYNTHESIZE_TEXT5 = 125;
    public const int OUT_CHAR_POP_SELL_WARNING1 = 126;
    public const int OUT_CHAR_POP_SELL_WARNING2 = 127;
    public const int OUT_CHAR_POP_SELL_WARNING3 = 128;
    public const int OUT_CHAR_SELL = 129;
    public const int OUT_CHAR_SELL_COUNT = 130;
    public const int OUT_CHAR_SELL_COST = 131;
    public const int OUT_CHAR_GRADESELECT = 132;
    /// <summary>
    /// OUT_CHAR_SELL_TEXT1 to 5 occupy 133 to 137, giving text n = 132 + n. The value after the
    /// fifth, 138, is OUT_DICE_TITLE, a different name stem.
    /// </summary>
    public const int OUT_CHAR_SELL_TEXT1 = 133;
    public const int OUT_CHAR_SELL_TEXT2 = 134;
    public const int OUT_CHAR_SELL_TEXT3 = 135;
    public const int OUT_CHAR_SELL_TEXT4 = 136;
    public const int OUT_CHAR_SELL_TEXT5 = 137;
    public const int OUT_DICE_TITLE = 138;
    public const int OUT_DICE_HELP_TEXT1 = 139;
    public const int OUT_DICE_TOASTPOP_MAXLEVEL = 140;
    public const int OUT_DICE_POP_CHANGE = 141;
    public const int OUT_DICE_POP_BUY = 142;
    public const int OUT_PVP = 143;
    public const int OUT_ARENA = 144;
    public const int OUT_ARENA0 = 145;
    /// <summary>
    /// OUT_PVP_BUTTON1 to OUT_PVP_BUTTON5 are 146 to 150, so button n is 145 + n for n from 1 to 5.
    /// OUT_PVP_START follows at 151.
    /// </summary>
    public const int OUT_PVP_BUTTON1 = 146;
    public const int OUT_PVP_BUTTON2 = 147;
    public const int OUT_PVP_BUTTON3 = 148;
    public const int OUT_PVP_BUTTON4 = 149;
    public const int OUT_PVP_BUTTON5 = 150;
    public const int OUT_PVP_START = 151;
    public const int OUT_STORY = 152;
    public const int OUT_STORY_TITLE = 153;
    public const int OUT_STORY_STAGE_CLEAR = 154;
    public const int OUT_STORY_STAGE_FAIL = 155;
    public const int OUT_STORY_STAGE_REWARD = 156;
    public const int OUT_OPARTS_INFO = 157;
    public const int OUT_OPARTS_EQUIP = 158;
    public const int OUT_OPARTS_TOASTPOP_MAXLEVEL = 159;
    public const int OUT_OPARTS_INHANING_HELP_TEXT1 = 160;
    /// <summary>
    /// OUT_OPARTS_INHANING_TEXT1 to 5 (161 to 165) are followed directly by
    /// OUT_OPARTS_INHANING_WARNING1 to 3 (166 to 168). Stepping five past TEXT1 therefore lands on
    /// WARNING1, not on a sixth text.
    /// </summary>
    public const int OUT_OPARTS_INHANING_TEXT1 = 161;
    public const int OUT_OPARTS_INHANING_TEXT2 = 162;
    public const int OUT_OPARTS_INHANING_TEXT3 = 163;
    public const int OUT_OPARTS_INHANING_TEXT4 = 164;
    public const int OUT_OPARTS_INHANING_TEXT5 = 165;
    public const int OUT_OPARTS_INHANING_WARNING1 = 166;
    public const int OUT_OPARTS_INHANING_WARNING2 = 167;
    public const int OUT_OPARTS_INHANING_WARNING3 = 168;
    public const int OUT_OPARTS_SYNTHESIZE = 169;
    public const int OUT_OPARTS_SYNTHESIZE_SELECT = 170;
    public const int OUT_OPARTS_SYNTHESIZE_MATERIAL = 171;
    public const int OUT_OPARTS_SYNTHESIZE_HELP_TEXT1 = 172;
    public const int OUT_OPARTS_POP_SELL_WARNING1 = 173;
    public const int OUT_OPARTS_POP_SELL_WARNING2 = 174;
    public const int OUT_OPARTS_POP_SELL_WARNING3 = 175;
    public const int OUT_DECK_HERO_GUIDE = 176;
    /// <summary>
    /// OUT_SHOP_TAB1 to OUT_SHOP_TAB5 are contiguous at 177 to 181, but OUT_SHOP_TAB6 and
    /// OUT_SHOP_TAB7 are 376 and 377. So 176 + n names tab n only for n up to 5. For n = 6 it gives
    /// 182, which is OUT_SHOP.
    /// </summary>
    public const int OUT_SHOP_TAB1 = 177;
    public const int OUT_SHOP_TAB2 = 178;
    public const int OUT_SHOP_TAB3 = 179;
    public const int OUT_SHOP_TAB4 = 180;
    public const int OUT_SHOP_TAB5 = 181;
    public const int OUT_SHOP = 182;
    public const int OUT_SHOP_POP_CONFIRM_TEXT = 183;
    public const int OUT_SHOP_POP_CONFIRM_BUTTON = 184;
    public const int OUT_SHOP_POP_CANCEL_BUTTON = 185;
    public const int OUT_SHOP_TOASTPOP_CONFIRM = 186;
    public const int OUT_ADVENTURE = 187;
    public const int OUT_ADVENTURE_SPACE = 188;
    public const int OUT_ADVENTURE_HISTORIC = 189;
    public const int OUT_ADVENTURE_TIME = 190;
    /// <summary>
    /// OUT_WAREHOUSE takes 191, between OUT_ADVENTURE_TIME (190) and OUT_ADVENTURE_TIMELEFT (192).
    /// The OUT_ADVENTURE_ names around it therefore do not form one unbroken block.
    /// </summary>
    public const int OUT_WAREHOUSE = 191;
    public const int OUT_ADVENTURE_TIMELEFT = 192;
    public const int OUT_BUTTON_ADVENTURE_FIN = 193;
    public const int OUT_ADVENTURE_FIN_CONFIRM = 194;
    public const int OUT_ADVENTURE_READY = 195;
    public const int OUT_ADVENTURE_SUCCESS = 196;
    public const int OUT_CHAR_REGISTER = 197;
    public const int OUT_DICE_REGISTER = 198;
    public const int OUT_CHAR_REGISTER2 = 199;
    public const int OUT_ADVENTURE_NOTREGISTER = 200;
    public const int OUT_BUTTON_AUTO_SET = 201;
    public const int OUT_BUTTON_SET_CANCLE = 202;
    public const int OUT_BUTTON_ADVENTURE_START = 203;
    public const int OUT_BUTTON_ADVENTURE_REWARD = 204;
    public const int OUT_ADVENTURE_CHAR_BONUS = 205;
    public const int OUT_ADVENTURE_CHAR_BONUS_DETAIL = 206;
    public const int OUT_ADVENTURE_SPECIAL_BONUS = 207;
    public const int OUT_ADVENTURE_DICE_BONUS = 208;
    public const int OUT_ADVENTURE_DICE_BONUS_DETAIL = 209;
    public const int OUT_CHAR_AVERAGE_GRADE = 210;
    public const int OUT_ADVENTURE_AREA = 211;
    public const int OUT_EXPEDITION_TIME = 212;
    public const int OUT_ADVENTURE_ING = 213;
    public const int OUT_ADVENTURE_END = 214;
    /// <summary>
    /// The seven OUT_ADVENTURE_OPENDAY values run 215 to 221, so a zero-based index i from 0 to 6
    /// maps to 215 + i. For example, index 2 gives OUT_ADVENTURE_OPENDAY3 = 217.
    /// </summary>
    public const int OUT_ADVENTURE_OPENDAY1 = 215;
    public const int OUT_ADVENTURE_OPENDAY2 = 216;
    public const int OUT_ADVENTURE_OPENDAY3 = 217;
    public const int OUT_ADVENTURE_OPENDAY4 = 218;
    public const int OUT_ADVENTURE_OPENDAY5 = 219;
    public const int OUT_ADVENTURE_OPENDAY6 = 220;
    public const int OUT_ADVENTURE_OPENDAY7 = 221;
    /// <summary>
    /// Each OUT_ADVENTURE_SHORT_OPENDAY value is its OUT_ADVENTURE_OPENDAY counterpart plus 7,
    /// because both seven-value runs share the same order. For example, OUT_ADVENTURE_OPENDAY3 217
    /// + 7 = 224, which is OUT_ADVENTURE_SHORT_OPENDAY3.
    /// </summary>
    public const int OUT_ADVENTURE_SHORT_OPENDAY1 = 222;
    public const int OUT_ADVENTURE_SHORT_OPENDAY2 = 223;
    public const int OUT_ADVENTURE_SHORT_OPENDAY3 = 224;
    public const int OUT_ADVENTURE_SHORT_OPENDAY4 = 225;
    public const int OUT_ADVENTURE_SHORT_OPENDAY5 = 226;
    public const int OUT_ADVENTURE_SHORT_OPENDAY6 = 227;
    public const int OUT_ADVENTURE_SHORT_OPENDAY7 = 228;
    public const int OUT_ADVENTURE_OPEN = 229;
    public const int OUT_ADVENTURE_POP_CHAR_SELECT = 230;
    public const int OUT_ADVENTURE_POP_DICE_SELECT = 231;
    public const int OUT_ADVENTURE_TOAST_NO_CHAR = 232;
    public const int OUT_ADVENTURE_TOAST_NO_DICE = 233;
    public const int OUT_ADVENTURE_TOAST_FIN = 234;
    /// <summary>
    /// The OUT_ADVENTURE_BULLION_BONUS group fills 235 to 240 contiguously.
    /// OUT_ADVENTURE_BULLION_INFOTEXT sits far off at 806, so it falls outside any range test over
    /// 235 to 240.
    /// </summary>
    public const int OUT_ADVENTURE_BULLION_BONUS = 235;
    public const int OUT_ADVENTURE_BULLION_BONUS_RESET = 236;
    public const int OUT_ADVENTURE_BULLION_BONUS_RESET_GUIDE = 237;
    public const int OUT_ADVENTURE_BULLION_BONUS_TIME = 238;
    public const int OUT_ADVENTURE_BULLION_BONUS_STEP = 239;
    public const int OUT_ADVENTURE_BULLION_BONUS_RESET_POP = 240;
    /// <summary>
    /// OUT_LEVEL_TYPE3 is 241, not 51. It does not follow OUT_LEVEL_TYPE1 and OUT_LEVEL_TYPE2 (49
    /// and 50), so it must be referred to by name rather than by offset from them.
    /// </summary>
    public const int OUT_LEVEL_TYPE3 = 241;
    public const int OUT_BUTTON_MAX_STAT = 242;
    public const int OUT_DICE_INFO = 243;
    public const int OUT_DICE_ENHANCING_TITLE = 244;
    public const int OUT_DICE_ENHANCING_SUCCES = 245;
    public const int OUT_HERO_LOBBY_TITLE = 246;
    public const int OUT_HERO_TAB1 = 247;
    public const int OUT_HERO_TAB2 = 248;
    public const int OUT_HERO_STAR = 249;
    public const int OUT_HERO_RETENTION = 250;
    public const int OUT_HERO_GET_POTENTIAL = 251;
    public const int OUT_HERO_MAX_STAR = 252;
    public const int OUT_HERO_SORT_ALL = 253;
    public const int OUT_HERO_SORT_RETENTION = 254;
    public const int OUT_HERO_SKILL_INFO_TITLE = 255;
    /// <summary>
    /// This member, at 256, is the first value above 255. A byte holds 0 to 255, so values up to
    /// OUT_HERO_SKILL_INFO_TITLE (255) fit one, but from here on at least a 16-bit type is needed.
    /// The largest value, 1017, fits in a short.
    /// </summary>
    public const int OUT_HERO_SKILL_INFO_USE_UPG = 256;
    public const int OUT_HERO_SKILL_INFO_USE_GET = 257;
    public const int OUT_HERO_GET_SUCCESS = 258;
    public const int OUT_HERO_GET_EQUIP = 259;
    public const int OUT_HERO_GET_IMPOSSIBLE = 260;
    public const int OUT_HERO_ADVANCEMENT = 261;
    public const int OUT_HERO_ADVANCEMENT_MATERIAL = 262;
    public const int OUT_HERO_ADVANCEMENT_MATERIAL_LACK = 263;
    public const int OUT_HERO_ADVANCEMENT_SUCCESS = 264;
    public const int OUT_HERO_UPGRADE_POP1 = 265;
    public const int OUT_HERO_GUIDE1 = 266;
    public const int OUT_SHOP_CHAR_GACHA10 = 267;
    public const int OUT_SHOP_OPART_GACHA10 = 268;
    public const int OUT_SHOP_GACHA_SKIP = 269;
    public const int OUT_MISSION_TITLE = 270;
    /// <summary>
    /// OUT_MISSION_DAILY, OUT_MISSION_WEEKLY and OUT_MISSION_EVENT (271 to 273) line up in the same
    /// order with COMMON_MISSION_DAILY, COMMON_MISSION_WEEKLY and COMMON_MISSION_EVENT (741 to
    /// 743). The offset between the two triples is 470, for example 272 + 470 = 742.
    /// </summary>
    public const int OUT_MISSION_DAILY = 271;
    public const int OUT_MISSION_WEEKLY = 272;
    public const int OUT_MISSION_EVENT = 273;
    public const int OUT_MISSION_GET_REWARD = 274;
    public const int OUT_MISSION_COMPLETE_REWARD = 275;
    public const int OUT_MISSION_DAILY_ALLCLEAR = 276;
    public const int OUT_MISSION_WEEKLY_ALLCLEAR = 277;
    public const int OUT_MISSION_NONE = 278;
    public const int OUT_HERO_INFO_COUNTRY = 279;
    public const int OUT_HERO_INFO_ACTIVITY = 280;
    public const int OUT_HERO_INFO_BIOGRAPHY = 281;
    public const int OUT_CHALLENGE = 282;
    public const int OUT_CHALLENGE_JOIN = 283;
    public const int OUT_POST_OPARTS_GET = 284;
    public const int OUT_POST_ITEM_GET_COUNT = 285;
    public const int OUT_POST_ITEM_GET_TEXT = 286;
    public const int OUT_CHAR_SELL_GOLD_GET = 287;
    public const int OUT_CHAR_SELL_HIIGHGRADE = 288;
    /// <summary>
    /// OUT_CHAR_SYNTHESIS_WARNING and its _HIIGHGRADE, _EQUIP and _ADVENTURE variants (289 to 292)
    /// are followed in the same suffix order by OUT_CHAR_UPGRADE_WARNUNG and the three
    /// OUT_CHAR_UPGRADE_WARNING_ variants (293 to 296). Each upgrade value is its synthesis
    /// counterpart plus 4, for example 291 + 4 = 295.
    /// </summary>
    public const int OUT_CHAR_SYNTHESIS_WARNING = 289;
    public const int OUT_CHAR_SYNTHESIS_WARNING_HIIGHGRADE = 290;
    public const int OUT_CHAR_SYNTHESIS_WARNING_EQUIP = 291;
    public const int OUT_CHAR_SYNTHESIS_WARNING_ADVENTURE = 292;
    public const int OUT_CHAR_UPGRADE_WARNUNG = 293;
    public const int OUT_CHAR_UPGRADE_WARNING_HIIGHGRADE = 294;
    public const int OUT_CHAR_UPGRADE_WARNING_EQUIP = 295;
    public const int OUT_CHAR_UPGRADE_WARNING_ADVENTURE = 296;
    /// <summary>
    /// The OPARTS synthesis warnings have only _HIIGHGRADE (297) and _EQUIP (298). Adding 4 to
    /// OUT_OPARTS_SYNTHESIS_WARNING_EQUIP gives 302, which is OUT_CHAR_UPGRADE_POP_GUIDE, not a
    /// warning.
    /// </summary>
    public const int OUT_OPARTS_SYNTHESIS_WARNING_HIIGHGRADE = 297;
    public const int OUT_OPARTS_SYNTHESIS_WARNING_EQUIP = 298;
    public const int OUT_OPARTS_SELL_GOLD_GET = 299;
    public const int OUT_CHAR_UPGRADE_POP_TITLE = 300;
    public const int OUT_CHAR_UPGRADE_POP_EXCEPTIONS_GUIDE = 301;
    public const int OUT_CHAR_UPGRADE_POP_GUIDE = 302;
    public const int OUT_COLLABO_CHAR_LEVELUP_POP_EXCEPTIONS_GUIDE = 303;
    public const int OUT_COLLABO_CHAR_LEVELUP_POP_GUIDE = 304;
    public const int OUT_OPARTS_SELL = 305;
    public const int OUT_OPARTS_SELL_SELECT = 306;
    public const int OUT_OPARTS_SELL_NONE = 307;
    public const int OUT_CHAR_SELL_NONE = 308;
    public const int OUT_DECK_SLOT_CLOSED = 309;
    public const int OUT_DECK_SLOT_OPEN = 310;
    public const int OUT_DISCONNECTED = 311;
    public const int OUT_FAIL_JOIN = 312;
    public const int OUT_PACKET_ERROR = 313;
    public const int OUT_NO_USER_INFO = 314;
    public const int OUT_ALREADY_PROGRESS = 315;
    public const int OUT_OPARTS_ENHANCING = 316;
    public const int OUT_OPARTS_MATERIAL_SELECT = 317;
    public const int OUT_OPARTS_MAXLEVEL_DETAIL = 318;
    public const int OUT_OPARTS_CUMULATIVE_BONUS = 319;
    public const int OUT_OPARTS_MAXLEVEL = 320;
    /// <summary>
    /// OUT_CHAR_SLOT_LACK and OUT_OPARTS_SLOT_LACK are 321 and 322. Their _MAXENCHANT counterparts
    /// are 1008 and 1009, exactly 687 higher in the same order.
    /// </summary>
    public const int OUT_CHAR_SLOT_LACK = 321;
    public const int OUT_OPARTS_SLOT_LACK = 322;

    /// <summary>
    /// Blank lines and stand-alone declarations do not break the count: 323 follows 322 directly.
    /// The same holds at each later blank line, because every value here is written out explicitly.
    /// </summary>
    public const int OUT_MAXIMUM_ITEM = 323;
    public const int OUT_MAXIMUM_GOLD = 324;
    public const int OUT_MAXIMUM_BALLOON = 325;
    public const int OUT_GOLDKEY_GET_RATE_UP = 326;
    public const int OUT_OPARTS_SAME_KIND = 327;

    public const int OUT_DEVELOPING = 328;

    public const int OUT_FRIENDSHIP = 329;

    public const int OUT_PVP_TITLE = 330;

    public const int OUT_ADVENTURE_EXCEPTIONS = 331;

    public const int OUT_HERO_OFF = 332;

    public const int OUT_SHOP_GACHA = 333;
    public const int OUT_DICE_ENHANCING_BUTTON = 334;
    public const int OUT_CHAR_LVUP = 335;
    public const int OUT_FRIENDSHIP_WAITING = 336;
    public const int OUT_FRIENDSHIP_ALLADMISSION = 337;
    public const int OUT_FRIENDSHIP_SELECTTEAM = 338;
    public const int OUT_CHALLENGE_ADMISSION_JOIN = 339;
    public const int OUT_CHALLENGE_SITUATION = 340;
    public const int OUT_CHALLENGE_SELECT_SLOT = 341;
    public const int OUT_CHALLENGE_REWARD_RANK1 = 342;
    public const int OUT_CHALLENGE_REWARD_BASE = 343;
    public const int OUT_CHALLENGE_REWARD_NOW = 344;
    public const int OUT_CHALLENGE_REWARD_NEXT = 345;
    public const int OUT_CHALLENGE_TITLE = 346;
    public const int OUT_CHALLENGE_START = 347;
    public const int OUT_CHALLENGE_VICTORY = 348;
    public const int OUT_CHALLENGE_FAIL = 349;
    public const int OUT_CHALLENGE_PROCEEDING = 350;
    /// <summary>
    /// OUT_WAREHOUSE_TAP1 to 3 are 351 to 353, so tab n equals 350 + n. OUT_WAREHOUSE_CHECKBOX
    /// (354) and the two sorts (355 and 356) come right after.
    /// </summary>
    public const int OUT_WAREHOUSE_TAP1 = 351;
    public const int OUT_WAREHOUSE_TAP2 = 352;
    public const int OUT_WAREHOUSE_TAP3 = 353;
    public const int OUT_WAREHOUSE_CHECKBOX = 354;
    public const int OUT_WAREHOUSE_SORT1 = 355;
    public const int OUT_WAREHOUSE_SORT2 = 356;
    public const int OUT_HERO_PIECE = 357;
    public const int OUT_MISSION_TIP1 = 358;
    public const int OUT_MISSION_TIP2 = 359;
    public const int OUT_MISSION_SPECIAL_REWARD1 = 360;
    public const int OUT_MISSION_SPECIAL_REWARD2 = 361;
    public const int OUT_MISSION_TIMELEFT = 362;
    public const int OUT_MISSION_REWARD_GET = 363;
    public const int OUT_MISSION_REWARD_TOUCH = 364;
    public const int OUT_ACHIEVE_TITLE = 365;
    /// <summary>
    /// OUT_ACHIEVE_TAP1 to OUT_ACHIEVE_TAP4 take 366 to 369, so tab n is 365 + n for n from 1 to 4.
    /// The value just before them, 365, is OUT_ACHIEVE_TITLE.
    /// </summary>
    public const int OUT_ACHIEVE_TAP1 = 366;
    public const int OUT_ACHIEVE_TAP2 = 367;
    public const int OUT_ACHIEVE_TAP3 = 368;
    public const int OUT_ACHIEVE_TAP4 = 369;
    public const int OUT_ACHIEVE_COMPLETE_HIDE = 370;
    public const int OUT_STORY_STAR_TURN = 371;
    public const int OUT_STORY_CHAPTER_UNOPEN = 372;
    /// <summary>
    /// OUT_STORY_RESULT1 to 3 are 373 to 375, so result n maps to 372 + n. 376 then moves to
    /// OUT_SHOP_TAB6.
    /// </summary>
    public const int OUT_STORY_RESULT1 = 373;
    public const int OUT_STORY_RESULT2 = 374;
    public const int OUT_STORY_RESULT3 = 375;
    public const int OUT_SHOP_TAB6 = 376;
    public const int OUT_SHOP_TAB7 = 377;
    public const int OUT_SHOP_PURCHASE_GIFT = 378;
    public const int OUT_PVP_NOTICE_TROPHY = 379;
    public const int OUT_PVP_NOTICE_START = 380;
    public const int OUT_PVP_NOTICE_HISTORIC = 381;
    public const int OUT_PVP_NOTICE_HERO = 382;
    public const int OUT_HEROCHALLENGE_HEROSELECT = 383;
    public const int OUT_HEROCHALLENGE_OPARTSSELECT = 384;
    public const int OUT_HEROCHALLENGE_HEROSELECT_USE = 385;
    public const int OUT_HEROCHALLENGE_OPARTSSELECT_USE = 386;
    public const int OUT_HEROCHALLENGE_AUTOSELECT = 387;
    public const int OUT_HEROCHALLENGE_REWARD_POP = 388;
    public const int OUT_NOTICE_TITLE = 389;
    
    public const int OUT_MISSION_STATUS = 390;
    
    public const int OUT_EVENT_ATTENDANCE = 391;
    
    public const int OUT_DICE_BUY_CONDITION = 392;
    
    public const int OUT_MAIL_UNRECEIVED = 393;
    
    public const int OUT_OPARTS_OFF = 394;
    
    public const int OUT_HERO_OFF_TITLE = 395;

    /// <summary>
    /// OUT_REWARDPOP1_TITLE1 and TITLE2 (396 and 397) and OUT_REWARDPOP1_GUIDE (398) are followed
    /// directly by OUT_REWARDPOP2_TITLE and GUIDE (399 and 400). So the two pop groups differ in
    /// size: three members against two.
    /// </summary>
    public const int OUT_REWARDPOP1_TITLE1 = 396;
    public const int OUT_REWARDPOP1_TITLE2 = 397;
    public const int OUT_REWARDPOP1_GUIDE = 398;

    public const int OUT_REWARDPOP2_TITLE = 399;
    public const int OUT_REWARDPOP2_GUIDE = 400;

    public const int OUT_SHOP_PRODUCT_NONE = 401;

    public const int OUT_NICKNAME = 402;
    public const int OUT_ENTER_NICKNAME = 403;
    public const int OUT_ENTER_NAME = 404;
    public const int OUT_NICKNAME_RULE = 405;

    public const int OUT_CHALLENGE_TIME = 406;
    public const int OUT_OPEN_TIME = 407;
    public const int OUT_CLOSE_TIME = 408;

    public const int OUT_GACHA_BUTTON = 409;
    public const int OUT_COMMON_TEXT_COUNT = 410;
    public const int OUT_BOOK_POP_TAB1 = 411;
    public const int OUT_BOOK_POP_TAB2 = 412;
    public const int OUT_SORT_SELECT_GRADE_ALL = 413;
    public const int OUT_SORT_SELECT_NAME_UP = 414;
    public const int OUT_SORT_SELECT_NAME_DOWN = 415;
    public const int OUT_SORT_SELECT_TYPE = 416;
    public const int OUT_BOOK_POP_LABEL1 = 417;
    public const int OUT_VIEW_BUTTON_GRADE_ALL = 418;
    public const int OUT_VIEW_BUTTON_GRADE = 419;
    public const int OUT_VIEW_SELECT_GRADE = 420;
    /// <summary>
    /// The eight view button and select names for characters and oopart items all list ALL, COLLABO
    /// and NORMAL in that order, in triples starting at 421, 424, 427 and 430. SELECT is its BUTTON
    /// plus 3, and the OOPARTS entry is the CHAR entry plus 6. For example, 422 + 3 = 425 and 422 +
    /// 6 = 428.
    /// </summary>
    public const int OUT_VIEW_BUTTON_CHAR_ALL = 421;
    public const int OUT_VIEW_BUTTON_CHAR_COLLABO = 422;
    public const int OUT_VIEW_BUTTON_CHAR_NORMAL = 423;
    public const int OUT_VIEW_SELECT_CHAR_ALL = 424;
    public const int OUT_VIEW_SELECT_CHAR_COLLABO = 425;
    public const int OUT_VIEW_SELECT_CHAR_NORMAL = 426;
    public const int OUT_VIEW_BUTTON_OOPARTS_ALL = 427;
    public const int OUT_VIEW_BUTTON_OOPARTS_COLLABO = 428;
    public const int OUT_VIEW_BUTTON_OOPARTS_NORMAL = 429;
    public const int OUT_VIEW_SELECT_OOPARTS_ALL = 430;
    public const int OUT_VIEW_SELECT_OOPARTS_COLLABO = 431;
    public const int OUT_VIEW_SELECT_OOPARTS_NORMAL = 432;
    public const int OUT_VIEW_BUTTON_CHAR_STAT = 433;
    public const int OUT_VIEW_SELECT_CHAR_STAT_ALL = 434;
    public const int OUT_VIEW_BUTTON_POP1 = 435;
    public const int OUT_VIEW_BUTTON_POP2 = 436;
    public const int OUT_VIEW_BUTTON_POP3 = 437;
    public const int OUT_VIEW_CHAR_CHECKBOX_TEXT = 438;
    public const int OUT_VIEW_OOPARTS_CHECKBOX_TEXT = 439;
    /// <summary>
    /// OUT_BOOK_POP_BUTTON1 to 4 are 440 to 443, but OUT_BOOK_POP_GRADEPOINT takes 444 and
    /// OUT_BOOK_POP_BUTTON5 is 445. So 439 + n names button n only for n up to 4.
    /// </summary>
    public const int OUT_BOOK_POP_BUTTON1 = 440;
    public const int OUT_BOOK_POP_BUTTON2 = 441;
    public const int OUT_BOOK_POP_BUTTON3 = 442;
    public const int OUT_BOOK_POP_BUTTON4 = 443;
    public const int OUT_BOOK_POP_GRADEPOINT = 444;
    public const int OUT_BOOK_POP_BUTTON5 = 445;
    public const int OUT_CHAR_ILLUST_POP_ROTATE = 446;
    public const int OUT_INVEN_POP_CHAR = 447;
    public const int OUT_INVEN_POP_OOPARTS = 448;
    public const int OUT_INVEN_POP_INVEN_STEP = 449;
    public const int OUT_INVEN_POP_INVEN_SLOT = 450;
    public const int OUT_INVEN_POP_BUTTON = 451;
    public const int OUT_INVEN_UPGRADE_FIN = 452;

    public const int OUT_SOCIAL_MAIN_LIST_TITLE = 453;
    /// <summary>
    /// OUT_SOCIAL_LIST_SORT1 to 3 are 454 to 456, so sort n equals 453 + n. The value before them,
    /// 453, is OUT_SOCIAL_MAIN_LIST_TITLE.
    /// </summary>
    public const int OUT_SOCIAL_LIST_SORT1 = 454;
    public const int OUT_SOCIAL_LIST_SORT2 = 455;
    public const int OUT_SOCIAL_LIST_SORT3 = 456;
    public const int OUT_SOCIAL_MAIN_LIST_PVP_INVIT_BUTTON1 = 457;
    public const int OUT_SOCIAL_MAIN_LIST_PVP_INVIT_BUTTON2 = 458;
    public const int OUT_SOCIAL_MAIN_LIST_ARENA = 459;
    public const int OUT_SOCIAL_MAIN_FRIEND_MANAGEMNET = 460;
    public const int OUT_SOCIAL_MAIN_GAME_INVIT = 461;
    public const int OUT_SOCIAL_MAIN_SOCIALPVP = 462;
    public const int OUT_SOCIAL_BALLON_GIFT_BUTTON = 463;
    public const int OUT_SOCIAL_ACCESTIME = 464;
    public const int OUT_SOCIAL_CONNECTED = 465;
    public const int OUT_SOCIAL_FACEBOOK_LOGIN_BUTTON = 466;
    public const int OUT_SOCIAL_FACEBOOK_TOASTPOP_LOGIN = 467;
    public const int OUT_SOCIAL_FACEBOOK_TOASTPOP_FAIL = 468;
    public const int OUT_SOCIAL_FRIENDADD_POP_TITLE1 = 469;
    public const int OUT_SOCIAL_FRIENDADD_POP_TITLE2 = 470;
    public const int OUT_SOCIAL_FRIENDADD_BUTTON_YES = 471;
    public const int OUT_SOCIAL_FRIENDADD_BUTTON_NO = 472;
    public const int OUT_USER_INFO_POP_RECORD = 473;
    public const int OUT_USER_INFO_POP_COUNT_WIN = 474;
    public const int OUT_USER_INFO_POP_COUNT_LOSE = 475;
    /// <summary>
    /// OUT_USER_INFO_POP_WIN_REASON1 to 3 are 476 to 478, so reason n is 475 + n. The next two
    /// values, 479 and 480, are the winning and winning-streak members.
    /// </summary>
    public const int OUT_USER_INFO_POP_WIN_REASON1 = 476;
    public const int OUT_USER_INFO_POP_WIN_REASON2 = 477;
    public const int OUT_USER_INFO_POP_WIN_REASON3 = 478;
    public const int OUT_USER_INFO_POP_WINNING = 479;
    public const int OUT_USER_INFO_POP_WINNING_STREAK = 480;
    public const int OUT_SOCIAL_PVP_INVIT_REJECT = 481;
    public const int OUT_SOCIAL_PVP_INVIT_IMPOSSIBLE = 482;
    public const int OUT_SOCIAL_PVP_INVIT_CONFIRM_POP = 483;
    public const int OUT_SOCIAL_BALLON_GIFT_REJECT1 = 484;
    public const int OUT_SOCIAL_BALLON_GIFT_REJECT2 = 485;
    public const int OUT_SOCIAL_BALLON_GIFT_SUCCESS = 486;
    public const int OUT_SOCIAL_FRIEND_SEARCH = 487;
    public const int OUT_SOCIAL_NICKNAME_SEARCH = 488;
    public const int OUT_SOCIAL_FRIEND_SEARCH_BUTTON = 489;
    public const int OUT_SOCIAL_FRIEND_SEARCH_FAIL = 490;
    public const int OUT_SOCIAL_MAIN_LSIT_NOFRIEND_TEXT = 491;
    public const int OUT_SOCIAL_MAIN_LSIT_NOFRIEND_BUTTON = 492;
    public const int OUT_SOCIAL_MANAGE_RC_FRIEND_TITLE = 493;
    public const int OUT_SOCIAL_MANAGE_RC_FRIEND_REFRESH_BUTTON = 494;
    public const int OUT_SOCIAL_MANAGE_RC_FRIEND_INVIT_BUTTON = 495;
    /// <summary>
    /// OUT_SOCAIL_FRAND_REQUEST_FAIL1 and FAIL2 are 496 and 497. OUT_SOCAIL_FRAND_ACCEPT_FAIL1,
    /// defined much later at 812, is not part of this pair.
    /// </summary>
    public const int OUT_SOCAIL_FRAND_REQUEST_FAIL1 = 496;
    public const int OUT_SOCAIL_FRAND_REQUEST_FAIL2 = 497;
    public const int OUT_SOCAIL_FRAND_REQUEST_SUCCESSS = 498;
    public const int OUT_SOCAIL_FRAND_SUCCESSS = 499;
    public const int OUT_SOCAIL_FRAND_OVERLAP = 500;
    public const int OUT_SOCIAL_USER_SEARCH_NICKNAME = 501;
    public const int OUT_SOCIAL_MANAGE_TAB1 = 502;
    public const int OUT_SOCIAL_MANAGE_TAB2 = 503;
    public const int OUT_SOCIAL_MANAGE_MB_FRIEND_COUNT = 504;
    public const int OUT_SOCIAL_MANAGE_FB_FRIEND_COUNT = 505;
    public const int OUT_SOCIAL_FACEBOOK_LOGOUT_BUTTON = 506;
    public const int OUT_SOCIAL_MANAGE_MB_FRIEND_DELETE_POP = 507;
    public const int OUT_SOCIAL_MANAGE_MB_FRIEND_DELETE_SUCCESSS = 508;
    public const int OUT_SOCIAL_FACEBOOK_LOGOUT_WARNING_POP = 509;
    public const int OUT_SOCIAL_FACEBOOK_LOGOUT_SUCCESSS = 510;
    public const int OUT_SOCIAL_MANAGE_MB_FRIEND_NO_TEXT = 511;
    public const int OUT_SOCIAL_MANAGE_FB_FRIEND_NO_TEXT = 512;
    public const int OUT_SOCIAL_GAME_INVIT_TEXT = 513;
    public const int OUT_SOCIAL_GAME_INVIT_SPECIAL_REWARD_TEXT = 514;
    public const int OUT_SOCIAL_GAME_INVIT_FACEBOOK_FRIEND = 515;
    public const int OUT_SOCIAL_GAME_INVIT_REWARD = 516;
    public const int OUT_SOCIAL_GAME_INVIT_FIN_COUNT = 517;
    public const int OUT_SOCIAL_GAME_INVIT_COUNT = 518;
    public const int OUT_SOCIAL_GAME_INVIT_SUCCES = 519;
    public const int OUT_SOCIAL_GAME_INVIT_FAIL = 520;
    public const int OUT_SOCIAL_FACEBOOK_CONECT_SUCCES = 521;
    public const int OUT_SOCIAL_FACEBOOK_CONECT_FAIL = 522;
    public const int OUT_SOCIAL_FACEBOOK_USER_INFO_LOAD_FAIL = 523;
    public const int OUT_SOCIAL_FACEBOOK_FRIEND_INFO_LOAD_FAIL = 524;
    public const int OUT_SOCIAL_FACEBOOK_ALREADY_CONECT = 525;

    public const int OUT_BLACKMARKET_APPERAANCE = 526;
    public const int OUT_MARBLEGEM_MONTH_TIME = 527;
    public const int OUT_MARBLEGEM_MONTH_GET_BUTTON = 528;
    public const int OUT_MARBLEGEM_MONTH_POP_TITLE = 529;
    public const int OUT_MARBLEGEM_MONTH_POP_TEXT = 530;
    public const int OUT_SHOP_CHARGE_BONUS_POP_TITLE = 531;
    public const int OUT_SHOP_CHARGE_BONUS_STEP = 532;
    public const int OUT_SHOP_CHARGE_BONUS_GET_CONDITION = 533;
    public const int OUT_SHOP_CHARGE_BONUS_POP_HELP = 534;
    public const int OUT_SHOP_BONUS_RESET_TIME = 535;
    public const int OUT_SHOP_CHARGE_BONUS = 536;
    public const int OUT_SHOP_MARBLELEAGE_BONUS = 537;
    public const int OUT_SHOP_VIEW_REWARD_BUTTON = 538;
    public const int OUT_SHOP_MARBLELEAGE_BONUS_POP_TITLE = 539;
    public const int OUT_SHOP_MARBLELEAGE_BONUS_STEP = 540;
    public const int OUT_SHOP_MARBLELEAGE_BONUS_GET_CONDITION = 541;
    public const int OUT_SHOP_MARBLELEAGE_BONUS_GET_REWARD = 542;
    public const int OUT_SHOP_MARBLELEAGE_BONUS_POP_HELP = 543;

    /// <summary>
    /// The five OUT_SHOP_HERO_SCRIPT_ members from BEST_PRODUCTS to OOPARTS (547 to 551) share
    /// suffix order with OUT_SHOP_TAB_BEST_PRODUCTS to OOPARTS (554 to 558), so adding 7 maps one
    /// onto the other. The offset stops there. OUT_SHOP_HERO_SCRIPT_BLACKMARKET_CLOSE 552 + 7 gives
    /// OUT_SHOP_TAB_BLACKMARKET (559), but BLACKMARKET_OPEN 553 + 7 gives OUT_SHOP_COLLABO_TAB1
    /// (560).
    /// </summary>
    public const int OUT_SHOP_HERO_SCRIPT_MARBLEGEM = 544;
    public const int OUT_SHOP_HERO_SCRIPT_GOLD = 545;
    public const int OUT_SHOP_HERO_SCRIPT_BALLON = 546;
    public const int OUT_SHOP_HERO_SCRIPT_BEST_PRODUCTS = 547;
    public const int OUT_SHOP_HERO_SCRIPT_PACKAGE = 548;
    public const int OUT_SHOP_HERO_SCRIPT_COLLABO = 549;
    public const int OUT_SHOP_HERO_SCRIPT_CHARACTER = 550;
    public const int OUT_SHOP_HERO_SCRIPT_OOPARTS = 551;
    public const int OUT_SHOP_HERO_SCRIPT_BLACKMARKET_CLOSE = 552;
    public const int OUT_SHOP_HERO_SCRIPT_BLACKMARKET_OPEN = 553;

    public const int OUT_SHOP_TAB_BEST_PRODUCTS = 554;
    public const int OUT_SHOP_TAB_PACKAGE = 555;
    public const int OUT_SHOP_TAB_COLLABO = 556;
    public const int OUT_SHOP_TAB_CHARACTER = 557;
    public const int OUT_SHOP_TAB_OOPARTS = 558;
    public const int OUT_SHOP_TAB_BLACKMARKET = 559;

    public const int OUT_SHOP_COLLABO_TAB1 = 560;
    public const int OUT_SHOP_COLLABO_TAB2 = 561;
    public const int OUT_SHOP_FREE_GACHA_COUNT = 562;
    public const int OUT_SHOP_FREE_GACHA_TIME = 563;

    public const int OUT_SHOP_BLACKMARKET_CLOSE_TEXT = 564;
    /// <summary>
    /// OUT_SHOP_BLACKMARKET_OPEN_TEXT1 and TEXT2 (565 and 566) are distinct from
    /// OUT_BLACKMARKET_OPEN_TEXT1 and TEXT2 (833 and 834). Code matching one pair does not match
    /// the other.
    /// </summary>
    public const int OUT_SHOP_BLACKMARKET_OPEN_TEXT1 = 565;
    public const int OUT_SHOP_BLACKMARKET_OPEN_TEXT2 = 566;
    public const int OUT_SHOP_BLACKMARKET_OPEN_REFRESH = 567;
    public const int OUT_SHOP_BLACKMARKET_OPEN_CONDITION = 568;
    public const int OUT_SHOP_BLACKMARKET_OPEN_CONDITION_COUNT = 569;
    public const int OUT_SHOP_HERO_SCRIPT_BLACKMARKET_AFTERCLOSE = 570;
    public const int OUT_SHOP_BLACKMARKET_AFTERCLOSE_CONDITION = 571;
    public const int OUT_SHOP_BUY_PACKAGE_POP_BUY_BUTTON = 572;
    public const int OUT_SHOP_BUY_PACKAGE_POP_GOODS_KIND = 573;
    public const int OUT_SHOP_BUY_POP_TITLE = 574;
    public const int OUT_SHOP_BUY_MRABLEGEM_MONTH_POP_REWARD1 = 575;
    public const int OUT_SHOP_BUY_MRABLEGEM_MONTH_POP_REWARD2 = 576;
    /// <summary>
    /// OUT_COMMON_TEXT_MAXIMUM takes 577 between OUT_SHOP_BUY_MRABLEGEM_MONTH_POP_REWARD2 (576) and
    /// OUT_SHOP_BUY_MRABLEGEM_MONTH_POP_HELP (578). The names with that MRABLEGEM stem are
    /// therefore not one contiguous block.
    /// </summary>
    public const int OUT_COMMON_TEXT_MAXIMUM = 577;
    public const int OUT_SHOP_BUY_MRABLEGEM_MONTH_POP_HELP = 578;

    public const int OUT_SHOP_BUY_SUCCES_TEXT1 = 579;
    public const int OUT_SHOP_BUY_SUCCES_TEXT2 = 580;
    public const int OUT_COMMON_TEXT_VIEW = 581;
    public const int OUT_LOBBY_SIDE_BUTTON_GUIDE = 582;
    public const int OUT_ADV_POP_TEXT1 = 583;
    public const int OUT_ADV_POP_TEXT2 = 584;
    public const int OUT_ADV_POP_SPEACIAL_REWARD_PROB = 585;

    public const int OUT_SPACE_ADV_TEXT = 586;
    public const int OUT_REMAIN_ADV_TEXT = 587;
    public const int OUT_TIME_ADV_TEXT = 588;

    /// <summary>
    /// OUT_CHALLENGE_LOBBY1 and OUT_CHALLENGE_LOBBY2 are 589 and 591, with OUT_CHALLENGE_ENTRY_FREE
    /// at 590 between them. LOBBY1 + 1 is therefore the entry-free member.
    /// </summary>
    public const int OUT_CHALLENGE_LOBBY1 = 589;
    public const int OUT_CHALLENGE_ENTRY_FREE = 590;
    public const int OUT_CHALLENGE_LOBBY2 = 591;

    /// <summary>
    /// The numbered suffix continues across a prefix change: OUT_OOPARTS_INFO_TEXT1 is 592, while
    /// OUT_DECK_OOPARTS_INFO_TEXT2 and TEXT3 are 593 and 594.
    /// </summary>
    public const int OUT_OOPARTS_INFO_TEXT1 = 592;
    public const int OUT_DECK_OOPARTS_INFO_TEXT2 = 593;
    public const int OUT_DECK_OOPARTS_INFO_TEXT3 = 594;
    public const int OUT_DECK_INVEN_EXPANSION = 595;
    

    public const int OUT_FRIEND_LIST = 596;
    public const int OUT_FRIEND_LIST_MANAGE = 597;
    public const int OUT_FRIEND_LIST_CONNECTION_SEQ = 598;
    public const int OUT_FRIEND_LIST_ON = 599;
    public const int OUT_FRIEND_LIST_OFF = 600;
    public const int OUT_FRIEND_LIST_FINAL_CONNECTION = 601;

    public const int OUT_FRIENDSHIP_READY = 602;
    public const int OUT_FRIENDSHIP_TEAM1 = 603;
    public const int OUT_FRIENDSHIP_TEAM2 = 604;

    public const int OUT_FRIEND_MANAGE_REQUEST = 605;

    public const int OUT_HERO_INFO = 606;
    public const int OUT_HERO_INFO_TEXT1 = 607;
    public const int OUT_HERO_INFO_TEXT2 = 608;
    public const int OUT_HERO_INFO_TEXT3 = 609;
    
    
    /// <summary>
    /// The USER_INFO_ names have no OUT_ prefix but stay in the same numbering, at 610 to 612 right
    /// after OUT_HERO_INFO_TEXT3 (609). A prefix-based split would not match a numeric range split.
    /// </summary>
    public const int USER_INFO_HISTORY      = 610;
    public const int USER_INFO_HIGH_SCORE   = 611;
    public const int USER_INFO_WIN_STREAK   = 612;

    public const int OUT_MATCH_SELECT_PERSON = 613;
    public const int OUT_MATCH_LOBBY_TEXT1 = 614;
    public const int OUT_MATCH_LOBBY_TEXT2 = 615;
    public const int OUT_MATCH_LOBBY_TEXT3 = 616;

    /// <summary>
    /// Between AOS_ALLOW_POP_TITLE (617) and AOS_ALLOW_POP_TEXT (624) lie three NAME/DETAIL pairs:
    /// phone, account, sdcard. Name k, counting from 0, is 618 + 2k and its detail is one higher.
    /// For example, k = 2 gives 622 and 623.
    /// </summary>
    public const int AOS_ALLOW_POP_TITLE = 617;
    public const int AOS_ALLOW_PHONE_NAME = 618;
    public const int AOS_ALLOW_PHONE_DETAIL = 619;
    public const int AOS_ALLOW_ACCONT_NAME = 620;
    public const int AOS_ALLOW_ACCONT_DETAIL = 621;
    public const int AOS_ALLOW_SDCARD_NAME = 622;
    public const int AOS_ALLOW_SDCARD_DETAIL = 623;
    public const int AOS_ALLOW_POP_TEXT = 624;
    public const int AOS_ALLOW_REJECT_POP_TEXT = 625;

    public const int OUT_COMMON_TEXT_NOTICE = 626;
    public const int OUT_GUIDE_POP_TEXT = 627;
    public const int OUT_COMMON_POP_ROOM_CREAT = 628;
    public const int OUT_COMMON_POP_ROOM_MAKE_FAIL = 629;
    public const int OUT_COMMON_POP_ROOM_MAKE = 630;
    public const int OUT_COMMON_POP_GAME_SERVER_ENTER_FAIL = 631;
    public const int OUT_COMMON_POP_GAME_SERVER_DISCONNECTED = 632;
    public const int OUT_COMMON_POP_LOBBY_SERVER_END = 633;
    public const int OUT_COMMON_POP_LOBBY_SERVER_ENTER_FAIL = 634;
    public const int OUT_COMMON_POP_LOBBY_SERVER_ENTER_CANCLE = 635;
    public const int OUT_COMMON_POP_LOBBY_SERVER_ENTER = 636;
    public const int OUT_SETTING_POP_MIAL_BUTTON = 637;
    public const int OUT_SETTING_TOASTPOP_COUPON_SUCCES = 638;
    public const int OUT_SETTING_TEXTCOPY_SUCCES = 639;
    public const int OUT_SETTING_LEAVE_POP = 640;
    public const int OUT_SETTING_POP_TITLE = 641;
    public const int OUT_SETTING_LOGOUT_POP = 642;
    public const int OUT_TERMS_SERVICE = 643;
    public const int OUT_TERMS_INFORMATION = 644;
    public const int OUT_TERMS_MORE_TEXT = 645;
    public const int OUT_TERMS_AGREE = 646;
    public const int OUT_TERMS_AGREE_ALL = 647;
    public const int OUT_HEROPIECE_DROP_LOCATION = 648;
    public const int OUT_PVP_TOTAL_NUMBER = 649;
    public const int OUT_DN_MESSAGE_DOWN = 650;
    public const int OUT_DN_MESSAGE_DOWN_FAIL   = 651;
    public const int OUT_DN_MESSAGE_DOWN_FIN    = 652;
    public const int OUT_DN_MESSAGE_DOWN_FAIL_RESET = 653;
    public const int OUT_ERRO_MESSAGE_DATA_NONE = 654;
    public const int OUT_ADD_DOWNLOAD_WARNING_POP = 655;
    public const int OUT_RESOURCES_DOWN_POP = 656;
    public const int OUT_DN_MESSAGE_DATA_INSPECTION = 657;
    public const int OUT_DN_MESSAGE_DATA_LOAD1 = 658;
    public const int OUT_DN_MESSAGE_DATA_LOAD2 = 659;
    public const int OUT_DN_MESSAGE_DATA_LOAD_FIN = 660;
    public const int OUT_DN_MESSAGE_DATA_LOAD_FAIL = 661;
    public const int OUT_DN_MESSAGE_DATA_DOWN_FIN = 662;
    public const int OUT_SEVER_MESSAGE_CHECK_TIME = 663;
    /// <summary>
    /// OUT_NETWORK_ERRO_POP1 and POP2 are 664 and 665, but POP3 and POP4 are 679 and 680, fifteen
    /// higher. 663 + n matches pop n only for n = 1 and 2.
    /// </summary>
    public const int OUT_NETWORK_ERRO_POP1 = 664;
    public const int OUT_NETWORK_ERRO_POP2 = 665;
    /// <summary>
    /// OIT_MESSAGE_DEVELOPING_STAGE carries a different prefix yet takes 666 in the same run,
    /// between OUT_NETWORK_ERRO_POP2 and OUT_SYSTEM_ERRO_POP.
    /// </summary>
    public const int OIT_MESSAGE_DEVELOPING_STAGE = 666;
    public const int OUT_SYSTEM_ERRO_POP = 667;
    public const int OUT_LOADING_MESSAGE_SERVER = 668;
    public const int OUT_LOADING_MESSAGE_LOGIN = 669;
    public const int OUT_LOADING_MESSAGE_LOBBY_ENTER = 670;
    public const int OUT_LOADING_MESSAGE_USER_INFO = 671;
    public const int OUT_COMMON_MESSAGE_GAME_END = 672;
    public const int OUT_GAME_END_POP = 673;
    public const int OUT_NETWORK_MESSAGE_GAMESERVER_CLOSE = 674;
    public const int OUT_GAME_MESSAGE_ENTER_CANCLE = 675;
    public const int OUT_GAME_MESSAGE_ENTER_NONE_USER = 676;
    public const int OUT_GAME_MESSAGE_ENTER_REQUEST = 677;
    public const int OUT_GAME_MESSAGE_ENTER_CHALL_CANCLE = 678;
    public const int OUT_NETWORK_ERRO_POP3 = 679;
    public const int OUT_NETWORK_ERRO_POP4 = 680;
    public const int OUT_NETWORK_MESSAGE_RECONNECT = 681;
    public const int OUT_NETWORK_MESSAGE_RECONNECT_SUCCESS = 682;
    public const int OUT_NETWORK_MESSAGE_CONNECT_END = 683;
    public const int OUT_LOADING_MESSAGE_STAGE = 684;
    public const int OUT_LOADING_MESSAGE_RESOURCE = 685;
    public const int OUT_LOADING_MESSAGE_MAP = 686;
    public const int OUT_LOADING_MESSAGE_DATA = 687;
    public const int OUT_NETWORK_MESSAGE_GAMESERVER_ENTER = 688;
    public const int OUT_NETWORK_MESSAGE_LOBBY_ENTER_FAIL = 689;
    public const int OUT_NETWORK_MESSAGE_GAMEDATA_LOAD = 690;
    public const int OUT_NETWORK_MESSAGE_GAMESERVER_FAIL   = 691;
    public const int OUT_NETWORK_MESSAGE_LOBBY_ENTER = 692;
    public const int OUT_NETWORK_MESSAGE_LOBBY_SERVER_ENTER   = 693;
    public const int OUT_NETWORK_MESSAGE_LOBBY_SERVER_CLOSE = 694;
    public const int OUT_NETWORK_MESSAGE_LOBBY_SERVER_CANCLE = 695;
    public const int OUT_NETWORK_MESSAGE_LOBBY_MOVE = 696;
    public const int OUT_MESSAGE_NOT_ACCESSIBLE = 697;
    public const int OUT_MAIL_POP_SCRIPT = 698;
    public const int OUT_DICE_UPGRADE_TEXT = 699;
    /// <summary>
    /// OUY_SOCAIL_PVP_ROOM_CANCLE is 700, in sequence with its OUT_ neighbours 699 and 701, despite
    /// its prefix.
    /// </summary>
    public const int OUY_SOCAIL_PVP_ROOM_CANCLE = 700;
    public const int OUT_GUIDE_POP_MISSION = 701;
    public const int OUT_GUIDE_POP_PVP = 702;
    public const int OUT_GUIDE_POP_TUTO_REPLAY = 703;
    

    public const int OUT_SETTING_BGM = 704;
    public const int OUT_SETTING_VOICE = 705;
    public const int OUT_SETTING_BALLON = 706;
    public const int OUT_SETTING_FRIEND_INVIT = 707;
    public const int OUT_SETTING_PROFILE = 708;
    public const int OUT_SETTING_SOCIAL_PVP = 709;
    public const int OUT_COMMON_TEXT_REFUSE = 710;
    public const int OUT_SETTING_SCREEN_FIT = 711;
    public const int OUT_SETTING_SCREEN_RATIO = 712;
    public const int OUT_SETTING_GRAPHIC = 713;
    public const int OUT_SETTING_POWER_SAVING = 714;
    /// <summary>
    /// OUT_COMMON_TEXT_LOW, MIDDLE and HIGH are 715, 716 and 717, so a zero-based level 0 to 2 maps
    /// to 715 + level. OUT_COMMON_TEXT_SOUND follows at 718.
    /// </summary>
    public const int OUT_COMMON_TEXT_LOW = 715;
    public const int OUT_COMMON_TEXT_MIDDLE = 716;
    public const int OUT_COMMON_TEXT_HIGH = 717;
    public const int OUT_COMMON_TEXT_SOUND = 718;
    public const int OUT_SETTING_COUPON = 719;
    public const int OUT_SETTING_TEXT_TERMS_USE = 720;
    public const int OUT_SETTING_TEXT_TERMS_PRIVACY = 721;
    /// <summary>
    /// This identifier contains a non-ASCII letter, which C# accepts in identifiers. The file's
    /// encoding must preserve that letter, and a spelling with a plain E names a different,
    /// undeclared member. OUT_LOBBY_SIDE_BUTTON_CAFÉ (733) uses the same letter.
    /// </summary>
    public const int OUT_SETTING_TEXT_CAFÉ_INQUIRE = 722;
    public const int OUT_SETTING_ACCONT = 723;
    public const int OUT_SETTING_BUTTON_LOGOUT = 724;
    public const int OUT_SETTING_BUTTON_LEAVE = 725;
    public const int OUT_SETTING_GAME = 726;
    public const int OUT_SETTING_PUSH = 727;
    public const int OUT_SETTING_TEXT_USER_ID = 728;
    public const int OUT_SETTING_TEXT_GAME_VER = 729;
    public const int OUT_SETTING_VIBRATION = 730;
    public const int OUT_SETTING_GAME_CAMERA = 731;
    public const int OUT_SETTING_TEXT_COPY = 732;
    public const int OUT_LOBBY_SIDE_BUTTON_CAFÉ = 733;
    public const int OUT_REWARD_POP_ADV_SPECIAL_REWARD_TEXT = 734;

	/// <summary>
	/// OUT_COLLABO_TAB1 (735) has no TAB2 beside it. Unlike the OUT_SHOP_COLLABO_TAB pair at 560
	/// and 561, there is no second value to step to here.
	/// </summary>
	public const int OUT_COLLABO_TAB1 = 735;
    public const int OUT_COLLABO_GUIDE = 736;
    public const int OUT_COLLABO_CHECKBOX = 737;
    public const int OUT_COLLABO_BUTTON_CHANGE = 738;
    public const int OUT_COLLABO_GET_POP1 = 739;
    public const int OUT_COLLABO_GET_POP2 = 740;
    public const int COMMON_MISSION_DAILY = 741;
    public const int COMMON_MISSION_WEEKLY = 742;
    public const int COMMON_MISSION_EVENT = 743;
    public const int OUT_MATCHING_TIMEOUT = 744;
    public const int OUT_LOCAL_PUSH_BALLON_MAX = 745;
	public const int OUT_LOCAL_PUSH_EXPLORE_FIN = 746;
	public const int OUT_COMMON_TEXT_PROB1 = 747;
	public const int OUT_COMMON_TEXT_MONETRAY_KR = 748;
	public const int OUT_COMMON_TEXT_MONETRAY_US = 749;
    /// <summary>
    /// The four OUT_LOGINBUTTON_ members take 750 to 753, so a zero-based index 0 to 3 maps to 750
    /// + index in the order they are declared.
    /// </summary>
    public const int OUT_LOGINBUTTON_GOOGLE = 750;
    public const int OUT_LOGINBUTTON_FACEBOOK = 751;
    public const int OUT_LOGINBUTTON_DALMETRA = 752;
    public const int OUT_LOGINBUTTON_GUEST = 753;
    public const int OUT_LOGINPOP_EMAIL = 754;
    public const int OUT_LOGINPOP_EMAIL_GIIDE = 755;
    public const int OUT_LOGINPOP_PW = 756;
    public const int OUT_LOGINPOP_PW_GUIDE1 = 757;
    public const int OUT_LOGINPOP_PW_GUIDE2 = 758;
    /// <summary>
    /// Members with the OUI_ prefix (759, 760, 761, 766, 767, 774, 775) are interleaved with OUT_
    /// members in the same run. They share its numbering rather than forming a separate block.
    /// </summary>
    public const int OUI_JOINPOP_PW_CONFIRM = 759;
    public const int OUI_JOINPOP_PW_CONFIRM_GUIDE = 760;
    public const int OUI_COMMON_BUTTON_LOGIN = 761;
    public const int OUT_LOGINPOP_JOIN_BUTTON = 762;
    public const int OUT_LOGINPOP_PW_SERCH = 763;
    public const int OUT_LOGINPOP_PW_CHANGE = 764;
    public const int OUT_LOGINPOP_PW_SHOW = 765;
    public const int OUI_JOINPOP_GUIDE_TEXT = 766;
    public const int OUI_COMMON_BUTTON_JOIN = 767;
    public const int OUT_PW_SERCHPOP_GUIDE_TEXT = 768;
    public const int OUT_PW_SERCHPOP_OLD_PW = 769;
    public const int OUT_PW_SERCHPOP_OLD_PW_GUIDE = 770;
    public const int OUT_PW_SERCHPOP_NEW_PW = 771;
    public const int OUT_PW_SERCHPOP_NEW_PW_GUIDE = 772;
    public const int OUT_PW_SERCHPOP_NEW_PW_CONFIRM_GUIDE = 773;
    public const int OUI_COMMON_BUTTON_CHANGE = 774;
    public const int OUI_GUEST_LOGIN_WARIING_POP = 775;
    public const int OUT_EMAIL_FAIL_POP = 776;
    public const int OUT_JOIN_FAIL_POP1 = 777;
    public const int OUT_PW_FAIL_POP = 778;
    public const int OUT_PW_GUIDE_POP = 779;
    public const int OUT_PW_IMPOSSIBILITY_POP = 780;
    public const int OUT_PW_RECONFIRM_POP = 781;
    public const int OUT_JOIN_FAIL_POP2 = 782;
    public const int OUT_JOIN_SUCCES = 783;

    public const int    OUT_TEMPORARY_PW_SEND_FIN = 784;
    public const int    OUT_PW_CHANGE_FIN = 785;

	public const int OUT_TUTO_PLAY_CONFIG_POP = 786;
	public const int OUT_TUTO_MENU_STORY_TITLE = 787;
    /// <summary>
    /// The six OUT_TUTO_MENU_ groups (story, deck, hero, social, explore, challenge) each have
    /// TITLE, TEXT and BUTTON in that order. Group k, counting from 0, has TITLE = 787 + 3k, TEXT =
    /// TITLE + 1 and BUTTON = TITLE + 2. For example, hero (k = 2) gives 793, 794 and 795. k = 6
    /// would give 805, which is OUT_TUTO_MENU_CLOSE.
    /// </summary>
    public const int OUT_TUTO_MENU_STORY_TEXT = 788;
    public const int OUT_TUTO_MENU_STORY_BUTTON = 789;
    public const int OUT_TUTO_MENU_DECK_TITLE = 790;
    public const int OUT_TUTO_MENU_DECK_TEXT = 791;
    public const int OUT_TUTO_MENU_DECK_BUTTON = 792;
    public const int OUT_TUTO_MENU_HERO_TITLE = 793;
    public const int OUT_TUTO_MENU_HERO_TEXT = 794;
    public const int OUT_TUTO_MENU_HERO_BUTTON = 795;
    public const int OUT_TUTO_MENU_SOCIAL_TITLE = 796;
    public const int OUT_TUTO_MENU_SOCIAL_TEXT = 797;
    public const int OUT_TUTO_MENU_SOCIAL_BUTTON = 798;
    public const int OUT_TUTO_MENU_EXPLORE_TITLE = 799;
    public const int OUT_TUTO_MENU_EXPLORE_TEXT = 800;
    public const int OUT_TUTO_MENU_EXPLORE_BUTTON = 801;
    public const int OUT_TUTO_MENU_CHALLENGE_TITLE = 802;
    public const int OUT_TUTO_MENU_CHALLENGE_TEXT = 803;
    public const int OUT_TUTO_MENU_CHALLENGE_BUTTON = 804;
    public const int OUT_TUTO_MENU_CLOSE = 805;

    public const int OUT_ADVENTURE_BULLION_INFOTEXT = 806;
    
    public const int		OUT_COLLABO_PIECE_REWARDPOP_TITLE = 807;

    public const int 		OUT_TUTO_MENU_CLOSE2 = 808;

    public const int        OUT_FRIENDSHIP_KICK_POP = 809;

    public const int        OUT_NOT_ENOUGH_DISK_POP = 810;

    public const int        OUT_NICKNAME_IMPOSSIBILITY_POP = 811;

    public const int        OUT_SOCAIL_FRAND_ACCEPT_FAIL1 = 812;

    public const int     OUT_MARBLE_HOUSE_TEXT = 813;

    public const int OUT_GOOGLE_PLAY_GAME_FAIL_POP1 = 814;

    // 네트워크 사망 메세지
    public const int NETWORK_DISCONNECTED_POP_TITLE  = 815;
    /// <summary>
    /// The NETWORK_, SYSTEM_ and LOGIN_ names from 815 to 827 have no OUT_ prefix but continue the
    /// same run without a gap, ending at LOGIN_ERROR_OVERLAP (827).
    /// </summary>
    public const int NETWORK_DISCONNECTED_POP_GUIDE  = 816;
    public const int NETWORK_RE_CONNECTION_POP_TITLE = 817;
    public const int NETWORK_RE_CONNECTION_POP_GUIDE = 818;
    public const int NETWORK_CONNECTIING_TEXT        = 819;
    public const int NETWORK_ERROR_GAME_UNKNOW       = 820;
    public const int NETWORK_ERROR_GAME_NO_ROOM      = 821;
    public const int NETWORK_ERROR_GAME_NO_USER      = 822;
    public const int NETWORK_ERROR_GAME_USE_USER     = 823;
    public const int NETWORK_ERROR_GAME_MIS_UNSEND   = 824;
    public const int NETWORK_ERROR_LOBBY_MOVE        = 825;
    public const int SYSTEM_ERROR_LOBBY_MOVE         = 826;
    public const int LOGIN_ERROR_OVERLAP             = 827;
    public const int  OUT_SHOP_LIMITED_PRODUCT_BUY_POP = 828; //상품 구매변경 팝업

    public const int OUT_MENU_OPEN_BLACK_SHOP_TITLE = 829; // 블랙상점 제목
    public const int OUT_MENU_OPEN_BLACK_SHOP_TEXT = 830; // 블랙상점 내용
    public const int OUT_MENU_OPEN_BLACK_SHOP_BUTTON = 831; // 블랙상점 버튼
    
    public const int OUT_BLACKMARKET_OPEN_TITLE = 832; // 블랙상점 제목
    public const int OUT_BLACKMARKET_OPEN_TEXT1 = 833; // 블랙상점 내용
    public const int OUT_BLACKMARKET_OPEN_TEXT2 = 834; // 블랙상점 내용
	public const int OUT_GUEST_LEAVE_TEXT = 835;

    /// <summary>
    /// The local push members come in TITLE/TEXT pairs for SPACE, HISTORIC and TIME, the same
    /// suffix order as OUT_ADVENTURE_SPACE to OUT_ADVENTURE_TIME. Pair k, counting from 0, has its
    /// title at 836 + 2k and its text one higher. OUT_LOCAL_PUSH_EXPLORE_FIN (746) is separate from
    /// these six.
    /// </summary>
    public const int OUT_LOCAL_PUSH_EXPLORE_FIN_SPACE_TITLE = 836; // 항해 푸시
    public const int OUT_LOCAL_PUSH_EXPLORE_FIN_SPACE_TEXT = 837;
    public const int OUT_LOCAL_PUSH_EXPLORE_FIN_HISTORIC_TITLE = 838; // 역사탐사 푸시
    public const int OUT_LOCAL_PUSH_EXPLORE_FIN_HISTORIC_TEXT = 839;
    public const int OUT_LOCAL_PUSH_EXPLORE_FIN_TIME_TITLE = 840; // 미지수역 푸시
    public const int OUT_LOCAL_PUSH_EXPLORE_FIN_TIME_TEXT = 841;

    public const int OUT_FRIENDSHIP_REJECT_TEXT = 842;

	// 월정액 구매 팝업
	public const int OUT_MARBLEGEM_MONTH_POP_TITLE2 = 843;
    /// <summary>
    /// OUT_MARBLEGEM_MONTH_POP_TITLE2 and TEXT2 (843 and 844) are exactly 314 above
    /// OUT_MARBLEGEM_MONTH_POP_TITLE and TEXT (529 and 530), in the same order.
    /// </summary>
    public const int OUT_MARBLEGEM_MONTH_POP_TEXT2 = 844;

    public const int OUT_FRIENDSHIP_EXIT_ERROR_TEXT = 845;


    /// <summary>
    /// OUT_SHOP_TOASTPOP_BUY_CANCLE and OUT_SHOP_TOASTPOP_BUY_FAIL1 are 846 and 847. No BUY_FAIL2
    /// follows; the next value, 848, is OUT_SHOP_FREE_GACHA.
    /// </summary>
    public const int OUT_SHOP_TOASTPOP_BUY_CANCLE   = 846;
    public const int OUT_SHOP_TOASTPOP_BUY_FAIL1    = 847;

	//무료 가챠를 가져옴
	public const int OUT_SHOP_FREE_GACHA = 848;

    /// <summary>
    /// The OUT_SOCIAL_FB_FRIENDPOP_ and OUT_SOCIAL_FRIENDPOP_ names fill 849 to 861 contiguously,
    /// so a range test over 849 to 861 covers all thirteen despite the two different prefixes.
    /// </summary>
    public const int OUT_SOCIAL_FB_FRIENDPOP_TITLE = 849;
    public const int OUT_SOCIAL_FB_FRIENDPOP_BTN_GETFRIENDMSG = 850;
    public const int OUT_SOCIAL_FRIENDPOP_BTN_SENDFRIENDMSG = 851;
    public const int OUT_SOCIAL_FRIENDPOP_BTN_ACCEPT = 852;
    public const int OUT_SOCIAL_FRIENDPOP_ACCEPTSTANDBYCOUNT = 853;
    public const int OUT_SOCIAL_FRIENDPOP_BTN_ALLREJECTION = 854;
    public const int OUT_SOCIAL_FRIENDPOP_BTN_ALLACCEPT = 855;
    public const int OUT_SOCIAL_FRIENDPOP_BTN_SENDCANCEL = 856;
    public const int OUT_SOCIAL_FRIENDPOP_SENDSTANDBYCOUNT = 857;
    public const int OUT_SOCIAL_FRIENDPOP_AUTODELETEDESC = 858;
    public const int OUT_SOCIAL_FRIENDPOP_BTN_ALLSENDCANCEL = 859;
    public const int OUT_SOCIAL_FRIENDPOP_NOTAKEMSG = 860;
    public const int OUT_SOCIAL_FRIENDPOP_NOSENDMSG = 861;                                       



    public const int OUT_SOCIAL_FBEVENT1_SPECIALREWARD_TITLE   = 862;
    /// <summary>
    /// OUT_SOCIAL_FBEVENT1_SPECIALREWARD_DESC01 to DESC04 are 863 to 866, so desc n equals 862 + n.
    /// The zero-padded suffix has no effect on the value.
    /// </summary>
    public const int OUT_SOCIAL_FBEVENT1_SPECIALREWARD_DESC01 = 863;
    public const int OUT_SOCIAL_FBEVENT1_SPECIALREWARD_DESC02 = 864;
    public const int OUT_SOCIAL_FBEVENT1_SPECIALREWARD_DESC03 = 865;
    public const int OUT_SOCIAL_FBEVENT1_SPECIALREWARD_DESC04 = 866;
    public const int OUT_SOCIAL_FBEVENT1_DESC = 867;
    public const int OUT_SOCIAL_FBEVENT1_INVITATIONCNT_BLACK = 868;                                       
    public const int OUT_SOCIAL_FBEVENT1_INVITATIONCNT_RED = 869;
    public const int OUT_SOCIAL_FBEVENT1_BTN_ALREADYGET = 870;
    public const int OUT_SOCIAL_FBEVENT1_GETDESC_NOLOGIN = 871;

    public const int OUT_SOCIAL_FBEVENT2_DESC = 872;
    public const int OUT_SOCIAL_FBEVENT2_FRIENDCOUNTTITLE = 873;
    public const int OUT_SOCIAL_FBEVENT2_FRIENDCOUNTEND = 874;
    public const int OUT_SOCIAL_FBEVENT2_FRIENDCOUNTDESC = 875;
    public const int OUT_SOCIAL_FBEVENT2_FRIENDCOUNTDESC2 = 876;
    public const int OUT_SOCIAL_FBEVENT2_BTN_ALLGET = 877;

    public const int OUT_SOCIAL_ROBBY_HELLOFRIEND_TITLE = 878;
    public const int OUT_SOCIAL_ROBBY_HELLOFRIEND_DESC = 879;
    public const int OUT_SOCIAL_ROBBY_HELLOFRIEND_BTN = 880;


    public const int OUT_SOCIAL_FBEVENT2_IF_NOLOGIN_DESC = 881;
    public const int OUT_SOCIAL_FBEVENT2_NOBODY_DESC = 882;
    public const int OUT_SOCIAL_FBEVENT2_NOBODY_FRIENDCOUNT = 883;


    public const int OUT_EXPEDITION_SHOUTCUT_BUTTON = 884;
    public const int OUT_COMMON_TEXT_OPENDAY_ALL = 885;
    public const int OUT_EXPEDITION_POP_REWARD_ITEM = 886;
    public const int OUT_EXPEDITION_SPECIAL_POP_TITLE = 887;
    public const int OUT_EXPEDITION_SPECIAL_POP_TEXT = 888;
    public const int OUT_EXPEDITION_SPECIAL_POP_TEXT_HERO = 889;
    public const int OUT_EXPEDITION_POP_REWARD_ITEM_TEXT = 890;


    public const int OUT_SOCIAL_REJECTPOP_DESC = 891;
    public const int OUT_SOCIAL_SHOW_FRIENDS_COUNT = 892;

    public const int OUT_SOCIAL_SHOW_ALL_FRIEND_REJECT = 893;
    public const int OUT_SOCIAL_POP_SENDCANCEL = 894;
    public const int OUT_SOCIAL_POP_ALLSENDCANCEL = 895;
    public const int OUT_SOCIAL_BTN_FRIENDPVP_REJECTION = 896;
    public const int OUT_SOCIAL_BTN_FRIENDINVITATION_REJECTION = 897;
    public const int OUT_SOCIAL_BTN_FRIENDPVP_CANCEL = 898;
    public const int OUT_SOCIAL_BTN_FRIENDPVP_DOING = 899;
    public const int OUT_SOCIAL_BALLOON_ALLSEND = 900;                                   
    public const int OUT_SOCIAL_BALLOON_NEVERSEND = 901;
    public const int OUT_SOCIAL_FRIENDPVP_READY = 902;
    public const int OUT_SOCIAL_FRIENDPVP_READY_DOING = 903;



    /// <summary>
    /// OUT_COMMON_TEXT_HOUR is 904 and OUT_TIME_HOUR is 40. They are separate members with separate
    /// values, and a comparison against one does not match the other.
    /// </summary>
    public const int OUT_COMMON_TEXT_HOUR = 904;
    public const int OUT_EXPEDITION_POP_REWARD_ITEM_GUIDE = 905;




    /// <summary>
    /// The six OUT_CHAR_CHOICE_ members take 906 to 911, and GUIDE_TEXT1 and GUIDE_TEXT2 are the
    /// last two, at 910 and 911.
    /// </summary>
    public const int OUT_CHAR_CHOICE_POP = 906;
    public const int OUT_CHAR_CHOICE_STAT_OPEN_BUTTON = 907;                                   
    public const int OUT_CHAR_CHOICE_STAT_CLOSE_BUTTON = 908;
    public const int OUT_CHAR_CHOICE_GAMESTART_BUTTON = 909;
    public const int OUT_CHAR_CHOICE_GUIDE_TEXT1 = 910;
    public const int OUT_CHAR_CHOICE_GUIDE_TEXT2 = 911;

	public const int OUT_SOCIAL_FB_LSIT_NOFRIEND_TEXT = 912;                             
    public const int OUT_TERMS_SERVICE_NIGHT_PUSH = 913;

    public const int OUT_SETTING_POP_NIGHT_PUSH = 914;
    public const int OUT_TERMS_SERVICE_NIGHT_PUSH_AGREE = 915;

    /// <summary>
    /// OUT_SUBSCRIPTION_CANCLE_POP_GUIDE1 and GUIDE2 are 918 and 919, directly after the title
    /// (916) and text (917). Guide n is therefore 917 + n.
    /// </summary>
    public const int OUT_SUBSCRIPTION_CANCLE_POP_TITLE = 916;
    public const int OUT_SUBSCRIPTION_CANCLE_POP_TEXT = 917;
    public const int OUT_SUBSCRIPTION_CANCLE_POP_GUIDE1 = 918;
    public const int OUT_SUBSCRIPTION_CANCLE_POP_GUIDE2 = 919;

    public const int OUT_BATTLEFRIEND_POP_1DAY_10RETURN = 920;
    /// <summary>
    /// ATTENDEVENT_COUNTDAY (921) is separated from ATTENDEVENT_DURING_THE_DAY and
    /// ATTENDEVENT_GRAND_OPEN_EVENT (924 and 925) by UNKNOWN_SHOP_GRADE and
    /// SHOP_GACHA_GET_GOODITEM. The ATTENDEVENT_ names are not contiguous.
    /// </summary>
    public const int ATTENDEVENT_COUNTDAY = 921;

    public const int UNKNOWN_SHOP_GRADE = 922;

    public const int SHOP_GACHA_GET_GOODITEM = 923;

    public const int ATTENDEVENT_DURING_THE_DAY = 924;
    public const int ATTENDEVENT_GRAND_OPEN_EVENT = 925;

	public const int OUT_DECK_STAT_TYPE_BUTTON_STICK = 926;
	public const int OUT_DECK_STAT_TYPE_BUTTON_RADIAL = 927;
    /// <summary>
    /// OUT_NOHERO_POP_ALRAM (928) and OUT_HERO_UPGRADE_POP_ALRAM (929) each have a _GO partner
    /// exactly 4 higher: 932 and 933.
    /// </summary>
    public const int OUT_NOHERO_POP_ALRAM = 928;
    public const int OUT_HERO_UPGRADE_POP_ALRAM = 929;
    public const int OUT_COMMON_TEXT_HERO_GRADE = 930;

	public const int OUT_FACEBOOK_BTNDOWN_DESC = 931;        

    public const int OUT_NOHERO_POP_ALRAM_GO = 932;

	public const int OUT_HERO_UPGRADE_POP_ALRAM_GO = 933;

    public const int OUT_SHOP_LIMITED_PRODUCT_CLOSED_TIME = 934;

    public const int OUT_SHOP_COLLABO_GACHAR_BONUS = 935;
    #region < Tooltype Message index >


    #region < Social >

    /// <summary>
    /// The enclosing region directives only fold text in editors and have no effect on the values.
    /// Numbering runs straight across them, so 935 before the first region is followed by 936 here.
    /// </summary>
    public const int OUT_SOCIAL_NOFRIENDMORE = 936;
    public const int OUT_SOCIAL_FACEBOOK_FRIENDINFO_AGREE = 937;
    public const int OUT_SOCIAL_FACEBOOK_REPOP_BTN_INVITE = 938;
    public const int OUT_SOCIAL_FACEBOOK_REPOP_COUNTDESC = 939;
    public const int OUT_SOCIAL_FACEBOOK_REPOP_COUNT = 940;
    public const int OUT_SOCIAL_FACEBOOK_REPOP_NOFRIEND = 941;
	public const int OUT_SOCIAL_FACEBOOK_REPOP_COUNTPOINT = 942;
    public const int OUT_SOCIAL_FACEBOOK_REPOP_DESC = 943;
    public const int OUT_SOCIAL_FACEBOOK_REPOP_BTN_ALLSEND = 944;

    #endregion

	#region < Deck >

	/// <summary>
	/// The Deck region holds only 945 and 946, continuing directly from the Social region's last
	/// value, 944.
	/// </summary>
	public const int OUT_SAMEOOPARTS_POP_ALRAM_DESC = 945;
    public const int OUT_SAMEOOPARTS_POP_ALRAM_BTN_OK = 946;

    #endregion
    #region < Shop >

    /// <summary>
    /// The Shop region covers 947 to 951 contiguously, so a new member added inside it would have
    /// to come after 951 to avoid reusing a value.
    /// </summary>
    public const int OUT_SHOP_BTN_GET_HERODOCUMENT = 947;
    public const int OUT_SHOP_TAB_DAYLYPACK = 948;
    public const int OUT_MARBLEHOSE_EXIT_POP_ALRAM = 949;
    public const int OUT_SHOP_MARBLEGEM_TOTAL_TEXT = 950;
    public const int OUT_SHOP_MONTH_RATE = 951;
    #endregion

	/// <summary>
	/// The OUT_SIMULATION_PVP_ names fill 952 to 968 without a break. Within them,
	/// CHOOSE_ENEMY_BTN_BEST, BETTER and GOOD are 957 to 959, and ERROR_TEXT1 to 3 are 962 to 964.
	/// OUT_SIMULATION_PVP_BTN_GOFAST is separate, at 988.
	/// </summary>
	public const int OUT_SIMULATION_PVP_DESC_TITLE = 952;
    public const int OUT_SIMULATION_PVP_DESC_DESC1 = 953;
    public const int OUT_SIMULATION_PVP_DESC_DESC2 = 954;
    public const int OUT_SIMULATION_PVP_TITLE = 955;
    public const int OUT_SIMULATION_PVP_CHOOSE_ENEMY_TITLE = 956;
    public const int OUT_SIMULATION_PVP_CHOOSE_ENEMY_BTN_BEST = 957;                                   
    public const int OUT_SIMULATION_PVP_CHOOSE_ENEMY_BTN_BETTER = 958;
	public const int OUT_SIMULATION_PVP_CHOOSE_ENEMY_BTN_GOOD = 959;
	public const int OUT_SIMULATION_PVP_BTN_START = 960;
	public const int OUT_SIMULATION_PVP_POP_DESC1 = 961;
	public const int OUT_SIMULATION_PVP_ERROR_TEXT1 = 962;
	public const int OUT_SIMULATION_PVP_ERROR_TEXT2 = 963;
	public const int OUT_SIMULATION_PVP_ERROR_TEXT3 = 964;
	public const int OUT_SIMULATION_PVP_BTN_AI_INFORMATION = 965;
	public const int OUT_SIMULATION_PVP_GUIDE_TEXT = 966;
	public const int OUT_SIMULATION_PVP_HERO_CHALLENGE = 967;
	public const int OUT_SIMULATION_PVP_POP_LIMITED_NUMBER = 968;

    #region < 약관 >

    /// <summary>
    /// The six members in this region take 969 to 974. MENU1 (970) and MENU2 (972) are split by
    /// MENU1_DESC (971).
    /// </summary>
    public const int OUT_TERMS_SERVICE_RENUAL_TITLE = 969;
	public const int OUT_TERMS_SERVICE_RENUAL_MENU1 = 970;                                   
    public const int OUT_TERMS_SERVICE_RENUAL_MENU1_DESC = 971;
    public const int OUT_TERMS_SERVICE_RENUAL_MENU2 = 972;
    public const int OUT_TERMS_SERVICE_RENUAL_BTN_SELECT_ALL_START = 973;
	public const int OUT_TERMS_SERVICE_RENUAL_BTN_START = 974;

    #endregion

	public const int OUT_SETTING_INGAMETIP = 975;
    public const int OUT_SETTING_INGAMETIP_HERO_SUMMON = 976;

	/// <summary>
	/// The eight OUT_CHANGENICK_ members are contiguous from 977 to 984, so a range test over that
	/// span selects all of them.
	/// </summary>
	public const int OUT_CHANGENICK_BTN_MAIN = 977;
    public const int OUT_CHANGENICK_POP_TITLE = 978;
    public const int OUT_CHANGENICK_POP_BEFORE = 979;
    public const int OUT_CHANGENICK_POP_AFTER = 980;
    public const int OUT_CHANGENICK_POP_INITWORD = 981;
    public const int OUT_CHANGENICK_POP_BTN_CHANGE = 982;
    public const int OUT_CHANGENICK_POP_BTN_INIT_COST = 983;
    public const int OUT_CHANGENICK_TOASTPOP_CHANGENICK = 984;

	/// <summary>
	/// OUT_OOPARTS_TAKEOFF_POP_TITLE, DESC and BTN are 985, 986 and 987, in that order.
	/// </summary>
	public const int OUT_OOPARTS_TAKEOFF_POP_TITLE = 985;
    public const int OUT_OOPARTS_TAKEOFF_POP_DESC = 986;                                   
    public const int OUT_OOPARTS_TAKEOFF_POP_BTN = 987;

    /* 초보 PVP */

	public const int OUT_SIMULATION_PVP_BTN_GOFAST = 988; 


    /* 카루타 PVP 컬라보 명예의 전당 */
    public const int OUT_CHAR_DECK_COLLABO_EXPDESC = 989;


    /* 요마이 펫 관련 */

    public const int OUT_EQUIP_LIMITED_CONDITION = 990; // 요마이펫 제한 조건
    
    public const int OUT_NOEQUIP = 991; // 요마이펫x)
    public const int OUT_DECK_OOPARTS_DEFINE_MEMBER = 992; // 전투멤버
    public const int OUT_DECK_OOPARTS_DEFINE_ALL = 993; // 보유중인 모든 요마이
    public const int OUT_DECK_OOPARTS_DEFINE_MATERIAL = 994; // 재료
    public const int OUT_POP_LACK_OF_EQUIP = 995; // 재화부족 (요마이펫)

    /// <summary>
    /// OUT_EQUIP_LIMITED_CONDITION2 is 996, six above OUT_EQUIP_LIMITED_CONDITION (990), with the
    /// five members from 991 to 995 between them.
    /// </summary>
    public const int OUT_EQUIP_LIMITED_CONDITION2 = 996;

	public const int OUT_MISSION_DAILY_SHOW = 997;                                   

    /* 거래 */
    public const int OUT_STORAGE_MOVE = 998;
    /// <summary>
    /// OUT_STORAGE_UPGRADE is 999, while OUT_STORAGE_UPGRADE_TOASTPOP is 1003, so the storage names
    /// are not adjacent.
    /// </summary>
    public const int OUT_STORAGE_UPGRADE = 999;

    /// <summary>
    /// At 1000, this member is the first value with four decimal digits. Every value up to 999 has
    /// at most three.
    /// </summary>
    public const int OUT_EQUIP_PRIVATE_OOPARTS_TOASTPOP = 1000; 
    public const int OUT_DECK_POP_DOWNGRADE_CHAR = 1001;

    /// <summary>
    /// OUT_TAKEOFF_PRIVATE_OOPARTS_POP (1002) and OUT_EQUIP_PRIVATE_OOPARTS_TOASTPOP (1000) differ
    /// by 2, with OUT_DECK_POP_DOWNGRADE_CHAR (1001) between them.
    /// </summary>
    public const int OUT_TAKEOFF_PRIVATE_OOPARTS_POP = 1002;
    public const int OUT_STORAGE_UPGRADE_TOASTPOP = 1003;

    public const int OUT_NOVELGUIDE_POP_CLOSE = 1004;
    public const int OUT_NOVELPACKAGE_POP_CLOSE = 1005;
    public const int OUT_CHAR_SLOTOPEN2 = 1006;  
    public const int OUT_OOPARTS_ENHANCE_BONUS = 1007;

    /// <summary>
    /// These two are 1008 and 1009, each exactly 687 above OUT_CHAR_SLOT_LACK and
    /// OUT_OPARTS_SLOT_LACK, in the same order.
    /// </summary>
    public const int OUT_CHAR_SLOT_LACK_MAXENCHANT = 1008; 
    public const int OUT_OPARTS_SLOT_LACK_MAXENCHANT = 1009; 

    public const int OUT_ITEM_DROP_LOCATION = 1010;

    public const int OUT_BTN_RELATION_ITEM = 1011;

    public const int OUT_NOVEL_SPECIALITEM_BALOONTEXT = 1012;

	/// <summary>
	/// OUT_SOCIAL_PVP_INVIT_DISCONNECT is 1013, far from OUT_SOCIAL_PVP_INVIT_REJECT (481), so a
	/// check over the earlier invitation values does not include it.
	/// </summary>
	public const int OUT_SOCIAL_PVP_INVIT_DISCONNECT = 1013;
    public const int OUT_SOCIAL_PVP_REJECT_TEXT = 1014;


    /// <summary>
    /// The values after this one, 1016 and 1017, end the table, and 1017 is the largest value. A
    /// new member numbered 1018 keeps the run unbroken. Changing an existing value takes effect in
    /// other assemblies only after they are recompiled, because const values are copied into the
    /// code that uses them.
    /// </summary>
    public const int OUT_SOCIAL_PVP_ROOMBOSS = 1015;

    /*
	* 탐사 완료 사탕 보너스
	*/
	public const int OUT_ADVENTURE_COMPLETE_BALOONTEXT = 1016;

    /* 골드 보너스(알/스텝) */
    public const int OUT_ADVENTURE_GOLDBONUS_STEPTEXT = 1017;

    #endregion  
}
