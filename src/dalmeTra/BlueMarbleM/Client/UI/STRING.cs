namespace dalmeTra.BlueMarbleM.Client.UI
{
    /// <summary>
    /// Packed string indices for StrMGR.GetString(int) (table &lt;&lt; 10 | id), valued as the other
    /// screens show the same texts: the notice/error title (outgame 626), the gold and cash
    /// shortfall messages (56, 57), the gold bar bonus title (235), the early-finish confirm (194),
    /// the reward popup title the other callers of that popup give it (399), the quit popup
    /// (672, 673), the request-indicator wait text (outgame2 79) and the five default chat texts
    /// (ingame 136 to 140, as UI_ChatTextModifyPopup lists them). The texts no other screen shows
    /// are not known: -1, no text.
    /// </summary>
    public static class STRING
    {
        public const int NOTICE = (int)Category.OUTGAMEUI << 10 | TXOUTGAMEUI.OUT_COMMON_TEXT_NOTICE;
        public const int GOLD_NOT_ENOUGH = (int)Category.OUTGAMEUI << 10 | TXOUTGAMEUI.OUT_POP_LACK_GOLD;
        public const int SEED_NOT_ENOUGH = (int)Category.OUTGAMEUI << 10 | TXOUTGAMEUI.OUT_POP_LACK_CASH;
        public const int MILEAGE_NAME = (int)Category.OUTGAMEUI << 10 | TXOUTGAMEUI.OUT_ADVENTURE_BULLION_BONUS;
        public const int REFILL_AGAIN = (int)Category.OUTGAMEUI << 10 | TXOUTGAMEUI.OUT_ADVENTURE_FIN_CONFIRM;
        public const int SELECT_REWARD = (int)Category.OUTGAMEUI << 10 | TXOUTGAMEUI.OUT_REWARDPOP2_TITLE;

        public const int COMMON_ERROR = (int)Category.OUTGAMEUI << 10 | TXOUTGAMEUI.OUT_COMMON_TEXT_NOTICE;
        public const int COMMON_DIALOG_DO_EXIT = (int)Category.OUTGAMEUI << 10 | TXOUTGAMEUI.OUT_COMMON_MESSAGE_GAME_END;
        public const int OUTGAMEUI_TITLE_MAIN_QUITPOPUP = (int)Category.OUTGAMEUI << 10 | TXOUTGAMEUI.OUT_GAME_END_POP;
        public const int COMMON_SEARCH_HELP = (int)Category.OUTGAMEUI2 << 10 | 79;
        public const int UIUPGRADE_UPGRADEINFO_MAX = (int)Category.INGAMEUI << 10 | 136;
        public const int UIUPGRADE_UPGRADEINFO_MAXSURE = (int)Category.INGAMEUI << 10 | 137;
        public const int UIUPGRADE_UPGRADEINFO_NEED = (int)Category.INGAMEUI << 10 | 138;
        public const int UIUPGRADE_UPGRADEINFO_IMPOSS = (int)Category.INGAMEUI << 10 | 139;
        public const int UIUPGRADE_UPGRADEINFO_NOTENOUGH = (int)Category.INGAMEUI << 10 | 140;
        public const int COMMON_GO_TO_LOBBY = -1;
        public const int COMMON_GO_GAME = -1;
        public const int COMMON_LOGIN_FAIL = -1;
        public const int APP_SHOUTS_GET_PLAY_ROUNDS = -1;
    }
}
