/*
 * Holds PvP stage resource rows and finds the first whose StageIDX equals the given stage index.
 */
using UnityEngine;
using System.Collections.Generic;

[ResourceData("PVPMode/PvpStageRes")]
public class PvpStageResInfoData : BaseResourceData<List<CPvpStageResInfo>> {

	/// <summary>
	/// .ctor
	/// </summary>
	public PvpStageResInfoData(string name) : base(name, typeof(PvpStageResInfoData)) {}

	public CPvpStageResInfo FindFromStageIndex(int stageIndex) {
		return Value.Find(item => item.StageIDX == stageIndex);
	}
}
