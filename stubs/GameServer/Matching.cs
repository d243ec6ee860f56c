// The game server's plain stand-in: the matching on the lobby socket. JOIN_LOBBY (answered JOIN_LOBBY with
// its Result) puts the player in the queue of its mode and stage: against a computer player the client chose
// (PlayAI, AIUserId) the match is made at once; else the stand-in waits a few seconds for another player
// asking the same, and seats one of its computer players when none comes. The match is a room on the game
// socket (Room.cs) that FROM_LOBBY names, with this machine's game socket. OUT_LOBBY takes the player out of
// the queue (the code's cancel); a story or challenge request is matched by ModeMatching.cs; a request the
// stand-in cannot match (a mode it doesn't play, no PvP stage for the player's points in the tables, no story
// stage started, no challenge run joined) gets MATCHING_FAIL.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public static partial class LobbySocket
	{
		/// <summary>A player waiting for a match.</summary>
		class Waiting
		{
			public Session Session;
			public Account Player;
			public JObject Request;
			public int StageIdx;
			public DateTime Since = DateTime.Now;
		}

		static readonly List<Waiting> queue = new List<Waiting>();
		static Timer matchTimer;

		/// <summary>How long a player waits for another before a computer player is seated.</summary>
		public static TimeSpan MatchWait = TimeSpan.FromSeconds(1.5);

		static void RegisterMatching()
		{
			// JOIN_LOBBY
			On(200010, (session, body) =>
			{
				Account player = session.Player;
				long userId = player != null ? player.UserId : body.Value<long?>("UserID") ?? 0;
				queue.RemoveAll(w => w.Session == session);
				string mode = (body.Value<string>("GameMode") ?? "").ToUpperInvariant();
				if (MatchMode(session, player, mode, body)) return;
				JObject stage = player != null && mode == "PVP" ? Stage(body.Value<string>("PvpChapterId"), player.BattlePoint) : null;
				if (stage == null)
				{
					session.Send(200011, new JObject { ["Result"] = 1 });
					session.Send(200041, new JObject { ["UserId"] = userId });
					Server.Log("matching: nothing to match for " + mode + (player == null ? " (unknown player)" : ""));
					return;
				}
				session.Send(200011, new JObject { ["Result"] = 1 });
				Waiting waiting = new Waiting { Session = session, Player = player, Request = body, StageIdx = (int)stage["StageIDX"] };
				int playAI = body.Value<int?>("PlayAI") ?? 0;
				if (playAI != 0)
				{
					Computer computer = Battles.FindComputer(body.Value<long?>("AIUserId") ?? 0) ?? Battles.Computers[0];
					Match(new List<Waiting> { waiting }, computer, playAI);
					return;
				}
				Waiting other = queue.FirstOrDefault(w => w.StageIdx == waiting.StageIdx && w.Session.Connected);
				if (other != null)
				{
					queue.Remove(other);
					Match(new List<Waiting> { other, waiting }, null, 0);
					return;
				}
				queue.Add(waiting);
				if (matchTimer == null) matchTimer = new Timer(_ => MatchWaiting(), null, 500, 500);
			});

			// OUT_LOBBY: the player leaves the queue (the matching's cancel).
			On(200030, (session, body) =>
			{
				int removed = queue.RemoveAll(w => w.Session == session);
				session.Send(200031, new JObject { ["Result"] = 1 });
				if (removed > 0) Server.Log("matching: " + (session.Player != null ? session.Player.NickName : "?") + " left the queue");
			});
		}

		// The waiting players nobody came for get a computer player.
		static void MatchWaiting()
		{
			lock (Account.Gate)
			{
				queue.RemoveAll(w => !w.Session.Connected);
				foreach (Waiting w in queue.Where(w => DateTime.Now - w.Since >= MatchWait).ToList())
				{
					queue.Remove(w);
					Match(new List<Waiting> { w }, Battles.Computers[0], 0);
				}
			}
		}

		/// <summary>The PvP stage of that chapter whose points range holds the player's (PvpStage rows), or the first one.</summary>
		static JObject Stage(string chapterId, int points)
		{
			List<JObject> stages = Tables.Rows("PvpStage").OfType<JObject>()
				.Where(s => string.Equals((string)s["ChapterID"], chapterId, StringComparison.OrdinalIgnoreCase) && ((int?)s["OnOff"] ?? 1) > 0).ToList();
			return stages.FirstOrDefault(s => ((int?)s["TrophyMin"] ?? 0) <= points && points <= ((int?)s["TrophyMax"] ?? int.MaxValue)) ?? stages.FirstOrDefault();
		}

		/// <summary>A room for these players (and a computer player), and FROM_LOBBY to each of them.</summary>
		static void Match(List<Waiting> players, Computer computer, int playAI)
		{
			Waiting first = players[0];
			Room room = Rooms.Create(first.StageIdx, (string)first.Request["PvpChapterId"] ?? "CHAPTER_WORLDHERO", playAI);
			foreach (Waiting w in players)
				room.Seats.Add(Rooms.SeatOf(w.Player));
			if (computer != null)
				room.Seats.Add(Rooms.SeatOf(computer, room.Seats[0]));
			Rooms.Order(room);
			foreach (Waiting w in players)
			{
				Seat seat = room.SeatOf(w.Player.UserId);
				long[] others = room.Seats.Where(s => s != seat).Select(s => s.UserId).ToArray();
				w.Session.Send(200021, new JObject
				{
					["BattleIp"] = "127.0.0.1", ["BattlePort"] = Server.GamePort, ["IsPlaying"] = 0, ["RoomIdx"] = room.Id, ["MapIdx"] = room.MapIdx,
					["MatchedUserId"] = others.FirstOrDefault(), ["MaxUserCnt"] = room.Seats.Count, ["MatchedUserIds"] = new JArray(others),
				});
			}
			Server.Log("matching: room " + room.Id + " (stage " + room.StageIdx + ", " + room.BoardFile + "): " + string.Join(" vs ", room.Seats.Select(s => s.Nickname)));
		}
	}

	/// <summary>Making the rooms of a match: the stage's map from the tables, the seats.</summary>
	public static partial class Rooms
	{
		/// <summary>A room on that PvP stage: its map file (PvpStage's StageFileName), the map's slots and setting (SlotData tables).</summary>
		public static Room Create(int stageIdx, string chapterId, int playAI)
		{
			Room room = Room.Create();
			room.StageIdx = stageIdx;
			room.ChapterId = chapterId;
			room.PlayAI = playAI;
			JObject stage = Tables.Row("PvpStage", "StageIDX", stageIdx);
			room.BoardFile = stage != null ? (string)stage["StageFileName"] : null;
			JObject map = Tables.Row("PvpStageMap", "StageIDX", stageIdx);
			room.MapIdx = map != null ? (int?)map["StageMapIdx"] ?? 0 : 0;
			if (room.BoardFile != null) LayMap(room);
			return room;
		}

		/// <summary>The room's map file's slots and setting (SlotData tables).</summary>
		static void LayMap(Room room)
		{
			room.Slots = new JArray(Tables.Rows("SlotData/" + room.BoardFile + "_map").OfType<JObject>().OrderBy(s => (int)s["SlotIndex"]));
			JObject setting = Tables.Rows("SlotData/" + room.BoardFile + "_setting").OfType<JObject>().FirstOrDefault();
			if (setting != null) room.Setting = (JObject)setting.DeepClone();
		}

		/// <summary>A client's seat: its deck's character and dice.</summary>
		public static Seat SeatOf(Account player)
		{
			return new Seat { UserId = player.UserId, Nickname = player.NickName, Player = player, CharIdx = CharIdx(player.UserCharIdx), DiceIdx = DiceIdx(player) };
		}

		/// <summary>A computer player's seat: its own character card (the CharCard rows in turn, one a computer player) and
		/// the dice of the player it plays against.</summary>
		public static Seat SeatOf(Computer computer, Seat against)
		{
			List<JObject> cards = Tables.Rows("CharCard").OfType<JObject>().Where(c => ((int?)c["OnOff"] ?? 1) > 0).ToList();
			int k = Battles.Computers.IndexOf(computer);
			int card = cards.Count > 0 ? (int)cards[Math.Max(0, k) % cards.Count]["CardIdx"] : 0;
			int dice = against != null ? against.DiceIdx : (int?)Tables.Rows("Dice").OfType<JObject>().Select(r => r["DiceIdx"]).FirstOrDefault() ?? 0;
			return new Seat { UserId = computer.UserId, Nickname = computer.Nickname, CharIdx = card, CharLevel = computer.Level, DiceIdx = dice };
		}

		/// <summary>The turn order: a random one, 1 to the number of seats; a team each.</summary>
		public static void Order(Room room)
		{
			Random random = new Random();
			List<Seat> order = room.Seats.OrderBy(s => random.Next()).ToList();
			for (int i = 0; i < order.Count; i++)
			{
				order[i].Order = i + 1;
				order[i].Team = i + 1;
			}
		}

		// The dice the player uses (its Dice table idx), or the first of the Dice table.
		static int DiceIdx(Account player)
		{
			JObject dice = player.Dices != null ? player.Dice(player.UserDiceIdx) : null;
			if (dice != null) return (int)dice["DiceIdx"];
			JObject row = Tables.Rows("Dice").OfType<JObject>().FirstOrDefault();
			return row == null ? 0 : (int?)row["DiceIdx"] ?? 0;
		}

		// The character of a deck, or the first of the Char table when the deck names none.
		static int CharIdx(int charIdx)
		{
			if (charIdx > 0) return charIdx;
			JObject row = Tables.Rows("Char").OfType<JObject>().FirstOrDefault();
			return row == null ? 0 : (int?)row["CharIdx"] ?? (int?)row["Idx"] ?? 0;
		}
	}
}
