// The game server's plain stand-in: a player's characters, heroes, decks and costumes while it runs, in the
// client's own shapes (UserCharCard, CharHero, CUserDeck, CostumeListData), their numbering, and what the
// client's common sections read of them (`chars`, `heros`, `decks`, UserInfo.CurDeck). A new player's first
// ones come from the shipped tables: deck N as the InitCharChoice row of Idx N sets it (the character choice's
// slot N; /deck/Initialize uses it): its character at CharLv, its heroes (HeroOne to HeroThree) and its ooparts
// (OopartsOne to OopartsFour, new ones at their Lv), or the next cards' characters where no row is; two more
// of the first card at level 1 and two at its grade's top level (CharGrowupInfo.MaxLevel), two more of the
// second card, four of the first collaboration card at its top level; one hero of each character of the
// CharHero table, those the rows name owned (its one-star row), the others not yet, each with pieces.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public partial class Account
	{
		List<JObject> chars, heroes;
		List<Deck> decks;
		readonly List<int> costumes = new List<int>();
		int lastUserCharIdx, lastUserHeroIdx;

		/// <summary>A deck: its character, and the user indexes of its heroes (3 slots) and ooparts (4 slots), 0 for none.</summary>
		public class Deck
		{
			public int DeckIdx;
			public int UserCharIdx;
			public int[] Heros = new int[3];
			public int[] Oparts = new int[4];
		}

		/// <summary>The player's characters, each in UserCharCard's shape.</summary>
		public List<JObject> Chars
		{
			get
			{
				if (chars == null) NewCharacters();
				return chars;
			}
		}

		/// <summary>The player's heroes, one for each character of the CharHero table, in CharHero's shape (HeroIdx -1: not owned yet).</summary>
		public List<JObject> Heroes
		{
			get
			{
				if (heroes == null) NewCharacters();
				return heroes;
			}
		}

		public List<Deck> Decks
		{
			get
			{
				if (decks == null) NewCharacters();
				return decks;
			}
		}

		void NewCharacters()
		{
			chars = new List<JObject>();
			heroes = new List<JObject>();
			decks = new List<Deck>();
			List<JObject> cards = Tables.Rows("CharCard").OfType<JObject>().ToList();
			List<JObject> choices = Tables.Rows("InitCharChoice").OfType<JObject>().ToList();
			JObject choice = choices.FirstOrDefault(r => (int)r["Idx"] == 1);
			int first = choice != null ? (int)choice["CharIdx"] : cards.Count > 0 ? (int)cards[0]["CardIdx"] : 0;
			List<int> others = cards.Select(c => (int)c["CardIdx"]).Where(i => i != first).ToList();
			string[] nth = { "One", "Two", "Three", "Four" };

			foreach (IGrouping<int, JObject> hero in Tables.Rows("CharHero").OfType<JObject>().GroupBy(r => (int)r["charResIdx"]))
			{
				JObject one = hero.OrderBy(r => (int)r["Stars"]).First();
				bool owned = choices.Any(c => nth.Take(3).Any(n => (int?)c["Hero" + n] == (int)one["HeroIdx"]));
				// Pieces enough for the next star of the owned one, and for the first star of the others.
				JObject next = owned ? hero.FirstOrDefault(r => (int)r["Stars"] == (int)one["Stars"] + 1) : one;
				heroes.Add(new JObject
				{
					["SlotIdx"] = 0, ["UserHeroIdx"] = ++lastUserHeroIdx, ["ResIdx"] = hero.Key, ["Used"] = 0,
					["HeroIdx"] = owned ? (int)one["HeroIdx"] : -1, ["HeroLv"] = owned ? 1 : 0,
					["PieceCnt"] = (next != null ? (int?)next["UpgradeReqPiece"] ?? 0 : 0) + 2 * ((int?)one["LvUpReqPiece"] ?? 0), ["Decks"] = new JArray(),
				});
			}

			for (int d = 1; d <= 3; d++)
			{
				JObject row = choices.FirstOrDefault(r => (int)r["Idx"] == d);
				int cardIdx = row != null ? (int)row["CharIdx"] : d == 1 || others.Count < d - 1 ? first : others[d - 2];
				Deck deck = new Deck { DeckIdx = d, UserCharIdx = (int)AddChar(cardIdx, row != null ? (int?)row["CharLv"] ?? 1 : 1)["UserCharIdx"] };
				for (int i = 0; row != null && i < deck.Heros.Length; i++)
				{
					JObject hero = heroes.FirstOrDefault(h => (int)h["HeroIdx"] == ((int?)row["Hero" + nth[i]] ?? 0));
					if (hero != null) deck.Heros[i] = (int)hero["UserHeroIdx"];
				}
				for (int i = 0; row != null && i < deck.Oparts.Length; i++)
				{
					int opartIdx = (int?)row["Ooparts" + nth[i]] ?? 0;
					if (Tables.Row("Ooparts", "Idx", opartIdx) == null) continue;
					JObject o = AddOpart(opartIdx);
					o["Level"] = (int?)row["Ooparts" + nth[i] + "Lv"] ?? 0;
					deck.Oparts[i] = (int)o["UserOpartIdx"];
				}
				decks.Add(deck);
			}
			DeckIdx = 1;
			UserCharIdx = decks[0].UserCharIdx;

			int top = MaxLevel(first);
			AddChar(first, 1); AddChar(first, 1);
			AddChar(first, top); AddChar(first, top);
			if (others.Count > 0) { AddChar(others[0], 1); AddChar(others[0], 1); }
			// Four of the first collaboration card (Type 5) at its grade's top level: a promotion takes one of them and
			// three like it.
			JObject collabo = cards.FirstOrDefault(c => (int)c["Type"] == 5);
			if (collabo != null) for (int i = 0; i < 4; i++) AddChar((int)collabo["CardIdx"], MaxLevel((int)collabo["CardIdx"]));
			foreach (JObject c in chars) c["NewGet"] = 0;
			Marks();
		}

		/// <summary>A new character of that card at level 1, in the bag.</summary>
		public JObject AddChar(int cardIdx)
		{
			return AddChar(cardIdx, 1);
		}

		/// <summary>A new character of that card at that level (its card's costume), in the bag.</summary>
		public JObject AddChar(int cardIdx, int level)
		{
			JObject card = Tables.Row("CharCard", "CardIdx", cardIdx);
			JObject c = new JObject
			{
				["UserCharIdx"] = ++lastUserCharIdx, ["Used"] = 0, ["Adventure"] = 0, ["Level"] = level, ["Exp"] = ExpOfLevel(cardIdx, level),
				["CharIdx"] = cardIdx, ["CostumeIdx"] = card != null ? (int?)card["CostumeIdx"] ?? 0 : 0, ["ActLimitTime"] = 0,
				["UpdateDate"] = 0, ["Decks"] = new JArray(), ["NewGet"] = 1, ["NewCostume"] = false,
			};
			(chars ?? Chars).Add(c);
			if (CharsSeen != null && !CharsSeen.Contains(cardIdx)) CharsSeen.Add(cardIdx);
			return c;
		}

		public JObject Char(int userCharIdx)
		{
			return Chars.FirstOrDefault(c => (int)c["UserCharIdx"] == userCharIdx);
		}

		public JObject Hero(int userHeroIdx)
		{
			return Heroes.FirstOrDefault(h => (int)h["UserHeroIdx"] == userHeroIdx);
		}

		public Deck FindDeck(int deckIdx)
		{
			return Decks.FirstOrDefault(d => d.DeckIdx == deckIdx);
		}

		/// <summary>The deck in use.</summary>
		public Deck CurrentDeck
		{
			get { return FindDeck(DeckIdx) ?? Decks[0]; }
		}

		/// <summary>Each character's, hero's and oopart's Used and Decks as the decks hold them: Used 1 when in any deck.</summary>
		public void Marks()
		{
			foreach (JObject c in Chars)
			{
				int idx = (int)c["UserCharIdx"];
				int[] d = Decks.Where(k => k.UserCharIdx == idx).Select(k => k.DeckIdx).ToArray();
				c["Decks"] = new JArray(d);
				c["Used"] = d.Length > 0 ? 1 : 0;
			}
			foreach (JObject h in Heroes)
			{
				int idx = (int)h["UserHeroIdx"];
				int[] d = Decks.Where(k => k.Heros.Contains(idx)).Select(k => k.DeckIdx).ToArray();
				h["Decks"] = new JArray(d);
				h["Used"] = d.Length > 0 ? 1 : 0;
			}
			foreach (JObject o in Oparts)
			{
				int idx = (int)o["UserOpartIdx"];
				int[] d = Decks.Where(k => k.Oparts.Contains(idx)).Select(k => k.DeckIdx).ToArray();
				o["Decks"] = new JArray(d);
				o["Used"] = d.Length > 0 ? 1 : 0;
			}
		}

		/// <summary>A deck in CUserDeck's shape: its character, and its heroes and ooparts each with the slot (1-based) it sits in.</summary>
		public JObject DeckJson(Deck deck)
		{
			JArray heros = Slotted(deck.Heros, Hero), oparts = Slotted(deck.Oparts, Opart);
			JObject c = Char(deck.UserCharIdx);
			return new JObject
			{
				["DeckIdx"] = deck.DeckIdx, ["UserChar"] = c != null ? c.DeepClone() : new JObject(), ["UserHeros"] = heros, ["UserOparts"] = oparts,
			};
		}

		// The heroes or ooparts in a deck's slots (their numbers, 0 an empty slot), each with the slot (1-based) it sits in.
		static JArray Slotted(int[] slots, Func<int, JObject> find)
		{
			JArray list = new JArray();
			for (int i = 0; i < slots.Length; i++)
			{
				JObject x = slots[i] != 0 ? find(slots[i]) : null;
				if (x == null) continue;
				JObject copy = (JObject)x.DeepClone();
				copy["SlotIdx"] = i + 1;
				list.Add(copy);
			}
			return list;
		}

		/// <summary>UserInfo.CurDeck: the deck in use.</summary>
		public JObject CurDeck()
		{
			return DeckJson(CurrentDeck);
		}

		/// <summary>The common `decks` section with every deck.</summary>
		public JObject DeckSection()
		{
			return Current(new JArray(Decks.Select(DeckJson)));
		}

		public JObject CharSection()
		{
			return Current(new JArray(Chars.Select(c => c.DeepClone())));
		}

		public JObject HeroSection()
		{
			return Current(new JArray(Heroes.Select(h => h.DeepClone())));
		}

		/// <summary>The costumes the player bought (their CostumeIdx), in CostumeListData's shape.</summary>
		public JArray CostumeList()
		{
			JArray list = new JArray();
			int n = 0;
			foreach (int idx in costumes)
				list.Add(new JObject { ["UserCostumeIdx"] = ++n, ["CostumeIdx"] = idx, ["ActLimitTime"] = 0, ["UseLimitTime"] = 0, ["Level"] = 1 });
			return list;
		}

		/// <summary>The costumes of the costume tickets among the items given (CostumeListData's shape).</summary>
		public JArray CostumesOf(JArray given)
		{
			JArray list = new JArray();
			foreach (JObject item in given.OfType<JObject>())
			{
				JObject ticket = (int?)item["ItemType"] == CostumeType ? Tables.Row("Item", "Idx", (int?)item["ItemIdx"] ?? 0) : null;
				if (ticket == null) continue;
				JObject costume = CostumeList().OfType<JObject>().FirstOrDefault(c => (int)c["CostumeIdx"] == (int)ticket["ItemVal"]);
				if (costume != null) list.Add(costume);
			}
			return list;
		}

		public bool HasCostume(int costumeIdx)
		{
			return costumes.Contains(costumeIdx);
		}

		/// <summary>A costume the player gets (bought, or given).</summary>
		public void AddCostume(int costumeIdx)
		{
			if (!costumes.Contains(costumeIdx)) costumes.Add(costumeIdx);
		}

		// The card's grade's row of a table keyed by Grade.
		public static JObject GradeRow(string table, int cardIdx)
		{
			JObject card = Tables.Row("CharCard", "CardIdx", cardIdx);
			return card == null ? null : Tables.Row(table, "Grade", (int)card["Grade"]);
		}

		public static int MaxLevel(int cardIdx)
		{
			JObject g = GradeRow("CharGrowupInfo", cardIdx);
			return g != null ? (int?)g["MaxLevel"] ?? 1 : 1;
		}

		// The exp a character of that card has at the start of that level (CharLvUpExp: Lv[i] is the total to leave level i).
		public static int ExpOfLevel(int cardIdx, int level)
		{
			JObject lv = GradeRow("CharLvUpExp", cardIdx);
			JArray need = lv != null ? lv["Lv"] as JArray : null;
			if (need == null || level <= 1) return 0;
			return (int)need[Math.Min(level - 1, need.Count - 1)];
		}
	}
}
