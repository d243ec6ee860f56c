/// <summary>
/// String ids of the hero screens, in the second outgame UI table (Category.OUTGAMEUI2: the hero
/// detail popup shows its "already max" text as 201 there). Ids that no other screen shows beside
/// these are not known: they are -1, for which StrMGR gives no text.
/// </summary>
public enum SIC
{
    MY_HERO_SKILL_NAME_1 = -1,
    MY_HERO_SKILL_NAME_2 = -1,
    MY_HERO_SKILL_NAME_3 = -1,
    MY_HERO_HAVE_STONE_TEXT = -1,
    MY_HERO_STATE_HOLDON = -1,
    MY_HERO_STATE_YET = -1,
    MY_HERO_ALREADY_MAX = 201,
    MY_HERO_FULL_LV = -1,
    TEAM_INFO_INTEVIEW_ME = -1,
}
