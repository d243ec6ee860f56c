using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 캐릭터 카드 데이터
/// </summary>
[ResourceData("RES_Char")]
public class ResourceCharCardInfoData : BaseResourceData<List<CResCharCardInfo>>
{
    /// <summary>
    /// .ctor
    /// </summary>
    public ResourceCharCardInfoData(string name) : base(name, typeof(ResourceCharCardInfoData)) { }

    /// <summary>
    /// 인덱스를 바탕으로 특정 데이터를 찾음
    /// </summary>
    public CResCharCardInfo FindFromIndex(int index)
    {
        // Returns the first character card row with the given index, or null when there is none.
        return Value.Find(item => item.Idx == index);
    }
}
