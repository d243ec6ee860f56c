// The game server's plain stand-in (stubs/GameServer): not the real server. It listens on 127.0.0.1 only:
// HTTP in NetworkMGR's envelope (Http.cs), the lobby socket (LobbySocket.cs) and the game socket
// (GameSocket.cs) on free ports that its answers name. It answers from the request and each player's state
// kept while it runs (Account.cs); its ids come from the shipped tables (Tables.cs).
// Where each group goes: a group of HTTP paths is a file `<Group>.cs` with `partial class Http { static void
// Register<Group>() { On("/path", r => ...); } }`; a group of socket packets is `partial class LobbySocket`
// or `GameSocket` with its own `Register<Group>()`; a group's player state is `Account.<Group>.cs`.
using System;

namespace GameServer
{
	public static class Server
	{
		static readonly object gate = new object();

		public static int HttpPort { get; private set; }
		public static int LobbyPort { get { return LobbySocket.Listener.Port; } }
		public static int GamePort { get { return GameSocket.Listener.Port; } }
		public static string Url { get { return "http://127.0.0.1:" + HttpPort + "/"; } }
		public static bool Running { get; private set; }

		/// <summary>Starts the HTTP side on that port (0: a free one) and the two sockets on free ports; returns the HTTP port.</summary>
		public static int Start(int httpPort)
		{
			lock (gate)
			{
				if (Running) return HttpPort;
				HttpPort = Http.Start(httpPort);
				LobbySocket.Start();
				GameSocket.Start();
				Running = true;
				return HttpPort;
			}
		}

		public static void Stop()
		{
			lock (gate)
			{
				if (!Running) return;
				Running = false;
				Http.Stop();
				LobbySocket.Stop();
				GameSocket.Stop();
			}
		}

		public static void Log(string text)
		{
			Console.Error.WriteLine("[server] " + text);
		}
	}
}
