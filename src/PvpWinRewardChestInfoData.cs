/*
 * Holds PvP win reward chest rows and either lists all chests of a stage or finds one by item
 * index.
 */
using UnityEngine;
using System.Collections.Generic;

[ResourceData("PVPMode/PvpWinRewardChest")]
public class PvpWinRewardChestInfoData : BaseResourceData<List<CPvpWinRewardChestInfo>> {

	/// <summary>
	/// .ctor
	/// </summary>
	public PvpWinRewardChestInfoData(string name) : base(name, typeof(PvpWinRewardChestInfoData)) {}

    public List<CPvpWinRewardChestInfo> FindFromStageIndex(int stageIndex) {
		// Returns a new list, which is empty when the stage has no chests.
		return Value.FindAll(item => item.StageIDX == stageIndex);
	}

    public CPvpWinRewardChestInfo FindFromItemIdx(int itemIndex) {
		return Value.Find(item => item.ItemIdx == itemIndex);
	}
}
