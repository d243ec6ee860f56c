/*
 * One selectable result of a select box: type, index, count and separate on/off fields.
 */
using UnityEngine;
using dalmeTra.BlueMarbleM.Client;

public class CSelectBoxInfoData : CInfoBase
{
	public int SelectBoxIdx { get; set; }
	public int ResultItemType { get; set; }
	public int ResultItemIdx { get; set; }
	public int ResultItemCnt { get; set; }
	public int OnOff { get; set; }
	public int OnOff_TH { get; set; }	
}
