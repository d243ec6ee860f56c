/// <summary>
/// Data row that pairs a group index with one chance card id.
/// </summary>
public class CAIChanceCardGroupInfo : CInfoBase
{
	public CAIChanceCardGroupInfo() { }
	public int GrpIndex { get; set; }
	public int ChanceCardID { get; set; }
}
