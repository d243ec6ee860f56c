// The game server's plain stand-in: the adventure paths (/adventure/*): Ruins, Space and Time (AdventureType 2, 1, 3)
// as the shipped Adventure table lists them. The list (each kind's state: 1 to start, 2 under way with its time
// left, 3 arrived; the travel time added up and the gold bar's step), the detail of one kind (its adventures and
// whether one is under way), the start (three characters and a dice sent out: the client's own check; the
// adventure's balloons, UseItemCnt, paid), the reward once arrived, or at once (Direct) for FastComplete's gems
// for the time left, drawn from the kind's reward table (SpaceReward, HistoricReward, TimeReward: DropArea the
// adventure) into the inventory, the characters and dice back home; the gold bar's step (GoldBarBonus) when the
// travel time reached it.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public static partial class Http
	{
		static readonly Random adventureRandom = new Random();

		static void RegisterAdventure()
		{
			// The adventure menu's screens.
			foreach (string screen in new[] { "menu", "menu_space", "menu_ruins", "menu_time", "start_popup", "DiceSelcet_popup", "Inventory" })
				Bundle("ui/prefab/lobby/panel(lobby_ui_adventure_" + screen + ")");
			Bundle("ui/prefab/lobby/panel(lobby_ui_goldbar_rewardlist)", "effect/fx_ui_subtract_jewel");
			On("/adventure/list", r => r.Player == null ? Fail(110, "not logged in") : AdventureList(r.Player));

			On("/adventure/detail", r =>
			{
				Account p = r.Player;
				if (p == null) return Fail(110, "not logged in");
				int type = r.Get<int>("AdventureType");
				JObject under = p.Adventure(type);
				JArray details = new JArray();
				foreach (JObject row in Tables.Rows("Adventure").OfType<JObject>().Where(a => (int)a["AdventureType"] == type))
				{
					bool out_ = under != null && (int)under["AdventureIdx"] == (int)row["Idx"];
					details.Add(new JObject
					{
						["AdventureIdx"] = row["Idx"], ["AdventureType"] = type, ["State"] = under == null ? 1 : 2, ["NextOpenTime"] = 0,
						["TravelTime"] = out_ ? Account.RemainTime(under) : (int)row["TravelTime"],
					});
				}
				return p.WithCommon(new JObject { ["adventures"] = Account.Current(details), ["week"] = (int)DateTime.Now.DayOfWeek });
			});

			On("/adventure/start", r =>
			{
				Account p = r.Player;
				if (p == null) return Fail(110, "not logged in");
				int type = r.Get<int>("AdventureType");
				JObject row = Tables.Row("Adventure", "Idx", r.Get<int>("AdventureIdx"));
				if (row == null || (int)row["AdventureType"] != type) return Fail(401, "no such adventure");
				if (p.Adventure(type) != null) return Fail(402, "an adventure of this kind is under way");
				List<int> chars = JsonConvert.DeserializeObject<List<int>>(r.Get<string>("UserCharIdxs") ?? "[]");
				List<JObject> cards = chars.Select(p.Char).ToList();
				JObject dice = p.Dice(r.Get<int>("UserDiceIdx"));
				if (cards.Count != 3 || cards.Any(c => c == null) || dice == null) return Fail(403, "three characters and a dice go out");
				if (cards.Any(c => (int?)c["Adventure"] > 0) || (int?)dice["Adventure"] > 0) return Fail(404, "already out on an adventure");
				int balloons = (int?)row["UseItemCnt"] ?? 0;
				if (p.Clover < balloons) return Fail(405, "not enough balloons");
				p.Clover -= balloons;
				foreach (JObject c in cards) c["Adventure"] = 1;
				dice["Adventure"] = 1;
				p.Adventures.Add(new JObject
				{
					["AdventureType"] = type, ["AdventureIdx"] = row["Idx"], ["UserCharIdxs"] = new JArray(chars), ["UserDiceIdx"] = dice["UserDiceIdx"],
					["Start"] = Account.Now, ["TravelTime"] = (int)row["TravelTime"],
				});
				return p.WithCommon(new JObject { ["chars"] = new JObject { ["updated"] = new JArray(cards.Select(c => c.DeepClone())) }, ["dice"] = new JObject { ["updated"] = dice.DeepClone() } });
			});

			On("/adventure/reward", r =>
			{
				Account p = r.Player;
				if (p == null) return Fail(110, "not logged in");
				JObject adventure = p.Adventure(r.Get<int>("AdventureType"));
				if (adventure == null) return Fail(406, "no adventure of this kind");
				int remain = Account.RemainTime(adventure);
				if (remain > 0)
				{
					// Finishing early: FastComplete's gems (PayGoodsType 1) for the minutes left, as the menu prices it.
					JObject fast = Tables.Rows("FastComplete").OfType<JObject>().FirstOrDefault(f => (int)f["PayGoodsType"] == 1);
					if (r.Get<int>("Direct") != 1 || fast == null) return Fail(407, "the adventure has not arrived yet");
					int gems = Math.Min((int)Math.Ceiling((remain + 59) / 60 * (double)(int)fast["GoodsCntByTimeUnit"] / (int)fast["TimeUnit"]), (int)fast["MaxGoodsCnt"]);
					if (p.Seed < gems) return Fail(408, "not enough gems");
					p.Seed -= gems;
				}
				p.Adventures.Remove(adventure);
				p.TotalTravelTime += (int)adventure["TravelTime"];
				JArray rewards = new JArray();
				string table = new[] { null, "SpaceReward", "HistoricReward", "TimeReward" }[(int)adventure["AdventureType"]];
				foreach (JObject drop in Tables.Rows(table).OfType<JObject>().Where(d => (int)d["DropArea"] == (int)adventure["AdventureIdx"] && (int?)d["OnOff"] != 0))
				{
					int count = adventureRandom.Next((int?)drop["MinCount"] ?? 1, ((int?)drop["MaxCount"] ?? 1) + 1);
					foreach (JToken given in p.Reward((int)drop["RewardOneType"], (int)drop["RewardOneIdx"], count)) rewards.Add(given);
				}
				List<JObject> cards = adventure["UserCharIdxs"].Select(i => p.Char((int)i)).Where(c => c != null).ToList();
				foreach (JObject c in cards) c["Adventure"] = 0;
				JObject dice = p.Dice((int)adventure["UserDiceIdx"]);
				if (dice != null) dice["Adventure"] = 0;
				return p.WithCommon(new JObject
				{
					["rewards"] = rewards, ["bonusRewards"] = new JObject { ["ItemType"] = 0, ["ItemIdx"] = 0, ["ItemCount"] = 0 }, ["remainTime"] = remain,
					["chars"] = new JObject { ["updated"] = new JArray(cards.Select(c => c.DeepClone())) },
					["dice"] = new JObject { ["updated"] = dice != null ? dice.DeepClone() : new JObject() },
					["inventory"] = p.Inventory(),
				});
			});

			// The gold bar: the next step's reward once the adventures' travel time reached it.
			On("/adventure/receivegoldbar", r =>
			{
				Account p = r.Player;
				if (p == null) return Fail(110, "not logged in");
				int step = r.Get<int>("step");
				JObject row = Tables.Row("GoldBarBonus", "Step", step);
				if (row == null || step != p.GoldbarStep + 1) return Fail(409, "not the gold bar's next step");
				if (p.TotalTravelTime < (int)row["AccTravelTime"]) return Fail(410, "the travel time has not reached this step");
				p.GoldbarStep = step;
				JArray given = p.Reward((int)row["RewardItemType"], (int)row["RewardItemIdx"], (int)row["RewardItemCnt"]);
				return p.WithCommon(new JObject { ["rewards"] = Account.Current(given), ["inventory"] = p.Inventory() });
			});

			// A new round of the gold bar: its steps and travel time from the start.
			On("/adventure/resetgoldbar", r =>
			{
				Account p = r.Player;
				if (p == null) return Fail(110, "not logged in");
				p.GoldbarStep = 0;
				p.TotalTravelTime = 0;
				return AdventureList(p);
			});
		}

		/// <summary>The adventure menu's list: each kind's state (1 to start, 2 under way, 3 arrived), the travel time, the gold bar's step.</summary>
		static JObject AdventureList(Account p)
		{
			JArray group = new JArray();
			foreach (int type in Tables.Rows("Adventure").OfType<JObject>().Select(a => (int)a["AdventureType"]).Distinct().OrderBy(t => t))
			{
				JObject under = p.Adventure(type);
				int remain = under != null ? Account.RemainTime(under) : 0;
				group.Add(new JObject
				{
					["AdventureType"] = type, ["AdventureIdx"] = under != null ? under["AdventureIdx"] : 0,
					["State"] = under == null ? 1 : remain > 0 ? 2 : 3, ["RemainTime"] = remain, ["RewardItems"] = new JArray(),
				});
			}
			return p.WithCommon(new JObject { ["adventureGroup"] = Account.Current(group), ["totalTravelTime"] = p.TotalTravelTime, ["goldbarStep"] = p.GoldbarStep });
		}
	}
}
