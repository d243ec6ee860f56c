/*
 * Holds object animation resource rows and finds the first whose Idx equals the given index.
 */
using UnityEngine;
using System.Collections.Generic;

[ResourceData("RES_ObjectAni")]
public class ResourceObjectAniInfoData : BaseResourceData<List<CResObjectAniInfo>>
{
	/// <summary>
	/// .ctor
	/// </summary>
	public ResourceObjectAniInfoData(string name) : base(name, typeof(ResourceObjectAniInfoData)) { }

	public CResObjectAniInfo FindFromIndex(int index)
	{
		return Value.Find(item => item.Idx == index);
	}
}
