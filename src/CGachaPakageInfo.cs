/*
 * Data row for one item of a package: its count, type, index and two string indexes.
 */
using UnityEngine;
using dalmeTra.BlueMarbleM.Client;

public class CGachaPakageInfo : CInfoBase
{
	public int Idx { get; set; }
	public int PakageItemIdx { get; set; }
	public int ItemCnt { get; set; }
	public int ItemType { get; set; }
	public int ItemIdx { get; set; }
	public int Item_Stridx { get; set; }
	public int Item_Deidx { get; set; }
}
