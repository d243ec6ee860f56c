// The game server's plain stand-in: the board's turns of a room (Room.cs), from Board.Start(room) to the
// result. It answers the game socket's turn packets as the client's handlers read them (GameController's
// listeners, the CActionPvp* actions, H_SERVERPACKET): the turn's progress (304011), the dice result (304031),
// the move (500021) with the salary on passing the start block, the land's prompts and results (Board.Lands.cs),
// the island, the space trip, the gold key and the historic site's event, the turn pass (303051, then 303061 once
// the client has played it out and sent 303050), and room.End with the ranks when one player is left (30) or
// after the map's turn limit (32). The board is the map's slots (room.Slots) and their blocks' rows
// (BlockData/Block); a roll is two random dice; the stand-in's computer players act at once. Money and ownership
// are kept on the room's seats and slots.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public static partial class Board
	{
		// Block types (H_BLOCK.TYPE_*).
		const int CITY = 1, TOUR = 3, GOLDKEY = 4, START = 5, HISTORIC = 6, ISLAND = 7, SPACETRIP = 8;
		// The historic site's event type (H_EVENT_TYPE.TYPE_HISTORICSITE, BlockEvent's EventType).
		const int HISTORIC_EVENT = 2;

		/// <summary>What the turn waits for: the client's packet that moves it on.</summary>
		enum Wait { None, Start, Dice, Buy, Toll, TakeOver, Sell, Target, Pass }

		/// <summary>The turns' state of one room.</summary>
		class Play
		{
			public Room Room;
			public Wait Wait;
			public Seat Seat;           // whose answer is awaited
			public int Land;            // the land of the prompt
			public bool Double;         // the last roll was a double: the same player rolls again
			public long Debt;           // a toll still owed (selling lands first)
			public Seat Creditor;
			public readonly Random Dice = new Random();
		}

		static readonly Dictionary<Room, Play> plays = new Dictionary<Room, Play>();

		static partial void Begin(Room room)
		{
			Play play = new Play { Room = room };
			plays[room] = play;
			room.Playing = true;
			if (room.TurnLimit <= 0) room.TurnLimit = Int(room.Setting, "LimitOfTurns");
			if (room.Current == null) room.Current = room.Seats.OrderBy(s => s.Order).First();
			SiteEvents(play);
			StartTurn(play, room.Current);
		}

		static Play PlayOf(Session session)
		{
			Room room = Room.Of(session);
			Play play;
			if (room == null || room.Ended || !plays.TryGetValue(room, out play)) return null;
			return play;
		}

		/// <summary>The packet from the seat whose answer is awaited, in that state; else null (a late or stray packet).</summary>
		static Play Awaiting(Session session, Wait wait)
		{
			Play play = PlayOf(session);
			if (play == null || play.Wait != wait || play.Seat == null || play.Seat.Session != session) return null;
			return play;
		}

		// ------------------------------------------------------------------ a turn

		/// <summary>
		/// A turn begins: a player's client asks for it (START_TURN), the first one maybe before the turns began; a
		/// computer player plays it at once.
		/// </summary>
		static void StartTurn(Play play, Seat seat)
		{
			play.Room.Current = seat;
			play.Double = false;
			if (Acts(seat) || Int(seat.State, "TurnAsked") > 0)
			{
				seat.State["TurnAsked"] = 0;
				Progress(play, seat);
			}
			else Await(play, seat, Wait.Start);
		}

		static bool Acts(Seat seat)
		{
			return seat.Session == null;
		}

		static void Await(Play play, Seat seat, Wait wait)
		{
			play.Wait = wait;
			play.Seat = seat;
		}

		/// <summary>
		/// The turn's progress (TSA_RES_PROGRESS): roll the dice (0), on the island (1), at the space trip (2). With
		/// UsePacketTimer the client counts its own time out (20 seconds for the dice, then it plays the player's turn
		/// itself, as it does when its auto button is on).
		/// </summary>
		static void Progress(Play play, Seat seat)
		{
			Room room = play.Room;
			int action = Int(seat.State, "Island") > 0 ? 1 : Int(seat.State, "SpaceTrip") > 0 ? 2 : 0;
			long escape = Int(room.Setting, "Island_EscapeCost");
			room.Send(304011, new JObject
			{
				["UserId"] = seat.UserId,
				["ActionType"] = action,
				["ActionParam"] = new JObject
				{
					["DiceState"] = 0, ["MoneyForPay"] = action == 1 ? escape : 0, ["CountOfFreepass"] = 0,
					["UnableEscapePay"] = action == 1 && seat.Money < escape ? 1 : 0, ["TxtCodeReason"] = -1,
				},
				["DEState"] = 0, ["DiceSpeed"] = 0, ["DiceType"] = 2,
				["Heros"] = new JArray(), ["NpcHeros"] = new JArray(), ["Tolls"] = new JArray(),
				["TurnCount"] = room.Turn, ["PhaseCount"] = 0, ["Progress"] = 0,
				["LandCount"] = room.Owner.Count(o => o.Value == seat.UserId), ["LimitTime"] = 20, ["UsePacketTimer"] = 1,
				["GuideMatchOrder"] = 0, ["EventOrderDiceCritical"] = 0,
				["HeroGuide"] = new JObject { ["MsgCd"] = 0, ["Lands"] = new JArray(), ["HeroIdx"] = 0 },
			});
			if (action == 2)
			{
				// The space trip: the client picks a land (GA_SELECT_TARGET, a land list) and answers with GA_SELECT_TARGET_C2S.
				List<int> lands = Lands(room).Where(l => Type(room, l) != START && Type(room, l) != SPACETRIP).ToList();
				room.Send(601011, new JObject
				{
					["UserId"] = seat.UserId, ["SelectType"] = 0, ["EventType"] = 4, ["EventId"] = 0, ["LimitTime"] = 0,
					["SelectList"] = new JArray(lands.Select(l => new JObject { ["LandId"] = l, ["UserId"] = 0, ["HeroIdx"] = 0 })),
				});
				if (Acts(seat)) SpaceTrip(play, seat, lands[play.Dice.Next(lands.Count)]);
				else Await(play, seat, Wait.Target);
				return;
			}
			if (Acts(seat)) Roll(play, seat);
			else Await(play, seat, Wait.Dice);
		}

		/// <summary>Two dice; on the island only a double gets out (ActionResult 1, else 0 and one waiting turn less).</summary>
		static void Roll(Play play, Seat seat)
		{
			Room room = play.Room;
			int d1 = play.Dice.Next(1, 7), d2 = play.Dice.Next(1, 7);
			bool island = Int(seat.State, "Island") > 0;
			int result = -1;
			if (island)
			{
				result = d1 == d2 ? 1 : 0;
				seat.State["Island"] = d1 == d2 ? 0 : Int(seat.State, "Island") - 1;
			}
			room.Send(304031, new JObject
			{
				["UserId"] = seat.UserId,
				["DEState"] = 0,
				["ActionResult"] = new JObject { ["Param"] = island ? Int(seat.State, "Island") : 0, ["Result"] = result, ["State"] = 0, ["UseStat"] = 0 },
				["Params"] = new JObject { ["DiceValues"] = new JArray(d1, d2) },
			});
			if (island && result == 0)
			{
				EndAction(play, seat);
				return;
			}
			// A double rolls again, but not the one that gets a player out of the island.
			play.Double = d1 == d2 && !island;
			Move(play, seat, d1 + d2);
		}

		/// <summary>Walks the steps; passing or reaching the start block pays the salary (GA_PLAYERMOVE, then the money).</summary>
		static void Move(Play play, Seat seat, int steps)
		{
			Room room = play.Room;
			int count = room.Slots.Count;
			int from = seat.Pos, to = (from + steps) % count;
			int start = Lands(room).FirstOrDefault(l => Type(room, l) == START);
			bool passes = false;
			for (int i = 1; i <= steps; i++)
				if ((from + i) % count == start) passes = true;
			long salary = passes ? Salary(room) : 0;
			JObject move = new JObject
			{
				["AfterPos"] = -1, ["Step"] = steps, ["UserId"] = seat.UserId, ["WithStep"] = 1, ["WithVehicle"] = 0, ["WithHolderId"] = 0,
			};
			if (salary > 0)
				move["Lands"] = new JArray(new JObject { ["LandId"] = start, ["Effects"] = new JArray(new JObject { ["Id"] = 105, ["Kind"] = 10, ["refId"] = 0 }) });
			seat.Pos = to;
			room.Send(500021, new JObject { ["MoveResult"] = new JArray(move) });
			if (salary > 0)
			{
				seat.Money += salary;
				room.Send(500031, new JObject
				{
					["Updated"] = new JObject { ["Users"] = new JArray(User(seat)) },
				});
			}
			Arrive(play, seat);
		}

		/// <summary>What the land reached asks: a city or tour spot's buying, toll and takeover; the gold key; the island; the space trip.</summary>
		static void Arrive(Play play, Seat seat)
		{
			Room room = play.Room;
			int land = seat.Pos;
			switch (Type(room, land))
			{
				case CITY:
				case TOUR:
					long owner = Owner(room, land);
					if (owner == 0 || owner == seat.UserId) BuyPrompt(play, seat, land);
					else Toll(play, seat, land);
					return;
				case GOLDKEY:
					GoldKey(play, seat);
					break;
				case ISLAND:
					seat.State["Island"] = Math.Max(1, Int(room.Setting, "Island_Turns"));
					play.Double = false;
					break;
				case SPACETRIP:
					seat.State["SpaceTrip"] = 1;
					play.Double = false;
					break;
				case HISTORIC:
					Historic(play, seat, land);
					break;
			}
			EndAction(play, seat);
		}

		/// <summary>The space trip's land (GA_SELECT_TARGETRESULT), then the player is put there.</summary>
		static void SpaceTrip(Play play, Seat seat, int land)
		{
			Room room = play.Room;
			seat.State["SpaceTrip"] = 0;
			room.Send(601021, new JObject { ["UserId"] = seat.UserId, ["SelectType"] = 0, ["SelectValue"] = land });
			int count = room.Slots.Count;
			int steps = (land - seat.Pos + count) % count;
			seat.Pos = land;
			room.Send(500021, new JObject
			{
				["MoveResult"] = new JArray(new JObject
				{
					["AfterPos"] = land, ["Step"] = steps, ["UserId"] = seat.UserId, ["WithStep"] = 0, ["WithVehicle"] = 0, ["WithHolderId"] = 0,
				}),
			});
			Arrive(play, seat);
		}

		/// <summary>A gold key card of the map's group (VA_EVENTACTION): the card is shown (its effects are no rule the messages name).</summary>
		static void GoldKey(Play play, Seat seat)
		{
			Room room = play.Room;
			int group = Int(room.Setting, "GoldKey_GroupID");
			List<int> cards = Tables.Rows("GoldKeyGroup").OfType<JObject>().Where(r => Int(r, "GoldkeyGroupIdx") == group)
				.Select(r => Int(r, "GoldkeyIdx")).ToList();
			if (cards.Count == 0) cards = Tables.Rows("Goldkey").OfType<JObject>().Select(r => Int(r, "GoldkeyIdx")).ToList();
			if (cards.Count == 0) return;
			int card = cards[play.Dice.Next(cards.Count)];
			room.Send(309011, new JObject
			{
				["EventType"] = 0, ["UserId"] = seat.UserId, ["UIParams"] = new JObject { ["PopupByCardId"] = card, ["HaveCardId"] = -1 },
			});
		}

		/// <summary>
		/// The historic site's event as the turns begin: on each historic-site block one of the map setting's event group
		/// (BlockEventGroup of its EventGroupID, arising in the first phase) whose BlockEvent row is the historic site's,
		/// drawn at random, which the client builds on the block (UPDATEGAMESTATE's Events.Created at CreateLandId: the
		/// event's object and the block's balloon). The room keeps them for its config info.
		/// </summary>
		static void SiteEvents(Play play)
		{
			Room room = play.Room;
			if (room.Events != null) return;
			room.Events = new JArray();
			int group = Int(room.Setting, "EventGroupID");
			List<int> events = Tables.Rows("BlockEventGroup").OfType<JObject>()
				.Where(r => Int(r, "GroupID") == group && Int(r, "ArisePhase") <= 1).Select(r => Int(r, "EventIndex"))
				.Where(e => Int(Tables.Row("BlockEvent", "EventIdx", e), "EventType") == HISTORIC_EVENT).ToList();
			if (events.Count == 0) return;
			foreach (int land in Lands(room).Where(l => Type(room, l) == HISTORIC))
				room.Events.Add(new JObject
				{
					["Idx"] = room.Events.Count + 1, ["Id"] = events[play.Dice.Next(events.Count)], ["Type"] = HISTORIC_EVENT,
					["CreateLandId"] = land, ["Order"] = 0,
				});
			if (room.Events.Count > 0) room.Send(500031, new JObject { ["Events"] = new JObject { ["Created"] = room.Events.DeepClone() } });
		}

		/// <summary>
		/// The historic site reached: its event acts on the player who arrived (Events.Updated, the player its target),
		/// which the client plays out on the site with the event's popup (BlockEventObject.UpdateEventObject,
		/// UI_BlockEventInfoPopup). What the event does to money or lands is no rule the messages or tables name.
		/// </summary>
		static void Historic(Play play, Seat seat, int land)
		{
			Room room = play.Room;
			JObject site = room.Events == null ? null : room.Events.OfType<JObject>().FirstOrDefault(e => Int(e, "CreateLandId") == land);
			if (site == null) return;
			JObject update = (JObject)site.DeepClone();
			update["Users"] = new JArray(new JObject { ["Id"] = seat.UserId });
			update["CurrentUser"] = seat.UserId;
			room.Send(500031, new JObject { ["Events"] = new JObject { ["Updated"] = new JArray(update) } });
		}

		/// <summary>The player's action is over: a double rolls again, else the turn passes (TC_RES_PASSTURN).</summary>
		static void EndAction(Play play, Seat seat)
		{
			Room room = play.Room;
			if (room.Ended) return;
			if (play.Double && !seat.Bankrupt)
			{
				play.Double = false;
				Later(play, () => Progress(play, seat));
				return;
			}
			room.Send(303051, new JObject { ["UserId"] = seat.UserId, ["TurnCount"] = room.Turn, ["PhaseCount"] = 0 });
			// Each client plays the pass out and answers TC_PASSTURNACTION; with no client in the room it goes on.
			Seat client = room.Seats.FirstOrDefault(s => s.Session != null);
			if (client != null) Await(play, client, Wait.Pass);
			else Later(play, () => NextTurn(play));
		}

		/// <summary>The next player's turn (TC_PASS_TURNRESULT), or the result after the map's turn limit.</summary>
		static void NextTurn(Play play)
		{
			Room room = play.Room;
			if (room.Ended) return;
			play.Wait = Wait.None;
			Seat current = room.Current;
			Seat next = room.Next(current);
			if (next.Order <= current.Order) room.Turn++;
			if (room.TurnLimit > 0 && room.Turn > room.TurnLimit)
			{
				room.Turn = room.TurnLimit;
				End(play, 32);
				return;
			}
			room.Send(303061, new JObject { ["NextUserId"] = next.UserId, ["TurnCount"] = room.Turn, ["PhaseCount"] = 0 });
			StartTurn(play, next);
		}

		/// <summary>The ranks: players still in by their assets (money and what their lands cost), then the bankrupt, last out last.</summary>
		static void End(Play play, int winType)
		{
			Room room = play.Room;
			if (room.Ended) return;
			play.Wait = Wait.None;
			List<Seat> order = room.Seats.Where(s => !s.Bankrupt).OrderByDescending(s => Assets(room, s))
				.Concat(room.Seats.Where(s => s.Bankrupt).OrderByDescending(s => Int(s.State, "Out"))).ToList();
			for (int i = 0; i < order.Count; i++) order[i].Rank = i + 1;
			plays.Remove(room);
			room.End(winType);
		}

		/// <summary>Goes on at once, or after the room's pace when it has one (a room of computer players that is watched).</summary>
		static void Later(Play play, Action next)
		{
			if (play.Room.Pace <= TimeSpan.Zero || play.Room.Seats.Any(s => s.Session != null))
			{
				next();
				return;
			}
			Timer timer = null;
			timer = new Timer(_ =>
			{
				timer.Dispose();
				lock (Account.Gate)
				{
					try { if (!play.Room.Ended) next(); }
					catch (Exception e) { Server.Log("board: " + e); }
				}
			}, null, play.Room.Pace, Timeout.InfiniteTimeSpan);
		}

		// ------------------------------------------------------------------ the client's packets

		internal static void RegisterTurns()
		{
			// START_TURN: the player whose turn it is asks for its progress. The first player's client asks as soon as its
			// board is laid (GAME_START), which can be before the other players' boards are and the turns begin: the turn
			// is given once they do.
			GameSocket.On(303010, (session, body) =>
			{
				Play play = Awaiting(session, Wait.Start);
				if (play != null)
				{
					Progress(play, play.Seat);
					return;
				}
				Room room = Room.Of(session);
				Seat seat = room != null ? room.SeatOf(session) : null;
				if (seat != null && !room.Ended && !plays.ContainsKey(room)) seat.State["TurnAsked"] = 1;
			});
			// TSA_DICEACTION: the dice button (its gauge value is not a rule here).
			GameSocket.On(304020, (session, body) =>
			{
				Play play = Awaiting(session, Wait.Dice);
				if (play != null) Roll(play, play.Seat);
			});
			// TSA_PRISON_ACTION: paying the island's escape cost (START_ACTION_TYPE_PAY), then the dice as usual.
			GameSocket.On(401020, (session, body) =>
			{
				Play play = Awaiting(session, Wait.Dice);
				if (play == null || Int(body, "Action") != 1) return;
				Seat seat = play.Seat;
				long cost = Int(play.Room.Setting, "Island_EscapeCost");
				if (Int(seat.State, "Island") <= 0 || seat.Money < cost) return;
				seat.Money -= cost;
				seat.State["Island"] = 0;
				play.Room.Send(500031, new JObject
				{
					["Updated"] = new JObject { ["Users"] = new JArray(User(seat)) },
				});
				Progress(play, seat);
			});
			// GA_SELECT_TARGET_C2S: the space trip's land, or -99 for none.
			GameSocket.On(601020, (session, body) =>
			{
				Play play = Awaiting(session, Wait.Target);
				if (play == null) return;
				int land = Int(body, "SelectValue");
				if (land == -99)
				{
					// The selection's cancel (GameUI_SelectCancelPopup): no trip, the turn goes on.
					play.Seat.State["SpaceTrip"] = 0;
					play.Wait = Wait.None;
					EndAction(play, play.Seat);
					return;
				}
				if (land < 0 || land >= play.Room.Slots.Count || Type(play.Room, land) == START) return;
				play.Wait = Wait.None;
				SpaceTrip(play, play.Seat, land);
			});
			// AUTO_PLAY: the player's auto button; its client plays the player's turns itself (its popups' auto
			// timers and the dice button's), so there is nothing to answer.
			GameSocket.On(310010, (session, body) => { });
			// TC_PASSTURNACTION: the client has played the turn out.
			GameSocket.On(303050, (session, body) =>
			{
				Play play = Awaiting(session, Wait.Pass);
				if (play != null) NextTurn(play);
			});
		}

		// ------------------------------------------------------------------ the board's numbers

		static IEnumerable<int> Lands(Room room)
		{
			return room.Slots.OfType<JObject>().Select(s => Int(s, "SlotIndex")).OrderBy(i => i);
		}

		/// <summary>The block row (BlockData/Block) of a slot.</summary>
		static JObject Block(Room room, int land)
		{
			JObject slot = room.Slot(land);
			return slot == null ? null : Tables.Row("BlockData/Block", "Idx", Int(slot, "BlockIdx"));
		}

		static int Type(Room room, int land)
		{
			return Int(Block(room, land), "Type");
		}

		static long Owner(Room room, int land)
		{
			long owner;
			return room.Owner.TryGetValue(land, out owner) ? owner : 0;
		}

		static int Level(Room room, int land)
		{
			int level;
			return room.Level.TryGetValue(land, out level) ? level : 0;
		}

		/// <summary>The salary paid at the start block: the map setting's StartPoint_GetMoney.</summary>
		static long Salary(Room room)
		{
			return Int(room.Setting, "StartPoint_GetMoney");
		}

		static long Assets(Room room, Seat seat)
		{
			return seat.Money + room.Owner.Where(o => o.Value == seat.UserId).Sum(o => (long)Cost(room, o.Key, 0, Level(room, o.Key)));
		}

		static JObject User(Seat seat)
		{
			return new JObject { ["Id"] = seat.UserId, ["Money"] = seat.Money };
		}

		/// <summary>A payment record (PayRecord: PayType, Sender and Receiver with their prices) as the HUD shows it.</summary>
		static JObject Record(int payType, Seat sender, long sent, Seat receiver, long received)
		{
			return new JObject
			{
				["PayType"] = payType,
				["Sender"] = sender == null ? new JArray() : new JArray(new JObject { ["UserId"] = sender.UserId, ["Price"] = sent }),
				["Receiver"] = receiver == null ? new JArray() : new JArray(new JObject { ["UserId"] = receiver.UserId, ["Price"] = received }),
			};
		}

		static int Int(JObject row, string key)
		{
			JToken token = row == null ? null : row[key];
			if (token == null || token.Type == JTokenType.Null) return 0;
			if (token.Type == JTokenType.Integer || token.Type == JTokenType.Float) return (int)token;
			int value;
			return int.TryParse(token.ToString(), out value) ? value : 0;
		}
	}

	public static partial class GameSocket
	{
		static void RegisterBoardTurns() { Board.RegisterTurns(); }
	}

	public static partial class Http
	{
		// The buildings the lands get (BuildingResName's ResName in each player's colour, as the board loads them),
		// the owner's tag a tour spot shows, and the landmarks (Landmark's ImageName in each player's colour).
		static void RegisterBoardBuildings()
		{
			string[] colours = { "red", "blue", "green", "yellow", "orange", "mint", "navy" };
			foreach (JObject row in Tables.Rows("BlockData/BuildingResName").OfType<JObject>())
				foreach (string colour in colours)
					Bundle("blockbuilding/" + (string)row["ResName"] + colour);
			foreach (string colour in colours)
				Bundle("block/tag_" + colour);
			foreach (JObject row in Tables.Rows("Landmark").OfType<JObject>())
				foreach (string colour in colours)
					Bundle("blocklandmark/" + (string)row["ImageName"] + "_" + colour);
		}
	}
}
