/// <summary>
/// Empty base type from which the slot info records derive.
/// </summary>
public class CSlotInfo
{
}
