/// <summary>
/// One row of the SkillAction table.
/// </summary>
public class CSkillActionInfo : CInfoBase
{
    public int Idx { get; set; }
}
