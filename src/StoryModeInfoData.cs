using UnityEngine;
using System.Collections.Generic;

[ResourceData("StoryMode/StoryStage")]
public class StoryModeInfoData : BaseResourceData<List<CStoryModeInfo>>
{
	/// <summary>
	/// .ctor
	/// </summary>
	public StoryModeInfoData(string name) : base(name, typeof(StoryModeInfoData)) { }

	/// <summary>
	/// 스테이지 인덱스를 바탕으로 스테이지 내용을 찾음
	/// </summary>
	public CStoryModeInfo FindFromStageIndex(int stageIndex)
	{ 
		// Returns the first stage row with the given index, or null when there is none.
		return Value.Find(item=>item.StageIDX == stageIndex);
	}

    /// <summary>
    /// 챕터 인덱스를 바탕으로 스테이지 내용을 찾음
    /// </summary>
    public List<CStoryModeInfo> FindFromChapterIndex(int chapterIndex)
    {
        // Returns every stage in the chapter in sheet order, or an empty list when there are none.
        return Value.FindAll(item => item.ChapterIDX == chapterIndex);
    }
}
