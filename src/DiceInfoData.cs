/*
 * Wraps the Dice table and finds a dice row by DiceIdx, or the default when none matches.
 */
using System.Collections.Generic;

[ResourceData("Dice")]
public class DiceInfoData : BaseResourceData<List<CDiceInfo>>
{
    public DiceInfoData(string name) : base(name, typeof(DiceInfoData))
    {
    }

    public CDiceInfo FindFromDiceIndex(int diceIndex)
    {
        return this.Value.Find(item => item.DiceIdx == diceIndex);
    }
}
