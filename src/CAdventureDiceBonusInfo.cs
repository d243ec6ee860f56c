/// <summary>
/// Data row with a dice grade value and its bonuses at level one and at max level.
/// </summary>
public class CAdventureDiceBonusInfo : CInfoBase
{
    public CAdventureDiceBonusInfo(){}
	public int DiceGradeValue { get; set; }
	public int DiceBonus_LvOne { get; set; }
	public int DiceBonus_LvMax { get; set; }
}
