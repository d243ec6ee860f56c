/// <summary>
/// Kinds of the characters a player's piece is made from (CPlayerInfo.CharType, CNetPlayerInfo.CharType).
/// </summary>
public static class CUserItemInvenInfo
{
    public enum eType
    {
        CARD = 1,           // the player's character card
        HERO = 2,           // an enemy hero
        NPC = 3,            // an enemy NPC
        CARD_SPECIAL = 5,   // a special (collabo) character card
    }
}
