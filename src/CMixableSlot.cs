/// <summary>
/// Common base of CCharacterSlot and CChanceCardSlot; it adds no members to CSlotBase.
/// </summary>
public class CMixableSlot : CSlotBase
{
}
