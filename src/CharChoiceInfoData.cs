/*
 * Registers the InitCharChoice table; it adds no lookups, so callers read Value directly.
 */
using System.Collections.Generic;

[ResourceData("InitCharChoice")]
public class CharChoiceInfoData : BaseResourceData<List<CharChoiceInfo>>
{
    public CharChoiceInfoData(string name) : base(name, typeof(CharChoiceInfoData))
    {
    }
}
