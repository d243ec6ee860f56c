/*
 * Data row for a start item: pay item type, index and count, a chapter ID string and two text
 * string indexes.
 */
using UnityEngine;
using dalmeTra.BlueMarbleM.Client;

public class CStartItemInfo : CInfoBase
{
	public int Idx { get; set; }
	public int PayItemType { get; set; }
	public int PayItemIdx { get; set; }
	public int PayItemCnt { get; set; }
	public string ChapterID { get; set; }
	public int ItemStrIdx { get; set; }
	public int DecItemStrIdx { get; set; }
}
