/// <summary>
/// One row of the ShopFixedItem table: an item a product gives, at once or daily (GiveType).
/// </summary>
public class CFixedItem : CInfoBase
{
    public int ProductIdx { get; set; }
    public int GiveType { get; set; }
    public int ItemCnt { get; set; }
}
