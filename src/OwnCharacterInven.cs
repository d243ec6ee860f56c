/*
 * Holds the user's UserCharCard entries, with Init(0) capping them at the account's MaxCharCnt.
 * GetSlotByUserIndex returns the first card with a matching UserCharIdx. GetMaximumGrade returns
 * the highest Grade from TableMGR card data, or -1 when no card resolves.
 */
using UnityEngine;

public class OwnCharacterInven : Inventory<BaseInven, UserCharCard>
{
    public OwnCharacterInven()
    {
		Init(0);
    }

	public UserCharCard GetSlotByUserIndex(int userCharIndex)
	{
		if (Slot == null || userCharIndex == -1)
		{
			return null;
		}

		return Slot.Find((UserCharCard item) => item.UserCharIdx == userCharIndex);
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
			UserCharCard character = Slot[i];
			CCharCardInfo charCardInfoByIdx = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(character.CharIdx, true);
			if (charCardInfoByIdx != null && charCardInfoByIdx.Grade > maxGrade)
			{
				maxGrade = charCardInfoByIdx.Grade;
			}
		}
		return maxGrade;
	}
}
