/*
 * Models a debt between two lists of players and collects it by selling the debtors' land. Create
 * stores both lists and totals the creditor amounts into Dept. IsValid checks every entry of both
 * lists. Update, called repeatedly while a bond is worked off, recomputes Dept and sells buildings
 * until their cost covers it. Enter and Release only toggle IsOnProgress.
 */
using System.Collections.Generic;
using UnityEngine;

public class CBond
{
	public struct stBond
	{
		public CPlayer player;
		public long dept;
	}

	public CBond()
	{

	}

	public List<stBond> stDeptorList {get; set;}
	public List<stBond> stCreaditorList { get; set; }
	public int PayType { get; set; }
	public long Dept { get; set; }
	public bool IsOnProgress { get; set; }

	/// <summary>
	/// False if any entry in either list has no player, a bankrupt player or an amount of zero or
	/// less; two empty lists give true.
	/// </summary>
	public virtual bool IsValid()
	{
		foreach(stBond bond in stDeptorList)
		{
			if(bond.player == null)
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


		foreach (stBond bond in stCreaditorList)
		{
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

	public void Enter()
	{
        IsOnProgress = true;
	}

	public void Release()
	{
		UnUse.Debugger.Log("!!! ResumeGame 3 !!!", UnUse.Debugger.DebugLevel.All);
		IsOnProgress = false;
	}

	public virtual bool Update(float _deltaTime)
	{
		// The creditor amounts are summed into Dept again on every call, matching Create's total.
		Dept = 0;
		foreach (stBond creaditor in stCreaditorList)
		{
			Dept += creaditor.dept;
		}

		if (Dept > 0 && stDeptorList != null && stDeptorList.Count > 0)
		{
			// Both branches inside this loop return, so each call handles the first debtor only.
			// It returns true when that debtor has no land, and false after selling.
			foreach (stBond deptor in stDeptorList)
			{
				List<CBlock> landList = LandMGR.Instance.GetLandsByPlayer(deptor.player);

				if(landList == null || landList.Count == 0)
				{
					return true;
				}

				landList.Sort(new sortAllBuildingValuableDescendingHelper());

				int building_cost_sum = 0;
				// Lands are sold in the order set by sortAllBuildingValuableDescendingHelper until
				// the summed cost reaches Dept. With Dept 250 and costs 200 and 100, both lands
				// are sold: the sum goes to 200, then to 300, which is at least 250.
				foreach (CBlock land in landList)
				{
					land.ShowWarningBalloon();
					building_cost_sum += land.GetAllBuildingCost(100);
					land.SellBack(90);
					if (building_cost_sum >= Dept)
					{
						break;
					}
				}

				return false;
			}
		}

		return true;
	}

    public static T Create<T>(List<stBond> deptor, List<stBond> creditor, int payType = -1) where T : CBond, new()
    {
        T _bank = new T();
        _bank.stDeptorList = deptor;
        _bank.stCreaditorList = creditor;
        _bank.PayType = payType;

        foreach(stBond bond in _bank.stCreaditorList)
        {
            _bank.Dept += bond.dept;
        }

        return _bank;
    }
}
