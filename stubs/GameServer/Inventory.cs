// The game server's plain stand-in: the inventory paths (/inventory/list, /inventory/expandchar,
// /inventory/expandopart, /inventory/sellitem), answered from the player's items (the skeleton's Items, in
// CUserAdventureInventory's shape) in the common `inventory` section, and the user info. A bag's next step is the
// next row of CharCardInventory or OopartsInventory: its Slot is the new size and its UseItemCnt the gems it costs,
// as the client's popup shows them. An item sold gives the AdvItem row's SellPrice each, in gold.
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public static partial class Http
	{
		static void RegisterInventory()
		{
			Bundle("ui/prefab/lobby/panel(lobby_ui_adventure_inventory)", "ui/prefab/lobby/panel(lobby_ui_adventureitem_detail_info_popup)", "ui/prefab/popup/ui_adventureitem_sell_popup", "ui/itemicon");
			On("/inventory/list", r =>
			{
				r.Player.GiveFirstItems();
				return r.Player.WithCommon(new JObject { ["inventory"] = r.Player.Inventory() });
			});

			On("/inventory/expandchar", r => Expand(r.Player, "CharCardInventory", true));
			On("/inventory/expandopart", r => Expand(r.Player, "OopartsInventory", false));

			On("/inventory/sellitem", r =>
			{
				Account p = r.Player;
				JObject item = p.Item(r.Get<int>("InvenIdx"));
				int count = r.Get<int>("SellCount");
				if (item == null) return Fail(1, "no such item");
				if (count < 1 || count > (int)item["ItemCnt"]) return Fail(2, "not that many to sell");
				JObject row = Tables.Row("AdvItem", "Idx", (int)item["ItemIdx"]);
				p.Gold += count * ((int?)row?["SellPrice"] ?? 0);
				item["ItemCnt"] = (int)item["ItemCnt"] - count;
				return p.WithCommon(new JObject { ["inventory"] = new JObject { ["updated"] = new JArray(item.DeepClone()) } });
			});
		}

		static JObject Expand(Account p, string table, bool chars)
		{
			int step = (chars ? p.CharInvenLv : p.OpartInvenLv) + 1;
			JObject row = Tables.Row(table, "Step", step);
			if (row == null) return Fail(1, "the bag is at its largest");
			int price = (int?)row["UseItemCnt"] ?? 0;
			if (p.Seed < price) return Fail(2, "not enough gems");
			p.Seed -= price;
			if (chars) { p.CharInvenLv = step; p.MaxCharCnt = (int?)row["Slot"] ?? p.MaxCharCnt; }
			else { p.OpartInvenLv = step; p.MaxOpartCnt = (int?)row["Slot"] ?? p.MaxOpartCnt; }
			return p.WithCommon(new JObject());
		}
	}
}
