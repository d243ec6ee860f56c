/*
 * Wraps the GachaMix table; both finders match on GachaItemIdx and keep only rows whose GetOnOff
 * accepts the current service target.
 */
using System.Collections.Generic;
using dalmeTra.BlueMarbleM.Client;


[ResourceData("GachaMix")]
public class GachaMixInfoData : BaseResourceData<List<CGachaMixInfo>>
{
    public GachaMixInfoData(string name) : base(name, typeof(GachaMixInfoData))
    {
    }

    public CGachaMixInfo FindFromGachaItemIndex(int gachaItemIndex)
    {
        // Returns only the first qualifying row; use FindAllFromGachaItemIndex when one gacha item
        // has several mix rows.
        return this.Value.Find(item => item.GachaItemIdx == gachaItemIndex && item.GetOnOff(AppSettings.Instance.ServiceTarget));
    }
    /// <summary>
    /// Total가챠에 사용.
    /// </summary>
    public List<CGachaMixInfo> FindAllFromGachaItemIndex(int gachaItemIndex)
    {
        return this.Value.FindAll(item => item.GachaItemIdx == gachaItemIndex && item.GetOnOff(AppSettings.Instance.ServiceTarget));
    }
}
