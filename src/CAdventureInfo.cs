/// <summary>
/// Holds one adventure record as settable properties, all integers except the OpenDay array, and
/// derives from CInfoBase with no logic of its own beyond an empty constructor.
/// </summary>
public class CAdventureInfo : CInfoBase
{
	public CAdventureInfo() { }
	public int Idx { get; set; }
	public int ResIdx { get; set; }
	public int AdventureType { get; set; }
	public int AreaType { get; set; }
	public int[] OpenDay { get; set; }
	public int TravelTime { get; set; }
	public int Item { get; set; }
	public int MinCount { get; set; }
	public int MaxCount { get; set; }
	public int UseItemCnt { get; set; }
	public int AdventureTypeStrIdx { get; set; }
	public int NameStrIdx { get; set; }
	public int DecStrIdx { get; set; }
	public int BonusDropProb { get; set; }
}
