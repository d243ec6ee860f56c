/// <summary>
/// TxBLOCK.
/// マップブロック文字列定義
/// </summary>
public class TXBLOCK
{
    /// <summary>
    /// These are row indexes within the TxBlock table (Str.TxBlock = 1). They run 0 to 308 with no
    /// gaps, so a value maps directly to a row position in the loaded text.
    /// </summary>
    public const int TAIPEI = 0;									//台北
    public const int HONGKONG1 = 1;								//香港
    public const int MANILA = 2;									//マニラ
    public const int SINGAPORE = 3;								//シンガポール
    public const int CAIRO = 4;									//カイロ
    public const int ISTANBUL = 5;								//イスタンブール
    public const int ATHENS = 6;									//アテネ
    public const int COPENHAGEN = 7;								//コペンハーゲン
    public const int STOCKHOLM = 8;								//ストックホルム
    public const int BERN = 9;									//ベルン
    public const int BERLIN = 10;									//ベルリン
    public const int MONTREAL = 11;								//モントリオール
    public const int BUENOS = 12;									//ブエノスアイレス
    public const int SAOPAULO = 13;								//サンパウロ
    public const int SYDNEY = 14;									//シドニー
    public const int HAWAII = 15;									//ホノルル
    public const int LISBON = 16;									//リスボン
    public const int MADRID = 17;									//マドリード
    public const int TOKYO = 18;									//東京
    public const int PARIS = 19;									//パリ
    public const int ROME = 20;									//ローマ
    public const int LONDON = 21;									//ロンドン
    public const int SEOUL = 22;									//ソウル
    public const int NEWYORK = 23;									//ニューヨーク
    /// <summary>
    /// Some entries have no trailing comment. Their index still takes a row, so the numbering must
    /// not skip them.
    /// </summary>
    public const int COLUMBIA = 24;
    public const int QUEENELIZABETH = 25;							//エリザベス女王
    public const int CONCORDE = 26;								//コンコルド
    public const int MULTITRANSPORT = 27;
    public const int JEJU = 28;									//JEJU
    public const int MALDIVES = 29;
    public const int BORABORA = 30;
    /// <summary>
    /// Special board squares (START to SPACETRAVEL, 31 to 35) sit in the middle of the city rows.
    /// Their indexes follow the same rule as the city entries.
    /// </summary>
    public const int START = 31;									//スタート
    public const int GOLDKEY = 32;									//祝福の鍵
    public const int ISLAND = 33;									//無人島
    public const int HISTORIC = 34;								//遺跡
    public const int SPACETRAVEL = 35;								//宇宙
    public const int ZARAGOZA = 36;								//ZARAGOZA
    public const int SEBA = 37;									//SEBA
    public const int CORDOBA = 38;									//CORDOBA
    public const int PALMA = 39;									//PALMA
    public const int BAYADOLYD = 40;								//BAYADOLYD
    public const int GIBRALTAR = 41;								//GIBRALTAR
    public const int SEGOBIYA = 42;								//SEGOBIYA
    public const int LACORUNNA = 43;								//LACORUNNA
    public const int LEON = 44;									//LEON
    public const int MALAGA = 45;									//MALAGA
    public const int HUELVA = 46;									//HUELVA
    public const int MURCIA = 47;									//MURCIA
    public const int OVIEDO = 48;									//OVIEDO
    public const int BILBAO = 49;									//BILBAO
    public const int CADIZ = 50;									//CADIZ
    public const int CEUTA = 51;									//CEUTA
    public const int SANSALVADOR = 52;								//SANSALVADOR
    public const int LANAI = 53;									//LANAI
    public const int COCO = 54;									//COCO
    public const int BARBUDA = 55;									//BARBUDA
    public const int QUADRA = 56;									//QUADRA
    public const int SATURNA = 57;									//SATURNA
    public const int BANANAL = 58;									//BANANAL
    public const int FLORES = 59;									//FLORES
    public const int TEXADA = 60;									//TEXADA
    public const int NEVIS = 61;									//NEVIS
    public const int ROATAN = 62;									//ROATAN
    public const int CHILOE = 63;									//CHILOE
    public const int OAHU = 64;									//OAHU
    public const int CORTES = 65;									//CORTES
    public const int UNIMAK = 66;									//UNIMAK
    public const int RIBADEO = 67;									//RIBADEO
    public const int ELCOTILLO = 68;								//ELCOTILLO
    public const int TARIPA = 69;									//TARIPA
    public const int BENIDOM = 70;									//BENIDOM
    public const int GRANADA = 71;									//GRANADA
    public const int AMBERGRIS = 72;								//AMBERGRIS
    public const int SANPEDRO = 73;								//SANPEDRO
    public const int QUEPOS = 74;									//QUEPOS
    public const int PINTA = 75;									//PINTA
    public const int SANTAMARIA = 76;								//SANTAMARIA
    public const int HOTAIRBALLOON = 77;							//気球
    public const int CORSICAISLAND1 = 78;							//ナポレオン出生地
    public const int UDINE = 79;									//UDINE
    public const int LODI = 80;									//LODI
    public const int CUNEO = 81;									//CUNEO
    public const int RECRUITINGTROOPS1 = 82;						//RECRUITINGTROOPS1
    public const int MONTENOTTE = 83;								//MONTENOTTE
    public const int ELBAISLAND = 84;								//ELBAISLAND
    /// <summary>
    /// Where two comments follow, the first is the Japanese name and the second repeats the
    /// constant name.
    /// </summary>
    public const int MILAN = 85;									//ミラノ	//MILAN
    public const int TORINO = 86;									//トリノ	//TORINO
    public const int GENOA2 = 87;									//ジェノヴァ	//GENOA2
    public const int ARKOL = 88;									//ARKOL
    public const int FIRE = 89;									//FIRE
    public const int NAPOLEON_HISTORIC1 = 90;						//NAPOLEON_HIS
    public const int RIVOLI = 91;									//RIVOLI
    public const int RAVENNA = 92;									//ラヴェンナ	//RAVENNA
    public const int VENICE2 = 93;									//ヴェネツィア	//VENICE2
    public const int TRENTO = 94;									//TRENTO
    public const int TYROL = 95;									//TYROL
    public const int SIENA = 96;									//シエナ	//SIENA
    public const int MANTOVA = 97;									//マントヴァ	//MANTOVA
    public const int ALOCKEDCITY = 98;								//ALOCKEDCITY
    public const int REEL = 99;
    public const int POSITION1 = 100;								//POSITION1
    public const int POSITION2 = 101;								//POSITION2
    public const int POSITION3 = 102;								//POSITION3
    public const int POSITION4 = 103;								//POSITION4
    public const int POSITION5 = 104;								//POSITION5
    public const int POSITION6 = 105;								//POSITION6
    public const int POSITION7 = 106;								//POSITION7
    public const int POSITION8 = 107;								//POSITION8
    public const int BORDEAUX = 108;								//ボルドー	//BORDEAUX
    public const int BREST = 109;									//ブレスト	//BREST
    public const int CANNES = 110;									//カンヌ	//CANNES
    public const int TOULOUSE = 111;								//TOULOUSE
    public const int NIECE = 112;									//NIECE
    public const int VERSAILLEPALACE = 113;						//宮殿	//VERSAILLEPALACE
    public const int MARSEILLE = 114;								//マルセイユ	//MARSEILLE
    public const int NANTES = 115;									//ナント	//NANTES
    public const int DIJON = 116;									//ディジョン	//DIJON
    public const int LEHAVRE = 117;								//ルアーブル	//LEHAVRE
    public const int LYON = 118;									//リヨン	//LYON
    public const int GRAZ = 119;									//グラーツ	//GRAZ
    public const int TRAP = 120;
    public const int LAUSANNE = 121;								//ローザンヌ	//LAUSANNE
    public const int ZURICH2 = 122;								//チューリッヒ	//ZURICH2
    public const int ALPSMOUNTAINODD = 123;						//ALPSMOUNTAINODD
    public const int GENEVA = 124;									//ジュネーブ	//GENEVA
    public const int FILLAH = 125;									//FILLAH
    public const int KITSUNE = 126;								//KITSUNE
    public const int LUZERNE = 127;								//LUZERNE
    public const int EVENALPINE = 128;								//EVENALPINE
    public const int INNSBRUCK = 129;								//インスブルック	//INNSBRUCK
    public const int EMPTY = 130;									//EMPTY
    public const int KOSICE = 131;									//KOSICE
    public const int MOGILOV = 132;								//MOGILOV
    public const int MINSK = 133;									//MINSK
    public const int TULA = 134;									//TULA
    public const int KALUGA = 135;									//KALUGA
    public const int BASEL = 136;									//バーゼル	//BASEL
    public const int OOL = 137;									//OOL
    public const int SMOLENSK = 138;								//SMOLENSK
    public const int JOSEPHINESTATUE = 139;						//JOSEPHINE_STATUE
    public const int CONSTANS = 140;								//CONSTANS
    public const int MINHEN = 141;									//ミュンヘン	//MINHEN
    public const int KAZAN = 142;									//KAZAN
    public const int SOCHI = 143;									//SOCHI
    public const int BUDAPEST = 144;								//ブダペスト	//BUDAPEST
    public const int ORADEA = 145;									//オラデア	//ORADEA
    public const int BRNO = 146;									//ブルノ	//BRNO
    public const int BRANCUS = 147;								//BRANCUS
    public const int MOSCOW = 148;									//モスクワ	//MOSCOW
    public const int HUANG = 149;									//HUANG
    /// <summary>
    /// Duplicate places, such as BORDEAUX2 (150) next to BORDEAUX (108), get their own row and
    /// index. Code must use the specific constant, not assume one index per city.
    /// </summary>
    public const int BORDEAUX2 = 150;								//ボルドー	//BORDEAUX2
    public const int BREST2 = 151;									//ブレスト	//BREST2
    public const int KHAN2 = 152;									//KHAN2
    public const int LEHAVRE2 = 153;								//ルアーブル	//LEHAVRE2
    public const int DIJON2 = 154;									//ディジョン	//DIJON2
    public const int CANNES2 = 155;								//カンヌ	//CANNES2
    /// <summary>
    /// PARIS3 is 156 and PARIS is 19. Both are separate rows.
    /// </summary>
    public const int PARIS3 = 156;									//パリ	//PARIS3
    public const int TRAP2 = 157;									//TRAP2
    public const int ANGOULEME = 158;								//ANGOULEME
    public const int BOLZANO = 159;								//ボルツァーノ	//BOLZANO
    public const int LINZ = 160;									//リンツ	//LINZ
    public const int ZURICH = 161;									//ZURICH
    public const int HOTAIRBALLOON2 = 162;							//HOTAIRBALLOON2
    public const int NEWDELHI = 163;								//NEWDELHI
    public const int VIENNA = 164;									//ウィーン	//VIENNA
    public const int FRANKFURT = 165;								//フランクフルト
    public const int MISSISSIPPI = 166;							//MISSISSIPPI
    public const int KENTUCKY = 167;								//KENTUCKY
    public const int TEXAS = 168;									//TEXAS
    public const int OKLAHOMA = 169;								//OKLAHOMA
    public const int ARKANSAS = 170;								//ARKANSAS
    public const int LOUISIANA = 171;								//LOUISIANA
    public const int ALABAMA = 172;								//ALABAMA
    public const int GEORGIA = 173;								//GEORGIA
    public const int NEWHAMPSHIRE = 174;							//NEWHAMPSHIRE
    public const int MASSACHUSETTS = 175;							//MASSACHUSETTS
    public const int CONNECTICUT = 176;							//CONNECTICUT
    public const int NEWJERSEY = 177;								//NEWJERSEY
    public const int PENNSYLVANIA = 178;							//PENNSYLVANIA
    public const int ILLINOIS = 179;								//ILLINOIS
    public const int OHIO = 180;									//OHIO
    public const int DELAWARE = 181;								//DELAWARE
    public const int MARYLAND = 182;								//MARYLAND
    public const int RHODEISLAND = 183;							//RHODEISLAND
    public const int TENNESSEE = 184;								//TENNESSEE
    public const int NORTHCAROLINA = 185;							//NORTHCAROLINA
    public const int SOUTHCITY = 186;								//SOUTHCITY
    public const int NORTHCITY = 187;								//NORTHCITY
    public const int CHICAGO = 188;								//CHICAGO
    public const int FLORIDA = 189;								//FLORIDA
    public const int INDIANA = 190;								//INDIANA
    public const int WASHINGTONDC = 191;							//WASH・DC
    public const int NEWORLEANS = 192;								//NEW・LEANS
    public const int MIAMI = 193;									//MIAMI
    public const int HOUSTON = 194;								//HOUSTON
    public const int LOSANGELES = 195;								//LOS・ANGELES
    public const int PORTLAND = 196;								//PORTLAND
    public const int SANFRANCISCO = 197;							//SAN・FRANCISCO
    public const int PHILADELPHIA = 198;							//PHILADELPHIA
    public const int WICHITA = 199;								//WITCHITA
    public const int DELUS = 200;									//DELUS
    public const int BOSTON = 201;									//BOSTON
    public const int DAMANHUR = 202;								//DAMANHUR
    public const int BEN_SUEF = 203;								//BEN・SUEF
    public const int MANSURA = 204;								//MANSURA
    public const int DAMIETTA = 205;								//DAMIETTA
    public const int THANDA = 206;									//THANDA
    public const int MINYA = 207;									//MINYA
    public const int SHIBIN_EL_KOM = 208;							//SHIBIN・EL・KOM
    public const int KHARGA = 209;									//KHARGA
    public const int BANHA = 210;									//BANHA
    public const int QENA = 211;									//QENA
    public const int SOHAG = 212;									//SOHAG
    public const int GIZA = 213;									//GIZA
    public const int LOXOR = 214;									//LOXOR
    public const int ASWAN = 215;									//ASWAN
    public const int ALEXANDRIA = 216;								//ALEXANDRIA
    public const int CAIRO_2 = 217;								//CAIRO_2
    public const int ASYUT = 218;									//ASYUT
    public const int FAIYUM = 219;									//FAIYUM
    public const int ARISH = 220;									//ARISH
    public const int SUEZ = 221;									//SUEZ
    /// <summary>
    /// Comments from here on pair the Korean text with the constant name.
    /// </summary>
    public const int GANGNAM_RD = 222;								//강남대로・GANGNAM_RD
    public const int SPORTSCOMPLEX = 223;							//스포츠복합・SPORTSCOMPLEX
    public const int BANGHWA_BR = 224;								//방화대교・BANGHWA_BR
    public const int SEONGSAN_BR = 225;							//성산대교・SEONGSAN_BR
    public const int YEOUIDO_PARK = 226;							//여의도・YEOUIDO_PARK
    public const int NODEUL_ISLAND = 227;							//노들섬・NODEUL_ISLAND
    public const int NAMSAN_PARK = 228;							//남산・NAMSAN_PARK
    public const int LAKE_PARK = 229;								//호수・LAKE_PARK
    public const int SOGANG_BR = 230;								//서강대교・SOGANG_BR
    public const int SEOUL_STN = 231;								//서울역・SEOUL_STN
    public const int GWANGHWAMUN = 232;							//광화문・GWANGHWAMUN
    public const int JANGCHUNG_GYM = 233;							//장충체육관・JANGCHUNG_GYM
    public const int BANPO_BR = 234;								//반포대교・BANPO_BR
    public const int OLYMPIC_PARK = 235;							//올림픽공원・OLYMPIC_PARK
    public const int HAEUNDAE_BEACH = 236;							//해운대해수욕장・HAEUNDAE_BEACH
    public const int GYEONGPO_BEACH = 237;							//경포해변・GYEONGPO_BEACH
    public const int EURWANGNI_BEACH = 238;						//을왕리해변・EURWANGNI_BEACH
    public const int DAECHEON_BEACH = 239;							//대천해수욕장・DAECHEON_BEACH
    public const int YOOJIN = 240;									//유진・YOOJIN
    public const int CHEONGKYEONG = 241;							//청경・CHEONGKYEONG
    public const int DOHAE = 242;									//도해・DOHAE
    public const int SINJEON = 243;								//신전・SINJEON
    public const int MAEBONG = 244;								//매봉・MAEBONG
    public const int KONGSON = 245;								//공손・KONGSON
    public const int NAMGUNG = 246;								//남궁・NAMGUNG
    public const int BYEOKPUNG = 247;								//벽풍・BYEOKPUNG
    public const int SONGMU = 248;									//송무・SONGMU
    public const int JANGBAEK = 249;								//장백・JANGBAEK
    public const int HYUNBAL = 250;								//현발・HYUNBAL
    public const int HWANYEOUNG = 251;								//환영・HWANYEOUNG
    public const int GUGUNG = 252;									//구궁・GUGUNG
    public const int JIOK = 253;									//지옥・JIOK
    public const int BUKBYEOK = 254;								//북벽・BUKBYEOK
    public const int HOHYEOP = 255;								//호협・HOHYEOP
    public const int HEUKAK = 256;									//흑각・HEUKAK
    public const int GWIA = 257;									//귀화・GWIA
    public const int JEOMBU = 258;									//점부・JEOMBU
    public const int CHEONMA = 259;								//천마・CHEONMA
    public const int NAMLIM = 260;									//남림・NAMLIM
    public const int SEOMAK = 261;									//서막・SEOMAK
    public const int BUKHAE = 262;									//북해・BUKHAE
    public const int DONGRYEONG = 263;								//동령・DONGRYEONG
    public const int ANGELDEVEL = 264;
    public const int ANGEL = 265;									//angel
    public const int DEVEL = 266;									//devel
    public const int GOLDMONKEY = 267;								//돌원숭이・GOLD_MONKEY
    public const int BANGKOK = 268;								//BANGKOK
    public const int PHUKET = 269;									//PHUKET
    public const int HERO_STATUE = 270;							//アイテム「偉人たちの像」・히어로동상
    /// <summary>
    /// The HERO_ entries run 271 to 284 in one block after HERO_STATUE (270).
    /// </summary>
    public const int HERO_CLEOPATRA = 271;
    public const int HERO_NAPOLEON = 272;
    public const int HERO_COLUMBUS = 273;
    public const int HERO_LINCOLN = 274;
    public const int HERO_SHIHHUANG = 275;
    public const int HERO_ELIZABETH = 276;
    public const int HERO_LEESOONSIN = 277;
    public const int HERO_TERESA = 278;
    public const int HERO_CAESAR = 279;
    public const int HERO_EINSTEIN = 280;
    public const int HERO_MOZART = 281;
    public const int HERO_NOBEL = 282;
    public const int HERO_ANDERSEN = 283;
    public const int HERO_WILHELMTEL = 284;
    /// <summary>
    /// TEMPLE_CITY_nn = 284 + nn. For example, TEMPLE_CITY_20 = 304.
    /// </summary>
    public const int TEMPLE_CITY_01 = 285;
    public const int TEMPLE_CITY_02 = 286;
    public const int TEMPLE_CITY_03 = 287;
    public const int TEMPLE_CITY_04 = 288;
    public const int TEMPLE_CITY_05 = 289;
    public const int TEMPLE_CITY_06 = 290;
    public const int TEMPLE_CITY_07 = 291;
    public const int TEMPLE_CITY_08 = 292;
    public const int TEMPLE_CITY_09 = 293;
    public const int TEMPLE_CITY_10 = 294;
    public const int TEMPLE_CITY_11 = 295;
    public const int TEMPLE_CITY_12 = 296;
    public const int TEMPLE_CITY_13 = 297;
    public const int TEMPLE_CITY_14 = 298;
    public const int TEMPLE_CITY_15 = 299;
    public const int TEMPLE_CITY_16 = 300;
    public const int TEMPLE_CITY_17 = 301;
    public const int TEMPLE_CITY_18 = 302;
    public const int TEMPLE_CITY_19 = 303;
    public const int TEMPLE_CITY_20 = 304;
    /// <summary>
    /// TEMPLE_TOUR_nn = 304 + nn. TEMPLE_TOUR_04 = 308 is the last row index in this table.
    /// </summary>
    public const int TEMPLE_TOUR_01 = 305;
    public const int TEMPLE_TOUR_02 = 306;
    public const int TEMPLE_TOUR_03 = 307;
    public const int TEMPLE_TOUR_04 = 308;

}
