/*
 * Holds the price row for one building index: a flat land cost and toll, cost and toll arrays
 * indexed by capacity type, and a turn profit index.
 */
using UnityEngine;

public class CBuildingPriceInfo : CInfoBase
{
    public CBuildingPriceInfo()
    {
    }

    public int Index { get; set; }
    public int LandCost { get; set; }
    public int LandToll { get; set; }
    public int[] CapaCost { get; set; }
    public int[] CapaToll { get; set; }
    public int TurnProfitIndex { get; set; }

    /// <summary>
    /// Returns 0 when the array is null or _type is out of range. With CapaCost {100, 200},
    /// GetCost(1) returns 200 and GetCost(2) returns 0.
    /// </summary>
    public int GetCost(int _type)
    {
        if (CapaCost == null || _type < 0 || _type >= CapaCost.Length)
        {
            return 0;
        }
        return CapaCost[_type];
    }

    public int GetToll(int _type)
    {
        if (CapaToll == null || _type < 0 || _type >= CapaToll.Length)
        {
            return 0;
        }
        return CapaToll[_type];
    }
}
