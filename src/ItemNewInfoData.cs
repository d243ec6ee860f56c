/*
 * Wraps the Item table and finds an item row by Idx, or the default when none matches.
 */
using System.Collections.Generic;
[ResourceData("Item")]
public class ItemNewInfoData : BaseResourceData<List<CItemNewInfo>>
{
    public ItemNewInfoData(string name) : base(name, typeof(ItemNewInfoData))
    {
    }
    public CItemNewInfo FindFromItemIndex(int itemIndex)
    {
        return this.Value.Find(item => item.Idx == itemIndex);
    }

}
