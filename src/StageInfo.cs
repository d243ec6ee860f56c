/// <summary>
/// Stage settings whose integer fields are stored with a random offset between 999 and 99998 added,
/// picked once in the constructor. Each property adds the offset when setting and subtracts it when
/// reading: with seed 1000, setting StartMoney to 500 stores 1500 and reads back 500. AddTurn reads
/// 0 until set, and ClearStar has no offset.
/// </summary>
public class StageInfo 
{
	private int nTurnCount;
	private int nAddTurn;
	private int nBaseTurn;
	private int nStartMoney;
	private int nPay; //입장료
	private int nPlayerCount;
	public int nClearStar;
	private int seed;

	public int[] playerRenderType = new int[4];
	public int[] playerRenderGrade = new int[4];
	public int[] playerRenderLevel = new int[4];

	public StageInfo()
	{
		seed = UnityEngine.Random.Range(999, 99999);
		nAddTurn += seed;
	}

	#region properties
	public int TurnCount
	{
		get { return nTurnCount - seed; }
		set { nTurnCount = value + seed; }
	}
	public int AddTurn
	{
		get { return nAddTurn - seed; }
		set { nAddTurn = value + seed; }
	}
	public int BaseTurn
	{
		get { return nBaseTurn - seed; }
		set { nBaseTurn = value + seed; }
	}
	public int StartMoney
	{
		get { return nStartMoney - seed; }
		set { nStartMoney = value + seed; }
	}	
	public int Pay
	{
		get { return nPay - seed; }
		set { nPay = value + seed; }
	}	
	public int PlayerCount
	{
		get { return nPlayerCount - seed; }
		set { nPlayerCount = value + seed; }
	}	
	public int ClearStar
	{
		get { return nClearStar; }
		set { nClearStar = value; }
	}
	#endregion
}
