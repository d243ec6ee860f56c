/*
 * Holds CharHero entries, and Init(6) gives 100 slots. GetMaximumGrade looks up each HeroIdx in
 * TableMGR and keeps the highest Stars value. It returns -1 when the list is empty or no lookup
 * succeeds.
 */
using UnityEngine;

public class HeroSkillInventory : Inventory<BaseInven, CharHero>
{
    public HeroSkillInventory()
	{
		Init(6);
	}

	public int GetHaveHeroCount()
	{
		if (Slot == null)
		{
			return 0;
		}
		// Counts only heroes whose HeroIdx is zero or more; negative indexes are left out.
		return Slot.FindAll((CharHero item) => item.HeroIdx > -1).Count;
	}

	public CharHero GetSlotByUserIndex(int userHeroIndex)
	{
		if (Slot == null || userHeroIndex == -1)
		{
			return null;
		}

		return Slot.Find((CharHero item) => item.UserHeroIdx == userHeroIndex);
	}

	public int GetMaximumGrade()
	{
		if (Slot == null)
		{
			return -1;
		}

		int maxGrade = -1;
		for (int i = 0; i < Slot.Count; i++)
		{
			CharHero hero = Slot[i];
			CCharHeroInfo charHeroInfoByIdx = SingletonGO<TableMGR>.Instance.GetCharHeroInfoByIdx(hero.HeroIdx, true);
			if (charHeroInfoByIdx != null && charHeroInfoByIdx.Stars > maxGrade)
			{
				maxGrade = charHeroInfoByIdx.Stars;
			}
		}
		return maxGrade;
	}
}
