/*
 * Exposes the character card inventory rows and reads the slot count or item cost for a step from
 * the first row with that Step.
 */
using UnityEngine;
using System.Collections.Generic;

[ResourceData("CharCardInventory")]
public class CharCardInventoryInfoData : BaseResourceData<List<InventoryInfo>>
{

	public CharCardInventoryInfoData(string name) : base(name, typeof(CharCardInventoryInfoData))
	{
	}

    public List<InventoryInfo> GetInfoList()
    {
        return Value;
    }

    /// <summary>
    /// A missing step makes Find return null, and the field read throws.
    /// </summary>
    public int GetSlotCountByStep(int step)
    {
        return Value.Find(item => item.Step == step).Slot;
    }

    public int GetItemCountByStep(int step)
    {
        return Value.Find(item => item.Step == step).UseItemCnt;
    }

}
