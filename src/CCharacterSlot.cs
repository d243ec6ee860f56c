/*
 * Character slot that keeps the chance cards it has equipped, plus skill level and card slot maps.
 * EquipChanceCard and UnequipChanceCard update both sides: the list here and the card's
 * OwnerCharacter. The mix and sell calls store the given materials or sell list on this slot.
 */
using System;
using System.Collections.Generic;

public class CCharacterSlot : CMixableSlot
{
	public List<CCharacterSlot> CharactersMixMaterials;
	public List<CCharacterSlot> CharacterSellList;
	public Dictionary<int, int> SkillLV;
	public Dictionary<int, int> ChanceCardSlot;
	public List<CChanceCardSlot> ChanceCardsEquipped;

	public static T Create<T>(int _id) where T : CCharacterSlot
	{
		return null;
	}

	public void EquipChanceCard(CChanceCardSlot _slotChanceCard)
	{
		if (_slotChanceCard == null)
		{
			return;
		}
		// The list is created on first use, so a new slot can equip a card without any setup.
		if (ChanceCardsEquipped == null)
		{
			ChanceCardsEquipped = new List<CChanceCardSlot>();
		}
		// A card already in the list returns here, so it is never added twice or taken from this
		// same owner.
		if (ChanceCardsEquipped.Contains(_slotChanceCard))
		{
			return;
		}
		ChanceCardsEquipped.Add(_slotChanceCard);
		_slotChanceCard.EquippedByCharacter(this);
	}

	public void UnequipChanceCard(CChanceCardSlot _slotChanceCard)
	{
		if (_slotChanceCard == null)
		{
			return;
		}
		if (ChanceCardsEquipped == null)
		{
			return;
		}
		if (!ChanceCardsEquipped.Contains(_slotChanceCard))
		{
			return;
		}
		ChanceCardsEquipped.Remove(_slotChanceCard);
		_slotChanceCard.Unequip();
	}

	public void MixCharacter(CCharacterSlot _base, List<CCharacterSlot> _materials)
	{
		if (_base == null)
		{
			return;
		}
		if (_materials == null)
		{
			return;
		}
		CharactersMixMaterials = _materials;
	}

	public void UpgradeCharacter(CCharacterSlot _base, CCharacterSlot _material)
	{
		if (_base == null || _material == null)
		{
			return;
		}
	}

	public void SellCharacter(List<CCharacterSlot> _sellList)
	{
		if (_sellList == null)
		{
			return;
		}
		CharacterSellList = _sellList;
	}
}
