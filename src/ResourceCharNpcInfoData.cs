using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// NPC 캐릭터 리소스
/// </summary>
[ResourceData("RES_CharNPC")]
public class ResourceCharNpcInfoData : BaseResourceData<List<CResCharNpcInfo>>
{
    /// <summary>
    /// .ctor
    /// </summary>
    public ResourceCharNpcInfoData(string name) : base(name, typeof(ResourceCharNpcInfoData)) { }

    /// <summary>
    /// 인덱스를 바탕으로 특정 데이터를 찾음
    /// </summary>
    public CResCharNpcInfo FindFromIndex(int index)
    {
        // Returns the first NPC resource row with the given index, or null when there is none.
        return Value.Find(item => item.Idx == index);
    }
}
