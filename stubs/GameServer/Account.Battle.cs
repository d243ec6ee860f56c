// The game server's plain stand-in: a player's PvP record (the matches it played through the game socket's rooms,
// each with its room, which a kept one keeps what its replay, reward and end read of: Account.State.cs; wins by
// kind, losses, streaks, the battle points they gave, the rewards claimed), and the stand-in's own computer
// players, whom the PvP matching seats against a player.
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
		/// <summary>The mystery keys the match gives (PvpStage's MysteryKey, and a run of wins' MysteryKeyBonus).</summary>
		public int GetKey;
		/// <summary>A win's run of wins so far (WinsCount) and the gold that run adds (WinsBonus, in GetGold).</summary>
		public int WinsCount;
		public int WinsBonus;
		/// <summary>The result's Reward list: a won match's chest (Account.Chests.cs), if a slot was free.</summary>
		public JArray Reward = new JArray();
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
			// A win's run of wins: the SuccessiveWinGold row of the most wins it has reached adds its GoldRatio (percent) of
			// the match's gold and its MysteryKeyBonus.
			JObject run = win ? Tables.Rows("SuccessiveWinGold").OfType<JObject>().Where(w => (int)w["WinCnt"] <= PvpWinStreak).OrderBy(w => (int)w["WinCnt"]).LastOrDefault() : null;
			int bonus = run != null ? gold * ((int)run["GoldRatio"] - 100) / 100 : 0;
			keys += run != null ? (int)run["MysteryKeyBonus"] : 0;
			Battles.Add(new BattleRecord
			{
				BattleIdx = room.BattleIdx, Room = room, UserId = UserId, Rank = seat.Rank, Win = win, WinType = winType, GetPoint = points,
				GetGold = gold + bonus, GetExp = win ? 20 : 10, GetKey = keys, WinsCount = win ? PvpWinStreak : 0, WinsBonus = bonus,
				Reward = win ? GiveChest(room.StageIdx) : new JArray(),
			});
		}

		/// <summary>When the balloon now charging began (null while the balloons are at their limit).</summary>
		public DateTime? BalloonCharging;

		/// <summary>The balloons a PvP match takes come back one every ENERGY_RECOVERY_PERIOD_MINUTE while below
		/// ENERGY_RECOVERY_LIMIT (System): those due are given; the seconds to the next (CloverChargeTime), 0 at the limit.</summary>
		public int BalloonChargeTime()
		{
			JObject limitRow = Tables.Row("System", "ID", "ENERGY_RECOVERY_LIMIT"), periodRow = Tables.Row("System", "ID", "ENERGY_RECOVERY_PERIOD_MINUTE");
			int limit = limitRow != null ? (int)limitRow["val"] : 0, period = periodRow != null ? (int)periodRow["val"] * 60 : 0;
			if (Clover < limit && period > 0)
			{
				DateTime since = BalloonCharging ?? DateTime.Now;
				int due = Math.Min(limit - Clover, (int)(DateTime.Now - since).TotalSeconds / period);
				Clover += due;
				BalloonCharging = since.AddSeconds(due * period);
			}
			if (Clover >= limit || period <= 0)
			{
				BalloonCharging = null;
				return 0;
			}
			return Math.Max(1, period - (int)(DateTime.Now - BalloonCharging.Value).TotalSeconds);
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
