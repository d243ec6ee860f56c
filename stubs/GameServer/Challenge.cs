// The game server's plain stand-in: the challenge paths (/challenge/*). The challenges are the shipped ChallengeKind
// table's rows (a challenge's ChallengeIdx is its ChallengeKindIdx), their wins to reach and rewards the
// ChallengeStage table's. What no shipped table holds is the stand-in's own plain rule: each challenge is open from
// the player's first visit of the list for a week (OpenDate, CloseDate); a run ends at 3 losses (MaxLoseCount);
// each entry costs 50 gems (UseItem; no free entries, FreeCount 0), a retry after the last loss 30 gems (RetryItem).
// The list (each challenge with the player's run: -1 not joined), the join (paid; the run's counts), the start (a
// run joined that has not ended), the retry (the losses cleared for the gems) and the reward (the stage's reward for
// the wins reached; "A" closes the run) and the end (/challenge/end after the game's result). The games are played on
// the game socket (ModeMatching.cs: the run's next stage); each finished one counts once in its run, a win one more
// win, a loss (or the room left) one more loss, as soon as the player's next challenge request comes.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public static partial class Http
	{
		const int ChallengeWeek = 7, ChallengeMaxLose = 3, ChallengeEntryGems = 50, ChallengeRetryGems = 30, GemItemType = 81;

		static void RegisterChallenge()
		{
			Bundle("ui/prefab/lobby/panel(challenge)", "ui/prefab/lobby/panel(challengedetailpopup)", "ui/prefab/lobby/panel(challengestart)",
				"ui/prefab/popup/ui_challengeretry_popup");
			// The stages' maps (their settings' RES_MapBG), which a challenge game loads.
			MapBundles("ChallengeStage", "challenge");
			On("/challenge/list", r =>
			{
				Account p = r.Player;
				if (p == null) return Fail(110, "not logged in");
				CountChallengeGames(p);
				if (p.ChallengeFirstVisit == null) p.ChallengeFirstVisit = DateTime.Now;
				return p.WithCommon(new JObject
				{
					["challenges"] = new JObject { ["current"] = new JArray(Tables.Rows("ChallengeKind").OfType<JObject>().Select(k => ChallengeInfo(p, k))), ["updated"] = new JArray() },
					["rewards"] = new JArray(),
					["totalCharChallenge"] = 0, ["totalOpartChallenge"] = 0, ["totalHeroChallenge"] = 0, ["totalCollaboChallenge"] = 0,
				});
			});

			// The game's end (GameController after the result): the run as the game left it.
			On("/challenge/end", r =>
			{
				Account p = r.Player;
				if (p == null) return Fail(110, "not logged in");
				CountChallengeGames(p);
				JObject run = p.ChallengeRun(r.Get<int>("ChallengeIdx"));
				if (run == null || (int)run["UserChallengeIdx"] != r.Get<int>("UserChallengeIdx")) return Fail(505, "not joined");
				return p.WithCommon(new JObject { ["challenges"] = new JObject { ["current"] = new JArray(), ["updated"] = new JArray(ChallengeInfo(p, ChallengeKind((int)run["ChallengeIdx"]))) } });
			});

			On("/challenge/join", r =>
			{
				Account p = r.Player;
				if (p == null) return Fail(110, "not logged in");
				int idx = r.Get<int>("ChallengeIdx");
				JObject kind = ChallengeKind(idx);
				if (kind == null) return Fail(501, "no such challenge");
				if (!ChallengeOpen(p)) return Fail(502, "the challenge is closed");
				if (p.ChallengeRun(idx) != null) return Fail(503, "already joined");
				if (p.Seed < ChallengeEntryGems) return Fail(504, "not enough gems");
				p.Seed -= ChallengeEntryGems;
				p.ChallengeRuns.Add(new JObject { ["ChallengeIdx"] = idx, ["UserChallengeIdx"] = ++p.LastUserChallengeIdx, ["CurWinCount"] = 0, ["CurLoseCount"] = 0 });
				return p.WithCommon(new JObject { ["challenges"] = new JObject { ["current"] = new JArray(), ["updated"] = new JArray(ChallengeInfo(p, kind)) } });
			});

			On("/challenge/start", r =>
			{
				Account p = r.Player;
				if (p == null) return Fail(110, "not logged in");
				CountChallengeGames(p);
				JObject run = p.ChallengeRun(r.Get<int>("ChallengeIdx"));
				if (run == null || (int)run["UserChallengeIdx"] != r.Get<int>("UserChallengeIdx")) return Fail(505, "not joined");
				if (!ChallengeOpen(p)) return Fail(502, "the challenge is closed");
				if (ChallengeOver(run)) return Fail(506, "the run has ended");
				return new JObject();
			});

			On("/challenge/retry", r =>
			{
				Account p = r.Player;
				if (p == null) return Fail(110, "not logged in");
				CountChallengeGames(p);
				JObject run = p.ChallengeRun(r.Get<int>("ChallengeIdx"));
				if (run == null) return Fail(505, "not joined");
				if ((int)run["CurLoseCount"] < ChallengeMaxLose) return Fail(508, "lives left");
				if (p.Seed < ChallengeRetryGems) return Fail(504, "not enough gems");
				p.Seed -= ChallengeRetryGems;
				run["CurLoseCount"] = 0;
				return p.WithCommon(new JObject { ["challenges"] = new JObject { ["current"] = new JArray(), ["updated"] = new JArray(ChallengeInfo(p, ChallengeKind((int)run["ChallengeIdx"]))) } });
			});

			On("/challenge/reward", r =>
			{
				Account p = r.Player;
				if (p == null) return Fail(110, "not logged in");
				CountChallengeGames(p);
				JObject run = p.ChallengeRuns.FirstOrDefault(c => (int)c["UserChallengeIdx"] == r.Get<int>("UserChallengeIdx"));
				if (run == null) return Fail(505, "not joined");
				int wins = (int)run["CurWinCount"];
				JArray rewards = new JArray();
				JObject stage = ChallengeStages((int)run["ChallengeIdx"]).FirstOrDefault(s => (int)s["WinCount"] == wins);
				JArray reward = stage != null ? (JArray)stage["Reward"] : new JArray();
				for (int i = 0; i + 2 < reward.Count; i += 3)
					if ((int)reward[i] > 0) foreach (JToken given in p.Reward((int)reward[i + 1], (int)reward[i], (int)reward[i + 2])) rewards.Add(given);
				// "A" takes all and ends the run; "B" a win count's bonus (the stage's WinReward), the run going on.
				if (r.Get<string>("RewardType") == "A") p.ChallengeRuns.Remove(run);
				return p.WithCommon(new JObject
				{
					["rewards"] = rewards, ["inventory"] = p.Inventory(),
					["challenges"] = new JObject { ["current"] = new JArray(), ["updated"] = new JArray(ChallengeInfo(p, ChallengeKind((int)run["ChallengeIdx"]))) },
				});
			});
		}

		/// <summary>The player's finished challenge games not counted yet, each into its run: a win, or a loss.</summary>
		static void CountChallengeGames(Account p)
		{
			foreach (BattleRecord game in p.Battles.Where(b => b.Room != null && b.Room.GameMode == "CHALLENGE" && !p.ChallengeGamesCounted.Contains(b.BattleIdx)).ToList())
			{
				p.ChallengeGamesCounted.Add(game.BattleIdx);
				JObject run = p.ChallengeRun(game.Room.ChallengeIdx);
				if (run == null) continue;
				string count = game.Win ? "CurWinCount" : "CurLoseCount";
				run[count] = (int)run[count] + 1;
			}
		}

		static JObject ChallengeKind(int idx)
		{
			return Tables.Rows("ChallengeKind").OfType<JObject>().FirstOrDefault(k => (int)k["ChallengeKindIdx"] == idx);
		}

		static IEnumerable<JObject> ChallengeStages(int kindIdx)
		{
			return Tables.Rows("ChallengeStage").OfType<JObject>().Where(s => (int)s["ChallengeKindIdx"] == kindIdx);
		}

		static bool ChallengeOpen(Account p)
		{
			return p.ChallengeFirstVisit != null && DateTime.Now <= p.ChallengeFirstVisit.Value.AddDays(ChallengeWeek);
		}

		static bool ChallengeOver(JObject run)
		{
			return (int)run["CurLoseCount"] >= ChallengeMaxLose || (int)run["CurWinCount"] >= ChallengeStages((int)run["ChallengeIdx"]).Max(s => (int)s["WinCount"]);
		}

		// One challenge as the list names it, with the player's run (UserChallengeIdx -1: not joined).
		static JObject ChallengeInfo(Account p, JObject kind)
		{
			int idx = (int)kind["ChallengeKindIdx"];
			JObject run = p.ChallengeRun(idx);
			List<JObject> stages = ChallengeStages(idx).ToList();
			DateTime open = p.ChallengeFirstVisit ?? DateTime.Now;
			return new JObject
			{
				["UserChallengeIdx"] = run != null ? (int)run["UserChallengeIdx"] : -1,
				["RewardWinCount"] = new JArray(stages.Where(s => (int)s["WinRewardItemIdx"] != -1).Select(s => (int)s["WinCount"])),
				["CurWinCount"] = run != null ? (int)run["CurWinCount"] : 0,
				["CurLoseCount"] = run != null ? (int)run["CurLoseCount"] : 0,
				["State"] = run != null ? (ChallengeOver(run) ? 2 : 1) : 0,
				["ChallengeIdx"] = idx, ["ChallengeKindIdx"] = idx, ["ChallengeType"] = kind["ChallengeType"], ["ReChallenge"] = 0,
				["MaxLoseCount"] = ChallengeMaxLose, ["MaxWinCount"] = stages.Max(s => (int)s["WinCount"]), ["OpenType"] = 0,
				["OpenDate"] = open.ToString("yyyyMMddHHmmss"), ["CloseDate"] = open.AddDays(ChallengeWeek).ToString("yyyyMMddHHmmss"),
				["UseItem"] = new JObject { ["ItemType"] = GemItemType, ["ItemIdx"] = Account.Gem, ["ItemCount"] = ChallengeEntryGems },
				["FreeCount"] = 0,
				["RetryItem"] = new JObject { ["ItemType"] = GemItemType, ["ItemIdx"] = Account.Gem, ["ItemCount"] = ChallengeRetryGems },
			};
		}
	}
}
