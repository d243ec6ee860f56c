// The game server's plain stand-in: the PvP menu's web paths. The player's PvP record and rank
// (/battle/pvpstartinfo), the map of the day (/battle/currentMap), the start items (/battle/ableitem,
// /battle/useitem), a match's start and its result and rewards (/battle/start, /battle/end, /battle/reward:
// from the room the game socket played), the reward chests (/battle/chestready, chestreward, chestopen:
// Account.Chests.cs), the stand-in's computer players and their ranking
// (/battle/aicount, aiList, aichampion, aichampionlist, aideck), the season rewards (/battle/seasonReward:
// none are kept), a player's past matches and their replays (/battle/replay, /battle/replaydata), and the
// matches the stand-in is running (/battle/playlist, /battle/playwatch, /battle/matchup).
// Shapes: WebResponsePVPInfo, WebResponseCurrentMap, WebResponseChestReady, WebResponseInGameReward,
// WebResponseAIInfo, WebResponseAIPvPList, WebResponseAIDeckInfo, WebResponseSeasonRewardInfo,
// WebResponseBattleReplayInfo, WebResponseBattleReplayData, WebResponsePlayList.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public static partial class Http
	{
		static void RegisterBattle()
		{
			On("/battle/pvpstartinfo", r =>
			{
				if (r.Player == null) return Fail(401, "unknown player");
				return r.Player.WithCommon(new JObject
				{
					["TotalRank"] = Rank(r.Player), ["AranaRank"] = Rank(r.Player),
					["userPVPinfo"] = new JObject { ["current"] = new JArray(r.Player.PvpInfo()), ["updated"] = new JArray() },
					["userPVPinfo_10"] = new JObject { ["current"] = new JArray(r.Player.PvpInfo()), ["updated"] = new JArray() },
				});
			});

			// The map of the day: the PvpMap rows in their rotation order, one a day.
			On("/battle/currentMap", r =>
			{
				List<JObject> maps = Tables.Rows("PvpMap").OfType<JObject>().OrderBy(m => (int?)m["RotationOrder"] ?? 0).ToList();
				int today = (int)(DateTime.Now - new DateTime(1970, 1, 1)).TotalDays;
				JObject current = maps.Count > 0 ? maps[today % maps.Count] : null;
				JObject next = maps.Count > 0 ? maps[(today + 1) % maps.Count] : null;
				return new JObject
				{
					["CurrentMapIdx"] = current != null ? current["MapIdx"] : 0, ["NextMapIdx"] = next != null ? next["MapIdx"] : 0,
					["RemainTime"] = (int)(DateTime.Today.AddDays(1) - DateTime.Now).TotalSeconds,
				};
			});

			// The start items (StartItem rows, each paid with PayItemCnt of the goods PayItemIdx): the player's goods must
			// cover them (/battle/ableitem), and /battle/useitem takes their price (not again for a reconnect).
			On("/battle/ableitem", r => StartItems(r, false));
			On("/battle/useitem", r => StartItems(r, r.Get<string>("Reconnect", "0") != "1"));

			// A match's start: a PvP match the player has a seat in (not one watched) takes its balloon (not again for a reconnect).
			On("/battle/start", r =>
			{
				if (r.Player == null) return Fail(401, "unknown player");
				bool seated = Room.All.Any(room => !room.Ended && room.GameMode == "PVP" && room.SeatOf(r.Player.UserId) != null);
				if (seated && r.Get<string>("Reconnect", "0") != "1" && r.Player.Clover > 0) r.Player.Clover--;
				return r.Player.WithCommon(new JObject { ["GameMode"] = r.Get<string>("GameMode", ""), ["StageIdx"] = r.Get<int>("StageIdx") });
			});

			// The result of the player's last match, as the room ended it.
			On("/battle/end", r =>
			{
				if (r.Player == null) return Fail(401, "unknown player");
				BattleRecord last = r.Player.Battles.LastOrDefault();
				if (last == null) return Fail(1, "no match played");
				return r.Player.WithCommon(new JObject { ["Result"] = Reward(r.Player, last), ["userPVPinfo"] = new JObject { ["current"] = new JArray(r.Player.PvpInfo()), ["updated"] = new JArray() } });
			});

			// The rewards of a match (the result screen): its gold, exp and keys are given once.
			On("/battle/reward", r =>
			{
				if (r.Player == null) return Fail(401, "unknown player");
				BattleRecord battle = r.Player.Battle(r.Get<int>("BattleIdx"));
				if (battle == null) return Fail(1, "no such match");
				if (!battle.Rewarded)
				{
					battle.Rewarded = true;
					r.Player.Gold += battle.GetGold;
					r.Player.Exp += battle.GetExp;
					r.Player.MysteryKey += battle.GetKey;
				}
				return r.Player.WithCommon(new JObject
				{
					["UserguideIdx"] = 0, ["Result"] = Reward(r.Player, battle),
					["userPVPinfo"] = new JObject { ["current"] = new JArray(r.Player.PvpInfo()), ["updated"] = new JArray() },
				});
			});

			// Reward chests (Account.Chests.cs): the player's slots; one opened (its time starts, one chest at a time); its
			// reward taken (ComplateType 0 once its time is over, 1 for gems, else for keys, the time left paid).
			On("/battle/chestready", r => r.Player == null ? Fail(401, "unknown player") : r.Player.ChestReady(null, null));
			On("/battle/chestopen", r =>
			{
				if (r.Player == null) return Fail(401, "unknown player");
				Chest chest = r.Player.FindChest(r.Get<int>("uChestIdx"));
				if (chest == null) return Fail(1, "no such chest");
				if (chest.Opened != null || r.Player.Chests.Any(c => c.Opened != null && Account.ChestTimeLeft(c) > 0)) return Fail(2, "a chest is opening");
				chest.Opened = DateTime.Now;
				return r.Player.WithCommon(r.Player.ChestReady(new JArray(Account.ChestJson(chest)), null));
			});
			On("/battle/chestreward", r =>
			{
				if (r.Player == null) return Fail(401, "unknown player");
				Chest chest = r.Player.FindChest(r.Get<int>("uChestIdx"));
				if (chest == null) return Fail(1, "no such chest");
				int way = r.Get<int>("ComplateType");
				int goods = way == 1 ? Account.Gem : Account.Key, price = way == 0 ? 0 : Account.ChestPrice(chest, goods);
				if (way == 0 && (chest.Opened == null || Account.ChestTimeLeft(chest) > 0)) return Fail(2, "the chest's time is not over");
				if (r.Player.Goods(goods) < price) return Fail(3, "not enough to open the chest");
				r.Player.Reward(Account.GoodsType, goods, -price);
				JArray rewards = r.Player.TakeChest(chest);
				return r.Player.WithGoods(r.Player.ChestReady(new JArray(Account.ChestJson(chest, true)), rewards));
			});

			// The stand-in's computer players, ranked by their points with the players among them.
			On("/battle/aicount", r => new JObject
			{
				["BattleCnt"] = r.Player != null ? r.Player.Battles.Count(b => b.Room != null && b.Room.PlayAI != 0) : 0, ["BattleTime"] = 0,
				["TotalRank"] = r.Player != null ? Rank(r.Player) : 0, ["AranaRank"] = r.Player != null ? Rank(r.Player) : 0,
			});
			Func<Request, JObject> ranking = r => new JObject { ["RankPlayers"] = RankPlayers(r.Player) };
			On("/battle/aiList", ranking);
			On("/battle/aichampionlist", ranking);
			On("/battle/aichampion", ranking);
			On("/battle/aideck", r =>
			{
				long id = r.Get<long>("UserId");
				JObject player = RankPlayers(r.Player).OfType<JObject>().FirstOrDefault(p => (long)p["UserId"] == id);
				if (player == null) return Fail(1, "no such player");
				Account a = Account.FindById(id);
				return new JObject
				{
					["TotalRank"] = player["Rank"], ["AranaRank"] = player["Rank"], ["friend"] = 0, ["friendInvite"] = 0, ["friendRequest"] = 0,
					["RankPlayer"] = player, ["AiPVPinfo"] = new JArray(a != null ? a.PvpInfo() : new JObject { ["ptBattle"] = player["BattlePt"], ["chapterId"] = "CHAPTER_WORLDHERO" }),
				};
			});

			// The season's rewards: the stand-in keeps no season, so there are none.
			On("/battle/seasonReward", r => new JObject { ["seasonRewards"] = new JArray() });

			// A player's past matches and the replay of one.
			On("/battle/replay", r =>
			{
				Account target = Account.FindById(r.Get<long>("TargetUserId", r.Player != null ? r.Player.UserId : 0)) ?? r.Player;
				if (target == null) return Fail(401, "unknown player");
				return new JObject { ["UserReplays"] = new JArray(target.Battles.AsEnumerable().Reverse().Select(b => ReplayInfo(target, b))) };
			});
			On("/battle/replaydata", r =>
			{
				Account target = Account.FindById(r.Get<long>("TargetUserId", r.Player != null ? r.Player.UserId : 0)) ?? r.Player;
				BattleRecord battle = target != null ? target.Battle(r.Get<int>("BattleIdx")) : null;
				if (battle == null) return Fail(1, "no such match");
				return new JObject { ["replayUrl"] = Replays.Url(battle.Room) };
			});

			// The matches the stand-in is running now (a watcher joins one with JOIN_OBSERVER).
			On("/battle/playlist", r => new JObject { ["Battles"] = new JArray(Watchable().Select(PlayListEntry)) });
			On("/battle/playwatch", r =>
			{
				string number = r.Get<string>("RoomNumber", "");
				// A room's key or number names that room (a number naming none fails); none names every room in play.
				List<Room> rooms = Watchable().Where(room => number == "" || room.Key == number || room.Id.ToString() == number).ToList();
				if (rooms.Count == 0) return Fail(1, "no room " + number + " in play");
				return new JObject { ["Battles"] = new JArray(rooms.Select(PlayListEntry)) };
			});
			On("/battle/matchup", r =>
			{
				long id = r.Get<long>("UserId");
				return new JObject { ["Battles"] = new JArray(Watchable().Where(room => room.SeatOf(id) != null).Select(PlayListEntry)) };
			});
		}

		// The bundles the PvP menu and a match load (blank in the patch's pack): the menu and its map icons and the replays',
		// its chests' popup and tutorial, the loading screens, the characters' models, the PvP maps (their settings'
		// RES_MapBG), the blocks' models and colours, the land cards, the blocks' event icons and the board's objects and
		// effects, the game's screens and atlas, the sounds, and the voices the board plays by their names
		// (SoundManager.OnBlockEnter: the historic site's, the start block's).
		static void RegisterBoardBundles()
		{
			Bundle("ui/prefab/lobby/panel(lobby_ui_pvp_menu)", "ui/prefab/lobby/panel(lobby_ui_ai_ranking_menu)", "ui/prefab/lobby/panel(lobby_ui_replay)", "ui/prefab/lobby/panel(lobby_ui_watching)", "ui/prefab/popup/ui_seasonrewardinfopopup", "ui/prefab/ui_game_result_character2", "ui/prefab/etc/uichangescene", "ui/prefab/etc/uisceneloadingtodaysmap", "ui/prefab/etc/uisceneloading",
				"ui/prefab/etc/panel(main_ui_toast)", "ui/prefab/popup/ui_rewardbox_popup", "ui/prefab/tutorial/ui_tutorial_out_chest", "ui/prefab/game", "ui/landmarkicon", "ui/eventicon", "ui/opartsicon", "atlas/ingame/ingame", "common/color_info_manager",
				"ui/prefab/etc/goods_7x7", "ui/prefab/etc/money_7x7", "ui/prefab/etc/goods_9x9", "ui/prefab/etc/money_9x9",
				"block/blockinfo", "block/blockinfo_corner", "block/ani_corner", "block/ani_normal", "blockbuilding/construction_zone",
				"blockobject/board_object_island", "blockobject/board_obj_columbiast_fbx", "blockobject/board_obj_ballooning_fbx",
				"dice3d/dice3d_444", "dice3d/dice3d_999", "sound/bgm/bgm_ingame", "sound/fx/dice_btn_critical", "sound/fx/get_reward");
			foreach (string fx in new[] { "board_effect_00_prefab", "board_effect_01_prefab", "board_obj_cursor1_0_prefab", "board_obj_cursor1_1_prefab",
				"fx_18_support_money", "fx_hero_icon_get", "fx_heroskill_activate", "fx_island_effect", "fx_landmark_finish", "fx_line_color_block",
				"fx_me_sign", "fx_oopats_activate", "fx_siren_l", "fx_skill_area_corner", "fx_skill_area_nomal", "fx_team_skill1", "fx_tour_up",
				"fx_tourist_bless", "fx_tourist_gain", "ingame_money3d" })
				Bundle("effect/" + fx);
			foreach (string dir in voiceFolders) Bundle(dir + "/Historic_site", dir + "/Start_point");
			foreach (JObject row in Tables.Rows("RES_Char").OfType<JObject>()) Bundle("character/" + (string)row["Model"]);
			foreach (string table in new[] { "PvpStageRes", "PvpMapRes" })
				foreach (JObject row in Tables.Rows(table).OfType<JObject>())
					foreach (string icon in new[] { "MapFileName", "ReplayMapFileName" })
						if (row[icon] != null) Bundle("ui/pvpmapicon/" + (string)row[icon]);
			foreach (JObject row in Tables.Rows("RES_BlockModel").OfType<JObject>()) Bundle("block/" + (string)row["BlockModel"]);
			foreach (JObject row in Tables.Rows("RES_SlotColor").OfType<JObject>()) Bundle("block/" + (string)row["BlockModel"]);
			foreach (JObject row in Tables.Rows("RES_ObjectAni").OfType<JObject>()) Bundle("blockobject/" + (string)row["ObjectName"]);
			MapBundles("PvpStage", "pvp");
		}

		/// <summary>The start items' price checked against the player's goods, and taken when asked to pay.</summary>
		static JObject StartItems(Request r, bool pay)
		{
			if (r.Player == null) return Fail(401, "unknown player");
			JArray items;
			string text = r.Get<string>("startItems", "[]");
			try { items = JArray.Parse(string.IsNullOrEmpty(text) ? "[]" : text); } catch (Exception) { return Fail(1, "no such start item"); }
			Dictionary<int, int> price = new Dictionary<int, int>();
			foreach (JToken idx in items)
			{
				JObject row = Tables.Row("StartItem", "Idx", (int)idx);
				if (row == null) return Fail(1, "no such start item");
				int goods = (int)row["PayItemIdx"];
				price[goods] = (price.ContainsKey(goods) ? price[goods] : 0) + (int)row["PayItemCnt"];
			}
			if (price.Any(p => r.Player.Goods(p.Key) < p.Value)) return Fail(2, "not enough to pay the start items");
			// A check (or a reconnect's use, paid before) changes nothing, and its answer carries no user info: the menu has
			// already taken the match's balloon and the items' price on its side, and gives them back itself when the wait
			// is cancelled.
			if (!pay) return new JObject();
			foreach (KeyValuePair<int, int> p in price) r.Player.Reward(Account.GoodsType, p.Key, -p.Value);
			return r.Player.WithCommon(new JObject());
		}

		/// <summary>The player's rank among the players and computer players, by battle points.</summary>
		static int Rank(Account player)
		{
			return 1 + Account.All.Count(a => a != player && a.BattlePoint > player.BattlePoint) + Battles.Computers.Count(c => c.BattlePoint > player.BattlePoint);
		}

		/// <summary>The ranking (UserAIList): the computer players and the players, by battle points.</summary>
		static JArray RankPlayers(Account me)
		{
			var entries = Battles.Computers.Select(c => new { Id = c.UserId, Name = c.Nickname, Points = c.BattlePoint, Level = c.Level, Char = 0 })
				.Concat(Account.All.Where(a => a.NickName != null).Select(a => new { Id = a.UserId, Name = a.NickName, Points = a.BattlePoint, Level = a.Level, Char = a.UserCharIdx }))
				.OrderByDescending(e => e.Points).ToList();
			JArray list = new JArray();
			for (int i = 0; i < entries.Count; i++)
				list.Add(new JObject
				{
					["Rank"] = i + 1, ["AILevel"] = entries[i].Level, ["friend"] = 0, ["friendInvite"] = 0, ["friendRequest"] = 0, ["UserId"] = entries[i].Id,
					["NickName"] = entries[i].Name, ["ProfileImage"] = "", ["Nation"] = "", ["CharIdx"] = entries[i].Char, ["CharLevel"] = 1,
					["BattlePt"] = entries[i].Points, ["LoginDate"] = 0,
				});
			return list;
		}

		/// <summary>WebResponseInGameReward.GameRewardData of a match.</summary>
		static JObject Reward(Account player, BattleRecord battle)
		{
			Room room = battle.Room;
			JObject stage = Tables.Row("PvpStage", "StageIDX", room.StageIdx);
			return new JObject
			{
				["GameMode"] = room.GameMode, ["StageIdx"] = room.StageIdx, ["Result"] = battle.Win ? 1 : 0,
				["PlayTime"] = (int)(battle.Ended - room.Started).TotalSeconds, ["LastTurn"] = room.Turn, ["UserId"] = player.UserId,
				["Ranking"] = battle.Rank, ["RankPoint"] = player.BattlePoint, ["GetPoint"] = battle.GetPoint, ["GetDefPoint"] = 0, ["PtDefCnt"] = 0, ["DefType"] = 0,
				["GetGold"] = battle.GetGold, ["BasicGold"] = stage != null ? (int?)stage["BasicGold"] ?? 0 : 0,
				["WinGold"] = battle.Win && stage != null ? (int?)stage["WinGold"] ?? 0 : 0, ["WinsBonus"] = battle.WinsBonus, ["GetExp"] = battle.GetExp,
				["WinsCount"] = battle.WinsCount, ["FriendBattleCnt"] = player.FriendBattles(), ["AiBattleUseCnt"] = 0, ["Reward"] = battle.Reward.DeepClone(),
				["Users"] = new JArray(room.Seats.OrderBy(s => s.Rank).Select(s => new JObject
				{
					["UserId"] = s.UserId, ["Ranking"] = s.Rank, ["RankPoint"] = s.Player != null ? s.Player.BattlePoint : 0,
					["GetPoint"] = Battles.Points(s.Rank, room.Seats.Count), ["GetDefPoint"] = 0, ["GetStar"] = StoryStars(room, s), ["Team"] = s.Team, ["DetType"] = 0,
					["GetMysteryKey"] = s.Player != null ? s.Player.Battle(battle.BattleIdx)?.GetKey ?? 0 : 0, ["CurMysteryKey"] = s.Player != null ? s.Player.MysteryKey : 0,
				})),
			};
		}

		/// <summary>WebResponseBattleReplayInfo.UserBattleReplay of a match.</summary>
		static JObject ReplayInfo(Account player, BattleRecord battle)
		{
			Room room = battle.Room;
			return new JObject
			{
				["BattleIdx"] = battle.BattleIdx, ["GameMode"] = room.GameMode, ["StageIdx"] = room.StageIdx, ["MapIdx"] = room.MapIdx,
				["WinType"] = battle.WinType, ["IsWin"] = battle.Win ? 1 : 0, ["LastTurn"] = room.Turn, ["UserCnt"] = room.Seats.Count,
				["Createdate"] = battle.Ended.ToString("yyyy-MM-dd HH:mm:ss"),
				["Users"] = new JArray(room.Seats.OrderBy(s => s.Rank).Select(s => new JObject
				{
					["UserId"] = s.UserId, ["Nickname"] = s.Nickname ?? "", ["CharIdx"] = s.CharIdx, ["CharLevel"] = s.CharLevel, ["DiceIdx"] = s.DiceIdx,
					["DiceLevel"] = 1, ["Team"] = s.Team, ["Rank"] = s.Rank, ["Capital"] = s.Money, ["Connected"] = 1,
					["Crown"] = s.Player != null ? s.Player.BattlePoint : 0, ["GetCrown"] = Battles.Points(s.Rank, room.Seats.Count),
					["Winner"] = s.Rank == 1 ? 1 : 0, ["CostumeIdx"] = 0, ["Heros"] = new JArray(), ["Oparts"] = new JArray(),
				})),
			};
		}

		static IEnumerable<Room> Watchable()
		{
			Rooms.EnsureWatchable();
			return Room.All.Where(room => room.Playing && !room.Ended);
		}

		/// <summary>WebResponsePlayList.BattlesData of a room in play.</summary>
		static JObject PlayListEntry(Room room)
		{
			JObject users = room.UserInfo();
			return new JObject
			{
				["ChapterId"] = room.ChapterId, ["MapSize"] = (int?)room.Setting["MapSize"] ?? 0, ["Mode"] = room.GameMode, ["RoomIdx"] = room.Id,
				["RoomKey"] = room.Key, ["ServerIdx"] = 1, ["ServerIp"] = "127.0.0.1", ["ServerPort"] = Server.GamePort,
				["StageLevel"] = (int?)room.Setting["StageNum"] ?? 0, ["StartTime"] = (int)(room.Started - new DateTime(1970, 1, 1)).TotalSeconds,
				["UserCnt"] = room.Seats.Count, ["StageIdx"] = room.StageIdx, ["MapIdx"] = room.MapIdx, ["Users"] = users["Users"],
			};
		}
	}
}
