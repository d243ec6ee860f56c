/// <summary>
/// Task definition row: type, kind, required count, string index, and reward type, ID and count.
/// </summary>
public class CTaskInfo : CInfoBase
{
	public int Index { get; set; }
	public int Type { get; set; }
	public int TaskKind { get; set; }
	public int TaskCount { get; set; }
	public int StringIndex { get; set; }
	public int RewardType { get; set; }
	public int RewardID { get; set; }
	public int RewardCount { get; set; }
}
