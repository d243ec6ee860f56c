/*
 * Wraps the GachaItem table and finds a gacha item row by GachaItemIdx, or the default when none
 * matches.
 */
using System.Collections.Generic;


[ResourceData("GachaItem")]
public class GachaItemInfoData : BaseResourceData<List<CGachaItemInfo>>
{
    public GachaItemInfoData(string name) : base(name, typeof(GachaItemInfoData))
    {
    }
    public CGachaItemInfo FindFromGachaItemIndex(int gachaItemIndex)
    {
        return this.Value.Find(item => item.GachaItemIdx == gachaItemIndex);
    }
}
