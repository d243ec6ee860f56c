// The game server's plain stand-in: the black market (/shop/buyBlackShop, /shop/reloadBlackShop, and the black
// market's sections of the item shop's /shop/userlist, Category 2, that Shop.cs answers). Its products are the rows
// of the shipped AdvItem table, the only rows that name a price of their own (BuyItemType, BuyItemIdx, BuyItemCnt a
// piece): a list holds each of them once, in a count of 1 to 5 that goes round from list to list, for that many
// times the price. A purchase of a product of the list on sale takes the price from the player's goods and gives
// the pieces into the inventory; the product is then sold (BuyCnt 1). A reload makes a new list (a new ShopIdx),
// as many times a day as the System table's BLACKSHOP_REFRESH_COUNT; no table names a price for it, so it costs
// nothing.
using System;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public static partial class Http
	{
		static void RegisterBlackMarket()
		{
			Bundle("ui/prefab/lobby/panel(lobby_ui_blackshop_character_detail_info_popup)",
				"ui/prefab/lobby/panel(lobby_ui_character_menu_ooparts_detail_info_popup)", "ui/prefab/lobby/panel(lobby_ui_adventureitem_detail_info_popup)");

			On("/shop/buyBlackShop", r =>
			{
				if (r.Player == null) return Fail(1, "unknown user");
				if (r.Player.BlackProducts == null || r.Get<int>("shopIdx") != r.Player.BlackShopIdx) return Fail(2, "this list is no longer on sale");
				JObject product = r.Player.BlackProducts.FirstOrDefault(p => p.Value<int>("bProductIdx") == r.Get<int>("bProductIdx"));
				if (product == null) return Fail(3, "no such product");
				if (product.Value<int>("BuyCnt") > 0) return Fail(4, "sold out");
				int goods = product.Value<int>("UseItemIdx"), price = product.Value<int>("FinalItemCnt");
				if (r.Player.Goods(goods) < price) return Fail(5, "not enough goods");
				r.Player.Give(Account.GoodsType, goods, -price, new JArray());
				JArray chars = new JArray();
				JArray items = r.Player.Give(product.Value<int>("ItemType"), product.Value<int>("ItemIdx"), product.Value<int>("ItemCnt"), chars);
				product["BuyCnt"] = 1;
				return r.Player.WithGoods(new JObject
				{
					["blackshopproduct"] = new JObject { ["updated"] = new JArray(product) },
					["blackshop"] = new JObject { ["updated"] = BlackShopJson(r.Player) },
					["items"] = items,
					["chars"] = new JObject { ["created"] = chars },
					["oparts"] = new JObject { ["created"] = new JArray() },
				});
			});

			On("/shop/reloadBlackShop", r =>
			{
				if (r.Player == null) return Fail(1, "unknown user");
				if (r.Get<int>("shopIdx") != r.Player.BlackShopIdx) return Fail(2, "this list is no longer on sale");
				JObject limit = Tables.Row("System", "ID", "BLACKSHOP_REFRESH_COUNT");
				if (limit != null && r.Player.BlackReloadsToday() >= limit.Value<int>("val")) return Fail(3, "no reloads left today");
				r.Player.BlackReloads++;
				r.Player.NewBlackList();
				return new JObject
				{
					["blackshop"] = new JObject { ["updated"] = BlackShopJson(r.Player) },
					["blackshopproduct"] = new JObject { ["updated"] = new JArray(r.Player.BlackProducts) },
				};
			});
		}

		/// <summary>The black market's sections of the item shop's list: its state and the products on sale.</summary>
		static void BlackMarketSections(Account player, JObject data)
		{
			if (player.BlackProducts == null) player.NewBlackList();
			data["blackshop"] = Account.Current(BlackShopJson(player));
			data["blackshopproduct"] = Account.Current(new JArray(player.BlackProducts));
		}

		// BlackShopInfo's fields: open all day, the list on sale and the reloads done today.
		static JObject BlackShopJson(Account player)
		{
			return new JObject
			{
				["Opened"] = 1, ["State"] = 1, ["Blocktoday"] = 0, ["zemopenCnt"] = 0, ["PayCnt"] = 0, ["OpenCnt"] = 0,
				["ShopIdx"] = player.BlackShopIdx, ["OpenDate"] = DateTime.Today.ToString("yyyy-MM-dd HH:mm:ss"),
				["CloseDate"] = DateTime.Today.AddDays(1).ToString("yyyy-MM-dd HH:mm:ss"), ["TryCnt"] = player.BlackReloadsToday(),
			};
		}
	}
}
