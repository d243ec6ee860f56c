/*
 * Holds PvP map rows and finds one by map index, rotation order or idx.
 */
using UnityEngine;
using System.Collections.Generic;

[ResourceData("PVPMode/PvpMap")]
public class PvpMapInfoData : BaseResourceData<List<CPvpMapInfo>> {

	/// <summary>
	/// .ctor
	/// </summary>
	public PvpMapInfoData(string name) : base(name, typeof(PvpMapInfoData)) {}

	public CPvpMapInfo FindFromMapIdx(int mapidx) {
		return Value.Find(item => item.MapIdx == mapidx);
	}

	public CPvpMapInfo FindFromOrderIdx(int nOrderIdx) {
		// Searches RotationOrder, a different column from MapIdx and idx, and returns the first
		// match.
		return Value.Find(item => item.RotationOrder == nOrderIdx);
	}

    public CPvpMapInfo FindFromIdx(int idx) {
		return Value.Find(item => item.idx == idx);
	}
}
