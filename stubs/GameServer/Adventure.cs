// The game server's plain stand-in: the adventure paths (/adventure/*). So far the detail of one kind of
// adventure (AdventureType: 1 characters, 2 ooparts, 3 heroes), which the character and hero menus ask before
// their lists: the player's adventures of that kind under way (none: the stand-in starts no adventure yet).
using System;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public static partial class Http
	{
		static void RegisterAdventure()
		{
			On("/adventure/detail", r => r.Player == null ? Fail(110, "not logged in") : new JObject
			{
				["adventures"] = Account.Current(new JArray()),
			});
		}
	}
}
