/*
 * Resource row that pairs a ResIdx with an icon sprite, a gacha effect name and text string
 * indexes.
 */
using UnityEngine;
using dalmeTra.BlueMarbleM.Client;

public class CResItemInfo : CInfoBase
{
	public int ResIdx { get; set; }
	public string IconSpriteName { get; set; }
	public string GachaFx { get; set; }
	public int NameStrIdx { get; set; }
	public int DecStrIdx { get; set; }
}
