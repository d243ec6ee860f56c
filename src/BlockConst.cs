/// <summary>
/// Constants of the board's block events.
/// </summary>
public static class BlockConst
{
    /// <summary>
    /// The debuffs a block event puts on a player: the buff types 51 to 53 that get the
    /// character_head_Debuff icon (ComUtils.GetPrefName_AttachUI), in the order UI_IconBuff draws
    /// them.
    /// </summary>
    public enum BlockEventType
    {
        ShakeDice = 51,
        OutgoUp = 52,
        SkillDis = 53,
    }
}
