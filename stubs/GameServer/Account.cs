// The game server's plain stand-in: a player's state while the stand-in runs (nothing is kept after it
// stops). A login id it doesn't know (a new device) is a new player. Groups keep their own state in their own
// file `Account.<Group>.cs` (partial class Account), initialised lazily or from the tables.
// Every HTTP and socket handler runs holding Account.Gate, so the state needs no other locking.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public partial class Account
	{
		/// <summary>Held by the stand-in while a handler runs.</summary>
		public static readonly object Gate = new object();

		static readonly List<Account> all = new List<Account>();
		static long nextUserId = 10001;

		public long UserId;
		public string SecretKey;
		public int LoginType;
		public string LoginId;
		public string Password;
		public string NickName;
		public string Nation;
		public DateTime Created = DateTime.Now;
		public int LoginCount;

		// The profile's numbers (UserAccount.UserInfo's fields of the same names).
		public int Level = 1;
		public int Exp;
		public int Gold;
		public int Seed;
		public int Clover;
		public int Cash;
		public int MysteryKey;
		public int BattlePoint;
		public int GiftPoint;
		public int VipGrade;
		public int VipExp;
		public int UserCharIdx;
		public int UserDiceIdx;
		public int DeckIdx;
		public int Tutorial;
		public int MaxFriendCnt = 50;
		public int MaxCharCnt = 50;
		public int MaxOpartCnt = 50;
		public int CharInvenLv = 1;
		public int OpartInvenLv = 1;
		public int CurChapter;
		public int CurStage;
		public int InBattle;
		public int UnReadMailCnt;
		/// <summary>The Sequence of the player's last request handled (Http.Handle answers them in order).</summary>
		[Newtonsoft.Json.JsonIgnore] public long LastSequence;

		/// <summary>The tutorials done (UserAccount.Tutorials).</summary>
		public List<int> Tutorials = new List<int>();

		/// <summary>The game settings (UserGameSetting's fields), as the client last set them.</summary>
		public JObject Settings = new JObject
		{
			["resolution"] = 0, ["zoom"] = 0, ["BGM"] = 1, ["FXVoice"] = 1, ["vibration"] = 1, ["ingameeffect"] = 1,
			["showDiceCri"] = 1, ["push"] = 1, ["nightPush"] = 0, ["friendInvate"] = 1, ["friendProfile"] = 1,
			["friendBalloon"] = 1, ["friendPvp"] = 1, ["sleepOn"] = 0, ["ratio"] = 0, ["coupon"] = 0,
			["nightPushTime"] = "", ["changeAccountCnt"] = 0, ["rematchInvite"] = 1, ["teamInvite"] = 1,
		};

		/// <summary>The items of the adventure/collabo inventory, each in CUserAdventureInventory's shape.</summary>
		public List<JObject> Items = new List<JObject>();

		public static IEnumerable<Account> All { get { return all; } }

		/// <summary>Forgets every player (a stand-in that has never seen anyone, as a test starts it).</summary>
		public static void Clear()
		{
			lock (Gate) all.Clear();
		}

		/// <summary>The player a web header names by user id and secret key, or null.</summary>
		public static Account Find(long userId, string secretKey)
		{
			return all.FirstOrDefault(a => a.UserId == userId && a.SecretKey == secretKey);
		}

		public static Account FindById(long userId)
		{
			return all.FirstOrDefault(a => a.UserId == userId);
		}

		/// <summary>The player of that login (a device id for a guest), or null for a device it doesn't know.</summary>
		public static Account FindByLogin(int loginType, string loginId)
		{
			return all.FirstOrDefault(a => a.LoginType == loginType && a.LoginId == loginId);
		}

		public static Account FindByNickName(string nickName)
		{
			return all.FirstOrDefault(a => a.NickName == nickName);
		}

		/// <summary>A new player with a new user id and secret key (32 characters: the AES key the client makes of it).</summary>
		public static Account Create(int loginType, string loginId, string password, string nickName)
		{
			Account a = new Account
			{
				UserId = nextUserId++,
				SecretKey = Guid.NewGuid().ToString("N"),
				LoginType = loginType,
				LoginId = loginId,
				Password = password,
				NickName = nickName,
			};
			all.Add(a);
			return a;
		}

		/// <summary>The common `userLogin` section: {"current": UserLogin}.</summary>
		public JObject UserLogin()
		{
			return Current(new JObject
			{
				["UserId"] = UserId, ["UserSecretKey"] = SecretKey, ["LoginType"] = LoginType, ["LoginId"] = LoginId,
				["ServerKey"] = SecretKey, ["isAttend"] = 0, ["IsOperator"] = 0,
			});
		}

		/// <summary>UserAccount.UserInfo's fields as this player's state gives them.</summary>
		public JObject UserInfoFields()
		{
			JObject deck = CurDeck(); // first: a new player's decks and characters are made then (Account.Characters.cs)
			int charge = BalloonChargeTime(); // first: the balloons due are given then (Account.Battle.cs)
			return new JObject
			{
				["UserId"] = UserId, ["NickName"] = NickName ?? "", ["ProfileImage"] = "", ["VipGrade"] = VipGrade, ["VipExp"] = VipExp,
				["Exp"] = Exp, ["MaxExp"] = 0, ["TotalExp"] = Exp, ["NextNeedExp"] = 0, ["Level"] = Level,
				["UnReadMailCnt"] = UnReadMailCnt, ["CurStage"] = CurStage, ["CurChapter"] = CurChapter, ["CurStar"] = 0,
				["LastStage"] = CurStage, ["LastChapter"] = CurChapter, ["UserCharIdx"] = UserCharIdx, ["UserDiceIdx"] = UserDiceIdx,
				["DeckIdx"] = DeckIdx, ["UserCharInfo"] = 0, ["UserDiceInfo"] = 0, ["LoginCnt"] = LoginCount, ["LoginDate"] = 0,
				["PushAll"] = 1, ["PushGame"] = 1, ["PushNotice"] = 1, ["PushNight"] = 0, ["Language"] = 0,
				["Clover"] = Clover, ["CloverChargeTime"] = charge, ["Seed"] = Seed, ["Gold"] = Gold, ["MysteryKey"] = MysteryKey,
				["BattlePoint"] = BattlePoint, ["GiftPoint"] = GiftPoint, ["MaxFriendCnt"] = MaxFriendCnt, ["CharInvenLv"] = CharInvenLv,
				["MaxCharCnt"] = MaxCharCnt, ["OpartInvenLv"] = OpartInvenLv, ["MaxOpartCnt"] = MaxOpartCnt, ["Wins"] = 0,
				["MaxChapter"] = CurChapter, ["Tutorial"] = Tutorial, ["Cash"] = Cash, ["nickNamechange"] = NickNameChanges > 0 ? 1 : 0,
				["InBattle"] = InBattle, ["UseZemCnt"] = 0, ["UseGoldCnt"] = 0, ["UseCloverCnt"] = 0,
				["CreateTime"] = (Created - new DateTime(1970, 1, 1)).TotalSeconds, ["Nation"] = Nation ?? "",
				["CurDice"] = CurDice(),
				["CurDeck"] = deck,
			};
		}

		/// <summary>The common `userInfo` section: {"current": UserInfo}.</summary>
		public JObject UserInfo()
		{
			return Current(UserInfoFields());
		}

		/// <summary>The common `userGameSet` section: {"current": UserGameSetting}.</summary>
		public JObject GameSetting()
		{
			return Current((JObject)Settings.DeepClone());
		}

		/// <summary>The common `inventory` section: {"current": [CUserAdventureInventory...]}.</summary>
		public JObject Inventory()
		{
			return Current(new JArray(Items.Select(i => i.DeepClone())));
		}

		/// <summary>The `tutorials` section: {"current": [ids...]}.</summary>
		public JObject TutorialList()
		{
			return Current(new JArray(Tutorials));
		}

		/// <summary>A section holding its whole value under "current" (WebResponse.EventCurrent).</summary>
		public static JObject Current(JToken value)
		{
			return new JObject { ["current"] = value };
		}

		/// <summary>The data object with the common sections added: data["userInfo"] etc., as the client applies them to every answer.</summary>
		public JObject WithCommon(JObject data)
		{
			data["userInfo"] = UserInfo();
			if (data["userPVPinfo"] == null) data["userPVPinfo"] = new JObject { ["current"] = new JArray(PvpInfo()), ["updated"] = new JArray() };
			return data;
		}
	}
}
