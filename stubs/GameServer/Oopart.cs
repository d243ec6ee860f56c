// The game server's plain stand-in: the ooparts paths (/opart/list, /opart/buildup, /opart/compose, /opart/sell),
// answered from the player's ooparts (Account.Items.cs) in the `oparts` section that WebResponseOpartsInfo and the
// popups' parsers read, with the user info (money) after each change. What each costs or gives is the tables' as
// the client shows it: an enchant costs OopartsEnhancePrice's Plus[level] of the target's grade, uses up the
// material and succeeds by OopartsEnhanceProb's chance; a compose uses up the ooparts sent and their rows'
// materials (SynthItemOne/Two), costs the next grade's SynthReqMoney (OopartsGrowupInfo) and gives the first
// oopart of that grade; a sale gives each grade's SalePrice.
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public static partial class Http
	{
		static readonly System.Random enchantRandom = new System.Random();

		static void RegisterOopart()
		{
			foreach (string popup in new[] { "detail_info", "enchant", "enchant_result", "compose", "sell" })
				Bundle("ui/prefab/lobby/panel(lobby_ui_character_menu_ooparts_" + popup + "_popup)");
			Bundle("ui/prefab/popup/ui_composefullpopup", "ui/prefab/popup/ui_commonpopup_out");
			On("/opart/list", r => r.Player.WithCommon(new JObject { ["oparts"] = r.Player.OpartSection() }));

			On("/opart/buildup", r =>
			{
				Account p = r.Player;
				JObject target = p.Opart(r.Get<int>("TargetUserOpartIdx")), material = p.Opart(r.Get<int>("UserOpartIdx"));
				if (target == null || material == null || target == material) return Fail(1, "no such ooparts");
				if ((int)material["Used"] == 1) return Fail(2, "the material is in a deck");
				int grade = OpartGrade(target), level = (int)target["Level"];
				JObject growup = Tables.Row("OopartsGrowupInfo", "Grade", grade);
				if (growup != null && level >= ((int?)growup["MaxEnhance"] ?? 0)) return Fail(3, "the oopart is at its highest level");
				JArray plus = Tables.Row("OopartsEnhancePrice", "Grade", grade)?["Plus"] as JArray;
				int price = plus != null && plus.Count > 0 ? (int)plus[level <= 0 ? 0 : System.Math.Min(level, plus.Count - 1)] : 0;
				if (p.Gold < price) return Fail(4, "not enough gold");
				p.Gold -= price;
				p.Oparts.Remove(material);
				// The chance the popup quotes: the target grade's OopartsEnhanceProb row, its column of the material's grade
				// (up to System's OOPARTS_GRADE_LIMIT), in hundredths of a percent, times 0.9 for each level of the target, and
				// half again for a material of Type 3. A failed enchant uses up the material and the price all the same.
				JObject prob = Tables.Row("OopartsEnhanceProb", "Grade", grade);
				int limit = (int?)Tables.Row("System", "ID", "OOPARTS_GRADE_LIMIT")?["val"] ?? 6;
				int matGrade = System.Math.Min(System.Math.Max(OpartGrade(material), 1), limit);
				double chance = ((int?)prob?[new[] { "MatC", "MatB", "MatA", "MatS", "MatSS", "MatSSS" }[matGrade - 1]] ?? 0) * System.Math.Pow(0.9, level) / 100;
				if ((int?)Tables.Row("Ooparts", "Idx", (int)material["OpartIdx"])?["Type"] == 3) chance *= 1.5;
				bool success = enchantRandom.NextDouble() * 100 < chance;
				if (success)
				{
					target["Level"] = level + 1;
					target["LevelupCnt"] = (int)target["LevelupCnt"] + 1;
				}
				JObject answer = success ? new JObject() : Fail(5, "the enchant failed");
				answer["oparts"] = new JObject { ["updated"] = new JArray(target.DeepClone()), ["deleted"] = new JArray((int)material["UserOpartIdx"]) };
				return p.WithCommon(answer);
			});

			On("/opart/compose", r =>
			{
				Account p = r.Player;
				List<JObject> used = UserIdxs(r, "UserOpartIdxs").Select(p.Opart).ToList();
				if (used.Count < 2 || used.Any(o => o == null)) return Fail(1, "no such ooparts");
				if (used.Any(o => (int)o["Used"] == 1)) return Fail(2, "an oopart is in a deck");
				int grade = OpartGrade(used[0]) + 1;
				JObject result = Tables.Rows("Ooparts").OfType<JObject>().FirstOrDefault(row => (int?)row["grade"] == grade);
				if (result == null) return Fail(3, "no oopart of the next grade");
				int price = (int?)Tables.Row("OopartsGrowupInfo", "Grade", grade)?["SynthReqMoney"] ?? 0;
				if (p.Gold < price) return Fail(4, "not enough gold");
				Dictionary<int, int> needs = new Dictionary<int, int>();
				foreach (JObject o in used)
				{
					JObject row = Tables.Row("Ooparts", "Idx", (int)o["OpartIdx"]);
					foreach (string n in new[] { "One", "Two" })
					{
						int idx = (int?)row?["SynthItem" + n + "_Idx"] ?? 0, count = (int?)row?["SynthItem" + n + "_cnt"] ?? 0;
						if (idx > 0 && count > 0) needs[idx] = (needs.ContainsKey(idx) ? needs[idx] : 0) + count;
					}
				}
				List<JObject> spent = needs.Keys.Select(idx => p.Items.FirstOrDefault(i => (int)i["ItemIdx"] == idx)).ToList();
				if (spent.Any(i => i == null || (int)i["ItemCnt"] < needs[(int)i["ItemIdx"]])) return Fail(5, "not enough materials");
				p.Gold -= price;
				foreach (JObject item in spent) item["ItemCnt"] = (int)item["ItemCnt"] - needs[(int)item["ItemIdx"]];
				foreach (JObject o in used) p.Oparts.Remove(o);
				JObject created = p.AddOpart((int)result["Idx"]);
				return p.WithCommon(new JObject
				{
					["oparts"] = new JObject { ["created"] = new JArray(created.DeepClone()), ["deleted"] = new JArray(used.Select(o => (int)o["UserOpartIdx"])) },
					["inventory"] = new JObject { ["updated"] = new JArray(spent.Select(i => i.DeepClone())) },
				});
			});

			On("/opart/sell", r =>
			{
				Account p = r.Player;
				List<JObject> sold = UserIdxs(r, "UserOpartIdxs").Select(p.Opart).ToList();
				if (sold.Count == 0 || sold.Any(o => o == null)) return Fail(1, "no such ooparts");
				if (sold.Any(o => (int)o["Used"] == 1)) return Fail(2, "an oopart is in a deck");
				foreach (JObject o in sold)
				{
					p.Gold += (int?)Tables.Row("OopartsGrowupInfo", "Grade", OpartGrade(o))?["SalePrice"] ?? 0;
					p.Oparts.Remove(o);
				}
				return p.WithCommon(new JObject { ["oparts"] = new JObject { ["deleted"] = new JArray(sold.Select(o => (int)o["UserOpartIdx"])) } });
			});
		}

		static int OpartGrade(JObject opart)
		{
			return (int?)Tables.Row("Ooparts", "Idx", (int)opart["OpartIdx"])?["grade"] ?? 0;
		}

		/// <summary>A list of user indexes the client sends as a JSON array in a string (LitJson's ToJson of an int[]).</summary>
		static List<int> UserIdxs(Request r, string key)
		{
			JToken value = r.Data[key];
			if (value == null) return new List<int>();
			JArray list = value.Type == JTokenType.String ? JsonConvert.DeserializeObject<JArray>((string)value) : value as JArray;
			return list != null ? list.Select(v => (int)v).ToList() : new List<int>();
		}
	}
}
