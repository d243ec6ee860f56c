/*
 * Holds one adventure reward record and tells, per service target, whether it is switched on.
 */
using dalmeTra.BlueMarbleM.Client;

public class CAdventureRewardInfo : CInfoBase
{
    public CAdventureRewardInfo() { }
	public int DropArea { get; set; }
    public int RewardOneIdx { get; set; }
    public int RewardOneType { get; set; }
    public int OnOff { get; set; }
    public int OnOff_TH { get; set; }
    public int Grade { get; set; }
    public int MinCount { get; set; }
    public int MaxCount { get; set; }

	/// <summary>
	/// Thailand reads OnOff_TH, any other target OnOff; only values above zero mean on, so OnOff 1
	/// with OnOff_TH 0 is on everywhere but Thailand.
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
