// The game server's plain stand-in: the lobby socket (LobbyClient/SocketMGR connect to it at the port the
// stand-in's answers name, Server.LobbyPort). Groups answer its packets in files of their own:
// `partial class LobbySocket { static void Register<Group>() { On(command, (session, body) => ...); } }`.
// A packet no group answers is logged ("no answer for").
using System;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public static partial class LobbySocket
	{
		internal static readonly SocketListener Listener = new SocketListener("lobby", typeof(LobbySocket));

		/// <summary>Answers the packets of that command (the header's command; the body as JSON).</summary>
		public static void On(int command, Action<Session, JObject> handler)
		{
			Listener.On(command, handler);
		}

		/// <summary>The connected clients.</summary>
		public static Session[] Sessions { get { return Listener.Sessions; } }

		internal static void Start() { Listener.Start(); }
		internal static void Stop() { Listener.Stop(); }
	}
}
