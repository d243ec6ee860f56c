/// <summary>
/// One row of the ProductGachaProbBuff table.
/// </summary>
public class CProductGachaProbBuffInfo : CInfoBase
{
    public int ProductIdx { get; set; }
}
