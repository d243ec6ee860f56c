// The game server's plain stand-in: a player's PvP record while the stand-in runs (the matches it played
// through the game socket's rooms: wins by kind, losses, streaks, the battle points they gave, the rewards
// claimed), and the stand-in's own computer players, whom the PvP matching seats against a player.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	/// <summary>One match in a player's record.</summary>
	public class BattleRecord
	{
		public int BattleIdx;
		public Room Room;
		public long UserId;
		public int Rank;
		public bool Win;
		public int WinType;
		public int GetPoint;
		public int GetGold;
		public int GetExp;
		/// <summary>The mystery keys the match gives (PvpStage's MysteryKey).</summary>
		public int GetKey;
		public bool Rewarded;
		public DateTime Ended = DateTime.Now;
	}

	public partial class Account
	{
		public int PvpWins;
		public int PvpWinsBankrupt;
		public int PvpWinsMonopoly;
		public int PvpLoses;
		public int PvpWinStreak;
		public int PvpLoseStreak;
		public int PvpMaxStreak;
		public readonly List<BattleRecord> Battles = new List<BattleRecord>();

		/// <summary>The room's result for this player: the record, the battle points, the gold and the keys it gives.</summary>
		public void RecordBattle(Room room, Seat seat, int winType)
		{
			bool win = seat.Rank == 1;
			// A story or challenge game counts in no PvP record and gives no points or PvP gold (its mode's own end,
			// /stage/end or /challenge/end, counts it).
			if (room.GameMode != "PVP")
			{
				Battles.Add(new BattleRecord { BattleIdx = room.BattleIdx, Room = room, UserId = UserId, Rank = seat.Rank, Win = win, WinType = winType, GetExp = win ? 20 : 10 });
				return;
			}
			int points = GameServer.Battles.Points(seat.Rank, room.Seats.Count);
			int gold = GameServer.Battles.Gold(room, win);
			if (win)
			{
				PvpWins++;
				if (winType == 30) PvpWinsBankrupt++;
				if (winType == 11 || winType == 21) PvpWinsMonopoly++;
				PvpWinStreak++;
				PvpLoseStreak = 0;
				PvpMaxStreak = Math.Max(PvpMaxStreak, PvpWinStreak);
			}
			else
			{
				PvpLoses++;
				PvpLoseStreak++;
				PvpWinStreak = 0;
			}
			BattlePoint = Math.Max(0, BattlePoint + points);
			JObject stage = Tables.Row("PvpStage", "StageIDX", room.StageIdx);
			int keys = stage != null ? (int?)stage["MysteryKey"] ?? 0 : 0;
			Battles.Add(new BattleRecord { BattleIdx = room.BattleIdx, Room = room, UserId = UserId, Rank = seat.Rank, Win = win, WinType = winType, GetPoint = points, GetGold = gold, GetExp = win ? 20 : 10, GetKey = keys });
		}

		public BattleRecord Battle(int battleIdx)
		{
			return Battles.FirstOrDefault(b => b.BattleIdx == battleIdx);
		}

		/// <summary>UserPvpInfo's fields (the record the lobby and the PvP menu show).</summary>
		public JObject PvpInfo()
		{
			return new JObject
			{
				["ptBattle"] = BattlePoint, ["pvpCnt"] = PvpWins + PvpLoses, ["winCnt"] = PvpWins, ["failCnt"] = PvpLoses,
				["ruptcy"] = PvpWinsBankrupt, ["monopoly"] = PvpWinsMonopoly, ["streak"] = PvpWinStreak, ["arcStreak"] = PvpMaxStreak,
				["loseStreak"] = PvpLoseStreak, ["chapterId"] = "CHAPTER_WORLDHERO",
			};
		}
	}

	/// <summary>A computer player of the stand-in (the AI lists name them, the matching seats them).</summary>
	public class Computer
	{
		public long UserId;
		public string Nickname;
		public int Level;
		public int BattlePoint;
	}

	public static class Battles
	{
		static int nextIdx = 1;

		/// <summary>The stand-in's computer players.</summary>
		public static readonly List<Computer> Computers = new List<Computer>
		{
			new Computer { UserId = 900001, Nickname = "CPU-1", Level = 1, BattlePoint = 0 },
			new Computer { UserId = 900002, Nickname = "CPU-2", Level = 3, BattlePoint = 40 },
			new Computer { UserId = 900003, Nickname = "CPU-3", Level = 5, BattlePoint = 80 },
		};

		public static Computer FindComputer(long userId)
		{
			return Computers.FirstOrDefault(c => c.UserId == userId);
		}

		public static int Next()
		{
			// Past the battles that the kept players hold (a stand-in started again on its state file goes on from them).
			nextIdx = Math.Max(nextIdx, Account.All.SelectMany(a => a.Battles).Select(b => b.BattleIdx).DefaultIfEmpty(0).Max() + 1);
			return nextIdx++;
		}

		/// <summary>The battle points a rank gives: the winner gains, the others lose.</summary>
		public static int Points(int rank, int players)
		{
			return rank == 1 ? 10 : -5;
		}

		/// <summary>The gold a match gives: the stage's BasicGold, and its WinGold to the winner (PvpStage).</summary>
		public static int Gold(Room room, bool win)
		{
			JObject stage = Tables.Row("PvpStage", "StageIDX", room.StageIdx);
			int basic = stage != null ? (int?)stage["BasicGold"] ?? 0 : 0;
			int winGold = stage != null ? (int?)stage["WinGold"] ?? 0 : 0;
			return basic + (win ? winGold : 0);
		}
	}
}
