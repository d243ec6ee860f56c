// The game server's plain stand-in: the mail box (/mail/*). It answers the player's mails (Account.Mails,
// where a new player finds the welcome mails) and hands a received mail's item to the player: the mail leaves
// the list (mailbox.deleted), its item is given (items, chars.created) and the profile and inventory show it.
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public static partial class Http
	{
		// UserMail.MailIcon of a mail a friend sent (the mail box's friend tab); any other is a system mail.
		const int FriendMailIcon = 99;

		static void RegisterMail()
		{
			// The mail box, the popups of what it hands out and the coupon's popup that leads to it.
			Bundle("ui/prefab/lobby/panel(lobby_ui_mailbox)", "ui/prefab/popup/panel(lobby_ui_mailbox_receiveall_popup)",
				"ui/prefab/lobby/panel(main_ui_reward_item)", "ui/prefab/popup/ui_costumeoverlap_popup", "ui/prefab/popup/ui_messagepopup",
				"ui/prefab/popup/ui_couponinputpopup", "ui/itemicon");
			On("/mail/list", r =>
			{
				if (r.Player == null) return Fail(1, "unknown user");
				return new JObject { ["mailbox"] = Account.Current(new JArray(r.Player.Mails.Select(m => m.DeepClone()))) };
			});

			On("/mail/recv", r =>
			{
				if (r.Player == null) return Fail(1, "unknown user");
				int idx = r.Get<int>("UserMailIdx");
				return ReceiveMails(r.Player, r.Player.Mails.Where(m => m.Value<int>("UserMailIdx") == idx).ToList());
			});

			// recvAllType: the mail box's tab, 0 the system mails, 1 the friends' mails.
			On("/mail/recvAll", r =>
			{
				if (r.Player == null) return Fail(1, "unknown user");
				bool friends = r.Get<int>("recvAllType") == 1;
				return ReceiveMails(r.Player, r.Player.Mails.Where(m => (m.Value<int>("MailIcon") == FriendMailIcon) == friends).ToList());
			});
		}

		// The mails leave the box and their items go to the player (WebResponseMailReceive's shape).
		static JObject ReceiveMails(Account player, List<JObject> received)
		{
			JArray items = new JArray(), deleted = new JArray(), chars = new JArray();
			foreach (JObject mail in received)
			{
				player.Mails.Remove(mail);
				deleted.Add(mail.Value<int>("UserMailIdx"));
				foreach (JToken item in player.Give(mail.Value<int>("ItemType"), mail.Value<int>("ItemIdx"), mail.Value<int>("ItemCount"), chars))
					items.Add(item);
			}
			return player.WithGoods(new JObject
			{
				["items"] = items,
				["mailbox"] = new JObject { ["deleted"] = deleted },
				["chars"] = new JObject { ["created"] = chars },
				["oparts"] = new JObject { ["created"] = new JArray() },
				["costume"] = new JObject { ["created"] = new JArray() },
			});
		}
	}
}
