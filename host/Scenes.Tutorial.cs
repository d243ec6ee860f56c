// The views of the tutorials, as their scenes and prefabs would give them (the files are not here): the
// achieved tutorial quest's popup (its reward's slot and its shortcut), and the tutorial quests' list
// (LobbyUI_YunaGuide: a row a quest, whose button takes an achieved quest's reward). Only what the code looks
// up by name or binds.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using dalmeTra.BlueMarbleM.Client.UI;
using dalmeTra.MellaTia.Client.UI;

public static partial class Scenes
{
	static partial void TutorialScenes()
	{
		// A tutorial quest achieved (the lobby shows it over the next screen, or at once): its reward's slot, its
		// shortcut (`send QuestShortcutButton OnClick`); `send ui_tutorial_out_quest(Clone) BackButton` closes it.
		Player.RegisterPrefab("ui_tutorial_out_quest", go =>
		{
			UITutorialQuestPopup popup = go.GetComponent<UITutorialQuestPopup>();
			UnityEngine.Object.DestroyImmediate(popup.RewardItemDisplayInfo.gameObject);
			popup.RewardItemDisplayInfo = Slot(popup, "RewardItem", 3, 3, 2, 0);
			Button(go, "QuestShortcutButton", popup, "OnClickShorcut");
		}, typeof(UITutorialQuestPopup), typeof(UIPanel));
		Player.RegisterPrefab("Panel(lobby_ui_quest_tutorial)", TutorialQuestList, typeof(LobbyUI_YunaGuide), typeof(UIPanel));
	}

	// LobbyUI_YunaGuide: the tutorial quests' list (TutorialQuestRow: its title marks and its reward's slot; its
	// button calls OnClickItemButton of the row: the quest's shortcut, or an achieved quest's reward).
	static void TutorialQuestList(GameObject go)
	{
		LobbyUI_YunaGuide guide = go.GetComponent<LobbyUI_YunaGuide>();
		UIQuestDisplayInfo row = Row<UIQuestDisplayInfo>(guide.RecycleListScroll, "TutorialQuestRow");
		row.DescPoint = new[] { Child<UISprite>(row, "DescPoint0"), Child<UISprite>(row, "DescPoint1") };
		row.RewardItem = new List<UIItemDisplayListInfo> { Slot(row, "RewardItem0", 3, 3, 2, 0), Slot(row, "RewardItem1", 3, 3, 2, 0) };
		Click(row.ButtonSprite, row, "OnClickItemButton");
		List(guide.RecycleListScroll, row, 3, 1);
	}
}
