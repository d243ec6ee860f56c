/// <summary>
    /// H_stagedef.
    /// ステージごとの定義
    /// </summary>
public class H_STAGEDEF
{
    /// <summary>
    /// Starts at 1, so 0 is left free for an unset stage definition.
    /// </summary>
    public const int BATTLE_PLAYER = 1;
    public const int BATTLE_LAND = 2;
}
