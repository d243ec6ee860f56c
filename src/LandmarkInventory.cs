/*
 * Holds the user's UserLandmark list; Init(2) means AddItem stops at 100 entries. The lookups
 * guard against a null list and an id or index of -1. GetSlotByLandmarkId returns the first entry
 * whose LandmarkId matches.
 */
using System.Collections.Generic;
using UnityEngine;

public class LandmarkInventory : Inventory<Inven, UserLandmark>
{
	public LandmarkInventory()
	{
		Init(2);
	}

	public bool AddItem(UserLandmark _data)
	{
		if (IsFull())
		{
			return false;
		}

		Slot.Add(_data);
		return true;
	}

	public bool RemoveItem(UserLandmark _data)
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

	public bool SetList(List<UserLandmark> _list)
	{
		if (_list == null)
		{
			return false;
		}
		Slot = _list;
		return true;
	}

	public UserLandmark GetSlotGByIndex(int _index)
	{
		if (Slot == null || _index == -1)
		{
			return null;
		}

		return Slot[_index];
	}


	public UserLandmark GetSlotByLandmarkId(int _id)
	{
		if (Slot == null || _id == -1)
		{
			return null;
		}

		// When nothing matches, the caller gets this newly built UserLandmark instead of null, so
		// a null test cannot detect a miss.
		UserLandmark instance = new UserLandmark();

		for (int i = 0; i < Slot.Count; i++)
		{
			var item = Slot[i];

			if (item.LandmarkId == _id)
			{
				instance = item;
				break;
			}
		}

		return instance;
	}
}
