// The game server's plain stand-in: the hero paths (/hero/*): the lists, level up and build up (a hero got
// with its pieces, or raised a star), answered from the player's heroes (Account.Characters.cs) and changing
// them as the request says, for the pieces and gold the CharHero table's rows name (LvUpReqPiece and LvUpPrice
// for a level, the next star's UpgradeReqPiece and UpgradePrice for a star, and for a star up its materials).
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public static partial class Http
	{
		static void RegisterHero()
		{
			// The hero screens, and the heroes' models that the tables name (RES_CharHero).
			Bundle("ui/prefab/lobby/panel(lobby_ui_hero_manage)", "ui/prefab/lobby/panel(lobby_ui_hero_get_popup)", "ui/prefab/popup/hero_levelup_popup",
				"ui/prefab/popup/hero_upgrade_popup", "ui/prefab/popup/ui_heroskillinfopopup", "ui/prefab/popup/ui_herocombopopup");
			foreach (JObject row in Tables.Rows("RES_CharHero"))
			{
				if (row["Model"] != null) Bundle("character/" + row.Value<string>("Model"));
				// and their pictures, which the hero's detail shows.
				if (row["ImagePrefab"] != null) Bundle("character2d/" + row.Value<string>("ImagePrefab"));
			}
			// The heroes the player has, and (listall) every hero of the table with the ones not got yet.
			On("/hero/list", r => r.Player == null ? Fail(110, "not logged in") : new JObject
			{
				["heros"] = Account.Current(new JArray(r.Player.Heroes.Where(h => (int)h["HeroIdx"] >= 0).Select(h => h.DeepClone()))),
			});
			On("/hero/listall", r => r.Player == null ? Fail(110, "not logged in") : new JObject { ["heros"] = r.Player.HeroSection() });

			On("/hero/levelup", r =>
			{
				Account a = r.Player;
				if (a == null) return Fail(110, "not logged in");
				JObject h = a.Hero(r.Get<int>("UserHeroIdx"));
				if (h == null || (int)h["HeroIdx"] < 0) return Fail(311, "no such hero");
				JObject row = Tables.Row("CharHero", "HeroIdx", (int)h["HeroIdx"]);
				if (row == null) return Fail(205, "no table row for that hero");
				if ((int)h["HeroLv"] >= (int)row["MaxLv"]) return Fail(331, "at its top level");
				int pieces = (int?)row["LvUpReqPiece"] ?? 0, price = (int?)row["LvUpPrice"] ?? 0;
				if ((int)h["PieceCnt"] < pieces) return Fail(332, "not enough pieces");
				if (a.Gold < price) return Fail(207, "not enough gold");
				a.Gold -= price;
				h["PieceCnt"] = (int)h["PieceCnt"] - pieces;
				h["HeroLv"] = (int)h["HeroLv"] + 1;
				return HeroAnswer(a, h);
			});

			On("/hero/buildup", r =>
			{
				Account a = r.Player;
				if (a == null) return Fail(110, "not logged in");
				JObject h = a.Hero(r.Get<int>("UserHeroIdx"));
				if (h == null) return Fail(311, "no such hero");
				int stars = 0;
				if ((int)h["HeroIdx"] >= 0)
				{
					JObject now = Tables.Row("CharHero", "HeroIdx", (int)h["HeroIdx"]);
					stars = now != null ? (int)now["Stars"] : 0;
				}
				JObject next = Tables.Rows("CharHero").OfType<JObject>().FirstOrDefault(x => (int)x["charResIdx"] == (int)h["ResIdx"] && (int)x["Stars"] == stars + 1);
				if (next == null) return Fail(333, "at its top star");
				int pieces = (int?)next["UpgradeReqPiece"] ?? 0, price = stars == 0 ? 0 : (int?)next["UpgradePrice"] ?? 0;
				if ((int)h["PieceCnt"] < pieces) return Fail(332, "not enough pieces");
				if (a.Gold < price) return Fail(207, "not enough gold");
				// A star up (not a hero got) takes the materials the next star's row names (UpgradeOne/Two: item and count).
				List<Tuple<JObject, int>> materials = new List<Tuple<JObject, int>>();
				foreach (string m in stars == 0 ? new string[0] : new[] { "UpgradeOne", "UpgradeTwo" })
				{
					int item = (int?)next[m + "_Idx"] ?? 0, need = (int?)next[m + "_cnt"] ?? 0;
					if (item <= 0 || need <= 0) continue;
					JObject held = a.Items.FirstOrDefault(i => (int)i["ItemIdx"] == item);
					if (held == null || (int)held["ItemCnt"] - materials.Where(t => t.Item1 == held).Sum(t => t.Item2) < need) return Fail(334, "not enough materials");
					materials.Add(Tuple.Create(held, need));
				}
				a.Gold -= price;
				foreach (Tuple<JObject, int> m in materials) m.Item1["ItemCnt"] = (int)m.Item1["ItemCnt"] - m.Item2;
				a.Items.RemoveAll(i => (int)i["ItemCnt"] <= 0);
				h["PieceCnt"] = (int)h["PieceCnt"] - pieces;
				h["HeroIdx"] = (int)next["HeroIdx"];
				if ((int)h["HeroLv"] < 1) h["HeroLv"] = 1;
				JObject answer = HeroAnswer(a, h);
				if (materials.Count > 0) answer["inventory"] = a.Inventory();
				return answer;
			});
		}

		// A hero's change: the hero, the deck in use when it holds it (the client takes an updated deck as the one in use), the profile.
		static JObject HeroAnswer(Account a, JObject h)
		{
			JObject answer = new JObject
			{
				["heros"] = new JObject { ["updated"] = new JArray(h.DeepClone()) },
				["userInfo"] = a.UserInfo(),
			};
			Account.Deck current = a.CurrentDeck;
			if (current.Heros.Contains((int)h["UserHeroIdx"])) answer["decks"] = new JObject { ["updated"] = new JArray(a.DeckJson(current)) };
			return answer;
		}
	}
}
