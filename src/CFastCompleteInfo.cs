/// <summary>
/// Data row with a time unit, a pay goods type and its index, a goods count per time unit and a
/// maximum goods count.
/// </summary>
public class CFastCompleteInfo : CInfoBase
{
	public CFastCompleteInfo() { }
	public int Idx { get; set; }
	public int TimeUnit { get; set; }
	public int PayGoodsTypeIdx { get; set; }
	public int PayGoodsType { get; set; }
	public int GoodsCntByTimeUnit { get; set; }
	public int MaxGoodsCnt { get; set; }
}
