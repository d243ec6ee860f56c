/// <summary>
/// Per-user task progress: task ID, state, current count and reward date.
/// </summary>
public class CTasksSlotInfo : CSlotInfo
{
	public int taskId { get; set; }
	public int state { get; set; }
	public int curCnt { get; set; }
	public long rewardDate { get; set; }
}
