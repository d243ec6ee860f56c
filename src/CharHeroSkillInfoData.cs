/*
 * Wraps the HeroSkill table and finds a skill row by Idx, returning the first match or the default
 * when none exists.
 */
using System.Collections.Generic;
[ResourceData("HeroSkill")]
public class CharHeroSkillInfoData : BaseResourceData<List<CCharHeroSkillInfo>>
{
    public CharHeroSkillInfoData(string name) : base(name, typeof(CharHeroSkillInfoData))
    {
    }

    public CCharHeroSkillInfo FindFromSkillIndex(int skillIndex)
    {
        return this.Value.Find(item => item.Idx == skillIndex);
    }
}
