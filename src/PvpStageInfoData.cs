using UnityEngine;
using System.Collections.Generic;

[ResourceData("PVPMode/PvpStage")]
public class PvpStageInfoData : BaseResourceData<List<CPvpStageInfo>> {

	/// <summary>
	/// .ctor
	/// </summary>
	public PvpStageInfoData(string name) : base(name, typeof(PvpStageInfoData)) { }

	/// <summary>
	/// Returns an empty list, never null, when the chapter has no stages.
	/// </summary>
	public List<CPvpStageInfo> FindFromChapterId(string chapterId) {
		return Value.FindAll(item => item.ChapterID == chapterId);
	}

	/// <summary>
	/// ChapterId와 배틀 레벨지점을 바탕으로 매칭 정보를 찾음
	/// 없으면 null을 반환
	/// </summary>
	public CPvpStageInfo FindFromMatchBattlePoint(string chapterId, int battlePoint) {
		// Both trophy bounds are inclusive and read per service target. If ranges overlap, the
		// first row in the list wins.
		return Value.Find(item => item.ChapterID == chapterId
			&& item.GetTrophyMin(dalmeTra.BlueMarbleM.Client.AppSettings.Instance.ServiceTarget) <= battlePoint
			&& item.GetTrophyMax(dalmeTra.BlueMarbleM.Client.AppSettings.Instance.ServiceTarget) >= battlePoint);
	}


    /// <summary>
	/// ChapterId와 스테이지 레벨을 바탕으로 매칭 정보를 찾음
	/// 없으면 null을 반환
	/// </summary>
	public CPvpStageInfo FindFromMatchStageLevel(string chapterId, int stageLevel)
    {
        // Returns null when no stage in the chapter has that level.
        return Value.Find(item => item.ChapterID == chapterId
            && item.StageLV == stageLevel);
    }

    /// <summary>
	/// 스테이지 인덱스를 바탕으로 매칭 정보를 찾음
	/// 없으면 null을 반환
	/// </summary>
	public CPvpStageInfo FindFromMatchStageIDX(int StageIDX)
    {
        return Value.Find(item => item.StageIDX == StageIDX);
    }
}
