// The game server's plain stand-in: the settings' paths of /user/*: the game settings (/user/gameset: each
// UserGameSetting field the client sends is kept and answered back as userGameSet) and the nickname change
// (/user/nicknamechange: a name another player has is refused; the first change is free, later ones cost the
// price of the EtcProduct table's product 93000 in its item, which the player must have).
using System;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public static partial class Http
	{
		static void RegisterSetting()
		{
			Bundle("ui/prefab/lobby/panel(lobby_ui_setting)", "ui/prefab/popup/ui_changenickpopup", "ui/prefab/lobby/panel(lobby_ui_friend_info)");
			On("/user/gameset", r =>
			{
				if (r.Player == null) return Fail(110, "not logged in");
				foreach (JProperty p in r.Data.Properties())
					if (r.Player.Settings[p.Name] != null) r.Player.Settings[p.Name] = p.Value;
				return new JObject { ["userGameSet"] = r.Player.GameSetting() };
			});
			On("/user/nicknamechange", r =>
			{
				if (r.Player == null) return Fail(110, "not logged in");
				string nick = (r.Get<string>("nickname") ?? "").Trim();
				if (nick.Length == 0) return Fail(140, "no nickname");
				Account other = Account.FindByNickName(nick);
				if (other != null && other != r.Player) return Fail(141, "nickname taken");
				if (r.Player.NickNameChanges > 0)
				{
					JObject price = Tables.Row("EtcProduct", "ProductIdx", 93000);
					int cost = price != null ? price.Value<int>("UseItemCnt") : 0;
					if (price != null && price.Value<int>("UseItemIdx") == Account.GoldGoods)
					{
						if (r.Player.Gold < cost) return Fail(142, "not enough gold");
						r.Player.Gold -= cost;
					}
					else
					{
						if (r.Player.Seed < cost) return Fail(142, "not enough gems");
						r.Player.Seed -= cost;
					}
				}
				r.Player.NickName = nick;
				r.Player.NickNameChanges++;
				return r.Player.WithCommon(new JObject { ["afternick"] = nick, ["zem"] = r.Player.Seed });
			});
		}
	}

	public partial class Account
	{
		/// <summary>How often the player changed the nickname (UserInfo.nickNamechange is 1 once it did).</summary>
		public int NickNameChanges;
	}
}
