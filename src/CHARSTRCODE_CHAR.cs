/// <summary>
/// Ids of the character stat names in the outgame UI string table (Category.OUTGAMEUI), as the
/// character enchant and deck screens show them.
/// </summary>
public enum CHARSTRCODE_CHAR
{
    STATINFO_CASH_COIN_PER_GO = 1,          // starting money up
    STATINFO_COST_FOR_BUILDING = 2,         // building cost discount
    STATINFO_TOLL_COST = 3,                 // toll discount
    STATINFO_COST_FOR_GETTING_PROPERTY = 4, // takeover cost discount
    STATINFO_LUCKYDICE = 5,                 // lucky dice chance
    STATINFO_CONTROLDICE = 6,               // dice control up
}
