// The game server's plain stand-in: a player's state for the shop, the mail box, the messages, the coupons
// and the rewarded ads (Shop.cs, Mail.cs, Message.cs, Coupon.cs, Ads.cs), and the giving of an item
// (Item's ItemType, ItemIdx, ItemCount) to the player as the tables name it.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public partial class Account
	{
		// Goods of item type 1 (Global.Shop_GOODS_TYPE_*): the profile numbers they are counted in.
		public const int GoodsType = 1, Gem = 100001, GoldGoods = 100002, Balloon = 100003, CashGoods = 100004, Key = 100005;
		// Item types the mail box hands out (H_ITEM_TYPE): a character card and a character gacha ticket.
		public const int CharCardType = 1071, CharGachaType = 71, CostumeType = 117;

		static readonly Random shopRandom = new Random();

		List<JObject> mails;
		int nextMailIdx = 1;

		/// <summary>The mail box (UserMail's fields); a new player finds the welcome mails in it.</summary>
		public List<JObject> Mails
		{
			get
			{
				if (mails == null)
				{
					mails = new List<JObject>();
					foreach (JObject welcome in WelcomeMails()) mails.Add(welcome);
				}
				return mails;
			}
		}

		List<JObject> messages;

		/// <summary>The text messages (UserMessageInfo's fields) sent to the player; a new player finds two welcome
		/// messages from the operator in it.</summary>
		public List<JObject> Messages
		{
			get
			{
				if (messages == null)
				{
					messages = new List<JObject>();
					for (int i = 1; i <= 2; i++) messages.Add(NewMessage(0, "operator", 0, "welcome " + i, "welcome to the game (" + i + "/2)"));
				}
				return messages;
			}
		}

		// One past the highest message index any player holds.
		static int NextMessageIdx()
		{
			int last = 0;
			foreach (Account a in all)
				if (a.messages != null) foreach (JObject m in a.messages) last = Math.Max(last, m.Value<int>("UserMessageIdx"));
			return last + 1;
		}

		/// <summary>A message in UserMessageInfo's shape, unread, open for a week; MailIcon 99 when a player sent it.</summary>
		public static JObject NewMessage(long senderId, string senderName, int mailIcon, string title, string contents)
		{
			return new JObject
			{
				["UserMessageIdx"] = NextMessageIdx(), ["CharIdx"] = 0, ["Title"] = title, ["Contents"] = contents, ["MailIcon"] = mailIcon,
				["SendUserId"] = senderId, ["SendNickname"] = senderName, ["ProfileImg"] = "", ["State"] = 0, ["CloseTime"] = 7 * 86400,
			};
		}

		/// <summary>The coupons this player used.</summary>
		public readonly HashSet<string> UsedCoupons = new HashSet<string>();

		/// <summary>The gems spent in the shop (the use mileage) and the mileage steps already rewarded.</summary>
		public int UseMileage;
		public readonly List<int> UseRewardLevel = new List<int>();
		public int ChargeMileageAmount;
		public readonly List<int> ChargeRewardLevel = new List<int>();

		/// <summary>How many of each product the player bought.</summary>
		public readonly Dictionary<int, int> BoughtProducts = new Dictionary<int, int>();

		/// <summary>The purchases started with the store (payment index: product index), not yet paid.</summary>
		public readonly Dictionary<int, int> Payments = new Dictionary<int, int>();
		public static int NextPaymentIdx = 1;

		/// <summary>The monthly products bought (product index: the day they run out) and the day of the last daily reward.</summary>
		public readonly Dictionary<int, DateTime> MonthlyProducts = new Dictionary<int, DateTime>();
		public DateTime MonthlyRewardDay;

		/// <summary>The ads started (ad key: ad code) and the rewards paid (the ADReward row's idx, and when).</summary>
		public readonly Dictionary<int, string> AdsStarted = new Dictionary<int, string>();
		public readonly List<Tuple<int, DateTime>> AdsRewarded = new List<Tuple<int, DateTime>>();
		public static int NextAdKey = 1;

		public int AdsRewardedToday(int adIdx)
		{
			return AdsRewarded.Count(a => a.Item1 == adIdx && a.Item2.Date == DateTime.Today);
		}

		/// <summary>A mail in UserMail's shape, from the operator (MailIcon 0) unless sent by a player, open for a week.</summary>
		public JObject NewMail(string message, int itemType, int itemIdx, int count)
		{
			return new JObject
			{
				["UserMailIdx"] = nextMailIdx++, ["DeckIdx"] = 0, ["Message"] = message, ["ItemType"] = itemType, ["ItemIdx"] = itemIdx,
				["ItemCount"] = count, ["Nation"] = "", ["MailIcon"] = 0, ["SendUserId"] = 0, ["SendNickname"] = "operator",
				["ProfileImg"] = "", ["State"] = 0, ["CloseTime"] = 7 * 86400,
			};
		}

		/// <summary>Sends a mail to this player.</summary>
		public JObject Mail(string message, int itemType, int itemIdx, int count)
		{
			JObject mail = NewMail(message, itemType, itemIdx, count);
			Mails.Add(mail);
			return mail;
		}

		// A new player's welcome mails: a character gacha ticket (a GachaItem row of item type 71 that the RES_Item
		// table shows), and gold, gems and balloons, the goods the top menu shows.
		IEnumerable<JObject> WelcomeMails()
		{
			JObject ticket = Tables.Rows("GachaItem").OfType<JObject>().FirstOrDefault(g => g.Value<int>("ItemType") == CharGachaType
				&& Tables.Row("RES_Item", "ResIdx", g.Value<int>("GachaItemIdx")) != null);
			if (ticket != null) yield return NewMail("welcome", CharGachaType, ticket.Value<int>("GachaItemIdx"), 1);
			foreach (int[] goods in new[] { new[] { GoldGoods, 1000 }, new[] { Gem, 50 }, new[] { Balloon, 5 } })
				if (Tables.Row("Item", "Idx", goods[0]) != null) yield return NewMail("welcome", GoodsType, goods[0], goods[1]);
		}

		// A character card drawn by a gacha of the GachaItem table: its grade by the row's weights (C to SSS, grades 1 to
		// 6), then one of the CharCard table's cards of that grade that are on (any card when none is).
		int DrawCharacter(int gachaItemIdx)
		{
			JObject gacha = Tables.Row("GachaItem", "GachaItemIdx", gachaItemIdx);
			List<JObject> cards = Tables.Rows("CharCard").OfType<JObject>().Where(c => c.Value<int?>("OnOff") != 0).ToList();
			if (cards.Count == 0) return 0;
			if (gacha != null)
			{
				string[] weights = { "GradeCprob", "GradeBprob", "GradeAprob", "GradeSprob", "GradeSSprob", "GradeSSSprob" };
				int total = weights.Sum(w => gacha.Value<int?>(w) ?? 0), roll = shopRandom.Next(Math.Max(1, total)), grade = 1;
				for (int i = 0; i < weights.Length; i++)
				{
					roll -= gacha.Value<int?>(weights[i]) ?? 0;
					if (roll < 0) { grade = i + 1; break; }
				}
				List<JObject> ofGrade = cards.Where(c => c.Value<int>("Grade") == grade).ToList();
				if (ofGrade.Count > 0) cards = ofGrade;
			}
			return cards[shopRandom.Next(cards.Count)].Value<int>("CardIdx");
		}

		/// <summary>Gives the item to the player: goods into the profile's numbers, a character gacha ticket as a character drawn
		/// from the CharCard table, a character card into the characters, anything else into the inventory.
		/// Returns what was given, as the Item list and the characters created.</summary>
		public JArray Give(int itemType, int itemIdx, int count, JArray charsCreated)
		{
			JArray given = new JArray();
			if (itemType == GoodsType)
			{
				switch (itemIdx)
				{
					case Gem: Seed += count; break;
					case GoldGoods: Gold += count; break;
					case Balloon: Clover += count; break;
					case CashGoods: Cash += count; break;
					case Key: MysteryKey += count; break;
				}
				given.Add(ItemJson(itemType, itemIdx, count));
			}
			else if (itemType == CharGachaType)
			{
				for (int i = 0; i < count; i++)
				{
					int charIdx = DrawCharacter(itemIdx);
					if (charIdx == 0) break;
					charsCreated.Add(NewCharCard(charIdx));
					given.Add(ItemJson(CharCardType, charIdx, 1));
				}
			}
			else if (itemType == CostumeType)
			{
				// A costume ticket: the costume its Item row's ItemVal names is the player's.
				JObject ticket = Tables.Row("Item", "Idx", itemIdx);
				if (ticket != null) AddCostume(ticket.Value<int>("ItemVal"));
				given.Add(ItemJson(itemType, itemIdx, count));
			}
			else if (itemType == CharCardType)
			{
				for (int i = 0; i < count; i++) charsCreated.Add(NewCharCard(itemIdx));
				given.Add(ItemJson(itemType, itemIdx, count));
			}
			else
			{
				JObject item = Items.FirstOrDefault(i => i.Value<int>("ItemType") == itemType && i.Value<int>("ItemIdx") == itemIdx);
				if (item == null)
				{
					item = new JObject
					{
						["InvenIdx"] = Items.Count == 0 ? 1 : Items.Max(i => i.Value<int>("InvenIdx")) + 1,
						["ItemType"] = itemType, ["ItemIdx"] = itemIdx, ["ItemCnt"] = 0, ["UpdateDate"] = 0,
					};
					Items.Add(item);
				}
				item["ItemCnt"] = item.Value<int>("ItemCnt") + count;
				given.Add(ItemJson(itemType, itemIdx, count));
			}
			return given;
		}

		// A character card the player now owns, in the characters' bag (UserCharCard's fields).
		JObject NewCharCard(int charIdx)
		{
			return (JObject)AddChar(charIdx).DeepClone();
		}

		public static JObject ItemJson(int itemType, int itemIdx, int count)
		{
			return new JObject { ["ItemType"] = itemType, ["ItemIdx"] = itemIdx, ["ItemCount"] = count };
		}

		/// <summary>The player's count of that goods item (item type 1).</summary>
		public int Goods(int itemIdx)
		{
			switch (itemIdx)
			{
				case Gem: return Seed;
				case GoldGoods: return Gold;
				case Balloon: return Clover;
				case CashGoods: return Cash;
				case Key: return MysteryKey;
			}
			return 0;
		}

		/// <summary>The common sections an answer that changed the player's goods or inventory carries.</summary>
		public JObject WithGoods(JObject data)
		{
			data["userInfo"] = UserInfo();
			data["inventory"] = Inventory();
			return data;
		}
	}
}
