/*
 * Holds PvP chapter rows and finds one by its string ChapterID.
 */
using UnityEngine;
using System.Collections.Generic;

[ResourceData("PVPMode/PvpChapter")]
public class PvpChaperInfoData : BaseResourceData<List<CPvpChaperInfo>> {

	/// <summary>
	/// .ctor
	/// </summary>
	public PvpChaperInfoData(string name) : base(name, typeof(PvpChaperInfoData)) {}

	public CPvpChaperInfo FindFromChapterID(string chapterID) {
		// Uses an ordinal, case-sensitive string match, and the first hit wins.
		return Value.Find(item => item.ChapterID == chapterID);
	}
}
