/*
 * Data row for a gacha item: its index, types, collabo index and one probability per grade, from C
 * through SSS.
 */
using UnityEngine;
using dalmeTra.BlueMarbleM.Client;

public class CGachaItemInfo : CInfoBase
{
	public int GachaItemIdx { get; set; }
	public int ItemType { get; set; }
	public int ResultType { get; set; }
	public int CollaboIdx { get; set; }
	public int GradeCprob { get; set; }
	public int GradeBprob { get; set; }
	public int GradeAprob { get; set; }
	public int GradeSprob { get; set; }
	public int GradeSSprob { get; set; }
	public int GradeSSSprob { get; set; }
}
