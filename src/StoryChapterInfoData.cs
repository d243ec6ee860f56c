using UnityEngine;
using System.Collections.Generic;

[ResourceData("StoryMode/StoryChapter")]
public class StoryChapterInfoData : BaseResourceData<List<CStoryChapterInfo>>
{
	/// <summary>
	/// 챕터 인덱스를 바탕으로 챕터 정보를 찾음
	/// </summary>
    public CStoryChapterInfo FindFromChapterIndex(int chapterIndex)
    {
        // Returns the first chapter row with the given index, or null when there is none.
        return Value.Find(item => item.ChapterIDX == chapterIndex);
    }

	/// <summary>
	/// .ctor
	/// </summary>
	public StoryChapterInfoData(string name) : base(name, typeof(StoryChapterInfoData)) { }
}
