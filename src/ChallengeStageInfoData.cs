/*
 * Holds the challenge stage list and searches it by kind and win count, by stage index, or for
 * every stage of one kind.
 */
using UnityEngine;
using System.Collections.Generic;

[ResourceData("ChallengeStage")]
public class ChallengeStageInfoData : BaseResourceData<List<CChallengeStageInfo>> {

	/// <summary> 
	/// .ctor
	/// </summary>
	public ChallengeStageInfoData(string name) : base(name, typeof(ChallengeStageInfoData)) { }

	/// <summary>
	/// 챌린지 종류와 최대 연승수를 바탕으로 특정 데이터를 찾음
	/// </summary>
	public CChallengeStageInfo FindFromMatch(int challengeKindIndex,  int maxWinCount) {
		// Both the win count and the kind index must match, and only the first such entry is
		// returned.
		return Value.Find(item => item.WinCount == maxWinCount 
			&& item.ChallengeKindIdx == challengeKindIndex);
	}

	public CChallengeStageInfo FindFromStageIdx(int nStageIdx) {
		return Value.Find(item => item.StageIdx == nStageIdx);
	}

	public List<CChallengeStageInfo> FindFromChallengeKindIndex(int challengeKindIndex) {
		// FindAll returns a new list, which is empty when the kind has no stages.
		return Value.FindAll(item => item.ChallengeKindIdx == challengeKindIndex);
	}
}
