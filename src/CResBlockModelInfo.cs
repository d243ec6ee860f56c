/*
 * Holds a resource row for a block index: a model name, a land name color string and a BlockObject
 * number.
 */
using UnityEngine;

public class CResBlockModelInfo : CInfoBase
{
    public CResBlockModelInfo()
    {
    }

    public int BlockIdx { get; private set; }

    public string BlockModel { get; private set; }
    public string LandNameColor { get; private set; }
    public int BlockObject { get; private set; }
}
