/// <summary>
/// What a reward chest row gives (its ResultItemType), as H_ITEM_TYPE numbers them: an item, a
/// mix gacha or a hero piece gacha; any other type is a grade gacha of the GachaItem table.
/// </summary>
public enum eRewardChestResultType
{
    ITEM = H_ITEM_TYPE.GOODS,
    GACHA_PROB = H_ITEM_TYPE.GACHA_HERO_PIECE,
    GACHA_MIX = H_ITEM_TYPE.MIX_GACHA,
}
