/// <summary>
/// Gives 241 country constants the contiguous ids 0 through 240, each named with a three-letter
/// code in the style of ISO 3166-1 alpha-3. The ids are only positions in this list and do not
/// follow the codes' alphabetical order or the standard's numeric codes; for example COUNTRY_KOR is
/// 29 and COUNTRY_USA is 68. As with any C# const, a caller that uses one of these ids gets the
/// value copied in when it is compiled, so changing a value means rebuilding those callers.
/// </summary>
public class TXCOUNTRY
{
	public const int COUNTRY_BUL = 0;

	public const int COUNTRY_GHA = 1;

	public const int COUNTRY_GAB = 2;

	public const int COUNTRY_GUY = 3;

	public const int COUNTRY_GMB = 4;

	public const int COUNTRY_GLP = 5;

	public const int COUNTRY_GTM = 6;

	public const int COUNTRY_GUM = 7;

	public const int COUNTRY_GRD = 8;

	public const int COUNTRY_GEO = 9;

	public const int COUNTRY_GRC = 10;

	public const int COUNTRY_GRL = 11;

	public const int COUNTRY_GIN = 12;

	public const int COUNTRY_GNB = 13;

	public const int COUNTRY_NAM = 14;

	public const int COUNTRY_NRU = 15;

	public const int COUNTRY_NGA = 16;

	public const int COUNTRY_ATA = 17;

	public const int COUNTRY_ZAF = 18;

	public const int COUNTRY_NLD = 19;

	public const int COUNTRY_ANT = 20;

	public const int COUNTRY_NPL = 21;

	public const int COUNTRY_NOR = 22;

	public const int COUNTRY_NFK = 23;

	public const int COUNTRY_NCL = 24;

	public const int COUNTRY_NZL = 25;

	public const int COUNTRY_NIU = 26;

	public const int COUNTRY_NER = 27;

	public const int COUNTRY_NIC = 28;

	public const int COUNTRY_KOR = 29;

	public const int COUNTRY_DNK = 30;

	public const int COUNTRY_DMA = 31;

	public const int COUNTRY_DOM = 32;

	public const int COUNTRY_DEU = 33;

	public const int COUNTRY_TLS = 34;

	public const int COUNTRY_LAO = 35;

	public const int COUNTRY_LBR = 36;

	public const int COUNTRY_LVA = 37;

	public const int COUNTRY_RUS = 38;

	public const int COUNTRY_LBN = 39;

	public const int COUNTRY_LSO = 40;

	public const int COUNTRY_REU = 41;

	public const int COUNTRY_ROU = 42;

	public const int COUNTRY_LUX = 43;

	public const int COUNTRY_RWA = 44;

	public const int COUNTRY_LBY = 45;

	public const int COUNTRY_LTU = 46;

	public const int COUNTRY_LIE = 47;

	public const int COUNTRY_MDG = 48;

	public const int COUNTRY_MTQ = 49;

	public const int COUNTRY_MHL = 50;

	public const int COUNTRY_MYT = 51;

	public const int COUNTRY_MAC = 52;

	public const int COUNTRY_MKD = 53;

	public const int COUNTRY_MWI = 54;

	public const int COUNTRY_MYS = 55;

	public const int COUNTRY_MLI = 56;

	public const int COUNTRY_MEX = 57;

	public const int COUNTRY_MCO = 58;

	public const int COUNTRY_MAR = 59;

	public const int COUNTRY_MUS = 60;

	public const int COUNTRY_MRT = 61;

	public const int COUNTRY_MOZ = 62;

	public const int COUNTRY_MSR = 63;

	public const int COUNTRY_MDA = 64;

	public const int COUNTRY_MDV = 65;

	public const int COUNTRY_MLT = 66;

	public const int COUNTRY_MNG = 67;

	public const int COUNTRY_USA = 68;

	public const int COUNTRY_UMI = 69;

	public const int COUNTRY_VIR = 70;

	public const int COUNTRY_MMR = 71;

	public const int COUNTRY_FSM = 72;

	public const int COUNTRY_VUT = 73;

	public const int COUNTRY_BHR = 74;

	public const int COUNTRY_BRB = 75;

	public const int COUNTRY_VAT = 76;

	public const int COUNTRY_BHS = 77;

	public const int COUNTRY_BGD = 78;

	public const int COUNTRY_BMU = 79;

	public const int COUNTRY_BEN = 80;

	public const int COUNTRY_VEN = 81;

	public const int COUNTRY_VNM = 82;

	public const int COUNTRY_BEL = 83;

	public const int COUNTRY_BLR = 84;

	public const int COUNTRY_BLZ = 85;

	public const int COUNTRY_BIH = 86;

	public const int COUNTRY_BWA = 87;

	public const int COUNTRY_BOL = 88;

	public const int COUNTRY_BDI = 89;

	public const int COUNTRY_BFA = 90;

	public const int COUNTRY_BVT = 91;

	public const int COUNTRY_BTN = 92;

	public const int COUNTRY_MNP = 93;

	public const int COUNTRY_BGR = 94;

	public const int COUNTRY_BRA = 95;

	public const int COUNTRY_BRN = 96;

	public const int COUNTRY_WSM = 97;

	public const int COUNTRY_SAU = 98;

	public const int COUNTRY_SGS = 99;

	public const int COUNTRY_SMR = 100;

	public const int COUNTRY_STP = 101;

	public const int COUNTRY_SPM = 102;

	public const int COUNTRY_ESH = 103;

	public const int COUNTRY_SEN = 104;

	public const int COUNTRY_SCG = 105;

	public const int COUNTRY_SYC = 106;

	public const int COUNTRY_LCA = 107;

	public const int COUNTRY_VCT = 108;

	public const int COUNTRY_KNA = 109;

	public const int COUNTRY_SHN = 110;

	public const int COUNTRY_SOM = 111;

	public const int COUNTRY_SLB = 112;

	public const int COUNTRY_SDN = 113;

	public const int COUNTRY_SUR = 114;

	public const int COUNTRY_LKA = 115;

	public const int COUNTRY_SJM = 116;

	public const int COUNTRY_SWZ = 117;

	public const int COUNTRY_SWE = 118;

	public const int COUNTRY_CHE = 119;

	public const int COUNTRY_ESP = 120;

	public const int COUNTRY_SVK = 121;

	public const int COUNTRY_SVN = 122;

	public const int COUNTRY_SYR = 123;

	public const int COUNTRY_SLE = 124;

	public const int COUNTRY_SGP = 125;

	public const int COUNTRY_ARE = 126;

	public const int COUNTRY_ABW = 127;

	public const int COUNTRY_ARM = 128;

	public const int COUNTRY_ARG = 129;

	public const int COUNTRY_ASM = 130;

	public const int COUNTRY_ISL = 131;

	public const int COUNTRY_HTI = 132;

	public const int COUNTRY_IRL = 133;

	public const int COUNTRY_AZE = 134;

	public const int COUNTRY_AFG = 135;

	public const int COUNTRY_AND = 136;

	public const int COUNTRY_ALB = 137;

	public const int COUNTRY_DZA = 138;

	public const int COUNTRY_AGO = 139;

	public const int COUNTRY_ATG = 140;

	public const int COUNTRY_AIA = 141;

	public const int COUNTRY_ERI = 142;

	public const int COUNTRY_EST = 143;

	public const int COUNTRY_ECU = 144;

	public const int COUNTRY_ETH = 145;

	public const int COUNTRY_SLV = 146;

	public const int COUNTRY_GBR = 147;

	public const int COUNTRY_VGB = 148;

	public const int COUNTRY_IOT = 149;

	public const int COUNTRY_YEM = 150;

	public const int COUNTRY_OMN = 151;

	public const int COUNTRY_AUS = 152;

	public const int COUNTRY_AUT = 153;

	public const int COUNTRY_HND = 154;

	public const int COUNTRY_ALA = 155;

	public const int COUNTRY_JOR = 156;

	public const int COUNTRY_UGA = 157;

	public const int COUNTRY_URY = 158;

	public const int COUNTRY_UZB = 159;

	public const int COUNTRY_UKR = 160;

	public const int COUNTRY_WLF = 161;

	public const int COUNTRY_IRQ = 162;

	public const int COUNTRY_IRN = 163;

	public const int COUNTRY_ISR = 164;

	public const int COUNTRY_EGY = 165;

	public const int COUNTRY_ITA = 166;

	public const int COUNTRY_IDN = 167;

	public const int COUNTRY_IND = 168;

	public const int COUNTRY_JPN = 169;

	public const int COUNTRY_JAM = 170;

	public const int COUNTRY_ZMB = 171;

	public const int COUNTRY_GNQ = 172;

	public const int COUNTRY_PRK = 173;

	public const int COUNTRY_CAF = 174;

	public const int COUNTRY_TWN = 175;

	public const int COUNTRY_CHN = 176;

	public const int COUNTRY_DJI = 177;

	public const int COUNTRY_GIB = 178;

	public const int COUNTRY_ZWE = 179;

	public const int COUNTRY_TCD = 180;

	public const int COUNTRY_CZE = 181;

	public const int COUNTRY_CHL = 182;

	public const int COUNTRY_CMR = 183;

	public const int COUNTRY_CPV = 184;

	public const int COUNTRY_KAZ = 185;

	public const int COUNTRY_QAT = 186;

	public const int COUNTRY_KHM = 187;

	public const int COUNTRY_CAN = 188;

	public const int COUNTRY_KEN = 189;

	public const int COUNTRY_CYM = 190;

	public const int COUNTRY_COM = 191;

	public const int COUNTRY_CRI = 192;

	public const int COUNTRY_CCK = 193;

	public const int COUNTRY_CIV = 194;

	public const int COUNTRY_COL = 195;

	public const int COUNTRY_COG = 196;

	public const int COUNTRY_COD = 197;

	public const int COUNTRY_CUB = 198;

	public const int COUNTRY_KWT = 199;

	public const int COUNTRY_COK = 200;

	public const int COUNTRY_HRV = 201;

	public const int COUNTRY_CXR = 202;

	public const int COUNTRY_KGZ = 203;

	public const int COUNTRY_KIR = 204;

	public const int COUNTRY_CYP = 205;

	public const int COUNTRY_THA = 206;

	public const int COUNTRY_TJK = 207;

	public const int COUNTRY_TZA = 208;

	public const int COUNTRY_TCA = 209;

	public const int COUNTRY_TUR = 210;

	public const int COUNTRY_TGO = 211;

	public const int COUNTRY_TKL = 212;

	public const int COUNTRY_TON = 213;

	public const int COUNTRY_TKM = 214;

	public const int COUNTRY_TUV = 215;

	public const int COUNTRY_TUN = 216;

	public const int COUNTRY_TTO = 217;

	public const int COUNTRY_PAN = 218;

	public const int COUNTRY_PRY = 219;

	public const int COUNTRY_PAK = 220;

	public const int COUNTRY_PNG = 221;

	public const int COUNTRY_PLW = 222;

	public const int COUNTRY_PSE = 223;

	public const int COUNTRY_FRO = 224;

	public const int COUNTRY_PER = 225;

	public const int COUNTRY_PRT = 226;

	public const int COUNTRY_FLK = 227;

	public const int COUNTRY_POL = 228;

	public const int COUNTRY_PRI = 229;

	public const int COUNTRY_FRA = 230;

	public const int COUNTRY_GUF = 231;

	public const int COUNTRY_ATF = 232;

	public const int COUNTRY_PYF = 233;

	public const int COUNTRY_FJI = 234;

	public const int COUNTRY_FIN = 235;

	public const int COUNTRY_PHL = 236;

	public const int COUNTRY_PCN = 237;

	public const int COUNTRY_HMD = 238;

	public const int COUNTRY_HUN = 239;

	public const int COUNTRY_HKG = 240;
}
