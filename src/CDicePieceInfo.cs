/*
 * Data row for a dice piece: its ID, name string ID, two image names, a probability value, a
 * maximum count and a DP_Index.
 */
using UnityEngine;
using dalmeTra.BlueMarbleM.Client;

public class CDicePieceInfo : CInfoBase
{
	public int DicePieceID { get; set; }		// 주사위 IDX  공통 id
	public int NameID { get; set; }
	public string DicePieceImage { get; set; }	// 이미지
	public string S_DicePieceImage { get; set; }	// 이미지	// small
	public int DP_Probability { get; set; }
	public int MaxCount { get; set; }
	public int DP_Index { get; set; }
}
