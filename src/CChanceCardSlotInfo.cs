/// <summary>
/// Plain data record with a chance card's indexes, grade and wear type.
/// </summary>
public class CChanceCardSlotInfo : CSlotInfo
{
	public int ucdIdx { get; set; }
	public int cardIdx { get; set; }
	public int grade { get; set; }
	public int wearType { get; set; }
}
