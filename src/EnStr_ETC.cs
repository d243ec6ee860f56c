/// <summary>
/// String ids of the outgame UI table (Category.OUTGAMEUI) for a locked slot, as the other slot
/// views show them: the grade needed (137) and the level needed (50).
/// </summary>
public enum EnStr_ETC
{
    STRIDX_SLOT_LOCK = 137,
    STRIDX_SLOT_LOCK_LV = 50,
}
