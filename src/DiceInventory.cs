/*
 * Holds the user's UserDice list. Init(2) sets MaxSlots to 100, so AddItem refuses once 100
 * entries exist. The lookups return null on a null list or an index of -1.
 */
using System.Collections.Generic;
using UnityEngine;

public class DiceInventory : Inventory<Inven, UserDice>
{
    public DiceInventory()
    {
		Init(2);
    }

	public bool AddItem(UserDice _data)
	{
		if (IsFull())
		{
			return false;
		}

		Slot.Add(_data);
		return true;
	}

	public bool RemoveItem(UserDice _data)
	{
		if (_data == null)
		{
			return false;
		}
		Slot.Remove(_data);
		return true;
	}

	public bool RemoveItemAtIndex(int _index)
	{
		if (_index == -1)
		{
			return false;
		}
		Slot.RemoveAt(_index);
		return true;
	}

	public bool SetList(List<UserDice> _list)
	{
		if (_list == null)
		{
			return false;
		}
		Slot = _list;
		return true;
	}

	public UserDice GetSlotGByIndex(int _index)
	{
		if (Slot == null || _index == -1)
		{
			return null;
		}

		return Slot[_index];
	}

	/// <summary>
	/// When no dice matches, this returns null.
	/// </summary>
	public UserDice GetSlotByUserIndex(int _userIndex)
	{
		if (Slot == null || _userIndex == -1)
		{
			return null;
		}

		// Starts as null, so a UserDiceIdx with no match returns null. If indexes repeat, the
		// first match wins.
		UserDice instance = null;

		for (int i = 0; i < Slot.Count; i++)
		{
			var item = Slot[i];

			if (item.UserDiceIdx == _userIndex)
			{
				instance = item;
				break;
			}
		}

		return instance;
	}
}
