/// <summary>
/// One row of the SkillCondition table.
/// </summary>
public class CSkillCondtionInfo : CInfoBase
{
    public int Idx { get; set; }
}
