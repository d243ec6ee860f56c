/*
 * Asks a user to pick a target within a time limit. Each option carries a land, user and hero id.
 */
using System;
using System.Collections.Generic;

public sealed class ResponseSelectTarget
{
	public int EventId;
	public int EventType;
	public int LimitTime;

	public int SelectType;

	public List<SelectData> SelectList;
	public long UserId;

	[Serializable]
	public class SelectData
	{
		public int LandId;
		public long UserId;
        public int HeroIdx;
	}
}
