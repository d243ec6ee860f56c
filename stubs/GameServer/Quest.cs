// The game server's plain stand-in: the daily quests (/quest/current, /quest/reward, /quest/changeSlot). A
// player has three quest slots holding rows of the DailyQuest table (the first three at the start). A quest's
// count is what the stand-in counts of its kind: the table names none, so each is of the only kind
// Quest_kinds has (1), counting the player's logins, as missions of kind 1 do. A quest whose count reached its
// QuestCnt is claimable (state 1) until its reward is taken (state 2: the row's reward goes to the player, its
// quest points to the quest ticket). A slot may be changed to the next row after its own (going round) that no
// slot holds, QUEST_REFRESH_LIMIT (System table) times a day. The ticket's chest is the first SpecialReward row that asks quest points; once the
// points reach what it asks (UpGrade), /quest/qpreward opens it: the points it asks are spent and the chest's
// contents are given, the RewardChest rows of its index (RewardIdx), each drawn with its ResultItemEProb percent.
// Shapes: WebResponseQuestList (questdaily, quest, rewards: IngameResultRewardItem).
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public static partial class Http
	{
		static void RegisterQuest()
		{
			Bundle("ui/prefab/lobby/panel(lobby_ui_quest)", "ui/prefab/popup/ui_refreashquestpopup", "ui/prefab/lobby/panel(lobby_ui_shop_gacha)");
			On("/quest/current", r => r.Player == null ? Fail(110, "not logged in") : new JObject
			{
				["questdaily"] = new JObject { ["current"] = new JArray(r.Player.QuestSlots().Select(s => r.Player.QuestJson(s))) },
				["quest"] = r.Player.QuestTicket(),
			});
			On("/quest/reward", r =>
			{
				if (r.Player == null) return Fail(110, "not logged in");
				Account.QuestSlot slot = r.Player.QuestSlots().FirstOrDefault(s => s.SlotIdx == r.Get<int>("SlotIdx"));
				if (slot == null) return Fail(160, "no such quest slot");
				JObject quest = r.Player.QuestJson(slot);
				if (quest.Value<int>("State") != 1) return Fail(161, "the quest is not done or already rewarded");
				JObject row = Tables.Row("DailyQuest", "QuestIdx", slot.QuestIdx);
				r.Player.Reward(row.Value<int>("RewardType"), row.Value<int>("RewardIdx"), row.Value<int>("RewardCnt"));
				r.Player.QuestPoints += row.Value<int>("RewardQP");
				slot.Rewarded = true;
				return r.Player.WithCommon(new JObject
				{
					["questdaily"] = new JObject { ["updated"] = new JArray(r.Player.QuestJson(slot)) }, ["quest"] = r.Player.QuestTicket(),
				});
			});
			On("/quest/qpreward", r =>
			{
				if (r.Player == null) return Fail(110, "not logged in");
				JObject chest = Account.QuestChest();
				if (chest == null) return Fail(164, "no quest chest");
				if (r.Player.QuestPoints < chest.Value<int>("UpGrade")) return Fail(165, "the quest chest asks more quest points");
				r.Player.QuestPoints -= chest.Value<int>("UpGrade");
				JArray rewards = new JArray();
				foreach (JObject row in Tables.Rows("PVPMode/RewardChest").OfType<JObject>().Where(c => c.Value<int>("ChestIdx") == chest.Value<int>("RewardIdx")))
				{
					if (questRandom.Next(100) >= row.Value<int>("ResultItemEProb")) continue;
					r.Player.Reward(row.Value<int>("ResultItemType"), row.Value<int>("ResultItemIdx"), row.Value<int>("ResultItemCnt"));
					rewards.Add(new JObject { ["ItemType"] = row["ResultItemType"], ["ItemIdx"] = row["ResultItemIdx"], ["ItemCnt"] = row["ResultItemCnt"] });
				}
				return r.Player.WithGoods(new JObject { ["quest"] = r.Player.QuestTicket(), ["rewards"] = rewards });
			});
			On("/quest/changeSlot", r =>
			{
				if (r.Player == null) return Fail(110, "not logged in");
				Account.QuestSlot slot = r.Player.QuestSlots().FirstOrDefault(s => s.SlotIdx == r.Get<int>("SlotIdx"));
				if (slot == null) return Fail(160, "no such quest slot");
				JObject limit = Tables.Row("System", "ID", "QUEST_REFRESH_LIMIT");
				if (limit != null && r.Player.QuestChanges >= limit.Value<int>("val")) return Fail(162, "no quest change left today");
				List<JObject> rows = Tables.Rows("DailyQuest").OfType<JObject>().ToList();
				int at = rows.FindIndex(q => q.Value<int>("QuestIdx") == slot.QuestIdx);
				JObject other = rows.Skip(at + 1).Concat(rows.Take(at + 1))
					.FirstOrDefault(q => r.Player.QuestSlots().All(s => s.QuestIdx != q.Value<int>("QuestIdx")));
				if (other == null) return Fail(163, "no other quest");
				slot.QuestIdx = other.Value<int>("QuestIdx");
				slot.Rewarded = false;
				r.Player.QuestChanges++;
				return new JObject
				{
					["questdaily"] = new JObject { ["updated"] = new JArray(r.Player.QuestJson(slot)) }, ["quest"] = r.Player.QuestTicket(),
				};
			});
		}
	}

	public static partial class Http
	{
		static readonly Random questRandom = new Random();
	}

	public partial class Account
	{
		/// <summary>A quest slot: the DailyQuest row it holds and whether its reward was taken.</summary>
		public class QuestSlot
		{
			public int SlotIdx;
			public int QuestIdx;
			public bool Rewarded;
		}

		public List<QuestSlot> Quests;
		public DateTime QuestDay;
		public int QuestPoints;
		public int QuestChanges;

		/// <summary>Today's three slots (new ones, holding the table's first three rows, on a new day).</summary>
		public List<QuestSlot> QuestSlots()
		{
			if (Quests == null || QuestDay != DateTime.Today)
			{
				QuestDay = DateTime.Today;
				QuestChanges = 0;
				Quests = Tables.Rows("DailyQuest").OfType<JObject>().Take(3)
					.Select((q, i) => new QuestSlot { SlotIdx = i + 1, QuestIdx = q.Value<int>("QuestIdx") }).ToList();
			}
			return Quests;
		}

		/// <summary>A slot in DailyQuestData's shape.</summary>
		public JObject QuestJson(QuestSlot slot)
		{
			JObject row = Tables.Row("DailyQuest", "QuestIdx", slot.QuestIdx);
			int need = row != null ? row.Value<int>("QuestCnt") : 0;
			int count = Math.Min(MissionCount(1), need);
			return new JObject
			{
				["SlotIdx"] = slot.SlotIdx, ["QuestIdx"] = slot.QuestIdx, ["KindIdx"] = 1, ["AchieveCnt"] = need, ["CurrentCnt"] = count,
				["NoticeState"] = 0, ["State"] = slot.Rewarded ? 2 : count >= need ? 1 : 0,
			};
		}

		/// <summary>The quest ticket's chest: the first SpecialReward row that asks quest points (null when none does).</summary>
		public static JObject QuestChest()
		{
			return Tables.Rows("SpecialReward").OfType<JObject>().FirstOrDefault(c => c.Value<int>("UpGrade") > 0);
		}

		/// <summary>The quest ticket in WebResponseQuestList.QuestData's shape.</summary>
		public JObject QuestTicket()
		{
			QuestSlots();
			JObject chest = QuestChest();
			return new JObject
			{
				["CurQp"] = QuestPoints, ["ChangeCnt"] = QuestChanges, ["StageLevel"] = 1,
				["RewardIdx"] = chest != null ? chest.Value<int>("RewardIdx") : 0,
				["RemainTime"] = (int)(DateTime.Today.AddDays(1) - DateTime.Now).TotalSeconds,
			};
		}
	}
}
