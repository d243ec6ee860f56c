// The game server's plain stand-in: the deck paths (/deck/*): the list, the deck in use, and a character, a
// hero or an oopart put in a deck's slot or taken out, answered from the player's decks
// (Account.Characters.cs) and changing them as the request says. A character put in keeps only the ooparts of
// the slots its grade opens (CharSlotInfo); the others come out, as the answer's `opart` says.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public static partial class Http
	{
		static void RegisterDeck()
		{
			// The deck's slots popup (a hero or an oopart put in) and the PvP menu's deck popup.
			Bundle("ui/prefab/lobby/panel(lobby_ui_character_menu_block_popup)", "ui/prefab/lobby/panel(lobby_ui_pvp_menu_character_deck_info_popup)");
			On("/deck/list", r => r.Player == null ? Fail(110, "not logged in") : new JObject { ["decks"] = r.Player.DeckSection() });

			On("/deck/use", r =>
			{
				Account a = r.Player;
				if (a == null) return Fail(110, "not logged in");
				Account.Deck deck = a.FindDeck(r.Get<int>("DeckIdx"));
				if (deck == null) return Fail(301, "no such deck");
				a.DeckIdx = deck.DeckIdx;
				a.UserCharIdx = deck.UserCharIdx;
				return DeckAnswer(a, deck);
			});

			// A new player's deck chosen at the character select (its slot's InitCharChoice row, which made the deck of that
			// number): that deck in use, and the row's Dice in use (the player's from then on, at the row's DiceLv).
			On("/deck/Initialize", r =>
			{
				Account a = r.Player;
				if (a == null) return Fail(110, "not logged in");
				Account.Deck deck = a.FindDeck(r.Get<int>("selIdx"));
				if (deck == null) return Fail(301, "no such deck");
				a.DeckIdx = deck.DeckIdx;
				a.UserCharIdx = deck.UserCharIdx;
				JObject row = Tables.Row("InitCharChoice", "Idx", deck.DeckIdx);
				JObject dice = row != null ? a.Dices.FirstOrDefault(d => (int)d["DiceIdx"] == ((int?)row["Dice"] ?? 0)) : null;
				if (dice != null)
				{
					if ((int)dice["UserDiceIdx"] == -1) a.OwnDice(dice)["Level"] = (int?)row["DiceLv"] ?? 1;
					foreach (JObject d in a.Dices) d["Used"] = d == dice ? 1 : 0;
					a.UserDiceIdx = (int)dice["UserDiceIdx"];
				}
				return DeckAnswer(a, deck);
			});

			On("/deck/useChar", r =>
			{
				Account a = r.Player;
				if (a == null) return Fail(110, "not logged in");
				Account.Deck deck = a.FindDeck(r.Get<int>("DeckIdx"));
				JObject c = a.Char(r.Get<int>("UserCharIdx"));
				if (deck == null) return Fail(301, "no such deck");
				if (c == null) return Fail(201, "no such character");
				if ((int)c["Adventure"] != 0) return Fail(302, "the character is on an adventure");
				if (a.Decks.Any(d => d != deck && d.UserCharIdx == (int)c["UserCharIdx"])) return Fail(303, "the character is in another deck");

				JObject old = a.Char(deck.UserCharIdx);
				deck.UserCharIdx = (int)c["UserCharIdx"];
				if (deck.DeckIdx == a.DeckIdx) a.UserCharIdx = deck.UserCharIdx;
				// The ooparts of the slots the new character's grade keeps closed come out (Opart1..4: the one taken out of each slot).
				JObject removed = new JObject();
				JArray open = Account.GradeRow("CharSlotInfo", (int)c["CharIdx"])?["OopartsSlot"] as JArray;
				List<JObject> changed = new List<JObject>();
				for (int i = 0; i < deck.Oparts.Length; i++)
				{
					int taken = 0;
					if (deck.Oparts[i] != 0 && open != null && (i >= open.Count || (int)open[i] == 0))
					{
						taken = deck.Oparts[i];
						deck.Oparts[i] = 0;
						JObject o = a.Opart(taken);
						if (o != null) changed.Add(o);
					}
					removed["Opart" + (i + 1)] = taken;
				}
				a.Marks();
				JObject answer = DeckAnswer(a, deck);
				answer["chars"] = new JObject { ["updated"] = new JArray(new[] { old, c }.Where(x => x != null).Distinct().Select(x => x.DeepClone())) };
				answer["opart"] = removed;
				if (changed.Count > 0) answer["oparts"] = new JObject { ["updated"] = new JArray(changed.Select(o => o.DeepClone())) };
				return answer;
			});

			On("/deck/useHero", r =>
			{
				Account a = r.Player;
				if (a == null) return Fail(110, "not logged in");
				Account.Deck deck = a.FindDeck(r.Get<int>("DeckIdx"));
				JObject h = a.Hero(r.Get<int>("UserHeroIdx"));
				int slot = r.Get<int>("SlotIdx");
				if (deck == null) return Fail(301, "no such deck");
				if (h == null || (int)h["HeroIdx"] < 0) return Fail(311, "no such hero");
				if (slot < 1 || slot > deck.Heros.Length) return Fail(312, "no such slot");
				if (!SlotOpen(a, deck, "HeroSlot", slot)) return Fail(313, "the slot is locked");
				int idx = (int)h["UserHeroIdx"];
				JObject before = deck.Heros[slot - 1] != 0 ? a.Hero(deck.Heros[slot - 1]) : null;
				for (int i = 0; i < deck.Heros.Length; i++) if (deck.Heros[i] == idx) deck.Heros[i] = 0;
				deck.Heros[slot - 1] = idx;
				a.Marks();
				JObject answer = DeckAnswer(a, deck);
				answer["heros"] = new JObject { ["updated"] = new JArray(new[] { before, h }.Where(x => x != null).Distinct().Select(x => x.DeepClone())) };
				return answer;
			});

			On("/deck/unuseHero", r =>
			{
				Account a = r.Player;
				if (a == null) return Fail(110, "not logged in");
				Account.Deck deck = a.FindDeck(r.Get<int>("DeckIdx"));
				int slot = r.Get<int>("SlotIdx");
				if (deck == null) return Fail(301, "no such deck");
				if (slot < 1 || slot > deck.Heros.Length || deck.Heros[slot - 1] == 0) return Fail(314, "no hero in that slot");
				JObject h = a.Hero(deck.Heros[slot - 1]);
				deck.Heros[slot - 1] = 0;
				a.Marks();
				JObject answer = DeckAnswer(a, deck);
				if (h != null) answer["heros"] = new JObject { ["updated"] = new JArray(h.DeepClone()) };
				return answer;
			});

			On("/deck/useOpart", r =>
			{
				Account a = r.Player;
				if (a == null) return Fail(110, "not logged in");
				Account.Deck deck = a.FindDeck(r.Get<int>("DeckIdx"));
				JObject o = a.Opart(r.Get<int>("UserOpartIdx"));
				int slot = r.Get<int>("SlotIdx");
				if (deck == null) return Fail(301, "no such deck");
				if (o == null) return Fail(321, "no such oopart");
				if (slot < 1 || slot > deck.Oparts.Length) return Fail(312, "no such slot");
				if (!SlotOpen(a, deck, "OopartsSlot", slot)) return Fail(313, "the slot is locked");
				int idx = (int)o["UserOpartIdx"];
				JObject before = deck.Oparts[slot - 1] != 0 ? a.Opart(deck.Oparts[slot - 1]) : null;
				for (int i = 0; i < deck.Oparts.Length; i++) if (deck.Oparts[i] == idx) deck.Oparts[i] = 0;
				deck.Oparts[slot - 1] = idx;
				a.Marks();
				JObject answer = DeckAnswer(a, deck);
				answer["oparts"] = new JObject { ["updated"] = new JArray(new[] { before, o }.Where(x => x != null).Distinct().Select(x => x.DeepClone())) };
				return answer;
			});

			On("/deck/unuseOpart", r =>
			{
				Account a = r.Player;
				if (a == null) return Fail(110, "not logged in");
				Account.Deck deck = a.FindDeck(r.Get<int>("DeckIdx"));
				int slot = r.Get<int>("SlotIdx");
				if (deck == null) return Fail(301, "no such deck");
				if (slot < 1 || slot > deck.Oparts.Length || deck.Oparts[slot - 1] == 0) return Fail(322, "no oopart in that slot");
				JObject o = a.Opart(deck.Oparts[slot - 1]);
				deck.Oparts[slot - 1] = 0;
				a.Marks();
				JObject answer = DeckAnswer(a, deck);
				if (o != null) answer["oparts"] = new JObject { ["updated"] = new JArray(o.DeepClone()) };
				return answer;
			});
		}

		// Whether the deck's character's grade opens that slot (CharSlotInfo's HeroSlot or OopartsSlot, 1 open).
		static bool SlotOpen(Account a, Account.Deck deck, string kind, int slot)
		{
			JObject c = a.Char(deck.UserCharIdx);
			JArray open = c != null ? Account.GradeRow("CharSlotInfo", (int)c["CharIdx"])?[kind] as JArray : null;
			return open == null || slot <= open.Count && (int)open[slot - 1] != 0;
		}

		// A deck's change: the deck as it is now (the client takes an updated deck as the one in use), and the profile.
		static JObject DeckAnswer(Account a, Account.Deck deck)
		{
			return new JObject
			{
				["decks"] = new JObject { ["updated"] = new JArray(a.DeckJson(deck)) },
				["userInfo"] = a.UserInfo(),
			};
		}
	}
}
