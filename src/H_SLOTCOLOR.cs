/// <summary>
/// H_slotcolor.
/// スロットの色値
/// </summary>
public class H_SLOTCOLOR
{
    /// <summary>
    /// Only COLOR_END and COLOR_NONE are negative, so a value below zero matches one of these two
    /// and no other constant in this class.
    /// </summary>
    public const int COLOR_END = -2;
    public const int COLOR_NONE = -1;
    public const int COLOR_RED = 2;
    public const int COLOR_VIOLET = 3;
    public const int COLOR_PURPLE = 4;
    public const int COLOR_BLUE = 5;
    public const int COLOR_GREEN = 6;
    public const int COLOR_TOUR = 8;
    public const int COLOR_ATTACK1 = 13;
    public const int COLOR_ATTACK2 = 14;
    public const int COLOR_NOMAL = 15;
    public const int COLOR_SPECIAL = 16;
    /// <summary>
    /// The ORIGIN_ values sit apart in 101 to 104, clear of the 2 to 16 range above, which leaves 7
    /// and 9 to 12 without a constant.
    /// </summary>
    public const int ORIGIN_COLOR_RED = 101;
    public const int ORIGIN_COLOR_YELLOW = 102;
    public const int ORIGIN_COLOR_BLUE = 103;
    public const int ORIGIN_COLOR_GREEN = 104;

    // 物語専用
    public const int STORY_COLUM_CITY1 = 1000;
    public const int STORY_COLUM_CITY2 = 1001;
    public const int STORY_COLUM_CITY3 = 1002;
    public const int STORY_COLUM_CITY4 = 1003;
    /// <summary>
    /// The NAPO cities reuse the COLUM numbering on base 4000 instead of 1000, so city N is base +
    /// N - 1: CITY4 gives 4000 + 3 = 4003.
    /// </summary>
    public const int STORY_NAPO_CITY1 = 4000;
    public const int STORY_NAPO_CITY2 = 4001;
    public const int STORY_NAPO_CITY3 = 4002;
    public const int STORY_NAPO_CITY4 = 4003;
    public const int STORY_NAPO_TARGET = 4100;
    public const int STORY_NAPO_ADDTROOP = 4101;
    public const int STORY_NAPO_STG3_SNOW1 = 2004;	//他と被っているため、暫定として2000番台で作成
    public const int STORY_NAPO_STG3_SNOW2 = 2005;
    public const int STORY_NAPO_STG3_SNOW3 = 2006;
    public const int STORY_NAPO_STG3_SNOW4 = 2007;
    public const int STORY_NAPO_TARGET_SNOW = 2100;
    public const int STORY_NAPO_ADDTROOP_SNOW = 2101;
}
