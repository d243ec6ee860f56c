/// <summary>
/// String ids of the outgame UI table (Category.OUTGAMEUI) as the hero and mail screens name them;
/// the values are those the other screens show the same texts with (hero deck badge 97 "team {0}"
/// and 96, arena label 144, hero upgrade button 22). MY_HERO_HOLD is not known: -1, no text.
/// </summary>
public enum COMMON
{
    TEAM_TEXT = 97,
    CURRENT_TEAM_TEXT = 96,
    TEAM_INVITE_EX01 = 144,
    HERO_UPGRADE_BTN_TEXT = 22,
    MY_HERO_HOLD = -1,
}
