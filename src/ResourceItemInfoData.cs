/*
 * Wraps the RES_Item table and finds an item resource row by ResIdx, returning the default when
 * none matches.
 */
using System.Collections.Generic;
using JetBrains.Annotations;

[ResourceData("RES_Item")]
public class ResourceItemInfoData : BaseResourceData<List<CResItemInfo>>
{
    public ResourceItemInfoData(string name) : base(name, typeof(ResourceItemInfoData))
    {
    }

    public CResItemInfo FindFromResourceIndex(int resourceIndex)
    {
        return this.Value.Find(item => item.ResIdx == resourceIndex);
    }
}
