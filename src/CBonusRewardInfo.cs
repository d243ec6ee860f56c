/*
 * Holds one bonus reward record for an adventure type and bonus number, with a switch that depends
 * on the service target.
 */
using dalmeTra.BlueMarbleM.Client;

public class CBonusRewardInfo : CInfoBase
{
    public CBonusRewardInfo() { }
    public int AdventureType { get; set; }
    public int BonusNum { get; set; }
    public int BonusRewardType { get; set; }
    public int BonusRewardIdx { get; set; }
    public int BonusRewardCnt { get; set; }
    public int OnOff { get; set; }
    public int OnOff_TH { get; set; }

	/// <summary>
	/// The default branch covers every target but Thailand, so the initial false is always
	/// overwritten; zero or negative flags mean off.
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
}
