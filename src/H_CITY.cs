/// <summary>
/// City constants in three groups: TYPE_ flags for block kinds, TYPE_CAPA_ building kinds numbered
/// from 0, and TYPE_HURDLE_ conditions 1 to 4. The groups reuse small numbers, so a value only
/// means something within its own group.
/// </summary>
public class H_CITY
{
    public const int TYPE_NONCITY					= 0;
    /// <summary>
    /// Each TYPE_ flag is a distinct power of two from bit 0 (1) to bit 16 (65536), so kinds can
    /// share one int; for example TYPE_MOVE | TYPE_TOUR gives 6.
    /// </summary>
    public const int TYPE_NORMAL					= 1;
    public const int TYPE_MOVE						= 2;
    public const int TYPE_TOUR						= 4;
    public const int TYPE_GET_GOLD_KEY				= 8;
    public const int TYPE_START_POINT				= 16;
    public const int TYPE_HISTORIC					= 32;
    public const int TYPE_ISLAND					= 64;
    public const int TYPE_SPACETRIP					= 128;
    public const int TYPE_BLESS						= 256;
    public const int TYPE_TARGET_ORDER				= 512;
    public const int TYPE_TARGET_NONEORDER			= 1024;
    public const int TYPE_TRAP_LOSSARMS				= 2048;
    public const int TYPE_TRAP_PUSHPULL				= 4096;
    public const int TYPE_HURDLE					= 8192;
    public const int TYPE_ENERMY_DICE_CHAOS			= 16384;
    public const int TYPE_SPECIAL_ARMS				= 32768;
    public const int TYPE_SPECIAL_WIN				= 65536;

    // 건설 종류
    public const int TYPE_CAPA_VILLA				= 0;
    public const int TYPE_CAPA_BUILDING				= 1;
    public const int TYPE_CAPA_HOTEL				= 2;
    public const int TYPE_CAPA_LOGISTICS			= 3;

    /// <summary>
    /// Hurdle codes 1, 2 and 4 equal TYPE_NORMAL, TYPE_MOVE and TYPE_TOUR, so compare them only
    /// with each other.
    /// </summary>
    public const int TYPE_HURDLE_ODD				= 1;
    public const int TYPE_HURDLE_EVEN				= 2;
    public const int TYPE_HURDLE_OVER				= 3;
    public const int TYPE_HURDLE_LESS				= 4;
};
