/// <summary>
/// H_wincondition.
/// 勝利条件
/// </summary>
public class H_WINCONDITION
{
    /// <summary>
    /// Conditions are numbered 1 to 6 with no zero, so a default int of 0 matches none of them.
    /// </summary>
    public const int BANKRUPT_ALL = 1;
    public const int MONOPOLY_COLOR = 2;
    public const int ARRIVE_WINTARGET = 3;
    public const int OWN_TARGETBLOCKS = 4;
    public const int DESTORY_TARGETBLOCKS = 5;
    public const int BUILD_LANDMARKS = 6;
}
