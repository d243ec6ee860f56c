/// <summary>
/// Assigns each costume entry a fixed integer id from 0 to 253 with no gaps, in pairs: every even
/// id names a costume and the next odd id is its DETAIL entry. The first ten characters each take
/// ten ids for grades C, B, A, S and SS, so id = 10 × character position + 2 × grade position + 1
/// for DETAIL; for example MIHO (position 1), grade A (position 2), DETAIL gives 10 + 4 + 1 = 15.
/// The MUDO and RAPPER groups start at grade B and take eight ids, and the YULGANG groups start at
/// A and take six. After them come rental and non-rental SANTA pairs, then the ENHANCE_MAN grades.
/// Because these are const fields, C# copies each value into any code that uses it, so renumbering
/// one requires rebuilding that code.
/// </summary>
public class TXCOSTUME
{
	public const int COS_ANGELINA_C = 0;

	public const int COS_ANGELINA_C_DETAIL = 1;

	public const int COS_ANGELINA_B = 2;

	public const int COS_ANGELINA_B_DETAIL = 3;

	public const int COS_ANGELINA_A = 4;

	public const int COS_ANGELINA_A_DETAIL = 5;

	public const int COS_ANGELINA_S = 6;

	public const int COS_ANGELINA_S_DETAIL = 7;

	public const int COS_ANGELINA_SS = 8;

	public const int COS_ANGELINA_SS_DETAIL = 9;

	public const int COS_MIHO_C = 10;

	public const int COS_MIHO_C_DETAIL = 11;

	public const int COS_MIHO_B = 12;

	public const int COS_MIHO_B_DETAIL = 13;

	public const int COS_MIHO_A = 14;

	public const int COS_MIHO_A_DETAIL = 15;

	public const int COS_MIHO_S = 16;

	public const int COS_MIHO_S_DETAIL = 17;

	public const int COS_MIHO_SS = 18;

	public const int COS_MIHO_SS_DETAIL = 19;

	public const int COS_FLETCHER_C = 20;

	public const int COS_FLETCHER_C_DETAIL = 21;

	public const int COS_FLETCHER_B = 22;

	public const int COS_FLETCHER_B_DETAIL = 23;

	public const int COS_FLETCHER_A = 24;

	public const int COS_FLETCHER_A_DETAIL = 25;

	public const int COS_FLETCHER_S = 26;

	public const int COS_FLETCHER_S_DETAIL = 27;

	public const int COS_FLETCHER_SS = 28;

	public const int COS_FLETCHER_SS_DETAIL = 29;

	public const int COS_YUNA_C = 30;

	public const int COS_YUNA_C_DETAIL = 31;

	public const int COS_YUNA_B = 32;

	public const int COS_YUNA_B_DETAIL = 33;

	public const int COS_YUNA_A = 34;

	public const int COS_YUNA_A_DETAIL = 35;

	public const int COS_YUNA_S = 36;

	public const int COS_YUNA_S_DETAIL = 37;

	public const int COS_YUNA_SS = 38;

	public const int COS_YUNA_SS_DETAIL = 39;

	public const int COS_DONKEY_C = 40;

	public const int COS_DONKEY_C_DETAIL = 41;

	public const int COS_DONKEY_B = 42;

	public const int COS_DONKEY_B_DETAIL = 43;

	public const int COS_DONKEY_A = 44;

	public const int COS_DONKEY_A_DETAIL = 45;

	public const int COS_DONKEY_S = 46;

	public const int COS_DONKEY_S_DETAIL = 47;

	public const int COS_DONKEY_SS = 48;

	public const int COS_DONKEY_SS_DETAIL = 49;

	public const int COS_CRY_C = 50;

	public const int COS_CRY_C_DETAIL = 51;

	public const int COS_CRY_B = 52;

	public const int COS_CRY_B_DETAIL = 53;

	public const int COS_CRY_A = 54;

	public const int COS_CRY_A_DETAIL = 55;

	public const int COS_CRY_S = 56;

	public const int COS_CRY_S_DETAIL = 57;

	public const int COS_CRY_SS = 58;

	public const int COS_CRY_SS_DETAIL = 59;

	public const int COS_ALICE_C = 60;

	public const int COS_ALICE_C_DETAIL = 61;

	public const int COS_ALICE_B = 62;

	public const int COS_ALICE_B_DETAIL = 63;

	public const int COS_ALICE_A = 64;

	public const int COS_ALICE_A_DETAIL = 65;

	public const int COS_ALICE_S = 66;

	public const int COS_ALICE_S_DETAIL = 67;

	public const int COS_ALICE_SS = 68;

	public const int COS_ALICE_SS_DETAIL = 69;

	public const int COS_FROG_C = 70;

	public const int COS_FROG_C_DETAIL = 71;

	public const int COS_FROG_B = 72;

	public const int COS_FROG_B_DETAIL = 73;

	public const int COS_FROG_A = 74;

	public const int COS_FROG_A_DETAIL = 75;

	public const int COS_FROG_S = 76;

	public const int COS_FROG_S_DETAIL = 77;

	public const int COS_FROG_SS = 78;

	public const int COS_FROG_SS_DETAIL = 79;

	public const int COS_RAI_C = 80;

	public const int COS_RAI_C_DETAIL = 81;

	public const int COS_RAI_B = 82;

	public const int COS_RAI_B_DETAIL = 83;

	public const int COS_RAI_A = 84;

	public const int COS_RAI_A_DETAIL = 85;

	public const int COS_RAI_S = 86;

	public const int COS_RAI_S_DETAIL = 87;

	public const int COS_RAI_SS = 88;

	public const int COS_RAI_SS_DETAIL = 89;

	public const int COS_HYUNKYUNG_C = 90;

	public const int COS_HYUNKYUNG_C_DETAIL = 91;

	public const int COS_HYUNKYUNG_B = 92;

	public const int COS_HYUNKYUNG_B_DETAIL = 93;

	public const int COS_HYUNKYUNG_A = 94;

	public const int COS_HYUNKYUNG_A_DETAIL = 95;

	public const int COS_HYUNKYUNG_S = 96;

	public const int COS_HYUNKYUNG_S_DETAIL = 97;

	public const int COS_HYUNKYUNG_SS = 98;

	public const int COS_HYUNKYUNG_SS_DETAIL = 99;

	public const int COS_MUDO_JAESEOK_B = 100;

	public const int COS_MUDO_JAESEOK_B_DETAIL = 101;

	public const int COS_MUDO_JAESEOK_A = 102;

	public const int COS_MUDO_JAESEOK_A_DETAIL = 103;

	public const int COS_MUDO_JAESEOK_S = 104;

	public const int COS_MUDO_JAESEOK_S_DETAIL = 105;

	public const int COS_MUDO_JAESEOK_SS = 106;

	public const int COS_MUDO_JAESEOK_SS_DETAIL = 107;

	public const int COS_MUDO_MYUNGSU_B = 108;

	public const int COS_MUDO_MYUNGSU_B_DETAIL = 109;

	public const int COS_MUDO_MYUNGSU_A = 110;

	public const int COS_MUDO_MYUNGSU_A_DETAIL = 111;

	public const int COS_MUDO_MYUNGSU_S = 112;

	public const int COS_MUDO_MYUNGSU_S_DETAIL = 113;

	public const int COS_MUDO_MYUNGSU_SS = 114;

	public const int COS_MUDO_MYUNGSU_SS_DETAIL = 115;

	public const int COS_MUDO_HAHA_B = 116;

	public const int COS_MUDO_HAHA_B_DETAIL = 117;

	public const int COS_MUDO_HAHA_A = 118;

	public const int COS_MUDO_HAHA_A_DETAIL = 119;

	public const int COS_MUDO_HAHA_S = 120;

	public const int COS_MUDO_HAHA_S_DETAIL = 121;

	public const int COS_MUDO_HAHA_SS = 122;

	public const int COS_MUDO_HAHA_SS_DETAIL = 123;

	public const int COS_MUDO_JUNHA_B = 124;

	public const int COS_MUDO_JUNHA_B_DETAIL = 125;

	public const int COS_MUDO_JUNHA_A = 126;

	public const int COS_MUDO_JUNHA_A_DETAIL = 127;

	public const int COS_MUDO_JUNHA_S = 128;

	public const int COS_MUDO_JUNHA_S_DETAIL = 129;

	public const int COS_MUDO_JUNHA_SS = 130;

	public const int COS_MUDO_JUNHA_SS_DETAIL = 131;

	public const int COS_YULGANG_BEGWANG_A = 132;

	public const int COS_YULGANG_BEGWANG_A_DETAIL = 133;

	public const int COS_YULGANG_BEGWANG_S = 134;

	public const int COS_YULGANG_BEGWANG_S_DETAIL = 135;

	public const int COS_YULGANG_BEGWANG_SS = 136;

	public const int COS_YULGANG_BEGWANG_SS_DETAIL = 137;

	public const int COS_YULGANG_HWALIN_A = 138;

	public const int COS_YULGANG_HWALIN_A_DETAIL = 139;

	public const int COS_YULGANG_HWALIN_S = 140;

	public const int COS_YULGANG_HWALIN_S_DETAIL = 141;

	public const int COS_YULGANG_HWALIN_SS = 142;

	public const int COS_YULGANG_HWALIN_SS_DETAIL = 143;

	public const int COS_YULGANG_YUJEN_A = 144;

	public const int COS_YULGANG_YUJEN_A_DETAIL = 145;

	public const int COS_YULGANG_YUJEN_S = 146;

	public const int COS_YULGANG_YUJEN_S_DETAIL = 147;

	public const int COS_YULGANG_YUJEN_SS = 148;

	public const int COS_YULGANG_YUJEN_SS_DETAIL = 149;

	public const int COS_YULGANG_NOHO_A = 150;

	public const int COS_YULGANG_NOHO_A_DETAIL = 151;

	public const int COS_YULGANG_NOHO_S = 152;

	public const int COS_YULGANG_NOHO_S_DETAIL = 153;

	public const int COS_YULGANG_NOHO_SS = 154;

	public const int COS_YULGANG_NOHO_SS_DETAIL = 155;

	public const int COS_RAPPER_JOEY_B = 156;

	public const int COS_RAPPER_JOEY_B_DETAIL = 157;

	public const int COS_RAPPER_JOEY_A = 158;

	public const int COS_RAPPER_JOEY_A_DETAIL = 159;

	public const int COS_RAPPER_JOEY_S = 160;

	public const int COS_RAPPER_JOEY_S_DETAIL = 161;

	public const int COS_RAPPER_JOEY_SS = 162;

	public const int COS_RAPPER_JOEY_SS_DETAIL = 163;

	public const int COS_RAPPER_KHAN_B = 164;

	public const int COS_RAPPER_KHAN_B_DETAIL = 165;

	public const int COS_RAPPER_KHAN_A = 166;

	public const int COS_RAPPER_KHAN_A_DETAIL = 167;

	public const int COS_RAPPER_KHAN_S = 168;

	public const int COS_RAPPER_KHAN_S_DETAIL = 169;

	public const int COS_RAPPER_KHAN_SS = 170;

	public const int COS_RAPPER_KHAN_SS_DETAIL = 171;

	public const int COS_RAPPER_TJ_B = 172;

	public const int COS_RAPPER_TJ_B_DETAIL = 173;

	public const int COS_RAPPER_TJ_A = 174;

	public const int COS_RAPPER_TJ_A_DETAIL = 175;

	public const int COS_RAPPER_TJ_S = 176;

	public const int COS_RAPPER_TJ_S_DETAIL = 177;

	public const int COS_RAPPER_TJ_SS = 178;

	public const int COS_RAPPER_TJ_SS_DETAIL = 179;

	public const int COS_RAPPER_TWOPEE_B = 180;

	public const int COS_RAPPER_TWOPEE_B_DETAIL = 181;

	public const int COS_RAPPER_TWOPEE_A = 182;

	public const int COS_RAPPER_TWOPEE_A_DETAIL = 183;

	public const int COS_RAPPER_TWOPEE_S = 184;

	public const int COS_RAPPER_TWOPEE_S_DETAIL = 185;

	public const int COS_RAPPER_TWOPEE_SS = 186;

	public const int COS_RAPPER_TWOPEE_SS_DETAIL = 187;

	public const int COS_RAPPER_FUCKLING_B = 188;

	public const int COS_RAPPER_FUCKLING_B_DETAIL = 189;

	public const int COS_RAPPER_FUCKLING_A = 190;

	public const int COS_RAPPER_FUCKLING_A_DETAIL = 191;

	public const int COS_RAPPER_FUCKLING_S = 192;

	public const int COS_RAPPER_FUCKLING_S_DETAIL = 193;

	public const int COS_RAPPER_FUCKLING_SS = 194;

	public const int COS_RAPPER_FUCKLING_SS_DETAIL = 195;

	public const int COS_RAPPER_PMC_B = 196;

	public const int COS_RAPPER_PMC_B_DETAIL = 197;

	public const int COS_RAPPER_PMC_A = 198;

	public const int COS_RAPPER_PMC_A_DETAIL = 199;

	public const int COS_RAPPER_PMC_S = 200;

	public const int COS_RAPPER_PMC_S_DETAIL = 201;

	public const int COS_RAPPER_PMC_SS = 202;

	public const int COS_RAPPER_PMC_SS_DETAIL = 203;

	public const int COS_ANGELINA_SANTA_RENTAL = 204;

	public const int COS_ANGELINA_SANTA__RENTAL_DETAIL = 205;

	public const int COS_MIHO_SANTA_RENTAL = 206;

	public const int COS_MIHO_SANTA_RENTAL_DETAIL = 207;

	public const int COS_FLETCHER_SANTA_RENTAL = 208;

	public const int COS_FLETCHER_SANTA_RENTAL_DETAIL = 209;

	public const int COS_YUNA_SANTA_RENTAL = 210;

	public const int COS_YUNA_SANTA_RENTAL_DETAIL = 211;

	public const int COS_DONKEY_SANTA_RENTAL = 212;

	public const int COS_DONKEY_SANTA_RENTAL_DETAIL = 213;

	public const int COS_CRY_SANTA_RENTAL = 214;

	public const int COS_CRY_SANTA_RENTAL_DETAIL = 215;

	public const int COS_ALICE_SANTA_RENTAL = 216;

	public const int COS_ALICE_SANTA_RENTAL_DETAIL = 217;

	public const int COS_FROG_SANTA_RENTAL = 218;

	public const int COS_FROG_SANTA_RENTAL_DETAIL = 219;

	public const int COS_RAI_SANTA_RENTAL = 220;

	public const int COS_RAI_SANTA_RENTAL_DETAIL = 221;

	public const int COS_HYUNKYUNG_SANTA_RENTAL = 222;

	public const int COS_HYUNKYUNG_SANTA_RENTAL_DETAIL = 223;

	public const int COS_ANGELINA_SANTA = 224;

	public const int COS_ANGELINA_SANTA_DETAIL = 225;

	public const int COS_MIHO_SANTA = 226;

	public const int COS_MIHO_SANTA_DETAIL = 227;

	public const int COS_FLETCHER_SANTA = 228;

	public const int COS_FLETCHER_SANTA_DETAIL = 229;

	public const int COS_YUNA_SANTA = 230;

	public const int COS_YUNA_SANTA_DETAIL = 231;

	public const int COS_DONKEY_SANTA = 232;

	public const int COS_DONKEY_SANTA_DETAIL = 233;

	public const int COS_CRY_SANTA = 234;

	public const int COS_CRY_SANTA_DETAIL = 235;

	public const int COS_ALICE_SANTA = 236;

	public const int COS_ALICE_SANTA_DETAIL = 237;

	public const int COS_FROG_SANTA = 238;

	public const int COS_FROG_SANTA_DETAIL = 239;

	public const int COS_RAI_SANTA = 240;

	public const int COS_RAI_SANTA_DETAIL = 241;

	public const int COS_HYUNKYUNG_SANTA = 242;

	public const int COS_HYUNKYUNG_SANTA_DETAIL = 243;

	public const int COS_ENHANCE_MAN_C = 244;

	public const int COS_ENHANCE_MAN_C_DETAIL = 245;

	public const int COS_ENHANCE_MAN_B = 246;

	public const int COS_ENHANCE_MAN_B_DETAIL = 247;

	public const int COS_ENHANCE_MAN_A = 248;

	public const int COS_ENHANCE_MAN_A_DETAIL = 249;

	public const int COS_ENHANCE_MAN_S = 250;

	public const int COS_ENHANCE_MAN_S_DETAIL = 251;

	public const int COS_ENHANCE_MAN_SS = 252;

	public const int COS_ENHANCE_MAN_SS_DETAIL = 253;
}
