// The game server's plain stand-in: the matching of the story and the challenge on the lobby socket (JOIN_LOBBY
// with GameMode STORY or CHALLENGE; Matching.cs asks here first). A story game is played on the stage that
// /stage/start began (the player's PlayingStage: StoryStage's StageFileName) against the stage's own computer
// players (the StoryMode PlayerInfo rows of the stage: CharType 2 a hero, 3 an NPC); a challenge game on the map
// of the run's next stage (ChallengeStage's StageFileName at CurWinCount + 1) against one of the stand-in's
// computer players. Either is a room on the game socket (Room.cs, GameRoom.cs) with the map's slots and setting
// (SlotData tables), which FROM_LOBBY names; the board's turns play it (Board*.cs).
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public static partial class LobbySocket
	{
		/// <summary>A story or challenge match for that request, made at once (false: not a mode of this file, or
		/// nothing to play: no stage started, no run joined).</summary>
		static bool MatchMode(Session session, Account player, string mode, JObject body)
		{
			if (player == null) return false;
			if (mode == "FRIENDLY") return FriendlyLobby(session, player, body);
			Room room;
			if (mode == "STORY") room = StoryRoom(player);
			else if (mode == "CHALLENGE") room = ChallengeRoom(player, body.Value<int?>("ChallengeIdx") ?? -1);
			else return false;
			if (room == null) return false;
			queue.RemoveAll(w => w.Session == session);
			session.Send(200011, new JObject { ["Result"] = 1 });
			Rooms.Order(room);
			long[] others = room.Seats.Where(s => s.Player != player).Select(s => s.UserId).ToArray();
			session.Send(200021, new JObject
			{
				["BattleIp"] = "127.0.0.1", ["BattlePort"] = Server.GamePort, ["IsPlaying"] = 0, ["RoomIdx"] = room.Id, ["MapIdx"] = room.MapIdx,
				["MatchedUserId"] = others.FirstOrDefault(), ["MaxUserCnt"] = room.Seats.Count, ["MatchedUserIds"] = new JArray(others),
			});
			Server.Log("matching: " + mode + " room " + room.Id + " (stage " + room.StageIdx + ", " + room.BoardFile + "): " + string.Join(" vs ", room.Seats.Select(s => s.Nickname)));
			return true;
		}

		// The story stage the player started, with the stage's computer players.
		static Room StoryRoom(Account player)
		{
			JObject stage = player.PlayingStage > 0 ? Tables.Row("StoryStage", "StageIDX", player.PlayingStage) : null;
			if (stage == null) return null;
			Room room = Rooms.OnMap("STORY", (int)stage["StageIDX"], (string)stage["StageFileName"]);
			room.Seats.Add(Rooms.SeatOf(player));
			int k = 0;
			foreach (JObject enemy in Tables.Rows("PlayerInfo").OfType<JObject>().Where(p => (int)p["Index"] == room.StageIdx && (int)p["CharType"] != 1))
			{
				Seat seat = Rooms.SeatOf(Battles.Computers[k++ % Battles.Computers.Count], room.Seats[0]);
				seat.CharIdx = (int)enemy["CharacterId"];
				seat.CharType = (int)enemy["CharType"];
				room.Seats.Add(seat);
			}
			return room.Seats.Count > 1 ? room : null;
		}

		// The challenge run's next stage, against a computer player (the next one of the stand-in's for each win).
		static Room ChallengeRoom(Account player, int challengeIdx)
		{
			JObject run = player.ChallengeRun(challengeIdx);
			if (run == null) return null;
			int wins = (int)run["CurWinCount"];
			List<JObject> stages = Tables.Rows("ChallengeStage").OfType<JObject>().Where(s => (int)s["ChallengeKindIdx"] == challengeIdx).OrderBy(s => (int)s["WinCount"]).ToList();
			JObject stage = stages.FirstOrDefault(s => (int)s["WinCount"] == wins + 1) ?? stages.LastOrDefault();
			if (stage == null) return null;
			Room room = Rooms.OnMap("CHALLENGE", (int)stage["StageIdx"], (string)stage["StageFileName"]);
			JObject kind = Tables.Row("ChallengeKind", "ChallengeKindIdx", challengeIdx);
			room.ChallengeIdx = challengeIdx;
			room.ChallengeKind = challengeIdx;
			room.ChallengeType = kind != null ? (string)kind["ChallengeType"] : "";
			room.Seats.Add(Rooms.SeatOf(player));
			room.Seats.Add(Rooms.SeatOf(Battles.Computers[wins % Battles.Computers.Count], room.Seats[0]));
			return room;
		}
	}

	public static partial class Rooms
	{
		/// <summary>A room of that mode on that stage's map file: the map's slots and setting (SlotData tables).</summary>
		public static Room OnMap(string mode, int stageIdx, string boardFile)
		{
			Room room = Room.Create();
			room.GameMode = mode;
			room.StageIdx = stageIdx;
			room.BoardFile = boardFile;
			LayMap(room);
			return room;
		}
	}

	public partial class Room
	{
		/// <summary>A challenge room's challenge (ChallengeKind's index and type; -1 and "" for the other modes).</summary>
		public int ChallengeIdx = -1;
		public int ChallengeKind = -1;
		public string ChallengeType = "";
	}
}
