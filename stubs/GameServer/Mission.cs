// The game server's plain stand-in: the missions and achievements (/mission/list, /mission/reward, /mission/spreward). The missions
// of a type are the rows of its table (101 daily: MissionWork_Daily, 102 weekly: MissionWork_Weekly, 104
// achievements: Achievement; 103 event missions have no table: none). A mission's count is what the stand-in
// counts of its kind: kind 1, the only kind the shipped MissionWork_Kinds has, counts the player's logins
// (Account.Logins). A mission whose count reached its Aparam is satisfied (state 2) until its reward is taken
// (state 3: the reward goes to the player; daily ones again the next day, weekly ones the next week).
// Once every mission of the daily or the weekly tab is rewarded, the tab's bonus waits (Rewarded 1) until
// /mission/spreward takes it (Rewarded 2, again the next day or week): no table names the bonus, so it is
// MissionBonusGems of the Item table's gems.
// The list answers WebResponseMissionList's shape, with the seconds left of the day and the week.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public static partial class Http
	{
		static void RegisterMission()
		{
			Bundle("ui/prefab/lobby/panel(lobby_ui_mission)", "ui/prefab/lobby/panel(lobby_ui_Acheievment)", "ui/prefab/lobby/panel(main_ui_reward_item)", "ui/itemicon");
			On("/mission/list", r =>
			{
				if (r.Player == null) return Fail(110, "not logged in");
				int type = r.Get<int>("MissionType");
				DateTime now = DateTime.Now;
				return new JObject
				{
					["missions"] = new JObject { ["current"] = new JArray(r.Player.Missions(type)) },
					["Rewarded"] = r.Player.MissionBonus(type), ["AchievedCnt"] = r.Player.Missions(type).Count(m => m.Value<int>("State") == 3),
					["LimitDay"] = (int)(now.Date.AddDays(1) - now).TotalSeconds,
					["LimitWeek"] = (int)(now.Date.AddDays(7 - ((int)now.DayOfWeek + 6) % 7) - now).TotalSeconds,
					["week"] = ((int)now.DayOfWeek + 6) % 7 + 1,
				};
			});
			On("/mission/reward", r =>
			{
				if (r.Player == null) return Fail(110, "not logged in");
				int type = r.Get<int>("MissionType");
				JObject mission = r.Player.Missions(type).FirstOrDefault(m => m.Value<int>("UserMissionIdx") == r.Get<int>("UserMissionIdx"));
				if (mission == null) return Fail(130, "no such mission");
				if (mission.Value<int>("State") != 2) return Fail(131, "mission not satisfied or already rewarded");
				JObject row = Account.MissionRows(type).First(m => m.Value<int>("Idx") == mission.Value<int>("MissionIdx"));
				r.Player.MissionsRewarded.Add(new Account.MissionReward { Type = type, Idx = row.Value<int>("Idx"), Day = DateTime.Today });
				JArray rewards = r.Player.Reward(row.Value<int>("RewardType"), row.Value<int>("RewardIdx"), row.Value<int>("RewardCnt"));
				mission["State"] = 3;
				return r.Player.WithCommon(new JObject
				{
					["missions"] = new JObject { ["updated"] = new JArray(mission) },
					["rewards"] = rewards, ["Rewarded"] = r.Player.MissionBonus(type),
				});
			});
			On("/mission/spreward", r =>
			{
				if (r.Player == null) return Fail(110, "not logged in");
				int type = r.Get<int>("MissionType");
				if (r.Player.MissionBonus(type) != 1) return Fail(132, "the tab's missions are not all rewarded, or its bonus was taken");
				r.Player.MissionBonuses.Add(new Account.MissionReward { Type = type, Day = DateTime.Today });
				JArray rewards = r.Player.Reward(Account.GoodsType, Account.Gem, Account.MissionBonusGems);
				return r.Player.WithCommon(new JObject
				{
					["missions"] = new JObject { ["updated"] = new JArray() },
					["rewards"] = rewards, ["Rewarded"] = r.Player.MissionBonus(type),
				});
			});
		}
	}

	public partial class Account
	{
		/// <summary>A mission reward taken: its type, its table row and the day.</summary>
		public class MissionReward
		{
			public int Type;
			public int Idx;
			public DateTime Day;
		}

		public List<MissionReward> MissionsRewarded = new List<MissionReward>();
		/// <summary>The tabs' bonuses taken (their type and day).</summary>
		public List<MissionReward> MissionBonuses = new List<MissionReward>();
		public const int MissionBonusGems = 10;

		/// <summary>The daily or weekly tab's bonus: 0 while a mission of it is not rewarded, 1 waiting, 2 taken
		/// this day or week (other types have none: 0).</summary>
		public int MissionBonus(int type)
		{
			List<JObject> missions = Missions(type);
			if (type != 101 && type != 102 || missions.Count == 0 || missions.Any(m => m.Value<int>("State") != 3)) return 0;
			return MissionBonuses.Any(b => b.Type == type && b.Day >= PeriodStart(type)) ? 2 : 1;
		}

		// The first day of the mission type's period: today for the daily ones, this week's Monday for the weekly.
		static DateTime PeriodStart(int type)
		{
			return type == 102 ? DateTime.Today.AddDays(-(((int)DateTime.Today.DayOfWeek + 6) % 7)) : DateTime.Today;
		}

		/// <summary>The table rows of that mission type (none for a type with no table).</summary>
		public static IEnumerable<JObject> MissionRows(int type)
		{
			string table = type == 101 ? "MissionWork_Daily" : type == 102 ? "MissionWork_Weekly" : type == 104 ? "Achievement" : null;
			return table == null ? Enumerable.Empty<JObject>() : Tables.Rows(table).OfType<JObject>();
		}

		/// <summary>What the stand-in counts for a mission kind (kind 1: the player's logins; other kinds: nothing).</summary>
		public int MissionCount(int kind)
		{
			return kind == 1 ? Logins : 0;
		}

		/// <summary>The player's logins (the title logs in right after registering).</summary>
		public int Logins
		{
			get { return LoginCount; }
		}

		/// <summary>The missions of that type in WebResponseMissionList.CurrentList's shape.</summary>
		public List<JObject> Missions(int type)
		{
			DateTime monday = DateTime.Today.AddDays(-(((int)DateTime.Today.DayOfWeek + 6) % 7));
			List<JObject> missions = new List<JObject>();
			foreach (JObject row in MissionRows(type))
			{
				int idx = row.Value<int>("Idx");
				int count = Math.Min(MissionCount(row.Value<int>("MissionWorkKind")), row.Value<int>("Aparam"));
				bool rewarded = MissionsRewarded.Any(m => m.Type == type && m.Idx == idx
					&& (type == 101 ? m.Day == DateTime.Today : type == 102 ? m.Day >= monday : true));
				missions.Add(new JObject
				{
					["UserMissionIdx"] = idx, ["MissionIdx"] = idx, ["MissionType"] = type, ["CurrentCnt"] = count,
					["State"] = rewarded ? 3 : count >= row.Value<int>("Aparam") ? 2 : 1,
				});
			}
			return missions;
		}
	}
}
