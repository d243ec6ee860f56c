/*
 * Field holder for an emoticon message sent by a user and team.
 */
#region Using Directives


using UnityEngine;

#endregion

public class ResponseEmoticon
{
	public long		UserId;
	public int		Team;
	public int		EmoticonIdx;
	public string	Message;
}
