/// <summary>
/// An in-game message for a user, given by code or by text.
/// </summary>
public class ResponseInGameMessage
{
	public int DisplayMode; // 0: msgCode 1: Message
	public int MsgCode;
	public long UserId;

	public string Message;
}
