// The game server's plain stand-in: the story's paths (/stage/list, /stage/start, /stage/end). The chapters and
// stages are the shipped StoryMode tables' (StoryChapter, StoryStage); a chapter is open when it is the first one or
// the stage before it (by NextStageIDX) has a star, and each of its stages is listed with its best stars, so that
// the client's own rule (a stage starts once the one before it has a star) shows which one opens next. /stage/start
// takes a stage whose previous stage has a star (the story's matching then plays it: ModeMatching.cs); /stage/end
// with clear 1 gives the stars of the turns the stage's game took, as its room ended it with the player first (the
// stage's ThreeStarTurns, TwoStarTurns, OneStarTurns), and the rewards of the stars newly earned, and names the next
// stage.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public static partial class Http
	{
		static void RegisterStage()
		{
			// The story's book screen, and the effects a story game loads besides the board's (AppMGR.PreloadResource).
			Bundle("ui/prefab/lobby/panel(story_chapter)", "ui/prefab/gameui_storyresult", "effect/fx_duel", "effect/fx_troops_down", "effect/fx_troops_up");
			// The stages' maps (their settings' RES_MapBG), which a story game loads.
			MapBundles("StoryStage", "story");

			On("/stage/list", r => r.Player == null ? Fail(110, "not logged in") : r.Player.WithCommon(new JObject { ["story"] = Account.Current(StoryList(r.Player)) }));

			On("/stage/start", r =>
			{
				Account p = r.Player;
				if (p == null) return Fail(110, "not logged in");
				JObject stage = Tables.Row("StoryStage", "StageIDX", r.Get<int>("stageIdx"));
				if (stage == null) return Fail(501, "no such stage");
				JObject before = PreviousStage((int)stage["StageIDX"]);
				if (before != null && p.Stars((int)before["StageIDX"]) < 1) return Fail(502, "the stage before is not cleared");
				p.PlayingStage = (int)stage["StageIDX"];
				p.StageStarted = DateTime.Now;
				p.CurChapter = (int)stage["ChapterIDX"];
				p.CurStage = (int)stage["StageIDX"];
				return p.WithCommon(new JObject { ["Result"] = true });
			});

			On("/stage/end", r =>
			{
				Account p = r.Player;
				if (p == null) return Fail(110, "not logged in");
				JObject stage = Tables.Row("StoryStage", "StageIDX", r.Get<int>("stageIdx"));
				if (stage == null) return Fail(501, "no such stage");
				int stageIdx = (int)stage["StageIDX"];
				if (p.PlayingStage != stageIdx) return Fail(503, "this stage was not started");
				p.PlayingStage = 0;
				// The stars of the stage's game as its room ended it (a give-up comes before the room's end: none).
				BattleRecord game = p.Battles.LastOrDefault(b => b.Room != null && b.Room.GameMode == "STORY" && b.Room.StageIdx == stageIdx && b.Room.Started >= p.StageStarted);
				int had = p.Stars(stageIdx), stars = r.Get<int>("clear") == 1 && game != null && game.Win ? StoryStars(stage, game.Room.Turn) : 0;
				JArray rewards = new JArray();
				string[] levels = { "One", "Two", "Three" };
				for (int s = had + 1; s <= stars; s++)
					foreach (JToken given in p.Reward((int)stage[levels[s - 1] + "StarItemType"], (int)stage[levels[s - 1] + "StarItemIdx"], (int)stage[levels[s - 1] + "StarItemCnt"]))
						rewards.Add(given);
				if (stars > had) p.StageStars[stageIdx.ToString()] = stars;
				int next = (int?)stage["NextStageIDX"] ?? 0;
				return p.WithCommon(new JObject
				{
					["clear"] = stars > 0 ? 1 : 0, ["starCount"] = stars, ["rewards"] = rewards, ["nextStageIdx"] = next > 0 ? next : -1,
					["story"] = Account.Current(StoryList(p)),
				});
			});
		}

		/// <summary>The stars a stage cleared at that turn gives (its ThreeStarTurns, TwoStarTurns, OneStarTurns).</summary>
		static int StoryStars(JObject stage, int turn)
		{
			if (turn <= (int)stage["ThreeStarTurns"]) return 3;
			if (turn <= (int)stage["TwoStarTurns"]) return 2;
			return turn <= (int)stage["OneStarTurns"] ? 1 : 0;
		}

		/// <summary>The stars a seat of a story room won (0 in the other modes, or for a loss): the game's result as
		/// /battle/reward names it.</summary>
		static int StoryStars(Room room, Seat seat)
		{
			JObject stage = room.GameMode == "STORY" && seat.Rank == 1 ? Tables.Row("StoryStage", "StageIDX", room.StageIdx) : null;
			return stage != null ? StoryStars(stage, room.Turn) : 0;
		}

		/// <summary>The stage whose NextStageIDX is this one, or null for a chapter's first.</summary>
		static JObject PreviousStage(int stageIdx)
		{
			return Tables.Rows("StoryStage").OfType<JObject>().FirstOrDefault(s => (int?)s["NextStageIDX"] == stageIdx);
		}

		/// <summary>The story's chapters as StoryActive lists them: opened, playing, and each stage with its stars.</summary>
		static JArray StoryList(Account p)
		{
			JArray chapters = new JArray();
			List<JObject> stages = Tables.Rows("StoryStage").OfType<JObject>().ToList();
			foreach (JObject chapter in Tables.Rows("StoryChapter").OfType<JObject>().OrderBy(c => (int?)c["ChapterOrder"] ?? 0))
			{
				int chapterIdx = (int)chapter["ChapterIDX"];
				List<JObject> own = stages.Where(s => (int)s["ChapterIDX"] == chapterIdx).OrderBy(s => (int)s["StageOrder"]).ToList();
				JObject before = own.Count > 0 ? PreviousStage((int)own[0]["StageIDX"]) : null;
				bool opened = chapters.Count == 0 || (before != null && p.Stars((int)before["StageIDX"]) > 0);
				JArray list = new JArray();
				foreach (JObject stage in own)
				{
					int idx = (int)stage["StageIDX"];
					list.Add(new JObject { ["StageIdx"] = idx, ["Opened"] = opened ? 1 : 0, ["StarCount"] = p.Stars(idx), ["Playing"] = p.CurStage == idx ? 1 : 0 });
				}
				chapters.Add(new JObject
				{
					["ChapterIdx"] = chapterIdx, ["Opened"] = opened ? 1 : 0, ["Playing"] = p.CurChapter == chapterIdx ? 1 : 0, ["MissionCount"] = 0, ["Stages"] = list,
				});
			}
			return chapters;
		}
	}
}
