// The views of the board's turn screens, as their prefabs would give them (the prefab files are not here):
// the dice button's collider, the buy popup's three levels, the takeover, the lack-of-money choice, the
// island's choice and the space trip's cancel, and the game scene's auto button, each with the buttons that reach their handlers. Only what
// the code looks up by name or binds. Called from the board's scenes (Scenes.Board.cs):
// TurnScreens with the prefabs, TurnSceneButtons when the game scene is made.
using System.Collections.Generic;
using UnityEngine;
using dalmeTra.BlueMarbleM.Client.UI;

public static partial class Scenes
{
	static void TurnScreens()
	{
		Player.RegisterPrefab("GameUI_DiceButton", DiceButton, typeof(GameUI_DiceButton), typeof(UIPanel));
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
			TurnButton(go, "AutoSellButton", popup, "onClickSelectPanelAutoSell");
			TurnButton(go, "BankruptcyButton", popup, "onClickSelectPanelBankruptcy");
		}, typeof(GameUI_TollLackChoice));
		// The island's choice is loaded by the name of its prefab.
		Player.RegisterPrefab("GameUI_MuIsland", go =>
		{
			GameUI_DesertIsland popup = go.GetComponent<GameUI_DesertIsland>();
			popup.m_btnDice = TurnButton(go, "DiceButton", popup, "OnDiceClick");
			popup.m_btnMoney = TurnButton(go, "PayButton", popup, "OnPayClick");
			popup.m_btnRadio = TurnButton(go, "FreePassButton", popup, "OnFreePassClick");
		}, typeof(GameUI_DesertIsland));
		Player.RegisterPrefab("SelectCancelPopup", go => TurnButton(go, "CancelButton", go.GetComponent<GameUI_SelectCancelPopup>(), "OnClickCancel"),
			typeof(GameUI_SelectCancelPopup));
	}

	// The game scene's auto button (GameController's m_AutoButton) carries UI_Auto, whose state every game packet
	// reads; its click turns auto play on or off (`send m_AutoButton OnClick`).
	static void TurnSceneButtons()
	{
		GameObject auto = (GameObject)Serialized(GameObject.Find("GameController").GetComponent<GameController>(), "m_AutoButton");
		auto.AddComponent<UIButton>().onClick.Add(new EventDelegate(auto.AddComponent<UI_Auto>(), "OnClickAuto"));
	}

	// The dice button (Btn_Dice) holds the collider the player presses and lets go of: `send btnDice OnPress true`,
	// then `send btnDice OnPress false` (the gauge's value is where it stood).
	static void DiceButton(GameObject go)
	{
		GameUI_DiceButton dice = go.GetComponent<GameUI_DiceButton>();
		GameObject button = new GameObject("Btn_Dice");
		button.transform.SetParent(go.transform, false);
		GameObject press = new GameObject("btnDice");
		press.transform.SetParent(button.transform, false);
		dice.Btn_Dice = button;
		dice.btnDice = press.AddComponent<BoxCollider>();
		UIEventTrigger trigger = press.AddComponent<UIEventTrigger>();
		trigger.onPress.Add(new EventDelegate(dice, "OnPress"));
		trigger.onRelease.Add(new EventDelegate(dice, "OnRelease"));
	}

	// The buy popup: a slot a build level (house, condominium, landmark: UIUserData's tag 1 to 3), each with the
	// parts the card finds by name and a button of the slot's own name; the buy and close buttons.
	static void OwnerCard(GameObject go)
	{
		GameUI_OwnerCard card = go.GetComponent<GameUI_OwnerCard>();
		card.SelectGo = new List<GameObject>();
		for (int level = 1; level <= 3; level++)
		{
			GameObject slot = new GameObject("Level" + level);
			slot.transform.SetParent(go.transform, false);
			slot.AddComponent<UIUserData>().m_Tag = level;
			slot.AddComponent<UIButton>();
			TurnPart<UILabel>(slot, "Label(Name)");
			TurnPart<UISprite>(slot, "Sprite(Icon)");
			TurnPart<UILabel>(slot, "Label(Lock)");
			TurnPart<UILabel>(slot, "Label(Price)");
			TurnPart<UISprite>(slot, "Sprite(Select)");
			card.SelectGo.Add(slot);
		}
		card.BuyBtn = TurnButton(go, "BuyButton", card, "OnClickBuyComplete");
		TurnButton(go, "CloseButton", card, "OnClickClose");
	}

	static UIButton TurnButton(GameObject parent, string name, MonoBehaviour target, string handler)
	{
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent.transform, false);
		UIButton button = go.AddComponent<UIButton>();
		button.onClick.Add(new EventDelegate(target, handler));
		return button;
	}

	static T TurnPart<T>(GameObject parent, string name) where T : Component
	{
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent.transform, false);
		return go.AddComponent<T>();
	}
}
