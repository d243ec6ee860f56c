/*
 * Wraps the AdvItem table and finds an item row by Idx.
 */
using System.Collections.Generic;
using dalmeTra.BlueMarbleM.Client;


[ResourceData("AdvItem")]
public class AdventureItemInfoData : BaseResourceData<List<CAdventureItemInfo>>
{
    public AdventureItemInfoData(string name) : base(name, typeof(AdventureItemInfoData))
    {
    }
    public CAdventureItemInfo FindFromIndex(int index, bool isAll = true)
    {
        // By default every row is searched; with isAll false, only rows whose GetOnOff accepts the
        // current service target can match.
        if (isAll)
        {
            return this.Value.Find(item => item.Idx == index);
         }
        else { 
            return this.Value.Find(item => item.Idx == index && item.GetOnOff(AppSettings.Instance.ServiceTarget));
         }
    }
}
