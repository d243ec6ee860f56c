/*
 * A user id paired with a completed-mission value held as text.
 */
using System;

public class ResponseMission
{
	public long UserId;
	public String CompMission;
}
