/// <summary>
/// Base slot that holds a UUID string and its CSlotInfo record.
/// </summary>
public class CSlotBase
{
	public string UUID { get; set; }
	public CSlotInfo BaseInfo { get; set; }
}
