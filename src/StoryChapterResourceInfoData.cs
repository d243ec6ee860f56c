using UnityEngine;
using System.Collections.Generic;

[ResourceData("StoryMode/StoryRes")]
public class StoryChapterResourceInfoData : BaseResourceData<List<CStoryChapterResourceInfo>>
{
    /// <summary>
    /// .ctor
    /// </summary>
    public StoryChapterResourceInfoData(string name) : base(name, typeof(StoryChapterResourceInfoData)) { }

    /// <summary>
    /// 리소스 인덱스를 바탕으로 리소스 정보를 찾음
    /// </summary>
    public CStoryChapterResourceInfo FindFromResourceIndex(int resourceIndex)
    {
        // Returns the first story resource row with the given index, or null when there is none.
        return Value.Find(item => item.ResIdx == resourceIndex);
    }
}
