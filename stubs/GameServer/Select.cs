// The game server's plain stand-in: the hero and oopart selection before the turns of a mode that asks for it, the
// hero challenge (ChallengeKind's CHALL_HERO: the client keeps the hero picked as the challenge's SelectHeroIndex,
// beside the kind's BasicHeroIdx). Its ready-to-go packet asks for it (NeedSelectType: hero and ooparts, the two
// screens GameController opens); once every player's board is laid (GAME_START) each player gets
// SELECT_CHAR_SKILL (330001): the kind's basic hero, a round of two heroes (the CharHero table's first two rows
// that are on) and one of two ooparts (the Ooparts table's). A pick (330000: SelectType 2 a hero, 4 ooparts) is
// confirmed (330011) with every player's picks so far (a computer player takes the first of each round); when
// every player has finished (330030), SELECT_CHAR_SKILL_FINISH (330021) names the players with their picks, the
// turn goes to the first player (TURN_RESULT 303061) and the board's turns begin (Board.Start).
// Shapes: GameUI_SelectHero, GameUI_SelectOoparts, GameController.SelectCharSkillFinishRecv, AppMGR.UpdatePlayerInfo.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public partial class Room
	{
		/// <summary>What the players pick before the turns (Global.SELECT_TYPE_*: 2 a hero, 4 ooparts); 0 none.</summary>
		public int NeedSelectType
		{
			get { return ChallengeType == "CHALL_HERO" ? Selection.HERO | Selection.OOPARTS : 0; }
		}
	}

	public static class Selection
	{
		public const int HERO = 0x02, OOPARTS = 0x04;

		/// <summary>The rooms whose selection is over (their turns began).</summary>
		static readonly HashSet<Room> started = new HashSet<Room>();

		/// <summary>Every player's board is laid: the selection (the turns begin after it), or the turns at once.</summary>
		public static void Begin(Room room)
		{
			if (room.NeedSelectType == 0)
			{
				Board.Start(room);
				return;
			}
			JObject kind = Tables.Row("ChallengeKind", "ChallengeKindIdx", room.ChallengeKind);
			List<JObject> heroes = Tables.Rows("CharHero").OfType<JObject>().Where(h => ((int?)h["OnOff"] ?? 1) > 0).Take(2).ToList();
			List<JObject> ooparts = Tables.Rows("Ooparts").OfType<JObject>().Where(o => ((int?)o["OnOff"] ?? 1) > 0).Take(2).ToList();
			JArray heroRound = new JArray(new JObject
			{
				["GrpIdx"] = 1, ["Heros"] = new JArray(heroes.Select(h => new JObject { ["HeroIdx"] = h["HeroIdx"], ["HeroLevel"] = 1 })),
			});
			JArray oopartRound = new JArray(new JObject
			{
				["GrpIdx"] = 1, ["Level"] = 1, ["Oparts"] = new JArray(ooparts.Select(o => new JObject { ["OpartsIdx"] = o["Idx"] })),
			});
			foreach (Seat seat in room.Seats)
			{
				seat.State["Heros"] = new JArray();
				seat.State["Oparts"] = new JArray();
				seat.State["Selected"] = seat.Session == null;
				// A computer player takes the first of each round.
				if (seat.Session == null)
				{
					if (heroes.Count > 0) ((JArray)seat.State["Heros"]).Add(new JObject { ["Idx"] = heroes[0]["HeroIdx"], ["Level"] = 1 });
					if (ooparts.Count > 0) ((JArray)seat.State["Oparts"]).Add(new JObject { ["Idx"] = ooparts[0]["Idx"], ["Level"] = 1 });
				}
			}
			foreach (Seat seat in room.Seats.Where(s => s.Session != null))
				room.SendTo(seat, 330001, new JObject
				{
					["UserId"] = seat.UserId, ["SelectType"] = room.NeedSelectType, ["BasicHeroIdx"] = kind != null ? kind["BasicHeroIdx"] : 0,
					["Heros"] = heroRound, ["Oparts"] = oopartRound,
				});
			Server.Log("room " + room.Id + ": the players pick their hero and ooparts");
		}

		/// <summary>The players with their picks (SELECT_CHAR_SKILL_CONFIRM and _FINISH; AppMGR.UpdatePlayerInfo's shape).</summary>
		static JObject Users(Room room)
		{
			return new JObject
			{
				["Users"] = new JArray(room.Seats.OrderBy(s => s.Order).Select(s => new JObject
				{
					["UserId"] = s.UserId, ["CharIdx"] = s.CharIdx, ["CharLevel"] = s.CharLevel, ["CharType"] = 1,
					["Heros"] = s.State["Heros"] ?? new JArray(), ["Oparts"] = s.State["Oparts"] ?? new JArray(),
				})),
			};
		}

		public static void Register()
		{
			// SELECT_CHAR_SKILL: the player's pick of one type (the hero's or the ooparts' last round).
			GameSocket.On(330000, (session, body) =>
			{
				Room room = Room.Of(session);
				Seat seat = room != null ? room.SeatOf(session) : null;
				if (seat == null || room.Ended || seat.State["Selected"] == null || started.Contains(room)) return;
				int type = body.Value<int?>("SelectType") ?? 0;
				string key = type == HERO ? "Heros" : type == OOPARTS ? "Oparts" : null;
				JArray picked = body[key ?? ""] as JArray;
				if (key == null || picked == null) return;
				seat.State[key] = new JArray(picked.Select(idx => new JObject { ["Idx"] = idx, ["Level"] = 1 }));
				room.SendTo(seat, 330011, Users(room));
			});

			// SELECT_CHAR_SKILL_FINISH_END: the player is done; when every player is, the turns begin.
			GameSocket.On(330030, (session, body) =>
			{
				Room room = Room.Of(session);
				Seat seat = room != null ? room.SeatOf(session) : null;
				if (seat == null || room.Ended || seat.State["Selected"] == null || started.Contains(room)) return;
				seat.State["Selected"] = true;
				if (!room.Seats.All(s => (bool?)s.State["Selected"] == true)) return;
				started.Add(room);
				room.Send(330021, Users(room));
				Seat first = room.Seats.OrderBy(s => s.Order).First();
				room.Send(303061, new JObject { ["NextUserId"] = first.UserId, ["TurnCount"] = room.Turn, ["PhaseCount"] = 0 });
				Board.Start(room);
			});
		}
	}

	public static partial class GameSocket
	{
		static void RegisterSelection()
		{
			Selection.Register();
		}
	}
}
