/*
 * Resource row that links a ResIdx to dice image, model prefab, effect names, effect image and
 * sound strings.
 */
using UnityEngine;
using dalmeTra.BlueMarbleM.Client;

public class CResDIceInfo : CInfoBase
{
	public int ResIdx { get; set; }
	public string DiceImageFile { get; set; }
	public string DiceModelPrefab { get; set; }
	public string[] DiceEffect { get; set; }
	public string DiceEffectImage { get; set; }
	public string Sound { get; set; }
}
