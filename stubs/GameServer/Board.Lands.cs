// The game server's plain stand-in: the board's lands (Board.cs plays the turns). Buying and building
// (VA_RES_BUYLAND 305011 with the levels' prices and locks, the player's VA_LANDBUYACTION, VA_LANDBUY_RESULT),
// the toll (VA_RES_PAYTOLLFEE, VA_PAYTOLLFEEACTION, VA_PAY_TOLLFEERESULT), the takeover (VA_RES_TAKEOVER,
// VA_TAKEOVERACTION, VA_TAKEOVER_RESULT), and when the money is short, selling lands or bankruptcy
// (VA_LANDSELL, VA_LANDSELL_C2S, VA_LANDSELL_RESULT); each result is followed by the new money and lands
// (UPDATEGAMESTATE). Prices and tolls are the block row's CapaCost and Toll of each build level; a takeover
// costs twice what the land's buildings cost (as GameUI_TakeOver counts it), a land sells for what its
// buildings cost; the buy prompt's locks are the ones the owner card names (already bought, not enough money,
// the landmark after the buildings, one level more a visit).
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public static partial class Board
	{
		// The owner card's lock states (GameUI_OwnerCard.eSTATE).
		const int OK = 0, ONEMOREVISIT = 1, NOMONEY = 2, ALREADYBUY = 3, NOTYETBUYPRE = 4;

		/// <summary>
		/// The highest build level of a land: a tour spot has one; a city the owner card's three rows (house,
		/// condominium, landmark), within the setting's BuildMaxLevel and the levels its row prices (not -1).
		/// </summary>
		static int MaxLevel(Room room, int land)
		{
			if (Type(room, land) == TOUR) return 1;
			int max = Int(room.Setting, "BuildMaxLevel");
			max = max <= 0 ? 3 : Math.Min(3, max);
			JArray costs = Block(room, land)?["CapaCost"] as JArray;
			int priced = costs == null ? 0 : costs.TakeWhile(c => (int)c >= 0).Count();
			return Math.Min(max, priced);
		}

		/// <summary>What building the levels above `from` up to `to` costs (CapaCost; a disabled -1 costs nothing).</summary>
		static int Cost(Room room, int land, int from, int to)
		{
			JArray costs = Block(room, land)?["CapaCost"] as JArray;
			int sum = 0;
			for (int level = from + 1; level <= to && costs != null && level <= costs.Count; level++)
				sum += Math.Max(0, (int)costs[level - 1]);
			return sum;
		}

		/// <summary>The toll of a land at its level: the Toll entries of every level up to it.</summary>
		static int TollOf(Room room, int land)
		{
			JArray tolls = Block(room, land)?["Toll"] as JArray;
			int sum = 0;
			for (int level = 1; level <= Level(room, land) && tolls != null && level <= tolls.Count; level++)
				sum += Math.Max(0, (int)tolls[level - 1]);
			return sum;
		}

		static JObject Land(Room room, int land)
		{
			return new JObject
			{
				["Id"] = land, ["OwnerId"] = Owner(room, land), ["BuildLevel"] = Level(room, land), ["Toll"] = TollOf(room, land),
			};
		}

		static Seat SeatOf(Room room, long userId)
		{
			return room.Seats.FirstOrDefault(s => s.UserId == userId);
		}

		// ------------------------------------------------------------------ buying and building

		/// <summary>Each level's price and lock for that player, as the owner card reads its rows.</summary>
		static JArray BuyList(Room room, Seat seat, int land)
		{
			int current = Level(room, land), max = MaxLevel(room, land);
			JArray list = new JArray();
			long running = 0;
			for (int level = 1; level <= max; level++)
			{
				int price = Cost(room, land, level - 1, level);
				running += price;
				int state = OK;
				if (current >= level) { state = ALREADYBUY; running -= price; }
				else if (running > seat.Money) { state = NOMONEY; running -= price; }
				else if (max > 1 && level == max && current < max - 1) state = NOTYETBUYPRE;
				else if (level > current + 1 && level > 1) state = ONEMOREVISIT;
				list.Add(new JObject { ["Level"] = level, ["Price"] = price, ["DcPrice"] = 0, ["State"] = state });
			}
			return list;
		}

		/// <summary>The buy prompt on an empty land or one's own: a computer player buys what it may at once.</summary>
		static void BuyPrompt(Play play, Seat seat, int land)
		{
			Room room = play.Room;
			JArray list = BuyList(room, seat, land);
			bool any = list.Any(r => (int)r["State"] == OK);
			// One's own land built up to the top (or with nothing open to build) asks nothing; an empty land always asks.
			if (Owner(room, land) == seat.UserId && !any)
			{
				EndAction(play, seat);
				return;
			}
			room.Send(305011, new JObject
			{
				["UserId"] = seat.UserId, ["LandId"] = land, ["LimitTime"] = 0, ["Discount"] = 0, ["BuyList"] = list,
			});
			if (!Acts(seat))
			{
				Await(play, seat, Wait.Buy);
				play.Land = land;
				return;
			}
			int level = list.Where(r => (int)r["State"] == OK).Select(r => (int)r["Level"]).DefaultIfEmpty(0).Max();
			Buy(play, seat, land, level);
		}

		/// <summary>Buys up to that level (0: nothing); a level whose lock is set (e.g. too little money) buys nothing.</summary>
		static void Buy(Play play, Seat seat, int land, int level)
		{
			Room room = play.Room;
			int current = Level(room, land);
			JArray list = BuyList(room, seat, land);
			bool open = level > current && level <= MaxLevel(room, land)
				&& list.Where(r => (int)r["Level"] > current && (int)r["Level"] <= level).All(r => (int)r["State"] == OK);
			int price = open ? Cost(room, land, current, level) : 0;
			if (open && seat.Money < price) open = false;
			if (!open)
			{
				room.Send(305031, new JObject { ["UserId"] = seat.UserId, ["LandId"] = land, ["BuyLevel"] = 0, ["Price"] = 0 });
				EndAction(play, seat);
				return;
			}
			seat.Money -= price;
			room.Owner[land] = seat.UserId;
			room.Level[land] = level;
			room.Send(305031, new JObject { ["UserId"] = seat.UserId, ["LandId"] = land, ["BuyLevel"] = level, ["Price"] = price });
			room.Send(500031, new JObject
			{
				["Updated"] = new JObject { ["Lands"] = new JArray(Land(room, land)), ["Users"] = new JArray(User(seat)) },
			});
			EndAction(play, seat);
		}

		// ------------------------------------------------------------------ the toll and the takeover

		static void Toll(Play play, Seat seat, int land)
		{
			Room room = play.Room;
			int fee = TollOf(room, land);
			room.Send(307011, new JObject
			{
				["UserId"] = seat.UserId, ["LandId"] = land, ["LimitTime"] = 0,
				["ActionParam"] = new JObject
				{
					["AfterMoney"] = seat.Money - fee, ["CountOfFreePass"] = 0, ["GoldKey"] = 0, ["MoneyForPay"] = fee,
					["UnableEscapePay"] = 0, ["TxtCodeReason"] = -1,
				},
			});
			play.Land = land;
			if (Acts(seat)) PayToll(play, seat, land);
			else Await(play, seat, Wait.Toll);
		}

		/// <summary>Pays the toll to the land's owner, or, short of money, asks to sell lands or goes bankrupt.</summary>
		static void PayToll(Play play, Seat seat, int land)
		{
			Room room = play.Room;
			Seat owner = SeatOf(room, Owner(room, land));
			int fee = TollOf(room, land);
			if (owner == null || owner == seat)
			{
				EndAction(play, seat);
				return;
			}
			if (seat.Money < fee)
			{
				play.Debt = fee;
				play.Creditor = owner;
				Short(play, seat);
				return;
			}
			Pay(play, seat, owner, fee);
			TakeOverPrompt(play, seat, land);
		}

		static void Pay(Play play, Seat seat, Seat owner, long fee)
		{
			Room room = play.Room;
			seat.Money -= fee;
			owner.Money += fee;
			room.Send(307031, new JObject
			{
				["UserId"] = seat.UserId, ["Price"] = fee, ["PayRecord"] = Record(303, seat, fee, owner, fee),
			});
			room.Send(500031, new JObject { ["Updated"] = new JObject { ["Users"] = new JArray(User(seat), User(owner)) } });
		}

		/// <summary>After the toll, a city below its landmark may be taken over when the player can pay for it.</summary>
		static void TakeOverPrompt(Play play, Seat seat, int land)
		{
			Room room = play.Room;
			int price = Cost(room, land, 0, Level(room, land)) * 2;
			if (seat.Bankrupt || Type(room, land) != CITY || Level(room, land) >= MaxLevel(room, land) || price <= 0 || seat.Money < price)
			{
				EndAction(play, seat);
				return;
			}
			room.Send(306011, new JObject { ["UserId"] = seat.UserId, ["LandId"] = land, ["LimitTime"] = 0, ["Price"] = price, ["DcPrice"] = 0 });
			play.Land = land;
			if (Acts(seat)) TakeOver(play, seat, land, true);
			else Await(play, seat, Wait.TakeOver);
		}

		static void TakeOver(Play play, Seat seat, int land, bool take)
		{
			Room room = play.Room;
			Seat owner = SeatOf(room, Owner(room, land));
			int price = Cost(room, land, 0, Level(room, land)) * 2;
			if (!take || owner == null || owner == seat || seat.Money < price)
			{
				room.Send(306031, new JObject { ["UserId"] = seat.UserId, ["LandId"] = land });
				EndAction(play, seat);
				return;
			}
			seat.Money -= price;
			owner.Money += price;
			room.Owner[land] = seat.UserId;
			JObject record = Record(306, seat, price, owner, price);
			record["UserId"] = seat.UserId;
			record["LandId"] = land;
			record["PayRecord"] = Record(306, seat, price, owner, price);
			room.Send(306031, record);
			room.Send(500031, new JObject
			{
				["Updated"] = new JObject { ["Lands"] = new JArray(Land(room, land)), ["Users"] = new JArray(User(seat), User(owner)) },
			});
			// The new owner may build on it at once.
			BuyPrompt(play, seat, land);
		}

		// ------------------------------------------------------------------ short of money

		static int SellPrice(Room room, int land)
		{
			return Cost(room, land, 0, Level(room, land));
		}

		static List<int> OwnLands(Room room, Seat seat)
		{
			return room.Owner.Where(o => o.Value == seat.UserId).Select(o => o.Key).OrderBy(l => l).ToList();
		}

		/// <summary>The debt can't be paid: sell lands when they cover it (State SELL), else bankruptcy (State BANKRUPT).</summary>
		static void Short(Play play, Seat seat)
		{
			Room room = play.Room;
			List<int> lands = OwnLands(room, seat);
			long worth = seat.Money + lands.Sum(l => (long)SellPrice(room, l));
			bool sell = worth >= play.Debt;
			room.Send(308011, new JObject
			{
				["UserId"] = seat.UserId, ["State"] = sell ? 4 : 2, ["LackOfMoney"] = play.Debt - seat.Money, ["LimitTime"] = 0,
				["SellList"] = new JArray(lands.Select(l => new JObject { ["LandId"] = l, ["Price"] = SellPrice(room, l) })),
				["AbleSell"] = sell ? 1 : 0, ["AbleLoan"] = 0, ["NeedGold"] = 0, ["ChargeMoney"] = 0,
			});
			if (!Acts(seat)) Await(play, seat, Wait.Sell);
			else if (sell) Sell(play, seat, 8, null);
			else Bankrupt(play, seat);
		}

		/// <summary>Sells the lands named (4) or, chosen by the stand-in (8), the cheapest first until the debt is covered; then pays it.</summary>
		static void Sell(Play play, Seat seat, int action, List<int> chosen)
		{
			Room room = play.Room;
			List<int> own = OwnLands(room, seat);
			List<int> sold = new List<int>();
			if (action == 4)
				sold = (chosen ?? new List<int>()).Where(own.Contains).Distinct().ToList();
			else
				foreach (int land in own.OrderBy(l => SellPrice(room, l)))
				{
					if (seat.Money + sold.Sum(l => (long)SellPrice(room, l)) >= play.Debt) break;
					sold.Add(land);
				}
			foreach (int land in sold)
			{
				seat.Money += SellPrice(room, land);
				room.Owner.Remove(land);
				room.Level.Remove(land);
			}
			room.Send(308031, new JObject { ["UserId"] = seat.UserId, ["Action"] = action, ["LimitTime"] = 0 });
			room.Send(500031, new JObject
			{
				["Updated"] = new JObject { ["Lands"] = new JArray(sold.Select(l => Land(room, l))), ["Users"] = new JArray(User(seat)) },
			});
			if (seat.Money < play.Debt)
			{
				Short(play, seat);
				return;
			}
			Pay(play, seat, play.Creditor, play.Debt);
			play.Debt = 0;
			EndAction(play, seat);
		}

		/// <summary>Bankrupt: what money is left goes to the creditor, the lands are freed; one player left ends the game.</summary>
		static void Bankrupt(Play play, Seat seat)
		{
			Room room = play.Room;
			List<int> lands = OwnLands(room, seat);
			foreach (int land in lands)
			{
				room.Owner.Remove(land);
				room.Level.Remove(land);
			}
			Seat creditor = play.Creditor;
			if (creditor != null) creditor.Money += seat.Money;
			seat.Money = 0;
			seat.Bankrupt = true;
			seat.State["Out"] = room.Seats.Count(s => s.Bankrupt);
			play.Debt = 0;
			play.Double = false;
			JArray users = new JArray(new JObject { ["Id"] = seat.UserId, ["Money"] = 0, ["Bankrupt"] = 1 });
			if (creditor != null) users.Add(User(creditor));
			room.Send(308031, new JObject { ["UserId"] = seat.UserId, ["Action"] = 2, ["LimitTime"] = 0 });
			room.Send(500031, new JObject
			{
				["Updated"] = new JObject { ["Lands"] = new JArray(lands.Select(l => Land(room, l))), ["Users"] = users },
			});
			if (room.Seats.Count(s => !s.Bankrupt) <= 1) End(play, 30);
			else EndAction(play, seat);
		}

		// ------------------------------------------------------------------ the client's packets

		internal static void RegisterLands()
		{
			// VA_LANDBUYACTION: the level bought (0: none).
			GameSocket.On(305020, (session, body) =>
			{
				Play play = Awaiting(session, Wait.Buy);
				if (play == null || Int(body, "LandId") != play.Land) return;
				play.Wait = Wait.None;
				Buy(play, play.Seat, play.Land, Int(body, "BuyLevel"));
			});
			// VA_PAYTOLLFEEACTION.
			GameSocket.On(307020, (session, body) =>
			{
				Play play = Awaiting(session, Wait.Toll);
				if (play == null || Int(body, "LandId") != play.Land) return;
				play.Wait = Wait.None;
				PayToll(play, play.Seat, play.Land);
			});
			// VA_TAKEOVERACTION.
			GameSocket.On(306020, (session, body) =>
			{
				Play play = Awaiting(session, Wait.TakeOver);
				if (play == null || Int(body, "LandId") != play.Land) return;
				play.Wait = Wait.None;
				TakeOver(play, play.Seat, play.Land, Int(body, "DoTakeOver") == 1);
			});
			// VA_LANDSELL_C2S: 4 the lands chosen, 8 chosen by the server, 2 bankruptcy (1, a loan, is not offered).
			GameSocket.On(308020, (session, body) =>
			{
				Play play = Awaiting(session, Wait.Sell);
				if (play == null) return;
				int action = Int(body, "Action");
				List<int> chosen = (body["SellList"] as JArray)?.Select(t => (int)t).ToList();
				Seat seat = play.Seat;
				long worth = seat.Money + OwnLands(play.Room, seat).Sum(l => (long)SellPrice(play.Room, l));
				if (action == 2 || worth < play.Debt) { play.Wait = Wait.None; Bankrupt(play, seat); }
				else if (action == 4 || action == 8) { play.Wait = Wait.None; Sell(play, seat, action, chosen); }
			});
		}
	}

	public static partial class GameSocket
	{
		static void RegisterBoardLands() { Board.RegisterLands(); }
	}
}
