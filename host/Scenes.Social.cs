// The views of the social screens (missions, quests, achievements, attendance, friends, chat, settings), as
// their prefabs would give them (the prefab files are not here): each screen's lists of labels, toggles and
// tabs that its code indexes, the template row of each of its scrolling lists (the row class its code casts to)
// and the clicks that reach the screen's handlers. Only what the code looks up or binds; the rest the engine
// fills with blank objects.
using System;
using System.Collections.Generic;
using UnityEngine;
using dalmeTra.BlueMarbleM.Client;
using dalmeTra.BlueMarbleM.Client.UI;

public static partial class Scenes
{
	static partial void SocialMenus()
	{
		Player.RegisterPrefab("panel(lobby_ui_mission)", MissionMenu, typeof(LobbyUI_MissionMenu), typeof(UIPanel));
	}

	// LobbyUI_MissionMenu: its eleven labels (titles, the count of missions done, the time left, the reset time),
	// the daily, weekly and event tabs (Tab0..2, a group whose change calls OnClickToggleMission with the tab's
	// index), their "new" marks, the bonus gauge's first divider (the code clones it for the others) and the
	// missions' list, whose rows are clicked through their onEventTrigger.
	static void MissionMenu(GameObject go)
	{
		LobbyUI_MissionMenu menu = go.GetComponent<LobbyUI_MissionMenu>();
		for (int i = 0; i < 11; i++) menu.m_LabelList.Add(Child<UILabel>(menu, "Label" + i));
		for (int i = 0; i < 3; i++)
		{
			UIToggle tab = Child<UIToggle>(menu, "Tab" + i);
			tab.group = 101;
			tab.onChange.Add(Tagged(tab, i, new EventDelegate(menu, "OnClickToggleMission")));
			menu.m_ToggleList.Add(tab);
		}
		menu.m_NewObj = new List<GameObject>();
		for (int i = 0; i < 3; i++) menu.m_NewObj.Add(Child(menu, "New" + i));
		menu.m_ClearMissionProgressbarDecoLine = new List<GameObject> { Child(menu.m_ClearMissionSlider, "DecoLine") };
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
}
