/*
 * A plain record giving an atlas its index, name, path and extension.
 */
using UnityEngine;

public class CAtlasInfo : CInfoBase
{
    public CAtlasInfo()
    {
    }

    public int Index { get; set; }
    public string Name { get; set; }
    public string Path { get; set; }
    public string Extension { get; set; }
}
