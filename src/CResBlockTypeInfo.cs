/*
 * Holds a resource row for each block type: a guide icon name, a GuideOrder number, and string
 * table indexes for the type's name and description.
 */
using UnityEngine;

public class CResBlockTypeInfo : CInfoBase
{
    public CResBlockTypeInfo()
    {
    }

    public int Type { get; private set; }
    
    public string GuideIcon { get; private set; }
    public int GuideOrder { get; private set; }

    public int BlockTypeNameStrIdx { get; private set; }
    public int BlockTypeDescStrIdx { get; private set; }
}
