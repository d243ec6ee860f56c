/*
 * Holds Oopart entries, with Init(5) capping them at the account's MaxOpartCnt. GetMaximumGrade
 * looks up each OpartIdx in TableMGR and returns the highest grade found. It returns -1 when the
 * list is empty or no lookup resolves.
 */
using UnityEngine;

public class OopartsInventory : Inventory<BaseInven, Oopart>
{
    public OopartsInventory()
    {
		Init(5);
    }

	public Oopart GetSlotByUserIndex(int userOpartsIndex)
	{
		if (Slot == null || userOpartsIndex == -1)
		{
			return null;
		}

		return Slot.Find((Oopart item) => item.UserOpartIdx == userOpartsIndex);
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
			Oopart Oopart = Slot[i];
			CCharOopartsInfo charCardInfoByIdx = SingletonGO<TableMGR>.Instance.GetOopartsInfoByIdx(Oopart.OpartIdx, true);
			if (charCardInfoByIdx != null && charCardInfoByIdx.grade > maxGrade)
			{
				maxGrade = charCardInfoByIdx.grade;
			}
		}
		return maxGrade;
	}
}
