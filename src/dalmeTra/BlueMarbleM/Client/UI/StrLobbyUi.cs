namespace dalmeTra.BlueMarbleM.Client.UI
{
    /// <summary>
    /// String ids of the outgame UI table (Category.OUTGAMEUI) used by the time adventure menu: the
    /// text after the weekday of the next opening, as the ruins menu shows it (OUT_ADVENTURE_OPEN).
    /// The toast for the closed inventory is shown by no other screen, so its id is not known: -1,
    /// no text.
    /// </summary>
    public enum StrLobbyUi
    {
        AdventureTimeOpenMessage = TXOUTGAMEUI.OUT_ADVENTURE_OPEN,
        InventoryCloseMessage = -1,
    }
}
