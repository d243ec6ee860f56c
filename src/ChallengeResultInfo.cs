// 챌린지 결과 정보
public sealed class ChallengeResultInfo : GameResultInfo
{
    public int LastTurn
    {
        get;
        private set;
    }

    public int PlayTime
    {
        get;
        private set;
    }

    /// <summary>
    /// LastTurn and PlayTime are copied from response.Result once, after the base constructor has
    /// run, and the private setters keep them fixed from then on.
    /// </summary>
    public ChallengeResultInfo(WebResponseInGameReward response) : base(response)
    {
        this.LastTurn = response.Result.LastTurn;
        this.PlayTime = response.Result.PlayTime;
    }
}
