/*
 * Five table wrappers, each tied by its ResourceData attribute to a resource name and holding a
 * List of rows once BaseResourceData loads it. Every lookup reads Value directly, so the table
 * must be loaded first. The single-row finders use List.Find and return the first matching row, or
 * the element type's default when nothing matches. The bonus reward finder uses FindAll and
 * returns a new list, which may be empty.
 */
using System.Collections.Generic;
using dalmeTra.BlueMarbleM.Client;

[ResourceData("AdventureDiceBonus")]
public class AdventureDiceBonusInfoData : BaseResourceData<List<CAdventureDiceBonusInfo>>
{
    public AdventureDiceBonusInfoData(string name) : base(name, typeof(AdventureDiceBonusInfoData))
    {
    }

    public CAdventureDiceBonusInfo FindFromGrade(int grade)
    {
        return this.Value.Find(item => item.DiceGradeValue == grade);
    }
}

[ResourceData("BonusRewrad")]
public class BonusRewradInfoData : BaseResourceData<List<CBonusRewardInfo>>
{
    public BonusRewradInfoData(string name) : base(name, typeof(BonusRewradInfoData))
    {
    }

    public List<CBonusRewardInfo> FindFromAdventureType(int Type)
    {
        // Several rows can share an AdventureType, so every match is returned in table order.
        return this.Value.FindAll(item => item.AdventureType == Type);
    }
}

[ResourceData("FastComplete")]
public class FastCompleteInfoData : BaseResourceData<List<CFastCompleteInfo>>
{
    public FastCompleteInfoData(string name) : base(name, typeof(FastCompleteInfoData))
    {
    }

    public CFastCompleteInfo FindFromPayType(int PayType)
    {
        return this.Value.Find(item => item.PayGoodsType == PayType);
    }
}

[ResourceData("SkillAction")]
public class SkillActionInfoData : BaseResourceData<List<CSkillActionInfo>>
{
    public SkillActionInfoData(string name) : base(name, typeof(SkillActionInfoData))
    {

    }
    public CSkillActionInfo FindFromIndex(int index)
    {
        return Value.Find(item => item.Idx == index);

    }

}
[ResourceData("SkillCondition")]
public class SkillCondtionInfoData : BaseResourceData<List<CSkillCondtionInfo>>
{
    public SkillCondtionInfoData(string name) : base(name, typeof(SkillCondtionInfoData))
    {

    }
    public CSkillCondtionInfo FindFromIndex(int index)
    {
        return Value.Find(item => item.Idx == index);

    }
}
