/*
 * Card inventory whose Init(4) call caps it at three slots.
 */
using UnityEngine;

public class DeckInventory : BaseInven
{
    public DeckInventory()
	{
		Init(4);
	}
}
