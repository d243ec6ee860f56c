/// <summary>
/// Ability ids of a character card (MainUI_CharStat maps them to eAllyAbility texts). No table or
/// other code in the project gives their numbers; they are numbered here in the order the stat
/// panel lists them.
/// </summary>
public enum eCardArc
{
    Skill_DotaDefend = 1,   // 도타들어옴
    Skill_FreeShop,         // 통행료 면제
    Skill_ControlDice,      // 자유 주사위
    Skill_IncreseCash,      // 보너스 현금
    Skill_DoubleDice,       // 더블 주사위
    Skill_landPrice,        // 건축비 할인
    Skill_InvadePrice,      // 점령비 할인
    Skill_IslandDown,       // 섬탈출 주사위
    Skill_AirDice,          // 에어 주사위
}
