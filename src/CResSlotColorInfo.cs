/*
 * Holds a resource row keyed by a string ID, with a Val number, a block model name and a land name
 * color.
 */
using UnityEngine;

public class CResSlotColorInfo : CInfoBase
{
    public CResSlotColorInfo()
    {
    }

    public string ID { get; private set; }
    public int Val { get; private set; }

    public string BlockModel { get; private set; }
    public string LandNameColor { get; private set; }
}
