/*
 * A bond variant whose validity check first rejects a zero or negative Dept total, then applies
 * the base class's per-entry checks to debtors and creditors.
 */
using UnityEngine;

public class CBondOfMulti : CBond
{
	public CBondOfMulti()
		: base()
	{
	}

	public override bool IsValid()
	{
		if(Dept <= 0)
		{
			return false;
		}

		for(int i = 0; i < stDeptorList.Count; ++i)
		{
			stBond bond = stDeptorList[i];

			if (bond.player == null)
			{
				return false;
			}
			if (bond.player.IsBankrupted)
			{
				return false;
			}
			if (bond.dept <= 0)
			{
				return false;
			}
		}


		for (int i = 0; i < stCreaditorList.Count; ++i)
		{
			stBond bond = stCreaditorList[i];

			if (bond.player == null)
			{
				return false;
			}
			if (bond.player.IsBankrupted)
			{
				return false;
			}
			if (bond.dept <= 0)
			{
				return false;
			}
		}

		return true;
	}
}
