using System.Collections.Generic;

[ResourceData("CostumeGrowUpInfo")]
public class CostumeGrowUpInfoData : BaseResourceData<List<CostumeGrowUpInfoDataInfo>>
{
    public CostumeGrowUpInfoData(string name) : base(name, typeof(CostumeGrowUpInfoData)) { }

    /// <summary>
    /// Returns the first row whose SellPrice is the given price, or null.
    /// </summary>
    public CostumeGrowUpInfoDataInfo FindFromPrice(int price)
    {
        return Value.Find(item => item.SellPrice == price);
    }
}
