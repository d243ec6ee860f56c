/// <summary>
/// Packed string indexes (StrMGR.GetString(int)) of the ability texts MainUI_CharStat shows for an
/// eCardArc ability. The project shows none of these texts elsewhere, so their indexes are not
/// known: -1, for which StrMGR gives no text.
/// </summary>
public enum eAllyAbility
{
    Skill_DotaDefend = -1,
    Skill_FreeShop = -1,
    Skill_ControlDice = -1,
    Skill_IncreseCash = -1,
    Skill_DoubleDice = -1,
    Skill_landPrice = -1,
    Skill_InvadePrice = -1,
    Skill_IslandDown = -1,
    Skill_AirDice = -1,
}
