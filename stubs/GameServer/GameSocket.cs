// The game server's plain stand-in: the game socket (GameClient/SocketMGR connect to it at the port the
// stand-in's answers name, Server.GamePort). Groups answer its packets in files of their own:
// `partial class GameSocket { static void Register<Group>() { On(command, (session, body) => ...); } }`.
// A packet no group answers is logged ("no answer for").
using System;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public static partial class GameSocket
	{
		internal static readonly SocketListener Listener = new SocketListener("game", typeof(GameSocket));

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
