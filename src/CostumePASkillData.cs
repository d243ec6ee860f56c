/*
 * Resource table registered as CostumePASkill, whose value is a list of CostumePASkillDataInfo
 * rows.
 */
using System.Collections.Generic;

[ResourceData("CostumePASkill")]
public class CostumePASkillData : BaseResourceData<List<CostumePASkillDataInfo>>
{
    public CostumePASkillData(string name) : base(name, typeof(CostumePASkillData)) { }
}
