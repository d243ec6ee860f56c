/*
 * Loads the CostumePRSkill resource as a list of rows; the lookup returns the first row with the
 * given Idx.
 */
using System.Collections.Generic;

[ResourceData("CostumePRSkill")]
public class CostumePRSkillData : BaseResourceData<List<CostumePRSkillDataInfo>>
{
    public CostumePRSkillData(string name) : base(name, typeof(CostumePRSkillData)) { }

    public CostumePRSkillDataInfo FindFromPRSkillIdx(int idx)
    {
        return Value.Find(item => item.Idx == idx);
    }
}
