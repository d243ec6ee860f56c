/*
 * Dice slot that adds no members of its own to CSlotBase.
 */
using UnityEngine;

public class CDiceSlot : CSlotBase
{
}
