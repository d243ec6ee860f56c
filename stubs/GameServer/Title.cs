// The game server's plain stand-in: the rest of what the title asks before the lobby (MainUI_Title's loading
// chain): the guide links, the web events, the quick chat lines, the lobby's banners (the tutorial quests are
// in Tutorial.cs); and the lobby's event chat history. There are no guide links, web events, banners or
// announcements on this stand-in: their lists are empty.
using System;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public static partial class Http
	{
		static void RegisterTitle()
		{
			On("/weblink", r => new JObject { ["links"] = new JArray() });
			On("/event/webEventList", r => new JObject { ["wEvents"] = new JArray() });
			On("/event/lobbyEvent", r => new JObject { ["eventList"] = new JArray(), ["Lobby_ver"] = 0 });
			On("/chat/messages", r => r.Player == null ? Fail(110, "not logged in") : new JObject
			{
				["ChatMessages"] = new JObject
				{
					["current"] = new JArray(r.Player.ChatLines.Select(l => new JObject { ["Idx"] = l.Key + 1, ["Slot"] = l.Key, ["Message"] = l.Value })),
				},
			});
			On("/chat/setMessage", r =>
			{
				if (r.Player == null) return Fail(110, "not logged in");
				r.Player.ChatLines[r.Get<int>("Slot")] = r.Get<string>("Message") ?? "";
				return new JObject();
			});
		}
	}
}
