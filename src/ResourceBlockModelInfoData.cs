using UnityEngine;
using System.Collections.Generic;

[ResourceData("BlockData/RES_BlockModel")]
public class ResourceBlockModelInfoData : BaseResourceData<List<CResBlockModelInfo>>
{

    /// <summary>
    /// .ctor
    /// </summary>
    public ResourceBlockModelInfoData(string name) : base(name, typeof(ResourceBlockModelInfoData)) { }

    /// <summary>
    /// 블록의 인덱스를 바탕으로 블록의 모델 정보를 찾음
    /// </summary>
    public CResBlockModelInfo FindFromBlockIndex(int blockIndex)
    {
        // Returns the first model row for the block index, or null when there is none.
        return Value.Find(item => item.BlockIdx == blockIndex);
    }
}
