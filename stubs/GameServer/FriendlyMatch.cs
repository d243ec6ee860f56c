// The game server's plain stand-in: the friendly match, a friend invited from the friends list. On the lobby socket
// (LobbyUI_FriendList, LobbyUI_FriendlyMatch, UIRematchResponseDisplayInfo): whether a friend can be asked
// (FRIEND_BATTLE_POSSIBLE 30000 -> 30001: POSSIBLE, or DISCONNECTED off the lobby socket, PLAYING in a game in play,
// MATCHING waiting for one or in a friendly room, DENIED when the friend's settings refuse friendly matches), the
// friendly room made by JOIN_LOBBY with GameMode FRIENDLY (RoomIdx -1: a new room whose master the player is; a room's
// number: joining it, for a player invited to it), the invitation (FRIEND_BATTLE_INVITE 30010 -> 30011, the friend's
// FRIEND_BATTLE_INVITE_MESSAGE 30100) and its answer (FRIEND_BATTLE_INVITE_RESULT 30200 -> 30201 to both). The stand-in's
// computer players are friends always free: invited, one answers at once as in a rematch (yes), takes a seat and is
// ready. On the game socket, in the room (a Room of GameMode FRIENDLY, JOIN_GAME seats the player, with the room's key
// for an invited one: GameRoom.cs): the room's info (GAME_ROOM_INFO 300043, ResponseGameUserInfo with the master and
// who is ready) after each change; FRIENDLYROOMINFO (300040) changes the map (the SocialMap row of its StageLevel),
// its size (a size the table's maps have), the players' count (2 to the map's MaxPlayers), a player's team, the
// sender's ready or deck; the master kicks a player (FRIEND_KICK 300044, FRIEND_KICK_RESPONSE 300045 to all) and
// starts (FRIENDLYMATCHSTART 300050, once every other player is ready and the room is full): each player is asked
// GL_REQ_AREYOUREADY (300046) and once all answered (300047) the match counts in each player's friendly matches of the
// day and the room opens on the map's board (GameRoom.cs: user info, config, GAME_READY_TO_GO), played as PvP is.
// Over HTTP, the room's invitation list (/battle/playerList: the player's friends, online or not).
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public static partial class Http
	{
		static void RegisterFriendlyMatch()
		{
			// The friendly room's screen and its invitation list, and the friendly maps (the SocialMap rows' settings'
			// RES_MapBG), blank in the patch's pack.
			Bundle("ui/prefab/lobby/panel(lobby_ui_friendlymatch_menu)", "ui/prefab/lobby/panel(lobby_ui_friendlist_popup)");
			MapBundles("SocialMap", "pvp");

			// The friends the room's master may invite (WebResponseFriendlyMatchInviteList: FriendlyMatchFriendList's shape).
			On("/battle/playerList", r => r.Player == null ? Fail(110, "not logged in") : new JObject
			{
				["players"] = new JObject { ["current"] = new JArray(r.Player.Friends().Select(id =>
				{
					Account a = Account.FindById(id);
					Computer c = Battles.FindComputer(id);
					JObject card = a != null ? a.Char(a.UserCharIdx) : null;
					return new JObject
					{
						["UserId"] = id, ["NickName"] = Account.PersonName(id), ["ProfileImage"] = "", ["Nation"] = a != null ? a.Nation ?? "" : "",
						["CharIdx"] = card != null ? (int)card["CharIdx"] : c != null ? Rooms.SeatOf(c, null).CharIdx : 0,
						["CharLevel"] = card != null ? (int)card["Level"] : c != null ? c.Level : 1,
						["BattlePt"] = a != null ? a.BattlePoint : c != null ? c.BattlePoint : 0, ["LoginDate"] = 0, ["InviteState"] = 0,
						["Connected"] = Account.Online(id) ? 1 : 0,
					};
				})) },
			});
		}
	}

	public static partial class LobbySocket
	{
		// ResponseFriendBattlePossible.State / ResponseFriendBattleInvite.State.
		enum FriendBattle { POSSIBLE, DISCONNECTED, PLAYING, MATCHING, DENIED }

		static void RegisterFriendlyMatch()
		{
			// FRIEND_BATTLE_POSSIBLE: may that friend be asked?
			On(30000, (session, body) =>
			{
				long from = body.Value<long?>("sUserID") ?? 0, to = body.Value<long?>("rUserID") ?? 0;
				session.Send(30001, new JObject { ["sUserID"] = from, ["rUserID"] = to, ["Result"] = (int)FriendState(to) });
			});

			// FRIEND_BATTLE_INVITE: the friend is asked into the master's room (a computer player answers at once).
			On(30010, (session, body) =>
			{
				long from = body.Value<long?>("sUserID") ?? 0, to = body.Value<long?>("rUserID") ?? 0;
				Room room = Room.Find(body.Value<int?>("RoomIdx") ?? -1);
				FriendBattle state = room != null && room.Friendly != null && room.Friendly.Master == from && !room.Playing && !room.Ended
					? FriendState(to) : FriendBattle.DENIED;
				session.Send(30011, new JObject { ["sUserID"] = from, ["rUserID"] = to, ["Result"] = (int)state });
				if (state != FriendBattle.POSSIBLE) return;
				room.Friendly.Invited.Add(to);
				Server.Log("friendly: " + (string)body["sNickname"] + " asks " + Account.PersonName(to) + " into room " + room.Id);
				Computer computer = Battles.FindComputer(to);
				if (computer != null)
				{
					Seat seat = Rooms.SeatOf(computer, room.Seats[0]);
					seat.Team = 1;
					room.Seats.Add(seat);
					room.Friendly.Ready.Add(to);
					FriendlyAnswer(from, to, 1);
					room.SendRoomInfo();
					return;
				}
				Account other = Account.FindById(to);
				LobbyOf(to).Send(30100, new JObject
				{
					["sUserID"] = from, ["rUserID"] = to, ["BattleIp"] = "127.0.0.1", ["BattlePort"] = Server.GamePort, ["RoomIdx"] = room.Id,
					["RoomKey"] = room.Key, ["sNickname"] = body["sNickname"] ?? "", ["rNickname"] = other.NickName ?? "",
					["sCharIdx"] = body["sCharIdx"] ?? 0, ["sCharLevel"] = body["sCharLevel"] ?? 0, ["ServerId"] = 1,
				});
			});

			// FRIEND_BATTLE_INVITE_RESULT: the friend asked says yes (then joins the room by its number and key) or no.
			On(30200, (session, body) =>
			{
				long from = body.Value<long?>("sUserID") ?? 0, to = body.Value<long?>("rUserID") ?? 0;
				int result = body.Value<int?>("Result") ?? 0;
				Room room = Room.All.LastOrDefault(r => r.Friendly != null && r.Friendly.Invited.Contains(to) && r.Friendly.Master == from && !r.Playing && !r.Ended);
				if (room == null) result = 0;
				else if (result != 1) room.Friendly.Invited.Remove(to);
				FriendlyAnswer(from, to, result);
			});
		}

		/// <summary>Whether that friend can be asked for a friendly match now.</summary>
		static FriendBattle FriendState(long id)
		{
			if (Battles.FindComputer(id) != null) return FriendBattle.POSSIBLE;
			Account friend = Account.FindById(id);
			if (friend == null || LobbyOf(id) == null) return FriendBattle.DISCONNECTED;
			Room room = Account.SeatedIn(id);
			if (room != null) return room.Playing ? FriendBattle.PLAYING : FriendBattle.MATCHING;
			if (queue.Any(w => w.Player != null && w.Player.UserId == id)) return FriendBattle.MATCHING;
			if ((int?)friend.Settings["friendPvp"] == 0) return FriendBattle.DENIED;
			return FriendBattle.POSSIBLE;
		}

		// The answer to an invitation, to the master and to the friend asked (ResponseFriendBattleInviteResult).
		static void FriendlyAnswer(long from, long to, int result)
		{
			JObject answer = new JObject { ["sUserID"] = from, ["rUserID"] = to, ["Result"] = result };
			foreach (Session s in new[] { LobbyOf(from), LobbyOf(to) })
				if (s != null) s.Send(30201, answer);
			Server.Log("friendly: " + Account.PersonName(to) + (result == 1 ? " accepts" : " refuses"));
		}

		/// <summary>JOIN_LOBBY with GameMode FRIENDLY: a new room (RoomIdx -1) or the room the player was invited to, and
		/// FROM_LOBBY naming it; a room that is gone, started or full, or that did not invite the player, is refused.</summary>
		static bool FriendlyLobby(Session session, Account player, JObject body)
		{
			int roomIdx = body.Value<int?>("RoomIdx") ?? -1;
			Room room;
			if (roomIdx < 0)
			{
				room = Room.Create();
				room.GameMode = "FRIENDLY";
				room.Friendly = new FriendlyRoom { Master = player.UserId };
				room.Friendly.Set(room, 1, 0, 2);
			}
			else
			{
				room = Room.Find(roomIdx);
				if (room == null || room.Friendly == null || room.Playing || room.Ended || !room.Friendly.Invited.Contains(player.UserId)
					|| room.Seats.Count >= room.Friendly.UserCnt)
				{
					session.Send(200011, new JObject { ["Result"] = 0 });
					Server.Log("friendly: " + player.NickName + " cannot join room " + roomIdx);
					return true;
				}
			}
			if (room.SeatOf(player.UserId) == null)
			{
				Seat seat = Rooms.SeatOf(player);
				seat.Team = 1;
				room.Seats.Add(seat);
			}
			session.Send(200011, new JObject { ["Result"] = 1 });
			session.Send(200021, new JObject
			{
				["BattleIp"] = "127.0.0.1", ["BattlePort"] = Server.GamePort, ["IsPlaying"] = 0, ["RoomIdx"] = room.Id, ["MapIdx"] = room.MapIdx,
				["MatchedUserId"] = 0, ["MaxUserCnt"] = room.Friendly.UserCnt, ["MatchedUserIds"] = new JArray(),
			});
			Server.Log("friendly: " + player.NickName + (roomIdx < 0 ? " makes" : " joins") + " room " + room.Id + " (key " + room.Key + ")");
			return true;
		}
	}

	public static partial class GameSocket
	{
		static void RegisterFriendlyMatch()
		{
			// FRIENDLYROOMINFO: 100 the room's settings (the master's), 101 a player's team (the master's), 102 the sender
			// ready or not, 103 the sender's deck; the room's info to all after it.
			On(300040, (session, body) =>
			{
				Room room = Room.Of(session);
				Seat seat = room != null && room.Friendly != null && !room.Playing ? room.SeatOf(session) : null;
				if (seat == null) return;
				FriendlyRoom f = room.Friendly;
				bool master = seat.UserId == f.Master;
				switch (body.Value<int?>("UpdateType") ?? 0)
				{
					case 100:
						if (master) f.Set(room, body.Value<int?>("StageLevel") ?? f.StageLevel, body.Value<int?>("MapSize") ?? f.MapSize, body.Value<int?>("UserCnt") ?? f.UserCnt);
						break;
					case 101:
						Seat other = room.SeatOf(body.Value<long?>("ChangeUserId") ?? 0);
						if (master && other != null) other.Team = other.Team == 2 ? 1 : 2;
						break;
					case 102:
						if (!f.Ready.Remove(seat.UserId)) f.Ready.Add(seat.UserId);
						break;
					case 103:
						JObject c = seat.Player.Char(seat.Player.UserCharIdx);
						if (c != null) seat.CharIdx = (int)c["CharIdx"];
						break;
				}
				room.SendRoomInfo();
			});

			// FRIEND_KICK: the master puts a player out; every player of the room hears it (the one named leaves).
			On(300044, (session, body) =>
			{
				Room room = Room.Of(session);
				Seat seat = room != null && room.Friendly != null && !room.Playing ? room.SeatOf(session) : null;
				Seat kicked = seat != null && seat.UserId == room.Friendly.Master ? room.SeatOf(body.Value<long?>("OutUserId") ?? 0) : null;
				if (kicked == null || kicked == seat) return;
				foreach (Seat s in room.Seats) room.SendTo(s, 300045, new JObject { ["UserId"] = kicked.UserId });
				room.Friendly.Leave(room, kicked);
				Server.Log("friendly: " + kicked.Nickname + " is put out of room " + room.Id);
			});

			// FRIENDLYMATCHSTART: the master starts a full room whose other players are ready: each player is asked
			// whether it is ready (GL_REQ_AREYOUREADY); else the room's info as it stands.
			On(300050, (session, body) =>
			{
				Room room = Room.Of(session);
				Seat seat = room != null && room.Friendly != null && !room.Playing ? room.SeatOf(session) : null;
				if (seat == null) return;
				FriendlyRoom f = room.Friendly;
				if (seat.UserId != f.Master || room.Seats.Count < 2 || room.Seats.Count != f.UserCnt || room.Seats.Any(s => s.UserId != f.Master && !f.Ready.Contains(s.UserId)))
				{
					room.SendRoomInfo();
					return;
				}
				f.Answered = new HashSet<long>();
				foreach (Seat s in room.Seats) room.SendTo(s, 300046, new JObject { ["RoomIdx"] = room.Id });
			});

			// GL_RES_AREYOUREADY: once every player answered, the match begins.
			On(300047, (session, body) =>
			{
				Room room = Room.Of(session);
				Seat seat = room != null && room.Friendly != null && room.Friendly.Answered != null && !room.Playing ? room.SeatOf(session) : null;
				if (seat == null) return;
				room.Friendly.Answered.Add(seat.UserId);
				if (room.Seats.All(s => s.Computer || room.Friendly.Answered.Contains(s.UserId))) Rooms.StartFriendly(room);
			});
		}
	}

	/// <summary>A friendly room's own state: its master, the map's row (SocialMap's idx, the client's StageLevel), size and
	/// players' count, who is invited and who is ready, and who answered the ready check once the master started.</summary>
	public class FriendlyRoom
	{
		public long Master;
		public int StageLevel = 1;
		public int MapSize;
		public int UserCnt = 2;
		public readonly List<long> Invited = new List<long>();
		public readonly HashSet<long> Ready = new HashSet<long>();
		public HashSet<long> Answered;

		/// <summary>The map of that StageLevel (a SocialMap row), the size if a map of the table has it, and the players'
		/// count if the map takes it and the room's players fit.</summary>
		public void Set(Room room, int stageLevel, int mapSize, int userCnt)
		{
			List<JObject> maps = Tables.Rows("SocialMap").OfType<JObject>().ToList();
			JObject map = maps.FirstOrDefault(m => (int)m["idx"] == stageLevel);
			if (map == null) return;
			StageLevel = stageLevel;
			room.MapIdx = (int)map["MapIdx"];
			if (maps.Any(m => (int)m["MapSize"] == mapSize)) MapSize = mapSize;
			else if (!maps.Any(m => (int)m["MapSize"] == MapSize)) MapSize = (int)map["MapSize"];
			if (userCnt >= Math.Max(2, room.Seats.Count) && userCnt >= (int)map["MinPlayers"] && userCnt <= (int)map["MaxPlayers"]) UserCnt = userCnt;
		}

		/// <summary>That player leaves the room before its start: the master's leaving closes it (the others are put
		/// out), another's frees the seat.</summary>
		public void Leave(Room room, Seat seat)
		{
			room.Seats.Remove(seat);
			Ready.Remove(seat.UserId);
			Invited.Remove(seat.UserId);
			Answered = null;
			if (seat.UserId != Master)
			{
				room.SendRoomInfo();
				return;
			}
			room.Ended = true;
			foreach (Seat s in room.Seats) room.SendTo(s, 300045, new JObject { ["UserId"] = s.UserId });
			Server.Log("friendly: room " + room.Id + " closed by its master");
		}
	}

	public partial class Room
	{
		/// <summary>A friendly room's state (null for the other rooms).</summary>
		public FriendlyRoom Friendly;

		/// <summary>Whether that seat may take its place: in a friendly room, a player but its master comes with its key.</summary>
		public bool Admits(Seat seat, string roomKey)
		{
			return Friendly == null || seat.UserId == Friendly.Master || roomKey == Key;
		}

		/// <summary>GAME_ROOM_INFO (ResponseGameUserInfo) to every player of a friendly room: its players with the master and
		/// who is ready, its map, size and players' count.</summary>
		public void SendRoomInfo()
		{
			JObject info = UserInfo();
			info["MapIdx"] = MapIdx;
			info["MapSize"] = Friendly.MapSize;
			info["StageLevel"] = Friendly.StageLevel;
			info["UserCnt"] = Friendly.UserCnt;
			foreach (JObject user in info["Users"].OfType<JObject>())
			{
				long id = (long)user["UserId"];
				user["Master"] = id == Friendly.Master ? 1 : 0;
				user["Ready"] = Friendly.Ready.Contains(id) ? 1 : 0;
			}
			foreach (Seat seat in Seats) SendTo(seat, 300043, info);
		}
	}

	public static partial class Rooms
	{
		/// <summary>A friendly room's match begins: the map's board (the SocialMap row's StageFileName), the turn order, a
		/// friendly match more in each player's count of the day, and the room opened (GameRoom.cs).</summary>
		public static void StartFriendly(Room room)
		{
			JObject map = Tables.Rows("SocialMap").OfType<JObject>().First(m => (int)m["idx"] == room.Friendly.StageLevel);
			room.StageIdx = room.Friendly.StageLevel;
			room.BoardFile = (string)map["StageFileName"];
			LayMap(room);
			Order(room);
			foreach (Seat seat in room.Seats)
				if (seat.Player != null) seat.Player.CountFriendBattle();
			Server.Log("friendly: room " + room.Id + " (map " + room.MapIdx + ", " + room.BoardFile + "): " + string.Join(" vs ", room.Seats.Select(s => s.Nickname)));
			room.Open();
		}
	}
}
