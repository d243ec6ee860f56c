/*
 * Resource row that maps a ResIdx to an icon sprite name, text string indexes and a grade.
 */
using UnityEngine;
using dalmeTra.BlueMarbleM.Client;

public class CResAdventureItemInfo : CInfoBase
{
	public int ResIdx { get; set; }
	public string IconSpriteName { get; set; }
	public int NameStrIdx { get; set; }
	public int DecStrIdx { get; set; }
	public int Grade { get; set; }
}
