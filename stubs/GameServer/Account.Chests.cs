// The game server's plain stand-in: a player's reward chests. A PvP match won gives one of the stage's chests
// (PvpWinRewardChest's rows, by their ItemProb) into the first free of the player's five slots (none when all are
// taken). A chest is opened (its UnlockTimeM starts) one at a time; its reward (the RewardChest rows of its index,
// each by its ResultItemEProb percent) is taken once its time is over, or before for gems or keys: a
// RewardChestFastComplete row's GoodsCntByTimeUnit for each TimeUnit (minutes) left, of its goods. The first chest
// (the one the chest tutorial opens with keys) opens free of keys (FreeOpen).
// Shapes: WebResponseChestReady (chestready's current and updated: ChestReadyData; rewards: IngameResultRewardItem).
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	/// <summary>A reward chest in a player's slot.</summary>
	public class Chest
	{
		public int UserChestIdx;
		public int SlotIdx;
		public int StageIdx;
		/// <summary>The chest's item (PvpWinRewardChest's ItemIdx, RewardChest's ChestIdx).</summary>
		public int ChestIdx;
		public int FreeOpen;
		public DateTime Given = DateTime.Now;
		/// <summary>When it was opened (its time started), or null while it waits in its slot.</summary>
		public DateTime? Opened;
	}

	public partial class Account
	{
		public const int ChestSlots = 5;
		public readonly List<Chest> Chests = new List<Chest>();
		/// <summary>The chests given so far (chestRewardCnt; the last one's UserChestIdx).</summary>
		public int ChestsGiven;
		static readonly Random chestRandom = new Random();

		/// <summary>A won match's chest of that stage into the first free slot; the result's Reward list (empty when none).</summary>
		public JArray GiveChest(int stageIdx)
		{
			List<JObject> rows = Tables.Rows("PvpWinRewardChest").OfType<JObject>().Where(c => (int)c["StageIDX"] == stageIdx).ToList();
			int slot = Enumerable.Range(1, ChestSlots).FirstOrDefault(s => Chests.All(c => c.SlotIdx != s));
			if (rows.Count == 0 || slot == 0) return new JArray();
			int roll = chestRandom.Next(Math.Max(1, rows.Sum(c => (int?)c["ItemProb"] ?? 0)));
			JObject row = rows.FirstOrDefault(c => (roll -= (int?)c["ItemProb"] ?? 0) < 0) ?? rows[0];
			ChestsGiven++;
			Chests.Add(new Chest { UserChestIdx = ChestsGiven, SlotIdx = slot, StageIdx = stageIdx, ChestIdx = (int)row["ItemIdx"], FreeOpen = ChestsGiven == 1 ? 1 : 0 });
			return new JArray(new JObject { ["ItemIdx"] = row["ItemIdx"], ["ItemCnt"] = 1, ["ItemType"] = row["ItemType"] });
		}

		public Chest FindChest(int userChestIdx)
		{
			return Chests.FirstOrDefault(c => c.UserChestIdx == userChestIdx);
		}

		/// <summary>The chest's reward given (the RewardChest rows of its index, each by its ResultItemEProb percent) and its
		/// slot freed; the rewards in IngameResultRewardItem's shape.</summary>
		public JArray TakeChest(Chest chest)
		{
			Chests.Remove(chest);
			JArray rewards = new JArray();
			foreach (JObject row in Tables.Rows("RewardChest").OfType<JObject>().Where(c => (int)c["ChestIdx"] == chest.ChestIdx))
			{
				if (chestRandom.Next(100) >= ((int?)row["ResultItemEProb"] ?? 100)) continue;
				Reward((int)row["ResultItemType"], (int)row["ResultItemIdx"], (int)row["ResultItemCnt"]);
				rewards.Add(new JObject { ["ItemIdx"] = row["ResultItemIdx"], ["ItemCnt"] = row["ResultItemCnt"], ["ItemType"] = row["ResultItemType"] });
			}
			return rewards;
		}

		/// <summary>The seconds the chest has still to wait: its whole UnlockTimeM until it is opened, 0 once its time is over.</summary>
		public static int ChestTimeLeft(Chest chest)
		{
			JObject row = Tables.Rows("PvpWinRewardChest").OfType<JObject>().FirstOrDefault(c => (int)c["ItemIdx"] == chest.ChestIdx);
			int whole = row != null ? ((int?)row["UnlockTimeM"] ?? 0) * 60 : 0;
			if (chest.Opened == null) return whole;
			return Math.Max(0, whole - (int)(DateTime.Now - chest.Opened.Value).TotalSeconds);
		}

		/// <summary>The price of taking the chest's reward now, in that goods (RewardChestFastComplete's row of it).</summary>
		public static int ChestPrice(Chest chest, int goods)
		{
			JObject row = Tables.Rows("RewardChestFastComplete").OfType<JObject>().FirstOrDefault(c => (int)c["PayGoodsTypeIdx"] == goods);
			if (row == null || (goods == Key && chest.FreeOpen != 0)) return 0;
			int unit = Math.Max(1, (int)row["TimeUnit"] * 60);
			return (ChestTimeLeft(chest) + unit - 1) / unit * (int)row["GoodsCntByTimeUnit"];
		}

		/// <summary>ChestReadyData: State 0 waiting, 1 opened and counting, 2 its time over, 3 taken (its slot free).</summary>
		public static JObject ChestJson(Chest chest, bool taken = false)
		{
			int left = ChestTimeLeft(chest);
			int state = taken ? 3 : chest.Opened == null ? 0 : left > 0 ? 1 : 2;
			return new JObject
			{
				["UserChestIdx"] = chest.UserChestIdx, ["SlotIdx"] = chest.SlotIdx, ["StageIdx"] = chest.StageIdx, ["ChestIdx"] = chest.ChestIdx,
				["State"] = state, ["StartTime"] = (int)(chest.Given - new DateTime(1970, 1, 1)).TotalSeconds,
				["OpenTime"] = chest.Opened != null ? (int)(chest.Opened.Value - new DateTime(1970, 1, 1)).TotalSeconds : 0,
				["LimitTime"] = left, ["FreeOpen"] = chest.FreeOpen,
			};
		}

		/// <summary>WebResponseChestReady: the chests in their slots, the ones this answer changed, and the rewards it gave.</summary>
		public JObject ChestReady(JArray updated, JArray rewards)
		{
			return new JObject
			{
				["chestready"] = new JObject { ["current"] = new JArray(Chests.Select(c => ChestJson(c))), ["updated"] = updated ?? new JArray() },
				["rewards"] = rewards ?? new JArray(), ["chestRewardCnt"] = ChestsGiven,
			};
		}
	}
}
