/// <summary>
/// 확인되지 않은 전송항목 
/// </summary>
public class ResponseUnsend
{
    /// <summary>
    /// Resend state: the last packet index the server confirmed.
    /// </summary>
    public int CurrentPacketIdx;
    public int Playing;
}
