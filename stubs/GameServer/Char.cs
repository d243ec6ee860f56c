// The game server's plain stand-in: the character paths (/char/*): the list, enchant (buildup), compose and
// sell, answered from the player's characters (Account.Characters.cs) and changing them as the request says:
// an enchanted character gets the exp its materials give and the level that exp reaches (CharGrowupInfo,
// CharLvUpExp, as the enchant popup's preview counts them) for the gold the popup shows; composed characters
// are gone, with the next grade's SynthReqMoney and the compose items both their cards name (SynthItemOne/Two),
// as the compose popup quotes them, and a character of the next grade is new; a sold character is gone and its
// grade's SalePrice and SaleAllow for each level above 1 are in the player's gold, as the sell popup shows.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public static partial class Http
	{
		static void RegisterChar()
		{
			// The character menu's screens, the characters' icons and the skill and costume icons they show.
			foreach (string screen in new[] { "", "_detail_info_popup", "_ability_detail_info", "_character_enchant_popup", "_character_enchant_result_popup",
				"_character_compose_popup", "_character_compose_result_popup", "_character_sell_popup", "_character_promotion", "_hero_skill_star_up_popup" })
				Bundle("ui/prefab/lobby/panel(lobby_ui_character_menu" + screen + ")");
			Bundle("ui/charactericon", "ui/skillicon", "ui/costumeicon");
			On("/char/list", r => r.Player == null ? Fail(110, "not logged in") : new JObject { ["chars"] = r.Player.CharSection() });

			On("/char/buildup", r =>
			{
				Account a = r.Player;
				if (a == null) return Fail(110, "not logged in");
				JObject target = a.Char(r.Get<int>("TargetUserCharIdx"));
				List<JObject> food;
				string error = Materials(a, r.Get<string>("UserCharIdxs"), out food);
				if (target == null) return Fail(201, "no such character");
				if (error != null) return Fail(202, error);
				if (food.Count == 0) return Fail(203, "no material");
				if (food.Contains(target)) return Fail(204, "a character cannot be its own material");

				int cardIdx = (int)target["CharIdx"];
				JObject card = Tables.Row("CharCard", "CardIdx", cardIdx);
				JObject growup = Account.GradeRow("CharGrowupInfo", cardIdx);
				JArray need = Account.GradeRow("CharLvUpExp", cardIdx)?["Lv"] as JArray;
				if (card == null || growup == null || need == null) return Fail(205, "no table row for that character");
				int level = (int)target["Level"], max = (int)growup["MaxLevel"];
				if (level >= max) return Fail(206, "at its top level");

				int exp = 0;
				foreach (JObject f in food)
				{
					JObject fcard = Tables.Row("CharCard", "CardIdx", (int)f["CharIdx"]);
					JObject fgrow = Account.GradeRow("CharGrowupInfo", (int)f["CharIdx"]);
					if (fcard == null || fgrow == null) continue;
					int add = (int)fgrow["AddExp"] + ((int)f["Level"] - 1) * (int)fgrow["AddAllow"];
					// A collaboration character (Type 5) gets twice from its own character, half from Type 3, a quarter from Type 1.
					if ((int)card["Type"] == 5) add = (int)fcard["ResIdx"] == (int)card["ResIdx"] ? add * 2 : (int)fcard["Type"] == 3 ? add / 2 : (int)fcard["Type"] == 1 ? add / 4 : add;
					else if ((int)fcard["Type"] == 3 || (int)fcard["ResIdx"] == (int)card["ResIdx"]) add *= 2;
					exp += add;
				}
				int price = (int)(exp * (int)growup["LvUpMoneyNum"] * 0.1f);
				if (a.Gold < price) return Fail(207, "not enough gold");

				a.Gold -= price;
				int total = (int)target["Exp"] + exp;
				// The level the total reaches: Lv[i] is the total exp needed to leave level i (Lv[1] below level 2).
				int next = level;
				for (int i = level; i <= max; i++)
				{
					int threshold = i <= 1 ? (int)need[1] : i == max ? (int)need[i - 1] : (int)need[i];
					next = i;
					if (threshold > total) break;
				}
				target["Exp"] = total;
				target["Level"] = next;
				foreach (JObject f in food) a.Chars.Remove(f);
				return new JObject
				{
					["chars"] = new JObject { ["deleted"] = new JArray(food.Select(f => (int)f["UserCharIdx"])), ["updated"] = new JArray(target.DeepClone()) },
					["userInfo"] = a.UserInfo(),
				};
			});

			On("/char/compose", r =>
			{
				Account a = r.Player;
				if (a == null) return Fail(110, "not logged in");
				List<JObject> pair;
				string error = Materials(a, r.Get<string>("UserCharIdxs"), out pair);
				if (error != null) return Fail(202, error);
				if (pair.Count != 2) return Fail(211, "compose takes two characters");
				JObject one = Tables.Row("CharCard", "CardIdx", (int)pair[0]["CharIdx"]), two = Tables.Row("CharCard", "CardIdx", (int)pair[1]["CharIdx"]);
				if (one == null || two == null) return Fail(205, "no table row for that character");
				int grade = (int)one["Grade"];
				if ((int)two["Grade"] != grade) return Fail(212, "not of the same grade");
				foreach (JObject c in pair)
					if ((int)c["Level"] < Account.MaxLevel((int)c["CharIdx"])) return Fail(213, "not at its top level");
				// The grade made's row prices it (the popup's GetCharGrowupInfoByGrade(Grade + 1)).
				JObject growup = Tables.Row("CharGrowupInfo", "Grade", grade + 1);
				int price = growup != null ? (int?)growup["SynthReqMoney"] ?? 0 : 0;
				if (a.Gold < price) return Fail(207, "not enough gold");
				// The compose materials both characters' cards name (SynthItemOne/Two: item and count), from the inventory.
				List<Tuple<JObject, int>> materials = new List<Tuple<JObject, int>>();
				foreach (JObject card in new[] { one, two })
					foreach (string m in new[] { "SynthItemOne", "SynthItemTwo" })
					{
						int item = (int?)card[m + "_Idx"] ?? 0, need = (int?)card[m + "_cnt"] ?? 0;
						if (item <= 0 || need <= 0) continue;
						JObject held = a.Items.FirstOrDefault(i => (int)i["ItemIdx"] == item);
						int taken = materials.Where(t => t.Item1 == held).Sum(t => t.Item2);
						if (held == null || (int)held["ItemCnt"] - taken < need) return Fail(215, "not enough materials");
						materials.Add(Tuple.Create(held, need));
					}
				// The next grade's card of the first character (the same character when the table has one).
				List<JObject> higher = Tables.Rows("CharCard").OfType<JObject>().Where(c => (int)c["Grade"] == grade + 1).ToList();
				JObject made = higher.FirstOrDefault(c => (int)c["ResIdx"] == (int)one["ResIdx"]) ?? higher.FirstOrDefault();
				if (made == null) return Fail(214, "no higher grade");

				a.Gold -= price;
				foreach (Tuple<JObject, int> m in materials) m.Item1["ItemCnt"] = (int)m.Item1["ItemCnt"] - m.Item2;
				a.Items.RemoveAll(i => (int)i["ItemCnt"] <= 0);
				foreach (JObject c in pair) a.Chars.Remove(c);
				JObject created = a.AddChar((int)made["CardIdx"], 1);
				return new JObject
				{
					["chars"] = new JObject { ["deleted"] = new JArray(pair.Select(c => (int)c["UserCharIdx"])), ["created"] = new JArray(created.DeepClone()) },
					["userInfo"] = a.UserInfo(),
					["inventory"] = a.Inventory(),
				};
			});

			On("/char/sell", r =>
			{
				Account a = r.Player;
				if (a == null) return Fail(110, "not logged in");
				List<JObject> sold;
				string error = Materials(a, r.Get<string>("UserCharIdxs"), out sold);
				if (error != null) return Fail(202, error);
				if (sold.Count == 0) return Fail(221, "nothing to sell");
				int gold = 0;
				foreach (JObject c in sold)
				{
					JObject growup = Account.GradeRow("CharGrowupInfo", (int)c["CharIdx"]);
					if (growup != null) gold += ((int?)growup["SalePrice"] ?? 0) + ((int)c["Level"] - 1) * ((int?)growup["SaleAllow"] ?? 0);
				}
				a.Gold += gold;
				foreach (JObject c in sold) a.Chars.Remove(c);
				return new JObject
				{
					["chars"] = new JObject { ["deleted"] = new JArray(sold.Select(c => (int)c["UserCharIdx"])) },
					["userInfo"] = a.UserInfo(),
				};
			});
		}

		// The characters a list names (a JSON array of UserCharIdx, as the client sends it): each the player's own,
		// once, in no deck and not on an adventure; or what is wrong.
		static string Materials(Account a, string list, out List<JObject> chars)
		{
			chars = new List<JObject>();
			JArray idxs;
			try { idxs = JArray.Parse(string.IsNullOrEmpty(list) ? "[]" : list); } catch (Exception) { return "not a list"; }
			foreach (JToken t in idxs)
			{
				JObject c = a.Char((int)t);
				if (c == null) return "no such character " + t;
				if (chars.Contains(c)) return "the same character twice";
				if ((int)c["Used"] != 0) return "a character in a deck";
				if ((int)c["Adventure"] != 0) return "a character on an adventure";
				chars.Add(c);
			}
			return null;
		}
	}
}
