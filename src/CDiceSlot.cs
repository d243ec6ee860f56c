using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class CDiceSlot : CSlotBase
{
}
