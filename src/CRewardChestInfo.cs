/*
 * One possible chest result, keyed by ChestIdx: item type and index, result item type, probability
 * and count.
 */
using UnityEngine;
using dalmeTra.BlueMarbleM.Client;

public class CRewardChestInfo : CInfoBase
{
	public int ChestIdx { get; set; }
	public int ItemType { get; set; }
	public int ResultItemIdx { get; set; }
	public int ResultItemType { get; set; }
	public int ResultItemEProb { get; set; }
	public int ResultItemCnt { get; set; }
}
