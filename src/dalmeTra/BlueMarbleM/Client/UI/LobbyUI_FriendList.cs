/*
 * Drives the lobby's friend screen. It fetches the friend list from the web server and shows
 * either game friends or SNS (Facebook) friends in one recycled scroll list. Each row's buttons
 * are wired to balloon sending, friend requests, profile viewing and friendly-match invites. Most
 * web calls follow a lock-and-callback pattern: the click handler sets UICamera.ignoreAllEvents
 * and clears AllowBackKey, and the matching callback restores both. A friendly match walks a chain
 * of socket handlers, each registering the next, filling m_MatchSettingDic until the match panel
 * opens and takes over the game-server listeners. Facebook linking runs a similar chain of
 * one-shot FacebookManager callbacks that ends in a new friend-list request.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityHelper.Network;
using static NetworkCommon;
using DG.Tweening;

namespace dalmeTra.BlueMarbleM.Client.UI
{
/// <summary>
/// m_ToggleIdx selects which of the two friend lists the sort buttons, refreshes and management
/// button act on (0 for game friends, 1 for SNS friends), and m_IsCreatContents decides whether
/// CreateContents fetches and rebuilds the list or only resets the camera.
/// </summary>
public sealed class LobbyUI_FriendList : ViewController
{
	[SerializeField]
	private GameObject friendInviteObject;
	[SerializeField]
	private GameObject disableFacebookObject;

	[SerializeField]
	public UILabel m_FriendsRequestCountLabel;
	[SerializeField]
	public GameObject m_RequestFriendButton;

	[SerializeField]
	public List<UILabel> m_UILabelList = new List<UILabel>();
	[SerializeField]
	public List<UIToggle> m_ToggleList = new List<UIToggle>();
	/// <summary>
	/// Digit labels for the friend event counter, most significant digit first; FriendListCallBack
	/// writes indexes 2 down to 0, so three labels are read.
	/// </summary>
	[SerializeField]
	public List<UILabel> m_FriendCountList = new List<UILabel> ();

	[SerializeField]
	public UIRecycleListScroll m_RecycleFriendList;
	[SerializeField]
	public BoxCollider m_RecycleFriendListCol;

	[SerializeField]
	public Transform m_DeckInfoTransform;

	[SerializeField]
	public GameObject m_BatchBg;
	[SerializeField]
	public Transform m_SelectTrans;
	/// <summary>
	/// Sort menu labels: index 0 is the header that shows the current order, and indexes 1 to 3 are
	/// the on/off, arena and nickname choices whose text and y position the OnClickBatch handlers
	/// copy into the header and selection marker.
	/// </summary>
	[SerializeField]
	public List<UILabel> m_BatchLabelList;
	[SerializeField]
	public UILabel m_ZeroFriendList;
	[SerializeField]
	public UILabel m_ZeroFriendButtonLabel;
	[SerializeField]
	public GameObject m_FBConnect;
	[SerializeField]
	public GameObject m_FBDisConnect;
	[SerializeField]
	public GameObject m_BatchObj;
	[SerializeField]
	public GameObject m_SendBalloonDisableObj;
	[SerializeField]
	public UISprite m_SendBalloonAllObj;
	[SerializeField]
	public BoxCollider m_SendBalloonAllCol;

	[SerializeField]
	public UILabel m_MarbleGemCntLabel;

	[SerializeField]
	public GameObject FaceBookAppRequestObj;
	[SerializeField]
	public GameObject MobileInvite;
	[SerializeField]
	public GameObject FacebookInvite;

	[SerializeField]
	public UILabel m_ResetTimeLabel;


	/// <summary>
	/// Not read or written anywhere in this class; the displayed lists are m_MarbleFriendList and
	/// m_SNSFriendList.
	/// </summary>
	[HideInInspector]
	public List<Friend> m_FriendList = new List<Friend> ();

	/// <summary>
	/// Taken from UserAccount in FriendListCallBack and then sorted and edited in place, so changes
	/// here are made on the list UserAccount holds.
	/// </summary>
	private List<Friend> m_MarbleFriendList = new List<Friend>();
	private List<Friend> m_SNSFriendList = new List<Friend>();
	private string m_NickName = string.Empty;
	/// <summary>
	/// Settings gathered for the friendly-match panel: the invited friend from RequestMatch, room
	/// keys from ReceiveJoinGame, and map and player data from ReceiveRoomInfo. CreateRoomInstance
	/// waits for RoomKey and PlayerInfo, and CheckCallBack empties it.
	/// </summary>
	private Dictionary<string,object> m_MatchSettingDic = new Dictionary<string, object>();

	/// <summary>
	/// These four lists are parallel: index i in each holds one part of the same row that is on
	/// balloon cooldown. Update restores them all together and clears them together, so they must
	/// always be added to as a group.
	/// </summary>
	private List<GameObject> m_BalloonDisableList = new List<GameObject>();
	private List<GameObject> m_BalloonLeftTimeCheckList = new List<GameObject>();
	private List<GameObject> m_BalloonLeftTimeSpriteBGList = new List<GameObject>();
	private List<GameObject> m_BalloonLeftTimeArrowList = new List<GameObject>();
	/// <summary>
	/// Parts of the row whose balloon request is in flight, saved by SendBalloon and consumed by
	/// BalloonCallback when the reply arrives.
	/// </summary>
	private GameObject m_BalloonTargetArrow;
	private GameObject m_BalloonTargetDisable;
	private GameObject m_BalloonTargetCheck;
	private GameObject m_BalloonTargetBGSprite;
	/// <summary>
	/// When true, CreateContents fetches or applies a friend list. It is set false before opening a
	/// child view or after a failed fetch, and set back to true by the paths that want the next
	/// CreateContents call to refetch.
	/// </summary>
	private bool m_IsCreatContents = true;
	private string m_TargetNickName = string.Empty;

	/// <summary>
	/// Parts of the row of the friend last asked for a match, kept so the match replies can change
	/// that row's look after the request returns.
	/// </summary>
	private GameObject m_TargetMatchReject;
	private GameObject m_TargetMatchDisable;
	private UIFriendDisplayInfo targetFriendInfo;
	private Friend targetFriend;
	private UILabel m_TargetMatchLabel;
	/// <summary>
	/// Limits the Facebook-link toast in FriendList to once until FaceBookLogOut sets this back to
	/// true.
	/// </summary>
	private bool m_IsFirst = true;

	/// <summary>
	/// One countdown shared by every row on balloon cooldown, in whole seconds; Update restores all
	/// tracked rows together when it reaches zero.
	/// </summary>
	private int m_BalloonLeftTime;
	/// <summary>
	/// Fractional seconds accumulated by Update; each full second removed from it takes one second
	/// off m_BalloonLeftTime.
	/// </summary>
	private float m_Time;
	private int m_Roomidx;
	private LobbyUI_FriendlyMatch m_FriendlyMatch = null;
	/// <summary>
	/// Set while a match request is pending. RequestMatch ignores clicks while it is set, and every
	/// reply, error and popup path clears it again.
	/// </summary>
	private bool m_IsClickRequestMatchBtn;

	private LobbyUI_PlayerDeckInfo m_ChildViewComtroller;
	private int m_ToggleIdx = 0;
	private Coroutine waitLobbyConnectCoroutine=null;
	private UISprite m_TargetSnsSprite;
	private long m_TargetId;
	/// <summary>
	/// Number of invites already sent today, taken from the server; OnClickFBAppRequest blocks new
	/// invites at 20 or more.
	/// </summary>
	private int m_FriendTodayCount;

	/// <summary>
	/// Reused for every event popup; SNSFriendEventCallBack clears it after each use so the next
	/// Add of the same key does not throw.
	/// </summary>
	private Dictionary<string,object> m_dic = new Dictionary<string, object>();
	/// <summary>
	/// Copied from UserAccount.FriendAlert in CreateContents. When set, the lobby and game joins
	/// use the stored invite's server, room and room key instead of creating a new room.
	/// </summary>
	private bool inviteAlert = false;


	private void Start()
	{
		// 리셋 시간.
		DateTime ServerTime = SingletonGO<UserAccount>.Instance.m_ServerTime;
		// The difference between device time and server time, in seconds, used to move the
		// server's midnight into device time.
		double seconds = (DateTime.Now - ServerTime).TotalSeconds;

		DateTime currentResetFirst = new DateTime(ServerTime.Year, ServerTime.Month, ServerTime.Day, 0, 0, 0);
		// Server-day midnight shifted by the offset gives the device-clock time of the daily
		// reset.
		DateTime currentServerFirst = currentResetFirst.AddSeconds(seconds);
		// 서버시간을 현재시간에 더해서 1시간이 넘어가지 않도록 보정
		if(currentServerFirst.Minute > 57)
		{
			// Rounds a reset that lands a few minutes before the hour up to that hour. For
			// example, an offset of 9h58m30s gives 09:58:30; minute 58 is above 57, so 2 minutes
			// are added, giving 10:00:30, and the label shows hour 10.
			currentServerFirst = currentServerFirst.AddMinutes(60 - currentServerFirst.Minute);
		}
		m_ResetTimeLabel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 145), currentServerFirst.Hour);

		// The reward count comes from the table row with reward index 100001 and is shown as the
		// gem count for accepted invites.
		int rewardSubType = SingletonGO<TableMGR>.Instance.FBAcceptUARewardInfoData.GetRewardCntFromRewardIdx(100001).RewardCnt;
		m_MarbleGemCntLabel.text = rewardSubType.ToString ();

		// Highlights the on/off choice and sets the header text, matching the on/off order that
		// FriendListCallBack applies to both lists.
		m_BatchLabelList[1].gradientBottom = ComUtils.SelectedSortType_LabelColor ();
		m_BatchLabelList [0].text = SingletonGO<StrMGR>.Instance.GetString (Category.OUTGAMEUI, 454);
		// top 메뉴 업데이트
		LobbyUI_TopMenu TopMenu = LobbySceneController.Instance.m_LobbyUITopMenu;
		// Hides the top menu's waiting-friend indicator and pauses its tween, and also hides the
		// new-social marker, because this screen is now showing that content.
		if(TopMenu.m_WaitFriend.gameObject.activeSelf)
		{
			TopMenu.m_WaitFriend.gameObject.SetActive(false);
			TopMenu.m_WaitFriend.DOPause();
		}

		TopMenu.m_NewSocialEvent.SetActive(false);

		// OneStore builds hide the invite object and the SNS tab and show the Facebook-disabled
		// object. Other markets show the app-request object instead.
		if (AppSettings.Instance.currentBuildSettings.market == AppSettings.eMarketKind.OneStore) {
			if (friendInviteObject != null) {
				friendInviteObject.SetActive (false);
			}

			if (m_ToggleList.Count > 1) {
				m_ToggleList [1].gameObject.SetActive (false);
			}

			disableFacebookObject.SetActive (true);
			FaceBookAppRequestObj.SetActive (false);

		} else {
		
			friendInviteObject.SetActive (false);
			FaceBookAppRequestObj.SetActive (true);

		}

		// Runs after both market branches, so the SNS tab is hidden and only the mobile invite is
		// shown whatever the market.
		MobileInvite.SetActive (true);
		FacebookInvite.SetActive (false);
		m_ToggleList [1].gameObject.SetActive (false);

	}

	/// <summary>
	/// 삭제 시 http 리퀘스트 콜백 해제
	/// </summary>
	private void OnDestroy()
	{
		// Removes the game-server handlers that ReceiveConnectGame registered, and the lobby
		// battle-possible handler that RequestMatch registered, so the packet dispatchers no
		// longer call into this destroyed view.
		if(GameClient.Instance != null)
		{
			GameClient.Instance.RemovePacketEventListener((ResponsePacketDefine.ERROR_COMMON),OnCommonServerError);
			GameClient.Instance.RemovePacketEventListener((ResponsePacketDefine.ERROR_CONNECT),OnConnectServerError);
			GameClient.Instance.RemovePacketEventListener((ResponsePacketDefine.ERROR_RECONNECT),OnReconnectServerError);
			GameClient.Instance.RemovePacketEventListener((ResponsePacketDefine.JOIN_GAME_RESULT),ReceiveJoinGameResult);
			GameClient.Instance.RemovePacketEventListener((ResponsePacketDefine.JOIN_GAME),ReceiveJoinGame);
			GameClient.Instance.RemovePacketEventListener((ResponsePacketDefine.PING),ReceivePing);
			GameClient.Instance.RemovePacketEventListener((ResponsePacketDefine.GAME_ROOM_INFO),ReceiveRoomInfo);
			LobbyClient.Instance.RemovePacketEventListener((ResponsePacketDefine.FRIEND_BATTLE_POSSIBLE),ResponseFriendBattlePossible);
		}
	}

	public override void OnCreate(string assetName)
	{
		base.OnCreate(assetName);
		// Shows the live-operation popup for social linking as soon as the view is created.
		IGAWorksManager.Instance.ShowPopUp(IGAWorksManager.LiveOperation.LinkSocial);

		if(LobbySceneController.Instance.IsUseEarth3D())
		{
			// Hides the first two children of the 3D earth while this view is open;
			// DestroyContents shows them again.
			LobbySceneController.Instance.Earth.transform.GetChild(0).gameObject.SetActive (false);
			LobbySceneController.Instance.Earth.transform.GetChild(1).gameObject.SetActive (false);
		}

	}

	/// <summary>
	/// Friend List Callback
	/// </summary>
	public override void CreateContents()
	{
		// Moves the main camera to the friend-screen pose. This runs on every call, even when
		// m_IsCreatContents is false.
		LobbySceneController.Instance.m_MainCameraSet.transform.localPosition = new Vector3(0,2.5f,20);
		LobbySceneController.Instance.m_MainCameraSet.transform.localEulerAngles = new Vector3(0,180,0);

		if (m_IsCreatContents == true) {
			AllowBackKey = true;
			LobbySceneController.Instance.m_LobbyUITopMenu.UpdateToggleTopMenu(true);
			if (Intent != null) {
				// A response passed in by the opener is applied directly, and Intent is cleared so
				// that a later CreateContents call with the flag set fetches again instead of
				// reusing it.
				if (Intent.ContainsKey ("Response")) {
					WebResponse.ResponseData response = Intent ["Response"] as WebResponse.ResponseData;
					FriendListCallBack (response);
					Intent = null;
				}
			} else {
				// Input and the back key stay locked until FriendListCallBack runs, on success or
				// failure.
				UICamera.ignoreAllEvents = true;
				AllowBackKey = false;
				// With Facebook friends loaded, the request carries the user's Facebook id,
				// profile URL and friend list so the server can match SNS friends; otherwise empty
				// values are sent and only game friends come back.
				if (FacebookManager.Instance.UserFriends != null) {
					Facebook.UserInfo userInfo = FacebookManager.Instance.UserInfo;
					WebRequest.FriendList (FriendListCallBack,
						userInfo.Id, userInfo.GetProfileUrl (Facebook.UserInfo.ProfileImageSize.Normal), FacebookManager.Instance.UserFriends);
				} else {
					WebRequest.FriendList (FriendListCallBack,
						string.Empty, string.Empty, null);
				}
			}

			// The flag is read once and cleared, so a pending friendly-match invite starts
			// OnClickFriendlyMatch only on the first build after it arrives.
			inviteAlert = SingletonGO<UserAccount>.Instance.FriendAlert;
			SingletonGO<UserAccount>.Instance.FriendAlert = false;
			if(inviteAlert)
			{
				OnClickFriendlyMatch();
			}
			UnityHelper.MonoSingleton<AnalyticsManager>.Instance.EnterSocial();
		}
		// Hides the lobby model on every call, whatever the flag.
		LobbySceneController.Instance.SetLobbyModelEnable (false, true);

	}

	/// <summary>
	/// UI 파괴
	/// </summary>
	public override void DestroyContents()
	{
		// Undoes what OnCreate and CreateContents changed in the scene: hides the social object
		// and shows the earth children again.
		LobbySceneController.Instance.m_SocialObj.SetActive (false);
		if (LobbySceneController.Instance.IsUseEarth3D ()) {
			LobbySceneController.Instance.Earth.transform.GetChild(0).gameObject.SetActive (true);
			LobbySceneController.Instance.Earth.transform.GetChild(1).gameObject.SetActive (true);
		}
		// If a friend's deck view was opened from here, it is closed through its own back button.
		// The flag is cleared first so the list is not refetched while that happens.
		if (m_ChildViewComtroller != null) {
			m_IsCreatContents = false;
			m_ChildViewComtroller.OnClickBackButton ();
		}

		Dictionary<string, object> _dic = new Dictionary<string, object> ();
		_dic.Add ("returnfriendlist", true);	//메인 UI에서 점프궈주는 역할
		IntentReturn = _dic;
	}

	/// <summary>
	/// 유저 정보창 삭제
	/// </summary>
	private void DestroyWindow()
	{
		// Removes this view from the view-controller manager; BackButton routes this through the
		// scene controller.
		SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this);
	}

	/// <summary>
	/// 백 버튼
	/// </summary>
	protected override void BackButton()
	{
		if(AllowBackKey == true)
		{
			// Stores DestroyWindow as the scene controller's pending method before ChangeWindow is
			// called. Nothing happens while AllowBackKey is false, which is how the lock pattern
			// blocks back navigation during web calls.
			LobbySceneController.Instance.m_VoidMethod = DestroyWindow;
			LobbySceneController.Instance.ChangeWindow ();
		}
	}

	/// <summary>
	/// 친구 리스트 갱신
	/// </summary>
	/// <param name="response">Response.</param>
	private void FriendListCallBack(WebResponse.ResponseData response)
	{
		if (response.Success == true) {

		
			// Parses the counts for badges and the today-invite count. The friend lists themselves
			// are read afterwards from UserAccount.
			WebResponseFriendList friendListInfo = WebResponseFriendList.Create (response);
			if (friendListInfo == null)
			{
				Debug.LogError("LobbyUI_FriendList.FriendListCallBack() : FriendListInfo is null!");
			}

			int friendRequestCount = friendListInfo.FriendsRequestCount;
			int friendEventCount = friendListInfo.FriendsEventCount;
			m_FriendTodayCount = friendListInfo.FriendTodayCount;

			if (m_FriendCountList == null)
			{
				Debug.LogError("LobbyUI_FriendList.FriendListCallBack() : m_FriendCountList is null!");
			}

			if (m_FriendCountList.Count < 2)
			{
				Debug.LogError("LobbyUI_FriendList.FriendListCallBack() : m_FriendCountList count less than 2!");
			}
			// Writes the last three decimal digits of the event count, lowest digit into index 2.
			// For example, 42 gives index 2 = "2", index 1 = "4", index 0 = "0". A count of 1234
			// shows "234".
			for (int i = 2; i >= 0; i--) {
				int value = 0;
				value = friendEventCount % 10;
				UILabel label = m_FriendCountList [i];
				if (label==null) {
					continue;
				}

				label.text = value.ToString();
				friendEventCount /= 10;
			}

			if (m_RequestFriendButton == null)
			{
				Debug.LogError("LobbyUI_FriendList.FriendListCallBack() : m_RequestFriendButton is null!");
			}

			// The request button and its count badge appear only when at least one friend request
			// is waiting; showing it also reports an analytics event.
			if (friendRequestCount > 0) {
				if (m_FriendsRequestCountLabel == null)
				{
					Debug.LogError("LobbyUI_FriendList.FriendListCallBack() : m_FriendsRequestCountLabel is null!");
				}
				m_FriendsRequestCountLabel.text = friendRequestCount.ToString ();
				m_RequestFriendButton.SetActive (true);
				// 애널리틱스 트래커
				UnityHelper.MonoSingleton<AnalyticsManager>.Instance.EnterSocialInviteFriend ();
			} else {
				m_RequestFriendButton.SetActive (false);
			}

			m_MarbleFriendList = SingletonGO<UserAccount>.Instance.MarbleFriendList;
			if(m_MarbleFriendList == null)
			{
				Debug.LogError("LobbyUI_FriendList.FriendListCallBack() : m_MarbleFriendList is null!");
			}
			// Both lists are reset to the default on/off order every time the list is fetched.
			m_MarbleFriendList.Sort (BatchOnOff);

			m_SNSFriendList = SingletonGO<UserAccount>.Instance.SNSFriendList;
			if(m_SNSFriendList == null)
			{
				Debug.LogError("LobbyUI_FriendList.FriendListCallBack() : m_SNSFriendList is null!");
			}
			m_SNSFriendList.Sort(BatchOnOff);

			if (m_UILabelList == null)
			{
				Debug.LogError("LobbyUI_FriendList.FriendListCallBack() : m_UILabelList is null!");
			}

			if (m_UILabelList.Count < 2)
			{
				Debug.LogError("LobbyUI_FriendList.FriendListCallBack() : m_UILabelList count less than 2!");
			}
			// Both tab labels show the game-friend count against the table's friend limit, even
			// the SNS tab label.
			m_UILabelList[0].text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 470),
					m_MarbleFriendList.Count, SingletonGO<TableMGR>.Instance.SystemInfoData.FindFromId("SOCIAL_MARBLE_FRIEND_LIMIT"));
			m_UILabelList[1].text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 470),
				m_MarbleFriendList.Count, SingletonGO<TableMGR>.Instance.SystemInfoData.FindFromId("SOCIAL_MARBLE_FRIEND_LIMIT"));
			// Redraws whichever tab is open.
			if(m_ToggleIdx == 0)
			{
				OnFirstTabRefresh ();
			}
			else
			{
				SetSNSFriendList(m_SNSFriendList);
			}
			UnityHelper.MonoSingleton<TutorialManager>.Instance.EnterSocial ();
		} else {
			// A failed fetch logs out of Facebook. FaceBookLogOut then requests the list again
			// without SNS data, and the cleared flag keeps CreateContents from fetching at the
			// same time.
			m_IsCreatContents = false;
			FBLogOut ();
		}
		
		// Unlocks input on both branches, ending the lock set by whoever started the request.
		UICamera.ignoreAllEvents = false;
		AllowBackKey = true;
	}

	/// <summary>
	/// Comparer: online friends first, then lower sType, then higher charIdx. Returns 0 only when
	/// all three match.
	/// </summary>
	private int SortList(Friend Friend1, Friend Friend2)
	{
		if (Friend1.on > Friend2.on)
		{
			return -1;
		}
		if (Friend1.on < Friend2.on)
		{
			return 1;
		}
		if (Friend1.sType < Friend2.sType)
		{
			return -1;
		}
		if (Friend1.sType > Friend2.sType)
		{
			return 1;
		}
		if (Friend1.charIdx > Friend2.charIdx)
		{
			return -1;
		}
		if (Friend1.charIdx < Friend2.charIdx)
		{
			return 1;
		}
		return 0;
	}
	/// <summary>
	/// Sets the SNS friend list.
	/// </summary>
	private void SetSNSFriendList(List<Friend> FriendList)
	{
		// The recycle scroll calls this once for each row it places, with seq as the index into
		// FriendList. Rows are reused for different friends, so every visible part is set
		// explicitly in every branch, and the click lists are cleared before adding.
		UIRecycleListScroll.OnInitializeItem onInitializeItem = delegate (UIItemDisplayInfo go, int seq)
		{
				UIFriendDisplayInfo snsFriend = go as UIFriendDisplayInfo;
				snsFriend.Index = seq;
				snsFriend.nameLabel.text = FriendList [seq].nickname;
				snsFriend.PvpPointLabel.text = FriendList[seq].battlePoint.ToString();

				// The arena grade is the stage level that this friend's battle point reaches in
				// the local player's current PvP chapter, prefixed with a table string.
				CPvpChaperInfo info = SingletonGO<TableMGR>.Instance.GetPvPChapterNameByID( SingletonGO<AppMGR>.Instance.PvpInfo.chapterId );

				CPvpStageInfo stageInfo = SingletonGO<TableMGR>.Instance.GetPvpStageInfoByChapterId( info.ChapterID , FriendList[seq].battlePoint);

				snsFriend.ArenaGradeLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 144 ) + stageInfo.StageLV.ToString();

				snsFriend.RootPanel.gameObject.SetActive(true);
				snsFriend.wearSprite.gameObject.SetActive(false);
				snsFriend.SendBalloonSprite.gameObject.SetActive(false);
				snsFriend.SendBalloonLeftTimeLabel.gameObject.SetActive(true);
				snsFriend.spriteSelect.gameObject.SetActive(false);
				snsFriend.SendBalloonBGSprite.spriteName = "btn_friend_ask";

			// Sets the flag icon only when the nation has a country entry; otherwise the sprite
			// keeps whatever a reused row last showed.
			if(snsFriend.NationSprite != null)
			{
				CountryCodeData.CountryCodeInfo countryInfo = SingletonGO<TableMGR>.Instance.CountryCodeData.FindFromNation(FriendList[seq].Nation);
				if(countryInfo != null)
				{
					snsFriend.NationSprite.spriteName = countryInfo.IconName;
				}
			}

			// sType 3 rows hide the request button and show the wear label. Other rows show one of
			// three request states: invitable (friendInvate is not 1), invited with no pending
			// request, or invited with a pending request that can be cancelled.
			if (FriendList [seq].sType == 3) {
					snsFriend.SendBalloonBGSprite.gameObject.SetActive (false);
					snsFriend.wearLabel.gameObject.SetActive (true);
				} else {
					snsFriend.SendBalloonBGSprite.gameObject.SetActive (true);
					snsFriend.wearLabel.gameObject.SetActive (false);
					if (FriendList [seq].friendInvate == 1) {
						snsFriend.Adventure.gameObject.SetActive (false);
						snsFriend.spriteNew.gameObject.SetActive (false);
						// The label is moved up 11 units with no cancel button, or down 12 units
						// when the cancel button is shown beneath it, so the text does not overlap
						// the button.
						if (FriendList [seq].friendRequest != 1) {
							snsFriend.RequestCancel.gameObject.SetActive (false);
							snsFriend.SendBalloonLeftTimeLabel.transform.localPosition = Vector3.up * 11;
							snsFriend.SendBalloonLeftTimeLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 495);
						} else {
							snsFriend.SendBalloonBGSprite.spriteName = "btn_friend_rejection";
							snsFriend.SendBalloonLeftTimeLabel.transform.localPosition = Vector3.down * 12;
							snsFriend.SendBalloonLeftTimeLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 898);
							snsFriend.RequestCancel.gameObject.SetActive (true);
						}
					} else {
						snsFriend.spriteNew.spriteName = "icon_request_reject";
						snsFriend.spriteNew.gameObject.SetActive (true);
						snsFriend.Adventure.gameObject.SetActive (true);
						snsFriend.RequestCancel.gameObject.SetActive (false);
						snsFriend.SendBalloonLeftTimeLabel.transform.localPosition = Vector3.zero;
						snsFriend.SendBalloonLeftTimeLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 897);
					}
				}

				// SNS rows always use the profile picture, which also hides the character art left
				// over from a reused game-friend row.
				SetSNSProfile (snsFriend, FriendList [seq].pfImg);

				if (FriendList[seq].on == 0)
				{
					// 오프라인
					snsFriend.LogOnOffSprite.spriteName = "img_friend_contact_off";
					snsFriend.LogOnOffLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 600);
				}
				else
				{
					// 온라인
					snsFriend.LogOnOffSprite.spriteName = "img_friend_contact_on";
					snsFriend.LogOnOffLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 599);
				}

				// NGUI fills these parameters by position into OnClickRequestFriend(long, string,
				// int). Each row's click carries that friend's id, nickname and current request
				// state.
				EventDelegate RequestFriend = new EventDelegate (this, "OnClickRequestFriend");
				EventDelegate.Parameter LparameterA = new EventDelegate.Parameter();
				LparameterA.value = FriendList[seq].uId;
				LparameterA.expectedType = typeof(long);

				EventDelegate.Parameter LparameterB = new EventDelegate.Parameter();
				LparameterB.value = FriendList[seq].nickname;
				LparameterB.expectedType = typeof(string);

				EventDelegate.Parameter LparameterC = new EventDelegate.Parameter();
				LparameterC.value = FriendList[seq].friendRequest;
				LparameterC.expectedType = typeof(int);

				RequestFriend.parameters[0] = LparameterA;
				RequestFriend.parameters[1] = LparameterB;
				RequestFriend.parameters[2] = LparameterC;

			snsFriend.EventButton2.onClick.Clear ();
			snsFriend.EventButton2.onClick.Add (RequestFriend);

			EventDelegate UserInfo = new EventDelegate(this, "OnClickUserInfo");
			EventDelegate.Parameter iparameterA = new EventDelegate.Parameter();
			iparameterA.value = FriendList[seq].uId;
			iparameterA.expectedType = typeof(long);

			UserInfo.parameters[0] = iparameterA;

			snsFriend.EventButton3.onClick.Clear();
			snsFriend.EventButton3.onClick.Add(UserInfo);
		};

		// The delegate must be set before Init, which places rows and calls it.
		m_RecycleFriendList.onInitializeItem = onInitializeItem;
		m_ZeroFriendList.gameObject.SetActive (false);

		if (FriendList != null)
		{
			m_RecycleFriendList.Init(FriendList.Count);
			// The empty-list message is shown only to a logged-in Facebook user; a logged-out user
			// sees the connect button that OnClickToggle shows instead.
			if(FriendList.Count == 0 && FacebookManager.Instance.IsLoggedIn)
			{
				m_ZeroFriendList.gameObject.SetActive (true);
				m_ZeroFriendButtonLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 515);
				m_ZeroFriendList.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 912);
			}
		}
		else
		{
			// A null list is shown as empty.
			m_RecycleFriendList.Init(0);
			if(FacebookManager.Instance.IsLoggedIn)
			{
				m_ZeroFriendList.gameObject.SetActive (true);
				m_ZeroFriendButtonLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 515);
				m_ZeroFriendList.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 912);
			}
		}
	}
	/// <summary>
	/// 마블 프렌드 리스트 갱신
	/// </summary>
	private void SetMarbleFriendList(List<Friend> FriendList)
	{
		         
		// Same reuse rules as the SNS rows. This version also sets up balloon cooldown tracking,
		// online, match and offline states, and three buttons: match request, balloon and profile.
		UIRecycleListScroll.OnInitializeItem onInitializeItem = delegate (UIItemDisplayInfo go, int seq)
		{
				UIFriendDisplayInfo Friend = go as UIFriendDisplayInfo;
				Friend.Index = seq;
				Friend.nameLabel.text = FriendList [seq].nickname;
				Friend.PvpPointLabel.text = FriendList[seq].battlePoint.ToString();

			CPvpChaperInfo info = SingletonGO<TableMGR>.Instance.GetPvPChapterNameByID( SingletonGO<AppMGR>.Instance.PvpInfo.chapterId );

			CPvpStageInfo stageInfo = SingletonGO<TableMGR>.Instance.GetPvpStageInfoByChapterId( info.ChapterID , FriendList[seq].battlePoint );

			Friend.ArenaGradeLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 144 ) + stageInfo.StageLV.ToString();

			Friend.wearSprite.gameObject.SetActive(false);
			Friend.RequestCancel.gameObject.SetActive (false);
			Friend.wearLabel.gameObject.SetActive (false);
			Friend.SendBalloonLeftTimeLabel.gameObject.SetActive(false);
			Friend.SendBalloonBGSprite.gameObject.SetActive(true);
			Friend.SendBalloonBGSprite.spriteName = "btn_friend_ballon";

			if(Friend.NationSprite != null)
			{
				CountryCodeData.CountryCodeInfo countryInfo = SingletonGO<TableMGR>.Instance.CountryCodeData.FindFromNation(FriendList[seq].Nation);
				if(countryInfo != null)
				{
					Friend.NationSprite.spriteName = countryInfo.IconName;
				}
			}

			// sType 1 rows show the friend's character card, with the grade chosen from the card
			// and the icon from its costume. sType 3 rows show the SNS profile picture. Any other
			// value leaves these parts as a reused row had them.
			switch(FriendList[seq].sType)
			{
			case 1:
				// The row's panels are placed one and two depths above the scroll panel so the
				// character art and grade frame draw over the list.
				Friend.RootPanel.depth= m_RecycleFriendList.m_Panel.depth + 1;
				Friend.GradeBGPanel.depth = m_RecycleFriendList.m_Panel.depth + 2;
				Friend.RootPanel.gameObject.SetActive(true);
				Friend.RequestFriendMatchSprite.gameObject.SetActive(false);
				Friend.FaceBookProFileImage.gameObject.SetActive(false);
				CCharCardInfo cardInfo = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(FriendList [seq].charIdx, true);
				if(cardInfo != null)
				{
					Friend.gradeSprite.spriteName ="grade_"+ SingletonGO<TableMGR>.Instance.CharacterGradeConverter(cardInfo.Grade).ToLower();
					Friend.gradeSpriteBg.spriteName ="img_character_bg_grade_"+ SingletonGO<TableMGR>.Instance.CharacterGradeConverter( cardInfo.Grade).ToLower();
					Friend.gradeSpriteLine.spriteName ="img_character_frame_grade_"+SingletonGO<TableMGR>.Instance.CharacterGradeConverter(cardInfo.Grade).ToLower();
					Friend.frontGradeSpriteLine.spriteName ="img_character_frame_grade_"+SingletonGO<TableMGR>.Instance.CharacterGradeConverter(cardInfo.Grade).ToLower()+"2";
					CostumeDataInfo costumeInfo = SingletonGO<TableMGR>.Instance.CostumeData.FindFromCostumeIdx(cardInfo.CostumeIdx);
					if(costumeInfo != null)
					{
						string iconStr = SingletonGO<TableMGR>.Instance.ResCostumeData.FindCharIconStrFromResCostumeIdxnGrade(costumeInfo.CostumeResIdx,(Global.GradeIdx)costumeInfo.EquipGrade,
							costumeInfo.EquipType, (Global.GradeIdx)cardInfo.Grade);
						Friend.iconTexture.mainTexture = ComUtils.AssetBundles.GetCharacterIcon(iconStr);
					}
					Friend.gradeSprite.gameObject.SetActive(true);
					Friend.gradeSpriteBg.gameObject.SetActive(true);
					Friend.gradeSpriteLine.gameObject.SetActive(true);
					Friend.iconTexture.gameObject.SetActive(true);
				}
				break;
			case 3:
				Friend.RootPanel.gameObject.SetActive(false);
					SetSNSProfile(Friend, FriendList[seq].pfImg);
				break;
			}

			// friendBalloon 1 means a balloon can be sent to this friend: fTime above 0 shows the
			// cooldown check, and fTime 0 shows the active balloon button. Any other value shows
			// the reject icon.
			if(FriendList[seq].friendBalloon == 1)
			{
				Friend.spriteNew.spriteName = "icon_friend_ballon_arrow";
				if(FriendList[seq].fTime > 0)
				{
					Friend.SendBalloonSprite.gameObject.SetActive(false);
					Friend.spriteNew.gameObject.SetActive(false);
					Friend.spriteSelect.gameObject.SetActive(true);
					Friend.Adventure.gameObject.SetActive(true);
					// 예외처리
					if(!m_BalloonLeftTimeCheckList.Contains(Friend.spriteSelect.gameObject))
					{
						m_BalloonDisableList.Add(Friend.Adventure.gameObject);
						m_BalloonLeftTimeCheckList.Add(Friend.spriteSelect.gameObject);
						m_BalloonLeftTimeSpriteBGList.Add(Friend.SendBalloonSprite.gameObject);
						m_BalloonLeftTimeArrowList.Add(Friend.spriteNew.gameObject);
						// Keeps the shortest positive remaining time. For example, rows with fTime
						// 120 and then 45 leave 45, and Update restores all tracked rows after
						// about 45 seconds.
						if(m_BalloonLeftTime <= 0 || m_BalloonLeftTime > FriendList[seq].fTime)
						{
							m_BalloonLeftTime = FriendList[seq].fTime;
						}
					}
				}
				else
				{
					Friend.SendBalloonSprite.gameObject.SetActive(true);
					Friend.spriteNew.gameObject.SetActive(true);
					Friend.spriteSelect.gameObject.SetActive(false);
					Friend.Adventure.gameObject.SetActive(false);
				}
			}
			else
			{
				Friend.spriteNew.spriteName = "icon_request_reject";
				Friend.spriteNew.gameObject.SetActive(true);
				Friend.SendBalloonSprite.gameObject.SetActive(true);
				Friend.spriteSelect.gameObject.SetActive(false);
				Friend.Adventure.gameObject.SetActive(true);
			}


			// Offline friends get no match button and a last-login label. Online friends get one
			// of three looks: in battle (battle above 0), can be asked (friendPvp 1), or
			// asked-but-declined. Korean uses RequestFriendMatchLabel and other languages use
			// ExpLabel.
			if (FriendList [seq].on == 0) {
				Friend.EventButton1.onClick.Clear ();
				Friend.LogOnOffSprite.spriteName = "img_friend_contact_off";
				Friend.LogOnOffLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 600);
				Friend.RequestFriendMatchSprite.gameObject.SetActive (false);
				Friend.LastAccessLabel.gameObject.SetActive (true);
				Friend.LastAccessLabel.text = string.Format (SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 601), ComUtils.GetFormatTimeFriend(FriendList[seq].logindate));
			} else {
				if (FriendList [seq].battle > 0) {
					Friend.LogOnOffSprite.spriteName = "img_friend_pvp_on";
					Friend.LogOnOffLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 26);
					Friend.FXCollaboObj.SetActive (false);
					Friend.CollaboSprite.gameObject.SetActive (true);
					Friend.RequestFriendMatchSprite.gameObject.SetActive (true);
					if (AppSettings.Instance.CurrentLanguage == AppSettings.eSupportLanguage.kr) {
						Friend.RequestFriendMatchLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 899);
						Friend.RequestFriendMatchLabel.gameObject.SetActive (true);
						Friend.ExpLabel.gameObject.SetActive (false);
					} else {
						Friend.ExpLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 899);
						Friend.RequestFriendMatchLabel.gameObject.SetActive (false);
						Friend.ExpLabel.gameObject.SetActive (true);
					}
				} else {
					Friend.LogOnOffSprite.spriteName = "img_friend_contact_on";
					Friend.LogOnOffLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 599);
					Friend.RequestFriendMatchSprite.gameObject.SetActive (true);
					if (FriendList [seq].friendPvp == 1) {
						// The hidden collabo sprite is what RequestMatch checks. Only rows in this
						// branch pass it, so clicks on in-battle or declined rows do nothing.
						Friend.CollaboSprite.gameObject.SetActive (false);
						Friend.FXCollaboObj.gameObject.SetActive (false);
						if (AppSettings.Instance.CurrentLanguage == AppSettings.eSupportLanguage.kr) {
						Friend.RequestFriendMatchLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 457);
						Friend.RequestFriendMatchLabel.gameObject.SetActive (true);
						Friend.ExpLabel.gameObject.SetActive (false);
					    } else {
						Friend.ExpLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 457);
						Friend.RequestFriendMatchLabel.gameObject.SetActive (false);
						Friend.ExpLabel.gameObject.SetActive (true);
					    }
					} else {
						Friend.CollaboSprite.gameObject.SetActive (true);
						Friend.FXCollaboObj.gameObject.SetActive (true);
					    if (AppSettings.Instance.CurrentLanguage == AppSettings.eSupportLanguage.kr) {
						Friend.RequestFriendMatchLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 896);
						Friend.RequestFriendMatchLabel.gameObject.SetActive (true);
						Friend.ExpLabel.gameObject.SetActive (false);
					    } else {
						Friend.ExpLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 896);
						Friend.RequestFriendMatchLabel.gameObject.SetActive (false);
						Friend.ExpLabel.gameObject.SetActive (true);
					    }
					}
				}
				Friend.LastAccessLabel.gameObject.SetActive (false);
				EventDelegate RequestMatch = new EventDelegate (this, "RequestMatch");
				EventDelegate.Parameter RMparameterA = new EventDelegate.Parameter();
				// The friend object and this row's display object are passed to
				// RequestMatch(Friend, UIFriendDisplayInfo).
				RMparameterA.value = FriendList[seq];
				RMparameterA.expectedType = typeof(Friend);

				EventDelegate.Parameter RMparameterB = new EventDelegate.Parameter();
				RMparameterB.obj = Friend;
				RMparameterB.expectedType = typeof(UIFriendDisplayInfo);

				RequestMatch.parameters[0] = RMparameterA;
				RequestMatch.parameters[1] = RMparameterB;

				Friend.EventButton1.onClick.Clear ();
				Friend.EventButton1.onClick.Add (RequestMatch);
			}
			// 풍선이 onclick

			EventDelegate SendBalloon = new EventDelegate(this, "SendBalloon");
			EventDelegate.Parameter SBparameterA = new EventDelegate.Parameter();
				SBparameterA.value = FriendList[seq].uId;
				SBparameterA.expectedType = typeof(long);
			
				EventDelegate.Parameter SBparameterB = new EventDelegate.Parameter();
				SBparameterB.obj = Friend.SendBalloonSprite;
				SBparameterB.expectedType = typeof(UISprite);

				EventDelegate.Parameter SBparameterC = new EventDelegate.Parameter();
				SBparameterC.value = FriendList[seq].friendBalloon;
				SBparameterC.expectedType = typeof(int);

				EventDelegate.Parameter SBparameterD = new EventDelegate.Parameter();
				SBparameterD.obj = Friend.spriteSelect;
				SBparameterD.expectedType = typeof(UISprite);

				EventDelegate.Parameter SBparameterE = new EventDelegate.Parameter();
				SBparameterE.obj = Friend.Adventure.gameObject;
				SBparameterE.expectedType = typeof(GameObject);

				EventDelegate.Parameter SBparameterF = new EventDelegate.Parameter();
				SBparameterF.obj = Friend.spriteNew.gameObject;
				SBparameterF.expectedType = typeof(GameObject);
			
				SendBalloon.parameters[0] = SBparameterA;
				SendBalloon.parameters[1] = SBparameterB;	// 모은 풍선 버튼 sprite
				SendBalloon.parameters[2] = SBparameterC;
				SendBalloon.parameters[3] = SBparameterD;	// 모은 풍선 Select
				SendBalloon.parameters[4] = SBparameterE;	// 모은 풍선 disable Btn
				SendBalloon.parameters[5] = SBparameterF;	// 새로운 전갈 sprite
			
			Friend.EventButton2.onClick.Clear ();
			Friend.EventButton2.onClick.Add (SendBalloon);

			EventDelegate UserInfo = new EventDelegate(this, "OnClickUserInfo");
			EventDelegate.Parameter iparameterA = new EventDelegate.Parameter();
			iparameterA.value = FriendList[seq].uId;
			iparameterA.expectedType = typeof(long);

			UserInfo.parameters[0] = iparameterA;

			Friend.EventButton3.onClick.Clear();
			Friend.EventButton3.onClick.Add(UserInfo);
		};

		m_RecycleFriendList.onInitializeItem = onInitializeItem;


			// A null list shows no rows; unlike the SNS tab, the empty message here is managed by
			// OnFirstTabRefresh.
			if (FriendList != null)
			{
				m_RecycleFriendList.Init(FriendList.Count);

			}
			else
			{
				m_RecycleFriendList.Init(0);
			}

	}
	/// <summary>
	/// Sets the SNS profile.
	/// </summary>
	/// <param name="FriendObject">Friend object.</param>
	/// <param name="URL">URL.</param>
	private void SetSNSProfile(UIFriendDisplayInfo FriendObject, string URL)
	{
		// The argument is the friend's SNS id. It becomes the id in a Graph picture URL, and the
		// id and URL together give the local cache file name.
		string sparkId = URL;
		URL = string.Format ("https://graph.facebook.com/{0}/picture?type=normal", URL);
		string filename = ComUtils.GetTempFullPath (URL, sparkId);
		// Hides the character-card parts and match/last-login labels and swaps to a plain item
		// frame, so a reused game-friend row shows only the profile image.
		FriendObject.gradeSprite.gameObject.SetActive (false);
		FriendObject.gradeSpriteBg.gameObject.SetActive (false);
		FriendObject.iconTexture.gameObject.SetActive (false);
		FriendObject.RequestFriendMatchSprite.gameObject.SetActive (false);
		FriendObject.LastAccessLabel.gameObject.SetActive (false);
		FriendObject.gradeSpriteLine.spriteName = "img_item_frame";
		// SNS 프로필 이미지 다운로드
		SingletonGO<NetworkMGR>.Instance.DownloadTexture (URL,
			filename, FriendObject.FaceBookProFileImage);
		FriendObject.FaceBookProFileImage.gameObject.SetActive(true);
	}
	/// <summary>
	/// 친구 신청
	/// </summary>
	/// <param name="TargetUserId">Target user identifier.</param>
	/// <param name="NickName">Nickname.</param>
	/// <param name="RequestState">Request state.</param>
	private void OnClickRequestFriend(long TargetUserId, string NickName, int RequestState)
	{
		// Requests are refused for users already in the game-friend list and when that list is at
		// the table limit; each case shows its own toast.
		bool LIsRedundancy = false;
		m_TargetId = TargetUserId;
		if (m_MarbleFriendList != null) {
			for (int i = 0; i < m_MarbleFriendList.Count; i++) {
				if (m_MarbleFriendList [i].uId == TargetUserId) {
					LIsRedundancy = true;
					break;
				}
			}
		}

		if (LIsRedundancy == false) {
			if (m_MarbleFriendList.Count < SingletonGO<TableMGR>.Instance.SystemInfoData.GetSocialMarbleFriendLimit.val) {
				UICamera.ignoreAllEvents = true;
				AllowBackKey = false;
				// State 1 means a request is already pending, so the click cancels it; any other
				// state sends a new invite.
				if (RequestState != 1) {
					m_TargetNickName = NickName;
					WebRequest.FriendInvite (TargetUserId, FriendInviteListCallBack);
				} else if (RequestState == 1) {
					WebRequest.FriendInviteDeny (TargetUserId, FriendRejectCallBack);
				}
			} else {
				SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 496), 0, Global.ToastType.toast_default, 1f);
			}
		} else {
			SingletonGO<ViewControllerMGR>.Instance.ShowToast( 
				string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 500), NickName), 0, Global.ToastType.toast_default, 1f);
		}
	}
	/// <summary>
	/// Friends the reject call back.
	/// </summary>
	/// <param name="response">Response.</param>
	private void FriendRejectCallBack(WebResponse.ResponseData response)
	{
		// On success only the local entry changes: the pending flag is cleared and the list
		// redrawn. On failure the same list is redrawn unchanged.
		if (response.Success == true) {
			for(int i = 0; i < m_SNSFriendList.Count; i++)
			{
				if(m_SNSFriendList[i].uId == m_TargetId)
				{
					m_SNSFriendList[i].friendRequest = 0;
				}
			}
		}
		SetSNSFriendList (m_SNSFriendList);
		UICamera.ignoreAllEvents = false;
		AllowBackKey = true;
	}

	/// <summary>
	/// 친구 신청 리스트 콜백
	/// </summary>
	/// <param name="response">Response.</param>
	private void FriendInviteListCallBack(WebResponse.ResponseData response)
	{
		if(response.Success == true)
		{
			// The server's invite list replaces the matching SNS entries, which are then marked as
			// pending; entries without a match are left as they were.
			WebResponseFriendRequestList friendRequsetInfo = WebResponseFriendRequestList.Create(response);
			List<Friend> requestlist = friendRequsetInfo.InviteList.current;
			for (int i = 0; i < requestlist.Count; i++) {
				for (int j = 0; j < m_SNSFriendList.Count; j++) {
					if (requestlist [i].uId == m_SNSFriendList [j].uId) {
						m_SNSFriendList [j] = requestlist [i];
						m_SNSFriendList [j].friendRequest = 1;
						break;
					}
				}
			}
			SetSNSFriendList (m_SNSFriendList);
			SingletonGO<ViewControllerMGR>.Instance.ShowToast(string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 498), m_TargetNickName), 0, Global.ToastType.toast_default, 1f);
		}
		else
		{
		    SetSNSFriendList (m_SNSFriendList);
	    	SingletonGO<ViewControllerMGR>.Instance.ShowToast(response.ResponseMessage, 0, Global.ToastType.toast_default, 1f);
		}
		UICamera.ignoreAllEvents = false;
		AllowBackKey = true;
	}

	/// <summary>
	/// The three conditions pass only for a friend who can be asked, whose row is in that state,
	/// while no other request is pending. The target row is saved for the reply.
	/// </summary>
	private void RequestMatch(Friend FriendInfo,UIFriendDisplayInfo FriendObj)
	{
		if (FriendInfo.friendPvp == 1
			&& !FriendObj.CollaboSprite.gameObject.activeSelf
			&& !m_IsClickRequestMatchBtn) {
			m_MatchSettingDic.Clear ();
			m_MatchSettingDic.Add ("InviteFriend", FriendInfo.uId);
			m_MatchSettingDic.Add ("InviteFriendNickname", FriendInfo.nickname);
			m_NickName = FriendInfo.nickname;
			m_TargetMatchReject = FriendObj.FXCollaboObj;
			m_TargetMatchDisable = FriendObj.CollaboSprite.gameObject;
			m_TargetMatchLabel = FriendObj.RequestFriendMatchLabel;
			m_IsClickRequestMatchBtn = true;
			targetFriendInfo = FriendObj;
			targetFriend = FriendInfo;
			// Removing before adding keeps the reply handler registered once even when a previous
			// request was never answered.
			LobbyClient.Instance.RemovePacketEventListener (ResponsePacketDefine.FRIEND_BATTLE_POSSIBLE, ResponseFriendBattlePossible);
			LobbyClient.Instance.AddPacketEventListener (ResponsePacketDefine.FRIEND_BATTLE_POSSIBLE, ResponseFriendBattlePossible);
			RequestFriendBattlePossible p = RequestFriendBattlePossible.Create(SingletonGO<UserAccount>.Instance.UserInfo.UserId,FriendInfo.uId);
			UnityHelper.Network.PacketSend.Send(LobbyClient.Instance.SocketClient,  p);
		}
	}

	private void ResponseFriendBattlePossible(UnityHelper.Network.PacketEvent packetEvent)
	{
		// One-shot: the handler removes itself before reading the result, and the saved target row
		// is released at the end of every case.
		LobbyClient.Instance.RemovePacketEventListener (ResponsePacketDefine.FRIEND_BATTLE_POSSIBLE, ResponseFriendBattlePossible);
		UnityHelper.Network.ResponseFriendBattlePossible res = packetEvent.Create<UnityHelper.Network.ResponseFriendBattlePossible> ();
		switch (res.Result)
		{
		case UnityHelper.Network.ResponseFriendBattlePossible.State.POSSIBLE:
			// On POSSIBLE a confirm popup is shown; choosing yes starts the lobby connection
			// through OnClickFriendlyMatch, and either choice clears the pending flag.
			IsDontCreateContents = true;
			UI_CommonPopup.DelOk YesCallBack = () =>
			{
				m_IsClickRequestMatchBtn = false;
				OnClickFriendlyMatch();
			};

			UI_CommonPopup.DelCancel NoCallBack = () =>
			{
				m_IsClickRequestMatchBtn = false;
			};
			string desc = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 483), m_NickName);
			SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut(string.Empty, desc, YesCallBack, NoCallBack,
				null, null, null, string.Empty, string.Empty);
			// Moves the top menu two depths under this view's panel so the popup is not covered by
			// it.
			LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(RootView.GetComponent<UIPanel>().depth - 2);
			break;
		// DISCONNECTED redraws the row as offline, hides its match button and shows a last-login
		// label built from time 0.
		case UnityHelper.Network.ResponseFriendBattlePossible.State.DISCONNECTED:
			SingletonGO<ViewControllerMGR>.Instance.ShowToast(string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 1013), m_NickName), 0, Global.ToastType.toast_default, 2f);
			m_IsClickRequestMatchBtn = false;
			m_MatchSettingDic.Clear();
			targetFriendInfo.EventButton1.onClick.Clear();
			targetFriendInfo.EventButton1.gameObject.SetActive(false);
			targetFriendInfo.LogOnOffSprite.spriteName = "img_friend_contact_off";
			targetFriendInfo.LogOnOffLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 600);
			targetFriendInfo.RequestFriendMatchSprite.gameObject.SetActive (false);
			targetFriendInfo.LastAccessLabel.gameObject.SetActive (true);
			targetFriendInfo.LastAccessLabel.text = string.Format (SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 601), ComUtils.GetFormatTimeFriend(0));
			break;
		// PLAYING and MATCHING redraw the row in the in-battle look, the same look
		// SetMarbleFriendList gives when battle is above 0.
		case UnityHelper.Network.ResponseFriendBattlePossible.State.PLAYING:
		case UnityHelper.Network.ResponseFriendBattlePossible.State.MATCHING:
			m_IsClickRequestMatchBtn = false;
			m_MatchSettingDic.Clear();
			SingletonGO<ViewControllerMGR>.Instance.ShowToast(string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 482), m_NickName), 0, Global.ToastType.toast_default, 2f);
			m_TargetMatchReject.SetActive(false);
			m_TargetMatchDisable.SetActive(true);
			m_TargetMatchLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 899);
			if(targetFriendInfo != null)
			{
				targetFriendInfo.LogOnOffSprite.spriteName = "img_friend_pvp_on";
				targetFriendInfo.LogOnOffLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 26);
				targetFriendInfo.FXCollaboObj.SetActive(false);
				targetFriendInfo.CollaboSprite.gameObject.SetActive(true);
				targetFriendInfo.RequestFriendMatchSprite.gameObject.SetActive(true);
				if (AppSettings.Instance.CurrentLanguage == AppSettings.eSupportLanguage.kr) {
					targetFriendInfo.RequestFriendMatchLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 899);
					targetFriendInfo.RequestFriendMatchLabel.gameObject.SetActive(true);
					targetFriendInfo.ExpLabel.gameObject.SetActive(false);
				} else {
					targetFriendInfo.ExpLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 899);
					targetFriendInfo.RequestFriendMatchLabel.gameObject.SetActive(false);
					targetFriendInfo.ExpLabel.gameObject.SetActive(true);
				}
			}
			break;
		// DENIED shows the declined look, with both the reject effect and the collabo sprite
		// active, so RequestMatch will ignore the row until the list is redrawn.
		case UnityHelper.Network.ResponseFriendBattlePossible.State.DENIED:
			m_IsClickRequestMatchBtn = false;
			m_MatchSettingDic.Clear();
			SingletonGO<ViewControllerMGR>.Instance.ShowToast(string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 481), m_NickName), 0, Global.ToastType.toast_default, 2f);
			m_TargetMatchReject.SetActive(true);
			m_TargetMatchDisable.SetActive(true);
			m_TargetMatchLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 896);
			break;
		}
		targetFriendInfo = null;
		targetFriend = null;
	}
	/// <summary>
	/// Handles a web friendly-match reply with states 0, 1 and 2, following the same popup and row
	/// updates as the socket reply; other states and failed responses change nothing.
	/// </summary>
	private void FriendlyMatchCallBack(WebResponse.ResponseData response)
	{
		if (response.Success == true)
		{
			WebResponseFriendlyMatchUp ffm = WebResponseFriendlyMatchUp.Create(response);
			switch (ffm.State)
			{
				// 친구 매치 초대 성공(매칭 신청이랑 다름! 즉각 매칭이 아니고 신청!)
				case 0:
					UI_CommonPopup.DelOk YesCallBack = () =>
					{
						m_IsClickRequestMatchBtn = false;
						OnClickFriendlyMatch();
					};

					UI_CommonPopup.DelCancel NoCallBack = () =>
					{
						m_IsClickRequestMatchBtn = false;
					};
					string desc = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 483), m_NickName);
					SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut(string.Empty, desc, YesCallBack, NoCallBack,
						null, null, null, string.Empty, string.Empty);
					LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(RootView.GetComponent<UIPanel>().depth - 2);
					break;
				// 매칭 신청 실패(수락한 친구가 매칭 중): 배틀 중이라서.
				case 1:
					m_IsClickRequestMatchBtn = false;
					m_MatchSettingDic.Clear();
					SingletonGO<ViewControllerMGR>.Instance.ShowToast(string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 482),m_NickName),0,Global.ToastType.toast_default,1f);
					m_TargetMatchReject.SetActive(false);
					m_TargetMatchDisable.SetActive(true);
					m_TargetMatchLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 899);
					break;
				// 매칭 실패(수락한 친구가 수락 불가): 거절해서.
				case 2:

					m_IsClickRequestMatchBtn = false;
					m_MatchSettingDic.Clear();
					SingletonGO<ViewControllerMGR>.Instance.ShowToast(string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 481), m_NickName), 0, Global.ToastType.toast_default, 1f);
					m_TargetMatchReject.SetActive(true);
					m_TargetMatchDisable.SetActive(true);
					m_TargetMatchLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 896);
					break;
			}
		}
	}



	/// <summary>
	/// 모든 풍선 보내기 버튼
	/// </summary>
	public void OnClickSendBalloonAll()
	{
		// Not locked; BalloonAllCallback rebuilds the whole view on success.
		WebRequest.SendBalloonAll (BalloonAllCallback);
	}

	private void BalloonAllCallback(WebResponse.ResponseData response)
	{
		if (response.Success == true) {
			// Reads the friends the server updated. The whole view is then rebuilt through
			// CreateContents, which refetches when Intent is null, and the toast depends on
			// whether any balloon was sent.
			WebResponseFriendList friendListInfo = WebResponseFriendList.Set (response);
			List<Friend> list = friendListInfo.Value.updated;
			// 여기서 전체: update
			m_IsCreatContents = true;
			CreateContents ();
			if (list.Count > 0) {
				SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 900), 0, Global.ToastType.toast_default, 1f);
			} else {
				SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 901), 0, Global.ToastType.toast_default, 1f);
			}
		}
	}
	/// <summary>
	/// 친구 별로 풍선 보내기 버튼
	/// </summary>
	/// <param name="UserId">User identifier.</param>
	/// <param name="BalloonBG">Balloon image</param>
	/// <param name="BalloonState">Balloon State.</param>
	/// <param name="Check">Disable Check Image</param>
	/// <param name="DisableObj">Balloon Btn</param>
	/// <param name="ArrowObj">Balloon Arrow</param>
	private void SendBalloon(long UserId, UISprite BalloonBG, int BalloonState, UISprite Check, GameObject DisableObj, GameObject ArrowObj)
	{
		// Sends only when the friend can receive a balloon and the row is not already showing its
		// cooldown check.
		if(BalloonState == 1 && !Check.gameObject.activeSelf)
		{
			m_BalloonTargetCheck = Check.gameObject;
			m_BalloonTargetBGSprite = BalloonBG.gameObject;
			m_BalloonTargetDisable = DisableObj;
			m_BalloonTargetArrow = ArrowObj;
			WebRequest.SendBalloon(UserId, BalloonCallback);
		}
	}

	private void BalloonCallback(WebResponse.ResponseData response)
	{
		if(response.Success == true)
		{
			WebResponseFriendList friendListInfo = WebResponseFriendList.Set(response);
			List<Friend> list = friendListInfo.Value.updated;
			// Only the first updated entry is used. A positive fTime starts this row's cooldown,
			// registers its parts in the parallel lists and replaces the local friend entry.
			int fTime = list[0].fTime;
			long uId = list[0].uId;
			if(fTime > 0)
			{
				m_BalloonTargetArrow.SetActive(false);
				m_BalloonTargetBGSprite.SetActive(false);
				m_BalloonTargetCheck.SetActive(true);
				m_BalloonTargetDisable.SetActive(true);
				//예외추가
				m_BalloonDisableList.Add(m_BalloonTargetDisable);
				m_BalloonLeftTimeCheckList.Add(m_BalloonTargetCheck);
				m_BalloonLeftTimeSpriteBGList.Add(m_BalloonTargetBGSprite);
				m_BalloonLeftTimeArrowList.Add(m_BalloonTargetArrow);
				m_BalloonTargetBGSprite = null;
				m_BalloonTargetCheck = null;
				m_BalloonTargetDisable = null;
				// Sets the shared countdown to this reply's time, replacing any shorter countdown
				// already running for other rows.
				m_BalloonLeftTime = fTime;
				for(int i = 0;i < m_MarbleFriendList.Count; i++)
				{
					if(m_MarbleFriendList[i].uId == uId)
					{
						m_MarbleFriendList[i] = list[0];
					}
				}
			}
			// The toast is shown whether or not a cooldown started.
			SingletonGO<ViewControllerMGR>.Instance.ShowToast(string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 486), list[0].nickname), 0, Global.ToastType.toast_default, 1f);
		}
	}

	/// <summary>
	/// 유저 정보 창 호출
	/// </summary>
	/// <param name="TargetUserId">Target user identifier.</param>
	private void OnClickUserInfo(long TargetUserId)
	{
		// Not locked; FriendDeckInfoCallBack opens the deck view on success and does nothing
		// otherwise.
		WebRequest.FriendDeckInfo(TargetUserId, FriendDeckInfoCallBack);
	}
	/// <summary>
	/// Friends the deck info call back.
	/// </summary>
	/// <param name="response">Response.</param>
	private void FriendDeckInfoCallBack(WebResponse.ResponseData response)
	{
		if (response.Success == true)
		{
			WebResponseFriendDeckInfo userOtherInfo = WebResponseFriendDeckInfo.Create(response);
			DeckInventory userInventory = userOtherInfo.UserCurrentDeckInventory;
			CUserDice userDiceInfo = userOtherInfo.sns_userinfo.current.CurDice;
			UserInfo userInfo = userOtherInfo.sns_userinfo.current;
			UserPvpInfo pvpInfo = null;
			// PvP info is added only when the server returned at least one entry, so the deck view
			// must handle a missing UserPvpInfo key.
			if(userOtherInfo.sns_PVPinfo.current.Count > 0)
			{
				pvpInfo = userOtherInfo.sns_PVPinfo.current[0];
			}
			Dictionary<string, object> dic = new Dictionary<string, object>();
			dic.Add ("PlayerInventory", false);
			dic.Add ("UserInventory", userInventory);
			dic.Add ("UserDice", userDiceInfo);
			dic.Add ("UserInfo", userInfo);
			dic.Add ("ResetToggleIdx", 0);
			dic.Add ("TotalRank", userOtherInfo.TotalRank);
			dic.Add ("AranaRank", userOtherInfo.AranaRank);
			dic.Add ("friend", userOtherInfo.friend);
			dic.Add ("friendInvite", userOtherInfo.friendInvite);
			dic.Add ("friendRequest", userOtherInfo.friendRequest);
			if(pvpInfo != null)
			{
				dic.Add("UserPvpInfo", pvpInfo);
			}

			// Cleared so that this list is not refetched while the child view is open.
			m_IsCreatContents = false;
			// If the deck view is already on top, it is reused with the new data instead of
			// opening a second copy.
			if (SingletonGO<ViewControllerMGR>.Instance.GetTopViewController ().GetType () != typeof(LobbyUI_PlayerDeckInfo)) {
				m_ChildViewComtroller = SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate (Global.AssetBundlePathes.Ui_Prefab_Lobby,
					Global.LOBBY_UI_FRIEND_INFO, m_DeckInfoTransform, dic) as LobbyUI_PlayerDeckInfo;
			} else {
				m_ChildViewComtroller = SingletonGO<ViewControllerMGR>.Instance.GetTopViewController() as LobbyUI_PlayerDeckInfo;
				m_ChildViewComtroller.Intent = dic;
				m_ChildViewComtroller.CreateContents ();
			}
		}
	}

	/// <summary>
	/// 친구 관리 UI 호출
	/// </summary>
	public void OnClickManageFriends()
	{
		// On the game tab this opens the management panel with the game-friend list; on the SNS
		// tab it sends Facebook app requests instead.
		if (m_ToggleIdx == 0) {
			Dictionary<string, object> dic = new Dictionary<string, object>();
			dic.Add("FriendList", m_MarbleFriendList);
			SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(Global.AssetBundlePathes.Ui_Prefab_Lobby, "Panel(lobby_ui_friend_manage)", GameCommon.m_UiCenter, dic);
		} else {
			OnClickFBAppRequest ();
		}
	}
	/// <summary>
	/// update
	/// </summary>
	private void Update()
	{
		// Runs only while some row is on cooldown. At most one second is removed per frame, and
		// the fraction left over is kept in m_Time.
		if(m_BalloonLeftTimeSpriteBGList.Count > 0)
		{
			if(m_Time >= 1.0f)
			{
				m_BalloonLeftTime--;
				m_Time--;
				if(m_BalloonLeftTime <= 0)
				{
					// Reverses the cooldown look on every tracked row (hides the disable object
					// and check, shows the balloon and arrow) and then clears all four lists
					// together.
					for (int i = 0; i < m_BalloonLeftTimeSpriteBGList.Count; i++) {
						m_BalloonDisableList[i].SetActive (false);
						m_BalloonLeftTimeCheckList[i].SetActive (false);
						m_BalloonLeftTimeSpriteBGList[i].SetActive (true);
						m_BalloonLeftTimeArrowList[i].SetActive (true);
					}
					m_BalloonDisableList.Clear ();
					m_BalloonLeftTimeCheckList.Clear ();
					m_BalloonLeftTimeSpriteBGList.Clear ();
					m_BalloonLeftTimeArrowList.Clear ();
				}
			}
			// The first frame of a cooldown only accumulates time, so the first second is taken at
			// least one frame later.
			m_Time += Time.deltaTime;
		}
	}

	public void OnClickSearchCancel()
	{
	}

	public void OnClickSearch()
	{
	}

	public void OnInputLabel()
	{
	}
	/// <summary>
	/// 친구 요청 리스트 표시
	/// </summary>
	public void OnClickBeFriendRequest()
	{
		UICamera.ignoreAllEvents = true;
		AllowBackKey = false;
		WebRequest.FriendRequest (FriendRequestListCallBack);
	}
	/// <summary>
	/// 친구 요청 리스크 콜백
	/// </summary>
	/// <param name="response">Response.</param>
	private void FriendRequestListCallBack(WebResponse.ResponseData response)
	{
		if(response.Success == true)
		{
			WebResponseFriendRequestList friendRequestInfo = WebResponseFriendRequestList.Create(response);
			List<Friend> requestFriendList = friendRequestInfo.RequestList.current;
			List<Friend> inviteFriendList = friendRequestInfo.InviteList.current;
			Dictionary<string, object> dic = new Dictionary<string, object>();
			dic.Add("RequestFriendList", requestFriendList);
			dic.Add("InviteFriendList", inviteFriendList);
			// The current game-friend count goes with the lists so the request panel can compare
			// it with the friend limit.
			dic.Add("FriendListCount", m_MarbleFriendList.Count);
			SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(Global.AssetBundlePathes.Ui_Prefab_Lobby, "Panel(lobby_ui_friend_requestlist)", GameCommon.m_UiCenter,dic);
		}
		UICamera.ignoreAllEvents = false;
		AllowBackKey = true;
	}
	/// <summary>
	/// 친구 요청 확인 창 값 반환 콜백
	/// </summary>
	/// <param name="dic">Dic.</param>
	private void RequestCheckReturnCallBack(Dictionary<string, object> dic)
	{
		// Refetches the friend list only when the returned dictionary has AddFriend set to true,
		// using Facebook data when friends are loaded.
		if(dic.ContainsKey("AddFriend"))
		{
			bool isAddFriend = (bool)dic["AddFriend"];
			if(isAddFriend == true)
			{
				if (FacebookManager.Instance.UserFriends != null)
				{
					Facebook.UserInfo userInfo = FacebookManager.Instance.UserInfo;
					WebRequest.FriendList(FriendListCallBack,
						userInfo.Id, userInfo.GetProfileUrl(Facebook.UserInfo.ProfileImageSize.Normal), FacebookManager.Instance.UserFriends);
				}
				else
				{
					WebRequest.FriendList(FriendListCallBack,
						string.Empty, string.Empty, null);
				}
			}
		}
	}
	/// <summary>
	/// 이벤트 확인 버튼
	/// </summary>
	public void OnClickRequestEvent()
	{
		AllowBackKey = false;
		UICamera.ignoreAllEvents = true;
		WebRequest.SNSFriendEvent(SNSFriendEventCallBack, string.Empty);
	}

	private void SNSFriendEventCallBack(WebResponse.ResponseData response)
	{
		if(response.Success == true)
		{
			// The response is handed to the event popup with InviteEventCallBack as its return
			// callback.
			m_dic.Add("response", response);
			SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(Global.AssetBundlePathes.Ui_Prefab_Lobby, "Panel(lobby_ui_friend_invite_event)", GameCommon.m_UiCenter, m_dic, InviteEventCallBack);
			m_dic.Clear();
		}
		AllowBackKey = true;
		UICamera.ignoreAllEvents = false;
	}

	private void InviteEventCallBack(Dictionary<string, object> dic)
	{
		// After the event popup, a logged-in user's Facebook data is reloaded, which leads through
		// FBUserData and FriendList to a new list request.
		if(FacebookManager.Instance.IsLoggedIn)
		{
			m_IsCreatContents = false;
			FacebookManager.Instance.OnUserDataCallback += FBUserData;
			FacebookManager.Instance.LoadUserData();
		}
	}
	/// <summary>
	/// 선맨버튼 클릭
	/// </summary>
	private void OnFirstTabRefresh()
	{
		// Sets up the game tab: hides both Facebook buttons and shows sorting and send-all. An
		// empty list shows the empty message centered, with scrolling disabled.
		m_FBDisConnect.SetActive (false);
		m_FBConnect.SetActive (false);
		m_BatchObj.SetActive (true);
		m_SendBalloonAllObj.gameObject.SetActive (true);
		if (m_MarbleFriendList.Count > 0) {
			m_RecycleFriendListCol.enabled = true;
			m_ZeroFriendList.gameObject.SetActive (false);
			m_RecycleFriendList.m_ScrollView.contentPivot = UIWidget.Pivot.TopLeft;
		} else {
			m_RecycleFriendListCol.enabled = false;
			m_ZeroFriendList.gameObject.SetActive (true);
			m_ZeroFriendButtonLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 492);
			m_ZeroFriendList.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 491);
			m_RecycleFriendList.m_ScrollView.contentPivot = UIWidget.Pivot.Center;
		}
		// 풍선 모두 보내기 체크
		m_SendBalloonDisableObj.SetActive(true);
		m_SendBalloonAllCol.enabled = false;
		for(int i = 0; i < m_MarbleFriendList.Count; i++)
		{
			if(m_MarbleFriendList[i].friendBalloon == 1 && m_MarbleFriendList[i].fTime == 0)
			{
				m_SendBalloonDisableObj.SetActive(false);
				m_SendBalloonAllCol.enabled = true;
				break;
			}
		}
		SetMarbleFriendList (m_MarbleFriendList);
	}
	/// <summary>
	/// 토글 버튼 클릭
	/// </summary>
	/// <param name="Tag">Tag.</param>
	public void OnClickToggle(int Tag)
	{
		// NGUI also fires the handler for the toggle being switched off; only the toggle that
		// became checked changes the tab.
		if (UIToggle.current.value == true)
		{
			m_ToggleIdx = Tag;
			//마블친구
			if (Tag == 0)
			{
				OnFirstTabRefresh ();
			}
			//SNS친구
			else if (Tag == 1)
			{
				m_ZeroFriendList.gameObject.SetActive (false);
				m_BatchObj.SetActive (false);
				m_SendBalloonAllObj.gameObject.SetActive(false);
				if(FacebookManager.Instance.IsLoggedIn)
				{
					// The disconnect button is shown only to users who did not log into the game
					// with Facebook, since Facebook login users cannot unlink it here.
					if (SingletonGO<UserAccount>.Instance.UserLogin.LoginType== AccountType.FACEBOOK)
					{
						m_FBDisConnect.SetActive (false);
					}
					else
					{
						m_FBDisConnect.SetActive (true);
					}
					m_FBConnect.SetActive (false);
					m_RecycleFriendListCol.enabled = true;
					m_RecycleFriendList.m_ScrollView.contentPivot = UIWidget.Pivot.TopLeft;
					// facebook 친구 정보 갱신.
					if (Application.isEditor == true)
					{
						SetSNSFriendList (m_SNSFriendList);
						SingletonGO<ViewControllerMGR>.Instance.ShowToast("에디터 모드에서는 지원하지 않습니다", 0, Global.ToastType.toast_default, 1f);
					}
					else if (FacebookManager.Instance.UserInfo == null)
					{
						FacebookManager.Instance.OnUserDataCallback += FBUserData; 
						FacebookManager.Instance.LoadUserData();
					}
					else
					{
						SetSNSFriendList (m_SNSFriendList);
					}
				}
				else
				{
					// When logged out, the SNS tab shows no rows and only the connect button.
					m_RecycleFriendList.m_ScrollView.contentPivot = UIWidget.Pivot.Center;
					m_RecycleFriendList.Init(0);
					m_FBDisConnect.SetActive (false);
					m_FBConnect.SetActive (true);
					m_RecycleFriendListCol.enabled = false;
				}
			}
		}
	}

	/// <summary>
	/// 정렬 버튼 클릭
	/// </summary>
	public void OnClickBatchButton()
	{
		// Toggles the sort menu; the sort handlers call this to close it after picking an order.
		if (!m_BatchBg.activeSelf) {
			m_BatchBg.SetActive (true);
		} else {
			m_BatchBg.SetActive (false);
		}
	}

	/// <summary>
	/// on off 정렬
	/// </summary>
	public void OnClickBatchOnOff()
	{
		if(m_ToggleIdx == 0) 
		{
			m_MarbleFriendList.Sort(BatchOnOff);
			SetMarbleFriendList(m_MarbleFriendList);
		} 
		else 
		{
			m_SNSFriendList.Sort(BatchOnOff);
			SetSNSFriendList(m_SNSFriendList);
		}
		OnClickBatchButton();
		// The header takes the chosen label's text, and the marker moves to that label's height;
		// arena and nickname use labels 2 and 3 the same way.
		m_BatchLabelList[0].text = m_BatchLabelList[1].text;
		m_SelectTrans.localPosition = new Vector2(m_SelectTrans.localPosition.x, m_BatchLabelList[1].transform.localPosition.y);
	}
	/// <summary>
	/// 아레나 레이팅 정렬
	/// </summary>
	public void OnClickBatchArena()
	{
		if (m_ToggleIdx == 0) {
			m_MarbleFriendList.Sort(BatchArena);
			SetMarbleFriendList (m_MarbleFriendList);
		} else {
			m_SNSFriendList.Sort(BatchArena);
			SetSNSFriendList(m_SNSFriendList);
		}
		OnClickBatchButton ();
		m_BatchLabelList[0].text = m_BatchLabelList[2].text;
		m_SelectTrans.localPosition = new Vector2(m_SelectTrans.localPosition.x, m_BatchLabelList [2].transform.localPosition.y);
	}
	/// <summary>
	/// 유저 이름 정렬
	/// </summary>
	public void OnClickBatchNickName()
	{
		if (m_ToggleIdx == 0)
		{
			m_MarbleFriendList.Sort(BatchNickName);
			SetMarbleFriendList(m_MarbleFriendList);
		}
		else
		{
			m_SNSFriendList.Sort(BatchNickName);
			SetSNSFriendList(m_SNSFriendList);
		}
		OnClickBatchButton ();
		m_BatchLabelList[0].text = m_BatchLabelList[3].text;
		m_SelectTrans.localPosition = new Vector2(m_SelectTrans.localPosition.x, m_BatchLabelList [3].transform.localPosition.y);
	}
	/// <summary>
	/// 유저 ON OFF 상태 정렬
	/// </summary>
	/// <param name="friendA">Friend a.</param>
	/// <param name="friendB">Friend b.</param>
	private int BatchOnOff(Friend friendA, Friend friendB)
	{
		// Online (higher on) first. Two offline friends are ordered by smaller logindate first.
		// Two online friends compare equal, and List.Sort is not stable, so their order may change
		// between sorts.
		int friendA_On = friendA.on;
		int friendB_On = friendB.on;
		int friendA_logindate = friendA.logindate;
		int friendB_logindate = friendB.logindate;
		//온라인
		if(friendA_On > friendB_On)
		{
			return -1;
		}
		else if (friendA_On < friendB_On)
		{
			return 1;
		}
		else
		{
			if(friendA_On == 0)
			{
				
				if(friendA_logindate < friendB_logindate)
				{
					return -1;
				}
				else if(friendA_logindate > friendB_logindate)
				{
					return 1;
				}
				return 0;
			}
			return 0;
		}
	}
	/// <summary>
	/// 유저 아레나 레이팅 정렬
	/// </summary>
	/// <param name="friendA">Friend a.</param>
	/// <param name="friendB">Friend b.</param>
	private int BatchArena(Friend friendA, Friend friendB)
	{
		// Higher battle point first; equal points fall back to the on/off order.
		int friendA_Point = friendA.battlePoint;
		int friendB_Point = friendB.battlePoint;

		if (friendA_Point > friendB_Point)
		{
			return -1;
		}
		else if (friendA_Point < friendB_Point)
		{
			return 1;
		}
		else
		{
			return BatchOnOff(friendA, friendB);
		}
	}
	/// <summary>
	/// 유저 이름 정렬
	/// </summary>
	/// <param name="friendA">Friend a.</param>
	/// <param name="friendB">Friend b.</param>
	private int BatchNickName(Friend friendA, Friend friendB)
	{
		string friendA_Name = friendA.nickname;
		string friendB_Name = friendB.nickname;

		// Groups names by first character: Hangul 0, Latin letter 1, digit 2, anything else 3.
		// Within a group the plain string comparison decides. Nicknames must be non-empty because
		// the first character is read.
		int friendA_sort = IsKorean(friendA_Name[0]) ? 0 : IsEnglish(friendA_Name[0]) ? 1 : IsNumeric(friendA_Name[0]) ? 2 : 3;
		int friendB_sort = IsKorean(friendB_Name[0]) ? 0 : IsEnglish(friendB_Name[0]) ? 1 : IsNumeric(friendB_Name[0]) ? 2 : 3;

		if (friendA_sort < friendB_sort)
		{
			return -1;
		}
		else if (friendA_sort > friendB_sort)
		{
			return 1;
		}
		else
		{
			return friendA_Name.CompareTo(friendB_Name);
		}
	}
	/// <summary>
	/// 정렬 기능 함수
	/// </summary>
	/// <param name="ch">Ch.</param>
	private bool IsKorean(char ch)
	{
		// The two ranges are the Unicode Hangul syllables block and the Hangul compatibility jamo
		// block.
		if ((0xAC00 <= ch && ch <= 0xD7A3) || ( 0x3131 <= ch && ch <= 0x318E))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// 정렬 기능 함수
	/// </summary>
	/// <param name="ch">Ch.</param>
	private bool IsEnglish(char ch)
	{
		if (('a' <= ch && ch <= 'z') || ('A' <= ch && ch <= 'Z'))
		{
			return true;
		}
		return false;
	}
	/// <summary>
	/// 정렬 기능 함수
	/// </summary>
	/// <param name="ch">Ch.</param>
	private bool IsNumeric(char ch)
	{
		if ('0' <= ch && ch <= '9')
		{
			return true;
		}
		return false;
	}
	/// <summary>
	/// 마블 친구 초대
	/// </summary>
	public void OnClickFBAppRequest()
	{
		if (Application.isEditor == true)
		{
			SingletonGO<ViewControllerMGR>.Instance.ShowToast("에디터 모드에서는 지원하지 않습니다", 0, Global.ToastType.toast_default, 1f);
		}
		else if (FacebookManager.Instance.IsLoggedIn)
		{
			//다음친구 요청 가능일자는 %1월%2일부터입니다.
			if(m_FriendTodayCount > 19)
			{
				SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 262), 0, Global.ToastType.toast_default, 1f);
			}
			else
			{
				FacebookManager.Instance.OnAppRequestCallback = AppRequestCallBack;
				FacebookManager.Instance.AppInvite(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 263));
			}
		}
		else
		{
			OnClickFBAppConnect();
		}
	}

	private void AppRequestCallBack (bool result, string SendFriendIDList)
	{
		if (result == true) {
			// A successful dialog with no friends chosen sends nothing and leaves input unlocked.
			if (string.IsNullOrEmpty (SendFriendIDList) == false) {
				UICamera.ignoreAllEvents = true;
				AllowBackKey = false;
				WebRequest.FriendFBInvite (SendFriendIDList, FBInviteCallBack);
			}
		} else {
			SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 520), 0, Global.ToastType.toast_default, 1f);
		}
	}

	private void FBInviteCallBack (WebResponse.ResponseData response)
	{
		// Unlocks first, then on success locks again for the friend-list refetch, which
		// FriendListCallBack unlocks.
		UICamera.ignoreAllEvents = false;
		AllowBackKey = true;
		if (response.Success == true) {
			SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 519), 0, Global.ToastType.toast_default, 1f);
			UICamera.ignoreAllEvents = true;
			AllowBackKey = false;
			m_RecycleFriendList.m_ScrollView.contentPivot = UIWidget.Pivot.TopLeft;
			m_FBConnect.SetActive (false);
			if (SingletonGO<UserAccount>.Instance.UserLogin.LoginType == AccountType.FACEBOOK) {
				m_FBDisConnect.SetActive (false);
			} else {
				m_FBDisConnect.SetActive (true);
			}

			Facebook.UserInfo userInfo = FacebookManager.Instance.UserInfo;
			WebRequest.FriendList (FriendListCallBack,
				userInfo.Id, userInfo.GetProfileUrl (Facebook.UserInfo.ProfileImageSize.Normal), FacebookManager.Instance.UserFriends);
			// Lets the next CreateContents call fetch again.
			m_IsCreatContents = true;

		}
	}
	/// <summary>
	/// SNS 친구 초대
	/// </summary>
	public void OnClickInvite()
	{
		UICamera.ignoreAllEvents = true;
		AllowBackKey = false;
		WebRequest.InviteUrl (InviteUrlCallBack);
	}
	/// <summary>
	/// URL 출력창 호출and Text
	/// </summary>
	/// <param name="response">Response.</param>
	private void InviteUrlCallBack(WebResponse.ResponseData response)
	{
		if (response.Success == true)
		{
			// The server's invite message and URL are handed to the platform share sheet.
			WebResponseInviteURL inviteUrlInfo = WebResponseInviteURL.Create(response);
			ComUtils.ShareText(inviteUrlInfo.InviteMessage, inviteUrlInfo.InviteUrl);
		}
		UICamera.ignoreAllEvents = false;
		AllowBackKey = true;
	}

	public void OnClickFriendlyMatch()
	{
		AllowBackKey = false;
		// Resets the lobby socket client and shows a waiting indicator. The connect listener stops
		// the wait coroutine and the indicator; the error listener is removed and added again so
		// it is registered once.
		NetworkMGR.ServerInfo lobbyInfo = SingletonGO<NetworkMGR>.Instance.GetServerbyGroup((int)NetworkCommon.LOCATION.LOBBY_KOR);
		LobbyClient.Instance.Reset ();
		SingletonGO<ViewControllerMGR>.Instance.ShowRequestIndicator(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 636));
		LobbyClient.Instance.SocketClient.OnConnectCallback.AddListener((bool success)=>{
			if(waitLobbyConnectCoroutine != null)
			{
				StopCoroutine(waitLobbyConnectCoroutine);
			}
			waitLobbyConnectCoroutine = null;
			SingletonGO<ViewControllerMGR>.Instance.StopRequestIndicator();
		});
		LobbyClient.Instance.SocketClient.OnErrorCallback.RemoveListener (OnLobbyServerError);
		LobbyClient.Instance.SocketClient.OnErrorCallback.AddListener (OnLobbyServerError);
		// The coroutine continues the chain once the socket reports it is connected.
		waitLobbyConnectCoroutine = StartCoroutine (WaitLobbyConnect());

	}
	private IEnumerator WaitLobbyConnect()
	{
		// Polls once per frame with no timeout; only the connect callback or an error stops the
		// indicator earlier.
		while(LobbyClient.Instance.SocketClient.Connected==false)
		{
			yield return null;
		}
		OnReceiveConnectLobby ();
	}

	/// <summary>
	/// 로비 서버 에러 핸들러
	/// </summary>
	private void OnLobbyServerError()
	{
		// Adapts the socket's parameterless error event to the exception handler, using the
		// socket's last exception.
		OnLobbyServerError (LobbyClient.Instance.SocketClient.LastSocketException);
	}

	/// <summary>
	/// 로비 서버 에러 핸들러
	/// </summary>
	/// <param name="exception">Exception.</param>
	private void OnLobbyServerError(Exception exception)
	{
		m_IsClickRequestMatchBtn = false;
		SingletonGO<ViewControllerMGR>.Instance.StopRequestIndicator();
		AllowBackKey = true;
		LobbyClient.Instance.SocketClient.OnErrorCallback.RemoveListener (OnLobbyServerError);
		// If the lobby was joined, only the flags are cleared. Otherwise the disconnect path runs;
		// with IsEnterJoin false, that path also only clears the same flags.
		if(LobbyClient.Instance.IsEnterJoin == true)
		{
			LobbyClient.Instance.IsEnterJoin = false;
			GameClient.Instance.IsEnterGame = false;
		}
		else
		{
			OnGameServerDissconnectFromLobby ();
			LobbyClient.Instance.IsEnterJoin = false;
			GameClient.Instance.IsEnterGame = false;
		}
	}
	/// <summary>
	/// 로비 -> 게임 정상적인 종료 과정이 OutLobby
	/// </summary>
	private void OnGameServerDissconnectFromLobby()
	{
		m_IsClickRequestMatchBtn = false;
		GameClient.Instance.IsEnterGame = false;
		// After a lobby join, leaving is done by sending OutLobby and waiting for
		// OnReceiveOutLobby; otherwise the flags are cleared at once.
		if(LobbyClient.Instance.IsEnterJoin == true)
		{
			SingletonGO<ViewControllerMGR>.Instance.ShowRequestIndicator(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 635));
			LobbyClient.Instance.AddPacketEventListener(ResponsePacketDefine.OUT_LOBBY, OnReceiveOutLobby);
			UnityHelper.Network.PacketSend.OutLobby(LobbyClient.Instance.SocketClient, RequestOutLobby.Create ());
		}
		else
		{
			GameClient.Instance.IsEnterGame = false;
			LobbyClient.Instance.IsEnterJoin = false;
		}
	}
	/// <summary>
	/// 세션 종료 패킷 핸들러
	/// </summary>
	/// <param name="packetEvent">Packet event.</param>
	private void OnReceiveOutLobby(UnityHelper.Network.PacketEvent packetEvent)
	{
		m_IsClickRequestMatchBtn = false;
		LobbyClient.Instance.RemovePacketEventListener(ResponsePacketDefine.OUT_LOBBY, OnReceiveOutLobby);
		ResponseOutLobby res = packetEvent.Create<ResponseOutLobby>();

		// Result 1 means the server confirmed the exit. Any other result shows an error popup
		// whose button does nothing.
		if(res.Result != 1)
		{
			SingletonGO<ViewControllerMGR>.Instance.StopRequestIndicator();
			SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopup(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 626), SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 634),
				() =>
			{
			});
		}
		else
		{
			if(LobbyClient.Instance.SocketClient.Connected == true)
			{
				OnLobbyServerClose();
			}
			else
			{
				LobbyClient.Instance.IsEnterJoin = false;
				GameClient.Instance.IsEnterGame = false;
			}
		}
	}
	/// <summary>
	/// 로비 서버 종료 핸들러
	/// </summary>
	private void OnLobbyServerClose()
	{
		LobbyClient.Instance.IsEnterJoin = false;
		SingletonGO<ViewControllerMGR>.Instance.StopRequestIndicator();

	}
	/// <summary>
	/// 로비 서버 접속 OK
	/// </summary>
	private void OnReceiveConnectLobby()
	{
		LobbyClient.Instance.AddPacketEventListener (ResponsePacketDefine.JOIN_LOBBY, OnReceiveJoinLobby);
		LobbyClient.Instance.AddPacketEventListener (ResponsePacketDefine.ERROR_CONNECT, OnConnectServerError);
		// An invite joins the stored server and room from the invite message; otherwise -1 for
		// both asks for a new friendly room. Both use stage level 2 and the world-hero chapter.
		if(inviteAlert)
		{
			int roomIdx = SingletonGO<UserAccount>.Instance.FriendBattleInviteMessage.RoomIdx;
			int serverId = SingletonGO<UserAccount>.Instance.FriendBattleInviteMessage.ServerId;
			RequestJoinLobby requestJoinLobby = RequestJoinLobby.Create(AppSettings.Instance.GameServerKindName, "FRIENDLY", -1,
				(int)Global.GameKind.FRIENDLY_CHAPTER_WORLDHERO, 2/*스테이지 레벨임. */, "CHAPTER_WORLDHERO", serverId, roomIdx, 0,0L,-1);
			UnityHelper.Network.PacketSend.JoinLobby(LobbyClient.Instance.SocketClient, requestJoinLobby);
		}
		else
		{
			RequestJoinLobby requestJoinLobby = RequestJoinLobby.Create(AppSettings.Instance.GameServerKindName, "FRIENDLY", -1,
				(int)Global.GameKind.FRIENDLY_CHAPTER_WORLDHERO,2/*스테이지 레벨임. */, "CHAPTER_WORLDHERO", -1, -1, 0,0L,-1);
			UnityHelper.Network.PacketSend.JoinLobby(LobbyClient.Instance.SocketClient, requestJoinLobby);
		}

	}
	/// <summary>
	/// JoinLobby 응답
	/// </summary>
	/// <param name="packetEvent">Packet event.</param>
	private void OnReceiveJoinLobby(UnityHelper.Network.PacketEvent packetEvent)
	{
		// One-shot: stops listening for JOIN_LOBBY and starts listening for FROM_LOBBY, which
		// carries the game-server address.
		ResponseJoinLobby res = packetEvent.Create<ResponseJoinLobby>();
		LobbyClient.Instance.RemovePacketEventListener(ResponsePacketDefine.JOIN_LOBBY, OnReceiveJoinLobby);
		LobbyClient.Instance.AddPacketEventListener(ResponsePacketDefine.FROM_LOBBY, OnReceiveFromLobby);
		SingletonGO<ViewControllerMGR>.Instance.StopRequestIndicator();
		SingletonGO<ViewControllerMGR>.Instance.ShowRequestIndicator(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 630));
		if(res.Result != 1)
		{
			SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopup(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 626), SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 629),
				() =>
			{
			});
		}
		else
		{
			// This flag tells the error and disconnect paths that an OutLobby exchange is needed.
			LobbyClient.Instance.IsEnterJoin = true;
		}
	}
	/// <summary>
	/// 게임 서버 명령 핸들러
	/// </summary>
	/// <param name="packetEvent">Packet event.</param>
	private void OnReceiveFromLobby(UnityHelper.Network.PacketEvent packetEvent)
	{
		ResponseFromLobby res = packetEvent.Create<ResponseFromLobby>();
		// 게임 서버 접속 진행률 갱신
		SingletonGO<ViewControllerMGR>.Instance.StopRequestIndicator();
		SingletonGO<ViewControllerMGR>.Instance.ShowRequestIndicator(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 628));
		LobbyClient.Instance.RemovePacketEventListener(ResponsePacketDefine.FROM_LOBBY, OnReceiveFromLobby);
		// The game client is reset and its connect and error listeners registered before Connect
		// is called, so an early result still reaches these handlers.
		GameClient.Instance.Reset ();
		GameClient.Instance.OnErrorEvent.AddListener (OnGameServerError);
		GameClient.Instance.OnConnectEvent.AddListener (ReceiveConnectGame);
		GameClient.Instance.ReceiveFromLobby(res);
		LobbyClient.Instance.SetFromLobby (res);
		// Stored for the JoinGame packet sent from ReceiveConnectGame.
		m_Roomidx = res.RoomIdx;
		GameClient.Instance.Connect(LobbyClient.Instance.BattleIp, LobbyClient.Instance.BattlePort);
	}

	/// <summary>
	/// 게임 서버 에러 핸들러
	/// </summary>
	/// <param name="exception">Exception.</param>
	private void OnGameServerError(Exception exception)
	{
		m_IsClickRequestMatchBtn = false;
		UnityEngine.Debug.LogWarning(string.Format("<color=red>{0}</color>", exception.Message));
		SingletonGO<ViewControllerMGR>.Instance.StopRequestIndicator();
		AllowBackKey = true;
		GameClient.Instance.OnErrorEvent.RemoveListener(OnGameServerError);
		// 이미 사용중임
		if(GameClient.Instance.IsEnterGame == true)
		{

			SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopup(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 626), SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 632),
		        () =>
					{
						OnGameServerDissconnectFromLobby();
					});
		}
		else
		{
			SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopup(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 626), exception.Message,
				() =>
					{
						OnGameServerDissconnectFromLobby();
					});
		}
	}

	/// <summary>
	/// 게임 서버 접속
	/// </summary>
	private void ReceiveConnectGame()
	{
		// Swaps the one-shot connect and error listeners for the packet handlers that handle the
		// join and the room, then sends JoinGame.
		GameClient.Instance.OnConnectEvent.RemoveListener (ReceiveConnectGame);
		GameClient.Instance.OnErrorEvent.RemoveListener (OnGameServerError);
		SingletonGO<ViewControllerMGR>.Instance.StopRequestIndicator();
		SingletonGO<ViewControllerMGR>.Instance.ShowRequestIndicator(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 677));
		GameClient.Instance.AddPacketEventListener(ResponsePacketDefine.ERROR_COMMON, OnCommonServerError);
		GameClient.Instance.AddPacketEventListener(ResponsePacketDefine.ERROR_CONNECT, OnConnectServerError);
		GameClient.Instance.AddPacketEventListener(ResponsePacketDefine.ERROR_RECONNECT, OnReconnectServerError);
		GameClient.Instance.AddPacketEventListener(ResponsePacketDefine.JOIN_GAME_RESULT, ReceiveJoinGameResult);
		GameClient.Instance.AddPacketEventListener(ResponsePacketDefine.JOIN_GAME, ReceiveJoinGame);
		GameClient.Instance.AddPacketEventListener(ResponsePacketDefine.PING, ReceivePing);
		GameClient.Instance.AddPacketEventListener(ResponsePacketDefine.GAME_ROOM_INFO, ReceiveRoomInfo);

		// Settings are kept only when they describe an invited friend, so a join without an invite
		// starts from an empty dictionary.
		if(m_MatchSettingDic.ContainsKey("InviteFriend") == false)
		{
			m_MatchSettingDic.Clear();
		}
		int[] perks = new int[0];
		// The two JoinGame calls differ only in the room key: the stored invite key when joining
		// an invite, otherwise an empty key.
		if(inviteAlert) 
		{
			PacketSend.JoinGame(
				(int)JoinType.REENTER,
				0,
				perks,
				(int)NetworkCommon.LOBBY_CHANNEL.LOBBY,
				(int)NetworkCommon.LOBBY_CHANNEL.FRIENDLY,
				0,
				SingletonGO<UserAccount>.Instance.UserInfo.CurDeck.UserChar.CharIdx,
				"FRIENDLY",
				0,
				LobbyClient.Instance.MapIdx,
				m_Roomidx,
				-1,
				"CHAPTER_WORLDHERO",
				SingletonGO<UserAccount>.Instance.InviteRoomKey,
				0,
				0,
				0L,
				-1
			);
		}
		else
		{
			PacketSend.JoinGame(
				(int)JoinType.REENTER,
				0,
				perks,
				(int)NetworkCommon.LOBBY_CHANNEL.LOBBY,
				(int)NetworkCommon.LOBBY_CHANNEL.FRIENDLY,
				0,
				SingletonGO<UserAccount>.Instance.UserInfo.CurDeck.UserChar.CharIdx,
				"FRIENDLY",
				0,
				LobbyClient.Instance.MapIdx,
				m_Roomidx,
				-1,
				"CHAPTER_WORLDHERO",
				string.Empty, 
				0,
				0,
				0L,
				-1			
			);
		}
	}

	private void ReceivePing(PacketEvent packetEvent)
	{
		int errorCode = packetEvent.ErrorCode;

		// A non-negative error code ends the pending-request state; every ping is passed on to the
		// game client.
		if(errorCode >= 0)
		{
			 m_IsClickRequestMatchBtn = false;
		}
		GameClient.Instance.OnReceivePing(packetEvent);
	}
	/// <summary>
	/// 게임 서버 핸들러
	/// </summary>
	/// <param name="packetEvent">Packet event.</param>
	private void OnCommonServerError(PacketEvent packetEvent)
	{
		m_IsClickRequestMatchBtn = false;
		SingletonGO<ViewControllerMGR>.Instance.StopRequestIndicator();
		AllowBackKey = true;

		int errorCode = packetEvent.ErrorCode;
		
		// Shows the mapped error text; confirming leaves the lobby through
		// OnGameServerDissconnectFromLobby.
		string errorMsg = ErrorCodeMessage.GetMessage(errorCode);

		SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopup(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 626), errorMsg,
			() =>
		{
			OnGameServerDissconnectFromLobby();
		});
	}

	/// <summary>
	/// 게임 서버 접속 에러 핸들러
	/// </summary>
	/// <param name="packetEvent">Packet event.</param>
	private void OnConnectServerError(UnityHelper.Network.PacketEvent packetEvent)
	{
		// This handler reads the error code from the ResponseConnectError body rather than from
		// the packet event.
		ResponseConnectError res = packetEvent.Create<ResponseConnectError>();
		m_IsClickRequestMatchBtn = false;
		SingletonGO<ViewControllerMGR>.Instance.StopRequestIndicator();
		AllowBackKey = true;

		string errorMsg = ErrorCodeMessage.GetMessage(res.ErrCode);

		SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopup(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 626), errorMsg,
			() =>
		{
			OnGameServerDissconnectFromLobby();
		});
	}

	/// <summary>
	/// 게임 서버 접속 에러 핸들러(2)
	/// </summary>
	/// <param name="packetEvent">Packet event.</param>
	private void OnConnectServerError(PacketEvent packetEvent)
	{
		m_IsClickRequestMatchBtn = false;
		SingletonGO<ViewControllerMGR>.Instance.StopRequestIndicator();
		AllowBackKey = true;
		// 에러 코드가 -4 ~ -12 사이일 때 
			// 방에 입장할 수 없습니다. 호스트가 끝났습니다.<종료 버튼 나옴으로써, 종료 버튼>
			// 방을 찾을 수 없습니다. 방이 끝났습니다.<종료 버튼 나옴으로써, 종료 버튼>
			// 방에 모든 인원이 준비 상태입니다.<종료 버튼 나옴으로써, 종료 버튼>
			// 존재하지 않는 방입니다.
			// 유저 정보가 존재하지 않습니다. / 비정상적인 접근입니다.
			// 모르는 오류입니다.
		// 에러 코드가 0보다 작을 때
			// 험악한 욕설을 사용하지 마십시요.
			// 방에 입장할 수 없습니다. 호스트가 끝났습니다.
			// 비정상적인 접근입니다.
			// 동시게임 접속횟수가 초과되었습니다. 종료 버튼
			// 유저 정보가 존재하지 않습니다. 종료 버튼
			// 존재하지 않는 유저입니다. 종료 버튼

		string errorMsg = ErrorCodeMessage.GetMessage(packetEvent.ErrorCode);

		// This handler maps the packet event's own error code; confirming leaves the lobby.
		SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopup(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 626), errorMsg,
			() =>
		{
			OnGameServerDissconnectFromLobby();
		});
	}

	/// <summary>
	/// 재 접속 에러 핸들러
	/// </summary>
	/// <param name="packetEvent">Packet event.</param>
	private void OnReconnectServerError(PacketEvent packetEvent)
	{
		m_IsClickRequestMatchBtn = false;
		SingletonGO<ViewControllerMGR>.Instance.StopRequestIndicator();
		AllowBackKey = true;

		int errorCode = packetEvent.ErrorCode;
		
		// Same popup-and-leave handling as the other error handlers, for the reconnect error
		// packet.
		string errorMsg = ErrorCodeMessage.GetMessage(errorCode);

		SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopup(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 626), errorMsg,
			() =>
		{
			OnGameServerDissconnectFromLobby();
		});
	}
	// if 배치가 완료되고 배치 리시브가 오면. 게임서버 갔다가 방 설정창으로 가는 것 - 방장만 / 방장이 아니라면 방에 있는 유저들의 정보를 수집한다.
	/// <summary>
	/// 게임 서버 입장 결과 핸들러
	/// </summary>
	/// <param name="packetEvent">Packet event.</param>
	private void ReceiveJoinGameResult(PacketEvent packetEvent)
	{
		m_IsClickRequestMatchBtn = false;

		SingletonGO<ViewControllerMGR>.Instance.StopRequestIndicator();
		AllowBackKey = true;
		// One-shot. A failed join shows a popup whose button leaves the lobby; a successful result
		// does nothing more here, since ReceiveJoinGame continues the flow.
		GameClient.Instance.RemovePacketEventListener(ResponsePacketDefine.JOIN_GAME_RESULT, ReceiveJoinGameResult);
		SingletonGO<UserAccount>.Instance.FriendAlert = false;

		if(packetEvent.Success == false)
		{
			// 실패 팝업 이벤트
			SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopup(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 626), SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 631), 
				() =>
			{
				OnGameServerDissconnectFromLobby();
			});
		}
	}

	/// <summary>
	/// 게임 서버 입장 핸들러
	/// </summary>
	/// <param name="packetEvent">Packet event.</param>
	private void ReceiveJoinGame(PacketEvent packetEvent)
	{
		GameClient.Instance.RemovePacketEventListener(ResponsePacketDefine.JOIN_GAME, ReceiveJoinGame);
		GameClient.Instance.RemovePacketEventListener(ResponsePacketDefine.JOIN_GAME_RESULT, ReceiveJoinGameResult);
		// Old room keys are removed first because Dictionary.Add throws on a key that already
		// exists; the four keys are always added as a group, so checking one is enough.
		if (m_MatchSettingDic.ContainsKey("RoomIdx"))
		{
			m_MatchSettingDic.Remove("RoomIdx");
			m_MatchSettingDic.Remove("RoomKey");
			m_MatchSettingDic.Remove("ServerId");
			m_MatchSettingDic.Remove("FriendBattleCnt");
		}
		int roomIdx = packetEvent.GetIntegerValue("RoomIdx");
		string roomKey = packetEvent.GetStringValue("RoomKey");
		int serverId = packetEvent.GetIntegerValue("ServerId");
		int FriendBattleCnt = packetEvent.GetIntegerValue("FriendBattleCnt");
		m_MatchSettingDic.Add("RoomIdx", roomIdx);
		m_MatchSettingDic.Add("RoomKey", roomKey);
		m_MatchSettingDic.Add("ServerId", serverId);
		m_MatchSettingDic.Add("FriendBattleCnt", FriendBattleCnt);
		GameClient.Instance.ReceiveJoinGame(packetEvent);

		// The room panel opens from the coroutine only after room info has also arrived.
		StartCoroutine(CreateRoomInstance(m_MatchSettingDic));
	}

	private IEnumerator CreateRoomInstance(Dictionary<string, object> dic)
	{

		// Clears the stored invite so the next CreateContents call does not join it again.
		SingletonGO<UserAccount>.Instance.FriendAlert = false;
		SingletonGO<UserAccount>.Instance.InviteServer = -1;
		SingletonGO<UserAccount>.Instance.InviteRoomIdx = -1;
		SingletonGO<UserAccount>.Instance.InviteRoomKey = string.Empty;
		// 방을 생성/방에 참여가 완료되었을 때까지 동기화 RoomKey / PlayerInfo
		yield return new WaitUntil(()=>
			m_MatchSettingDic.ContainsKey("RoomKey") == true
			&& m_MatchSettingDic.ContainsKey("PlayerInfo") == true);

		m_FriendlyMatch = SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(Global.AssetBundlePathes.Ui_Prefab_Lobby,
			"panel(lobby_ui_friendlymatch_menu)", GameCommon.m_UiCenter, dic,CheckCallBack) as LobbyUI_FriendlyMatch;
		// Room-info and error handling pass from this view to the match panel, which receives
		// every later room update.
		GameClient.Instance.AddPacketEventListener(ResponsePacketDefine.GAME_ROOM_INFO, m_FriendlyMatch.ReceiveRoomInfo);
		GameClient.Instance.RemovePacketEventListener(ResponsePacketDefine.GAME_ROOM_INFO, ReceiveRoomInfo);
		GameClient.Instance.OnErrorEvent.AddListener (m_FriendlyMatch.OnGameServerError);
		GameClient.Instance.OnErrorEvent.RemoveListener (OnGameServerError);
		m_IsClickRequestMatchBtn = false;
		SingletonGO<ViewControllerMGR>.Instance.StopRequestIndicator ();
	}

	private void CheckCallBack(Dictionary<string, object> dic)
	{
		// Passed to the match panel as its return callback: clears the settings and removes this
		// view's remaining game-server and lobby error handlers.
		AllowBackKey = true;
		m_MatchSettingDic.Clear();
		GameClient.Instance.RemovePacketEventListener(ResponsePacketDefine.ERROR_COMMON, OnCommonServerError);
		GameClient.Instance.RemovePacketEventListener(ResponsePacketDefine.ERROR_CONNECT, OnConnectServerError);
		GameClient.Instance.RemovePacketEventListener(ResponsePacketDefine.ERROR_RECONNECT, OnReconnectServerError);
		LobbyClient.Instance.RemovePacketEventListener(ResponsePacketDefine.ERROR_CONNECT, OnConnectServerError);
	}

	/// <summary>
	/// 게임 서버 룸 정보
	/// </summary>
	/// <param name="packetEvent">Packet event.</param>
	private void ReceiveRoomInfo(PacketEvent packetEvent)
	{
		// Copies each server user into the player info the match panel reads.
		ResponseGameUserInfo res = ResponseGame.Create<ResponseGameUserInfo>(packetEvent);
		string chapterId = res.ChapterId;
		int mapIdx = res.MapIdx;
		int stageLevel = res.StageLevel;
		int mapSize = res.MapSize;
		int userCnt = res.UserCnt;
		List<CNetPlayerInfo> playerInfo = new List<CNetPlayerInfo>();

		for (int i = 0; i < res.Users.Count; ++i)
		{
			GameUserData userData = res.Users[i];

			CNetPlayerInfo player = new CNetPlayerInfo();

			player.BattlePt = userData.BattlePt;
			player.Master = userData.Master;
			player.Ready = userData.Ready;
			player.Index = userData.Num;
			player.UserId = userData.UserId;
			player.Nickname = userData.Nickname;
			player.ProfileImg = userData.ProfileImg;
			player.CharacterId = userData.CharIdx;
			player.CharLevel = userData.CharLevel;
			player.CharType = userData.CharType;
			player.Team = userData.Team;
			player.Nation = userData.Nation;
			playerInfo.Add(player);
		}
		// The six keys are always written as a group, so one check is enough to remove old values
		// before Add.
		if (m_MatchSettingDic.ContainsKey("ChapterId"))
		{
			m_MatchSettingDic.Remove("ChapterId");
			m_MatchSettingDic.Remove("MapIdx");
			m_MatchSettingDic.Remove("StageLevel");
			m_MatchSettingDic.Remove("MapSize");
			m_MatchSettingDic.Remove("UserCnt");
			m_MatchSettingDic.Remove("PlayerInfo");
		}
		m_MatchSettingDic.Add("ChapterId", chapterId);
		m_MatchSettingDic.Add("MapIdx", mapIdx);
		m_MatchSettingDic.Add("StageLevel", stageLevel);
		m_MatchSettingDic.Add("MapSize", mapSize);
		m_MatchSettingDic.Add("UserCnt", userCnt);
		m_MatchSettingDic.Add("PlayerInfo", playerInfo);
	}
	/// <summary>
	/// 마블 친구 연동
	/// </summary>
	public void OnClickFBAppConnect()
	{
		// Editor builds only get a notice. When already logged in, a toast is shown. When the SDK
		// is not initialized, a confirm popup starts initialization; otherwise login starts.
		if (Application.isEditor == true)
		{
			SingletonGO<ViewControllerMGR>.Instance.ShowToast("에디터 모드에서는 지원하지 않습니다", 0, Global.ToastType.toast_default, 1f);
		}
		else if (FacebookManager.Instance.IsLoggedIn)
		{

			SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 525), 0, Global.ToastType.toast_default, 1f);
		}
		else if (FacebookManager.Instance.Initialized == false)
		{

			UI_CommonPopup.DelOk YesCallBack = () =>
			{
				UICamera.ignoreAllEvents = true;
				AllowBackKey = false;

				// Callbacks in this chain are added with += and removed by the handler itself as
				// its first step, so each one fires once per attempt.
				FacebookManager.Instance.OnInitializeCallback += OnInit;
				FacebookManager.Instance.Initialize();
			};

			UI_CommonPopup.DelCancel NoCallBack = () =>
			{

			};
			SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut(string.Empty, SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 467), YesCallBack, NoCallBack,
				null, null, null, string.Empty, string.Empty);
			LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(RootView.GetComponent<UIPanel>().depth - 2);
		}
		else
		{
			UICamera.ignoreAllEvents = true;
			AllowBackKey = false;

			FacebookManager.Instance.OnLoginCallback += OnAuth;
			FacebookManager.Instance.Login();
		}
	}

	private void OnInit(bool Result)
	{
		// Each handler in the chain unlocks first and locks again only when it starts the next
		// step, so any failing branch leaves input usable.
		UICamera.ignoreAllEvents = false;
		AllowBackKey = true;

		FacebookManager.Instance.OnInitializeCallback -= OnInit;
		if (Result == true)
		{
			UICamera.ignoreAllEvents = true;
			AllowBackKey = false;

			// After initialization, a session that is already logged in skips login: it goes
			// straight to loading the profile, or to the friend query when the profile is already
			// loaded.
			if (FacebookManager.Instance.IsLoggedIn)
			{
				if (FacebookManager.Instance.UserInfo == null)
				{

					FacebookManager.Instance.OnUserDataCallback += FBUserData;
					FacebookManager.Instance.LoadUserData();
				}
				else
				{
					FacebookManager.Instance.OnUserFriendsCallback += FriendList;
					FacebookManager.Instance.QueryUserFriends();
				}
			}
			else
			{
				FacebookManager.Instance.OnLoginCallback += OnAuth;
				FacebookManager.Instance.Login();
			}
		}
		else
		{
			SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 522), 0, Global.ToastType.toast_default, 1f);
		}
	}

	private void OnAuth(bool result, string message)
	{
		UICamera.ignoreAllEvents = false;
		AllowBackKey = true;
		FacebookManager.Instance.OnLoginCallback -= OnAuth;
		if (result)
		{
			UICamera.ignoreAllEvents = true;
			AllowBackKey = false;

			if (FacebookManager.Instance.UserInfo == null)
			{
				FacebookManager.Instance.OnUserDataCallback += FBUserData;
				FacebookManager.Instance.LoadUserData();
			}
			else
			{
				FacebookManager.Instance.OnUserFriendsCallback += FriendList;
				FacebookManager.Instance.QueryUserFriends();
			}
		}
		else if (FacebookManager.Instance.IsLoggedIn)
		{
			FacebookManager.Instance.OnRefreashTokenCallback += FBRefreashToken;
			FacebookManager.Instance.RefreashToken();
		}
		else
		{
			FacebookManager.Instance.OnRefreashTokenCallback += FBLoginRefreashToken;
			FacebookManager.Instance.RefreashToken();
		}
	}

	private void FBLoginRefreashToken(bool result, string message)
	{
		FacebookManager.Instance.OnRefreashTokenCallback -= FBLoginRefreashToken;
		if (result)
		{
			OnClickFBAppConnect();
		}
	}

	private void FBRefreashToken(bool result, string message)
	{
		FacebookManager.Instance.OnRefreashTokenCallback -= FBRefreashToken;
		// On refresh failure the session is closed and a toast shown; success leaves things as
		// they are.
		if (!result)
		{
			if (FacebookManager.Instance.IsLoggedIn)
			{
				FacebookManager.Instance.LogOut();
			}
			SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 258), 0, Global.ToastType.toast_default, 1f);
		}
	}

	private void FBUserData(bool result, string message)
	{
		UICamera.ignoreAllEvents = false;
		AllowBackKey = true;
		FacebookManager.Instance.OnUserDataCallback -= FBUserData;
		if (result)
		{
			UICamera.ignoreAllEvents = true;
			AllowBackKey = false;

			// With the profile loaded, the chain continues to the friend query, which ends in
			// FriendList.
			FacebookManager.Instance.OnUserFriendsCallback += FriendList;
			FacebookManager.Instance.QueryUserFriends();
		}
		else
		{
			SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 523), 0, Global.ToastType.toast_default, 1f);
		}
	}

	private void FriendList(bool result, string message)
	{

		UICamera.ignoreAllEvents = false;
		AllowBackKey = true;
		FacebookManager.Instance.OnUserFriendsCallback -= FriendList;
		// A non-null friend list means the query worked. The list screen then switches to linked
		// mode and requests the server list with the Facebook data, which FriendListCallBack
		// unlocks.
		if (FacebookManager.Instance.UserFriends != null)
		{
			UICamera.ignoreAllEvents = true;
			AllowBackKey = false;

			m_FBConnect.SetActive (false);
			if(SingletonGO<UserAccount>.Instance.UserLogin.LoginType == AccountType.FACEBOOK)
			{
			m_FBDisConnect.SetActive (false);
			}
			else
			{
			m_FBDisConnect.SetActive (true);
				if(m_IsFirst)
				{
					m_IsFirst = false;
					SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 521), 0, Global.ToastType.toast_default, 1f);
				}
			}

			Facebook.UserInfo userInfo = FacebookManager.Instance.UserInfo;
			m_RecycleFriendList.m_ScrollView.contentPivot = UIWidget.Pivot.TopLeft;
			WebRequest.FriendList(FriendListCallBack,
				userInfo.Id, userInfo.GetProfileUrl(Facebook.UserInfo.ProfileImageSize.Normal), FacebookManager.Instance.UserFriends);
			m_IsCreatContents = true;
		}
		else
		{
			SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 524), 0, Global.ToastType.toast_default, 1f);
		}

	}

	public void OnClickFBLogOut()
	{
		// Logout happens only after the confirmation popup.
		UI_CommonPopup.DelOk CallBack = () =>
		{
			FBLogOut();
		};

		UI_CommonPopup.DelCancel NoCallBack = () =>
		{
		};
		SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut(string.Empty, SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 509), CallBack, NoCallBack,
			null, null, null, string.Empty, string.Empty);
	}
	private void FBLogOut()
	{
		// The back key is locked and an indicator shown until FaceBookLogOut sees the session end.
		AllowBackKey = false;
		SingletonGO<ViewControllerMGR>.Instance.ShowRequestIndicator(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 724));
		FacebookManager.Instance.LogOut();
		StartCoroutine (FaceBookLogOut());
	}

	private IEnumerator FaceBookLogOut()
	{
		// Polls once per frame until the SDK reports logged out, then refetches the list without
		// SNS data.
		while (FacebookManager.Instance.IsLoggedIn)
		{
			yield return null;
		}
		SingletonGO<ViewControllerMGR>.Instance.StopRequestIndicator();
		AllowBackKey = true;
		m_RecycleFriendList.m_ScrollView.contentPivot = UIWidget.Pivot.Center;
		// Lets the next successful link show its toast again.
		m_IsFirst = true;
		WebRequest.FriendList(FriendListCallBack, string.Empty, string.Empty, null);
		m_FBDisConnect.SetActive (false);
		// The connect button is shown only when the SNS tab is open.
		if (m_ToggleIdx == 1) {
			m_FBConnect.SetActive (true);
		}
		m_RecycleFriendListCol.enabled = false;
		 yield return null;
	}
}
}
