// The game server's plain stand-in: the tutorials' states (UserAccount.Tutorials: one state a tutorial type,
// 1-based, 0 not done, 1 done). /tutorial/end marks the tutorial the client names done (the list grows to
// it, the ones before it not done; ENTER_VERSUS, 4, also marks 1 to 3, as the character choice's client marks
// them with it); both answer with the profile and the tutorials' list, which the client reads back.
// The tutorial quests (one a Tutorial_Quest row; /quest/tutorial lists them in QuestTutorialData's shape): a
// quest counts the ends of the tutorial its TutorialIdx names (TutorialManager's types); at its QuestCnt it is
// achieved (State 1) and the answer of that /tutorial/end names it under `achievedQuests`, which the client
// shows in its achieved-quest popup. /quest/tutorialReward gives an achieved quest's reward (the row's
// RewardIdxType, RewardIdx, RewardCnt: goods into the profile, the rest into the inventory) and marks it
// received (State 2). /tutorial/growreward gives a growth guide's reward (the GrowGuide row's rewards), once.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public static partial class Http
	{
		static void RegisterTutorial()
		{
			// The in-game tutorial's scene, which the character choice loads from its bundle.
			Bundle("scene/ingametutorial_origin");
			// The character choice's shadows under the choosable characters.
			Bundle("effect/fx_character_shadow_deselect", "effect/fx_character_shadow_select");
			// The card of a lobby mode that opens.
			Bundle("ui/prefab/tutorial/ui_tutorial_out_openicon");
			// A lobby screen's tutorial, on the player's first visit.
			foreach (string screen in new[] { "story", "challenge", "adventure", "dice", "lobbychar", "lobbyooparts", "lobbyheromanage", "social", "pvp", "quest" })
				Bundle("ui/prefab/tutorial/ui_tutorial_out_" + screen);
			// The in-game tutorial's toll rises (its other effects and objects are the board's).
			Bundle("effect/fx_toll_up");
			// The landmarks its steps build on the map's blocks, in either player's colour.
			foreach (JObject row in Tables.Rows("BlockData/Landmark"))
				Bundle("blocklandmark/" + row.Value<string>("ImageName") + "_red", "blocklandmark/" + row.Value<string>("ImageName") + "_green");
			// The tutorial quests' list and the screen that names the next quest after a reward.
			Bundle("ui/prefab/lobby/panel(lobby_ui_quest_tutorial)", "ui/prefab/lobby/panel(lobby_ui_nexttutorialquest)");
			On("/tutorial/start", r => r.Player == null ? Fail(110, "not logged in") : TutorialAnswer(r.Player));
			On("/tutorial/end", r =>
			{
				if (r.Player == null) return Fail(110, "not logged in");
				int tutorial = r.Get<int>("Tutorial");
				if (tutorial < 1 || tutorial > Account.TutorialCount) return Fail(120, "no tutorial " + tutorial);
				while (r.Player.Tutorials.Count < tutorial) r.Player.Tutorials.Add(0);
				JArray achieved = new JArray();
				for (int ended = tutorial == EnterVersus ? 1 : tutorial; ended <= tutorial; ended++)
				{
					if (r.Player.Tutorials[ended - 1] == 0) TutorialQuestCount(r.Player, ended, achieved);
					r.Player.Tutorials[ended - 1] = 1;
				}
				// The adventure's opening (OPEN_ADVENTURE, 8) is the server's: no client message ends it. The stand-in
				// opens it with the last mode that the PvP count opens (OPEN_CHALLENGE, 9); the answer's list carries it.
				if (tutorial == OpenChallenge && r.Player.Tutorials.Count >= OpenAdventure) r.Player.Tutorials[OpenAdventure - 1] = 1;
				JObject answer = TutorialAnswer(r.Player);
				if (achieved.Count > 0) answer["achievedQuests"] = achieved;
				return answer;
			});
			On("/quest/tutorial", r => r.Player == null ? Fail(110, "not logged in") : new JObject
			{
				["questTutorials"] = TutorialQuestList(r.Player, r.Player.TutorialQuests),
				["rewards"] = new JArray(),
			});
			On("/tutorial/growreward", GrowReward);
			On("/quest/tutorialReward", r =>
			{
				if (r.Player == null) return Fail(110, "not logged in");
				int idx = r.Get<int>("TutorialIdx");
				JObject quest = r.Player.TutorialQuests.FirstOrDefault(q => (int)q["TutorialIdx"] == idx);
				JObject row = Tables.Row("Tutorial_Quest", "TutorialIdx", idx);
				if (quest == null || row == null) return Fail(160, "no tutorial quest " + idx);
				if ((int)quest["State"] == 0) return Fail(161, "tutorial quest " + idx + " not achieved");
				if ((int)quest["State"] == 2) return Fail(162, "tutorial quest " + idx + " already received");
				JArray rewards = r.Player.Reward(row.Value<int>("RewardIdxType"), row.Value<int>("RewardIdx"), row.Value<int>("RewardCnt"));
				quest["State"] = 2;
				return r.Player.WithCommon(new JObject
				{
					["questTutorials"] = TutorialQuestList(r.Player, new List<JObject> { quest }),
					["rewards"] = rewards,
					["inventory"] = r.Player.Inventory(),
				});
			});
		}

		const int EnterVersus = 4;

		// /tutorial/growreward: a growth guide's reward (GameUI_GrowUpGuide's training start), once a guide.
		static JObject GrowReward(Request r)
		{
			if (r.Player == null) return Fail(110, "not logged in");
			int idx = r.Get<int>("growIdx");
			JObject row = Tables.Row("GrowGuide", "GuideIdx", idx);
			if (row == null) return Fail(170, "no growth guide " + idx);
			if (r.Player.GrowRewards.Contains(idx)) return Fail(171, "growth guide " + idx + " already received");
			JArray rewards = new JArray();
			foreach (string n in new[] { "One", "Two" })
				if (row.Value<int>("GuideReward" + n + "Idx") > 0 && row.Value<int>("GuideReward" + n + "Cnt") > 0)
					foreach (JToken given in r.Player.Reward(row.Value<int>("GuideReward" + n + "Type"), row.Value<int>("GuideReward" + n + "Idx"), row.Value<int>("GuideReward" + n + "Cnt")))
						rewards.Add(given);
			r.Player.GrowRewards.Add(idx);
			return r.Player.WithCommon(new JObject { ["rewards"] = rewards, ["inventory"] = r.Player.Inventory() });
		}

		// One more end of that tutorial for the quests that count it; those reaching their count are achieved.
		static void TutorialQuestCount(Account a, int tutorial, JArray achieved)
		{
			foreach (JObject quest in a.TutorialQuests.Where(q => (int)q["TutorialIdx"] == tutorial && (int)q["State"] == 0))
			{
				quest["CurrentCnt"] = Math.Min((int)quest["CurrentCnt"] + 1, (int)quest["AchieveCnt"]);
				if ((int)quest["CurrentCnt"] < (int)quest["AchieveCnt"]) continue;
				quest["State"] = 1;
				achieved.Add(quest.DeepClone());
			}
		}

		// WebResponseQuestTutorialList's section: all the player's tutorial quests, and the ones this answer changed
		// (the lobby's list reads `updated`).
		static JObject TutorialQuestList(Account a, List<JObject> updated)
		{
			return new JObject
			{
				["current"] = new JArray(a.TutorialQuests.Select(q => q.DeepClone())),
				["updated"] = new JArray(updated.Select(q => q.DeepClone())),
			};
		}

		const int OpenAdventure = 8, OpenChallenge = 9;

		static JObject TutorialAnswer(Account a)
		{
			return new JObject { ["userInfo"] = a.UserInfo(), ["tutorials"] = a.TutorialList() };
		}
	}
}
