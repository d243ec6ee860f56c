// The game server's plain stand-in: a player's state for the black market (BlackMarket.cs): the list of products
// on sale now, and the reloads done today.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public partial class Account
	{
		static int nextBlackShopIdx = 1, nextBlackProductIdx = 1;

		/// <summary>The list on sale now (its ShopIdx) and its products (BlackShopProduct's fields).</summary>
		public int BlackShopIdx;
		public List<JObject> BlackProducts;
		/// <summary>The reloads done on BlackReloadDay.</summary>
		public int BlackReloads;
		public DateTime BlackReloadDay;

		/// <summary>Makes a new list: each AdvItem row once, for that many times the row's price; the counts (1 to 5) go
		/// round with the list's number and the row's place.</summary>
		public void NewBlackList()
		{
			BlackShopIdx = nextBlackShopIdx++;
			BlackProducts = new List<JObject>();
			int order = 1;
			foreach (JObject row in Tables.Rows("AdvItem").OfType<JObject>().Where(a => a.Value<int?>("OnOff") != 0))
			{
				int count = 1 + (BlackShopIdx + order) % 5, price = count * row.Value<int>("BuyItemCnt");
				BlackProducts.Add(new JObject
				{
					["bProductIdx"] = nextBlackProductIdx++, ["ShopIdx"] = BlackShopIdx, ["OrderIdx"] = order++,
					["ItemType"] = row.Value<int>("ItemType"), ["ItemIdx"] = row.Value<int>("Idx"), ["ItemCnt"] = count,
					["UseItemType"] = row.Value<int>("BuyItemType"), ["UseItemIdx"] = row.Value<int>("BuyItemIdx"), ["UseItemCnt"] = price,
					["Discount"] = 0, ["FinalItemCnt"] = price, ["Rarity"] = row.Value<int?>("Grade") ?? 0, ["BuyCnt"] = 0,
				});
			}
		}

		/// <summary>The reloads done today.</summary>
		public int BlackReloadsToday()
		{
			if (BlackReloadDay != DateTime.Today) { BlackReloadDay = DateTime.Today; BlackReloads = 0; }
			return BlackReloads;
		}
	}
}
