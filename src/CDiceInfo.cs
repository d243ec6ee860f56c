/*
 * Holds one dice record: its identity, names, grade, prices, per-stat value ranges and linked
 * skill, plus a switch telling whether the dice is on for a given service target.
 */
using dalmeTra.BlueMarbleM.Client;

public class CDiceInfo : CInfoBase {
	// 주사위 정보.
	public CDiceInfo()
	{ }
	// default.
	public int	DiceIdx { get; set; }
	public int ResIdx { get; set; }
	public int DiceType { get; set; }
	public int BuyGoodsType { get; set; }
	public int	OrderIdx { get; set; }
	public int DiceNameStrIdx { get; set; }
	public int DiceDecStrIdx { get; set; }
	public int Grade { get; set; }
	public int OnOff { get; set; }
	public int OnOff_TH { get; set; }
	public int MaxEnhancing { get; set; }
	public int Aparam { get; set; }
	public int BuyPriceCashe { get; set; }
	public int BuyGoldMission_Idx { get; set; }
	public int BuyGoldMission_StrIdx { get; set; }
	public int BuyPriceGold { get; set; }
	/// <summary>
	/// Each stat comes as a _Min/_Max pair giving its range; the class stores both as set and does
	/// not relate them to each other.
	/// </summary>
	public int StatGoldKeyLuck_Min { get; set; }
	public int StatGoldKeyLuck_Max { get; set; }
	public int StatSalaryUP_Min { get; set; }
	public int StatSalaryUP_Max { get; set; }
	public int StatGoldBonusUP_Min { get; set; }
	public int StatGoldBonusUP_Max { get; set; }
	public int StatLoanBonusUP_Min { get; set; }
	public int StatLoanBonusUP_Max { get; set; }
	public int StatIslandEscapeDC_Min { get; set; }
	public int StatIslandEscapeDC_Max { get; set; }
	public int StatDiceDoubleUP_Min { get; set; }
	public int StatDiceDoubleUP_Max { get; set; }
	public int DiceGetBonus_Min { get; set; }
	public int DiceGetBonus_Max { get; set; }
	public int DiceLinkHero { get; set; }
	public int DiceSkill { get; set; }
	public int DiceSkillString { get; set; }


	/// <summary>
	/// Picks the flag by target: Thailand reads OnOff_TH, every other target OnOff, and only a
	/// value above zero returns true; e.g. OnOff 0 with OnOff_TH 2 turns the dice on in Thailand
	/// only.
	/// </summary>
	public bool GetOnOff(AppSettings.eServiceTarget serviceTarget)
	{
		bool on = false;
		switch (serviceTarget)
		{
			case (AppSettings.eServiceTarget.Thailand):
				on = (OnOff_TH > 0 ? true : false);
				break;
			default:
				on = (OnOff > 0 ? true : false);
				break;
		}
		return on;
	}
};
