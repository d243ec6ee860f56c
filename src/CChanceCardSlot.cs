/*
 * Tracks which character owns a chance card, plus the mix material and sell list last chosen for
 * it. CCharacterSlot.EquipChanceCard adds the card to its own list and then calls
 * EquippedByCharacter here.
 */
using System.Collections.Generic;

public class CChanceCardSlot : CMixableSlot
{
    public CCharacterSlot OwnerCharacter;

    public CChanceCardSlot ChanceCardMixMaterial;

    public List<CChanceCardSlot> ChanceCardSellList;

    public static T Create<T>(int _id) where T : CChanceCardSlot
    {
        return null;
    }

    /// <summary>
    /// Asks the previous owner to unequip this card, then records the new owner.
    /// </summary>
    public void EquippedByCharacter(CCharacterSlot _charSlot)
    {
        // Trace: when a card owned by A is equipped to B, A removes it from its list and calls
        // Unequip, which sets the owner to null. The assignment below then makes B the owner.
        if (OwnerCharacter != null)
        {
            OwnerCharacter.UnequipChanceCard(this);
        }
        OwnerCharacter = _charSlot;
    }

    public void Unequip()
    {
        OwnerCharacter = null;
    }

    public void MixChanceCard(CChanceCardSlot _base, CChanceCardSlot _material)
    {
		if (_base == null)
		{
			return;
		}

		if(_material == null )
		{
			return;
		}

		ChanceCardMixMaterial = _material;
	}

    public void UpgradeChanceCard(CChanceCardSlot _base, CChanceCardSlot _material)
    {
        if (_base == null || _material == null)
        {
            return;
        }
    }

    public void SellChanceCard(List<CChanceCardSlot> _sellList)
    {
        if (_sellList == null)
        {
            return;
        }
        ChanceCardSellList = _sellList;
    }
}
