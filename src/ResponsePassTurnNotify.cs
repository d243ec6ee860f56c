/// <summary>
/// 강제 턴넘기기 상태를 전파한다.
/// </summary>
public class ResponsePassTurnNotify
{
    /// <summary>
    /// Forced turn pass broadcast, including the phase and turn count when it happened.
    /// </summary>
    public int PhaseCount;
    public int TurnCount;
    public long UserId;
}
