/*
 * One bonus step: an accumulated travel time value and the reward item it gives.
 */
using UnityEngine;
using dalmeTra.BlueMarbleM.Client;

public class CGoldBarBonusInfo : CInfoBase
{
	public int Step { get; set; }
	public int AccTravelTime { get; set; }
	public int RewardItemCnt { get; set; }
	public int RewardItemType { get; set; }
	public int RewardItemIdx { get; set; }
}
