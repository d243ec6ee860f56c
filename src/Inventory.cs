/*
 * Generic inventory backed by a list, whose capacity MaxSlots is set by the integer type given to
 * Init. A subclass constructor calls Init after the base constructor has built a list, so the list
 * from Init replaces it. IsFull and IsFullAddGacha compare the slot count with MaxSlots, and
 * SetMaxCapa can change that limit later.
 */
using System.Collections.Generic;

public class Inventory<T, Element>
{
    public enum eSortType
    {
        BY_NAME = 0,
        BY_GRADE = 1,
        BY_RECENT = 2
    }

	protected bool NeedToBeRefreshed;
	protected long LastUpdatedTime;
	protected int Type;
	protected int MaxSlots;
	protected List<Element> m_Slots;

	public List<Element> Slot
	{
		get
		{
			return m_Slots;
		}
		set
		{
			m_Slots = value;
		}
	}

	public Inventory()
	{
		Slot = new List<Element>();
	}

	public Inventory(int _type)
	{
		Init(_type);
	}

	/// <summary>
	/// Types 1, 2 and 6 give 100 slots, 3 gives 9999, 4 gives 3 and 7 gives 999. Types 0 and 5 read
	/// the character and Opart limits from the user account. Any other type leaves MaxSlots as it
	/// was, which is 0 on a new object, so IsFull then reports full.
	/// </summary>
	protected void Init(int _type)
	{
		LastUpdatedTime = -1L;
		Type = _type;
		if (_type == 0)
		{
			MaxSlots = SingletonGO<UserAccount>.Instance.UserInfo.MaxCharCnt;
		}
		else if (_type == 1)
		{
			MaxSlots = 100;
		}
		else if(_type == 2)
		{
			MaxSlots = 100;
		}
		else if(_type == 5)
		{
			MaxSlots = SingletonGO<UserAccount>.Instance.UserInfo.MaxOpartCnt;
		}
		else if(_type == 6)
		{
			MaxSlots = 100;
		}
		else if (_type == 3)
		{
			MaxSlots = 9999;
		}
		else if (_type == 4)
		{
			MaxSlots = 3;
		}
		else if (_type == 7)
		{
			MaxSlots = 999;
		}

		m_Slots = new List<Element>();
	}

	public bool IsFull()
    {
        if (m_Slots == null || m_Slots.Count >= MaxSlots)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Example: with MaxSlots 100 and 95 slots, a GachaCount of 5 reaches exactly 100 and is
    /// allowed, while 6 reports full.
    /// </summary>
    public bool IsFullAddGacha(int GachaCount)
    {
        if (m_Slots == null || (m_Slots.Count + GachaCount) > MaxSlots)
        {
            return true;
        }
        return false;
    }

	public virtual int RemoveItemAtSlot(Element _slot, int _quantity = 1)
	{
		if (_slot == null)
		{
			return 0;
		}

		Slot.Remove(_slot);
		return 1;
	}

	public void RemoveBySlotIndex(int slotIndex, int _quantity = 1)
	{
		if (Slot == null)
		{
			return;
		}

		// The bounds check means the virtual RemoveItemAtSlot only receives a slot that exists.
		if (slotIndex < 0 || slotIndex > Slot.Count - 1)
		{
			return;
		}

		RemoveItemAtSlot(Slot[slotIndex], _quantity);
	}

	public void RemoveAllBySlot()
	{
		if (Slot == null)
		{
			return;
		}

		Slot.Clear();
	}

	public virtual void Sort(eSortType _type)
	{
		if (m_Slots == null || m_Slots.Count < 2)
		{
			return;
		}
	}

    public bool IsAppliable()
    {
        if (Slot == null)
        {
            return false;
        }

        if (Slot.Count > MaxSlots)
            return false;
        
        return true;
    }

	public virtual bool Refresh()
	{
		if (NeedToBeRefreshed)
		{
		
			m_Slots = new List<Element>();
			return true;
		}
		return false;
	}

	public void SetMaxCapa(int capa)
	{
		MaxSlots = capa;
	}

	public int GetMaxCapa()
	{
		return MaxSlots;
	}

	public int GetSlotQuantity()
	{
		return Slot.Count;
	}

	public int GetSlotCount()
	{
		return Slot.Count;
	}

	public void Remove(Element item)
	{
		if (Slot != null)
		{
			Slot.Remove(item);
		}
	}

	/// <summary>
	/// Adds without checking capacity, and creates the list first if it is null.
	/// </summary>
	public void Add(Element _e)
	{
		if (Slot == null)
			Slot = new List<Element>();

		Slot.Add(_e);
	}
}
