/*
 * Holds slot color rows and finds the first whose Val equals the given value.
 */
using UnityEngine;
using System.Collections.Generic;

[ResourceData("BlockData/RES_SlotColor")]
public class ResourceSlotColorInfoData : BaseResourceData<List<CResSlotColorInfo>>
{
    /// <summary>
    /// .ctor
    /// </summary>
    public ResourceSlotColorInfoData(string name) : base(name, typeof(ResourceSlotColorInfoData)) { }

	public CResSlotColorInfo FindFromValue(int value)
	{
		return Value.Find(item => item.Val == value);
	}
}
