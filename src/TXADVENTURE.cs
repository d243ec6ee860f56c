/// <summary>
/// TxADVENTURE.
/// おでかけパート文字列定義
/// </summary>
public class TXADVENTURE
{
    /// <summary>
    /// Entries come in name/detail pairs: each name is even and its detail is the next odd index,
    /// so detail = name + 1 and pair = value / 2.
    /// </summary>
    public const int ADVENTURE_SPACE_NAME = 0;						//宇宙名前
    public const int ADVENTURE_SPACE_DETAIL = 1;					//宇宙詳細
    public const int ADVENTURE_HISTORIC_NAME = 2;					//歴史的建造物名前
    public const int ADVENTURE_HISTORIC_DETAIL = 3;					//歴史的建造物詳細
    /// <summary>
    /// The three category pairs at 0 to 5 appear in the same order as the three groups that follow:
    /// space, historic sites, then eras.
    /// </summary>
    public const int ADVENTURE_TIME_NAME = 4;						//時代名前
    public const int ADVENTURE_TIME_DETAIL = 5;						//時代詳細
    /// <summary>
    /// Each group holds seven pairs, or 14 values, and starts at 6 + 14 * g: the space group starts
    /// at 6, the historic group at 20 and the era group at 34.
    /// </summary>
    public const int SUPERIOR_PLANET_NAME = 6;						//太陽系惑星名前
    public const int SUPERIOR_PLANET_DETAIL = 7;					//太陽系惑星詳細
    public const int ALIEN_PLANET_NAME = 8;						    //太陽系外惑星名前
    public const int ALIEN_PLANET_DETAIL = 9;						//太陽系外惑星詳細
    public const int MOON_NAME = 10;								//月名前
    public const int MOON_DETAIL = 11;								//月詳細
    public const int MARS_NAME = 12;								//火星名前
    public const int MARS_DETAIL = 13;								//火星詳細
    public const int MERCURY_NAME = 14;							    //水星名前
    public const int MERCURY_DETAIL = 15;							//水星詳細
    public const int JUPITER_NAME = 16;							    //木星名前
    public const int JUPITER_DETAIL = 17;							//木星詳細
    public const int VENUS_NAME = 18;								//金星名前
    public const int VENUS_DETAIL = 19;							    //金星詳細
    /// <summary>
    /// Historic entries start here at 6 + 14 * 1 = 20 and end at MACHU_PICCHU_DETAIL, 33.
    /// </summary>
    public const int SUPER_ANCIENT_CIVILIZATION_NAME = 20;		    //太古文明名前
    public const int SUPER_ANCIENT_CIVILIZATION_DETAIL = 21;		//太古文明詳細
    public const int LOST_CIVILIZATION_NAME = 22;					//古代文明名前
    public const int LOST_CIVILIZATION_DETAIL = 23;				    //古代文明詳細
    public const int TAJ_MAHAL_NAME = 24;							//タージマハル名前
    public const int TAJ_MAHAL_DETAIL = 25;						    //タージマハル詳細
    public const int STONEHENGE_NAME = 26;							//ストーンヘンジ名前
    public const int STONEHENGE_DETAIL = 27;						//ストーンヘンジ詳細
    public const int TOWER_OF_PISA_NAME = 28;						//ピサの斜塔名前
    public const int TOWER_OF_PISA_DETAIL = 29;					    //ピサの斜塔詳細
    public const int PYRAMID_NAME = 30;							    //ピラミッド名前
    public const int PYRAMID_DETAIL = 31;							//ピラミッド詳細
    public const int MACHU_PICCHU_NAME = 32;						//マチュピチュ名前
    public const int MACHU_PICCHU_DETAIL = 33;						//マチュピチュ詳細
    /// <summary>
    /// Era entries start at 6 + 14 * 2 = 34, and an extra entry in an earlier group would shift
    /// every index after it.
    /// </summary>
    public const int MESOZOIC_NAME = 34;							//中生代名前
    public const int MESOZOIC_DETAIL = 35;							//中生代詳細
    public const int PALAEOZOIC_NAME = 36;							//古生代名前
    public const int PALAEOZOIC_DETAIL = 37;						//古生代詳細
    public const int MODERN_AGE_NAME = 38;							//近代名前
    public const int MODERN_AGE_DETAIL = 39;						//近代詳細
    public const int MIDDLE_AGE_NAME = 40;							//中世名前
    public const int MIDDLE_AGE_DETAIL = 41;						//中世詳細
    public const int ANCIENT_AGE_NAME = 42;						    //古代名前
    public const int ANCIENT_AGE_DETAIL = 43;						//古代詳細
    public const int IRON_AGE_NAME = 44;							//鉄器時代名前
    public const int IRON_AGE_DETAIL = 45;							//鉄器時代詳細
    public const int BRONZE_AGE_NAME = 46;						    //青銅器時代名前
    /// <summary>
    /// BRONZE_AGE_DETAIL at 47 is the last index, giving 48 strings in 24 pairs.
    /// </summary>
    public const int BRONZE_AGE_DETAIL = 47;						//青銅器時代詳細
}
