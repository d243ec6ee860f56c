// The views of the social screens (missions, quests, achievements, attendance, friends, chat, settings), as
// their prefabs would give them (the prefab files are not here): each screen's lists of labels, toggles and
// tabs that its code indexes, the template row of each of its scrolling lists (the row class its code casts to)
// and the clicks that reach the screen's handlers. Only what the code looks up or binds; the rest the engine
// fills with blank objects.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using dalmeTra.BlueMarbleM.Client;
using dalmeTra.BlueMarbleM.Client.UI;

public static partial class Scenes
{
	static partial void SocialMenus()
	{
		Player.RegisterPrefab("panel(lobby_ui_mission)", MissionMenu, typeof(LobbyUI_MissionMenu), typeof(UIPanel));
		Player.RegisterPrefab("Panel(lobby_ui_friend_list)", FriendList, typeof(LobbyUI_FriendList), typeof(UIPanel));
		Player.RegisterPrefab("Panel(lobby_ui_friend_manage)", FriendManage, typeof(LobbyUI_FriendManage), typeof(UIPanel));
		Player.RegisterPrefab("Panel(lobby_ui_friend_requestlist)", FriendRequests, typeof(LobbyUI_FriendRequestList), typeof(UIPanel));
		Player.RegisterPrefab("Panel(lobby_ui_friend_invite_event)", InviteEvent, typeof(LobbyUI_InviteEvent), typeof(UIPanel));
		Player.RegisterPrefab("panel(lobby_ui_setting)", Setting, typeof(LobbyUI_Setting), typeof(UIPanel));
		Player.RegisterPrefab("UI_ChangeNickPopup", NickNamePopup, typeof(UIPopupChangeNickName), typeof(UIPanel));
		Player.RegisterPrefab("Panel(lobby_ui_friend_info)", PlayerInfo, typeof(LobbyUI_PlayerDeckInfo), typeof(UIPanel));
		Player.RegisterPrefab("panel(lobby_ui_Attence)", Attendance, typeof(LobbyUI_Attence), typeof(UIPanel));
		Player.RegisterPrefab("panel(lobby_ui_Acheievment)", Achievements, typeof(LobbyUI_Acheievment), typeof(UIPanel));
		Player.RegisterPrefab("Panel(lobby_ui_quest)", QuestMenu, typeof(LobbyUI_QuestMenu), typeof(UIPanel));
		// LobbyUI_EventList: its list of events (EventRow, clicked through its OnClickObj).
		Player.RegisterPrefab("panel(lobby_ui_eventlist)", go =>
		{
			LobbyUI_EventList list = go.GetComponent<LobbyUI_EventList>();
			UIEventDisplayInfo row = Row<UIEventDisplayInfo>(list.EventRecycleScroll, "EventRow");
			Click(row, row, "OnClickObj");
			List(list.EventRecycleScroll, row, 6, 1);
		}, typeof(LobbyUI_EventList), typeof(UIPanel));
		Player.RegisterPrefab("gameui_result_chest", ResultChest, typeof(GameUI_ResultChest), typeof(UIPanel), typeof(Animation));
		Player.RegisterPrefab("UI_RefreashQuestPopup", go =>
		{
			UI_RefreashQuest popup = go.GetComponent<UI_RefreashQuest>();
			for (int i = 0; i < 4; i++) popup.FixedLabelList.Add(Child<UILabel>(popup, "Label" + i));
		}, typeof(UI_RefreashQuest), typeof(UIPanel));
	}

	// LobbyUI_QuestMenu: the quests' list (QuestRow: its two title marks and its two rewards, the item and the
	// quest points, each shown as an item slot; its button and its change mark call OnClickItemButton and
	// OnClickRefreash of the row).
	static void QuestMenu(GameObject go)
	{
		LobbyUI_QuestMenu menu = go.GetComponent<LobbyUI_QuestMenu>();
		UIQuestDisplayInfo row = Row<UIQuestDisplayInfo>(menu.RecycleList, "QuestRow");
		row.DescPoint = new[] { Child<UISprite>(row, "DescPoint0"), Child<UISprite>(row, "DescPoint1") };
		row.RewardItem = new List<UIItemDisplayListInfo> { Slot(row, "RewardItem0", 3, 3, 2, 0), Slot(row, "RewardItem1", 3, 3, 2, 0) };
		Click(row.ButtonSprite, row, "OnClickItemButton");
		Click(row.FXCollaboObj.transform, row, "OnClickRefreash");
		List(menu.RecycleList, row, 3, 1);
	}

	// GameUI_ResultChest (the quest ticket's chest opened, as a match's reward chest): the body, the closed and the
	// open lid of each of the five boxes ComUtils.GetResBoxIdx names, and the prize's icon with the children it finds
	// by name (its name and count labels, the character's and the oopart's picture and grade, the background and
	// frame). The player's tap reveals the prizes (OnRewardComfirmClick); its animation's clips are blank here.
	static void ResultChest(GameObject go)
	{
		GameUI_ResultChest chest = go.GetComponent<GameUI_ResultChest>();
		foreach (string part in new[] { "m_BodyList", "m_LidCloseList", "m_LidOpenList" })
		{
			List<GameObject> boxes = (List<GameObject>)Field(chest, part).GetValue(chest);
			for (int i = 0; i < 5; i++) boxes.Add(Child(chest, part.Substring(2) + i));
		}
		Component icon = ((GameObject)Field(chest, "m_RootItemIcon").GetValue(chest)).transform;
		foreach (string label in new[] { "name", "value" }) Child<UILabel>(icon, label);
		foreach (string sprite in new[] { "character_grade", "oparts_grade", "icon_bg", "icon_frame" }) Child<UISprite>(icon, sprite);
		foreach (string texture in new[] { "character_icon", "oparts_icon" }) Child<UITexture>(icon, texture);
	}

	// LobbyUI_Acheievment: the tabs of all achievements and of the five parts (Tab0..5, each carrying its
	// UIUserData tag, whose change calls OnClickToggleMission with it), their six "new" marks, and the list
	// (AchievementRow, clicked through its onEventTrigger).
	static void Achievements(GameObject go)
	{
		LobbyUI_Acheievment menu = go.GetComponent<LobbyUI_Acheievment>();
		for (int i = 0; i < 6; i++)
		{
			UIToggle tab = Child<UIToggle>(menu, "Tab" + i);
			tab.group = 104;
			UIUserData data = tab.gameObject.AddComponent<UIUserData>();
			data.m_Tag = i;
			EventDelegate change = new EventDelegate(menu, "OnClickToggleMission");
			change.parameters[0] = new EventDelegate.Parameter(data, null) { expectedType = typeof(UIUserData) };
			tab.onChange.Add(change);
			menu.m_ToggleList.Add(tab);
			menu.m_NewObj.Add(Child<UISprite>(tab, "New"));
		}
		List(menu.m_MissionListScroll, Row<UIMissionDisplayInfo>(menu.m_MissionListScroll, "AchievementRow"), 5, 1);
	}

	// LobbyUI_Attence: a cell for each day of the Attendance table (Day1..: its day and count labels, item icon,
	// check mark, collider and place).
	static void Attendance(GameObject go)
	{
		LobbyUI_Attence attendance = go.GetComponent<LobbyUI_Attence>();
		int days = TableNames("Attendance", "LoginCnt").Count();
		for (int i = 1; i <= days; i++)
		{
			GameObject day = Child(attendance, "Day" + i);
			attendance.m_DayList.Add(Child<UILabel>(day.transform, "DayLabel"));
			attendance.m_CountList.Add(Child<UILabel>(day.transform, "CountLabel"));
			attendance.m_IconList.Add(Child<UITexture>(day.transform, "Icon"));
			attendance.m_CheckList.Add(Child<UISprite>(day.transform, "Check"));
			attendance.m_CollList.Add(day.AddComponent<BoxCollider>());
			attendance.m_TransformList.Add(day.transform);
		}
	}

	// LobbyUI_PlayerDeckInfo (the player's own or a friend's profile, where the nickname is changed): the views of
	// its character, arena rank and the two match records, its deck's four ooparts and three heroes, and the three
	// deck toggles.
	static void PlayerInfo(GameObject go)
	{
		LobbyUI_PlayerDeckInfo info = go.GetComponent<LobbyUI_PlayerDeckInfo>();
		foreach (string group in new[] { "m_CharacterInfo", "m_ArenaInfo", "m_MyMatchInfo", "m_FriendMatchInfo", "m_HeroInfo" }) Views(info, group);
		Views(info, "m_OopartsInfo", 4);
		for (int i = 0; i < 3; i++) info.m_ToggleList.Add(Child<UIToggle>(info, "Deck" + i));
	}

	// LobbyUI_Setting: the off and on toggles of the music, the sound effects and the push notifications
	// (BGMOff/BGMOn, FXOff/FXOn, PushOff/PushOn: ToggleInfo's toggles, each pair a group), the three entries of
	// its sorted list (the coupon's two among them), and the language row's two languages (the default and the
	// alternative one, each with its shown and hidden marks), and the account links' views. Its back key sends the
	// settings.
	static void Setting(GameObject go)
	{
		LobbyUI_Setting setting = go.GetComponent<LobbyUI_Setting>();
		int group = 110;
		foreach (KeyValuePair<ToggleManager, string> pair in new Dictionary<ToggleManager, string>
			{ { setting.BGMToggle, "BGM" }, { setting.FXVoiceToggle, "FX" }, { setting.PushToggle, "Push" } })
		{
			group++;
			pair.Key.info = new ToggleInfo[2];
			for (int i = 0; i < 2; i++)
			{
				GameObject option = Child(pair.Key, pair.Value + (i == 0 ? "Off" : "On"));
				ToggleInfo info = option.AddComponent<ToggleInfo>();
				UnityEngine.Object.DestroyImmediate(info.toggle.gameObject);
				info.toggle = option.AddComponent<UIToggle>();
				info.toggle.group = group;
				pair.Key.info[i] = info;
			}
		}
		Views(setting, "ChangeAccountObjData");
		setting.SortList = new List<GameObject>();
		for (int i = 0; i < 3; i++) setting.SortList.Add(Child(setting, "Sort" + i));
		List<UIChangeLanguage.LanguageInfo> languages = new List<UIChangeLanguage.LanguageInfo>();
		foreach (AppSettings.eSupportLanguage language in new[] { AppSettings.eSupportLanguage.kr, AppSettings.eSupportLanguage.en })
			languages.Add(new UIChangeLanguage.LanguageInfo
			{
				Language = language,
				Activate = Child(setting.ChangeLanguage, language + "On"),
				Deactivate = Child(setting.ChangeLanguage, language + "Off"),
			});
		Field(setting.ChangeLanguage, "languages").SetValue(setting.ChangeLanguage, languages);
	}

	// UIPopupChangeNickName: the name field (NickNameInput, shown on its own label) and its price's label.
	static void NickNamePopup(GameObject go)
	{
		UIPopupChangeNickName popup = go.GetComponent<UIPopupChangeNickName>();
		popup.NickNameInput.label = Child<UILabel>(popup.NickNameInput, "Label");
	}

	// LobbyUI_FriendList: its two count labels, the game friends' and the SNS tabs (Tab0, Tab1: OnClickToggle
	// with the tab's index), the three digits of the event count, the four sort labels, and the friends' list
	// (FriendRow: a friend's match, balloon and details are its EventButton1..3). The screen's own buttons
	// (manage, requests, balloons to all) call its handlers of those names.
	static void FriendList(GameObject go)
	{
		LobbyUI_FriendList list = go.GetComponent<LobbyUI_FriendList>();
		for (int i = 0; i < 2; i++) list.m_UILabelList.Add(Child<UILabel>(list, "Count" + i));
		Tabs(list.m_ToggleList, list, 102, "OnClickToggle", "Tab0", "Tab1");
		for (int i = 0; i < 3; i++) list.m_FriendCountList.Add(Child<UILabel>(list, "EventDigit" + i));
		list.m_BatchLabelList = new List<UILabel>();
		for (int i = 0; i < 4; i++) list.m_BatchLabelList.Add(Child<UILabel>(list, "Sort" + i));
		List(list.m_RecycleFriendList, Row<UIFriendDisplayInfo>(list.m_RecycleFriendList, "FriendRow"), 5, 1);
	}

	// LobbyUI_InviteEvent (the friends' Facebook invite event): the three digits of its two counts, the gem label
	// and the Facebook friends' list (m_InviteUI: its rows, InviteRow, the take-all button, whose click its
	// collider lets through, and the Facebook button, whose click calls OnClickAppRequest). Its invitations' reward
	// steps (m_RequestUI) show only after a step's reward, which needs a signed-in player: not here.
	static void InviteEvent(GameObject go)
	{
		LobbyUI_InviteEvent invite = go.GetComponent<LobbyUI_InviteEvent>();
		for (int i = 0; i < 3; i++)
		{
			invite.m_FriendEventMenuList.Add(Child<UILabel>(invite, "MenuDigit" + i));
			invite.m_FriendEventCountList.Add(Child<UILabel>(invite, "CountDigit" + i));
		}
		invite.m_FriendEventMarbleGemLabelList.Add(Child<UILabel>(invite, "GemLabel"));
		Views(invite, "m_InviteUI");
		List(invite.m_InviteUI.SNSRecycleList, Row<UIFriendDisplayInfo>(invite.m_InviteUI.SNSRecycleList, "InviteRow"), 5, 1);
		Click(invite.m_InviteUI.GetButtonCol, invite, "OnClickGetRewardItemAll");
		Click(invite.m_InviteUI.FacebookButton.transform, invite, "OnClickAppRequest");
	}

	// LobbyUI_FriendManage: the nickname field (its label is the one the search reads; a change calls
	// OnInputLabel), the four sort labels, the tab's count label, and the two lists: the suggested or found
	// players (RecommendRow: EventButton1 asks them) and the friends (ManageRow: EventButton1 deletes one).
	static void FriendManage(GameObject go)
	{
		LobbyUI_FriendManage manage = go.GetComponent<LobbyUI_FriendManage>();
		manage.m_Input.label = manage.m_InputLabel;
		manage.m_Input.onChange.Add(new EventDelegate(manage, "OnInputLabel"));
		for (int i = 0; i < 4; i++) manage.m_BatchLabelList.Add(Child<UILabel>(manage, "Sort" + i));
		manage.m_FriendListToggleLabel.Add(Child<UILabel>(manage, "FriendsTab"));
		List(manage.m_RecycleRecommendList, Row<UIFriendDisplayInfo>(manage.m_RecycleRecommendList, "RecommendRow"), 5, 1);
		List(manage.m_FriendInfoList, Row<UIFriendDisplayInfo>(manage.m_FriendInfoList, "ManageRow"), 5, 1);
	}

	// LobbyUI_FriendRequestList: the requests' and the invitations' tabs (Tab0, Tab1: OnClickToggleSet with the
	// tab's index), its four labels, the two "new" counts, its three buttons and the list (RequestRow:
	// EventButton1 accepts, EventButton2 denies).
	static void FriendRequests(GameObject go)
	{
		LobbyUI_FriendRequestList requests = go.GetComponent<LobbyUI_FriendRequestList>();
		requests.m_ToggleList = new List<UIToggle>();
		Tabs(requests.m_ToggleList, requests, 103, "OnClickToggleSet", "Tab0", "Tab1");
		for (int i = 0; i < 4; i++) requests.UILabelList.Add(Child<UILabel>(requests, "Label" + i));
		requests.m_NewLabelList = new List<UILabel>();
		for (int i = 0; i < 2; i++) requests.m_NewLabelList.Add(Child<UILabel>(requests, "New" + i));
		requests.m_ButtonList = new List<GameObject>();
		for (int i = 0; i < 3; i++) requests.m_ButtonList.Add(Child(requests, "Button" + i));
		List(requests.RecycleFriendList, Row<UIFriendDisplayInfo>(requests.RecycleFriendList, "RequestRow"), 5, 1);
	}

	// LobbyUI_MissionMenu: its eleven labels (titles, the count of missions done, the time left, the reset time),
	// the daily, weekly and event tabs (Tab0..2, a group whose change calls OnClickToggleMission with the tab's
	// index), their "new" marks, the bonus gauge's first divider (the code clones it for the others), the bonus's
	// button (its collider, which the code turns on once the gauge is full and the bonus waits) and the missions'
	// list, whose rows are clicked through their onEventTrigger.
	static void MissionMenu(GameObject go)
	{
		LobbyUI_MissionMenu menu = go.GetComponent<LobbyUI_MissionMenu>();
		for (int i = 0; i < 11; i++) menu.m_LabelList.Add(Child<UILabel>(menu, "Label" + i));
		Tabs(menu.m_ToggleList, menu, 101, "OnClickToggleMission", "Tab0", "Tab1", "Tab2");
		menu.m_NewObj = new List<GameObject>();
		for (int i = 0; i < 3; i++) menu.m_NewObj.Add(Child(menu, "New" + i));
		menu.m_ClearMissionProgressbarDecoLine = new List<GameObject> { Child(menu.m_ClearMissionSlider, "DecoLine") };
		Click(menu.m_AddRewardCollider, menu, "OnClickBtnAddReward");
		List(menu.m_MissionListScroll, Row<UIMissionDisplayInfo>(menu.m_MissionListScroll, "MissionRow"), 5, 1);
	}

	// The view carries a UIUserData of that tag, which the delegate hands its handler as its argument (the
	// prefab's wiring: the parameter names the user data's m_Tag).
	static EventDelegate Tagged(Component view, int tag, EventDelegate d)
	{
		UIUserData data = view.GetComponent<UIUserData>() ?? view.gameObject.AddComponent<UIUserData>();
		data.m_Tag = tag;
		d.parameters[0] = new EventDelegate.Parameter(data, "m_Tag") { expectedType = typeof(int) };
		return d;
	}

	// The screen's tabs of one toggle group, children of those names added to its list of tabs in order; a tab's
	// change calls the handler with the tab's index (Tagged).
	static void Tabs(List<UIToggle> tabs, MonoBehaviour screen, int group, string handler, params string[] names)
	{
		for (int i = 0; i < names.Length; i++)
		{
			UIToggle tab = Child<UIToggle>(screen, names[i]);
			tab.group = group;
			tab.onChange.Add(Tagged(tab, i, new EventDelegate(screen, handler)));
			tabs.Add(tab);
		}
	}
}
