namespace dalmeTra.BlueMarbleM.Client.UI
{
    /// <summary>
    /// Packed string indices for StrMGR.GetString(int) (table &lt;&lt; 10 | id) of the deck slot popup.
    /// A locked slot shows the grade (137) and the level (50) it opens at, as the other slot views
    /// do (EnStr_ETC). The other texts are shown by no other screen, so their ids are not known:
    /// -1, no text.
    /// </summary>
    public enum eUI_STR
    {
        UISTR_OPEN_GRADE = (int)Category.OUTGAMEUI << 10 | 137,
        UISTR_OPEN_LEVEL = (int)Category.OUTGAMEUI << 10 | 50,
        UISTR_TUTORIAL_POS = -1,
        UISTR_TUTORIAL_HERO = -1,
        UISTR_OOPARTS_SAME_DEC = -1,
        UISTR_AGREEMENT = -1,
    }
}
