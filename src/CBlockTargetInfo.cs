/*
 * A plain record linking an index to a stage, order, room and block index, plus a settable IsOpen
 * flag.
 */
using UnityEngine;
using UnityHelper;

public class CBlockTargetInfo : CInfoBase
{
    public CBlockTargetInfo()
    {
    }

    public int Index { get; set; }
    public int StageIdx { get; set; }
    public int Order { get; set; }
    public int RoomIdx { get; set; }
    public int BlockIdx { get; set; }

    public bool IsOpen { get; set; }
}
