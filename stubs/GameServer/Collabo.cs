// The game server's plain stand-in: the collabo pieces (/collabo/piecelist): the player's items (the skeleton's
// Items; the pieces are ItemType 41, whose Item row's ItemVal is the character card they make) in the common
// `inventory` section, which the client sorts into its collabo inventory; and the exchange (/collabo/alignment):
// ten pieces of a character (the ten the client asks for) become that character, answered as
// WebResponseCollaboList reads it (the pieces under `items`, the new character under `chars`). A collaboration
// character (CharCard Type 5) is enchanted with /collabo/buildup, as /char/buildup enchants the others (the exp of its
// materials counted for its type, as the enchant popup counts it), and promoted with /collabo/upgrade: three like it
// (the same card at the same level) and itself, at its grade's top level, become its character's card of the next
// grade for that grade's UpgradeReqMoney (CharGrowupInfo, the price the promotion screen shows).
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public static partial class Http
	{
		static void RegisterCollabo()
		{
			Bundle("ui/prefab/lobby/panel(lobby_ui_collabo_exchange)", "ui/prefab/lobby/panel(lobby_ui_collabo_get_popup)", "ui/prefab/lobby/panel(lobby_ui_collabo_upgrade_popup)");
			On("/collabo/piecelist", r =>
			{
				r.Player.GiveFirstItems();
				return r.Player.WithCommon(new JObject { ["inventory"] = r.Player.Inventory() });
			});

			On("/collabo/alignment", r =>
			{
				Account p = r.Player;
				int cardIdx = r.Get<int>("charIdx");
				JObject item = p.Items.FirstOrDefault(i => (int)i["ItemType"] == 41 && (int?)Tables.Row("Item", "Idx", (int)i["ItemIdx"])?["ItemVal"] == cardIdx);
				if (item == null || (int)item["ItemCnt"] < PiecesOfACharacter) return Fail(1, "not enough pieces");
				item["ItemCnt"] = (int)item["ItemCnt"] - PiecesOfACharacter;
				JObject created = p.AddChar(cardIdx);
				return p.WithCommon(new JObject
				{
					["items"] = new JObject { ["updated"] = new JArray(item.DeepClone()) },
					["inventory"] = new JObject { ["updated"] = new JArray(item.DeepClone()) },
					["chars"] = new JObject { ["created"] = new JArray(created.DeepClone()) },
				});
			});

			On("/collabo/buildup", r => handlers["/char/buildup"](r));

			On("/collabo/upgrade", r =>
			{
				Account p = r.Player;
				List<JObject> four;
				string error = Materials(p, r.Get<string>("UserCharIdxs"), out four);
				if (error != null) return Fail(202, error);
				if (four.Count != 4) return Fail(231, "a promotion takes three characters and the one promoted");
				JObject target = four[3], card = Tables.Row("CharCard", "CardIdx", (int)target["CharIdx"]);
				if (card == null || (int)card["Type"] != 5) return Fail(232, "not a collaboration character");
				if (four.Any(c => (int)c["CharIdx"] != (int)target["CharIdx"] || (int)c["Level"] != (int)target["Level"])) return Fail(233, "not the same character at the same level");
				if ((int)target["Level"] < Account.MaxLevel((int)target["CharIdx"])) return Fail(213, "not at its top level");
				int grade = (int)card["Grade"] + 1;
				JObject next = Tables.Rows("CharCard").OfType<JObject>().FirstOrDefault(c => (int)c["ResIdx"] == (int)card["ResIdx"] && (int)c["Type"] == 5 && (int)c["Grade"] == grade);
				if (next == null) return Fail(214, "no higher grade");
				int price = (int?)Tables.Row("CharGrowupInfo", "Grade", grade)?["UpgradeReqMoney"] ?? 0;
				if (p.Gold < price) return Fail(207, "not enough gold");
				p.Gold -= price;
				foreach (JObject c in four) p.Chars.Remove(c);
				JObject created = p.AddChar((int)next["CardIdx"], 1);
				return new JObject
				{
					["chars"] = new JObject { ["deleted"] = new JArray(four.Select(c => (int)c["UserCharIdx"])), ["created"] = new JArray(created.DeepClone()) },
					["userInfo"] = p.UserInfo(),
				};
			});
		}

		/// <summary>The pieces an exchange takes (the client offers it from ten: "{0}/10").</summary>
		const int PiecesOfACharacter = 10;
	}
}
