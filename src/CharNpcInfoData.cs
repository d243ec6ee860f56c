/*
 * Wraps the CharNPC table and finds an NPC row by NPCIdx, or the default when none matches.
 */
using System.Collections.Generic;

[ResourceData("CharNPC")]
public class CharNpcInfoData : BaseResourceData<List<CCharNpcInfo>>
{
    public CharNpcInfoData(string name) : base(name, typeof(CharNpcInfoData))
    {
    }

    public CCharNpcInfo FindFromNPCIndex(int npcIndex)
    {
        return this.Value.Find(item => item.NPCIdx == npcIndex);
    }
}
