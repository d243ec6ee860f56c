using UnityEngine;
using System.Collections.Generic;

[ResourceData("RES_Ooparts")]
public class CharOopartsResourceInfoData : BaseResourceData<List<CCharOopartsResourceInfo>>
{
    /// <summary>
    /// .ctor
    /// </summary>
    public CharOopartsResourceInfoData(string name) : base(name, typeof(CharOopartsResourceInfoData)) { }

    /// <summary>
    /// 인덱스를 바탕으로 특정 데이터를 찾음
    /// </summary>
	public CCharOopartsResourceInfo FindFromResourceIndex(int resourceIndex)
	{
		// Returns null when no row has this resource index.
		return Value.Find(item => item.OopartsResIdx == resourceIndex);
	}
}
