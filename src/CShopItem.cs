/// <summary>
/// One row of the shop product tables (ShopNormal, ShopGoods, LimitedProduct, ShopCostume): the
/// item a product gives, its collaboration, the days a daily product gives for, its name text and
/// its in-app purchase row.
/// </summary>
public class CShopItem : CInfoBase
{
    public int ProductIdx { get; set; }
    public int ItemType { get; set; }
    public int ItemIdx { get; set; }
    public int CollaboIdx { get; set; }
    public int GiveDay { get; set; }
    public int Product_Stridx { get; set; }
    public int IAPIdx { get; set; }

    /// <summary>
    /// A shop item for a growth guide package, with the fields the two share.
    /// </summary>
    public static CShopItem Create(GuidePackageInfoData.GuidePackageData data)
    {
        return new CShopItem()
        {
            ProductIdx = data.ProductIdx,
            ItemType = data.ItemType,
            ItemIdx = data.ItemIdx,
            Product_Stridx = data.Product_Stridx,
            IAPIdx = data.IAPIdx,
        };
    }
}
