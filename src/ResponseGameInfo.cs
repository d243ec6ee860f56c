/// <summary>
/// Plain public fields describing a room's rules, map size, reward and turn counters.
/// </summary>
public class ResponseGameInfo
{
	public int BuildMaxLevel;
	public int BuildStepType;
	public int BuildingStyle;
	public int CapitalType;
	public string ClearCondition;
	public int EndTurn;
	public int LandSize;
	public int MiddleTurn;
	public string Mode;
	public int RewardPt;
	public int RoomIdx;
	public int Turn;
	public int TurnCount;
	public int UseChance;
	public int UserCnt;
}
