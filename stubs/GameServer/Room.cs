// The game server's plain stand-in: a game room on the game socket and its seats. GameRoom.cs opens it (the
// matching's FROM_LOBBY names it, JOIN_GAME seats the player, the room's user and config info and the
// ready-to-go packet lay the board), and ends it (GAME_END with the ranks, the players' records); the board's
// turns (Board*.cs) play it from Board.Start(room) on, through the seats' money and positions kept here.
// Every packet a room sends goes to its players and watchers and is kept for the match's replay.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	/// <summary>A player of a room: a client on the game socket, or one of the stand-in's computer players.</summary>
	public class Seat
	{
		public long UserId;
		public string Nickname;
		public int CharIdx;
		public int CharLevel = 1;
		/// <summary>What CharIdx names (CUserItemInvenInfo.eType): 1 a character card, 2 a hero, 3 an NPC.</summary>
		public int CharType = 1;
		public int DiceIdx;
		public int Team;
		/// <summary>The turn order, 1 for the first player.</summary>
		public int Order;
		/// <summary>The client's player, or null for a computer player.</summary>
		public Account Player;
		/// <summary>The client's game socket while it is in the room (null for a computer player or after it left).</summary>
		public Session Session;
		public bool Computer { get { return Player == null; } }

		public long Money;
		/// <summary>The board slot (SlotIndex) the player stands on.</summary>
		public int Pos;
		public bool Bankrupt;
		/// <summary>The rank the result gives (1 the winner), 0 until the game ends.</summary>
		public int Rank;
		/// <summary>The turns' own state of this player (island turns, cards held, ...), as Board*.cs keeps it.</summary>
		public JObject State = new JObject();
	}

	/// <summary>A room's packet as the replay keeps it (ReplayPacket.Data: ActTime, Cmd, Packet).</summary>
	public class RoomPacket
	{
		public string ActTime;
		public int Cmd;
		public string Packet;
	}

	public partial class Room
	{
		static readonly List<Room> rooms = new List<Room>();
		static int nextId = 1;

		public int Id;
		/// <summary>The room's key that watchers name (RoomKey).</summary>
		public string Key;
		/// <summary>"PVP", "STORY" or "CHALLENGE" (GameMode as the client names it).</summary>
		public string GameMode = "PVP";
		public string ChapterId = "CHAPTER_WORLDHERO";
		/// <summary>The PvP stage row (PvpStage's StageIDX) and its map file (the SlotData/&lt;BoardFile&gt;_map and _setting tables).</summary>
		public int StageIdx;
		public int MapIdx;
		public string BoardFile;
		/// <summary>The map's setting row (SlotData/&lt;BoardFile&gt;_setting): StartMoney, LimitOfTurns, StartPoint_GetMoney, ...</summary>
		public JObject Setting = new JObject();
		/// <summary>The board's slots in order (SlotData/&lt;BoardFile&gt;_map rows: SlotIndex, BlockIdx, ColorIdx, ...).</summary>
		public JArray Slots = new JArray();
		/// <summary>The owner (user id, 0 none) and build level of each slot, by SlotIndex: what the turns change.</summary>
		public Dictionary<int, long> Owner = new Dictionary<int, long>();
		public Dictionary<int, int> Level = new Dictionary<int, int>();
		/// <summary>The events on the board's blocks (Board.cs: the historic site's), once the turns have begun.</summary>
		public JArray Events;

		public List<Seat> Seats = new List<Seat>();
		/// <summary>Whose turn it is.</summary>
		public Seat Current;
		/// <summary>The turn count (1 for the first round) and the limit that the map's setting gives (0: none).</summary>
		public int Turn = 1;
		public int TurnLimit;
		/// <summary>Against the stand-in's computer: the PlayAI value the client sent (0 a match between players).</summary>
		public int PlayAI;
		/// <summary>For a room of computer players only: the time between their turns, so that a watcher sees it go.</summary>
		public TimeSpan Pace = TimeSpan.Zero;
		public DateTime Started = DateTime.Now;
		public bool Playing;
		public bool Ended;
		/// <summary>The battle's id in the players' records (BattleIdx of GAME_END, the replay's id).</summary>
		public int BattleIdx;

		public readonly List<Session> Watchers = new List<Session>();
		/// <summary>Every packet the room sent, in order: the match's replay.</summary>
		public readonly List<RoomPacket> Record = new List<RoomPacket>();

		public static IEnumerable<Room> All { get { return rooms; } }

		public static Room Create()
		{
			Room room = new Room { Id = nextId++ };
			room.Key = (100000 + room.Id).ToString(CultureInfo.InvariantCulture);
			rooms.Add(room);
			return room;
		}

		public static Room Find(int id)
		{
			return rooms.FirstOrDefault(r => r.Id == id);
		}

		/// <summary>The room whose player or watcher is on that socket, or null.</summary>
		public static Room Of(Session session)
		{
			if (session == null) return null;
			return rooms.FirstOrDefault(r => !r.Ended && (r.Seats.Any(s => s.Session == session) || r.Watchers.Contains(session)))
				?? rooms.LastOrDefault(r => r.Seats.Any(s => s.Session == session) || r.Watchers.Contains(session));
		}

		public Seat SeatOf(Session session)
		{
			return Seats.FirstOrDefault(s => s.Session == session);
		}

		public Seat SeatOf(long userId)
		{
			return Seats.FirstOrDefault(s => s.UserId == userId);
		}

		/// <summary>The seat after this one in turn order that is not bankrupt.</summary>
		public Seat Next(Seat seat)
		{
			List<Seat> order = Seats.OrderBy(s => s.Order).ToList();
			int i = order.IndexOf(seat);
			for (int k = 1; k <= order.Count; k++)
			{
				Seat next = order[(i + k) % order.Count];
				if (!next.Bankrupt) return next;
			}
			return seat;
		}

		/// <summary>The slot row of that SlotIndex, or null.</summary>
		public JObject Slot(int slotIndex)
		{
			return Slots.OfType<JObject>().FirstOrDefault(s => (int)s["SlotIndex"] == slotIndex);
		}

		/// <summary>Sends a packet to every player and watcher of the room, and keeps it for the replay.</summary>
		public void Send(int command, JObject body)
		{
			string json = body.ToString(Formatting.None);
			Record.Add(new RoomPacket { ActTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture), Cmd = command, Packet = json });
			foreach (Seat seat in Seats)
				if (seat.Session != null) seat.Session.Send(command, body);
			foreach (Session watcher in Watchers.ToList())
				watcher.Send(command, body);
		}

		/// <summary>Sends a packet to one player only (not kept for the replay).</summary>
		public void SendTo(Seat seat, int command, JObject body)
		{
			if (seat != null && seat.Session != null) seat.Session.Send(command, body);
		}

		/// <summary>The room ends with the seats' ranks (GameRoom.cs: GAME_END and the players' records).</summary>
		public void End(int winType)
		{
			Finish(winType);
		}
	}

	/// <summary>
	/// The board's turns (Board*.cs, written beside this file): GameRoom.cs calls Board.Start(room) once every
	/// player of the room has sent GAME_START; from then on the turns answer the game socket's turn packets and
	/// call room.End(winType) when one player is left or the turn limit is reached.
	/// </summary>
	public static partial class Board
	{
		static partial void Begin(Room room);

		public static void Start(Room room)
		{
			Begin(room);
		}
	}
}
