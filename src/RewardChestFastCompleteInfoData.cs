/*
 * Registers the PVPMode/RewardChestFastComplete table without lookups; the subfolder in the name
 * becomes part of every load path.
 */
using System.Collections.Generic;
[ResourceData("PVPMode/RewardChestFastComplete")]
public class RewardChestFastCompleteInfoData : BaseResourceData<List<CRewardChestFastCompleteInfoData>>
{
    public RewardChestFastCompleteInfoData(string name) : base(name, typeof(RewardChestFastCompleteInfoData))
    {
    }
}
