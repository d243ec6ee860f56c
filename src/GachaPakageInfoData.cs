/*
 * Wraps the GachaPackage table and returns every row whose PakageItemIdx matches, as a new list
 * that is empty when none do.
 */
using System.Collections.Generic;
[ResourceData("GachaPackage")]
public class GachaPakageInfoData : BaseResourceData<List<CGachaPakageInfo>>
{
    public GachaPakageInfoData(string name) : base(name, typeof(GachaPakageInfoData))
    {
    }

    public List<CGachaPakageInfo> FindFromItemIndex(int itemIndex)
    {
        return this.Value.FindAll(item => item.PakageItemIdx == itemIndex);
    }
}
