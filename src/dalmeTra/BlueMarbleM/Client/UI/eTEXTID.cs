namespace dalmeTra.BlueMarbleM.Client.UI
{
    /// <summary>
    /// Texts of the lobby tutorial popups. NOTICE is the tutorial table (Category.TUTORIAL) and
    /// DESC/OTHER the title the other lobby tutorials show (table 8, text 6). The page texts have
    /// no id anywhere in this code base (TXTUTORIAL does not list them); -1 reads as no text
    /// (StrMGR.GetString).
    /// </summary>
    public enum eTEXTID
    {
        NOTICE = Category.TUTORIAL,
        DESC = Category.CHAR,
        OTHER = 6,

        TUTO_LOBBY_DECK_01 = -1,
        TUTO_LOBBY_DECK_02 = -1,
        TUTO_LOBBY_DECK_03 = -1,
        TUTO_LOBBY_DECK_04 = -1,
        TUTO_LOBBY_DECK_05 = -1,
        TUTO_LOBBY_DECK_06 = -1,
        TUTO_LOBBY_DECK_07 = -1,
        TUTO_LOBBY_DICE_01 = -1,
        TUTO_LOBBY_DICE_02 = -1,
        TUTO_LOBBY_CHEST_01 = -1,
        TUTO_LOBBY_CHEST_02 = -1,
        TUTO_LOBBY_CHEST_03 = -1,
        TUTO_LOBBY_CHEST_04 = -1,
        TUTO_LOBBY_CHEST_05 = -1,
        TUTO_LOBBY_CHEST_06 = -1,
        TUTO_LOBBY_CHEST_07 = -1,
        HERO_MANAGE = -1,
        HERO_MANAGE_COMMENT = -1,
        HERO_MANAGE_COMMENT_02 = -1,
        HERO_MANAGE_COMMENT_03 = -1,
        HERO_MANAGE_COMMENT_04 = -1,
        DUEL = -1,
        DUEL_COMMENT = -1,
        DUEL_COMMENT_02 = -1,
        DUEL_COMMENT_03 = -1,
        DUEL_COMMENT_04 = -1,
        CHALLENGE_PVE = -1,
        CHALLENGE_PVE_COMMENT = -1,
        CHALLENGE_PVE_COMMENT_02 = -1,
        OOPARTS = -1,
        OOPARTS_COMMENT = -1,
        OOPARTS_COMMENT_02 = -1,
        OOPARTS_COMMENT_03 = -1,
    }
}
