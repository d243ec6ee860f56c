// The game server's plain stand-in: coupons (/coupon/use). A coupon is a code; a player may use each code once,
// and its reward comes as a mail (the client then offers to open the mail box): the goods the Item table
// names for the coupon item type, in the amount the table gives (ItemVal).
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
				JObject row = Tables.Row("Item", "Idx", Account.GoldGoods);
				if (row == null) return Fail(4, "no coupon reward");
				r.Player.UsedCoupons.Add(code.ToUpperInvariant());
				r.Player.Mail("coupon " + code, Account.GoodsType, Account.GoldGoods, System.Math.Max(1, row.Value<int?>("ItemVal") ?? 1));
				return new JObject();
			});
		}
	}
}
