namespace dalmeTra.BlueMarbleM.Client.UI
{
    /// <summary>
    /// Packed string indices for StrMGR.GetString(int) (table &lt;&lt; 10 | id) used by the adventure menu.
    /// NOTICE is the outgame "notice" title (90) and the two shortfall messages are the ones the dice
    /// shop shows (56 gold, 57 seed). The other texts are shown by no other screen, so their ids are
    /// not known: -1, no text.
    /// </summary>
    public static class STRING
    {
        public const int NOTICE = (int)Category.OUTGAMEUI << 10 | 90;
        public const int GOLD_NOT_ENOUGH = (int)Category.OUTGAMEUI << 10 | 56;
        public const int SEED_NOT_ENOUGH = (int)Category.OUTGAMEUI << 10 | 57;
        public const int MILEAGE_NAME = -1;
        public const int SELECT_REWARD = -1;
        public const int REFILL_AGAIN = -1;
    }
}
