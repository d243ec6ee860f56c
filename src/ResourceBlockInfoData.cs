/*
 * Holds block resource rows and finds the first whose Idx matches, or default when none does.
 */
using UnityEngine;
using System.Collections.Generic;

[ResourceData("BlockData/RES_Block")]
public class ResourceBlockInfoData : BaseResourceData<List<CResBlockInfo>>
{
    /// <summary>
    /// .ctor
    /// </summary>
    public ResourceBlockInfoData(string name) : base(name, typeof(ResourceBlockInfoData)) { }

    public CResBlockInfo FindFromIndex(int index)
    {
        return Value.Find(item => item.Idx == index);
    }
}
