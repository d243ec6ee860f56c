/// <summary>
/// 턴 넘기기 요청에 대한 서버응답
/// </summary>
public class ResponsePassTurnResult
{
    /// <summary>
    /// Reply to this client's pass-turn request, naming who plays next.
    /// </summary>
    public long NextUserId;
    public int PhaseCount;
    public int TurnCount;
}
