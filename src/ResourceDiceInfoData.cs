/*
 * Wraps the RES_Dice table and finds a dice resource row by ResIdx, returning the default when
 * none matches.
 */
using System.Collections.Generic;
using JetBrains.Annotations;

[ResourceData("RES_Dice")]
public class ResourceDiceInfoData : BaseResourceData<List<CResDIceInfo>>
{
    public ResourceDiceInfoData(string name) : base(name, typeof(ResourceDiceInfoData))
    {
    }

    public CResDIceInfo FindFromResourceIndex(int resourceIndex)
    {
        return this.Value.Find(item => item.ResIdx == resourceIndex);
    }
}
