using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 히어로 캐릭터 리소스
/// </summary>
[ResourceData("RES_CharHero")]
public class ResourceCharHeroInfoData : BaseResourceData<List<CResCharHeroInfo>>
{
    /// <summary>
    /// .ctor
    /// </summary>
    public ResourceCharHeroInfoData(string name) : base(name, typeof(ResourceCharHeroInfoData)) { }


    /// <summary>
    /// 인덱스를 바탕으로 특정 데이터를 찾음
    /// </summary>
    public CResCharHeroInfo FindFromIndex(int index)
    {
        // Returns the first hero resource row with the given index, or null when there is none.
        return Value.Find(item => item.Idx == index);
    }
}

/// <summary>
/// 히어로 캐릭터 스킬
/// </summary>
[ResourceData("RES_CharHeroSkill")]
public class ResourceCharHeroSkillInfoData : BaseResourceData<List<CResCharHeroSkillInfo>>
{
    /// <summary>
    /// .ctor
    /// </summary>
    public ResourceCharHeroSkillInfoData(string name) : base(name, typeof(ResourceCharHeroSkillInfoData)) { }

    /// <summary>
    /// 스킬 레벨을 바탕으로 특정 데이터를 찾음
    /// </summary>
    public CResCharHeroSkillInfo FindFromLevel(int level)
    {
        // Matches on skill level alone, so if several skills share a level, only the first row is
        // returned.
        return Value.Find(item => item.SkillLv == level);
    }
}
