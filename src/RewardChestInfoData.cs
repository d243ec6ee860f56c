/*
 * Wraps the PVPMode/RewardChest table. Chest rows may repeat a ChestIdx, so FindFromChestIndex
 * returns only the first match while FindAllFromChestIndex returns all of them.
 */
using System.Collections.Generic;




[ResourceData("PVPMode/RewardChest")]
public class RewardChestInfoData : BaseResourceData<List<CRewardChestInfo>>
{
    public RewardChestInfoData(string name) : base(name, typeof(RewardChestInfoData))
    {
    }

    public CRewardChestInfo FindFromChestIndex(int chestIndex)
    {
        return this.Value.Find(item => item.ChestIdx == chestIndex);
    }

    public List<CRewardChestInfo> FindAllFromChestIndex(int chestIndex)
    {
        return this.Value.FindAll(item => item.ChestIdx == chestIndex);
    }
}
