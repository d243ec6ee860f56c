// The game server's plain stand-in: what the lobby home asks on entry and while it is open: whether the
// player is still in a game (/user/isplay: a room of the board's that has not ended), and the polling
// (/pooling) that hands over the messages queued for the player (Account.Polled), each encrypted with the
// player's key as the client reads them (PoolingResponse: cmd, data).
using System;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public static partial class Http
	{
		static void RegisterLobbyHome()
		{
			On("/user/isplay", r =>
			{
				if (r.Player == null) return Fail(110, "not logged in");
				bool playing = Room.All.Any(room => room.Playing && !room.Ended && room.Seats.Any(s => s.Player == r.Player));
				return playing ? new JObject { ["isPlay"] = 1, ["GameMode"] = "PVP" } : new JObject { ["isPlay"] = 0 };
			});
			On("/pooling", r =>
			{
				if (r.Player == null) return Fail(110, "not logged in");
				JArray messages = new JArray();
				foreach (JObject message in r.Player.Polled)
					messages.Add(Convert.ToBase64String(Session.Encrypt(System.Text.Encoding.UTF8.GetBytes(message.ToString(Formatting.None)), r.Player.SecretKey)));
				r.Player.Polled.Clear();
				return new JObject { ["messages"] = messages };
			});
		}
	}

	public partial class Account
	{
		/// <summary>Messages for the player's next polling, each {cmd, data} as PoolingResponse reads it.</summary>
		public System.Collections.Generic.List<JObject> Polled = new System.Collections.Generic.List<JObject>();
	}
}
