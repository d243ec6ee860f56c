/*
 * Wraps the RES_AdvItem table and finds an adventure item resource row by ResIdx, returning the
 * default when none matches.
 */
using System.Collections.Generic;
using JetBrains.Annotations;

[ResourceData("RES_AdvItem")]
    public class ResourceAdventureItemInfoData : BaseResourceData<List<CResAdventureItemInfo>>
{
        public ResourceAdventureItemInfoData(string name) : base(name, typeof(ResourceAdventureItemInfoData))
    {
    }

    public CResAdventureItemInfo FindFromResourceIndex(int resourceIndex)
    {
        return this.Value.Find(item => item.ResIdx == resourceIndex);
    }

}
