/// <summary>
/// One row of the RES_Product table: the icon and grade ribbon sprite of a shop product.
/// </summary>
public class CResShopInfo : CInfoBase
{
    public int ResIdx { get; set; }
    public string IconSpriteName { get; set; }
    public string ResultGrade { get; set; }
}
