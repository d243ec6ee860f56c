// The game server's plain stand-in: coupons (/coupon/use). A coupon is any code that is not empty; a player may
// use each code once, and its reward comes as a mail (the client then offers to open the mail box): 1,000 of
// the Item table's gold.
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public static partial class Http
	{
		static void RegisterCoupon()
		{
			// The settings screen whose coupon button opens the coupon's popup.
			Bundle("ui/prefab/lobby/panel(lobby_ui_setting)");
			On("/coupon/use", r =>
			{
				if (r.Player == null) return Fail(1, "unknown user");
				string code = (r.Get<string>("Coupon") ?? "").Trim();
				if (code.Length == 0) return Fail(2, "no coupon code");
				if (r.Player.UsedCoupons.Contains(code.ToUpperInvariant())) return Fail(3, "coupon already used");
				if (Tables.Row("Item", "Idx", Account.GoldGoods) == null) return Fail(4, "no coupon reward");
				r.Player.UsedCoupons.Add(code.ToUpperInvariant());
				r.Player.Mail("coupon " + code, Account.GoodsType, Account.GoldGoods, 1000);
				return new JObject();
			});
		}
	}
}
