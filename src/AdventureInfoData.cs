/*
 * Wraps the Adventure table and finds a row by Idx, returning the first match or the default when
 * none exists.
 */
using System.Collections.Generic;

[ResourceData("Adventure")]
public class AdventureInfoData : BaseResourceData<List<CAdventureInfo>>
{
    public AdventureInfoData(string name) : base(name, typeof(AdventureInfoData))
    {
    }

    public CAdventureInfo FindFromIndex(int index)
    {
        return Value.Find(item => item.Idx == index);
    }
}
