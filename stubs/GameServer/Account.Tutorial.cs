// The game server's plain stand-in: the tutorials group's state of a player besides the tutorials' states and
// tutorial quests (Account.cs, Account.Start.cs): the growth guides whose reward was received.
using System;
using System.Collections.Generic;

namespace GameServer
{
	public partial class Account
	{
		/// <summary>The GrowGuide rows (GuideIdx) whose reward /tutorial/growreward gave.</summary>
		public List<int> GrowRewards = new List<int>();
	}
}
