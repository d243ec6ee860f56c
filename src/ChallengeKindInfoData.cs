/*
 * Holds the challenge kind list and finds one entry by its ChallengeKindIdx.
 */
using UnityEngine;
using System.Collections.Generic;

[ResourceData("ChallengeKind")]
public class ChallengeKindInfoData : BaseResourceData<List<CChallengeKindInfo>> {


	/// <summary> 
	/// .ctor
	/// </summary>
	public ChallengeKindInfoData(string name) : base(name, typeof(ChallengeKindInfoData)) { }

	public CChallengeKindInfo FindFromChallengeKindIndex(int challengeKindIndex) {
		// The first match wins; when no entry has that index the result is default.
		return Value.Find(item => item.ChallengeKindIdx == challengeKindIndex);
	}
}
