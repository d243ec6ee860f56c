/*
 * Wraps the Char table and finds a character row by its ResIdx, or the default when none matches.
 */
using System.Collections.Generic;
[ResourceData("Char")]
public class CharacterInfoData : BaseResourceData<List<CCharInfo>>
{
    public CharacterInfoData(string name) : base(name, typeof(CharacterInfoData))
    {
    }

    public CCharInfo FindFromResourceIndex(int resourceIndex)
    {
        return this.Value.Find(item => item.ResIdx == resourceIndex);
    }
}
