/// <summary>
/// One row of the EtcProduct table: what a product such as the nickname change costs.
/// </summary>
public class CEtcProductItemInfo : CInfoBase
{
    public int ProductIdx { get; set; }
    public int UseItemIdx { get; set; }
    public int UseItemCnt { get; set; }
}
