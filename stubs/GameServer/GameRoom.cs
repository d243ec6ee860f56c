// The game server's plain stand-in: the game room on the game socket. It answers JOIN_GAME (the seat the
// matching gave the player: JOIN_GAME_RESULT, JOIN_GAME, then, once every player of the room is in, the
// room's user info, its config and the ready-to-go packet that lays the map's board from the tables),
// GAME_START (once every player sent it the board's turns begin: Board.Start), PING, GAME_ROOM_OUT, and
// JOIN_OBSERVER/STARTOBSERVER for a watcher; it ends a room with GAME_END (the ranks from the seats' state)
// and writes the result into the players' records. Shapes: AppMGR's and GameController's handlers
// (ResponseGameUserInfo, ResponseGameRoomInfo, ResponseReadyToGo, ResponseGameEnd, ResponseReplayGameEnd).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public static partial class GameSocket
	{
		static void RegisterGameRoom()
		{
			// JOIN_GAME: the player takes the seat the matching gave it in the room FROM_LOBBY named.
			On(300010, (session, body) =>
			{
				long userId = body.Value<long?>("UserId") ?? 0;
				if (session.Player == null) session.Player = Account.FindById(userId);
				Room room = Room.Find(body.Value<int?>("RoomIdx") ?? -1);
				Seat seat = room != null && !room.Ended ? room.SeatOf(userId) : null;
				if (seat == null || seat.Computer || !room.Admits(seat, body.Value<string>("RoomKey")))
				{
					session.Send(300011, new JObject { ["Result"] = 0, ["UserId"] = userId });
					return;
				}
				seat.Session = session;
				// The deck's character card the client plays (its CharIdx).
				int charIdx = body.Value<int?>("CharIdx") ?? 0;
				if (charIdx > 0) seat.CharIdx = charIdx;
				session.Tag = room;
				session.Send(300011, new JObject { ["Result"] = 1, ["UserId"] = userId, ["RoomIdx"] = room.Id });
				session.Send(300021, room.JoinInfo(userId));
				if (room.Friendly != null) room.SendRoomInfo();
				else if (room.Seats.All(s => s.Computer || s.Session != null)) room.Open();
			});

			// JOIN_OBSERVER: a watcher of a room in play (the play list names them) gets its state and its packets.
			On(300020, (session, body) =>
			{
				long userId = body.Value<long?>("UserId") ?? 0;
				if (session.Player == null) session.Player = Account.FindById(userId);
				Room room = Room.Find(body.Value<int?>("RoomIdx") ?? -1);
				string key = body.Value<string>("RoomKey");
				if (room == null || room.Ended || (!string.IsNullOrEmpty(key) && key != room.Key))
				{
					session.Send(300011, new JObject { ["Result"] = 0, ["UserId"] = userId });
					return;
				}
				session.Tag = room;
				session.Send(300011, new JObject { ["Result"] = 1, ["UserId"] = userId, ["RoomIdx"] = room.Id });
				session.Send(300021, room.JoinInfo(userId));
				session.Send(300041, room.UserInfo());
				session.Send(301031, room.ConfigInfo());
				session.Send(300051, room.ReadyToGo());
				room.Watchers.Add(session);
			});

			// STARTOBSERVER: the watcher's board is laid; nothing to answer, its packets come as they go.
			On(300022, (session, body) => { });

			// GAME_START: the player's board is laid; when every player's is, the selection where the mode asks for one (Select.cs), then the turns.
			On(302010, (session, body) =>
			{
				Room room = Room.Of(session);
				Seat seat = room != null ? room.SeatOf(session) : null;
				if (seat == null || room.Ended) return;
				seat.State["GameStarted"] = true;
				if (!room.Playing && room.Seats.All(s => s.Computer || s.Session == null || (bool?)s.State["GameStarted"] == true))
				{
					room.Playing = true;
					Selection.Begin(room);
				}
			});

			// PING: the client's answer to the keep-alive (or its own after a quiet while); nothing to answer.
			On(999999, (session, body) => { });

			// GAME_ROOM_OUT: the player leaves the room (a cancel before the start, or the way out after the result).
			On(300030, (session, body) =>
			{
				Room room = Room.Of(session);
				session.Send(300031, new JObject { ["Result"] = 1, ["UserId"] = body.Value<long?>("UserId") ?? 0 });
				if (room == null) return;
				room.Watchers.Remove(session);
				Seat seat = room.SeatOf(session);
				if (seat == null) return;
				seat.Session = null;
				// A player who leaves a room in play loses it: the others play on, the last one left wins.
				if (!room.Ended && room.Playing && !seat.Bankrupt)
				{
					seat.Bankrupt = true;
					if (room.Seats.Count(s => !s.Bankrupt) <= 1) room.End(30);
				}
				else if (room.Friendly != null && !room.Playing && !room.Ended) room.Friendly.Leave(room, seat);
				else if (!room.Playing && !room.Ended)
				{
					room.Ended = true;
					Server.Log("room " + room.Id + " closed before its start");
				}
			});
		}
	}

	public partial class Room
	{
		/// <summary>The JOIN_GAME answer (GameClient.ReceiveJoinGame reads RoomIdx and ServerId).</summary>
		public JObject JoinInfo(long userId)
		{
			return new JObject
			{
				["Result"] = 1, ["UserId"] = userId, ["RoomIdx"] = Id, ["RoomKey"] = Key, ["ServerId"] = 1, ["GameMode"] = GameMode,
				["Mode"] = GameMode, ["UserCnt"] = Seats.Count, ["LandSize"] = (int?)Setting["MapSize"] ?? 0, ["StageIdx"] = StageIdx,
				["PlayMode"] = 0, ["SubMode"] = 0, ["UseChance"] = 0,
				["FriendBattleCnt"] = Account.FriendBattles(userId),
			};
		}

		/// <summary>Every player is in: the room's user info, config and ready-to-go, after which the clients load the board.</summary>
		public void Open()
		{
			if (Record.Count > 0) return;
			Started = DateTime.Now;
			foreach (Seat seat in Seats)
			{
				seat.Money = (long?)Setting["StartMoney"] ?? 0;
				seat.Pos = 0;
			}
			TurnLimit = (int?)Setting["LimitOfTurns"] ?? 0;
			Current = Seats.OrderBy(s => s.Order).First();
			Send(300041, UserInfo());
			Send(301031, ConfigInfo());
			Send(300051, ReadyToGo());
			// A room of computer players only has nobody to send GAME_START: its turns begin at once.
			if (Seats.All(s => s.Computer))
			{
				Playing = true;
				Board.Start(this);
			}
		}

		/// <summary>GAME_USER_INFO (ResponseGameUserInfo).</summary>
		public JObject UserInfo()
		{
			JArray users = new JArray();
			foreach (Seat seat in Seats.OrderBy(s => s.Order))
			{
				Account a = seat.Player;
				users.Add(new JObject
				{
					["UserId"] = seat.UserId, ["Num"] = seat.Order, ["Nickname"] = seat.Nickname ?? "", ["ProfileImg"] = "", ["Team"] = seat.Team,
					["Rank"] = 0, ["BattlePt"] = a != null ? a.BattlePoint : 0, ["CharIdx"] = seat.CharIdx, ["CharLevel"] = seat.CharLevel,
					["CharType"] = seat.CharType, ["DiceIdx"] = seat.DiceIdx, ["DiceLevel"] = 1, ["Level"] = a != null ? a.Level : 1, ["Master"] = 0, ["Ready"] = 2,
					["Win10"] = a != null ? a.PvpWins : 0, ["WinBank10"] = a != null ? a.PvpWinsBankrupt : 0, ["WinMomo10"] = a != null ? a.PvpWinsMonopoly : 0,
					["ContWin10"] = a != null ? a.PvpWinStreak : 0, ["Lose10"] = a != null ? a.PvpLoses : 0,
					["WinS"] = a != null ? a.PvpWins : 0, ["WinBankS"] = a != null ? a.PvpWinsBankrupt : 0, ["WinMonoS"] = a != null ? a.PvpWinsMonopoly : 0,
					["LoseS"] = a != null ? a.PvpLoses : 0, ["ConstWinS"] = a != null ? a.PvpWinStreak : 0, ["ConstWin"] = a != null ? a.PvpWinStreak : 0,
					["Nation"] = a != null ? a.Nation ?? "" : "", ["CostumeIdx"] = 0, ["CostumeLevel"] = 0, ["CostumeActPRSkill"] = 0,
					["Oparts"] = new JArray(), ["Heros"] = new JArray(), ["NpcHeros"] = new JArray(),
				});
			}
			return new JObject
			{
				["RoomIdx"] = Id, ["MapIdx"] = MapIdx, ["MapSize"] = (int?)Setting["MapSize"] ?? 0, ["Mode"] = GameMode, ["ChapterId"] = ChapterId,
				["StageLevel"] = (int?)Setting["StageNum"] ?? 0, ["UserCnt"] = Seats.Count, ["Users"] = users,
			};
		}

		/// <summary>GAME_ROOM_CONFIG_INFO (ResponseGameRoomInfo): the turns, the lands and the players as they stand.</summary>
		public JObject ConfigInfo()
		{
			JArray lands = new JArray();
			foreach (JObject slot in Slots.OfType<JObject>())
			{
				int id = (int)slot["SlotIndex"];
				long owner;
				int level;
				Owner.TryGetValue(id, out owner);
				Level.TryGetValue(id, out level);
				lands.Add(new JObject
				{
					["Id"] = id, ["BlockIdx"] = slot["BlockIdx"], ["ColorIdx"] = slot["ColorIdx"] ?? -1, ["OwnerId"] = owner, ["BuildLevel"] = level,
					["ConstLevel"] = level, ["CntTimes"] = 0, ["Destroyed"] = 0, ["Lock"] = 0, ["Toll"] = 0, ["GrowCapaCost"] = 0, ["GrowToll"] = 0, ["HeroBuf"] = 0,
				});
			}
			JArray users = new JArray();
			foreach (Seat seat in Seats.OrderBy(s => s.Order))
				users.Add(new JObject
				{
					["Id"] = seat.UserId, ["Money"] = seat.Money, ["Pos"] = seat.Pos, ["TeamId"] = seat.Team, ["Bankrupt"] = seat.Bankrupt ? 1 : 0,
					["HasPlague"] = 0, ["GoldKey"] = new JArray(), ["Heros"] = new JArray(), ["NpcHeros"] = new JArray(),
				});
			return new JObject
			{
				["RoomIdx"] = Id, ["Mode"] = GameMode, ["UserCnt"] = Seats.Count, ["LandSize"] = (int?)Setting["MapSize"] ?? 0,
				["Turn"] = Turn, ["TurnCount"] = TurnLimit, ["MiddleTurn"] = 0, ["EndTurn"] = TurnLimit,
				["BuildMaxLevel"] = Setting["BuildMaxLevel"] ?? 0, ["BuildingStyle"] = Setting["BuildingStyle"] ?? 0, ["CapitalType"] = Setting["CapitalType"] ?? 0,
				["BuildStepType"] = 0, ["UseChance"] = 0, ["RewardPt"] = 0, ["ClearCondition"] = "",
				["Created"] = new JObject { ["Lands"] = lands, ["Users"] = users },
				["Event"] = new JObject { ["Created"] = Events != null ? Events.DeepClone() : new JArray() },
			};
		}

		/// <summary>GAME_READY_TO_GO (ResponseReadyToGo): the map's slots and setting, the turn order.</summary>
		public JObject ReadyToGo()
		{
			JArray maps = new JArray();
			foreach (JObject slot in Slots.OfType<JObject>())
			{
				int id = (int)slot["SlotIndex"];
				long owner;
				int level;
				Owner.TryGetValue(id, out owner);
				Level.TryGetValue(id, out level);
				maps.Add(new JObject { ["SlotIndex"] = id, ["BlockIdx"] = slot["BlockIdx"], ["ColorIdx"] = slot["ColorIdx"] ?? -1, ["Owner"] = owner, ["BuildLevel"] = level });
			}
			JArray order = new JArray();
			foreach (Seat seat in Seats.OrderBy(s => s.Order))
				order.Add(new JObject
				{
					["UserId"] = seat.UserId, ["UserTurn"] = seat.Order, ["DiceNum"] = seat.Order, ["TeamId"] = seat.Team,
					["SalaryMoney"] = (long?)Setting["StartPoint_GetMoney"] ?? 0,
				});
			Seat first = Seats.OrderBy(s => s.Order).First();
			return new JObject
			{
				["GameMode"] = GameMode, ["Mode"] = GameMode, ["RoomIdx"] = Id, ["StageId"] = StageIdx, ["BoardFile"] = BoardFile ?? "",
				["BoardBg"] = (string)Setting["RES_MapBG"] ?? "", ["ChallengeIdx"] = ChallengeIdx, ["ChallengeKind"] = ChallengeKind, ["ChallengeType"] = ChallengeType,
				["CurStageLevel"] = (int?)Setting["StageNum"] ?? 0, ["UserStageLevel"] = (int?)Setting["StageNum"] ?? 0, ["Foothold"] = 0,
				["MaxTurnCount"] = TurnLimit, ["MiddleTurn"] = 0, ["EndTurn"] = TurnLimit, ["TurnCount"] = TurnLimit,
				["NeedSelectType"] = NeedSelectType, ["PlayMode"] = 0, ["SubMode"] = 0, ["UserId"] = first.UserId,
				["FirstUserId"] = first.UserId, ["FirstUserTurn"] = first.Order, ["PlayersOrder"] = order, ["Maps"] = maps,
				["Settings"] = new JArray(Setting.DeepClone()),
				["AddChar"] = new JArray(), ["AddDice"] = new JArray(), ["AddHeros"] = new JArray(), ["AddCostume"] = new JArray(),
			};
		}

		/// <summary>
		/// GAME_END: the ranks (the seats' Rank when the turns gave them, else the players left before the
		/// bankrupt ones, by money), the players' records, and the replay's end packet (REPLAY_GAME_END).
		/// </summary>
		void Finish(int winType)
		{
			if (Ended) return;
			Ended = true;
			Playing = false;
			if (Seats.Any(s => s.Rank <= 0))
			{
				int rank = 1;
				foreach (Seat seat in Seats.OrderBy(s => s.Bankrupt ? 1 : 0).ThenByDescending(s => s.Money))
					seat.Rank = rank++;
			}
			BattleIdx = Battles.Next();
			JArray users = new JArray();
			JArray replayUsers = new JArray();
			foreach (Seat seat in Seats.OrderBy(s => s.Rank))
			{
				int points = Battles.Points(seat.Rank, Seats.Count);
				users.Add(new JObject { ["UserId"] = seat.UserId, ["Rank"] = seat.Rank, ["Team"] = seat.Team, ["GetCrown"] = points, ["DefCrown"] = 0 });
				replayUsers.Add(new JObject
				{
					["UserId"] = seat.UserId, ["Nickname"] = seat.Nickname ?? "", ["Rank"] = seat.Rank, ["Team"] = seat.Team, ["CharIdx"] = seat.CharIdx,
					["CharLevel"] = seat.CharLevel, ["DiceIdx"] = seat.DiceIdx, ["DiceLevel"] = 1, ["Capital"] = seat.Money, ["GetCrown"] = points,
					["GetDefCrown"] = 0, ["Crown"] = seat.Player != null ? seat.Player.BattlePoint + points : 0, ["Connected"] = seat.Session != null ? 1 : 0,
					["PlayerType"] = seat.Computer ? 1 : 0, ["Heros"] = new JArray(), ["Missions"] = new JArray(), ["Oparts"] = new JArray(), ["Reward"] = new JArray(),
				});
			}
			Send(300073, new JObject { ["BattleIdx"] = BattleIdx, ["Team"] = 0, ["WinMissionIdx"] = 0, ["WinType"] = winType, ["Users"] = users });
			Seat host = Seats.FirstOrDefault(s => !s.Computer) ?? Seats[0];
			Seat ai = Seats.FirstOrDefault(s => s.Computer);
			// The replay's end: kept, not sent (ResponseReplayGameEnd, which a replay's GameEndRecv reads).
			Record.Add(new RoomPacket
			{
				ActTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff", System.Globalization.CultureInfo.InvariantCulture), Cmd = 900040,
				Packet = new JObject
				{
					["GameMode"] = GameMode, ["ChapterIdx"] = ChapterId, ["StageIdx"] = StageIdx, ["MapSize"] = (int?)Setting["MapSize"] ?? 0,
					["RoomIdx"] = Id, ["ServerIdx"] = 1, ["ServerIp"] = "127.0.0.1", ["ServerPort"] = Server.GamePort, ["PlayerCnt"] = Seats.Count,
					["PlayAi"] = PlayAI, ["AIUserId"] = ai != null ? ai.UserId : 0, ["AINickname"] = ai != null ? ai.Nickname : "",
					["UserId"] = host.UserId, ["Team"] = 0, ["Turns"] = Turn, ["WinType"] = winType, ["WinMissionIdx"] = 0, ["ChallengeIdx"] = ChallengeIdx,
					["StartTime"] = (int)(Started - new DateTime(1970, 1, 1)).TotalSeconds, ["EndTime"] = (int)(DateTime.Now - new DateTime(1970, 1, 1)).TotalSeconds,
					["Users"] = replayUsers,
				}.ToString(Newtonsoft.Json.Formatting.None),
			});
			foreach (Seat seat in Seats)
				if (seat.Player != null) seat.Player.RecordBattle(this, seat, winType);
			Server.Log("room " + Id + " ended (win type " + winType + "): " + string.Join(", ", Seats.OrderBy(s => s.Rank).Select(s => s.Rank + ". " + s.Nickname + " " + s.Money)));
			Server.Log("room " + Id + ": its replay is the file " + Replays.File(this));
		}
	}
}
