/*
 * Wraps the Inventory slot list of CUserSlotBaseForCard entries with add, remove and replace calls
 * that return a bool. AddItem refuses once IsFull reports the MaxSlots limit, so the limit must
 * first come from Init or SetMaxCapa. The remove calls and SetList do not check capacity.
 */
using System.Collections.Generic;
using UnityEngine;

public class BaseInven : Inventory<BaseInven, CUserSlotBaseForCard>
{
	public bool IsSlotEmpty()
	{
		return Slot.Count == 0;
	}

	public int GetSlotCount()
	{
		return Slot.Count;
	}

    public void Sort()
    {
		if (Slot == null)
		{
			return;
		}
	}

	public bool AddItem(CUserSlotBaseForCard _data)
	{
		if (IsFull())
		{
			return false;
		}
		Slot.Add(_data);
		return true;
	}

	public bool RemoveItem(CUserSlotBaseForCard _data)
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

	public bool SetList(List<CUserSlotBaseForCard> _list)
	{
		if (_list == null)
		{
			return false;
		}
		Slot = _list;
		return true;
	}
}
