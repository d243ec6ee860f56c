/*
 * Data record for a user character: indexes, grade, enchant level, wear type, four slot count
 * fields, a SlotCards list and CreateDate.
 */
using System.Collections.Generic;

public class CCharacterSlotInfo : CSlotInfo
{
	public int UserCharIdx { get; set; }
	public int CharIdx { get; set; }
	public int Grade { get; set; }
	public int EnchantLevel { get; set; }
	public int WearType { get; set; }
	public int SlotAdvCnt { get; set; }
	public int SlotBuiCnt { get; set; }
	public int SlotStrCnt { get; set; }
	public int SlotPolCnt { get; set; }
	public List<UserCharCard> SlotCards { get; set; }
	public int CreateDate { get; set; }
}
