// The game server's plain stand-in: the costume paths (/costume/*): the costume shop's products (the
// ShopCostume table's rows, each the costume that its Item row's ItemVal names), the costumes the player has
// (all, or one character's with that character's products), and a costume put on a character, answered from
// the player's costumes and characters (Account.Characters.cs). A product is bought once: its counts follow the
// player's purchases, and a costume the player has is not purchasable (Shop.cs's UserProduct, which /shop/buy
// checks). A character can wear its card's own costume or one the player has.
using System;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public static partial class Http
	{
		static void RegisterCostume()
		{
			// The costume screens.
			Bundle("ui/prefab/lobby/panel(lobby_ui_costumeshop_menu)", "ui/prefab/lobby/panel(lobby_ui_charactercostume_menu)",
				"ui/prefab/lobby/panel(lobby_ui_costume_detail_info_popup)", "ui/prefab/popup/ui_costumepackagepopup");
			On("/costume/productlist", r => r.Player == null ? Fail(110, "not logged in") : new JObject { ["products"] = CostumeProducts(r.Player, 0) });

			On("/costume/mylists", r => r.Player == null ? Fail(110, "not logged in") : new JObject { ["costumes"] = Account.Current(r.Player.CostumeList()) });

			On("/costume/lists", r =>
			{
				Account a = r.Player;
				if (a == null) return Fail(110, "not logged in");
				int resIdx = r.Get<int>("CharResIdx");
				return new JObject
				{
					["costumes"] = Account.Current(new JArray(a.CostumeList().OfType<JObject>().Where(c => EquipChar((int)c["CostumeIdx"]) == resIdx))),
					["products"] = CostumeProducts(a, resIdx),
				};
			});

			On("/costume/change", r =>
			{
				Account a = r.Player;
				if (a == null) return Fail(110, "not logged in");
				JObject c = a.Char(r.Get<int>("UserCharIdx"));
				int costumeIdx = r.Get<int>("CostumeIdx");
				if (c == null) return Fail(201, "no such character");
				JObject costume = Tables.Row("Costume", "CostumeIdx", costumeIdx);
				JObject card = Tables.Row("CharCard", "CardIdx", (int)c["CharIdx"]);
				if (costume == null || card == null) return Fail(341, "no such costume");
				if ((int)costume["EquipChar"] != (int)card["ResIdx"]) return Fail(342, "the costume is another character's");
				if (costumeIdx != (int)card["CostumeIdx"] && !a.HasCostume(costumeIdx)) return Fail(343, "the costume is not the player's");
				c["CostumeIdx"] = costumeIdx;
				JObject answer = new JObject
				{
					["chars"] = new JObject { ["updated"] = new JArray(c.DeepClone()) },
					["userInfo"] = a.UserInfo(),
				};
				if (a.CurrentDeck.UserCharIdx == (int)c["UserCharIdx"]) answer["decks"] = new JObject { ["updated"] = new JArray(a.CurDeck()) };
				return answer;
			});
		}

		// The character (Char's ResIdx) a costume is for.
		static int EquipChar(int costumeIdx)
		{
			JObject costume = Tables.Row("Costume", "CostumeIdx", costumeIdx);
			return costume != null ? (int?)costume["EquipChar"] ?? 0 : 0;
		}

		// The costume a ShopCostume row sells: its Item row's ItemVal.
		public static int CostumeOfProduct(JObject row)
		{
			JObject item = Tables.Row("Item", "Idx", (int?)row["ItemIdx"] ?? 0);
			return item != null ? (int?)item["ItemVal"] ?? 0 : 0;
		}

		// The costume shop's products (of one character, or all for 0), in Product's shape.
		static JArray CostumeProducts(Account player, int resIdx)
		{
			JArray list = new JArray();
			foreach (JObject row in Tables.Rows("ShopCostume").OfType<JObject>())
			{
				if (resIdx != 0 && EquipChar(CostumeOfProduct(row)) != resIdx) continue;
				int price = (int?)row["UseItemCnt"] ?? 0;
				JObject user = UserProduct(player, row);
				list.Add(new JObject
				{
					["ProductIdx"] = row["ProductIdx"], ["ProductNameIdx"] = row["Product_Stridx"] ?? 0, ["ProductDescIdx"] = row["Product_Stridx"] ?? 0,
					["ProductImg"] = "", ["ShopType"] = 0, ["TabType"] = 0, ["CollaboIdx"] = row["CollaboIdx"] ?? 0, ["SaleType"] = row["SaleType"] ?? 0,
					["MaxBuyCnt"] = 1, ["CurBuyCnt"] = user["BuyCnt"], ["Purchasable"] = user["Purchasable"], ["OpenTime"] = 0,
					["ItemType"] = row["ItemType"], ["ItemIdx"] = row["ItemIdx"], ["ItemCnt"] = 1, ["ItemBonus"] = 0, ["ItemBonusCnt"] = 0,
					["AddItemType"] = 0, ["AddItemIdx"] = 0, ["AddItemCnt"] = 0,
					["Items"] = new JArray(new JObject { ["ItemType"] = row["ItemType"], ["ItemIdx"] = row["ItemIdx"], ["ItemCount"] = 1 }),
					["UseItemIdx"] = row["UseItemIdx"] ?? 0, ["UseItemType"] = row["UseItemType"] ?? 0, ["UseItemCnt"] = price, ["UseItemCntUS"] = 0,
					["Discount"] = 0, ["FinalItemCnt"] = price, ["FinalItemCntUS"] = 0, ["OrderIdx"] = row["ProductIdx"],
				});
			}
			return list;
		}
	}
}
