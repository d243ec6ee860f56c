// The shop's, mail box's, coupon's and ads' jobs through the host's scenes, the shipped tables and the
// game server's stand-in, driven as a player drives them: the lobby's own buttons, the rows of the screens'
// lists, their buttons; what the code computed from the stand-in's answers is read on the screen and in the
// player's account.
using System;
using System.Linq;
using dalmeTra.BlueMarbleM.Client;
using dalmeTra.BlueMarbleM.Client.UI;
using UnityEngine;
using Xunit;
using static HostRun;

public class ShopJobTests : EngineTest
{
	static UserInfo Info { get { return SingletonGO<UserAccount>.Instance.UserInfo; } }

	static GameServer.Account Server { get { return GameServer.Account.FindById(Info.UserId); } }

	static void Wait(Func<bool> condition, string what)
	{
		Assert.True(HostRun.Until(condition), what + "\n" + HostRun.Screen());
	}

	static int Rows(string row)
	{
		return UnityEngine.Object.FindObjectsOfType<Transform>().Count(t => t.name == row + "(Clone)");
	}

	[Fact]
	public void MailBox_ListsTheWelcomeMails_ReceivesOne_ThenTheRestAtOnce()
	{
		HostRun.ToLobby();
		int gold = Info.Gold, seed = Info.Seed, balloons = Info.Clover;

		HostRun.Send("m_LobbyUITopMenu", "OnClickMail");
		Wait(() => Rows("MailRow") == 4 && Idle(), "the mail box never listed the four welcome mails");
		Assert.Contains("m_NewSystemLabel  \"4\"", HostRun.Screen());

		// The second mail (the first is the gacha ticket): the gold's.
		HostRun.Send("MailRow(Clone)#2", "OnClick");
		Wait(() => Rows("MailRow") == 3 && Idle(), "the received mail never left the list");
		string screen = HostRun.Screen();
		Assert.Contains("panel(main_ui_reward_item)(Clone)", screen);
		Assert.Contains("\"x 1000\"", screen);
		Assert.Contains("m_NewSystemLabel  \"3\"", screen);
		Assert.Equal(gold + 1000, Info.Gold);
		HostRun.Send("m_EventTrigger", "OnClick");

		HostRun.Send("panel(lobby_ui_mailbox)(Clone)", "OnButtonReceiveAll");
		Wait(() => Rows("ReceivedRow") == 3 && Idle(), "receiving all never showed the three received items");
		screen = HostRun.Screen();
		Assert.Contains("\" x 50\"", screen);
		Assert.Contains("\" x 5\"", screen);
		Assert.Contains("[grade_", screen); // the ticket's drawn character
		Assert.Contains("m_NewSystemLabel  \"0\"", screen);
		Assert.Contains("mEmpty", screen);
		Assert.Equal(seed + 50, Info.Seed);
		Assert.Equal(balloons + 5, Info.Clover);
		Assert.Empty(Server.Mails);
	}

	[Fact]
	public void GachaTicketMail_DrawsACharacter_ThatTheGachaSceneOpensAndTheResultShows()
	{
		HostRun.ToLobby();
		int chars = SingletonGO<UserAccount>.Instance.m_OwnCharacterInventory.Slot.Count;

		HostRun.Send("m_LobbyUITopMenu", "OnClickMail");
		Wait(() => Rows("MailRow") == 4 && Idle(), "the mail box never listed the four welcome mails");
		HostRun.Send("MailRow(Clone)", "OnClick"); // the ticket
		Wait(() => HostRun.Shows("panel(gacha_open)(Clone)") && HostRun.Shows("m_btn"), "the gacha scene never got to its open button");
		Assert.Equal(chars + 1, SingletonGO<UserAccount>.Instance.m_OwnCharacterInventory.Slot.Count);
		UserCharCard drawn = SingletonGO<UserAccount>.Instance.m_OwnCharacterInventory.Slot.Last();
		Assert.Contains(Server.Chars, c => (int)c["UserCharIdx"] == drawn.UserCharIdx && (int)c["CharIdx"] == drawn.CharIdx);

		HostRun.Send("m_btn", "OnClick");
		Wait(() => HostRun.Shows("panel(lobby_ui_shop_gacha)(Clone)"), "the gacha's result never showed");
		string grade = "grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(drawn.CharIdx).Grade).ToLower();
		string screen = HostRun.Screen();
		Assert.Contains("Label1  \"x 1\"", screen);
		Assert.Contains("Sprite2  [" + grade + "]", screen);
		Assert.Equal(3, Server.Mails.Count);
	}

	[Fact]
	public void Messages_AreListedAndRead_AShortReplyIsRefused_OneAndThenAllAreDeleted()
	{
		HostRun.ToLobby();

		HostRun.Send("m_LobbyUITopMenu", "OnClickMail");
		Wait(() => Rows("MailRow") == 4 && Idle(), "the mail box never opened");
		HostRun.Send("MailTab2", "OnClick");
		Wait(() => Rows("MailRow") == 2 && Idle(), "the messages tab never listed the two welcome messages");
		Assert.Contains("m_NewMessageLabel  \"2\"", HostRun.Screen());

		HostRun.Send("MailRow(Clone)", "OnClick");
		Wait(() => HostRun.Shows("ReadMessage") && Idle(), "the message never opened");
		Assert.Contains("ContentLabel  \"welcome to the game (2/2)\"", HostRun.Screen());
		Assert.Equal(1, (int)Server.Messages.First(m => (string)m["Title"] == "welcome 2")["State"]);

		// A reply of fewer than five letters: the popup's own toast, nothing sent.
		HostRun.Send("ui_messagepopup(Clone)", "OnClickReply");
		HostRun.Send("TextInput", "set_value", "hi");
		HostRun.Send("ui_messagepopup(Clone)", "OnClickSend");
		Assert.True(HostRun.Shows("panel(main_ui_toast)(Clone)"));
		Assert.True(HostRun.Shows("WriteMessage"));

		HostRun.Send("ui_messagepopup(Clone)", "OnClickOk");
		HostRun.Send("ui_messagepopup(Clone)", "OnClickDelete");
		Wait(() => !HostRun.Shows("ui_messagepopup(Clone)") && Idle(), "the deleted message's popup never closed");
		Assert.Single(Server.Messages);

		// The tab's button deletes every message.
		HostRun.Send("panel(lobby_ui_mailbox)(Clone)", "OnButtonReceiveAll");
		Wait(() => Rows("MailRow") == 0 && Idle(), "the messages were never all deleted");
		Assert.Empty(Server.Messages);
		Assert.Contains("mEmpty", HostRun.Screen());
	}

	[Fact]
	public void GoldBarList_ShowsTheGoldBarBonusSteps_TheFirstOneUnderWay()
	{
		HostRun.ToLobby();
		HostRun.Send("LobbySceneController", "OnAdventureArrowClick");
		Wait(() => HostRun.Shows("GoldBarButton") && Idle(), "the adventure menu never opened");

		// No adventure travelled yet: the button opens the steps' list (nothing to take).
		HostRun.Send("GoldBarButton", "OnClick");
		Wait(() => Rows("GoldBarRow") == SingletonGO<TableMGR>.Instance.GoldBarBonusInfoData.Value.Count, "the gold bar steps were never listed");
		string screen = HostRun.Screen();
		Assert.Contains("[img_goldbarbonus_step_1]", screen);
		Assert.Contains("[img_goldbarbonus_step_2_d]", screen);
		Assert.Contains("[img_goldbarbonus_step_3_d]", screen);
	}

	[Fact]
	public void GoodsShop_BuysGoldWithGems_RefusesWhatTheGemsDoNotCover_AndPaysTheMileageStep()
	{
		HostRun.ToLobby();
		int gold = Info.Gold;
		Assert.Equal(100, Info.Seed);

		HostRun.Send("m_LobbyUITopMenu", "OnGoldClick");
		Wait(() => Rows("ProductRow") == 3 && Idle(), "the gold tab never listed its three products");
		Assert.Contains("Price  \"100\"", HostRun.Screen());

		// The third row: 12,000 gold for 100 gems.
		HostRun.Send("ProductRow(Clone)#3", "OnClick");
		HostRun.Send("BuyTrigger", "OnClick");
		Wait(() => Info.Gold == gold + 12000 && Idle(), "the gold bought never came");
		Assert.Equal(0, Info.Seed);
		Assert.Contains("MenuLabel8  \"100 / 100\"", HostRun.Screen()); // the gems spent, against the first step
		Assert.Equal(100, Server.UseMileage);

		// The second row costs 50 gems, which the player no longer has: the shop's own message box, no request.
		HostRun.Frames(60);
		HostRun.Send("ProductRow(Clone)#2", "OnClick");
		HostRun.Send("BuyTrigger", "OnClick");
		Wait(() => UnityEngine.Object.FindObjectsOfType<UI_CommonPopup>().Length == 1, "the missing gems were never told");
		Assert.Equal(0, Info.Seed);
		Assert.Equal(gold + 12000, Server.Gold);
		HostRun.Send("ui_commonpopup_out(Clone)/CancelButton", "OnClick");
		Wait(() => UnityEngine.Object.FindObjectsOfType<UI_CommonPopup>().Length == 0, "the message box never closed");
		// Its ok instead goes to the gem tab (the gem packs), not the daily pack tab.
		HostRun.Send("BuyTrigger", "OnClick");
		Wait(() => UnityEngine.Object.FindObjectsOfType<UI_CommonPopup>().Length == 1, "the missing gems were never told again");
		HostRun.Send("ui_commonpopup_out(Clone)/OkButton", "OnClick");
		Wait(() => Rows("ProductRow") == 2 && Idle(), "the gem tab never listed its two packs");
		Assert.True(UnityEngine.Object.FindObjectOfType<LobbyUI_ShopMenu_GoldItem>().m_ToggleList[1].value);
		Assert.Equal(0, Rows("MonthlyRow"));

		// The mileage list: the first step is reached and paid (1,000 gold and 10 gems), then marked.
		HostRun.Send("panel(lobby_ui_shop_menu_gold)(Clone)", "OnClickGetMileage");
		Wait(() => Rows("MileageRow") == 5, "the mileage list never showed its five steps");
		HostRun.Send("MileageRow(Clone)", "OnClick");
		Wait(() => Info.Seed == 10 && Idle(), "the mileage step was never paid");
		Assert.Equal(gold + 13000, Info.Gold);
		Assert.Equal(new[] { 1 }, Server.UseRewardLevel.ToArray());
		Assert.Contains("levelLabel  \"(100 / 200)\"", HostRun.Screen()); // the next step's progress
	}

	[Fact]
	public void GemPack_StartsAPaymentThatTheStoreNeverPays_AndAReceiptIsRefused()
	{
		HostRun.ToLobby();
		int seed = Info.Seed;
		string warning = null;
		Player.LogReceived += (message, stack, type) => { if (type == LogType.Warning && message.Contains("BuyProduct")) warning = message; };
		// The lobby's rewarded ad starts at the stand-in (/ads/start); the ads report nothing ready, so no reward.
		HostRun.Send("m_Ads", "OnClickAds");
		Wait(() => Server.AdsStarted.Count == 1, "the ad was never started");
		Wait(() => HostRun.Shows("panel(main_ui_toast)(Clone)"), "the ads' not-ready toast never showed");

		HostRun.Send("m_LobbyUITopMenu", "OnCashClick");
		Wait(() => Rows("ProductRow") == 2 && Idle(), "the gem tab never listed its two packs");
		HostRun.Send("ProductRow(Clone)", "OnClick");
		HostRun.Send("BuyTrigger", "OnClick");

		Wait(() => warning != null, "the store was never asked");
		Assert.Contains("Not initialized", warning);
		Assert.Single(Server.Payments); // started, never completed: no receipt came
		HostRun.Frames(30);
		Assert.Equal(seed, Info.Seed);
		Assert.Equal(seed, Server.Seed);

		// A receipt (the test's own: no store gives one here) is refused, as no store can verify it: nothing is given.
		WebResponse.ResponseData answer = null;
		WebRequest.PaymentComplete(Server.Payments.Keys.Single(), "receipt", "signature", null, r => answer = r);
		Wait(() => answer != null && Idle(), "the receipt was never answered");
		Assert.False(answer.Success);
		Assert.Equal(seed, Info.Seed);
		Assert.Equal(seed, Server.Seed);
	}

	[Fact]
	public void Coupon_AnEmptyCodeIsRefused_ACodeSendsItsRewardToTheMailBox_Once()
	{
		HostRun.ToLobby();

		HostRun.Send("m_LobbyUITopMenu", "OnClickOption");
		Wait(() => HostRun.Shows("panel(lobby_ui_setting)(Clone)"), "the settings never opened");
		HostRun.Send("panel(lobby_ui_setting)(Clone)", "OnClickBtnCoupon");
		Wait(() => HostRun.Shows("CouponInput"), "the coupon popup never opened");
		UI_CouponInputPopup popup = UnityEngine.Object.FindObjectOfType<UI_CouponInputPopup>();

		HostRun.Send("ui_couponinputpopup(Clone)", "OnClickCoupon");
		Wait(() => popup.m_OKCol.enabled && Idle(), "the empty code's answer never came");
		Assert.Empty(UnityEngine.Object.FindObjectsOfType<UI_CommonPopup>());
		Assert.Equal(4, Server.Mails.Count);

		HostRun.Send("CouponInput", "set_value", "SPRING");
		HostRun.Send("ui_couponinputpopup(Clone)", "OnClickCoupon");
		Wait(() => UnityEngine.Object.FindObjectsOfType<UI_CommonPopup>().Length == 1, "the coupon's message box never opened");
		Assert.Equal(5, Server.Mails.Count);

		// The same code again: refused, no second reward.
		HostRun.Send("ui_couponinputpopup(Clone)", "OnClickCoupon");
		Wait(() => popup.m_OKCol.enabled && Idle(), "the used code's answer never came");
		Assert.Single(UnityEngine.Object.FindObjectsOfType<UI_CommonPopup>());
		Assert.Equal(5, Server.Mails.Count);

		// The coupon's reward waits in the mail box.
		HostRun.Send("m_LobbyUITopMenu", "OnClickMail");
		Wait(() => Rows("MailRow") == 5 && Idle(), "the mail box never showed the coupon's mail");
		Assert.Contains("MailInfo  \"coupon SPRING\"", HostRun.Screen());
	}

	[Fact]
	public void MonthlyProduct_ItsPurchaseIsNeverPaid_SoTheLobbyOffersNoMonthlyReward()
	{
		HostRun.ToLobby();
		LobbyUI_TopMenu top = LobbySceneController.Instance.m_LobbyUITopMenu;
		int seed = Info.Seed, mails = Server.Mails.Count;
		string warning = null;
		Player.LogReceived += (message, stack, type) => { if (type == LogType.Warning && message.Contains("BuyProduct")) warning = message; };
		// The lobby's alerts: no monthly product bought, so the lobby shows no monthly button.
		Assert.False(top.m_MonthlySprite.gameObject.activeSelf);
		Assert.False(SingletonGO<UserAccount>.Instance.MonthlyAlert);

		// The goods shop's first tab: the monthly product's popup; its purchase starts a payment the store never pays.
		HostRun.Send("m_LobbyUITopMenu", "OnCashClick");
		Wait(() => Rows("ProductRow") == 2 && Idle(), "the gem tab never listed its two packs");
		HostRun.Send("ShopTab1", "OnClick");
		Wait(() => Rows("MonthlyRow") == 1, "the monthly product was never listed");
		HostRun.Send("MonthlyRow(Clone)", "OnClick");
		Wait(() => HostRun.Shows("ui_monthlypopup(Clone)"), "the monthly popup never opened");
		HostRun.Send("ui_monthlypopup(Clone)", "OnClickPurchase");
		Wait(() => warning != null, "the store was never asked");
		Assert.Contains("Not initialized", warning);
		Assert.Equal(new[] { 21 }, Server.Payments.Values.ToArray());
		Assert.Empty(Server.MonthlyProducts);
		Assert.Equal(seed, Server.Seed);

		// Logged in again, the month is still unpaid: no monthly button, and its reward is refused.
		HostRun.LogIn();
		top = LobbySceneController.Instance.m_LobbyUITopMenu;
		Assert.False(top.m_MonthlySprite.gameObject.activeSelf);
		HostRun.Send("m_LobbyUITopMenu", "OnClickPurChase");
		HostRun.Frames(10);
		Wait(Idle, "the monthly reward's answer never came");
		Assert.Equal(mails, Server.Mails.Count);
	}

	static int Pieces(int itemIdx)
	{
		return Server.Items.Where(i => (int)i["ItemIdx"] == itemIdx).Sum(i => (int)i["ItemCnt"]);
	}

	[Fact]
	public void BlackMarket_ListsItsProducts_BuysOne_ThenReloadsANewList()
	{
		HostRun.ToLobby();
		HostRun.Send("menuShop", "OnClickButton");
		Wait(() => Server.BlackProducts != null && Rows("BlackRow") == Server.BlackProducts.Count && Idle(), "the item shop never listed the black market's products");
		Newtonsoft.Json.Linq.JObject product = Server.BlackProducts[0];
		int seed = Info.Seed, price = (int)product["FinalItemCnt"], shopIdx = Server.BlackShopIdx, had = Pieces((int)product["ItemIdx"]);
		Assert.Contains("Price  \"" + price + "\"", HostRun.Screen());

		HostRun.Send("BlackRow(Clone)#1", "OnClick");
		Wait(() => HostRun.Shows("panel(lobby_ui_adventureitem_detail_info_popup)(Clone)"), "the product's popup never opened");
		HostRun.Send("panel(lobby_ui_adventureitem_detail_info_popup)(Clone)", "OnClickBlackOKBtninPopUp");
		Wait(() => Info.Seed == seed - price && Rows("BlackRow") == Server.BlackProducts.Count && Idle(), "the purchase never took its price");
		Assert.Equal(had + (int)product["ItemCnt"], Pieces((int)product["ItemIdx"]));
		Assert.Contains("BottomBg", HostRun.Screen()); // the row bought is sold out

		HostRun.Send("panel(lobby_ui_shop_menu_item)(Clone)", "OnClickBlackRefresh");
		Wait(() => Server.BlackShopIdx != shopIdx && Idle(), "the reload never made a new list");
		string screen = HostRun.Screen();
		Assert.Contains("m_RefreshCountLabel  \"1 / 3\"", screen);
		Assert.DoesNotContain("BottomBg", screen);
		Assert.Equal(seed - price, Info.Seed);
	}
}
