/*
 * Wraps the SpaceReward table with the same two-step lookup as the other reward tables: the
 * DropArea of the row whose RewardOneIdx matches, then every row sharing that DropArea.
 */
using System.Collections.Generic;


[ResourceData("SpaceReward")]
public class AdventureSpaceRewardInfoData : BaseResourceData<List<CAdventureRewardInfo>>
{
    public AdventureSpaceRewardInfoData(string name) : base(name, typeof(AdventureSpaceRewardInfoData))
    {
    }
    public int FindDropAreaFromIndex(int index)
    {
        // A matching row must exist, because DropArea is read off Find's result with no check.
        int dropArea = this.Value.Find(item => item.RewardOneIdx == index).DropArea;
        return dropArea;
    }

    public List<CAdventureRewardInfo> FindAllRewardItem(int index)
    {
        List<CAdventureRewardInfo> value = this.Value.FindAll(item => item.DropArea == index);
        return value;
    }
}
