// The views of the board's turn screens, as their prefabs would give them (the prefab files are not here):
// the dice button's collider, the buy popup's three levels, the takeover, the lack-of-money choice, the
// island's choice and the space trip's cancel, a land's balloon and a block event's popup, and the game scene's
// auto button, each with the buttons that reach their handlers. Only what the code looks up by name or binds.
// Called from the board's scenes (Scenes.Board.cs): TurnScreens with the prefabs, TurnSceneButtons when the game
// scene is made.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using dalmeTra.BlueMarbleM.Client.UI;

public static partial class Scenes
{
	static void TurnScreens()
	{
		Player.RegisterPrefab("GameUI_DiceButton", DiceButton, typeof(GameUI_DiceButton), typeof(UIPanel));
		// The balloons over the players and lands, the turn count's notice, the loan's description (by prefab name).
		Player.RegisterPrefab("character_head_balloon", typeof(UI_CharacterHeadBalloon));
		Player.RegisterPrefab("MoneyBalloon", typeof(UI_MoneyBalloon));
		// A land's balloon shows its view (`Texture`: the balloon's sprite and text) once it follows the land.
		Player.RegisterPrefab("GameUI_LandBalloonMessage", go =>
		{
			UI_LandBalloonMessage balloon = go.GetComponent<UI_LandBalloonMessage>();
			GameObject view = TurnChild(go, "Texture");
			balloon.m_Balloon = TurnPart<UISprite>(view, "Balloon");
			balloon.m_Text = TurnPart<UILabel>(view, "Text");
		}, typeof(UI_LandBalloonMessage));
		Player.RegisterPrefab("ui_notice_turn_count", typeof(UI_TurnCountToast));
		Player.RegisterPrefab("GameUI_LoanDesc", typeof(GameUI_LoanDescPopup));
		// The dice models the tables name, which the board and the lobby's dice menus both roll: a clip a face
		// ("dice3d_1".."dice3d_6") that the roll plays and times.
		foreach (string model in TableNames("RES_Dice", "DiceModelPrefab"))
			Player.RegisterPrefab(model, DiceModel, typeof(UIStoryDisplayInfo));
		// The right side's buttons when the game makes them: the auto button carries UI_Auto.
		Player.RegisterPrefab("UI_Buttons_RightSideNew", go =>
		{
			GameObject auto = go.GetComponent<UI_ButtonsRightSide>().ui_Auto;
			auto.AddComponent<UIButton>().onClick.Add(new EventDelegate(auto.AddComponent<UI_Auto>(), "OnClickAuto"));
		}, typeof(UI_ButtonsRightSide));
		// The auto play's notice, which UI_Auto shows while it plays: its `Texture` button switches auto play off.
		Player.RegisterPrefab("UI_AutoAlarm", go => TurnPart<UIButton>(go, "Texture"));
		// The land blocks' models the tables name: a collider, the step counter's place, and the clips a land plays when it is chosen (the
		// lands to sell, the space trip's destination).
		foreach (string model in TableNames("BlockData/RES_BlockModel", "BlockModel").Concat(TableNames("BlockData/RES_SlotColor", "BlockModel")))
			Player.RegisterPrefab(model, LandBlock, typeof(BoxCollider), typeof(Animation));
		// The corner blocks' toasts (the island's escape, the space trip) and the gold key's card.
		Player.RegisterPrefab("GameUI_CornerEventToast", typeof(GameUI_CornerEventToast));
		Player.RegisterPrefab("GameUI_GoldKey", typeof(GameUI_GoldKey), typeof(UIPanel));
		// A block's event as it acts (the historic site's): its name and short description.
		Player.RegisterPrefab("GameUI_BlockEventInfoPopup", typeof(UI_BlockEventInfoPopup), typeof(UIPanel));
		// The rolled number over the board.
		Player.RegisterPrefab("ui_dice_num", typeof(UI_DiceNumber));
		// The hero skills' tooltip the dice button opens under itself.
		Player.RegisterPrefab("TooltipUI_HeroSkillNew", typeof(UIToolTip_HeroSkill));
		Player.RegisterPrefab("GameUI_OwnerCard", OwnerCard, typeof(GameUI_OwnerCard));
		Player.RegisterPrefab("GameUI_TakeOver", go =>
		{
			GameUI_TakeOver popup = go.GetComponent<GameUI_TakeOver>();
			TurnButton(go, "TakeOverButton", popup, "OnClickTakeOver");
			TurnButton(go, "CloseButton", popup, "OnClickClose");
		}, typeof(GameUI_TakeOver));
		Player.RegisterPrefab("GameUI_TollLackChoice", go =>
		{
			GameUI_TollLackChoice popup = go.GetComponent<GameUI_TollLackChoice>();
			popup.AutoSellButton.onClick.Add(new EventDelegate(popup, "onClickSelectPanelAutoSell"));
			TurnButton(go, "BankruptcyButton", popup, "onClickSelectPanelBankruptcy");
		}, typeof(GameUI_TollLackChoice));
		// The island's choice is loaded by the name of its prefab.
		Player.RegisterPrefab("GameUI_MuIsland", go =>
		{
			GameUI_DesertIsland popup = go.GetComponent<GameUI_DesertIsland>();
			popup.m_btnDice.onClick.Add(new EventDelegate(popup, "OnDiceClick"));
			popup.m_btnMoney.onClick.Add(new EventDelegate(popup, "OnPayClick"));
			popup.m_btnRadio.onClick.Add(new EventDelegate(popup, "OnFreePassClick"));
		}, typeof(GameUI_DesertIsland));
		Player.RegisterPrefab("SelectCancelPopup", go => TurnButton(go, "CancelButton", go.GetComponent<GameUI_SelectCancelPopup>(), "OnClickCancel"),
			typeof(GameUI_SelectCancelPopup));
		// A replay's buttons (pause and play, speed, again, exit) and its end's screen (again, exit).
		Player.RegisterPrefab("UI_Buttons_RightSideReplay", go =>
		{
			UI_ButtonRightSideReplay buttons = go.GetComponent<UI_ButtonRightSideReplay>();
			GameObject pause = new GameObject("Pause"), play = new GameObject("Play");
			pause.transform.SetParent(go.transform, false);
			play.transform.SetParent(go.transform, false);
			Field(buttons, "togglePlayObject").SetValue(buttons, new[] { pause, play });
			TurnButton(go, "ReplayPlayButton", buttons, "OnClickTogglePlay");
			TurnButton(go, "ReplaySpeedUpButton", buttons, "OnClickSpeedUp");
			TurnButton(go, "ReplaySpeedDownButton", buttons, "OnClickSpeedDown");
			TurnButton(go, "ReplayAgainButton", buttons, "OnClickReplay");
			TurnButton(go, "ReplayExitButton", buttons, "OnClickExit");
		}, typeof(UI_ButtonRightSideReplay), typeof(UIPanel));
		Player.RegisterPrefab("GameUI_ReplayResult", go =>
		{
			GameUI_ReplayResult result = go.GetComponent<GameUI_ReplayResult>();
			result.ReplayObj.AddComponent<UIButton>().onClick.Add(new EventDelegate(result, "OnClickReplay"));
			TurnButton(go, "ResultExitButton", result, "OnClickExit");
		}, typeof(GameUI_ReplayResult), typeof(UIPanel));
		// The rematch: the asking player's wait, and the asked player's question with its answers.
		Player.RegisterPrefab("UI_RematchPopup", go =>
		{
			UI_Rematch popup = go.GetComponent<UI_Rematch>();
			popup.FixedLabelList = new List<UILabel> { TurnPart<UILabel>(go, "FixedLabel") };
		}, typeof(UI_Rematch), typeof(UIPanel));
		Player.RegisterPrefab("UI_MatchPopup", go =>
		{
			UIRematchResponseDisplayInfo popup = go.GetComponent<UIRematchResponseDisplayInfo>();
			TurnButton(go, "AcceptButton", popup, "OnClickAccept");
			TurnButton(go, "DeclineButton", popup, "OnClickDeCline");
		}, typeof(UIRematchResponseDisplayInfo), typeof(UIPanel));
		// The match history (LobbyUI_Replay): its list's row, a match each (UIPopupReplay: the result, the two players'
		// details, the replay's button `ReplayObj`, whose replay is downloaded from the stand-in).
		Player.RegisterPrefab("panel(lobby_ui_replay)", go =>
		{
			UIRecycleListScroll list = go.GetComponent<LobbyUI_Replay>().m_ReplayRecycleListScroll;
			UIPopupReplay row = TurnPart<UIPopupReplay>(list.gameObject, "ReplayRow");
			row.PlayerInfoDetailList = new List<UIPopupReplay.PlayerInfoDetail>();
			for (int i = 1; i <= 2; i++)
			{
				GameObject detail = TurnChild(row.gameObject, "PlayerDetail" + i);
				row.PlayerInfoDetailList.Add(new UIPopupReplay.PlayerInfoDetail
				{
					NickName = TurnPart<UILabel>(detail, "NickName"), PvpPoint = TurnPart<UILabel>(detail, "PvpPoint"),
					PointFallWidth = TurnPart<UILabel>(detail, "PointFallWidth"), WinIcon = TurnPart<UISprite>(detail, "WinIcon"),
					CharDisplay = TurnPart<UICharacterDisplayInfo>(detail, "CharDisplay"),
					OopartsList = SelectSlots<UIOopartsDisplayInfo>(detail, "Ooparts", 4), HeroList = SelectSlots<UIHeroIconDisplayInfo>(detail, "Hero", 3),
				});
			}
			row.PlayerInfoList = new List<UIPopupReplay.PlayerInfo>();
			for (int i = 1; i <= 4; i++)
			{
				GameObject player = TurnChild(row.gameObject, "Player" + i);
				row.PlayerInfoList.Add(new UIPopupReplay.PlayerInfo
				{
					NickName = TurnPart<UILabel>(player, "NickName"), PvpPoint = TurnPart<UILabel>(player, "PvpPoint"),
					PointFallWidth = TurnPart<UILabel>(player, "PointFallWidth"), WinIcon = TurnPart<UISprite>(player, "WinIcon"),
					CharDisplay = TurnPart<UICharacterDisplayInfo>(player, "CharDisplay"),
				});
			}
			row.ReplayObj.AddComponent<UIButton>().onClick.Add(new EventDelegate(row, "OnClickReplay"));
			row.gameObject.SetActive(false);
			if (list.m_Prefab != null) UnityEngine.Object.DestroyImmediate(list.m_Prefab.gameObject);
			list.m_Prefab = row;
			list.m_MaxCreateRow = 10;
			list.m_MaxCreateCol = 1;
			list.m_PrefabsWidth = 100;
			list.m_PrefabsHeight = 100;
		}, typeof(LobbyUI_Replay), typeof(UIPanel));
		// The hero challenge's selection before its turns: the hero's and the ooparts' screens, each with the two
		// cards of a round (`send HeroCard1 OnClick` or `HeroCard2`; `OopartsCard1`, `OopartsCard2`) and the slots
		// that show the players' picks.
		Player.RegisterPrefab("GameUI_Select_Hero", go =>
		{
			GameUI_SelectHero select = go.GetComponent<GameUI_SelectHero>();
			select.heroSelectList = SelectScreen(select.rootObj_heroSkillList, select.rootObj_heroSelectList, "Hero", select,
				out select.heroSkillList_Left, out select.heroSkillList_Right);
		}, typeof(GameUI_SelectHero), typeof(UIPanel));
		Player.RegisterPrefab("GameUI_Select_Ooparts", go =>
		{
			GameUI_SelectOoparts select = go.GetComponent<GameUI_SelectOoparts>();
			select.oopartsSelectList = SelectScreen(select.rootObj_OopartsSkillList, select.rootObj_oopartsSelectList, "Ooparts", select,
				out select.oopartsSkillList_Left, out select.oopartsSkillList_Right);
			// An oopart's card is a toggle too.
			foreach (UIItemDisplayInfo card in select.oopartsSelectList) card.gameObject.AddComponent<UIToggle>();
		}, typeof(GameUI_SelectOoparts), typeof(UIPanel));
	}

	// A selection's screen: the players' picks (NAMELeft1-2, NAMERight1-2 under the slots' root) and the round's two
	// cards (NAMECard1-2 under the cards' root), which it returns.
	static List<T> SelectScreen<T>(GameObject slots, GameObject cards, string name, MonoBehaviour screen, out List<T> left, out List<T> right)
		where T : Component
	{
		left = SelectSlots<T>(slots, name + "Left", 2);
		right = SelectSlots<T>(slots, name + "Right", 2);
		return SelectCards<T>(cards, name + "Card", screen);
	}

	static List<T> SelectSlots<T>(GameObject parent, string name, int count) where T : Component
	{
		List<T> slots = new List<T>();
		for (int i = 1; i <= count; i++) slots.Add(TurnPart<T>(parent, name + i));
		return slots;
	}

	// The two cards of a selection's round: a button each, whose click picks it (OnClickCard with the card).
	static List<T> SelectCards<T>(GameObject parent, string name, MonoBehaviour screen) where T : Component
	{
		List<T> cards = SelectSlots<T>(parent, name, 2);
		foreach (T card in cards)
		{
			card.gameObject.AddComponent<BoxCollider>();
			EventDelegate pick = new EventDelegate(screen, "OnClickCard");
			pick.parameters[0] = new EventDelegate.Parameter(card.gameObject, null);
			card.gameObject.AddComponent<UIButton>().onClick.Add(pick);
		}
		return cards;
	}

	// The game scene's auto button (GameController's m_AutoButton) carries UI_Auto, whose state every game packet
	// reads; its click turns auto play on or off (`send m_AutoButton OnClick`).
	static void TurnSceneButtons()
	{
		GameController game = UnityEngine.Object.FindObjectOfType<GameController>();
		GameObject auto = new GameObject("m_AutoButton");
		auto.transform.SetParent(game.transform, false);
		auto.AddComponent<UIButton>().onClick.Add(new EventDelegate(auto.AddComponent<UI_Auto>(), "OnClickAuto"));
		Field(game, "m_AutoButton").SetValue(game, auto);
	}

	// The dice button (Btn_Dice) holds the collider the player presses and lets go of: `send Btn_Dice/btnDice OnPress true`,
	// then `send Btn_Dice/btnDice OnPress false` (the gauge's value is where it stood). Its hero skills' buttons in their
	// grid: a slot for each of the deck's three heroes and one for a hero won on the board; none is the chosen one
	// (uiSelectedHeroSkill) until a skill is readied.
	static void DiceButton(GameObject go)
	{
		GameUI_DiceButton dice = go.GetComponent<GameUI_DiceButton>();
		GameObject press = dice.btnDice.gameObject;
		press.transform.SetParent(dice.Btn_Dice.transform, false);
		UIEventTrigger trigger = press.AddComponent<UIEventTrigger>();
		trigger.onPress.Add(new EventDelegate(dice, "OnPress"));
		trigger.onRelease.Add(new EventDelegate(dice, "OnRelease"));
		UnityEngine.Object.DestroyImmediate(dice.uiSelectedHeroSkill.gameObject);
		dice.uiSelectedHeroSkill = null;
		for (int slot = 1; slot <= 4; slot++) dice.uiSkillList.Add(HeroSkillButton(dice, "HeroSkill" + slot));
	}

	// A hero skill's button: the dice panel it belongs to, and its dice critical's rate (a widget that fades in and out,
	// and the rate's display).
	static ItemUI_HeroSkillBtn HeroSkillButton(GameUI_DiceButton dice, string name)
	{
		ItemUI_HeroSkillBtn button = TurnPart<ItemUI_HeroSkillBtn>(dice.hereSkillBtnGrid.gameObject, name);
		UnityEngine.Object.DestroyImmediate(((Component)Serialized(button, "uiDicePanel")).gameObject);
		Field(button, "uiDicePanel").SetValue(button, dice);
		ItemUI_HeroSkillBtn.DiceCritical critical = new ItemUI_HeroSkillBtn.DiceCritical(button);
		UIWidget widget = TurnPart<UIWidget>(button.gameObject, "DiceCritical");
		widget.gameObject.AddComponent<TweenAlpha>();
		Field(critical, "uiWidgetDiceCritical").SetValue(critical, widget);
		Field(critical, "uiDisplayDiceCritical").SetValue(critical, TurnPart<GameUI_DisplayDiceCritical>(widget.gameObject, "CriticalRate"));
		Field(button, "diceCritical").SetValue(button, critical);
		return button;
	}

	static void LandBlock(GameObject go)
	{
		// Where the land shows the step counter of a roll.
		new GameObject("TrStepCounter").transform.SetParent(go.transform, false);
		Animation animation = go.GetComponent<Animation>();
		foreach (string clip in new[] { "board_ani_0", "board_ani_space0", "board_ani_space1" })
			animation.AddClip(new AnimationClip { length = 0.5f }, clip);
	}

	// A die: its moving part ("dice_root", the dice menus' moveObj) with the clips, and under it the mesh's child
	// ("dice") that carries the roll's effect.
	static void DiceModel(GameObject go)
	{
		Animation animation = go.GetComponent<UIStoryDisplayInfo>().moveObj;
		animation.name = "dice_root";
		new GameObject("dice").transform.SetParent(animation.transform, false);
		for (int face = 1; face <= 6; face++)
			animation.AddClip(new AnimationClip { length = 1f }, "dice3d_" + face);
		animation.clip = animation.GetClip("dice3d_1");
	}

	// The buy popup: a slot a build level (house, condominium, landmark: UIUserData's tag 1 to 3) under the city's
	// part (BlockCity, which a tour spot hides), each with the parts the card finds by name and a button of the slot's
	// own name; the buy and close buttons.
	static void OwnerCard(GameObject go)
	{
		GameUI_OwnerCard card = go.GetComponent<GameUI_OwnerCard>();
		card.SelectGo = new List<GameObject>();
		for (int level = 1; level <= 3; level++)
		{
			GameObject slot = new GameObject("Level" + level);
			slot.transform.SetParent(card.BlockCity.transform, false);
			slot.AddComponent<UIUserData>().m_Tag = level;
			// The slot's button picks its level (OnClickBuild with the slot), unless the card locks it.
			EventDelegate pick = new EventDelegate(card, "OnClickBuild");
			pick.parameters[0] = new EventDelegate.Parameter(slot);
			slot.AddComponent<UIButton>().onClick.Add(pick);
			TurnPart<UILabel>(slot, "Label(Name)");
			TurnPart<UISprite>(slot, "Sprite(Icon)");
			TurnPart<UILabel>(slot, "Label(Lock)");
			TurnPart<UILabel>(slot, "Label(Price)");
			TurnPart<UISprite>(slot, "Sprite(Select)");
			card.SelectGo.Add(slot);
		}
		card.BuyBtn.onClick.Add(new EventDelegate(card, "OnClickBuyComplete"));
		TurnButton(go, "CloseButton", card, "OnClickClose");
		// Kept hidden: the game fills its pool while the lobby still stands (before the game's scene), and a spawn
		// shows it.
		go.SetActive(false);
	}

	static UIButton TurnButton(GameObject parent, string name, MonoBehaviour target, string handler)
	{
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent.transform, false);
		UIButton button = go.AddComponent<UIButton>();
		button.onClick.Add(new EventDelegate(target, handler));
		return button;
	}

	static GameObject TurnChild(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent.transform, false);
		return go;
	}

	static T TurnPart<T>(GameObject parent, string name) where T : Component
	{
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent.transform, false);
		return go.AddComponent<T>();
	}
}
