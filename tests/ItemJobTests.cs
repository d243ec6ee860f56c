// The items' jobs (dice, ooparts, inventory, illustrated book, collabo) through the host's scenes, the
// shipped tables and the game server's stand-in, from the lobby as a player takes them (HostRun), with the
// screen showing what the code made of the stand-in's answers.
using System.Linq;
using dalmeTra.BlueMarbleM.Client;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;
using static HostRun;

public class ItemJobTests : EngineTest
{
	// The lobby home of a new player, any message box its entry opened answered with its cancel.
	static GameServer.Account Lobby()
	{
		HostRun.ToLobby();
		HostRun.Frames(10);
		while (HostRun.Shows("CancelButton")) Do("CancelButton", "OnClick");
		return Assert.Single(GameServer.Account.All);
	}

	static void Answered() { Assert.True(HostRun.Until(Idle), "a request was never answered\n" + HostRun.Screen()); HostRun.Frames(5); }

	// The `send` name of the dice list's row showing that die's image.
	static string DiceRow(string icon)
	{
		return Enumerable.Range(1, 20).Select(n => "DiceCell(Clone)#" + n)
			.First(r => Program.FindTarget(r) != null && Program.FindTarget(r).GetComponent<UIDiceDisplayInfo>().DiceIcon.spriteName == icon);
	}

	// The rows of a list on the screen, by the name of its cells.
	static int Rows(string cell) { return HostRun.Screen().Split('\n').Count(l => l.Trim() == cell); }

	[Fact]
	public void Dice_TheSecondDieIsPutInUse_ThenEnchanted_AndAGemPurchaseBeyondTheGemsIsStopped()
	{
		GameServer.Account player = Lobby();
		Do("menuDice", "OnClickButton");
		Assert.True(HostRun.Until(() => HostRun.Shows("DiceCell(Clone)")), "the dice menu never opened\n" + HostRun.Screen());
		// The list's filter: the owned dice only, then all again.
		int listed = Rows("DiceCell(Clone)");
		Do("panel(lobby_ui_dice_menu)(Clone)", "OnListUpOwnClick");
		Assert.Equal(player.Dices.Count(d => (int)d["UserDiceIdx"] > 0), Rows("DiceCell(Clone)"));
		Do("panel(lobby_ui_dice_menu)(Clone)", "OnListUpAllClick");
		Assert.Equal(listed, Rows("DiceCell(Clone)"));
		JObject second = player.Dices.Where(d => (int)d["UserDiceIdx"] > 0).Last();
		string icon = (string)GameServer.Tables.Row("RES_Dice", "ResIdx", (int)second["ResIdx"])["DiceImageFile"];

		// The owned die not in use is put in use.
		Do(DiceRow(icon), "OnClick");
		// The detail, under the menu it covers, runs its opening: its gauges fill.
		Assert.True(HostRun.Until(() => Program.FindTarget("m_PopupDiceStat01").GetComponent<UISlider>().value > 0), "the detail's gauges never filled\n" + HostRun.Screen());
		Do("m_OwnDiceButtonChange", "OnClick");
		Do("OkButton", "OnClick");
		Answered();
		Assert.Equal((int)second["UserDiceIdx"], SingletonGO<UserAccount>.Instance.UserInfo.CurDice.UserDiceIdx);
		Assert.Contains("m_DiceIcon  [" + icon + "]", HostRun.Screen());

		// The die in use (now first) is enchanted: its level and the gold are the stand-in's.
		Do("DiceCell(Clone)#1", "OnClick");
		Do("m_UseDiceButtonEnchant", "OnClick");
		Do("DiceEnchantButton", "OnClick");
		Answered();
		Assert.Equal(2, (int)second["Level"]);
		string screen = HostRun.Screen();
		Assert.Contains("m_CurrentGrade  \"(Lv 2 / ", screen);
		string gold = "m_Gold  \"" + player.Gold.ToString("N0") + "\"";
		Assert.True(HostRun.Until(() => HostRun.Screen().Contains(gold), 300), gold + "\n" + HostRun.Screen());

		// A die priced beyond the player's gems: the code offers the shop instead of asking the server.
		Do("DiceEnchantClose", "OnClick");
		Do("DiceDetailClose", "OnClick");
		HostRun.Frames(5);
		JObject dear = player.Dices.First(d => (int)d["UserDiceIdx"] == -1 && (int)d["OrgGemCnt"] > player.Seed && (int)GameServer.Tables.Row("Dice", "DiceIdx", (int)d["DiceIdx"])["BuyGoodsType"] != 3);
		Do(DiceRow((string)GameServer.Tables.Row("RES_Dice", "ResIdx", (int)dear["ResIdx"])["DiceImageFile"]), "OnClick");
		int gems = player.Seed, owned = player.Dices.Count(d => (int)d["UserDiceIdx"] > 0);
		Do("m_BuyDiceButtonCash", "OnClick");
		Assert.True(HostRun.Until(() => HostRun.Shows("OkButton")), "no message box for too few gems\n" + HostRun.Screen());
		Answered();
		Assert.Equal(gems, player.Seed);
		Assert.Equal(owned, player.Dices.Count(d => (int)d["UserDiceIdx"] > 0));
	}

	const string CharacterMenu = "panel(lobby_ui_character_menu)(Clone)";

	// The character menu's ooparts tab, with the player's ooparts listed.
	static GameServer.Account OopartsTab()
	{
		GameServer.Account player = Lobby();
		Do("menuCharacter", "OnClickButton");
		Assert.True(HostRun.Until(() => HostRun.Shows("TabOoparts")), "the character menu never opened\n" + HostRun.Screen());
		Do("TabOoparts", "OnClick");
		Answered();
		Assert.True(HostRun.Until(() => HostRun.Shows("OopartCell(Clone)")), "the ooparts never showed\n" + HostRun.Screen());
		return player;
	}

	// The oopart a list's row holds (its UIUserData, as the list's code put it there).
	static DataUI_Ooparts OopartOf(string row)
	{
		return (DataUI_Ooparts)Program.FindTarget(row).GetComponent<UIUserData>().GetValue("data_ooparts");
	}

	static int UserOpartOf(string row) { return OopartOf(row).m_UserOpartIdx; }

	// The `send` name of the list's rows holding an oopart of that level (NAME#N, in the list's order).
	static string[] RowsAt(string name, int level)
	{
		return Enumerable.Range(1, 20).Select(n => name + "#" + n).Where(r => Program.FindTarget(r) != null && OopartOf(r).m_Level == level).ToArray();
	}

	[Fact]
	public void Ooparts_TwoChosenAreSold_ForTheirGradesPrice_AndSellingNothingChosenAsksNothing()
	{
		GameServer.Account player = OopartsTab();
		Do("OopartsSellButton", "OnClick");
		Assert.True(HostRun.Until(() => HostRun.Shows("SellCell(Clone)")), "the sell popup never listed\n" + HostRun.Screen());
		int count = player.Oparts.Count, gold = player.Gold, listed = Rows("SellCell(Clone)");

		Do("m_SellButton", "OnClick"); // nothing chosen: the button takes no click
		Assert.False(HostRun.Shows("OkButton"));
		Assert.Equal(count, player.Oparts.Count);

		string[] rows = RowsAt("SellCell(Clone)", 0);
		int[] sold = { UserOpartOf(rows[0]), UserOpartOf(rows[1]) };
		Do(rows[0], "OnClick");
		Do(rows[1], "OnClick");
		int price = 2 * (int)GameServer.Tables.Row("OopartsGrowupInfo", "Grade", 1)["SalePrice"];
		Assert.Contains("m_SellOopartsPrice  \"" + price.ToString("N0") + "\"", HostRun.Screen());
		Do("m_SellButton", "OnClick");
		Do("OkButton", "OnClick");
		Answered();

		Assert.Equal(count - 2, player.Oparts.Count);
		Assert.DoesNotContain(player.Oparts, o => sold.Contains((int)o["UserOpartIdx"]));
		Assert.Equal(gold + price, player.Gold);
		Assert.Equal(gold + price, SingletonGO<UserAccount>.Instance.UserInfo.Gold);
		Assert.Equal(listed - 2, Rows("SellCell(Clone)"));
	}

	[Fact]
	public void Ooparts_TheDetailsEnchantUsesTheChosenMaterial_SucceedingByTheTablesChance_AndEnchantingWithNoneChosenAsksNothing()
	{
		GameServer.Account player = OopartsTab();
		string row = RowsAt("OopartCell(Clone)", 0)[0];
		int target = UserOpartOf(row);
		Do(row, "OnClick");
		Answered();
		Assert.True(HostRun.Shows("panel(lobby_ui_character_menu_ooparts_detail_info_popup)(Clone)"), HostRun.Screen());
		// The detail's materials part: both of the oopart's compose items (ruins rewards), the held count over the one needed.
		JObject recipe = GameServer.Tables.Row("Ooparts", "Idx", OopartOf(row).m_OpartIdx);
		foreach (string n in new[] { "One", "Two" })
		{
			int held = (int)player.Items.First(i => (int)i["ItemIdx"] == (int)recipe["SynthItem" + n + "_Idx"])["ItemCnt"];
			Assert.Equal("[00FF00FF]" + held + "[-] / " + recipe["SynthItem" + n + "_cnt"], Program.FindTarget("m_SynthItem" + (n == "One" ? 1 : 2) + "/levelLabel").GetComponent<UILabel>().text);
		}
		Do("m_SelectEnchantButton", "OnClick");
		Assert.True(HostRun.Shows("panel(lobby_ui_character_menu_ooparts_enchant_popup)(Clone)"), HostRun.Screen());
		int count = player.Oparts.Count, gold = player.Gold;

		Do("m_EnchantButton", "OnClick"); // no material chosen: the button takes no click
		Assert.Equal(0, (int)player.Opart(target)["Level"]);

		string chosen = RowsAt("MaterialCell(Clone)", 0)[0];
		int material = UserOpartOf(chosen);
		Do(chosen, "OnClick");
		Do("m_EnchantButton", "OnClick");
		Answered();

		// OopartsEnhanceProb's chance decides the level (grade C on grade C at +0: 10%); the material and the price go either way.
		int level = (int)player.Opart(target)["Level"];
		Assert.InRange(level, 0, 1);
		Assert.Null(player.Opart(material));
		Assert.Equal(count - 1, player.Oparts.Count);
		int price = (int)GameServer.Tables.Row("OopartsEnhancePrice", "Grade", 1)["Plus"][0];
		Assert.Equal(gold - price, SingletonGO<UserAccount>.Instance.UserInfo.Gold);
		Assert.Equal(level, SingletonGO<UserAccount>.Instance.OopartsInven.Slot.Find(o => o.UserOpartIdx == target).Level);
		// The result, success or failure; its details show once its effect has played; then its close closes it.
		Assert.True(HostRun.Shows("panel(lobby_ui_character_menu_ooparts_enchant_result_popup)(Clone)"), HostRun.Screen());
		Assert.Equal(level == 1 ? "img_enhance_success" : "img_enhance_fail", Program.FindTarget("m_ResultTitle").GetComponent<UISprite>().spriteName);
		Assert.True(HostRun.Until(() => HostRun.Shows("m_ResultInfoObj"), 300), "the result's details never showed\n" + HostRun.Screen());
		Do("EnchantResultClose", "OnClick");
		Assert.False(HostRun.Shows("panel(lobby_ui_character_menu_ooparts_enchant_result_popup)(Clone)"), HostRun.Screen());
	}

	[Fact]
	public void Ooparts_TwoAtTheirTopLevelComposeIntoOneOfTheNextGrade_AndAnUnfinishedOneIsRefused()
	{
		GameServer.Account player = OopartsTab();
		// An oopart below its grade's top level: the detail's compose says so and opens nothing.
		Do(RowsAt("OopartCell(Clone)", 0)[0], "OnClick");
		Answered();
		Do("m_SelectComposeButton", "OnClick");
		Assert.False(HostRun.Shows("panel(lobby_ui_character_menu_ooparts_compose_popup)(Clone)"));
		Do("OopartDetailClose", "OnClick");

		int top = (int)GameServer.Tables.Row("OopartsGrowupInfo", "Grade", 1)["MaxEnhance"];
		string[] finished = RowsAt("OopartCell(Clone)", top);
		int[] used = { UserOpartOf(finished[0]), UserOpartOf(finished[1]) };
		Do(finished[0], "OnClick");
		Answered();
		Do("m_SelectComposeButton", "OnClick");
		Assert.True(HostRun.Shows("ComposeCell(Clone)"), "no oopart to compose with\n" + HostRun.Screen());
		Do("ComposeCell(Clone)#1", "OnClick");
		Do("m_ComposeButton", "OnClick");
		Assert.True(HostRun.Until(() => HostRun.Shows("ui_composefullpopup(Clone)")), "the compose never answered\n" + HostRun.Screen());

		Assert.DoesNotContain(player.Oparts, o => used.Contains((int)o["UserOpartIdx"]));
		JObject made = player.Oparts.Last();
		Assert.Equal(2, (int)GameServer.Tables.Row("Ooparts", "Idx", (int)made["OpartIdx"])["grade"]);
		Assert.Contains(SingletonGO<UserAccount>.Instance.OopartsInven.Slot, o => o.UserOpartIdx == (int)made["UserOpartIdx"]);
	}

	[Fact]
	public void Book_ListsTheTablesOopartsWithThoseHeld_OrOnlyThoseHeld_ThenTheCharacters_AndTheOpenTabAgainAsksNothing_ACardShowsItsStats()
	{
		GameServer.Account player = OopartsTab();
		Do("BookButton", "OnClick");
		Answered();
		Answered();
		// The ooparts' tab (the menu's own): every oopart of the table, and the count of the kinds held.
		int kinds = GameServer.Tables.Rows("Ooparts").Count;
		int held = player.Oparts.Select(o => (int)o["OpartIdx"]).Distinct().Count();
		string screen = HostRun.Screen();
		Assert.Equal(kinds, screen.Split('\n').Count(l => l.Trim() == "BookCell(Clone)"));
		Assert.Contains("m_CountLabel  \"" + held + "/" + kinds + "\"", screen);

		Do("BookTabOoparts", "OnClick"); // the tab already open: nothing asked, nothing changed
		Assert.True(Idle());
		Assert.Equal(screen, HostRun.Screen());

		// The owned-only switch (a toggle): the held ones alone, a row a kind held; again, the whole table.
		UIRecycleListScroll list = UnityEngine.Object.FindObjectOfType<LobbyUI_Illustrated_Book>().m_RecycleScroll;
		Do("HaveOnlyButton", "OnClick");
		Assert.Equal(held, list.m_TotalCount);
		Do("HaveOnlyButton", "OnClick");
		Assert.Equal(kinds, list.m_TotalCount);

		Do("BookTabCharacters", "OnClick");
		Answered();
		int cards = SingletonGO<TableMGR>.Instance.CharCardInfoData.GetValueAsInfoBase().Count(c => c.Type != 3);
		Assert.Contains("m_CountLabel  \"", HostRun.Screen());
		Assert.Contains("/" + cards + "\"", HostRun.Screen());

		// A card tapped: its detail's six stat rows, in the code's order (control, lucky, start money, build, toll,
		// takeover), each its stat's Max; the control bar filled against the control stat's MaxPT.
		CCharCardInfo card = (CCharCardInfo)Program.FindTarget("BookCell(Clone)#1").GetComponent<UIEventTrigger>().onClick[0].parameters[0].value;
		Do("BookCell(Clone)#1", "OnClick");
		LobbyUI_Illustrated_Book_Popup popup = UnityEngine.Object.FindObjectOfType<LobbyUI_Illustrated_Book_Popup>();
		int[] stats = { card.StatDiceControlUP_Max, card.StatDiceLucky_Max, card.StatStartMoneyUP_Max, card.StatBuildCostDC_Max, card.StatTollCostDC_Max, card.StatTakeOverDC_Max };
		Assert.Equal(stats.Select(n => n.ToString()), popup.m_StatBar.Select(b => b.StatNumLabel.text));
		float control = (float)card.StatDiceControlUP_Max / (int)GameServer.Tables.Row("CharStatPt", "StatID", "StatDiceControlUP")["MaxPT"];
		Assert.True(HostRun.Until(() => popup.m_StatBar[0].StatProgressBar.value == control, 90), "the control bar never filled\n" + HostRun.Screen());
	}

	[Fact]
	public void Bag_TheOopartsBagGrowsToItsNextStepForItsGems_AndTheNextStepBeyondTheGemsIsStopped()
	{
		GameServer.Account player = OopartsTab();
		// A new player's bag is its step's own.
		Assert.Contains("m_OopartsBagCount  \"" + player.Oparts.Count + " / " + GameServer.Tables.Row("OopartsInventory", "Step", player.OpartInvenLv)["Slot"] + "\"", HostRun.Screen());
		JObject next = GameServer.Tables.Row("OopartsInventory", "Step", player.OpartInvenLv + 1);
		int gems = player.Seed;
		Do("InventoryPlusButton", "OnClick");
		Do("BagPlusButton", "OnClick");
		Answered();

		Assert.Equal(gems - (int)next["UseItemCnt"], player.Seed);
		Assert.Equal((int)next["Slot"], player.MaxOpartCnt);
		Assert.Equal((int)next["Slot"], SingletonGO<UserAccount>.Instance.OopartsInven.GetMaxCapa());
		Assert.Contains("m_OopartsBagCount  \"" + player.Oparts.Count + " / " + next["Slot"] + "\"", HostRun.Screen());

		// The step after costs more gems than are left: the code offers the shop and asks the server nothing.
		int step = player.OpartInvenLv;
		Do("InventoryPlusButton", "OnClick");
		Do("BagPlusButton", "OnClick");
		Assert.True(HostRun.Shows("OkButton"), "no message box for too few gems\n" + HostRun.Screen());
		Assert.True(Idle());
		Assert.Equal(step, player.OpartInvenLv);
	}

	// The `send` name of the collabo list's row showing that many pieces ("N/10").
	static string CollaboRow(int pieces)
	{
		return Enumerable.Range(1, 20).Select(n => "CollaboCell(Clone)#" + n)
			.First(r => Program.FindTarget(r) != null && Program.FindTarget(r).GetComponent<UIItemDisplayInfo>().ExpLabel.text == pieces + "/10");
	}

	[Fact]
	public void Collabo_TenPiecesBecomeTheirCharacter_AndACharacterShortOfPiecesTakesNoClick()
	{
		GameServer.Account player = Lobby();
		Do("menuCollaboration", "OnClickButton");
		Answered();
		Assert.True(HostRun.Until(() => HostRun.Shows("CollaboTab0")), "the collabo exchange never opened\n" + HostRun.Screen());
		Do("CollaboTab0", "OnClick");
		Do("HaveOnlyButton", "OnClick"); // every collabo character, not only those with ten pieces
		JObject[] pieces = player.Items.Where(i => (int)i["ItemType"] == 41).ToArray();
		JObject ten = pieces.First(i => (int)i["ItemCnt"] >= 10), few = pieces.First(i => (int)i["ItemCnt"] < 10);
		int card = (int)GameServer.Tables.Row("Item", "Idx", (int)ten["ItemIdx"])["ItemVal"], count = (int)ten["ItemCnt"], short_ = (int)few["ItemCnt"];
		int chars = SingletonGO<UserAccount>.Instance.m_OwnCharacterInventory.Slot.Count;

		Do(CollaboRow(short_), "OnClick"); // short of pieces: the row takes no click
		Assert.True(Idle());
		Assert.Equal(short_, (int)few["ItemCnt"]);

		Do(CollaboRow(count), "OnClick");
		Answered();

		Assert.Equal(count - 10, (int)ten["ItemCnt"]);
		Assert.Equal(chars + 1, SingletonGO<UserAccount>.Instance.m_OwnCharacterInventory.Slot.Count);
		Assert.Contains(SingletonGO<UserAccount>.Instance.m_OwnCharacterInventory.Slot, c => c.CharIdx == card);
		Assert.True(HostRun.Shows("panel(lobby_ui_collabo_get_popup)(Clone)"), HostRun.Screen());
	}

	// The character a list's row holds (its UIUserData, as the list's code put it there).
	static Data_Character CharacterOf(string row)
	{
		GameObject go = Program.FindTarget(row);
		return go != null ? go.GetComponent<UIUserData>().GetValue("data_character") as Data_Character : null;
	}

	// The `send` names of a list's rows whose character passes the test (NAME#N, in the list's order).
	static string[] CharacterRows(string name, System.Func<Data_Character, bool> test)
	{
		return Enumerable.Range(1, 20).Select(n => name + "#" + n).Where(r => CharacterOf(r) != null && test(CharacterOf(r))).ToArray();
	}

	[Fact]
	public void Promotion_ACollaborationCharacterAndThreeLikeItBecomeItsNextGrade_AndPromotingWithOneChosenAsksNothing()
	{
		GameServer.Account player = Lobby();
		Do("menuCharacter", "OnClickButton");
		Assert.True(HostRun.Until(() => HostRun.Shows("CharacterCell(Clone)")), "the character menu never opened\n" + HostRun.Screen());
		int top = (int)GameServer.Tables.Row("CharGrowupInfo", "Grade", 2)["MaxLevel"];
		Do(CharacterRows("CharacterCell(Clone)", c => c.m_Type == 5 && c.m_Level == top)[0], "OnClick");
		Answered();
		Do("composeButton", "OnClick"); // a collaboration character's compose is its promotion
		Assert.True(HostRun.Until(() => HostRun.Shows("PromotionCell(Clone)")), "the promotion never listed\n" + HostRun.Screen());
		int count = player.Chars.Count, gold = player.Gold, price = (int)GameServer.Tables.Row("CharGrowupInfo", "Grade", 3)["UpgradeReqMoney"];
		Assert.Contains("m_PriceLabel  \"" + price.ToString("N0") + "\"", HostRun.Screen());

		Do("PromotionCell(Clone)#1", "OnClick");
		Do("PromotionButton", "OnClick"); // one of three chosen: nothing is asked
		Assert.True(Idle());
		Assert.Equal(count, player.Chars.Count);

		Do("PromotionCell(Clone)#2", "OnClick");
		Do("PromotionCell(Clone)#3", "OnClick");
		Do("PromotionButton", "OnClick");
		Answered();

		JObject made = player.Chars.Last(), card = GameServer.Tables.Row("CharCard", "CardIdx", (int)made["CharIdx"]);
		Assert.Equal(new[] { 5, 3, 105 }, new[] { (int)card["Type"], (int)card["Grade"], (int)card["ResIdx"] });
		Assert.Equal(count - 3, player.Chars.Count);
		Assert.Equal(gold - price, player.Gold);
		Assert.Contains(SingletonGO<UserAccount>.Instance.m_OwnCharacterInventory.Slot, c => c.UserCharIdx == (int)made["UserCharIdx"]);
		Assert.True(HostRun.Until(() => HostRun.Shows("m_StatInfoRoot"), 300), "the promotion's result never showed\n" + HostRun.Screen());
		Assert.Contains("m_CharacterGrade  [grade_a]", HostRun.Screen());
		Do("UpgradeClose", "OnClick");
		Assert.False(HostRun.Shows("panel(lobby_ui_collabo_upgrade_popup)(Clone)"), HostRun.Screen());
	}

	[Fact]
	public void CollaboEnchant_TheExchangedCharacterGetsTwiceFromItsOwnCharacterAndAQuarterFromOthers_AndEnchantingWithNoneAsksNothing()
	{
		GameServer.Account player = Lobby();
		Do("menuCollaboration", "OnClickButton");
		Answered();
		Do("CollaboTab0", "OnClick");
		Do(CollaboRow(10), "OnClick"); // ten pieces: the character
		Answered();
		HostRun.Frames(70); // the get popup's effect
		Do("panel(lobby_ui_collabo_get_popup)(Clone)/CloseButton", "OnClick"); // its message box goes to the character menu
		Do("OkButton", "OnClick");
		Assert.True(HostRun.Until(() => HostRun.Shows("CharacterCell(Clone)")), "the character menu never opened\n" + HostRun.Screen());
		Do(CharacterRows("CharacterCell(Clone)", c => c.m_Type == 5 && c.m_Level == 1)[0], "OnClick");
		Answered();
		Do("enchantButton", "OnClick");
		Assert.True(HostRun.Until(() => HostRun.Shows("EnchantCell(Clone)")), "the enchant never listed\n" + HostRun.Screen());
		JObject target = player.Chars.Last();
		int count = player.Chars.Count, gold = player.Gold;

		Do("m_EnchantButton", "OnClick"); // no material: nothing is asked
		Assert.True(Idle());
		Assert.Equal(count, player.Chars.Count);

		Do(CharacterRows("EnchantCell(Clone)", c => c.m_Type == 5)[0], "OnClick"); // its own character at its top level
		Do("OkButton", "OnClick"); // the code asks before a leveled material
		string[] ones = CharacterRows("EnchantCell(Clone)", c => c.m_Type == 1 && c.m_Level == 1);
		Do(ones[ones.Length - 1], "OnClick");
		int price = int.Parse(Program.FindTarget("m_EnchantPrice").GetComponent<UILabel>().text.Replace(",", ""));
		Do("m_EnchantButton", "OnClick");
		Answered();

		JObject grow2 = GameServer.Tables.Row("CharGrowupInfo", "Grade", 2), grow1 = GameServer.Tables.Row("CharGrowupInfo", "Grade", 1);
		int exp = 2 * ((int)grow2["AddExp"] + ((int)grow2["MaxLevel"] - 1) * (int)grow2["AddAllow"]) + (int)grow1["AddExp"] / 4;
		Assert.Equal(exp, (int)target["Exp"]);
		Assert.Equal((int)(exp * (int)grow2["LvUpMoneyNum"] * 0.1f), price);
		Assert.Equal(gold - price, player.Gold);
		Assert.Equal(count - 2, player.Chars.Count);
		Assert.True(HostRun.Until(() => HostRun.Shows("m_ResultLevel")), HostRun.Screen());
		Assert.Contains("m_ResultLevel  \"Lv. " + target["Level"] + "\"", HostRun.Screen());
		Assert.True((int)target["Level"] > 1);
	}

	[Fact]
	public void AdventureItems_TwoOfAnItemAreSoldFromTheAdventureInventory_AndTheCountStopsAtOne()
	{
		GameServer.Account player = Lobby();
		Do("LobbySceneController", "OnAdventureArrowClick");
		Assert.True(HostRun.Until(() => HostRun.Shows("InventoryButton")), "the adventure menu never opened\n" + HostRun.Screen());
		Do("InventoryButton", "OnClick");
		Answered();
		Assert.True(HostRun.Until(() => HostRun.Shows("InventoryCell(Clone)")), "the inventory never listed\n" + HostRun.Screen());
		JObject[] items = player.Items.Where(i => (int)i["ItemType"] != 41).ToArray();
		Assert.Equal(items.Length, Rows("InventoryCell(Clone)"));
		int[] counts = items.Select(i => (int)i["ItemCnt"]).ToArray();
		int gold = player.Gold;

		Do("InventoryCell(Clone)#1", "OnClick"); // the item's detail
		Do("ItemSellButton", "OnClick");
		Do("CountMinus", "OnClick"); // one is the least to sell
		string one = HostRun.Screen();
		Do("CountPlus", "OnClick");
		Do("ItemSellOk", "OnClick");
		Answered();

		JObject sold = Assert.Single(items.Where((item, n) => (int)item["ItemCnt"] != counts[n]));
		int price = (int)GameServer.Tables.Row("AdvItem", "Idx", (int)sold["ItemIdx"])["SellPrice"];
		Assert.Contains("m_ItemSellGoldLabel  \"" + price.ToString("N0") + "\"", one);
		Assert.Equal(counts[System.Array.IndexOf(items, sold)] - 2, (int)sold["ItemCnt"]);
		Assert.Equal(gold + 2 * price, player.Gold);
		Assert.Contains("m_ItemCntLabel  \"X" + (int)sold["ItemCnt"] + "\"", HostRun.Screen());
		Assert.Equal((int)sold["ItemCnt"], SingletonGO<UserAccount>.Instance.m_OwnAdventureInventory.Slot.First(i => i.ItemIdx == (int)sold["ItemIdx"]).ItemCnt);
	}
}
