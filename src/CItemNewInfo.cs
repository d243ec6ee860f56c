/*
 * Item data row: index, type, value, name and description string indexes, and two on/off flags.
 * GetOnOff uses OnOff_TH on the Thailand target and OnOff elsewhere; above zero means on.
 */
using UnityEngine;
using dalmeTra.BlueMarbleM.Client;

public class CItemNewInfo : CInfoBase
{
	public int Idx { get; set; }
	public int ItemType { get; set; }
	public int ItemVal { get; set; }
	public int NameStrIdx { get; set; }
	public int DecStrIdx { get; set; }
	public int OnOff { get; set; }
	public int OnOff_TH { get; set; }

	public bool GetOnOff( AppSettings.eServiceTarget serviceTarget )
	{
		return (serviceTarget == AppSettings.eServiceTarget.Thailand) ? ((OnOff_TH > 0) ? true : false) : ((OnOff > 0) ? true : false);
	}
}
