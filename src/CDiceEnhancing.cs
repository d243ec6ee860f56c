/*
 * Data row that pairs one GradeIdx with six integer Stat values.
 */
using UnityEngine;
using dalmeTra.BlueMarbleM.Client;

public class CDiceEnhancing : CInfoBase
{
	public int GradeIdx { get; set; }
	public int StatGoldKeyLuck { get; set; }
	public int StatSalaryUP { get; set; }
	public int StatGoldBonusUP { get; set; }
	public int StatLoanBonusUP { get; set; }
	public int StatIslandEscapeDC { get; set; }
	public int StatDiceDoubleUP { get; set; }
}
