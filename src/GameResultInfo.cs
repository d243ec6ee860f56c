// 게임 결과 정보 (친구결투, 챌린지 등 결과 정보의 공통 부분)
public abstract class GameResultInfo
{
    /// <summary>
    /// 승리 여부 : from this player's ranking (in a team game ranks 1 and 2 win).
    /// </summary>
    public bool IsWin
    {
        get;
        private set;
    }

    /// <summary>
    /// 1 : 정상 종료 / 2 : 망함
    /// </summary>
    public int ResultType
    {
        get;
        private set;
    }

    protected GameResultInfo(WebResponseInGameReward response)
    {
        this.IsWin      = ComUtils.CheckIsWin(response.Result.Ranking);
        this.ResultType = response.Result.Result;
    }
}
