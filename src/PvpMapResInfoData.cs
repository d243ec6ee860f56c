/*
 * Holds PvP map resource rows and finds the first whose MapIdx matches.
 */
using UnityEngine;
using System.Collections.Generic;

[ResourceData("PVPMode/PvpMapRes")]
public class PvpMapResInfoData : BaseResourceData<List<CPvpMapResInfo>> {

	/// <summary>
	/// .ctor
	/// </summary>
	public PvpMapResInfoData(string name) : base(name, typeof(PvpMapResInfoData)) {}

	public CPvpMapResInfo FindFromMapIdx(int mapidx) {
		// Returns default when no row has that map index.
		return Value.Find(item => item.MapIdx == mapidx);
	}
}
