/*
 * CUserDice list with the 100-slot cap from Init(2). The lookup returns the first entry with the
 * given UserDiceIdx, or null.
 */
using UnityEngine;

public class OwnDiceInven : Inventory<BaseInven, CUserDice>
{
    public OwnDiceInven()
    {
        Init(2);
    }

    public CUserDice GetSlotByUserIndex(int userDiceIdx)
    {
        if (Slot == null || userDiceIdx == -1)
        {
            return null;
        }
        return Slot.Find((CUserDice item) => item.UserDiceIdx == userDiceIdx);
    }
}
