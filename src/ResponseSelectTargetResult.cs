/// <summary>
/// A user's chosen target: the select type and the chosen value.
/// </summary>
public class ResponseSelectTargetResult
{
	public int SelectType;
	public long SelectValue;

	public long UserId;
}
