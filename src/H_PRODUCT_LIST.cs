/// <summary>
/// Holds integer identifiers grouped into numeric blocks by name prefix: 999 to 1206 for the gem,
/// gold and balloon entries, the 2000s and 3000s for two gacha families, the 4000s for packages,
/// the 5000s for hero piece gacha, the 6000s for costume packs, the 7000s for mix gacha, the 10000s
/// for collaboration gacha, the 70000s for limited entries and 91000 to 94100 for the rest. Within
/// a block the tens or hundreds digit usually marks a sub-group. Checked value by value, no two
/// constants share a value. Being const, the values are compiled into calling code, so changing one
/// means rebuilding every user.
/// </summary>
public class H_PRODUCT_LIST
{
    /// <summary>
    /// These five sit far above every other block, and 94000 and 94100 differ only in the hundreds
    /// digit.
    /// </summary>
    public const int INVER_PLUS_CHARCARD = 91000;

    public const int INVER_PLUS_OOPARTS = 92000;

    public const int ETC_CHANGENICK = 93000;

    public const int ETC_BLACKSHOP_OPEN = 94000;

    public const int ETC_BLACKSHOP_REFRSH = 94100;

    /// <summary>
    /// At 999 this is the only constant below 1000, one step before the 1000 to 1007 run it is
    /// listed with.
    /// </summary>
    public const int MARBLEZEM_DAILY_PACK_7 = 999;

    public const int MARBLEZEM_DAILY_PACK_15 = 1000;

    public const int MARBLEZEM_MONTH = 1001;

    public const int MARBLEGEM_150 = 1002;

    public const int MARBLEGEM_250 = 1003;

    public const int MARBLEGEM_500 = 1004;

    public const int MARBLEGEM_1000 = 1005;

    public const int MARBLEGEM_2500 = 1006;

    public const int MARBLEGEM_5000 = 1007;

    public const int GOLD_5000 = 1101;

    public const int GOLD_10000 = 1102;

    public const int GOLD_20000 = 1103;

    public const int GOLD_50000 = 1104;

    public const int GOLD_100000 = 1105;

    public const int GOLD_200000 = 1106;

    public const int BALLOON_5 = 1201;

    public const int BALLOON_10 = 1202;

    public const int BALLOON_20 = 1203;

    public const int BALLOON_50 = 1204;

    public const int BALLOON_100 = 1205;

    public const int BALLOON_200 = 1206;

    /// <summary>
    /// In the 2000 block the tens digit marks a tier and the units digit a variant: 2001 stands
    /// alone, then come 2011 and 2012, 2021 and 2022, and 2031 to 2034, where the ROYAL2 pair
    /// continues the ROYAL run.
    /// </summary>
    public const int GACHA_CHAR_FREE_1 = 2001;

    public const int GACHA_CHAR_NORMAL_3 = 2011;

    public const int GACHA_CHAR_NORMAL_10 = 2012;

    public const int GACHA_CHAR_NOBLE_3 = 2021;

    public const int GACHA_CHAR_NOBLE_10 = 2022;

    public const int GACHA_CHAR_ROYAL_1 = 2031;

    public const int GACHA_CHAR_ROYAL_5 = 2032;

    public const int GACHA_CHAR_ROYAL2_1 = 2033;

    public const int GACHA_CHAR_ROYAL2_5 = 2034;

    /// <summary>
    /// The 3000 block repeats the 2000 block's layout, so subtracting 1000 gives the matching
    /// entry, for example 3031 and 2031. The count in the name still differs at 3012 and 3022,
    /// which end in 5 where the 2000 block's names end in 10.
    /// </summary>
    public const int GACHA_OOPARTS_FREE_1 = 3001;

    public const int GACHA_OOPARTS_NORMAL_3 = 3011;

    public const int GACHA_OOPARTS_NORMAL_5 = 3012;

    public const int GACHA_OOPARTS_NOBLE_3 = 3021;

    public const int GACHA_OOPARTS_NOBLE_5 = 3022;

    public const int GACHA_OOPARTS_ROYAL_1 = 3031;

    public const int GACHA_OOPARTS_ROYAL_5 = 3032;

    public const int GACHA_OOPARTS_ROYAL2_1 = 3033;

    public const int GACHA_OOPARTS_ROYAL2_5 = 3034;

    /// <summary>
    /// These are listed before the 4000 block but numbered 5001 to 5004, so file order here does
    /// not follow numeric order.
    /// </summary>
    public const int GACHA_HERO_PIECE_1 = 5001;

    public const int GACHA_HERO_PIECE_5 = 5002;

    public const int GACHA_HERO_PIECE_50 = 5003;

    public const int GACHA_HERO_PIECE_100 = 5004;

    /// <summary>
    /// In the 4000 block the hundreds digit picks the sub-group, from 40xx through 46xx, and pairs
    /// such as 4201 and 4202 share one hundreds value.
    /// </summary>
    public const int PACKAGE_1 = 4001;

    public const int BEGINNER_PACK_2 = 4002;

    public const int PACKAGE_2 = 4101;
    
	public const int PACKAGE_3 = 4201;

    public const int CHAR_ENHANCE_PACK_2 = 4202;

    public const int PACKAGE_4 = 4301;

    public const int OOPARTS_ENHANCE_PACK_2 = 4302;

    public const int PACKAGE_ELIZABETH_1 = 4401;

    public const int PACKAGE_ELIZABETH_2 = 4402;

    public const int PACKAGE_ELIZABETH_3 = 4403;

    public const int PACKAGE_ANDERSEN_1 = 4404;

    public const int PACKAGE_ANDERSEN_2 = 4405;

    public const int GROW_PACKAGE_CHAR_ENHANCE_1 = 4501;

    public const int GROW_PACKAGE_OOPARTS_ENHANCE_1 = 4502;

    public const int GROW_PACKAGE_CHAR_ENHANCE_2 = 4503;

    /// <summary>
    /// 4601 to 4618 form one unbroken run even though the names change after 4604.
    /// </summary>
    public const int MONTH_LIMITED_PACK_1 = 4601;

    public const int MONTH_LIMITED_PACK_2 = 4602;

    public const int MONTH_LIMITED_PACK_3 = 4603;

    public const int MONTH_LIMITED_PACK_4 = 4604;

    public const int PACKAGE_HERO_COLUMBUS_1 = 4605;

    public const int PACKAGE_HERO_LEESOONSIN_1 = 4606;

    public const int PACKAGE_HERO_NAPOLEON_1 = 4607;

    public const int PACKAGE_HERO_CLEOPATRA_1 = 4608;

    public const int PACKAGE_HERO_LINCOLN_1 = 4609;

    public const int PACKAGE_HERO_SHIH_HUANG_1 = 4610;

    public const int PACKAGE_HERO_ELIZABETH_1 = 4611;

    public const int PACKAGE_HERO_MOTHERTERESA_1 = 4612;

    public const int PACKAGE_HERO_CAESAR_1 = 4613;

    public const int PACKAGE_HERO_ANDERSEN_1 = 4614;

    public const int PACKAGE_HERO_EINSTEIN_1 = 4615;

    public const int PACKAGE_HERO_MOZART_1 = 4616;

    public const int PACKAGE_HERO_NOBEL_1 = 4617;

    public const int PACKAGE_HERO_WILHELMTEL_1 = 4618;

    /// <summary>
    /// In the first two collaboration sets the values are interleaved: the first set's _1 and _10
    /// are 10001 and 10003, and the second set's are 10002 and 10004, so within a set they differ
    /// by 2. The third set returns to the adjacent values 10005 and 10006.
    /// </summary>
    public const int GACHA_COLLABO_MUDO_1 = 10001;

    public const int GACHA_COLLABO_MUDO_10 = 10003;

    public const int GACHA_COLLABO_MUDO2_1 = 10002;

    public const int GACHA_COLLABO_MUDO2_10 = 10004;

    public const int GACHA_COLLABO_MUDO3_1 = 10005;

    public const int GACHA_COLLABO_MUDO3_10 = 10006;

    /// <summary>
    /// The tens digit separates the collaboration sets as 1000x, 1001x and 1002x, and this set
    /// skips 10012.
    /// </summary>
    public const int GACHA_COLLABO_YULGANG_1 = 10011;

    public const int GACHA_COLLABO_YULGANG_10 = 10013;

    public const int GACHA_COLLABO_RAPPER_1 = 10021;

    public const int GACHA_COLLABO_RAPPER_5 = 10022;

    public const int GACHA_COLLABO_RAPPER_10 = 10023;

    /// <summary>
    /// The first five limited entries step by 10 from 70010 to 70050. After them the hundreds digit
    /// picks a set (701xx, 702xx, 703xx and 705xx, with no 704xx), and the last two digits count
    /// members from 01.
    /// </summary>
    public const int LIMITED_MARBLEGEM_DOUBLE = 70010;

    public const int LIMITED_GOLD_DOUBLE = 70020;

    public const int LIMITED_BALLON_DOUBLE = 70030;

    public const int LIMITED_GACHA_CHAR_S_1 = 70040;

    public const int LIMITED_GACHA_OOPARTS_S_1 = 70050;

    public const int LIMITED_MUDO_JAESUK_S_1 = 70101;

    public const int LIMITED_MUDO_MYUNGSU_S_1 = 70102;

    public const int LIMITED_MUDO_JUNHA_S_1 = 70103;

    public const int LIMITED_MUDO_HAHA_S_1 = 70104;

    public const int LIMITED_YULGANG_BEGWANG_S_1 = 70201;

    public const int LIMITED_YULGANG_HWALIN_S_1 = 70202;

    public const int LIMITED_YULGANG_YUJIN_S_1 = 70203;

    public const int LIMITED_YULGANG_NOHO_S_1 = 70204;

    public const int LIMITED_RAPPER_JOEY_S_1 = 70301;

    public const int LIMITED_RAPPER_KHAN_S_1 = 70302;

    public const int LIMITED_RAPPER_TJ_S_1 = 70303;

    public const int LIMITED_RAPPER_TWOPEE_S_1 = 70304;

    public const int LIMITED_RAPPER_FUCKLING_S_1 = 70305;

    public const int LIMITED_RAPPER_PMC_S_1 = 70306;

    public const int LIMITED_HERO_CLEOPATRA_150 = 70501;

    public const int LIMITED_HERO_NAPOLEON_150 = 70502;

    public const int LIMITED_HERO_COLUMBUS_150 = 70503;

    public const int LIMITED_HERO_LINCOLN_150 = 70504;

    public const int LIMITED_HERO_SHIH_HUANG_150 = 70505;

    public const int LIMITED_HERO_ELIZABETH_150 = 70506;

    public const int LIMITED_HERO_LEESOONSIN_150 = 70507;

    public const int LIMITED_HERO_MOTHERTERESA_150 = 70508;

    public const int LIMITED_HERO_CAESAR_150 = 70509;

    public const int LIMITED_HERO_EINSTEIN_150 = 70510;

    public const int LIMITED_HERO_MOZART_150 = 70511;

    public const int LIMITED_HERO_NOBEL_150 = 70512;

    public const int LIMITED_HERO_ANDERSEN_150 = 70513;

    public const int LIMITED_HERO_WILHELMTEL_150 = 70514;

    /// <summary>
    /// Mix gacha values use the tens digit for the slot (7010 and 7020) and the units digit for the
    /// count variant. The 7100 run holds four consecutive entries.
    /// </summary>
    public const int MIX_GACHA_OOPARTS_BRACELET_1 = 7010;

    public const int MIX_GACHA_OOPARTS_BRACELET_3 = 7011;

    public const int MIX_GACHA_OOPARTS_SHOES_1 = 7020;

    public const int MIX_GACHA_OOPARTS_SHOES_3 = 7021;

    public const int MIX_GACHA_OOPARTS_PRIVATE_1 = 7100;

    public const int MIX_GACHA_OOPARTS_PRIVATE_3 = 7101;

    public const int MIX_GACHA_OOPARTS_PRIVATE_COLLABO_1 = 7102;

    public const int MIX_GACHA_OOPARTS_PRIVATE_COLLABO_3 = 7103;

    /// <summary>
    /// The ten rental costume entries, 6001 to 6010, and the ten plain ones, 6011 to 6020, list the
    /// same characters in the same order, so a plain entry is its rental entry plus 10: 6001 + 10 =
    /// 6011.
    /// </summary>
    public const int COS_PACK_ANGELA_SANTA_RENTAL_1 = 6001;

    public const int COS_PACK_MIHO_SANTA_RENTAL_1 = 6002;

    public const int COS_PACK_FLETCHER_SANTA_RENTAL_1 = 6003;

    public const int COS_PACK_YUNA_SANTA_RENTAL_1 = 6004;

    public const int COS_PACK_DONKEY_SANTA_RENTAL_1 = 6005;

    public const int COS_PACK_CRY_SANTA_RENTAL_1 = 6006;

    public const int COS_PACK_ALICE_SANTA_RENTAL_1 = 6007;

    public const int COS_PACK_FROG_SANTA_RENTAL_1 = 6008;

    public const int COS_PACK_RAI_SANTA_RENTAL_1 = 6009;

    public const int COS_PACK_HYUNKYUNG_SANTA_RENTAL_1 = 6010;

    public const int COS_PACK_ANGELA_SANTA_1 = 6011;

    public const int COS_PACK_MIHO_SANTA_1 = 6012;

    public const int COS_PACK_FLETCHER_SANTA_1 = 6013;

    public const int COS_PACK_YUNA_SANTA_1 = 6014;

    public const int COS_PACK_DONKEY_SANTA_1 = 6015;

    public const int COS_PACK_CRY_SANTA_1 = 6016;

    public const int COS_PACK_ALICE_SANTA_1 = 6017;

    public const int COS_PACK_FROG_SANTA_1 = 6018;

    public const int COS_PACK_RAI_SANTA_1 = 6019;

    public const int COS_PACK_HYUNKYUNG_SANTA_1 = 6020;
	
	public const int PACKAGE_XMAS_1 = 6021;

	public const int PACKAGE_NEWYEAR_1 = 6022;

}
