using UnityEngine;
using System.Collections.Generic;

[ResourceData("RES_Product")]
public class ResourceShopInfoData : BaseResourceData<List<CResShopInfo>>
{
    /// <summary>
    /// .ctor
    /// </summary>
    public ResourceShopInfoData(string name) : base(name, typeof(ResourceShopInfoData)) { }

    /// <summary>
    /// 리소스 인덱스를 바탕으로 리소스 정보를 찾음
    /// </summary>
    public CResShopInfo FindFromResourceIndex(int resourceIndex)
    {
        // Returns the first shop resource row with the given index, or null when there is none.
        return Value.Find(item => item.ResIdx == resourceIndex);
    }
}
