/// <summary>
/// Every value is a position in one shared text list, numbered without gaps from 0 to 330.
/// Inserting or renumbering a constant in the middle shifts every later index, so new entries go at
/// the end with the next free number.
/// </summary>
public class TXTUTORIAL
{
	/// <summary>
	/// OUT_TUTORIAL_n holds n minus 1: OUT_TUTORIAL_1 is 0, OUT_TUTORIAL_10 is 9 and
	/// OUT_TUTORIAL_56 is 55, 56 entries in all.
	/// </summary>
	public const int OUT_TUTORIAL_1 = 0;
	public const int OUT_TUTORIAL_2 = 1;
	public const int OUT_TUTORIAL_3 = 2;
	public const int OUT_TUTORIAL_4 = 3;
	public const int OUT_TUTORIAL_5 = 4;
	public const int OUT_TUTORIAL_6 = 5;
	public const int OUT_TUTORIAL_7 = 6;
	public const int OUT_TUTORIAL_8 = 7;
	public const int OUT_TUTORIAL_9 = 8;
	public const int OUT_TUTORIAL_10 = 9;
	public const int OUT_TUTORIAL_11 = 10;
	public const int OUT_TUTORIAL_12 = 11;
	public const int OUT_TUTORIAL_13 = 12;
	public const int OUT_TUTORIAL_14 = 13;
	public const int OUT_TUTORIAL_15 = 14;
	public const int OUT_TUTORIAL_16 = 15;
	public const int OUT_TUTORIAL_17 = 16;
	public const int OUT_TUTORIAL_18 = 17;
	public const int OUT_TUTORIAL_19 = 18;
	public const int OUT_TUTORIAL_20 = 19;
	public const int OUT_TUTORIAL_21 = 20;
	public const int OUT_TUTORIAL_22 = 21;
	public const int OUT_TUTORIAL_23 = 22;
	public const int OUT_TUTORIAL_24 = 23;
	public const int OUT_TUTORIAL_25 = 24;
	public const int OUT_TUTORIAL_26 = 25;
	public const int OUT_TUTORIAL_27 = 26;
	public const int OUT_TUTORIAL_28 = 27;
	public const int OUT_TUTORIAL_29 = 28;
	public const int OUT_TUTORIAL_30 = 29;
	public const int OUT_TUTORIAL_31 = 30;
	public const int OUT_TUTORIAL_32 = 31;
	public const int OUT_TUTORIAL_33 = 32;
	public const int OUT_TUTORIAL_34 = 33;
	public const int OUT_TUTORIAL_35 = 34;
	public const int OUT_TUTORIAL_36 = 35;
	public const int OUT_TUTORIAL_37 = 36;
	public const int OUT_TUTORIAL_38 = 37;
	public const int OUT_TUTORIAL_39 = 38;
	public const int OUT_TUTORIAL_40 = 39;
	public const int OUT_TUTORIAL_41 = 40;
	public const int OUT_TUTORIAL_42 = 41;
	public const int OUT_TUTORIAL_43 = 42;
	public const int OUT_TUTORIAL_44 = 43;
	public const int OUT_TUTORIAL_45 = 44;
	public const int OUT_TUTORIAL_46 = 45;
	public const int OUT_TUTORIAL_47 = 46;
	public const int OUT_TUTORIAL_48 = 47;
	public const int OUT_TUTORIAL_49 = 48;
	public const int OUT_TUTORIAL_50 = 49;
	public const int OUT_TUTORIAL_51 = 50;
	public const int OUT_TUTORIAL_52 = 51;
	public const int OUT_TUTORIAL_53 = 52;
	public const int OUT_TUTORIAL_54 = 53;
	public const int OUT_TUTORIAL_55 = 54;
	public const int OUT_TUTORIAL_56 = 55;

	/// <summary>
	/// IN_ indices continue straight after the last OUT_ index, 55, so the two groups share one
	/// range.
	/// </summary>
	public const int IN_TUTORIAL_1 = 56;
	/// <summary>
	/// From IN_TUTORIAL_1 to IN_TUTORIAL_44 the value is the suffix plus 55, so IN_TUTORIAL_2 is
	/// 57, IN_TUTORIAL_20 is 75 and IN_TUTORIAL_44 is 99.
	/// </summary>
	public const int IN_TUTORIAL_2 = 57;
	public const int IN_TUTORIAL_3 = 58;
	public const int IN_TUTORIAL_4 = 59;
	public const int IN_TUTORIAL_5 = 60;
	public const int IN_TUTORIAL_6 = 61;
	public const int IN_TUTORIAL_7 = 62;
	public const int IN_TUTORIAL_8 = 63;
	public const int IN_TUTORIAL_9 = 64;
	public const int IN_TUTORIAL_10 = 65;
	public const int IN_TUTORIAL_11 = 66;
	public const int IN_TUTORIAL_12 = 67;
	public const int IN_TUTORIAL_13 = 68;
	public const int IN_TUTORIAL_14 = 69;
	public const int IN_TUTORIAL_15 = 70;
	public const int IN_TUTORIAL_16 = 71;
	public const int IN_TUTORIAL_17 = 72;
	public const int IN_TUTORIAL_18 = 73;
	public const int IN_TUTORIAL_19 = 74;
	public const int IN_TUTORIAL_20 = 75;
	public const int IN_TUTORIAL_21 = 76;
	public const int IN_TUTORIAL_22 = 77;
	public const int IN_TUTORIAL_23 = 78;
	public const int IN_TUTORIAL_24 = 79;
	public const int IN_TUTORIAL_25 = 80;
	public const int IN_TUTORIAL_26 = 81;
	public const int IN_TUTORIAL_27 = 82;
	public const int IN_TUTORIAL_28 = 83;
	public const int IN_TUTORIAL_29 = 84;

	/// <summary>
	/// The blank line here splits the names only, not the values: IN_TUTORIAL_29 is 84 and
	/// IN_TUTORIAL_30 is 85, still the suffix plus 55.
	/// </summary>
	public const int IN_TUTORIAL_30 = 85;
	public const int IN_TUTORIAL_31 = 86;
	public const int IN_TUTORIAL_32 = 87;
	public const int IN_TUTORIAL_33 = 88;
	public const int IN_TUTORIAL_34 = 89;
	public const int IN_TUTORIAL_35 = 90;
	public const int IN_TUTORIAL_36 = 91;
	public const int IN_TUTORIAL_37 = 92;
	public const int IN_TUTORIAL_38 = 93;
	public const int IN_TUTORIAL_39 = 94;

	/// <summary>
	/// The same holds across this break: IN_TUTORIAL_39 is 94 and IN_TUTORIAL_40 is 95.
	/// </summary>
	public const int IN_TUTORIAL_40 = 95;
	public const int IN_TUTORIAL_41 = 96;
	public const int IN_TUTORIAL_42 = 97;
	public const int IN_TUTORIAL_43 = 98;
	public const int IN_TUTORIAL_44 = 99;
	/// <summary>
	/// The suffix skips 45, but the value still follows 99 with no gap. The number in a name is not
	/// a reliable guide to its index.
	/// </summary>
	public const int IN_TUTORIAL_46 = 100;

	/// <summary>
	/// The marble house steps run from 101 to 127, one per suffix 01 to 27.
	/// </summary>
	public const int IN_MARBLE_HOUSE_TUTORIAL_01 = 101;
	public const int IN_MARBLE_HOUSE_TUTORIAL_02 = 102;
	public const int IN_MARBLE_HOUSE_TUTORIAL_03 = 103;
	public const int IN_MARBLE_HOUSE_TUTORIAL_04 = 104;
	public const int IN_MARBLE_HOUSE_TUTORIAL_05 = 105;
	public const int IN_MARBLE_HOUSE_TUTORIAL_06 = 106;
	public const int IN_MARBLE_HOUSE_TUTORIAL_07 = 107;
	public const int IN_MARBLE_HOUSE_TUTORIAL_08 = 108;
	public const int IN_MARBLE_HOUSE_TUTORIAL_09 = 109;
	public const int IN_MARBLE_HOUSE_TUTORIAL_10 = 110;
	public const int IN_MARBLE_HOUSE_TUTORIAL_11 = 111;
	public const int IN_MARBLE_HOUSE_TUTORIAL_12 = 112;
	public const int IN_MARBLE_HOUSE_TUTORIAL_13 = 113;
	public const int IN_MARBLE_HOUSE_TUTORIAL_14 = 114;
	public const int IN_MARBLE_HOUSE_TUTORIAL_15 = 115;
	public const int IN_MARBLE_HOUSE_TUTORIAL_16 = 116;
	public const int IN_MARBLE_HOUSE_TUTORIAL_17 = 117;
	public const int IN_MARBLE_HOUSE_TUTORIAL_18 = 118;
	public const int IN_MARBLE_HOUSE_TUTORIAL_19 = 119;
	public const int IN_MARBLE_HOUSE_TUTORIAL_20 = 120;
	public const int IN_MARBLE_HOUSE_TUTORIAL_21 = 121;
	public const int IN_MARBLE_HOUSE_TUTORIAL_22 = 122;
	public const int IN_MARBLE_HOUSE_TUTORIAL_23 = 123;
	public const int IN_MARBLE_HOUSE_TUTORIAL_24 = 124;
	public const int IN_MARBLE_HOUSE_TUTORIAL_25 = 125;
	public const int IN_MARBLE_HOUSE_TUTORIAL_26 = 126;
	public const int IN_MARBLE_HOUSE_TUTORIAL_27 = 127;

	// 신 설명
	public const int OPEN_MISSION_CHALLENGE = 128;
	public const int OPEN_MISSION_COLLABO = 129;
	public const int OPEN_MISSION_SOCIAL = 130;
	public const int OPEN_MISSION_EXPLORE = 131;
	public const int OPEN_MISSION_DICE = 132;
	public const int OPEN_MISSION_DECK = 133;
	public const int OPEN_MISSION_SHOP = 134;
	public const int OPEN_MISSION_STORY = 135;
	public const int OPEN_MISSION_HERO = 136;


	// 신 로딩 설명
	public const int LOADING_OPENING = 137;
	/// <summary>
	/// LOADING_PVP_1 and _2 are 138 and 139, followed by LOADING_PVP_WIN_1 and _2 at 140 and 141,
	/// and a single LOADING_PVP_LOSE_1 at 142.
	/// </summary>
	public const int LOADING_PVP_1 = 138;
	public const int LOADING_PVP_2 = 139;
	public const int LOADING_PVP_WIN_1 = 140;
	public const int LOADING_PVP_WIN_2 = 141;
	public const int LOADING_PVP_LOSE_1 = 142;
	public const int LOADING_ARENA_1 = 143;
	public const int LOADING_ARENA_2 = 144;
	public const int LOADING_DECK_EQUIP = 145;
	/// <summary>
	/// The four LOADING_DECK_GRADE_ steps take 146 to 149, so LOADING_DECK_GRADE_n is n plus 145.
	/// </summary>
	public const int LOADING_DECK_GRADE_1 = 146;
	public const int LOADING_DECK_GRADE_2 = 147;
	public const int LOADING_DECK_GRADE_3 = 148;
	public const int LOADING_DECK_GRADE_4 = 149;
	public const int LOADING_CHALLENGE_1 = 150;
	public const int LOADING_CHALLENGE_2 = 151;
	public const int LOADING_TIME_1 = 152;
	public const int LOADING_COLLABO_1 = 153;
	public const int LOADING_COLLABO_2 = 154;
	public const int LOADING_COLLABO_3 = 155;
	public const int LOADING_STORY_1 = 156;
	public const int LOADING_STORY_2 = 157;
	/// <summary>
	/// The three dice topics take two values each in a row: CRITICAL 158 and 159, LUCKY 160 and
	/// 161, DANGER 162 and 163.
	/// </summary>
	public const int LOADING_DICE_CRITICAL_1 = 158;
	public const int LOADING_DICE_CRITICAL_2 = 159;
	public const int LOADING_DICE_LUCKY_1 = 160;
	public const int LOADING_DICE_LUCKY_2 = 161;
	public const int LOADING_DICE_DANGER_1 = 162;
	public const int LOADING_DICE_DANGER_2 = 163;
	public const int LOADING_SUMMON_HERO_1 = 164;
	public const int LOADING_SUMMON_HERO_2 = 165;
	public const int LOADING_APPEAR_HERO_1 = 166;
	public const int LOADING_APPEAR_HERO_2 = 167;
	public const int LOADING_EVENT_RUINS_1 = 168;
	public const int LOADING_EVENT_RUINS_2 = 169;
	public const int LOADING_EVENT_START_1 = 170;
	public const int LOADING_EVENT_START_2 = 171;

	/// <summary>
	/// LOADING_LANDMARK_n is n plus 171, so _1 is 172 and _5 is 176. Each five-step group from here
	/// to TUTORIAL_ADVENTURE_STRING_ follows on directly from the previous one.
	/// </summary>
	public const int LOADING_LANDMARK_1 = 172;
	public const int LOADING_LANDMARK_2 = 173;
	public const int LOADING_LANDMARK_3 = 174;
	public const int LOADING_LANDMARK_4 = 175;
	public const int LOADING_LANDMARK_5 = 176;

	/// <summary>
	/// LOADING_TIURIST_MONO_n is n plus 176, giving 177 to 181.
	/// </summary>
	public const int LOADING_TIURIST_MONO_1 = 177;
	public const int LOADING_TIURIST_MONO_2 = 178;
	public const int LOADING_TIURIST_MONO_3 = 179;
	public const int LOADING_TIURIST_MONO_4 = 180;
	public const int LOADING_TIURIST_MONO_5 = 181;

	/// <summary>
	/// LOADING_MOVE_BLOCK_n is n plus 181, giving 182 to 186.
	/// </summary>
	public const int LOADING_MOVE_BLOCK_1 = 182;
	public const int LOADING_MOVE_BLOCK_2 = 183;
	public const int LOADING_MOVE_BLOCK_3 = 184;
	public const int LOADING_MOVE_BLOCK_4 = 185;
	public const int LOADING_MOVE_BLOCK_5 = 186;

	/// <summary>
	/// LOADING_WIN_CONDITION_n is n plus 186, giving 187 to 191, the last LOADING_ value before the
	/// LOADING_TIP_ group.
	/// </summary>
	public const int LOADING_WIN_CONDITION_1 = 187;
	public const int LOADING_WIN_CONDITION_2 = 188;
	public const int LOADING_WIN_CONDITION_3 = 189;
	public const int LOADING_WIN_CONDITION_4 = 190;
	public const int LOADING_WIN_CONDITION_5 = 191;

	/// <summary>
	/// TUTORIAL_ADVENTURE_TIME_n is n plus 191, giving 192 to 196.
	/// </summary>
	public const int TUTORIAL_ADVENTURE_TIME_1 = 192;
	public const int TUTORIAL_ADVENTURE_TIME_2 = 193;
	public const int TUTORIAL_ADVENTURE_TIME_3 = 194;
	public const int TUTORIAL_ADVENTURE_TIME_4 = 195;
	public const int TUTORIAL_ADVENTURE_TIME_5 = 196;

	/// <summary>
	/// TUTORIAL_ADVENTURE_STRING_n is n plus 196, giving 197 to 201.
	/// </summary>
	public const int TUTORIAL_ADVENTURE_STRING_1 = 197;
	public const int TUTORIAL_ADVENTURE_STRING_2 = 198;
	public const int TUTORIAL_ADVENTURE_STRING_3 = 199;
	public const int TUTORIAL_ADVENTURE_STRING_4 = 200;
	public const int TUTORIAL_ADVENTURE_STRING_5 = 201;

	/// <summary>
	/// Single steps and pairs share 202 to 207: TUTORIAL_GOLD_COUNT_1 at 203 sits between the
	/// challenge step and the deck combine pair at 204 and 205.
	/// </summary>
	public const int TUTORIAL_CHALLENGE_1 = 202;
	public const int TUTORIAL_GOLD_COUNT_1 = 203;
	public const int TUTORIAL_DECK_COMBINE_1 = 204;
	public const int TUTORIAL_DECK_COMBINE_2 = 205;
	public const int TUTORIAL_DECK_ENHANCE_1 = 206;
	public const int TUTORIAL_DECK_ENHANCE_2 = 207;

	/// <summary>
	/// TUTORIAL_HERO_n is n plus 207 only for 1 to 6. Applying that formula to 7 would give 214,
	/// which is TUTORIAL_ISLAND_1.
	/// </summary>
	public const int TUTORIAL_HERO_1 = 208;
	public const int TUTORIAL_HERO_2 = 209;
	public const int TUTORIAL_HERO_3 = 210;
	public const int TUTORIAL_HERO_4 = 211;
	public const int TUTORIAL_HERO_5 = 212;
	public const int TUTORIAL_HERO_6 = 213;

	/// <summary>
	/// The two island steps take 214 and 215, straight after TUTORIAL_HERO_6 at 213.
	/// </summary>
	public const int TUTORIAL_ISLAND_1 = 214;
	public const int TUTORIAL_ISLAND_2 = 215;

	/// <summary>
	/// TUTORIAL_SEAD_n is n plus 215, giving 216 to 220.
	/// </summary>
	public const int TUTORIAL_SEAD_1 = 216;
	public const int TUTORIAL_SEAD_2 = 217;
	public const int TUTORIAL_SEAD_3 = 218;
	public const int TUTORIAL_SEAD_4 = 219;
	public const int TUTORIAL_SEAD_5 = 220;

	/// <summary>
	/// TUTORIAL_TOURIST_EFFECT_n is n plus 220, giving 221 to 225.
	/// </summary>
	public const int TUTORIAL_TOURIST_EFFECT_1 = 221;
	public const int TUTORIAL_TOURIST_EFFECT_2 = 222;
	public const int TUTORIAL_TOURIST_EFFECT_3 = 223;
	public const int TUTORIAL_TOURIST_EFFECT_4 = 224;
	public const int TUTORIAL_TOURIST_EFFECT_5 = 225;

	/// <summary>
	/// The bankruptcy and color monopoly pairs take 226 to 229, two indices each.
	/// </summary>
	public const int TUTORIAL_BANKRUPCY_1 = 226;
	public const int TUTORIAL_BANKRUPCY_2 = 227;

	public const int TUTORIAL_COLORMONOPOLY_1 = 228;
	public const int TUTORIAL_COLORMONOPOLY_2 = 229;

	/// <summary>
	/// The three TUTORIAL_DECIDED_ steps take 230 to 232, and the two TUTORIAL_OOPARTS_ steps
	/// follow at 233 and 234.
	/// </summary>
	public const int TUTORIAL_DECIDED_1 = 230;
	public const int TUTORIAL_DECIDED_2 = 231;
	public const int TUTORIAL_DECIDED_3 = 232;

	public const int TUTORIAL_OOPARTS_1 = 233;
	public const int TUTORIAL_OOPARTS_2 = 234;

	/// <summary>
	/// The social block runs from 235 to 244 but mixes several name groups, each restarting its
	/// suffix at 1: SOCIAL_1 is 235, NAME is 236 to 239, LOGIN is 240, FRIENDS is 241 and STORY is
	/// 242 to 244.
	/// </summary>
	public const int TUTORIAL_SOCIAL_1 = 235;
	public const int TUTORIAL_SOCIAL_NAME_1 = 236;
	public const int TUTORIAL_SOCIAL_NAME_2 = 237;
	public const int TUTORIAL_SOCIAL_NAME_3 = 238;
	public const int TUTORIAL_SOCIAL_NAME_4 = 239;
	public const int TUTORIAL_SOCIAL_LOGIN_1 = 240;
	public const int TUTORIAL_SOCIAL_FRIENDS_1 = 241;

	public const int TUTORIAL_SOCIAL_STORY_1 = 242;
	public const int TUTORIAL_SOCIAL_STORY_2 = 243;
	public const int TUTORIAL_SOCIAL_STORY_3 = 244;

	/// <summary>
	/// The two purchase steps take 245 and 246, just before the tips begin.
	/// </summary>
	public const int TUTORIAL_TOURSITE_PURCHASE_1 = 245;
	public const int TUTORIAL_TOURSITE_PURCHASE_2 = 246;

	/// <summary>
	/// LOADING_TIP_n is n plus 246, 17 values from 247 to 263. These sit far from the other
	/// LOADING_ values, which stop at 191, so a shared prefix does not mark one range.
	/// </summary>
	public const int LOADING_TIP_1 = 247;
	public const int LOADING_TIP_2 = 248;
	public const int LOADING_TIP_3 = 249;
	public const int LOADING_TIP_4 = 250;
	public const int LOADING_TIP_5 = 251;
	public const int LOADING_TIP_6 = 252;
	public const int LOADING_TIP_7 = 253;
	public const int LOADING_TIP_8 = 254;
	public const int LOADING_TIP_9 = 255;
	public const int LOADING_TIP_10 = 256;
	public const int LOADING_TIP_11 = 257;
	public const int LOADING_TIP_12 = 258;
	public const int LOADING_TIP_13 = 259;
	public const int LOADING_TIP_14 = 260;
	public const int LOADING_TIP_15 = 261;
	public const int LOADING_TIP_16 = 262;
	public const int LOADING_TIP_17 = 263;

	/// <summary>
	/// TUTORIAL_HERO_7 sits here at 264 rather than after TUTORIAL_HERO_6 at 213, because indices
	/// are only handed out in order of addition.
	/// </summary>
	public const int TUTORIAL_HERO_7 = 264;

	/// <summary>
	/// TUTORIAL_IMG_n is n plus 264, giving 265 to 274.
	/// </summary>
	public const int TUTORIAL_IMG_1 = 265;
	public const int TUTORIAL_IMG_2 = 266;
	public const int TUTORIAL_IMG_3 = 267;
	public const int TUTORIAL_IMG_4 = 268;
	public const int TUTORIAL_IMG_5 = 269;
	public const int TUTORIAL_IMG_6 = 270;
	public const int TUTORIAL_IMG_7 = 271;
	public const int TUTORIAL_IMG_8 = 272;
	public const int TUTORIAL_IMG_9 = 273;
	public const int TUTORIAL_IMG_10 = 274;

	/// <summary>
	/// TUTORIAL_QUEST_1 to _3 are the suffix plus 274, giving 275 to 277.
	/// </summary>
	public const int TUTORIAL_QUEST_1 = 275;
	public const int TUTORIAL_QUEST_2 = 276;
	public const int TUTORIAL_QUEST_3 = 277;
	/// <summary>
	/// The _3_1 and _3_2 steps take the next two indices, so TUTORIAL_QUEST_4 is 280, not 278.
	/// </summary>
	public const int TUTORIAL_QUEST_3_1 = 278;
	public const int TUTORIAL_QUEST_3_2 = 279;
	/// <summary>
	/// From TUTORIAL_QUEST_4 through _19, the value is the suffix plus 276, so _10 is 286 and _19
	/// is 295. The quest numbers do not continue in this run.
	/// </summary>
	public const int TUTORIAL_QUEST_4 = 280;
	public const int TUTORIAL_QUEST_5 = 281;
	public const int TUTORIAL_QUEST_6 = 282;
	public const int TUTORIAL_QUEST_7 = 283;
	public const int TUTORIAL_QUEST_8 = 284;
	public const int TUTORIAL_QUEST_9 = 285;
	public const int TUTORIAL_QUEST_10 = 286;
	public const int TUTORIAL_QUEST_11 = 287;
	public const int TUTORIAL_QUEST_12 = 288;
	public const int TUTORIAL_QUEST_13 = 289;
	public const int TUTORIAL_QUEST_14 = 290;
	public const int TUTORIAL_QUEST_15 = 291;
	public const int TUTORIAL_QUEST_16 = 292;
	public const int TUTORIAL_QUEST_17 = 293;
	public const int TUTORIAL_QUEST_18 = 294;
	public const int TUTORIAL_QUEST_19 = 295;

	/// <summary>
	/// TUTORIAL_PVP_REWARD_n is n plus 295, seven values from 296 to 302.
	/// </summary>
	public const int TUTORIAL_PVP_REWARD_1 = 296;
	public const int TUTORIAL_PVP_REWARD_2 = 297;
	public const int TUTORIAL_PVP_REWARD_3 = 298;
	public const int TUTORIAL_PVP_REWARD_4 = 299;
	public const int TUTORIAL_PVP_REWARD_5 = 300;
	public const int TUTORIAL_PVP_REWARD_6 = 301;
	public const int TUTORIAL_PVP_REWARD_7 = 302;

	/// <summary>
	/// The suffix starts at 0 here, so OUT2_GUIDE_COUNT_0 is 303 and OUT2_GUIDE_COUNT_7 is 310.
	/// </summary>
	public const int OUT2_GUIDE_COUNT_0 = 303;
	public const int OUT2_GUIDE_COUNT_1 = 304;
	public const int OUT2_GUIDE_COUNT_2 = 305;
	public const int OUT2_GUIDE_COUNT_3 = 306;
	public const int OUT2_GUIDE_COUNT_4 = 307;
	public const int OUT2_GUIDE_COUNT_5 = 308;
	public const int OUT2_GUIDE_COUNT_6 = 309;
	public const int OUT2_GUIDE_COUNT_7 = 310;

	/// <summary>
	/// TUTORIAL_PVP_n is n plus 310, giving 311 to 314. This range is separate from
	/// TUTORIAL_PVP_REWARD_ at 296 to 302 despite the shared prefix.
	/// </summary>
	public const int TUTORIAL_PVP_1 = 311;
	public const int TUTORIAL_PVP_2 = 312;
	public const int TUTORIAL_PVP_3 = 313;
	public const int TUTORIAL_PVP_4 = 314;

	/// <summary>
	/// TUTORIAL_REWARD_n is n plus 314, thirteen values from 315 to 327.
	/// </summary>
	public const int TUTORIAL_REWARD_1 = 315;
	public const int TUTORIAL_REWARD_2 = 316;
	public const int TUTORIAL_REWARD_3 = 317;
	public const int TUTORIAL_REWARD_4 = 318;
	public const int TUTORIAL_REWARD_5 = 319;
	public const int TUTORIAL_REWARD_6 = 320;
	public const int TUTORIAL_REWARD_7 = 321;
	public const int TUTORIAL_REWARD_8 = 322;
	public const int TUTORIAL_REWARD_9 = 323;
	public const int TUTORIAL_REWARD_10 = 324;
	public const int TUTORIAL_REWARD_11 = 325;
	public const int TUTORIAL_REWARD_12 = 326;
	public const int TUTORIAL_REWARD_13 = 327;

	/// <summary>
	/// The ending text takes 328, one past TUTORIAL_REWARD_13, yet it is not the last index.
	/// </summary>
	public const int OUT2_TUTORIAL_QUEST_ENDING_TEXT = 328;

	/// <summary>
	/// Quest steps 20 and 21 come after the ending text at 328, taking 329 and 330.
	/// </summary>
	public const int TUTORIAL_QUEST_20 = 329;
	/// <summary>
	/// TUTORIAL_QUEST_21 at 330 is the highest index, so any text list read through these constants
	/// needs at least 331 entries.
	/// </summary>
	public const int TUTORIAL_QUEST_21 = 330;
}
