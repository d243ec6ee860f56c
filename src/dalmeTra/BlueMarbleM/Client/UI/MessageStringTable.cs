namespace dalmeTra.BlueMarbleM.Client.UI
{
    /// <summary>
    /// Message strings of the adventure menus.
    /// </summary>
    public static class MessageStringTable
    {
        /// <summary>
        /// Packed string indices for StrMGR.GetString(int) (table &lt;&lt; 10 | id). close is the text
        /// the ruins menu puts after the weekday of the next opening (OUT_ADVENTURE_OPEN); the toast
        /// for an adventure not open yet is shown by no other screen, so its id is not known: -1,
        /// no text.
        /// </summary>
        public enum StringIndex
        {
            close = (int)Category.OUTGAMEUI << 10 | TXOUTGAMEUI.OUT_ADVENTURE_OPEN,
            no_Adventure_open = -1,
        }
    }
}
