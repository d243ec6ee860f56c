/*
 * Data row giving, for each time unit, the goods type paid and how many goods one unit costs.
 */
using UnityEngine;
using dalmeTra.BlueMarbleM.Client;

public class CRewardChestFastCompleteInfoData : CInfoBase
{
	public int Idx { get; set; }
	public int TimeUnit { get; set; }
	public int PayGoodsTypeIdx { get; set; }
	public int PayGoodsType { get; set; }
	public int GoodsCntByTimeUnit { get; set; }
}
