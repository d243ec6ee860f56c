/*
 * Holds one adventure item record: grade, sell goods type and price, a buy item type, index and
 * count, and several string indexes. GetOnOff reads OnOff_TH for the Thailand service target and
 * OnOff for any other target.
 */
using UnityEngine;
using dalmeTra.BlueMarbleM.Client;

public class CAdventureItemInfo : CInfoBase
{
	public int Idx { get; set; }
	public int ItemType { get; set; }
	public int Grade { get; set; }
	public int OnOff { get; set; }
	public int OnOff_TH { get; set; }
	public int NameStrIdx { get; set; }
	public int SellGoodsType { get; set; }
	public int SellPrice { get; set; }
	public int DecStrIdx { get; set; }
	public int BuyItemType { get; set; }
	public int BuyItemIdx { get; set; }
	public int BuyItemCnt { get; set; }
	public int GetStrIdx { get; set; }

	/// <summary>
	/// A value above zero means on; zero or a negative value means off.
	/// </summary>
	public bool GetOnOff( AppSettings.eServiceTarget serviceTarget )
	{
		return (serviceTarget == AppSettings.eServiceTarget.Thailand) ? ((OnOff_TH > 0) ? true : false) : ((OnOff > 0) ? true : false);
	}
}
