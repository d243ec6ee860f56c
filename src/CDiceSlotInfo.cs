/// <summary>
/// Data record for a user's dice: indexes, grade and piece count.
/// </summary>
public class CDiceSlotInfo : CSlotInfo
{
	public int udIdx { get; set; }
	public int diceIdx { get; set; }
	public int grade { get; set; }
	public int pieceCnt { get; set; }
}
