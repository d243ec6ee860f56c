// The game server's plain stand-in: the lobby socket's own packets. INIT_LOBBY (200000) names the player of
// the connection and is answered INIT_LOBBY (200001, Result 1), then the stand-in asks for the user info
// (LOBBY_GET_USER, 200101) that the client sends (200100: its app version and market, which the stand-in does not check).
// The client's heartbeat (999999) is taken as a sign of life; the stand-in pings (999999) each connected
// client every PingInterval, which the client answers with a heartbeat.
using System;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public static partial class LobbySocket
	{
		/// <summary>How often the stand-in pings its lobby clients.</summary>
		public static TimeSpan PingInterval = TimeSpan.FromSeconds(10);
		static Timer pingTimer;

		static void RegisterLobby()
		{
			On(200000, (session, body) =>
			{
				if (session.Player == null) session.Player = Account.FindById(body.Value<long?>("UserID") ?? 0);
				session.Send(200001, new JObject { ["Result"] = session.Player != null ? 1 : 0 });
				if (session.Player != null) session.Send(200101, new JObject());
			});
			On(200100, (session, body) => { });
			On(999999, (session, body) => { });
			if (pingTimer == null)
				pingTimer = new Timer(_ =>
				{
					foreach (Session s in Sessions)
						if (s.Player != null) s.Send(999999, new JObject());
				}, null, PingInterval, PingInterval);
		}
	}
}
