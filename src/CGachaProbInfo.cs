/*
 * One possible gacha result row, with item type, index, count, ResultProb and an OpenArena value.
 * GetOnOff checks OnOff_TH for Thailand and OnOff for other targets; above zero means on.
 */
using UnityEngine;
using dalmeTra.BlueMarbleM.Client;

public class CGachaProbInfo : CInfoBase
{
	public int GachaItemIdx { get; set; }
	public int ResultItemType { get; set; }
	public int ResultItemIdx { get; set; }
	public int ResultItemCnt { get; set; }
	public int OnOff { get; set; }
	public int OnOff_TH { get; set; }
	
	public int ResultProb { get; set; }
	public int OpenArena { get; set; }

	public bool GetOnOff( AppSettings.eServiceTarget serviceTarget )
	{
		return (serviceTarget == AppSettings.eServiceTarget.Thailand) ? ((OnOff_TH > 0) ? true : false) : ((OnOff > 0) ? true : false);
	}
}
