// The game server's plain stand-in, run alone: `dotnet run --project stubs/GameServer [-- --port N]`
// (default 8080, the settings' address). It serves until it is stopped (Ctrl+C). With `--state FILE` it keeps
// its players in that file between runs (Account.State.cs), and writes the replay files beside it (Replay.cs).
using System;
using System.IO;
using System.Threading;

namespace GameServer
{
	public static class Program
	{
		static int Main(string[] args)
		{
			int port = 8080;
			for (int i = 0; i < args.Length; i++)
			{
				if (args[i] == "--port" && i + 1 < args.Length && int.TryParse(args[i + 1], out port)) { i++; continue; }
				if (args[i] == "--state" && i + 1 < args.Length)
				{
					Account.StateFile = Path.GetFullPath(args[++i]);
					Replays.Folder = Path.GetDirectoryName(Account.StateFile);
					continue;
				}
				Console.Error.WriteLine("usage: GameServer [--port N] [--state FILE]");
				return 2;
			}
			Account.Load();
			Server.Start(port);
			Console.WriteLine("game server stand-in: http://127.0.0.1:" + Server.HttpPort + "/ lobby socket " + Server.LobbyPort + ", game socket " + Server.GamePort);
			ManualResetEvent stop = new ManualResetEvent(false);
			Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
			AppDomain.CurrentDomain.ProcessExit += (s, e) => stop.Set();
			stop.WaitOne();
			Server.Stop();
			return 0;
		}
	}
}
