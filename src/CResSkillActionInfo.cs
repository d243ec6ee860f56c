/// <summary>
/// One row of the RES_SkillAction table: the effect assets shown on a skill's targets, in order.
/// </summary>
public class CResSkillActionInfo : CInfoBase
{
    public int Idx { get; set; }
    public string[] TargetEffectName { get; set; }
}
