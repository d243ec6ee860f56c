/*
 * Data row identified by DP_Index, the same field name that CDicePieceInfo carries. It holds
 * eleven probability columns numbered 2 through 12 and two integer values, Dice_Normal and
 * Dice_Skill.
 */
using UnityEngine;
using dalmeTra.BlueMarbleM.Client;

public class CDiceProbabilityInfo : CInfoBase
{
	public int DP_Index { get; set; }
	public int Probability2 { get; set; }
	public int Probability3 { get; set; }
	public int Probability4 { get; set; }
	public int Probability5 { get; set; }
	public int Probability6 { get; set; }
	public int Probability7 { get; set; }
	public int Probability8 { get; set; }
	public int Probability9 { get; set; }
	public int Probability10 { get; set; }
	public int Probability11 { get; set; }
	public int Probability12 { get; set; }

	public int Dice_Normal { get; set; }
	public int Dice_Skill { get; set; }
	
}
