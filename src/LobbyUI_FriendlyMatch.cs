/*
 * Runs the lobby screen for a friendly match room. It shows the player slots, the chosen map, the
 * player count and the map size, and it lets the room master change settings, invite, kick and
 * start while other players toggle ready. Room state comes in from the creation Intent and later
 * from room-info packets. Both fill m_PlayerInfo and the m_HandsType, m_MapSizeType and
 * m_StageLevel fields, and SettingRoom redraws every slot and option from them. Setting changes go
 * to the server through SendInfo. Leaving runs a chain of callbacks that closes the game
 * connection and then the lobby session, clearing IsEnterJoin and IsEnterGame before the view is
 * removed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using dalmeTra.BlueMarbleM.Client;
using static dalmeTra.BlueMarbleM.Client.Global;

public sealed class LobbyUI_FriendlyMatch : ViewController {

	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so it is non-null only while this screen object
	/// exists.
	/// </summary>
	public static LobbyUI_FriendlyMatch Instance = null;

	/// <summary>
	/// One display entry per player slot, indexed the same way as m_PlayerInfo once SettingRoom has
	/// reordered it; entry 0 is the first slot and gets the local nickname in CreateContents.
	/// </summary>
	public List<UIMailItemDisplayInfo> m_UserItemDisplayInfolList;

	/// <summary>
	/// Highlight objects for the option buttons: indices 0 to 2 mark the player-count choices 2, 3
	/// and 4, and indices 3 and 4 mark the map sizes 7 and 9.
	/// </summary>
	public List<GameObject> m_MatchSettingGameObject;

	/// <summary>
	/// Unhighlighted counterparts of m_MatchSettingGameObject with the same indices; for each index
	/// exactly one of the pair is shown.
	/// </summary>
	public List<GameObject> m_MatchDeSettingGameObject;

	/// <summary>
	/// Entry 0 is shown for the room master and entry 1 for other players; entries from 2 upward
	/// belong to player slots, offset by 2 (slot k uses entry k + 2).
	/// </summary>
	public List<GameObject> m_UserSetting;

	/// <summary>
	/// Colliders on the master-only controls; SettingRoom enables them for the master and disables
	/// them for everyone else.
	/// </summary>
	public List<BoxCollider> m_ColliderList;

	public UITexture m_MapTexture;

	public UILabel m_MapLabel;

	public UISprite m_StartButton;

	public BoxCollider m_StartCol;

	public UISprite m_InviteButton;

	public BoxCollider m_InviteCol;

	public UILabel m_FriendlyMatchLeftCount;

	public UILabel m_DescLabel;

	public GameObject m_MapSizeRootObj;

	public UISprite m_MapIconBGSprite;

	public UISprite m_MapSizeBGSprite;

	/// <summary>
	/// Position of the local user in m_PlayerInfo after SettingRoom's reorder; HandsSetting and
	/// OnClickDeckSetting compare slot indices with it.
	/// </summary>
	private int m_MyIndex;

	/// <summary>
	/// Number of players the room is set for (read from "UserCnt"); HandsSetting recognises 2, 3
	/// and 4, and 4 turns on the two-team layout.
	/// </summary>
	private int m_HandsType;

	/// <summary>
	/// Map size value; MapSizeSetting highlights an option only for 7 or 9.
	/// </summary>
	private int m_MapSizeType;

	/// <summary>
	/// One-based position in the map lists filled by OnCreate; SetStageInfoSetting reads index
	/// m_StageLevel - 1, so the value must lie between 1 and the list count.
	/// </summary>
	private int m_StageLevel;

	private int m_MapIdx;

	private int m_RoomIdx;

	private int m_ServerId;

	private string m_RoomKey = string.Empty;

	/// <summary>
	/// Recomputed in SettingRoom from the Master flag of the local user's entry; it stays unchanged
	/// if the local user is not in the list.
	/// </summary>
	private bool m_IsMaster = true;

	/// <summary>
	/// True only in a four-player room viewed by the master; it makes tapping another player's slot
	/// send a team-change request instead of opening the deck screen.
	/// </summary>
	private bool m_IsTeamChange;

	private bool m_IsCharacterDirect;

	/// <summary>
	/// Cleared by CheckReturnCallBack so the next CreateContents call returns early once, without
	/// redoing the setup, and sets it back to true.
	/// </summary>
	private bool m_IsCreatContent = true;

	/// <summary>
	/// Player list shared by SettingRoom, HandsSetting, the invite filter and the kick and deck
	/// handlers. It is replaced from the Intent and rebuilt in place by ReceiveRoomInfo.
	/// </summary>
	private List<CNetPlayerInfo> m_PlayerInfo;

	/// <summary>
	/// Non-zero only between reading "InviteFriend" and sending the invite in CreateContents, which
	/// resets it to 0 so the invite goes out once.
	/// </summary>
	private long m_FriendUserId;

	private string m_ReadySprite = "img_ready_on";

	private string m_WaitSprite = "img_ready_off";

	private string m_ChapterId = string.Empty;

	/// <summary>
	/// MapTextureList, MapNameList and MapDescList are parallel lists filled together in OnCreate,
	/// so one index gives a map's icon, name string and description string.
	/// </summary>
	private List<Texture> MapTextureList = new List<Texture>();

	private List<int> MapNameList = new List<int>();

	private List<int> MapDescList = new List<int>();

	/// <summary>
	/// Points at the local user's entry from the latest ReceiveRoomInfo; it is not reset when the
	/// user is missing from a later packet.
	/// </summary>
	private CNetPlayerInfo myPlayerInfo;

	private string friendUserNickname = string.Empty;

	/// <summary>
	/// Set while the invite popup opened by ResponseBattlePlayerList is alive and cleared by its
	/// return callback; ReceiveRoomInfo forwards room updates to it.
	/// </summary>
	private LobbyUI_FriendlyMatchList m_MathListViewController;

	/// <summary>
	/// Non-null while a map-step coroutine runs; the arrow handlers ignore clicks until it clears
	/// about 0.1 seconds later.
	/// </summary>
	private Coroutine coroutineSelectMap;

	private void Awake()
	{
		Instance = this;
	}

	private void Start()
	{
		// Aligns the shared top menu's depth with this panel's depth; OnClickKickUser later lowers
		// it by 2 while its popup is shown.
		SingletonGO<ViewControllerMGR>.Instance.LobbyUITopMenu.SetLobbyTopMenuDepth(RootView.GetComponent<UIPanel>().depth);
	}

	private void OnDestroy()
	{
		// Cancels a pending InvokeAreYouReady so it cannot run after the screen is gone.
		CancelInvoke();
		// Listeners are removed only from client singletons that still exist, and Instance is
		// cleared last.
		if (UnityHelper.MonoSingleton<GameClient>.Instance != null)
		{
			UnityHelper.MonoSingleton<GameClient>.Instance.RemovePacketEventListener(ResponsePacketDefine.GAME_ROOM_INFO, ReceiveRoomInfo);
		}
		if (UnityHelper.MonoSingleton<LobbyClient>.Instance != null)
		{
			UnityHelper.MonoSingleton<LobbyClient>.Instance.SocketClient.RemovePacketEventListener(ResponsePacketDefine.FRIEND_BATTLE_INVITE, ResponseBattleInvite);
			UnityHelper.MonoSingleton<LobbyClient>.Instance.SocketClient.RemovePacketEventListener(ResponsePacketDefine.FRIEND_BATTLE_INVITE_RESULT, ResponseBattleInviteResult);
		}
		Instance = null;
	}

	/// <summary>
	/// Fills the three parallel map lists from one of two tables, chosen by UseTodaysMapSystem, and
	/// sizes the panel for that mode. This must run before SettingRoom, because SetStageInfoSetting
	/// indexes these lists.
	/// </summary>
	public override void OnCreate(string assetName)
	{
		base.OnCreate(assetName);
		// In the daily-map mode the icon background is taller and the size background shorter (463
		// and 101 against 360 and 202), the map-size options are hidden and the description label
		// is shown.
		if (SingletonGO<AppMGR>.Instance.UseTodaysMapSystem)
		{
			m_MapIconBGSprite.height = 463;
			m_MapSizeBGSprite.height = 101;
			List<CSocialMapInfo> value = SingletonGO<TableMGR>.Instance.SocialMapInfoData.Value;
			for (int i = 0; i < value.Count; i++)
			{
				// Resource rows are looked up by the entry's map index so the icon list stays in
				// the same order as the table rows.
				CSocialMapResInfo cSocialMapResInfo = SingletonGO<TableMGR>.Instance.SocialMapResInfoData.FindFromSocialMapIndex(value[i].MapIdx);
				MapTextureList.Add(ComUtils.AssetBundles.GetVersusMapIcon<Texture>(cSocialMapResInfo.MapFileName));
				MapNameList.Add(value[i].NameStrIdx);
				MapDescList.Add(value[i].DescDetailStrIdx);
			}
			m_MapSizeRootObj.SetActive(false);
			m_DescLabel.gameObject.SetActive(true);
		}
		else
		{
			m_MapIconBGSprite.height = 360;
			m_MapSizeBGSprite.height = 202;
			List<CSocialStageInfo> value2 = SingletonGO<TableMGR>.Instance.SocialStageInfoData.Value;
			for (int j = 0; j < value2.Count; j++)
			{
				CSocialStageResInfo cSocialStageResInfo = SingletonGO<TableMGR>.Instance.SocialStageResInfoData.FindFromSocialStageIndex(value2[j].StageIDX);
				MapTextureList.Add(ComUtils.AssetBundles.GetVersusMapIcon<Texture>(cSocialStageResInfo.MapFileName));
				MapNameList.Add(value2[j].NameStrIdx);
				MapDescList.Add(value2[j].DescDetailStrIdx);
			}
			m_MapSizeRootObj.SetActive(true);
			m_DescLabel.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Sets up the screen each time its contents are created. It reads the room data handed over in
	/// Intent, registers the room packet handlers, draws the room and, if a friend was chosen
	/// beforehand, sends that friend an invite.
	/// </summary>
	public override void CreateContents()
	{
		if (!m_IsCreatContent)
		{
			m_IsCreatContent = true;
			return;
		}
		AllowBackKey = true;
		SingletonGO<ViewControllerMGR>.Instance.LobbyUITopMenu.UpdateToggleTopMenu(true, false);
		SingletonGO<ViewControllerMGR>.Instance.LobbyUITopMenu.gameObject.SetActive(true);
		m_IsCharacterDirect = false;
		m_UserItemDisplayInfolList[0].nameLabel.text = SingletonGO<UserAccount>.Instance.UserInfo.NickName;
		for (int i = 0; i < m_UserItemDisplayInfolList.Count; i++)
		{
			m_UserItemDisplayInfolList[i].wearLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 337);
			m_UserItemDisplayInfolList[i].MailInfo.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 29);
		}
		if (Intent != null)
		{
			// Both keys must be present before any room field is read; the other keys (RoomIdx,
			// ServerId, ChapterId, StageLevel, MapSize, UserCnt, FriendBattleCnt) must then also
			// exist, since the dictionary indexer throws on a missing key.
			if (Intent.ContainsKey("RoomKey") && Intent.ContainsKey("PlayerInfo"))
			{
				m_RoomIdx = (int)Intent["RoomIdx"];
				m_RoomKey = Intent["RoomKey"].ToString();
				m_ServerId = (int)Intent["ServerId"];
				m_ChapterId = Intent["ChapterId"].ToString();
				m_StageLevel = (int)Intent["StageLevel"];
				m_MapSizeType = (int)Intent["MapSize"];
				m_HandsType = (int)Intent["UserCnt"];
				// The label shows how many friendly battles remain out of 10; for example a count
				// of 3 shows "(7/10)", and any count of 10 or more shows "(0/10)".
				int battleCount = (int)Intent["FriendBattleCnt"];
				if (battleCount > 9)
				{
					battleCount = 0;
				}
				else
				{
					battleCount = 10 - battleCount;
				}
				m_FriendlyMatchLeftCount.text = $"({battleCount}/10)";
				m_PlayerInfo = (Intent["PlayerInfo"] as List<CNetPlayerInfo>);
				SingletonGO<AppMGR>.Instance.GameMode = GameController.GameMode.Friendly;
			}
			if (Intent.ContainsKey("InviteFriend"))
			{
				m_FriendUserId = (long)Intent["InviteFriend"];
			}
			if (Intent.ContainsKey("InviteFriendNickname"))
			{
				friendUserNickname = Intent["InviteFriendNickname"].ToString();
			}
			// The Intent is cleared so a later CreateContents call does not reapply the same room
			// data.
			Intent = null;
		}
		UnityHelper.MonoSingleton<GameClient>.Instance.AddPacketEventListener(ResponsePacketDefine.GAME_USER_INFO, SingletonGO<AppMGR>.Instance.ReceiveGameUserInfo);
		UnityHelper.MonoSingleton<GameClient>.Instance.AddPacketEventListener(ResponsePacketDefine.GAME_READY_TO_GO, SingletonGO<AppMGR>.Instance.ReceiveReadyToGo);
		UnityHelper.MonoSingleton<GameClient>.Instance.AddPacketEventListener(ResponsePacketDefine.GAME_ROOM_CONFIG_INFO, SingletonGO<AppMGR>.Instance.OnGameRoomConfigInfo);
		UnityHelper.MonoSingleton<GameClient>.Instance.AddPacketEventListener(ResponsePacketDefine.FRIEND_KICK_RESPONSE, KickedResponse);
		// Draws the room from m_PlayerInfo; if no Intent supplied PlayerInfo before the first
		// call, m_PlayerInfo is still null here.
		SettingRoom();
		// The invite carries this room's server, index and key along with the sender's nickname
		// and current deck character, so the friend can join this room.
		if (m_FriendUserId != 0)
		{
			UnityHelper.Network.RequestFriendBattleInvite requestFriendBattleInvite = new UnityHelper.Network.RequestFriendBattleInvite();
			requestFriendBattleInvite.sUserID = SingletonGO<UserAccount>.Instance.UserInfo.UserId;
			requestFriendBattleInvite.rUserID = m_FriendUserId;
			requestFriendBattleInvite.rNickname = friendUserNickname;
			requestFriendBattleInvite.BattleIp = UnityHelper.MonoSingleton<LobbyClient>.Instance.BattleIp;
			requestFriendBattleInvite.BattlePort = UnityHelper.MonoSingleton<LobbyClient>.Instance.BattlePort;
			requestFriendBattleInvite.RoomIdx = m_RoomIdx;
			requestFriendBattleInvite.RoomKey = m_RoomKey;
			requestFriendBattleInvite.sNickname = SingletonGO<UserAccount>.Instance.UserInfo.NickName;
			requestFriendBattleInvite.sCharIdx = SingletonGO<UserAccount>.Instance.UserInfo.CurDeck.UserChar.CharIdx;
			requestFriendBattleInvite.sCharLevel = SingletonGO<UserAccount>.Instance.UserInfo.CurDeck.UserChar.Level;
			requestFriendBattleInvite.ServerId = m_ServerId;
			// Each handler is removed before it is added so repeated CreateContents calls do not
			// register it twice; both handlers also remove themselves after their first response.
			UnityHelper.MonoSingleton<LobbyClient>.Instance.SocketClient.RemovePacketEventListener(ResponsePacketDefine.FRIEND_BATTLE_INVITE, ResponseBattleInvite);
			UnityHelper.MonoSingleton<LobbyClient>.Instance.SocketClient.AddPacketEventListener(ResponsePacketDefine.FRIEND_BATTLE_INVITE, ResponseBattleInvite);
			UnityHelper.MonoSingleton<LobbyClient>.Instance.SocketClient.RemovePacketEventListener(ResponsePacketDefine.FRIEND_BATTLE_INVITE_RESULT, ResponseBattleInviteResult);
			UnityHelper.MonoSingleton<LobbyClient>.Instance.SocketClient.AddPacketEventListener(ResponsePacketDefine.FRIEND_BATTLE_INVITE_RESULT, ResponseBattleInviteResult);
			UnityHelper.Network.PacketSend.Send(UnityHelper.MonoSingleton<LobbyClient>.Instance.SocketClient, requestFriendBattleInvite);
			m_FriendUserId = 0L;
		}
		UICamera.ignoreAllEvents = false;
		UnityHelper.MonoSingleton<AnalyticsManager>.Instance.EnterSocialBattle();
		LobbySceneController.Instance.SetLobbyModelEnable(false, false);
		// The ready-check listener uses the same remove-then-add pattern to avoid duplicate
		// replies.
		UnityHelper.MonoSingleton<GameClient>.Instance.RemovePacketEventListener(ResponsePacketDefine.GL_REQ_AREYOUREADY_S2C, ReceiveAreYouReady);
		UnityHelper.MonoSingleton<GameClient>.Instance.AddPacketEventListener(ResponsePacketDefine.GL_REQ_AREYOUREADY_S2C, ReceiveAreYouReady);
	}

	/// <summary>
	/// One-shot handler for the invited friend's answer; it shows a toast with the friend's
	/// nickname only when Result is 0 and ignores other results.
	/// </summary>
	private void ResponseBattleInviteResult(UnityHelper.Network.PacketEvent packetEvent)
	{
		UnityHelper.MonoSingleton<LobbyClient>.Instance.SocketClient.RemovePacketEventListener(ResponsePacketDefine.FRIEND_BATTLE_INVITE_RESULT, ResponseBattleInviteResult);
		UnityHelper.Network.ResponseFriendBattleInviteResult responseFriendBattleInviteResult = packetEvent.Create<UnityHelper.Network.ResponseFriendBattleInviteResult>();
		if (responseFriendBattleInviteResult.Result == 0)
		{
			SingletonGO<ViewControllerMGR>.Instance.ShowToast(string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 1014), friendUserNickname), 0, ToastType.toast_default, 2f);
		}
	}

	/// <summary>
	/// One-shot handler for the server's reply to the invite request: PLAYING and MATCHING share
	/// one message, DISCONNECTED and DENIED each have their own, and any other state shows nothing.
	/// </summary>
	private void ResponseBattleInvite(UnityHelper.Network.PacketEvent packetEvent)
	{
		UnityHelper.MonoSingleton<LobbyClient>.Instance.SocketClient.RemovePacketEventListener(ResponsePacketDefine.FRIEND_BATTLE_INVITE, ResponseBattleInvite);
		UnityHelper.Network.ResponseFriendBattleInvite responseFriendBattleInvite = packetEvent.Create<UnityHelper.Network.ResponseFriendBattleInvite>();
		switch (responseFriendBattleInvite.Result)
		{
		case UnityHelper.Network.ResponseFriendBattleInvite.State.PLAYING:
		case UnityHelper.Network.ResponseFriendBattleInvite.State.MATCHING:
			SingletonGO<ViewControllerMGR>.Instance.ShowToast(string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 482), friendUserNickname), 0, ToastType.toast_default, 2f);
			break;
		case UnityHelper.Network.ResponseFriendBattleInvite.State.DISCONNECTED:
			SingletonGO<ViewControllerMGR>.Instance.ShowToast(string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 1013), friendUserNickname), 0, ToastType.toast_default, 2f);
			break;
		case UnityHelper.Network.ResponseFriendBattleInvite.State.DENIED:
			SingletonGO<ViewControllerMGR>.Instance.ShowToast(string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 481), friendUserNickname), 0, ToastType.toast_default, 2f);
			break;
		}
	}

	/// <summary>
	/// Handles a game-connection error. It stops the indicator, drops every error listener so the
	/// popup opens once, and shows a fixed message if the game had been entered or the exception
	/// text if not. Confirming the popup clears IsEnterGame and runs ErrorCallBack.
	/// </summary>
	public void OnGameServerError(Exception exception)
	{
		SingletonGO<ViewControllerMGR>.Instance.StopRequestIndicator();
		UnityHelper.MonoSingleton<GameClient>.Instance.OnErrorEvent.RemoveListener(OnGameServerError);
		UnityHelper.MonoSingleton<GameClient>.Instance.OnErrorEvent.RemoveAllListeners();
		if (UnityHelper.MonoSingleton<GameClient>.Instance.IsEnterGame)
		{
			SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopup(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 626), SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 680), delegate
			{
				UnityHelper.MonoSingleton<GameClient>.Instance.IsEnterGame = false;
				ErrorCallBack();
			});
		}
		else
		{
			SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopup(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 626), exception.Message, delegate
			{
				UnityHelper.MonoSingleton<GameClient>.Instance.IsEnterGame = false;
				ErrorCallBack();
			});
		}
	}

	/// <summary>
	/// Both branches clear IsEnterJoin and go on to LobbyErrorCallBack; the second branch also
	/// clears IsEnterGame.
	/// </summary>
	private void ErrorCallBack()
	{
		if (UnityHelper.MonoSingleton<LobbyClient>.Instance.IsEnterJoin)
		{
			UnityHelper.MonoSingleton<LobbyClient>.Instance.IsEnterJoin = false;
			LobbyErrorCallBack();
		}
		else
		{
			UnityHelper.MonoSingleton<LobbyClient>.Instance.IsEnterJoin = false;
			UnityHelper.MonoSingleton<GameClient>.Instance.IsEnterGame = false;
			LobbyErrorCallBack();
		}
	}

	/// <summary>
	/// Either path ends with the flags cleared and the view removed: directly when the lobby is
	/// disconnected, or through OnLobbyServerClose when it is still connected.
	/// </summary>
	private void LobbyErrorCallBack()
	{
		if (UnityHelper.MonoSingleton<LobbyClient>.Instance.Connected)
		{
			OnLobbyServerClose();
		}
		else
		{
			UnityHelper.MonoSingleton<LobbyClient>.Instance.IsEnterJoin = false;
			UnityHelper.MonoSingleton<GameClient>.Instance.IsEnterGame = false;
			SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this);
		}
	}

	/// <summary>
	/// Redraws the room from m_PlayerInfo. It reorders four-player rooms, fills each slot, works
	/// out the local user's index and role, enables the master's Start and Invite buttons, and
	/// finally refreshes the player-count, map-size and map displays.
	/// </summary>
	private void SettingRoom()
	{
		// All role panels and per-slot panels are hidden first; SetUserIcon and the role branch
		// below re-show only those that apply.
		for (int i = 0; i < m_UserSetting.Count; i++)
		{
			m_UserSetting[i].SetActive(false);
		}
		// In four-player rooms team-2 players are moved after everyone else while keeping their
		// order, so Team values [2,1,2,1] become [1,1,2,2] and slots 2 and 3 hold team 2.
		if (m_HandsType == 4)
		{
			List<CNetPlayerInfo> team2Players = new List<CNetPlayerInfo>();
			List<CNetPlayerInfo> otherPlayers = new List<CNetPlayerInfo>();
			for (int j = 0; j < m_PlayerInfo.Count; j++)
			{
				if (m_PlayerInfo[j].Team == 2)
				{
					team2Players.Add(m_PlayerInfo[j]);
				}
				else
				{
					otherPlayers.Add(m_PlayerInfo[j]);
				}
			}
			m_PlayerInfo.Clear();
			m_PlayerInfo.AddRange(otherPlayers);
			m_PlayerInfo.AddRange(team2Players);
		}
		// Sums the Ready values of non-master players; the master's own Ready value is not
		// counted.
		int readyCount = 0;
		for (int k = 0; k < m_PlayerInfo.Count; k++)
		{
			if (m_PlayerInfo[k].Master != 1)
			{
				readyCount += m_PlayerInfo[k].Ready;
			}
			if (SingletonGO<UserAccount>.Instance.UserInfo.UserId == m_PlayerInfo[k].UserId)
			{
				if (m_PlayerInfo[k].Master == 1)
				{
					m_IsMaster = true;
				}
				else
				{
					m_IsMaster = false;
				}
				m_MyIndex = k;
			}
			SetUserIcon(k, m_PlayerInfo[k]);
		}
		if (m_IsMaster)
		{
			for (int l = 0; l < m_ColliderList.Count; l++)
			{
				m_ColliderList[l].enabled = true;
			}
			m_UserSetting[0].SetActive(true);
			// Start is enabled only when more than the master is present and the ready sum equals
			// m_HandsType - 1; in a 4-player room, 3 ready guests give 3 == 4 - 1.
			if (m_PlayerInfo.Count != 1 && readyCount == m_HandsType - 1)
			{
				m_StartButton.color = Color.white;
				m_StartCol.enabled = true;
			}
			else
			{
				m_StartButton.color = Color.gray;
				m_StartCol.enabled = false;
			}
			// Invite stays enabled while free slots remain; for example 2 players in a 3-player
			// room enable it and 3 players disable it.
			if (m_PlayerInfo.Count < m_HandsType)
			{
				m_InviteButton.color = Color.white;
				m_InviteCol.enabled = true;
			}
			else
			{
				m_InviteButton.color = Color.gray;
				m_InviteCol.enabled = false;
			}
		}
		else
		{
			m_UserSetting[1].SetActive(true);
			for (int m = 0; m < m_ColliderList.Count; m++)
			{
				m_ColliderList[m].enabled = false;
			}
		}
		HandsSetting();
		MapSizeSetting();
		SetStageInfoSetting();
	}

	/// <summary>
	/// If both the lobby-join and game-entry flags are still set, it clears them and closes the
	/// game connection through ReceiveGameRoomOut. It then returns to the caller whether the
	/// character screen was requested directly.
	/// </summary>
	public override void DestroyContents()
	{
		if (UnityHelper.MonoSingleton<LobbyClient>.Instance.IsEnterJoin && UnityHelper.MonoSingleton<GameClient>.Instance.IsEnterGame)
		{
			UnityHelper.MonoSingleton<LobbyClient>.Instance.IsEnterJoin = false;
			UnityHelper.MonoSingleton<GameClient>.Instance.IsEnterGame = false;
			ReceiveGameRoomOut(null);
		}
		Dictionary<string, object> intentReturn = new Dictionary<string, object>();
		intentReturn.Add("return_FriendlyMatch_menu", true);
		intentReturn.Add("return_character_direct_menu", m_IsCharacterDirect);
		IntentReturn = intentReturn;
	}

	/// <summary>
	/// Rebuilds m_PlayerInfo from a room-info packet and passes the same packet to an open invite
	/// popup. It redraws only while this object is active, and a redraw also cancels the pending
	/// Start timeout and stops the indicator.
	/// </summary>
	public void ReceiveRoomInfo(PacketEvent packetEvent)
	{
		ResponseGameUserInfo resUserInfo = ResponseGame.Create<ResponseGameUserInfo>(packetEvent);
		m_ChapterId = resUserInfo.ChapterId;
		m_StageLevel = resUserInfo.StageLevel;
		m_MapSizeType = resUserInfo.MapSize;
		m_HandsType = resUserInfo.UserCnt;
		// The list is cleared in place, so a packet with null Users leaves the room empty.
		m_PlayerInfo.Clear();
		if (resUserInfo.Users != null)
		{
			for (int i = 0; i < resUserInfo.Users.Count; i++)
			{
				GameUserData gameUserData = resUserInfo.Users[i];
				CNetPlayerInfo cNetPlayerInfo = new CNetPlayerInfo();
				cNetPlayerInfo.BattlePt = gameUserData.BattlePt;
				cNetPlayerInfo.Master = gameUserData.Master;
				cNetPlayerInfo.Ready = gameUserData.Ready;
				cNetPlayerInfo.Index = gameUserData.Num;
				cNetPlayerInfo.UserId = gameUserData.UserId;
				cNetPlayerInfo.Nickname = gameUserData.Nickname;
				cNetPlayerInfo.ProfileImg = gameUserData.ProfileImg;
				cNetPlayerInfo.CharacterId = gameUserData.CharIdx;
				cNetPlayerInfo.CharLevel = gameUserData.CharLevel;
				cNetPlayerInfo.CharType = gameUserData.CharType;
				cNetPlayerInfo.Team = gameUserData.Team;
				cNetPlayerInfo.Nation = gameUserData.Nation;
				m_PlayerInfo.Add(cNetPlayerInfo);
				if (cNetPlayerInfo.UserId == SingletonGO<UserAccount>.Instance.UserInfo.UserId)
				{
					myPlayerInfo = cNetPlayerInfo;
				}
			}
		}
		if (m_MathListViewController != null)
		{
			m_MathListViewController.UpdateRoomInfo(resUserInfo);
		}
		if (base.gameObject.activeSelf)
		{
			SettingRoom();
			CancelInvoke();
			SingletonGO<ViewControllerMGR>.Instance.StopRequestIndicator();
		}
	}

	/// <summary>
	/// Shows the per-slot panel for slot tIndex, which sits at entry tIndex + 2 because entries 0
	/// and 1 are the role panels.
	/// </summary>
	public void InputData(int tIndex)
	{
		m_UserSetting[tIndex + 2].SetActive(true);
	}

	/// <summary>
	/// Fills one slot. It shows the character-card icon and grade frame when ProfileImg is empty,
	/// or otherwise downloads the profile picture from a URL built from ProfileImg into a temp
	/// file. It then sets the ready or wait marker, the name, battle points, arena label and nation
	/// icon.
	/// </summary>
	private void SetUserIcon(int tIndex, CNetPlayerInfo playerinfo)
	{
		if (string.IsNullOrEmpty(playerinfo.ProfileImg))
		{
			m_UserItemDisplayInfolList[tIndex].SenderIcon.gameObject.SetActive(false);
			m_UserItemDisplayInfolList[tIndex].gradeSpriteBg.gameObject.SetActive(true);
			CCharCardInfo charCardInfoByIdx = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(playerinfo.CharacterId, true);
			if (charCardInfoByIdx != null)
			{
				m_UserItemDisplayInfolList[tIndex].gradeSprite.spriteName = "grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(charCardInfoByIdx.Grade).ToLower();
				m_UserItemDisplayInfolList[tIndex].gradeSpriteLine.spriteName = "img_character_frame_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(charCardInfoByIdx.Grade).ToLower();
				CostumeDataInfo costumeDataInfo = SingletonGO<TableMGR>.Instance.CostumeData.FindFromCostumeIdx(charCardInfoByIdx.CostumeIdx);
				if (costumeDataInfo != null)
				{
					string charIconStr = SingletonGO<TableMGR>.Instance.ResCostumeData.FindCharIconStrFromResCostumeIdxnGrade(costumeDataInfo.CostumeResIdx, (GradeIdx)costumeDataInfo.EquipGrade, costumeDataInfo.EquipType, (GradeIdx)charCardInfoByIdx.Grade);
					m_UserItemDisplayInfolList[tIndex].iconTexture.mainTexture = ComUtils.AssetBundles.GetCharacterIcon(charIconStr);
				}
			}
		}
		else
		{
			string url = $"https://graph.facebook.com/{playerinfo.ProfileImg}/picture?type=normal";
			string tempFullPath = ComUtils.GetTempFullPath(url, playerinfo.ProfileImg);
			m_UserItemDisplayInfolList[tIndex].SenderIcon.gameObject.SetActive(true);
			m_UserItemDisplayInfolList[tIndex].gradeSpriteBg.gameObject.SetActive(false);
			SingletonGO<NetworkMGR>.Instance.DownloadTexture(url, tempFullPath, m_UserItemDisplayInfolList[tIndex].SenderIcon);
		}
		// The master has no ready marker. A ready player in slot 0 keeps whatever marker was
		// there, while a waiting player gets the wait sprite in any slot.
		if (playerinfo.Master != 1)
		{
			if (playerinfo.Ready == 1)
			{
				if (tIndex != 0)
				{
					m_UserItemDisplayInfolList[tIndex].Adventure.spriteName = m_ReadySprite;
					m_UserItemDisplayInfolList[tIndex].AdventureLabel.color = new Color32(254, 20, 97, byte.MaxValue);
					m_UserItemDisplayInfolList[tIndex].AdventureLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 902);
				}
			}
			else
			{
				m_UserItemDisplayInfolList[tIndex].Adventure.spriteName = m_WaitSprite;
				m_UserItemDisplayInfolList[tIndex].AdventureLabel.color = new Color32(254, 20, 97, byte.MaxValue);
				m_UserItemDisplayInfolList[tIndex].AdventureLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 903);
			}
		}
		m_UserItemDisplayInfolList[tIndex].nameLabel.text = playerinfo.Nickname.ToString();
		m_UserItemDisplayInfolList[tIndex].BattlePointLabel.text = playerinfo.BattlePt.ToString();
		// The arena label comes from the PvP stage row for this chapter and the player's battle
		// points; a positive StageLV shows the prefix string plus the level, and otherwise the
		// row's own name string.
		CPvpChaperInfo pvPChapterNameByID = SingletonGO<TableMGR>.Instance.GetPvPChapterNameByID(m_ChapterId);
		CPvpStageInfo pvpStageInfoByChapterId = SingletonGO<TableMGR>.Instance.GetPvpStageInfoByChapterId(pvPChapterNameByID.ChapterID, playerinfo.BattlePt);
		int stageLV = pvpStageInfoByChapterId.StageLV;
		if (stageLV > 0)
		{
			m_UserItemDisplayInfolList[tIndex].ArenaNameLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 144) + pvpStageInfoByChapterId.StageLV;
		}
		else
		{
			m_UserItemDisplayInfolList[tIndex].ArenaNameLabel.text = SingletonGO<StrMGR>.Instance.GetString(pvpStageInfoByChapterId.NameStrIdx);
		}
		if (m_UserItemDisplayInfolList[tIndex].NationSprite != null)
		{
			CountryCodeData.CountryCodeInfo countryCodeInfo = SingletonGO<TableMGR>.Instance.CountryCodeData.FindFromNation(playerinfo.Nation);
			if (countryCodeInfo != null)
			{
				m_UserItemDisplayInfolList[tIndex].NationSprite.spriteName = countryCodeInfo.IconName;
			}
		}
		// InputData runs after the slot is filled; for the master in a four-player room,
		// HandsSetting then re-enables the team-2 panels the same way.
		InputData(tIndex);
	}

	/// <summary>
	/// Shows both map-size options as unselected, then highlights one: 7 selects index 3 and 9
	/// selects index 4. Any other value leaves both unselected.
	/// </summary>
	private void MapSizeSetting()
	{
		m_MatchDeSettingGameObject[3].SetActive(true);
		m_MatchDeSettingGameObject[4].SetActive(true);
		m_MatchSettingGameObject[3].SetActive(false);
		m_MatchSettingGameObject[4].SetActive(false);
		switch (m_MapSizeType)
		{
		case 7:
			m_MatchSettingGameObject[3].SetActive(true);
			m_MatchDeSettingGameObject[3].SetActive(false);
			break;
		case 9:
			m_MatchSettingGameObject[4].SetActive(true);
			m_MatchDeSettingGameObject[4].SetActive(false);
			break;
		}
	}

	/// <summary>
	/// Lays out slots for the current player count. Slots below m_HandsType show either a player or
	/// an empty placeholder, and slots above it show the select sprite. Four-player rooms get team
	/// labels, with slots 0 and 1 on one team and 2 and up on the other. The matching count option
	/// is highlighted.
	/// </summary>
	private void HandsSetting()
	{
		m_MatchSettingGameObject[0].SetActive(false);
		m_MatchSettingGameObject[1].SetActive(false);
		m_MatchSettingGameObject[2].SetActive(false);
		m_MatchDeSettingGameObject[0].SetActive(true);
		m_MatchDeSettingGameObject[1].SetActive(true);
		m_MatchDeSettingGameObject[2].SetActive(true);
		for (int i = 0; i < m_UserItemDisplayInfolList.Count; i++)
		{
			if (i < m_HandsType)
			{
				if (i < m_PlayerInfo.Count)
				{
					m_UserItemDisplayInfolList[i].wearLabel.gameObject.SetActive(false);
					m_UserItemDisplayInfolList[i].nameLabel.gameObject.SetActive(true);
					m_UserItemDisplayInfolList[i].Adventure.gameObject.SetActive(true);
					m_UserItemDisplayInfolList[i].gradeSpriteBg.gameObject.SetActive(true);
					if (m_UserItemDisplayInfolList[i].FXCollaboObj != null)
					{
						m_UserItemDisplayInfolList[i].FXCollaboObj.SetActive(true);
						m_UserItemDisplayInfolList[i].SenderSocialGrade.gameObject.SetActive(true);
						m_UserItemDisplayInfolList[i].SenderName.gameObject.SetActive(true);
					}
				}
				else
				{
					m_UserItemDisplayInfolList[i].wearLabel.gameObject.SetActive(true);
					m_UserItemDisplayInfolList[i].nameLabel.gameObject.SetActive(false);
					m_UserItemDisplayInfolList[i].Adventure.gameObject.SetActive(false);
					m_UserItemDisplayInfolList[i].gradeSpriteBg.gameObject.SetActive(false);
					if (m_UserItemDisplayInfolList[i].FXCollaboObj != null)
					{
						m_UserItemDisplayInfolList[i].FXCollaboObj.SetActive(false);
						m_UserItemDisplayInfolList[i].SenderSocialGrade.gameObject.SetActive(false);
						m_UserItemDisplayInfolList[i].SenderName.gameObject.SetActive(false);
					}
				}
				m_UserItemDisplayInfolList[i].wearSprite.gameObject.SetActive(true);
				m_UserItemDisplayInfolList[i].spriteSelect.gameObject.SetActive(false);
				// Slot triggers are hidden for other players in used slots; the local user's own
				// trigger is left in its current state.
				if (i != m_MyIndex)
				{
					m_UserItemDisplayInfolList[i].uiEventTrigger.gameObject.SetActive(false);
				}
			}
			else
			{
				m_UserItemDisplayInfolList[i].wearSprite.gameObject.SetActive(false);
				m_UserItemDisplayInfolList[i].spriteSelect.gameObject.SetActive(true);
			}
			// With fewer than four players there are no teams, so team switching is turned off and
			// the team labels are hidden.
			if (m_HandsType < 4)
			{
				m_IsTeamChange = false;
				m_UserItemDisplayInfolList[i].LeftTime.gameObject.SetActive(false);
			}
			else
			{
				if (i < 2)
				{
					m_UserItemDisplayInfolList[i].LeftTime.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 603);
				}
				else
				{
					m_UserItemDisplayInfolList[i].LeftTime.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 604);
					// Only the master gets the team-change text on slots 2 and up, and only
					// occupied ones get their slot panel back, which also makes m_IsTeamChange
					// true.
					if (m_IsMaster)
					{
						m_IsTeamChange = true;
						m_UserItemDisplayInfolList[i].MailInfo.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 338);
						if (i < m_PlayerInfo.Count)
						{
							m_UserSetting[i + 2].SetActive(true);
						}
					}
				}
				m_UserItemDisplayInfolList[i].LeftTime.gameObject.SetActive(true);
			}
			// Nation icons are hidden for every slot here, after SetUserIcon has set their
			// sprites.
			if (m_UserItemDisplayInfolList[i] != null && m_UserItemDisplayInfolList[i].NationSprite != null)
			{
				m_UserItemDisplayInfolList[i].NationSprite.gameObject.SetActive(false);
			}
		}
		switch (m_HandsType)
		{
		case 2:
			m_MatchSettingGameObject[0].SetActive(true);
			m_MatchDeSettingGameObject[0].SetActive(false);
			break;
		case 3:
			m_MatchSettingGameObject[1].SetActive(true);
			m_MatchDeSettingGameObject[1].SetActive(false);
			break;
		case 4:
			m_MatchSettingGameObject[2].SetActive(true);
			m_MatchDeSettingGameObject[2].SetActive(false);
			break;
		}
	}

	protected override void BackButton()
	{
		if (AllowBackKey)
		{
			OnClickCloseViewControll();
		}
	}

	/// <summary>
	/// Leaves the room. A ready non-master is blocked with a toast. Otherwise the room handlers are
	/// dropped and the exit depends on connection state: leave the game room and close the game
	/// client, leave the lobby, or remove the view at once.
	/// </summary>
	public void OnClickCloseViewControll()
	{
		if (myPlayerInfo != null && !m_IsMaster && myPlayerInfo.Ready == 1)
		{
			SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 845), 0, ToastType.toast_default, 2f);
			return;
		}
		UnityHelper.MonoSingleton<GameClient>.Instance.RemovePacketEventListener(ResponsePacketDefine.GAME_USER_INFO, SingletonGO<AppMGR>.Instance.ReceiveGameUserInfo);
		UnityHelper.MonoSingleton<GameClient>.Instance.RemovePacketEventListener(ResponsePacketDefine.GAME_READY_TO_GO, SingletonGO<AppMGR>.Instance.ReceiveReadyToGo);
		UnityHelper.MonoSingleton<GameClient>.Instance.RemovePacketEventListener(ResponsePacketDefine.GAME_ROOM_CONFIG_INFO, SingletonGO<AppMGR>.Instance.OnGameRoomConfigInfo);
		UnityHelper.MonoSingleton<GameClient>.Instance.RemovePacketEventListener(ResponsePacketDefine.GAME_ROOM_INFO, ReceiveRoomInfo);
		if (UnityHelper.MonoSingleton<LobbyClient>.Instance.IsEnterJoin && UnityHelper.MonoSingleton<GameClient>.Instance.IsEnterGame)
		{
			// While the game client is connected, a room-out request is sent and
			// ReceiveGameRoomOut runs on the reply; otherwise the close path starts at once with a
			// null packet.
			if (UnityHelper.MonoSingleton<GameClient>.Instance.State == GameClient.RequestState.Connect)
			{
				SingletonGO<ViewControllerMGR>.Instance.ShowRequestIndicator(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 675));
				UnityHelper.MonoSingleton<GameClient>.Instance.AddPacketEventListener(ResponsePacketDefine.GAME_ROOM_OUT, ReceiveGameRoomOut);
				PacketSend.GameRoomOut("FRIENDLY");
			}
			else
			{
				ReceiveGameRoomOut(null);
			}
		}
		else if (UnityHelper.MonoSingleton<LobbyClient>.Instance.IsEnterJoin)
		{
			SingletonGO<ViewControllerMGR>.Instance.ShowRequestIndicator(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 635));
			UnityHelper.MonoSingleton<LobbyClient>.Instance.SocketClient.AddPacketEventListener(ResponsePacketDefine.OUT_LOBBY, OnReceiveOutLobby);
			UnityHelper.Network.PacketSend.OutLobby(UnityHelper.MonoSingleton<LobbyClient>.Instance.SocketClient, UnityHelper.Network.RequestOutLobby.Create());
		}
		else if (UnityHelper.MonoSingleton<LobbyClient>.Instance.SocketClient.Connected)
		{
			UnityHelper.MonoSingleton<LobbyClient>.Instance.IsEnterJoin = true;
			OnClickCloseViewControll();
		}
		else
		{
			SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this);
		}
	}

	/// <summary>
	/// Handles the room-out reply, and also runs directly with null. It removes itself, drops the
	/// error listeners, shows an indicator and closes the game client. The close event then
	/// continues in OnGameServerClose.
	/// </summary>
	private void ReceiveGameRoomOut(PacketEvent packetEvent)
	{
		UnityHelper.MonoSingleton<GameClient>.Instance.RemovePacketEventListener(ResponsePacketDefine.GAME_ROOM_OUT, ReceiveGameRoomOut);
		UnityHelper.MonoSingleton<GameClient>.Instance.OnErrorEvent.RemoveAllListeners();
		SingletonGO<ViewControllerMGR>.Instance.ShowRequestIndicator(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 674));
		UnityHelper.MonoSingleton<GameClient>.Instance.OnCloseEvent.AddListener(OnGameServerClose);
		UnityHelper.MonoSingleton<GameClient>.Instance.Close();
	}

	/// <summary>
	/// Removes itself so a later close does not run it again. If the lobby session is still joined
	/// it finishes through OnLobbyServerClose; otherwise it clears both flags and removes the view
	/// itself.
	/// </summary>
	private void OnGameServerClose()
	{
		UnityHelper.MonoSingleton<GameClient>.Instance.OnCloseEvent.RemoveListener(OnGameServerClose);
		if (UnityHelper.MonoSingleton<LobbyClient>.Instance.IsEnterJoin)
		{
			SingletonGO<ViewControllerMGR>.Instance.ShowRequestIndicator(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 633));
			OnLobbyServerClose();
		}
		else
		{
			UnityHelper.MonoSingleton<LobbyClient>.Instance.IsEnterJoin = false;
			UnityHelper.MonoSingleton<GameClient>.Instance.IsEnterGame = false;
			SingletonGO<ViewControllerMGR>.Instance.StopRequestIndicator();
			SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this);
		}
	}

	private void OnLobbyServerClose()
	{
		UnityHelper.MonoSingleton<LobbyClient>.Instance.IsEnterJoin = false;
		UnityHelper.MonoSingleton<GameClient>.Instance.IsEnterGame = false;
		SingletonGO<ViewControllerMGR>.Instance.StopRequestIndicator();
		SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this);
	}

	/// <summary>
	/// A Result other than 1 shows an error popup and leaves the screen open. On success the
	/// indicator stays up while the lobby socket is connected; otherwise the flags are cleared and
	/// the view is removed.
	/// </summary>
	private void OnReceiveOutLobby(UnityHelper.Network.PacketEvent packetEvent)
	{
		UnityHelper.Network.ResponseOutLobby responseOutLobby = packetEvent.Create<UnityHelper.Network.ResponseOutLobby>();
		UnityHelper.MonoSingleton<LobbyClient>.Instance.SocketClient.RemovePacketEventListener(ResponsePacketDefine.OUT_LOBBY, OnReceiveOutLobby);
		SingletonGO<ViewControllerMGR>.Instance.StopRequestIndicator();
		if (responseOutLobby.Result != 1)
		{
			SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopup(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 626), SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 634), delegate
			{
			});
		}
		else if (UnityHelper.MonoSingleton<LobbyClient>.Instance.Connected)
		{
			SingletonGO<ViewControllerMGR>.Instance.ShowRequestIndicator(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 633));
		}
		else
		{
			UnityHelper.MonoSingleton<LobbyClient>.Instance.IsEnterJoin = false;
			UnityHelper.MonoSingleton<GameClient>.Instance.IsEnterGame = false;
			SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this);
		}
	}

	/// <summary>
	/// A count below the number of players already present is ignored; for example with 3 players
	/// in the room, choosing 2 does nothing.
	/// </summary>
	public void OnClickSetHandsType(int tHandsType)
	{
		if (tHandsType >= m_PlayerInfo.Count)
		{
			m_HandsType = tHandsType;
			HandsSetting();
			SendInfo(100, -1L, "CHAPTER_WORLDHERO", m_MapIdx, m_StageLevel, m_MapSizeType, m_HandsType);
		}
	}

	public void OnClickSetMapSize(int tMapSize)
	{
		m_MapSizeType = tMapSize;
		MapSizeSetting();
		SendInfo(100, -1L, "CHAPTER_WORLDHERO", m_MapIdx, m_StageLevel, m_MapSizeType, m_HandsType);
	}

	/// <summary>
	/// Toggles the given object locally, then sends update type 102 with the current settings.
	/// </summary>
	public void OnClickReady(GameObject Pressed)
	{
		if (Pressed.activeSelf)
		{
			Pressed.SetActive(false);
		}
		else
		{
			Pressed.SetActive(true);
		}
		SendInfo(102, -1L, "CHAPTER_WORLDHERO", m_MapIdx, m_StageLevel, m_MapSizeType, m_HandsType);
	}

	/// <summary>
	/// In team mode, tapping another player's slot sends update type 101 with that player's id; any
	/// other tap loads the deck list and opens the deck screen.
	/// </summary>
	public void OnClickDeckSetting(int tIndex)
	{
		if (m_IsTeamChange && tIndex != m_MyIndex)
		{
			SendInfo(101, m_PlayerInfo[tIndex].UserId, "CHAPTER_WORLDHERO", m_MapIdx, m_StageLevel, m_MapSizeType, m_HandsType);
		}
		else
		{
			WebRequest.UserDeckList(ResponseUserDeckList);
		}
	}

	private void ResponseUserDeckList(WebResponse.ResponseData response)
	{
		if (response.Success)
		{
			Dictionary<string, object> intent = new Dictionary<string, object>();
			intent.Add("FriendlyMatch", true);
			SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(AssetBundlePathes.Ui_Prefab_Lobby, "panel(lobby_ui_pvp_menu_character_deck_info_popup)", GameCommon.m_UiCenter, intent, CheckReturnCallBack, null, false);
		}
	}

	/// <summary>
	/// Handles the deck screen's return. It skips the next CreateContents setup, and either leaves
	/// the room for the character screen, passes a deck-change result to this screen's own caller,
	/// or sends update type 103 when "return_pvp_character_deck" is present.
	/// </summary>
	private void CheckReturnCallBack(Dictionary<string, object> dic)
	{
		m_IsCreatContent = false;
		if (dic != null)
		{
			if (dic.ContainsKey("return_character_menu_direct"))
			{
				bool isDirect = (bool)dic["return_character_menu_direct"];
				if (isDirect)
				{
					m_IsCharacterDirect = true;
					OnClickCloseViewControll();
				}
			}
			else if (dic.ContainsKey("return_character_deck_change"))
			{
				Dictionary<string, object> intentReturn = new Dictionary<string, object>();
				intentReturn.Add("return_character_change", true);
				intentReturn.Add("return_nonview_change", true);
				IntentReturn = intentReturn;
				if (OnIntentResultCallBack != null)
				{
					OnIntentResultCallBack(intentReturn);
				}
			}
			if (dic.ContainsKey("return_pvp_character_deck"))
			{
				SendInfo(103, -1L, "CHAPTER_WORLDHERO", m_MapIdx, m_StageLevel, m_MapSizeType, m_HandsType);
			}
			Intent = null;
		}
	}

	private void ChangeTeam(int tIndex)
	{
		m_UserItemDisplayInfolList[tIndex].LeftTime.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 603);
	}

	/// <summary>
	/// Fetches candidate players for this room's server and index; the reply opens the invite
	/// popup.
	/// </summary>
	public void OnClickInvite()
	{
		WebRequest.BattlePlayerList(m_ServerId, m_RoomIdx, ResponseBattlePlayerList);
	}

	private void ResponseBattlePlayerList(WebResponse.ResponseData response)
	{
		if (response.Success)
		{
			WebResponseFriendlyMatchInviteList webResponseFriendlyMatchInviteList = WebResponseFriendlyMatchInviteList.Create(response);
			Dictionary<string, object> intent = new Dictionary<string, object>();
			List<FriendlyMatchFriendList> current = webResponseFriendlyMatchInviteList.Value.current;
			List<long> roomUserIds = new List<long>();
			// Removes players already in the room from the candidate list and collects their ids.
			// The j-- makes the loop re-check the element that shifted into the removed position,
			// so duplicate entries for the same user are all removed.
			for (int i = 0; i < m_PlayerInfo.Count; i++)
			{
				for (int j = 0; j < current.Count; j++)
				{
					if (m_PlayerInfo[i].UserId == current[j].UserId)
					{
						current.Remove(current[j]);
						j--;
					}
				}
				roomUserIds.Add(m_PlayerInfo[i].UserId);
			}
			intent.Add("FriendList", current);
			intent.Add("ServerId", m_ServerId);
			intent.Add("RoomKey", m_RoomKey);
			intent.Add("RoomId", m_RoomIdx);
			intent.Add("RoomFriendList", roomUserIds);
			// The popup is kept so ReceiveRoomInfo can forward room updates to it until
			// RequestCheckReturnCallBack clears the reference.
			m_MathListViewController = (SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(AssetBundlePathes.Ui_Prefab_Lobby, "panel(lobby_ui_friendlist_popup)", GameCommon.m_UiCenter, intent, RequestCheckReturnCallBack, null, false) as LobbyUI_FriendlyMatchList);
		}
	}

	private void RequestCheckReturnCallBack(Dictionary<string, object> dic)
	{
		m_MathListViewController = null;
	}

	/// <summary>
	/// Only the master can kick, and only a slot that holds a player. The kick request is sent only
	/// when the confirmation popup is accepted.
	/// </summary>
	public void OnClickKickUser(int tUser)
	{
		if (tUser < m_PlayerInfo.Count && m_IsMaster)
		{
			long kickUserId = m_PlayerInfo[tUser].UserId;
			string nickname = m_PlayerInfo[tUser].Nickname;
			UI_CommonPopup.DelOk ok = delegate
			{
				PacketSend.ReqFriendlyRoomKickUser(kickUserId);
			};
			UI_CommonPopup.DelCancel cancel = delegate
			{
			};
			string message = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 809), nickname);
			SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut(string.Empty, message, ok, cancel, null, null, null, string.Empty, string.Empty);
			// Drops the top menu two levels below this panel while the kick popup is shown.
			LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(RootView.GetComponent<UIPanel>().depth - 2);
		}
	}

	/// <summary>
	/// Answers the server's ready check with a ready request; the listener is registered in
	/// CreateContents.
	/// </summary>
	private void ReceiveAreYouReady(PacketEvent packetEvent)
	{
		PacketSend.ReqAreyouReady();
	}

	/// <summary>
	/// The indicator is stopped after 5 seconds by InvokeAreYouReady unless ReceiveRoomInfo or
	/// OnDestroy cancels the Invoke first.
	/// </summary>
	public void OnClickPlay()
	{
		SingletonGO<ViewControllerMGR>.Instance.ShowRequestIndicator(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 677));
		Invoke("InvokeAreYouReady", 5f);
		UnityHelper.MonoSingleton<SoundManager>.Instance.PlaySound("PVP_START", SoundInfoData.SoundType.FX);
		PacketSend.ReqFriendlyRoomStart(m_RoomIdx, m_ChapterId, m_StageLevel, m_MapSizeType, m_HandsType);
	}

	private void InvokeAreYouReady()
	{
		SingletonGO<ViewControllerMGR>.Instance.StopRequestIndicator();
	}

	public void OnClickArrowLeft()
	{
		if (coroutineSelectMap == null)
		{
			coroutineSelectMap = StartCoroutine(SelectPreviousMap());
		}
	}

	public void OnClickArrowRight()
	{
		if (coroutineSelectMap == null)
		{
			coroutineSelectMap = StartCoroutine(SelectNextMap());
		}
	}

	/// <summary>
	/// Steps back one map, wrapping from 1 to the last entry of SocialMapInfoData. It then keeps
	/// coroutineSelectMap set for 0.1 seconds so rapid clicks are dropped.
	/// </summary>
	private IEnumerator SelectPreviousMap()
	{
		int previousStageLevel = m_StageLevel - 1;
		if (previousStageLevel < 1)
		{
			previousStageLevel = SingletonGO<TableMGR>.Instance.SocialMapInfoData.Value.Count;
		}
		SelectMap(previousStageLevel);
		yield return new WaitForSeconds(0.1f);
		coroutineSelectMap = null;
	}

	/// <summary>
	/// Steps forward one map, wrapping from the last entry of SocialMapInfoData back to 1, with the
	/// same 0.1-second click guard.
	/// </summary>
	private IEnumerator SelectNextMap()
	{
		int nextStageLevel = m_StageLevel + 1;
		if (nextStageLevel > SingletonGO<TableMGR>.Instance.SocialMapInfoData.Value.Count)
		{
			nextStageLevel = 1;
		}
		SelectMap(nextStageLevel);
		yield return new WaitForSeconds(0.1f);
		coroutineSelectMap = null;
	}

	/// <summary>
	/// Stores the new level, looks up its map index, redraws the map panel and sends update type
	/// 100 with the new map and level.
	/// </summary>
	private void SelectMap(int stageLevel)
	{
		m_StageLevel = stageLevel;
		SingletonGO<ViewControllerMGR>.Instance.ShowRequestIndicator(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 686));
		m_MapIdx = SingletonGO<TableMGR>.Instance.SocialMapInfoData.FindFromSocialMapIdx(m_StageLevel).MapIdx;
		SetStageInfoSetting();
		SendInfo(100, -1L, "CHAPTER_WORLDHERO", m_MapIdx, m_StageLevel, m_MapSizeType, m_HandsType);
	}

	/// <summary>
	/// Reads entry m_StageLevel - 1 from the three parallel lists; for example level 1 shows the
	/// first table row's icon, name and description.
	/// </summary>
	private void SetStageInfoSetting()
	{
		int index = m_StageLevel - 1;
		Texture mainTexture = MapTextureList[index];
		m_MapTexture.mainTexture = mainTexture;
		int strIdx = MapNameList[index];
		string mapName = SingletonGO<StrMGR>.Instance.GetString(strIdx);
		m_MapLabel.text = $"[FFD52DFF]{mapName}[-]";
		strIdx = MapDescList[index];
		m_DescLabel.text = SingletonGO<StrMGR>.Instance.GetString(strIdx);
	}

	/// <summary>
	/// Reacts only when the kicked user id in the packet is the local user's. It then shows a
	/// toast, removes the room handlers and closes the screen through KickedOut.
	/// </summary>
	private void KickedResponse(PacketEvent packetEvent)
	{
		long longValue = packetEvent.GetLongValue("UserId");
		if (SingletonGO<UserAccount>.Instance.UserInfo.UserId == longValue)
		{
			SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 842), 0, ToastType.toast_default, 3f);
			UnityHelper.MonoSingleton<GameClient>.Instance.RemovePacketEventListener(ResponsePacketDefine.GAME_USER_INFO, SingletonGO<AppMGR>.Instance.ReceiveGameUserInfo);
			UnityHelper.MonoSingleton<GameClient>.Instance.RemovePacketEventListener(ResponsePacketDefine.GAME_READY_TO_GO, SingletonGO<AppMGR>.Instance.ReceiveReadyToGo);
			UnityHelper.MonoSingleton<GameClient>.Instance.RemovePacketEventListener(ResponsePacketDefine.GAME_ROOM_CONFIG_INFO, SingletonGO<AppMGR>.Instance.OnGameRoomConfigInfo);
			UnityHelper.MonoSingleton<GameClient>.Instance.RemovePacketEventListener(ResponsePacketDefine.GAME_ROOM_INFO, ReceiveRoomInfo);
			SingletonGO<ViewControllerMGR>.Instance.StopRequestIndicator();
			KickedOut();
		}
	}

	/// <summary>
	/// Both outcomes clear the pending friend id; a failed response also leaves the screen through
	/// BackButton.
	/// </summary>
	private void ResponseBattleInvitePlayer(WebResponse.ResponseData response)
	{
		if (response.Success)
		{
			m_FriendUserId = 0L;
		}
		else
		{
			m_FriendUserId = 0L;
			BackButton();
		}
	}

	/// <summary>
	/// Forwards the room update unchanged; every caller in this class passes "CHAPTER_WORLDHERO" as
	/// the chapter id.
	/// </summary>
	public void SendInfo(int updatetype, long changeuserid, string chpaterid, int mapidx, int stagelevel, int mapsize, int usersize)
	{
		PacketSend.ReqFriendlyRoomInfoUpdate(updatetype, changeuserid, chpaterid, mapidx, stagelevel, mapsize, usersize);
	}

	/// <summary>
	/// Removes the room handlers and the view without sending any leave request or changing the
	/// join and game flags.
	/// </summary>
	private void KickedOut()
	{
		UnityHelper.MonoSingleton<GameClient>.Instance.RemovePacketEventListener(ResponsePacketDefine.GAME_USER_INFO, SingletonGO<AppMGR>.Instance.ReceiveGameUserInfo);
		UnityHelper.MonoSingleton<GameClient>.Instance.RemovePacketEventListener(ResponsePacketDefine.GAME_READY_TO_GO, SingletonGO<AppMGR>.Instance.ReceiveReadyToGo);
		UnityHelper.MonoSingleton<GameClient>.Instance.RemovePacketEventListener(ResponsePacketDefine.GAME_ROOM_CONFIG_INFO, SingletonGO<AppMGR>.Instance.OnGameRoomConfigInfo);
		UnityHelper.MonoSingleton<GameClient>.Instance.RemovePacketEventListener(ResponsePacketDefine.GAME_ROOM_INFO, ReceiveRoomInfo);
		SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this);
	}
}
