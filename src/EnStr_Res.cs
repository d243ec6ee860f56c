/// <summary>
/// String ids of the outgame UI table (Category.OUTGAMEUI), valued as the other screens show the
/// same texts: the arena label (144) and the friend request toast (498). The rental texts of the
/// ooparts detail are not known there: -1, no text.
/// </summary>
public enum EnStr_Res
{
    PVPRESULT_ARENANAME = 144,
    SocialFriendlist_TipToast1 = 498,
    OOPARTS_DETAIL_TRANING_OOPART = -1,
    OOPARTS_RENT_TIME_OVER = -1,
}
