public class H_LOSECONDITION
{
    //패배 조건 종류
    public const int TURNOVER = 1;	// 시간초과
    public const int BANKRUPT = 2; // 파산
    public const int ENEMY_ARRIVE_WINTARGET = 3; // 적이 승리 도시에 도착	
    public const int ENEMY_MATCH_WINCONDITION = 4; // 적이 승리 조건 달성
}
