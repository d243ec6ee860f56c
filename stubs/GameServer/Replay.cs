// The game server's plain stand-in: the replays of the matches it played, and a match of its computer
// players to watch. A replay is the room's packets in ReplayPacket's shape ({"REPLAY":[{ActTime, Cmd,
// Packet}]}), LZ4-compressed with the size after the block (LZ4.decompressBuffer with its footer), then
// AES256 (CBC, PKCS7, a zero IV) as Base64 text, the way ComUtils.ParsingReplayPacketLZ4 reads it. Its key
// is the client's TableMGR.ResourceKey as the project has it: the placeholder text in src/TableMGR.cs (no
// real key is known or made). Each replay is written as <battle>.replay in the replays folder (the file
// the PvP menu's replay button opens), and served at the address /battle/replaydata gives.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using K4os.Compression.LZ4;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public static class Replays
	{
		/// <summary>The client's TableMGR.ResourceKey text (src/TableMGR.cs), which its replay loader decrypts with.</summary>
		const string ResourceKey = "RESOURCE_KEY_PLACEHOLDER";

		static HttpListener listener;
		static int port;

		/// <summary>The folder the replay files are written to: beside the state file (Program.cs), else the temporary one.</summary>
		public static string Folder = Path.Combine(Path.GetTempPath(), "bluemarble-replays");

		/// <summary>The rooms whose replay file this server wrote (a file of that name from an earlier run is another match).</summary>
		static readonly HashSet<Room> written = new HashSet<Room>();

		/// <summary>The replay file of a room's match (written when first asked for).</summary>
		public static string File(Room room)
		{
			Directory.CreateDirectory(Folder);
			string path = Path.Combine(Folder, "battle-" + room.BattleIdx + "-room-" + room.Id + ".replay");
			lock (written)
				if (written.Add(room)) System.IO.File.WriteAllBytes(path, Encode(room));
			return path;
		}

		/// <summary>The address the client downloads a room's replay from.</summary>
		public static string Url(Room room)
		{
			File(room);
			lock (typeof(Replays))
			{
				if (listener == null)
				{
					port = Http.FreePort();
					listener = new HttpListener();
					listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
					listener.Start();
					HttpListener current = listener;
					Task.Run(() => Serve(current));
				}
			}
			return "http://127.0.0.1:" + port + "/replay/" + Path.GetFileName(File(room));
		}

		static async Task Serve(HttpListener l)
		{
			while (l.IsListening)
			{
				HttpListenerContext context;
				try { context = await l.GetContextAsync(); } catch (Exception) { return; }
				try
				{
					string name = Path.GetFileName(context.Request.Url.AbsolutePath);
					string path = Path.Combine(Folder, name);
					if (name.EndsWith(".replay", StringComparison.Ordinal) && System.IO.File.Exists(path))
					{
						byte[] body = System.IO.File.ReadAllBytes(path);
						context.Response.ContentLength64 = body.Length;
						context.Response.OutputStream.Write(body, 0, body.Length);
					}
					else context.Response.StatusCode = 404;
					context.Response.Close();
				}
				catch (Exception e) { Server.Log("replay: " + e.Message); }
			}
		}

		/// <summary>The replay file's bytes: the packets as JSON, LZ4 with its size footer, AES256 as Base64 text.</summary>
		public static byte[] Encode(Room room)
		{
			JObject replay = new JObject
			{
				["REPLAY"] = new JArray(room.Record.Select(p => new JObject { ["ActTime"] = p.ActTime, ["Cmd"] = p.Cmd, ["Packet"] = p.Packet })),
			};
			byte[] json = Encoding.UTF8.GetBytes(replay.ToString(Formatting.None));
			byte[] block = new byte[LZ4Codec.MaximumOutputSize(json.Length)];
			int length = LZ4Codec.Encode(json, 0, json.Length, block, 0, block.Length);
			byte[] compressed = new byte[length + 4];
			Buffer.BlockCopy(block, 0, compressed, 0, length);
			BitConverter.GetBytes(json.Length).CopyTo(compressed, length);
			return Encoding.UTF8.GetBytes(Convert.ToBase64String(Encrypt(compressed)));
		}

		static byte[] Encrypt(byte[] data)
		{
			byte[] key = new byte[32];
			byte[] text = Encoding.UTF8.GetBytes(ResourceKey);
			Buffer.BlockCopy(text, 0, key, 0, Math.Min(32, text.Length));
			using (Aes aes = Aes.Create())
			{
				aes.KeySize = 256;
				aes.Mode = CipherMode.CBC;
				aes.Padding = PaddingMode.PKCS7;
				aes.Key = key;
				aes.IV = new byte[16];
				using (ICryptoTransform t = aes.CreateEncryptor())
					return t.TransformFinalBlock(data, 0, data.Length);
			}
		}
	}

	public static partial class Rooms
	{
		/// <summary>The time between the turns of a match of computer players, so that a watcher sees it go.</summary>
		public static TimeSpan WatchPace = TimeSpan.FromSeconds(4);

		/// <summary>A match between two of the stand-in's computer players is running (one is started when none is).</summary>
		public static void EnsureWatchable()
		{
			if (Room.All.Any(r => r.Playing && !r.Ended && r.Seats.All(s => s.Computer))) return;
			JObject stage = Tables.Rows("PvpStage").OfType<JObject>().FirstOrDefault(s => ((int?)s["OnOff"] ?? 1) > 0);
			if (stage == null) return;
			Room room = Create((int)stage["StageIDX"], (string)stage["ChapterID"] ?? "CHAPTER_WORLDHERO", 0);
			room.Pace = WatchPace;
			room.Seats.Add(SeatOf(Battles.Computers[1], null));
			room.Seats.Add(SeatOf(Battles.Computers[2], null));
			Order(room);
			room.Open();
			Server.Log("watch: room " + room.Id + " (key " + room.Key + "): " + string.Join(" vs ", room.Seats.Select(s => s.Nickname)));
		}
	}
}
