namespace dalmeTra.BlueMarbleM.Client.UI
{
    /// <summary>
    /// The type of a mileage step's reward (RewardItemOneType/RewardItemTwoType), as H_ITEM_TYPE
    /// numbers item types: goods, hero pieces, character cards, ooparts and the adventure
    /// materials (character synthesis, ooparts synthesis, hero upgrade). The other kinds have no
    /// H_ITEM_TYPE number: they take distinct negative values that no reward type matches.
    /// </summary>
    public enum eREWARD_TYPE
    {
        GOLD = H_ITEM_TYPE.GOODS,
        HERO_ITEM = H_ITEM_TYPE.HERO_PIECE,
        CHAR_CARD = H_ITEM_TYPE.CHAR,
        OOPART = H_ITEM_TYPE.OOPARTS,
        CHARACTER = H_ITEM_TYPE.ITEM_CHAR_SYNTHESIS,
        MYCHARACTER = H_ITEM_TYPE.ITEM_OOPARTS_SYNTHESIS,
        HERO = H_ITEM_TYPE.ITEM_HERO_UPGRADE,
        CRYSTAL = -1,
        SAPPHIRE = -2,
        ITEM = -3,
        BOXTICKET = -4,
        ADVENTUREITEM = -5,
        AVANTURETICKET = -6,
        KEY = -7,
        SP_DICE = -8,
        NORMAL_DICE = -9,
    }
}
