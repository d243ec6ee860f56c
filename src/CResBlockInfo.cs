/*
 * Holds a resource row that maps a block index to a flag name and an icon material name.
 */
using UnityEngine;

public class CResBlockInfo : CInfoBase
{
    public CResBlockInfo()
    {
    }

    public int Idx { get; private set; }
    
    public string FlagName { get; private set; }
    public string IconMaterial { get; private set; }
}
