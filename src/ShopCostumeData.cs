/*
 * Resource table registered as ShopCostume, holding shop items, with a lookup that returns the
 * first item matching a product index, or null.
 */
using System.Collections.Generic;

[ResourceData("ShopCostume")]
public class ShopCostumeData : BaseResourceData<List<CShopItem>>
{
    public ShopCostumeData(string name) : base(name, typeof(ShopCostumeData)) { }

    public CShopItem FindFromProductIdx(int productIdx)
    {
        return Value.Find(item => item.ProductIdx == productIdx);
    }
}
