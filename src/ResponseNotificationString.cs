using System;

/// <summary>
/// 단순 메시지 출력 기능
/// 
/// 메시지데이터 : 텍스트
/// </summary>
public class ResponseNotificationString
{
    /// <summary>
    /// Plain text with no code or formatting.
    /// </summary>
    public String Message;
}
