/// <summary>
/// Dice identifiers in the 100s, with two outliers: DICE_HERODESTINY at 999 and DICE_DANGER at 444.
/// </summary>
public class H_DICE_LIST
{
    public const int DICE_WHITE         = 101;
    public const int DICE_PINK          = 102;
    public const int DICE_JEWERLY       = 103;
    public const int DICE_ROME          = 104;
    public const int DICE_BLUEMARBLE    = 105;
    public const int DICE_BEAR          = 106;
    /// <summary>
    /// Values are not in declaration order: 107 to 110 are declared as 109, 110, 108, 107, and no
    /// constant has 111 or 112.
    /// </summary>
    public const int DICE_TOTEM         = 109;
    public const int DICE_EGYPT         = 110;
    public const int DICE_RENAISSANCE   = 108;
    public const int DICE_BAROQUE       = 107;
    public const int DICE_LION          = 113;
    public const int DICE_DRAGON        = 114;
    public const int DICE_HERODESTINY   = 999;
    public const int DICE_DANGER        = 444;
};
