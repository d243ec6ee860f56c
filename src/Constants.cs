using dalmeTra.BlueMarbleM.Client;

/// <summary>
/// Constants of the collection book (LobbyUI_Illustrated_Book) and of in-game toasts and sounds.
/// Grades number as Global.GradeIdx; the book's sort, grade and kind filters number their rows
/// (0 is the first row, "all" where there is one).
/// </summary>
public static class Constants
{
    public const float POPUP_TOAST_TIME = 1.0f;
    public const string POPUP_CORNER_EVENT_TOAST = Global.GAME_UI_EVENT;

    public const string SOUND_BLOCK_ESCAPE_ISLAND_SUCCESS = "IN_ESCAPE_ISLAND_SUCCESS";
    public const string SOUND_BLOCK_ESCAPE_ISLAND_FAIL = "IN_ESCAPE_ISLAND_FAIL";

    public enum CharGrade { C = 1, B = 2, A = 3, S = 4, SS = 5, SSS = 6 }
    public enum OopartsGrade { C = 1, B = 2, A = 3, S = 4, SS = 5, SSS = 6 }

    /// <summary>
    /// A card's Type.
    /// </summary>
    public enum CardType { Normal = 1, Guest = 2 }

    /// <summary>
    /// An oopart's Type: Normal is H_OOPARTS_TYPE.TYPE_NORMAL; Collabo is TYPE_LIMIT (2), the type the
    /// enchant popup and UIOopartsDisplayInfo check as collabo. No file fixes the product kinds: they
    /// only need to differ from the kinds of H_OOPARTS_TYPE.
    /// </summary>
    public enum OopartsType { Normal = H_OOPARTS_TYPE.TYPE_NORMAL, Collabo = H_OOPARTS_TYPE.TYPE_LIMIT, ProductA = 7, ProductB = 8, ProductC = 9 }

    /// <summary>
    /// Indexes of a card's StatType flags; 0 stands for all stats.
    /// </summary>
    public enum StatType { StatDiceControlUP = 1, StatDiceLucky = 2, StatStartMoneyUP = 3, StatTollCostDC = 4, StatBuildCostDC = 5, StatTakeOverDC = 6 }

    /// <summary>
    /// The book's tabs.
    /// </summary>
    public enum IllustratedBook { Character = 0, Oopart = 1 }

    /// <summary>
    /// An entry's IllustrateUsed: never had, had, held now.
    /// </summary>
    public enum IllustratedBookHave { NoHave = 0, Have = 1, Wearing = 2 }

    public enum IllustratedBookSortChar { GradeUp = 1, GradeDown = 2, NameUp = 3, NameDown = 4 }
    public enum IllustratedBookSortOopart { Kind = 0, GradeUp = 1, GradeDown = 2, NameUp = 3, NameDown = 4 }

    public enum SortType { Total = 0, SSSGrade = 1, SSGrade = 2, SGrade = 3, AGrade = 4, BGrade = 5 }
    public enum SortTypeChar { Total = 0, SSSGrade = 1, SSGrade = 2, SGrade = 3, AGrade = 4, BGrade = 5 }

    public enum SortTypeOopart { PlayStyle = 1, Costume = 2 }
    public enum SortTypechar { Normal = 1, Raid = 2 }
}
