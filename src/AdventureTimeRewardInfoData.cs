/*
 * Wraps the TimeReward table: FindDropAreaFromIndex reads the DropArea of the row with the given
 * RewardOneIdx, and FindAllRewardItem returns every row whose DropArea equals its argument, or an
 * empty list when none do.
 */
using System.Collections.Generic;

[ResourceData("TimeReward")]
public class AdventureTimeRewardInfoData : BaseResourceData<List<CAdventureRewardInfo>>
{
    public AdventureTimeRewardInfoData(string name) : base(name, typeof(AdventureTimeRewardInfoData))
    {
    }

	public int FindDropAreaFromIndex(int index)
	{
		int area = this.Value.Find(item => item.RewardOneIdx == index).DropArea;
		return area;
	}

	public List<CAdventureRewardInfo> FindAllRewardItem(int index)
	{
        var value =  this.Value.FindAll(item => item.DropArea == index);
        return value;
	}
	
}
