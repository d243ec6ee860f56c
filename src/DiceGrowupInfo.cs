/*
 * Per-grade level-up money data: a minimum and a difference value.
 */
using UnityEngine;
using dalmeTra.BlueMarbleM.Client;

public class DiceGrowupInfo : CInfoBase
{
	public int Grade { get; set; }
	public int LvUpMoney_Min { get; set; }
	public int LvUpMoney_Dif { get; set; }
}
