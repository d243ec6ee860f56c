/*
 * Exposes the ooparts inventory rows and reads the slot count or item cost for a step from the
 * first row with that Step.
 */
using UnityEngine;
using System.Collections.Generic;

[ResourceData("OopartsInventory")]
public class OopartsInventoryInfoData : BaseResourceData<List<InventoryInfo>>
{

    public OopartsInventoryInfoData(string name) : base(name, typeof(OopartsInventoryInfoData))
    {
    }

    public List<InventoryInfo> GetInfoList()
    {
        return Value;
    }
    public int GetSlotCountByStep(int step)
    {
        return Value.Find(item => item.Step == step).Slot;
    }

    /// <summary>
    /// A missing step makes Find return null, and the field read throws.
    /// </summary>
    public int GetItemCountByStep(int step)
    {
        return Value.Find(item => item.Step == step).UseItemCnt;
    }

}
