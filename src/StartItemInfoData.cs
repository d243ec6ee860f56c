/*
 * Wraps the StartItem table and finds a starting item row by Idx, or the default when none
 * matches.
 */
using System.Collections.Generic;
[ResourceData("StartItem")]
public class StartItemInfoData : BaseResourceData<List<CStartItemInfo>>
{
    public StartItemInfoData(string name) : base(name, typeof(StartItemInfoData))
    {
    }
    public CStartItemInfo FindFromItemIndex(int itemIndex)
    {
        return this.Value.Find(item => item.Idx == itemIndex);
    }
}
