// The game server's plain stand-in: the shop (/shop/*) and the store purchases (/payment/*). Its products are
// the rows of the shipped product tables, ShopGoods for the goods shop (Category 1) and ShopNormal for the item
// shop (Category 2, whose list also carries the black market's, BlackMarket.cs): what a product gives (ItemType,
// ItemIdx, ItemCnt), its tab (TabType) and kind (SaleType), and its price (UseItemCnt of the goods UseItemIdx: gems, gold, or 100004, the store's money). A purchase with
// game money takes the price from the player's goods and gives the product; gems spent count as use mileage,
// whose steps (CashUseMileage) the player may then claim. A product sold for the store's money is bought only
// through the store: /payment/start notes the purchase; /payment/complete refuses every receipt, as no store is
// reachable to verify one, so nothing is given for real money. A monthly product (SaleType 5) gives its
// ShopFixedItem rows: the one-off ones (GiveType 1) at once, the daily ones once a day by /shop/rewardMonthlyItems.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public static partial class Http
	{
		const int GoodsShop = 1, ItemShop = 2, MonthlySale = 5, CashMileage = 2, ChargeMileageType = 1;

		static void RegisterShop()
		{
			// The screens the shop opens, the gacha's scene and its effects, and the models of the characters it shows.
			Bundle("ui/prefab/lobby/panel(lobby_ui_shop_menu_gold)", "ui/prefab/lobby/panel(lobby_ui_shop_menu_item)", "ui/prefab/popup/ui_shoppopup",
				"ui/prefab/popup/ui_shoplimitpopup", "ui/prefab/popup/ui_mileage_list_popup", "ui/prefab/popup/ui_monthlypopup",
				"ui/prefab/lobby/panel(lobby_ui_goldbar_rewardlist)", "ui/prefab/gacha/character_gacha_scene", "ui/prefab/lobby/panel(gacha_open)",
				"ui/prefab/lobby/panel(lobby_ui_shop_gacha)", "effect/fx_gacha_character_open", "effect/fx_gacha_character_shine1",
				"effect/fx_gacha_character_shine2", "effect/fx_gacha_character_shine3");
			foreach (JObject res in Tables.Rows("RES_Char").OfType<JObject>())
				if (!string.IsNullOrEmpty(res.Value<string>("Model"))) Bundle("character/" + res.Value<string>("Model"));
			On("/shop/list", r =>
			{
				int category = r.Get<int>("Category");
				return new JObject
				{
					["products"] = new JArray(ShopRows(category).Select(row => ProductJson(r.Player, row, category))),
					["rentalProducts"] = new JArray(),
					["recomproducts"] = new JArray(),
				};
			});

			On("/shop/userlist", r =>
			{
				if (r.Player == null) return Fail(1, "unknown user");
				int category = r.Get<int>("Category");
				JObject data = new JObject
				{
					["uproducts"] = Account.Current(new JArray(ShopRows(category).Select(row => UserProduct(r.Player, row)))),
					["mileage"] = Account.Current(MileageJson(r.Player)),
					["GachaCnts"] = new JArray(),
					["userGachas"] = new JArray(),
				};
				if (category == ItemShop) BlackMarketSections(r.Player, data);
				return data;
			});

			On("/shop/buy", r =>
			{
				if (r.Player == null) return Fail(1, "unknown user");
				int productIdx = r.Get<int>("ProductIdx");
				JObject row = ProductRow(productIdx);
				if (row == null) return Fail(2, "no such product");
				int goods = row.Value<int?>("UseItemIdx") ?? 0, price = row.Value<int?>("UseItemCnt") ?? 0;
				if (goods == 0) return Fail(3, "this product has no price");
				if (goods == Account.CashGoods) return Fail(3, "this product is sold through the store");
				if (UserProduct(r.Player, row).Value<int>("Purchasable") == 0) return Fail(4, "sold out");
				if (r.Player.Goods(goods) < price) return Fail(5, "not enough goods");
				r.Player.Give(Account.GoodsType, goods, -price, new JArray());
				if (goods == Account.Gem) r.Player.UseMileage += price;
				return Bought(r.Player, row);
			});

			// milType: 1 the charged mileage, 2 the use mileage; level: the step claimed.
			On("/shop/rewardMilege", r =>
			{
				if (r.Player == null) return Fail(1, "unknown user");
				int type = r.Get<int>("milType"), level = r.Get<int>("level");
				bool use = type == CashMileage;
				JObject step = Tables.Rows(use ? "CashUseMileage" : "ChargeMileage").OfType<JObject>().FirstOrDefault(s => s.Value<int>("Step") == level);
				List<int> claimed = use ? r.Player.UseRewardLevel : r.Player.ChargeRewardLevel;
				if (step == null) return Fail(2, "no such mileage step");
				if (claimed.Contains(level)) return Fail(3, "already rewarded");
				if ((use ? r.Player.UseMileage : r.Player.ChargeMileageAmount) < step.Value<int>("ChargeCnt")) return Fail(4, "not enough mileage");
				claimed.Add(level);
				JArray items = r.Player.Give(step.Value<int>("RewardItemOneType"), step.Value<int>("RewardItemOneIdx"), step.Value<int>("RewardItemOneCnt"), new JArray());
				if (step.Value<int?>("RewardItemTwoIdx") > 0)
					items.Merge(r.Player.Give(step.Value<int>("RewardItemTwoType"), step.Value<int>("RewardItemTwoIdx"), step.Value<int>("RewardItemTwoCnt"), new JArray()));
				return r.Player.WithGoods(new JObject { ["mileage"] = Account.Current(MileageJson(r.Player)), ["items"] = items });
			});

			On("/shop/rewardMonthlyItemlist", r =>
			{
				if (r.Player == null) return Fail(1, "unknown user");
				return new JObject
				{
					["UserProductList"] = new JArray(ActiveMonthly(r.Player).Select(p => new JObject
					{
						["productIdx"] = p.Key, ["giveDay"] = Math.Max(0, (int)Math.Ceiling((p.Value - DateTime.Now).TotalDays)),
					})),
				};
			});

			// Today's daily items of the monthly products bought come as mails.
			On("/shop/rewardMonthlyItems", r =>
			{
				if (r.Player == null) return Fail(1, "unknown user");
				List<KeyValuePair<int, DateTime>> active = ActiveMonthly(r.Player).ToList();
				if (active.Count == 0) return Fail(2, "no monthly product bought");
				if (r.Player.MonthlyRewardDay == DateTime.Today) return Fail(3, "already rewarded today");
				r.Player.MonthlyRewardDay = DateTime.Today;
				foreach (KeyValuePair<int, DateTime> monthly in active)
				{
					JObject row = ProductRow(monthly.Key);
					foreach (JObject daily in FixedItems(monthly.Key).Where(f => f.Value<int>("GiveType") != 1))
						r.Player.Mail("monthly", row.Value<int>("ItemType"), row.Value<int>("ItemIdx"), daily.Value<int>("ItemCnt"));
				}
				return new JObject();
			});

			On("/payment/start", r =>
			{
				if (r.Player == null) return Fail(1, "unknown user");
				JObject row = ProductRow(r.Get<int>("productIdx"));
				if (row == null) return Fail(2, "no such product");
				if (UserProduct(r.Player, row).Value<int>("Purchasable") == 0) return Fail(4, "sold out");
				int paymentIdx = Account.NextPaymentIdx++;
				r.Player.Payments[paymentIdx] = row.Value<int>("ProductIdx");
				return new JObject { ["paymentIdx"] = paymentIdx };
			});

			On("/payment/complete", r =>
			{
				if (r.Player == null) return Fail(1, "unknown user");
				if (!r.Player.Payments.ContainsKey(r.Get<int>("paymentIdx"))) return Fail(2, "no such payment");
				return Fail(3, "the receipt cannot be verified: no store is reachable");
			});
		}

		// The product table of a shop category.
		static IEnumerable<JObject> ShopRows(int category)
		{
			return Tables.Rows(category == ItemShop ? "ShopNormal" : "ShopGoods").OfType<JObject>();
		}

		static JObject ProductRow(int productIdx)
		{
			return Tables.Row("ShopGoods", "ProductIdx", productIdx) ?? Tables.Row("ShopNormal", "ProductIdx", productIdx)
				?? Tables.Row("ShopCostume", "ProductIdx", productIdx);
		}

		static IEnumerable<JObject> FixedItems(int productIdx)
		{
			return Tables.Rows("ShopFixedItem").OfType<JObject>().Where(f => f.Value<int>("ProductIdx") == productIdx);
		}

		// A product as the client reads it (Product's fields).
		static JObject ProductJson(Account player, JObject row, int category)
		{
			int price = row.Value<int?>("UseItemCnt") ?? 0;
			JObject user = player != null ? UserProduct(player, row) : null;
			return new JObject
			{
				["ProductIdx"] = row.Value<int>("ProductIdx"), ["ProductNameIdx"] = row.Value<int?>("Product_Stridx") ?? 0,
				["ProductDescIdx"] = row.Value<int?>("Product_Stridx") ?? 0, ["ProductImg"] = "", ["ShopType"] = category == ItemShop ? ItemShop : GoodsShop,
				["TabType"] = row.Value<int?>("TabType") ?? 0, ["CollaboIdx"] = row.Value<int?>("CollaboIdx") ?? 0,
				["SaleType"] = row.Value<int?>("SaleType") ?? 0, ["MaxBuyCnt"] = row.Value<int?>("MaxBuyCnt") ?? 0,
				["CurBuyCnt"] = user != null ? user.Value<int>("BuyCnt") : 0, ["Purchasable"] = user != null ? user.Value<int>("Purchasable") : 1,
				["OpenTime"] = 0, ["ItemType"] = row.Value<int?>("ItemType") ?? 0, ["ItemIdx"] = row.Value<int?>("ItemIdx") ?? 0,
				["ItemCnt"] = row.Value<int?>("ItemCnt") ?? 0, ["ItemBonus"] = 0, ["ItemBonusCnt"] = 0, ["AddItemType"] = 0, ["AddItemIdx"] = 0,
				["AddItemCnt"] = 0, ["Items"] = new JArray(), ["UseItemIdx"] = row.Value<int?>("UseItemIdx") ?? 0, ["UseItemType"] = Account.GoodsType,
				["UseItemCnt"] = price, ["UseItemCntUS"] = price, ["Discount"] = 0, ["FinalItemCnt"] = price, ["FinalItemCntUS"] = price,
				["OrderIdx"] = row.Value<int?>("OrderIdx") ?? 0, ["OnOff"] = 1, ["PayCode"] = "", ["Rarity"] = row.Value<int?>("Rarity") ?? 0,
				["Label"] = -1, ["OpenDate"] = 0, ["CloseDate"] = 0, ["IsEvent"] = 0, ["BuyCnt"] = user != null ? user.Value<int>("BuyCnt") : 0,
				["IsProb"] = false, ["paymentIdx"] = 0,
			};
		}

		// The player's state of a product (FlexibleProduct): bought how often, and whether it may be bought again (a
		// costume the player has may not).
		static JObject UserProduct(Account player, JObject row)
		{
			int productIdx = row.Value<int>("ProductIdx"), bought, max = row.Value<int?>("MaxBuyCnt") ?? 0;
			player.BoughtProducts.TryGetValue(productIdx, out bought);
			bool monthlyRunning = player.MonthlyProducts.ContainsKey(productIdx) && player.MonthlyProducts[productIdx] > DateTime.Now;
			bool owned = row.Value<int?>("ItemType") == Account.CostumeType && player.HasCostume(CostumeOfProduct(row));
			return new JObject
			{
				["ProductIdx"] = productIdx, ["Purchasable"] = (max > 0 && bought >= max) || monthlyRunning || owned ? 0 : 1, ["OpenTime"] = 0, ["BuyCnt"] = bought,
			};
		}

		// Mileage's fields: the mileage the player has and the steps rewarded, until the month's end.
		static JObject MileageJson(Account player)
		{
			DateTime now = DateTime.Now, reset = new DateTime(now.Year, now.Month, 1).AddMonths(1);
			return new JObject
			{
				["GetMileage"] = player.ChargeMileageAmount, ["UseMileage"] = player.UseMileage, ["RemainSec"] = (int)(reset - now).TotalSeconds,
				["GetRewardLevel"] = new JArray(player.ChargeRewardLevel), ["UseRewardLevel"] = new JArray(player.UseRewardLevel),
			};
		}

		static IEnumerable<KeyValuePair<int, DateTime>> ActiveMonthly(Account player)
		{
			return player.MonthlyProducts.Where(p => p.Value > DateTime.Now);
		}

		// A product paid for: the player gets it (a monthly product its one-off items and its days) and the answer
		// says so (WebResponseShopBuy's shape).
		static JObject Bought(Account player, JObject row)
		{
			int productIdx = row.Value<int>("ProductIdx"), bought;
			player.BoughtProducts.TryGetValue(productIdx, out bought);
			player.BoughtProducts[productIdx] = bought + 1;
			JArray chars = new JArray(), items;
			if (row.Value<int?>("SaleType") == MonthlySale)
			{
				player.MonthlyProducts[productIdx] = DateTime.Today.AddDays(row.Value<int?>("GiveDay") ?? 0);
				items = new JArray();
				foreach (JObject once in FixedItems(productIdx).Where(f => f.Value<int>("GiveType") == 1))
					items.Merge(player.Give(row.Value<int>("ItemType"), row.Value<int>("ItemIdx"), once.Value<int>("ItemCnt"), chars));
			}
			else items = player.Give(row.Value<int>("ItemType"), row.Value<int>("ItemIdx"), row.Value<int?>("ItemCnt") ?? 1, chars);
			return player.WithGoods(new JObject
			{
				["uproducts"] = new JObject { ["updated"] = new JArray(UserProduct(player, row)) },
				["mileage"] = Account.Current(MileageJson(player)),
				["items"] = items,
				["chars"] = new JObject { ["created"] = chars },
				["costumes"] = new JObject { ["created"] = player.CostumesOf(items) },
				["oparts"] = new JObject { ["created"] = new JArray() },
			});
		}
	}
}
