// The game server's plain stand-in: attendance, events and the lobby's alerts. The lobby's alert chain asks
// the rest events (/event/RestAttendList: none here), the hourly state (/user/stateCheckHourly: the day's
// attendance, counted at the first check of a day: the player's attendance days go one up, wrapping after the
// Attendance table's last day, and the day's row (LoginCnt) is given: its item, of the type the Item table
// names; isAttend is 1 on that check, which makes the lobby open the attendance screen; and the map of the
// day, as /battle/currentMap gives it) and the alerts (/alert: the balloons and their charge time, the friend
// requests waiting, the missions satisfied, the daily quests achieved and not yet rewarded (Quest.cs), the seconds
// left of the monthly products bought and whether today's monthly items were taken, no mails, hot times, growth
// guides or social pop-ups). The attendance events (/event/AttendanceList) are none; the attendance screen asks
// the season reward (/user/getSeasonReward: rank -1, none).
using System;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public static partial class Http
	{
		static void RegisterEvent()
		{
			Bundle("ui/prefab/lobby/panel(lobby_ui_attence)", "ui/prefab/lobby/panel(lobby_ui_season_reward)", "ui/prefab/lobby/panel(lobby_ui_eventlist)");
			On("/event/RestAttendList", r => new JObject { ["EventInfo"] = new JArray() });
			On("/event/AttendanceList", r => new JObject { ["EventInfo"] = new JArray() });
			On("/user/getSeasonReward", r => new JObject { ["rank"] = -1, ["rewards"] = new JArray() });
			On("/user/stateCheckHourly", r =>
			{
				if (r.Player == null) return Fail(110, "not logged in");
				bool attended = r.Player.Attend();
				JObject map = handlers["/battle/currentMap"](r);
				return r.Player.WithCommon(new JObject
				{
					["loginCnt"] = r.Player.AttendDays, ["isAttend"] = attended ? 1 : 0, ["recvatence"] = 0,
					["Challenge"] = new JArray(), ["ChallengeHero"] = 0, ["ChallengeCollabo"] = 0, ["LimitedProduct"] = new JArray(),
					["Lobby_ver"] = 0, ["OpenDiceSale"] = 0, ["newCostumes"] = new JArray(), ["CurrentMapIdx"] = map["CurrentMapIdx"],
				});
			});
			On("/alert", r =>
			{
				if (r.Player == null) return Fail(110, "not logged in");
				Account a = r.Player;
				JArray achieved = new JArray(new[] { 101, 102, 104 }.SelectMany(t => a.Missions(t)).Where(m => m.Value<int>("State") == 2)
					.Select(m => new JObject
					{
						["UserMissionIdx"] = m["UserMissionIdx"], ["MissionIdx"] = m["MissionIdx"], ["MissionType"] = m["MissionType"],
						["CurrentCnt"] = m["CurrentCnt"], ["NoticeState"] = 0, ["State"] = m["State"],
					}));
				return new JObject
				{
					["achieved"] = achieved, ["alertQuest"] = 0, ["ingQuestTutorial"] = 0,
					["achievedQuest"] = new JArray(a.QuestSlots().Select(a.QuestJson).Where(q => q.Value<int>("State") == 1)),
					["recvmail"] = a.UnReadMailCnt, ["recvnotice"] = 0, ["ChallengeCount"] = 0, ["PvpCount"] = 0, ["HeroUpgrade"] = 0,
					["CompAdv"] = 0, ["OpenBlackShop"] = 0, ["waitFriends"] = a.RequestsGot().Count,
					["buyMonthlyItem"] = ActiveMonthly(a).Select(p => (int)(p.Value - DateTime.Now).TotalSeconds).DefaultIfEmpty(0).Max(),
					["receiveMonthlyItem"] = a.MonthlyRewardDay == DateTime.Today ? 1 : 0, ["freeGacha"] = 0, ["mileage"] = 0, ["facebookEvent"] = 0,
					["balloonTime"] = a.BalloonChargeTime(), ["balloon"] = a.Clover, ["CollaboCombination"] = 0, ["DailySpecialMission"] = a.MissionBonus(101) == 1 ? 1 : 0,
					["WeeklySpecialMission"] = a.MissionBonus(102) == 1 ? 1 : 0, ["PopUpFriends"] = new JObject { ["current"] = new JArray() },
					["Growdata"] = new JArray(), ["EventHotTimes"] = new JArray(),
					["costumes"] = new JObject { ["current"] = new JArray(), ["deleted"] = new JArray() },
				};
			});
		}
	}

	public partial class Account
	{
		/// <summary>The days the player attended (the attendance screen's count) and the last of them.</summary>
		public int AttendDays;
		public DateTime LastAttendDay;

		/// <summary>Counts today's attendance once and gives its reward; false when today is already counted.</summary>
		public bool Attend()
		{
			if (LastAttendDay == DateTime.Today) return false;
			LastAttendDay = DateTime.Today;
			int days = Tables.Rows("Attendance").Count;
			AttendDays = days == 0 ? AttendDays + 1 : AttendDays % days + 1;
			JObject row = Tables.Row("Attendance", "LoginCnt", AttendDays);
			if (row != null)
			{
				JObject item = Tables.Row("Item", "Idx", row.Value<int>("ItemIdx"));
				Reward(item != null ? item.Value<int>("ItemType") : 1, row.Value<int>("ItemIdx"), row.Value<int>("ItemCnt"));
			}
			return true;
		}
	}
}
