// The character, deck, hero and costume jobs from the lobby, as a player runs them through the host: a new player
// (HostRun.ToLobby: the stand-in in this process, the host's scenes, the shipped tables), the lobby's own buttons,
// the screens' rows and buttons by name, and what the screens then show from the stand-in's answers.
using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;
using static HostRun;

public class CharacterJobTests : EngineTest
{
	static int Count(string name)
	{
		return UnityEngine.Object.FindObjectsOfType<Transform>().Count(t => t.name == name);
	}

	// The card a costume shop's character row shows (what its SetDisplay was given).
	static CCharCardInfo CardOf(string row)
	{
		Component display = Program.FindTarget(row).GetComponent("UICharacterDisplayInfo");
		return (CCharCardInfo)display.GetType().GetField("CharCardInfo", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(display);
	}

	static int Gold()
	{
		return int.Parse(Text("m_Gold").Replace(",", ""));
	}

	static void Open(string button, string shows, string method = null)
	{
		HostRun.Send(button, method ?? "OnClick" + (button.StartsWith("menu") ? "Button" : ""));
		Shown(shows);
	}

	[Fact]
	public void SellingTwoCharacters_TakesThemFromTheList_AndPaysThePriceThePopupShowed()
	{
		HostRun.ToLobby();
		GameServer.Account player = Assert.Single(GameServer.Account.All);
		Open("menuCharacter", "CharacterCell(Clone)");
		Open("CharacterSellButton", "SellCell(Clone)");
		int before = Count("SellCell(Clone)"), gold = player.Gold; // the stand-in's (the top menu shows it once an answer brings it)

		HostRun.Send("m_SellButton", "OnClick"); // nothing chosen: the popup asks nothing
		HostRun.Frames(10);
		Assert.False(HostRun.Shows("OkButton"));

		// A leveled one (its level adds its grade's SaleAllow; the popup asks to confirm it) and the last, at level 1.
		string leveled = Enumerable.Range(1, before).Select(n => "SellCell(Clone)#" + n).First(r =>
			((Data_Character)Program.FindTarget(r).GetComponent<UIUserData>().GetValue("data_character")).m_Level > 1);
		HostRun.Send(leveled, "OnClick");
		Assert.True(HostRun.Until(() => HostRun.Shows("OkButton")), HostRun.Screen());
		HostRun.Send("OkButton", "OnClick");
		HostRun.Send("SellCell(Clone)#" + before, "OnClick");
		Assert.True(HostRun.Until(() => Count("SellChosenCell(Clone)") == 2), HostRun.Screen());
		int price = int.Parse(Text("m_SellCharacterPrice").Replace(",", ""));
		Assert.True(price > 0);
		HostRun.Send("m_SellButton", "OnClick");
		Assert.True(HostRun.Until(() => HostRun.Shows("OkButton")), HostRun.Screen());
		HostRun.Send("OkButton", "OnClick");

		Assert.True(HostRun.Until(() => Count("SellCell(Clone)") == before - 2), HostRun.Screen());
		Assert.True(HostRun.Until(() => Gold() == gold + price), "gold " + Gold() + ", not " + (gold + price));
		Assert.Equal("0", Text("m_SellCharacterPrice"));
	}

	[Fact]
	public void AHeroTakenOutOfTheDeck_GoesBackIntoAnOpenSlot_NotALockedOne()
	{
		HostRun.ToLobby();
		Open("menuCharacter", "CharacterCell(Clone)");
		Open("TabHero", "HeroCell(Clone)");
		Assert.Equal("Lv.1", Text("HeroSlot1/Label2"));

		HostRun.Send("HeroCell(Clone)#1/unUseButton", "OnClick");
		Assert.True(HostRun.Until(() => HostRun.Shows("OkButton")), HostRun.Screen());
		HostRun.Send("OkButton", "OnClick");
		Assert.True(HostRun.Until(() => Shows("HeroCell(Clone)#1/useTrigger")), HostRun.Screen());
		Assert.False(HostRun.Shows("HeroSlot1/Label2"));

		Open("HeroCell(Clone)#1/useTrigger", "BlockHeroSlot1");
		HostRun.Send("BlockHeroSlot2/Button0", "OnClick"); // the starting character's grade keeps the second slot locked
		HostRun.Frames(20);
		Assert.True(HostRun.Shows("BlockHeroSlot1"));
		HostRun.Send("BlockHeroSlot1/Button0", "OnClick");
		Assert.True(HostRun.Until(() => !HostRun.Shows("BlockHeroSlot1") && Shows("HeroCell(Clone)#1/unUseButton")), HostRun.Screen());
		Assert.Equal("Lv.1", Text("HeroSlot1/Label2"));
	}

	[Fact]
	public void Heroes_OneGotWithItsPieces_AndOneLeveledUp_FromTheStandInsAnswers()
	{
		HostRun.ToLobby();
		Open("menuHero", "HeroCard(Clone)");
		string owned = Text("m_HeroHaveCnt"); // got of all

		HostRun.Send("HeroCard(Clone)#1", "OnClick"); // the hero not got yet, whose pieces are enough
		HostRun.Send("m_DetailPopup", "OnClickHeroLevelUp");
		Assert.True(HostRun.Until(() => HostRun.Shows("panel(lobby_ui_hero_get_popup)(Clone)")), HostRun.Screen());
		HostRun.Send("panel(lobby_ui_hero_get_popup)(Clone)", "OnClickCloseViewController");
		Assert.True(HostRun.Until(() => Text("m_HeroHaveCnt") != owned), "still " + owned);

		HostRun.Send("HeroCard(Clone)#2", "OnClick"); // the hero the player started with
		HostRun.Send("m_DetailPopup", "OnClickHeroLevelUp");
		Assert.True(HostRun.Until(() => HostRun.Shows("hero_levelup_popup(Clone)")), HostRun.Screen());
		Assert.Equal("Lv.1", Text("hero_levelup_popup(Clone)/m_starLbl"));
		Assert.Equal("Lv.2", Text("hero_levelup_popup(Clone)/m_HeroName"));
	}

	[Fact]
	public void EnchantingTheDeckCharacterWithTwoMaterials_RaisesItsLevel_ForThePriceShown()
	{
		HostRun.ToLobby();
		GameServer.Account player = Assert.Single(GameServer.Account.All);
		Open("menuCharacter", "CharacterCell(Clone)");
		Open("CharacterCell(Clone)#1", "enchantButton"); // the deck's character, first in the list: its detail
		Open("enchantButton", "EnchantCell(Clone)");
		int gold = player.Gold, count = player.Chars.Count;

		HostRun.Send("m_EnchantButton", "OnClick"); // no material chosen: nothing is asked
		HostRun.Frames(10);
		Assert.Equal(count, player.Chars.Count);

		int rows = Count("EnchantCell(Clone)");
		HostRun.Send("EnchantCell(Clone)#" + rows, "OnClick"); // the last two: level 1 (a higher one asks to confirm)
		HostRun.Send("EnchantCell(Clone)#" + (rows - 1), "OnClick");
		int price = int.Parse(Text("m_EnchantPrice").Replace(",", ""));
		Assert.Equal(2, Count("EnchantChosenCell(Clone)"));
		HostRun.Send("m_EnchantButton", "OnClick");

		Assert.True(HostRun.Until(() => HostRun.Shows("m_ResultLevel")), HostRun.Screen());
		JObject target = player.Char(player.CurrentDeck.UserCharIdx);
		Assert.True((int)target["Level"] > 1);
		Assert.Equal("Lv. " + target["Level"], Text("m_ResultLevel"));
		Assert.Equal(count - 2, player.Chars.Count);
		Assert.Equal(gold - price, player.Gold);
	}

	[Fact]
	public void TwoCharactersAtTheirTopLevel_ComposeIntoOneOfTheNextGrade_AndComposingWithNoPartnerAsksNothing()
	{
		HostRun.ToLobby();
		GameServer.Account player = Assert.Single(GameServer.Account.All);
		Open("menuCharacter", "CharacterCell(Clone)");
		// The list's rows at their grade's top level (the new player's two of the first card).
		string[] top = Enumerable.Range(1, 20).Select(n => "CharacterCell(Clone)#" + n).Where(r => Program.FindTarget(r) != null).Where(r => Text(r + "/levelLabel") == "Lv 10").ToArray();
		Assert.Equal(2, top.Length);
		Open(top[0], "composeButton");
		Open("composeButton", "ComposeCell(Clone)");
		int count = player.Chars.Count, gold = player.Gold;

		HostRun.Send("m_ComposeBtn/button", "OnClick"); // no partner chosen: nothing is asked
		HostRun.Frames(10);
		Assert.Equal(count, player.Chars.Count);

		HostRun.Send("ComposeCell(Clone)#1", "OnClick");
		int price = int.Parse(Text("m_ComposeBtn/price").Replace(",", "")), items = player.Items.Sum(i => (int)i["ItemCnt"]);
		HostRun.Send("m_ComposeBtn/button", "OnClick");
		Assert.True(HostRun.Until(() => HostRun.Shows("panel(lobby_ui_character_menu_character_compose_result_popup)(Clone)/m_CharacterGrade")), HostRun.Screen());
		JObject made = player.Chars.Last();
		JObject card = GameServer.Tables.Row("CharCard", "CardIdx", (int)made["CharIdx"]);
		Assert.Equal(2, (int)card["Grade"]);
		Assert.Equal("grade_b", GameObject.Find("panel(lobby_ui_character_menu_character_compose_result_popup)(Clone)/m_CharacterGrade").GetComponent<UISprite>().spriteName);
		Assert.Equal(count - 1, player.Chars.Count);
		// The price the popup quoted (the next grade's), and both cards' compose items.
		Assert.Equal(gold - price, player.Gold);
		JObject used = GameServer.Tables.Row("CharCard", "CardIdx", (int)GameServer.Tables.Rows("InitCharChoice")[0]["CharIdx"]);
		Assert.Equal(items - 2 * ((int)used["SynthItemOne_cnt"] + (int)used["SynthItemTwo_cnt"]), player.Items.Sum(i => (int)i["ItemCnt"]));
	}

	[Fact]
	public void AnotherDeckIsUsed_AndACharacterPutInTheDeck_ShowsItsGrade()
	{
		HostRun.ToLobby();
		GameServer.Account player = Assert.Single(GameServer.Account.All);
		Open("menuCharacter", "CharacterCell(Clone)");
		string first = GameObject.Find("m_DeckInfoGrade").GetComponent<UISprite>().spriteName;

		HostRun.Send("Deck2", "OnClick");
		Assert.True(HostRun.Until(() => SingletonGO<UserAccount>.Instance.UserInfo.CurDeck.DeckIdx == 2 && Idle()), HostRun.Screen());
		Assert.Equal(2, player.DeckIdx);
		HostRun.Send("Deck1", "OnClick");
		Assert.True(HostRun.Until(() => player.DeckIdx == 1 && Idle()), HostRun.Screen());

		// A character in no deck, of another grade than the deck's: its detail's change button, confirmed.
		string row = Enumerable.Range(1, 20).Select(n => "CharacterCell(Clone)#" + n).Where(r => Program.FindTarget(r) != null)
			.First(r => !Shows(r + "/wearSprite") && Program.FindTarget(r + "/gradeSprite").GetComponent<UISprite>().spriteName != "grade_c");
		int userCharIdx = ((Data_Character)Program.FindTarget(row).GetComponent<UIUserData>().GetValue("data_character")).m_UserCharIdx;
		Open(row, "changeButton");
		HostRun.Send("changeButton", "OnClick");
		Assert.True(HostRun.Until(() => HostRun.Shows("OkButton")), HostRun.Screen());
		HostRun.Send("OkButton", "OnClick");

		Assert.True(HostRun.Until(() => player.CurrentDeck.UserCharIdx == userCharIdx && SingletonGO<UserAccount>.Instance.UserInfo.CurDeck.UserChar.UserCharIdx == userCharIdx), HostRun.Screen());
		Assert.True(HostRun.Until(() => GameObject.Find("m_DeckInfoGrade").GetComponent<UISprite>().spriteName != first), HostRun.Screen());
	}

	[Fact]
	public void AnOopartPutInTheDeck_FillsTheSlotTheSlotsPopupChose()
	{
		HostRun.ToLobby();
		GameServer.Account player = Assert.Single(GameServer.Account.All);
		Open("menuCharacter", "CharacterCell(Clone)");
		Open("TabOoparts", "OopartCell(Clone)");
		int starter = player.CurrentDeck.Oparts[0]; // the deck's InitCharChoice row's oopart
		Assert.True(starter != 0 && Shows("OopartSlot1/Texture0"), HostRun.Screen());
		// The first listed in no deck (the decks' are listed first).
		Func<string, int> userOpart = r => ((DataUI_Ooparts)Program.FindTarget(r).GetComponent<UIUserData>().GetValue("data_ooparts")).m_UserOpartIdx;
		string row = Enumerable.Range(1, 20).Select(n => "OopartCell(Clone)#" + n).First(r => (int)player.Opart(userOpart(r))["Used"] == 0);
		int userOpartIdx = userOpart(row);
		HostRun.Send(row, "OnClick");
		Assert.True(HostRun.Until(() => HostRun.Shows("panel(lobby_ui_character_menu_ooparts_detail_info_popup)(Clone)")), HostRun.Screen());
		Open("panel(lobby_ui_character_menu_ooparts_detail_info_popup)(Clone)", "BlockOopartSlot1", "OnOopartsWearClick");
		HostRun.Send("BlockOopartSlot1/Button0", "OnClick");

		Assert.True(HostRun.Until(() => player.CurrentDeck.Oparts[0] == userOpartIdx && !HostRun.Shows("BlockOopartSlot1") && Idle()), HostRun.Screen());
		Assert.Equal(userOpartIdx, SingletonGO<UserAccount>.Instance.UserInfo.CurDeck.UserOparts.Single().UserOpartIdx);
		Assert.True(Shows("OopartSlot1/Texture0"), HostRun.Screen());
		Assert.Equal(0, (int)player.Opart(starter)["Used"]);

		// Taken out again from its detail (its unuse, confirmed): the slot is empty.
		row = Enumerable.Range(1, 20).Select(n => "OopartCell(Clone)#" + n).First(r => userOpart(r) == userOpartIdx);
		Open(row, "panel(lobby_ui_character_menu_ooparts_detail_info_popup)(Clone)");
		Open("panel(lobby_ui_character_menu_ooparts_detail_info_popup)(Clone)", "OkButton", "OnOopartsUnuseClick");
		HostRun.Send("OkButton", "OnClick");
		Assert.True(HostRun.Until(() => player.CurrentDeck.Oparts[0] == 0 && !Shows("OopartSlot1/Texture0") && Idle()), HostRun.Screen());
		Assert.Equal(0, (int)player.Opart(userOpartIdx)["Used"]);
	}

	[Fact]
	public void ACostumeBoughtInTheCostumeShop_IsWornByTheCharacter()
	{
		HostRun.ToLobby();
		GameServer.Account player = Assert.Single(GameServer.Account.All);
		Open("menuCostume", "CostumeCharacterCard(Clone)");
		HostRun.Send("TabCostumePacks", "OnClick");
		Assert.True(HostRun.Until(() => HostRun.Shows("CostumeGoods(Clone)")), HostRun.Screen());
		// Back to the characters and to the packs again: each tab gets its own rows back.
		HostRun.Send("TabCostumeCharacters", "OnClick");
		Assert.True(HostRun.Until(() => HostRun.Shows("CostumeCharacterCard(Clone)") && !HostRun.Shows("CostumeGoods(Clone)")), HostRun.Screen());
		HostRun.Send("TabCostumePacks", "OnClick");
		Assert.True(HostRun.Until(() => HostRun.Shows("CostumeGoods(Clone)") && !HostRun.Shows("CostumeCharacterCard(Clone)")), HostRun.Screen());
		// Each pack shows its price (a product without its RES_Product row shows none).
		Assert.All(Enumerable.Range(1, Count("CostumeGoods(Clone)")), n => Assert.NotEqual("", Text("CostumeGoods(Clone)#" + n + "/ExpLabel")));
		int gems = player.Seed, price = int.Parse(Text("CostumeGoods(Clone)#1/ExpLabel"));
		Open("CostumeGoods(Clone)#1/PurchaseButton", "PackagePurchaseButton"); // the shop's first pack: a costume every grade wears
		HostRun.Send("PackagePurchaseButton", "OnClick");
		Assert.True(HostRun.Until(() => player.CostumeList().Count == 1 && Idle()), HostRun.Screen());
		int costume = (int)player.CostumeList()[0]["CostumeIdx"];
		Assert.Equal(gems - price, player.Seed);
		// The same pack again: the costume is the player's, so the stand-in refuses it (nothing paid, nothing given).
		gems = player.Seed;
		Open("CostumeGoods(Clone)#1/PurchaseButton", "PackagePurchaseButton");
		HostRun.Send("PackagePurchaseButton", "OnClick");
		Assert.True(HostRun.Until(() => Idle(), 100));
		Assert.Equal(gems, player.Seed);
		Assert.Single(player.CostumeList());
		HostRun.Send("ui_costumepackagepopup(Clone)", "BackButton");

		// The character of that costume (its first card): its costumes, the bought one (the list's last) worn.
		int res = (int)GameServer.Tables.Row("Costume", "CostumeIdx", costume)["EquipChar"];
		HostRun.Send("TabCostumeCharacters", "OnClick");
		string card = Enumerable.Range(1, 10).Select(n => "CostumeCharacterCard(Clone)#" + n).First(r =>
			CardOf(r).ResIdx == res);
		Open(card, "CostumePack(Clone)");
		HostRun.Send("CostumePack(Clone)#" + Count("CostumePack(Clone)"), "OnClick");
		Assert.True(HostRun.Until(() => HostRun.Shows("OkButton")), HostRun.Screen());
		HostRun.Send("OkButton", "OnClick");

		Assert.True(HostRun.Until(() => SingletonGO<UserAccount>.Instance.m_OwnCharacterInventory.Slot.Any(c => c.CostumeIdx == costume)), HostRun.Screen());
		Assert.Contains(player.Chars, c => (int)c["CostumeIdx"] == costume);
	}

	[Fact]
	public void ThePvpMenusDeckPopup_UsesTheDeckClicked_AndTheSameDeckAgainAsksNothing()
	{
		HostRun.ToLobby();
		GameServer.Account player = Assert.Single(GameServer.Account.All);
		HostRun.Send("LobbySceneController", "OnPvpMenuClick");
		Assert.True(HostRun.Until(() => HostRun.Shows("panel(lobby_ui_pvp_menu)(Clone)")), HostRun.Screen());
		Open("panel(lobby_ui_pvp_menu)(Clone)", "PvpDeck2", "OnShowCharacterPopup");

		HostRun.Send("PvpDeck1", "OnClick"); // the deck in use: no request
		HostRun.Frames(10);
		Assert.Equal(1, player.DeckIdx);
		HostRun.Send("PvpDeck2", "OnClick");
		Assert.True(HostRun.Until(() => player.DeckIdx == 2 && SingletonGO<UserAccount>.Instance.UserInfo.CurDeck.DeckIdx == 2 && Idle()), HostRun.Screen());
	}

	[Fact]
	public void AHerosStarUp_ShowsItsStarTheNextAndThePrice_AndItsResultClosesBackToTheHeroesWithThePricePaid()
	{
		HostRun.ToLobby();
		GameServer.Account player = Assert.Single(GameServer.Account.All);
		Open("menuHero", "HeroCard(Clone)");
		HostRun.Send("HeroCard(Clone)#2", "OnClick"); // the hero the player started with
		Open("m_DetailPopup", "StarUpButton", "OnClickHeroSKillUp");
		Assert.Equal("img_heroskill_star_1", GameObject.Find("m_CurrentHeroStar").GetComponent<UISprite>().spriteName);
		Assert.Equal("img_heroskill_star_2", GameObject.Find("m_NextHeroStar").GetComponent<UISprite>().spriteName);
		JObject first = GameServer.Tables.Row("CharHero", "HeroIdx", (int)GameServer.Tables.Rows("InitCharChoice")[0]["HeroOne"]);
		JObject next = GameServer.Tables.Rows("CharHero").OfType<JObject>().First(r => (int)r["charResIdx"] == (int)first["charResIdx"] && (int)r["Stars"] == (int)first["Stars"] + 1);
		Assert.Equal(((int)next["UpgradePrice"]).ToString("N0"), Text("m_StarUpPrice"));

		int gold = player.Gold;
		Open("StarUpButton", "OkButton");
		Open("OkButton", "hero_upgrade_popup(Clone)/m_HeroSkilDetail");
		Assert.Equal("img_gradeup_result", Program.FindTarget("hero_upgrade_popup(Clone)/m_title").GetComponent<UISprite>().spriteName);
		HostRun.Send("hero_upgrade_popup(Clone)", "OnClickCloseViewController");
		Assert.True(HostRun.Until(() => !HostRun.Shows("hero_upgrade_popup(Clone)") && !HostRun.Shows("StarUpButton") && HostRun.Shows("HeroCard(Clone)")), HostRun.Screen());
		Assert.True(HostRun.Until(() => Gold() == gold - (int)next["UpgradePrice"]), "gold " + Gold() + ", not " + (gold - (int)next["UpgradePrice"]));
	}
}
