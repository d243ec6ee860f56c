/*
 * Wraps the HistoricReward table with a two-step lookup: FindDropAreaFromIndex reads the DropArea
 * of the row whose RewardOneIdx matches, and passing that area to FindAllRewardItem returns every
 * row in it.
 */
using System.Collections.Generic;
using dalmeTra.BlueMarbleM.Client;

[ResourceData("HistoricReward")]
public class AdventureHistoricRewardInfoData : BaseResourceData<List<CAdventureRewardInfo>>
{
    public AdventureHistoricRewardInfoData(string name) : base(name, typeof(AdventureHistoricRewardInfoData))
    {
    }
    public int FindDropAreaFromIndex(int index)
    {
        int area = this.Value.Find(item => item.RewardOneIdx == index).DropArea;
        return area;
    }

    public List<CAdventureRewardInfo> FindAllRewardItem(int index)
    {
        return this.Value.FindAll(item => item.DropArea == index);
    }
}
