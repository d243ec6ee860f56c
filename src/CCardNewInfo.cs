/*
 * Extends CCardInfo with GoldkeyIdx, separate name and detail string indexes, an Aparam array and
 * a Value.
 */
using UnityEngine;

public class CCardNewInfo : CCardInfo
{
    public CCardNewInfo()
    {
    }

    public int GoldkeyIdx { get; set; }
    public int NameStrIdx { get; set; }
    public int DescDetailStrIdx { get; set; }
    public int[] Aparam { get; set; }
    public int Value { get; set; }
}
