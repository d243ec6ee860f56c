/*
 * Wraps the GoldBarBonus table and finds the row for a given Step, or the default when none
 * matches.
 */
using System.Collections.Generic;

[ResourceData("GoldBarBonus")]
public class GoldBarBonusInfoData : BaseResourceData<List<CGoldBarBonusInfo>>
{
    public GoldBarBonusInfoData(string name) : base(name, typeof(GoldBarBonusInfoData))
    {
    }
    public CGoldBarBonusInfo FindFromStep(int step)
    {
        return this.Value.Find(item => item.Step == step);
    }
}
