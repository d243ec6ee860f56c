namespace dalmeTra.BlueMarbleM.Client.UI
{
    /// <summary>
    /// Packed string indices for StrMGR.GetString(int) (table &lt;&lt; 10 | id) of the deck slot popup.
    /// A locked slot shows the grade (137) and the level (50) it opens at, as the other slot views
    /// do (EnStr_ETC); the same-ooparts popup takes its text and its OK button from
    /// OUT_SAMEOOPARTS_POP_ALRAM_DESC/_BTN_OK. The tutorial labels are shown by no other screen, so
    /// their ids are not known: -1, no text.
    /// </summary>
    public enum eUI_STR
    {
        UISTR_OPEN_GRADE = (int)Category.OUTGAMEUI << 10 | (int)EnStr_ETC.STRIDX_SLOT_LOCK,
        UISTR_OPEN_LEVEL = (int)Category.OUTGAMEUI << 10 | (int)EnStr_ETC.STRIDX_SLOT_LOCK_LV,
        UISTR_OOPARTS_SAME_DEC = (int)Category.OUTGAMEUI << 10 | TXOUTGAMEUI.OUT_SAMEOOPARTS_POP_ALRAM_DESC,
        UISTR_AGREEMENT = (int)Category.OUTGAMEUI << 10 | TXOUTGAMEUI.OUT_SAMEOOPARTS_POP_ALRAM_BTN_OK,
        UISTR_TUTORIAL_POS = -1,
        UISTR_TUTORIAL_HERO = -1,
    }
}
