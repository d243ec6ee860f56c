/// <summary>
/// Item types of gacha and chest results, as H_ITEM_TYPE numbers them.
/// </summary>
public enum eVillageItemType
{
    HeroPiece = H_ITEM_TYPE.HERO_PIECE,
    HeroCoin = H_ITEM_TYPE.COLLABO_PIECE,
    StackItem = H_ITEM_TYPE.ITEM_CHAR_SYNTHESIS,
    EventItem = H_ITEM_TYPE.ITEM_ETC,
    GiftItem = H_ITEM_TYPE.ITEM_PAKAGE,
    CharCard = H_ITEM_TYPE.CHAR,
    CharItem = H_ITEM_TYPE.OOPARTS,
}
