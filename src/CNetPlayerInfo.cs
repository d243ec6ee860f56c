/// <summary>
/// One player of a match as the game server reports them (AppMGR.PlayerInfos, from the game user
/// info packet; the friendly-match room lists fill the room part): who they are, their character,
/// dice, oparts and heroes, their record, and where and in which order they start. Index (the
/// number in the room), CharacterId and CharType come from CPlayerInfo, the player-slot row.
/// </summary>
public class CNetPlayerInfo : CPlayerInfo
{
    public long UserId;
    public string Nickname;
    public string ProfileImg;
    public string Nation;
    public int Team;
    public int Rank;
    public int BattlePt;
    public int Level;
    public int Master;                  // 방장 여부
    public int Ready;                   // 0 : 대기, 1 : 준비, 2 : 게임
    public bool isMyFriend;

    public int CharLevel;
    public int CostumeIdx;
    public int CostumeLevel;
    public int CostumeActPRSkill;

    public int PlayerDice;
    public int DiceLevel;
    public int DiceNum;
    public int Order;                   // 턴 순서 (1부터)
    public int StartMoneyIndex;
    public int StartPlayerPos;

    public int[] OoPartsIdx;
    public int[] OopartsLevel;
    public int[] HeroIdx;
    public int[] HeroLevel;
    public int[] NpcHeroIdx;

    // 최근 10경기 전적
    public int WinCnt;
    public int WinStreak;
    public int Win_Bankrupt;
    public int Win_Mono;
    public int Win_Decision;
    public int LostCnt;

    // 시즌 전적
    public int WinS;
    public int WinBankS;
    public int WinMonoS;
    public int WinDecisionS;
    public int LoseS;
    public int ConstWinS;
    public int ConstWin;
}
