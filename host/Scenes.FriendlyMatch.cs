// The views of the friendly match, as their prefabs would give them (the prefab files are not here): the friendly
// room (LobbyUI_FriendlyMatch), its invitation list (LobbyUI_FriendlyMatchList) and the friendly result
// (GameUI_FriendResult). The invitation the friend gets is the lobby's UI_MatchPopup (host/Scenes.Turns.cs: its
// AcceptButton and DeclineButton). Only what the code looks up or binds.
using UnityEngine;
using dalmeTra.BlueMarbleM.Client;
using dalmeTra.BlueMarbleM.Client.UI;

public static partial class Scenes
{
	static partial void FriendlyMatchScenes()
	{
		Player.RegisterPrefab("panel(lobby_ui_friendlymatch_menu)", FriendlyRoom, typeof(LobbyUI_FriendlyMatch), typeof(UIPanel));
		Player.RegisterPrefab("GameUI_FriendResult", FriendResult, typeof(GameUI_FriendResult), typeof(UIPanel));
		// LobbyUI_FriendlyMatchList (the room's invitation list): its friends' list (InviteFriendRow, clicked as a whole
		// while its collider is on: the code's invitation of that friend).
		Player.RegisterPrefab("panel(lobby_ui_friendlist_popup)", go =>
		{
			UIRecycleListScroll list = go.GetComponent<LobbyUI_FriendlyMatchList>().m_FriendsListScroll;
			UIMailItemDisplayInfo row = Row<UIMailItemDisplayInfo>(list, "InviteFriendRow");
			row.gameObject.AddComponent<BoxCollider>();
			List(list, row, 5, 1);
		}, typeof(LobbyUI_FriendlyMatchList), typeof(UIPanel));
	}

	// LobbyUI_FriendlyMatch: a slot a player (Player0..3: its name, points, ready mark, and its uiEventTrigger, shown
	// on the player's own slot, whose click calls OnClickDeckSetting with the slot's index); the master's part
	// (MasterMenu: StartButton and InviteButton, whose colliders the room turns on and off), the guest's part
	// (GuestMenu: ReadyButton, whose click calls OnClickReady with its Pressed mark) and a part a slot (SlotMenu0..3:
	// KickButton, OnClickKickUser);
	// the players' counts and the map sizes, each chosen (Players2..4, MapSize7 and 9, the sizes under the map size's
	// part) or not (the same names with Off: a click chooses it, while the room lets the player), and the map's arrows.
	static void FriendlyRoom(GameObject go)
	{
		LobbyUI_FriendlyMatch room = go.GetComponent<LobbyUI_FriendlyMatch>();
		for (int i = 0; i < 4; i++)
		{
			UIMailItemDisplayInfo slot = Child<UIMailItemDisplayInfo>(room, "Player" + i);
			slot.uiEventTrigger.onClick.Add(Tagged(slot.uiEventTrigger, i, new EventDelegate(room, "OnClickDeckSetting")));
			room.m_UserItemDisplayInfolList.Add(slot);
		}
		GameObject master = Child(room, "MasterMenu"), guest = Child(room, "GuestMenu");
		room.m_UserSetting.Add(master);
		room.m_UserSetting.Add(guest);
		for (int i = 0; i < 4; i++)
		{
			GameObject part = Child(room, "SlotMenu" + i);
			UIButton kick = TurnButton(part, "KickButton", room, "OnClickKickUser");
			Tagged(kick, i, kick.onClick[0]);
			room.m_UserSetting.Add(part);
		}
		FriendlyButton(master, room.m_StartCol, "StartButton", room, "OnClickPlay");
		FriendlyButton(master, room.m_InviteCol, "InviteButton", room, "OnClickInvite");
		UIButton ready = TurnButton(guest, "ReadyButton", room, "OnClickReady");
		ready.onClick[0].parameters[0] = new EventDelegate.Parameter { obj = Child(ready, "Pressed"), expectedType = typeof(GameObject) };
		foreach (int n in new[] { 2, 3, 4, 7, 9 })
		{
			Transform parent = n > 4 ? room.m_MapSizeRootObj.transform : room.transform;
			string name = (n > 4 ? "MapSize" : "Players") + n;
			room.m_MatchSettingGameObject.Add(Child(parent, name));
			UIButton choose = TurnButton(parent.gameObject, name + "Off", room, n > 4 ? "OnClickSetMapSize" : "OnClickSetHandsType");
			Tagged(choose, n, choose.onClick[0]);
			room.m_ColliderList.Add(choose.gameObject.AddComponent<BoxCollider>());
			room.m_MatchDeSettingGameObject.Add(choose.gameObject);
		}
		foreach (string arrow in new[] { "ArrowLeft", "ArrowRight" })
			room.m_ColliderList.Add(TurnButton(go, "Map" + arrow, room, "OnClick" + arrow).gameObject.AddComponent<BoxCollider>());
	}

	// The room's button of that collider, named and put under that part, whose click calls the handler while its
	// collider is on.
	static void FriendlyButton(GameObject part, BoxCollider collider, string name, MonoBehaviour room, string handler)
	{
		collider.gameObject.name = name;
		collider.transform.SetParent(part.transform, false);
		collider.gameObject.AddComponent<UIButton>().onClick.Add(new EventDelegate(room, handler));
	}

	// GameUI_FriendResult: the rank marks and rows (ResultRanks, host/Scenes.Board.cs).
	static void FriendResult(GameObject go)
	{
		GameUI_FriendResult result = go.GetComponent<GameUI_FriendResult>();
		ResultRanks(result, result.rankList);
		// The ranking's part shows only in a match against the computer's ranking (simulation).
		result.RankingRootObj.SetActive(false);
	}
}
