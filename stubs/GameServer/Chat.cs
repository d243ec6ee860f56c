// The game server's plain stand-in: the lobby's event chat (/chat/history: the lines of what players got,
// /chat/notice: the operator's notices). This stand-in has no operator and keeps no such lines, so both
// lists are empty. A player's own chat lines go through the voice and text service (Vivox), whose side is
// Voice.cs. A line's player opens that player's info popup (ui_friendsimpleinfo_popup).
using System;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public static partial class Http
	{
		static void RegisterChat()
		{
			Bundle("ui/prefab/popup/ui_friendsimpleinfo_popup");
			On("/chat/history", r => new JObject { ["messages"] = new JArray() });
			On("/chat/notice", r => new JObject { ["notices"] = new JArray() });
		}
	}
}
