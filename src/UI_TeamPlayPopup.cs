using dalmeTra.BlueMarbleM.Client;
using System.Collections.Generic;
using UnityEngine.Events;

/// <summary>
/// 팀전 팝업. (In Main scene)
/// </summary>
public sealed class UI_TeamPlayPopup : ViewController
{
	/// <summary>
	/// 팀전 레이블.
	/// </summary>
	public UILabel TeamLabel;

	/// <summary>
	/// On/Off 레이블.
	/// </summary>
	public UILabel OnOffLabel;

	/// <summary>
	/// On/Off 스프라이트.
	/// </summary>
	public UISprite OnOffSprite;

	/// <summary>
	/// 친구 정보.
	/// </summary>
	private Friend Friendinfo;

	/// <summary>
	/// 솔로 플레이 시작.
	/// </summary>
	private UnityAction VoidAction;

	/// <summary>
	/// 팀 플레이 시작.
	/// </summary>
	private UnityAction<Friend> WaitAction;

	/// <summary>
	/// 친구 리스트.
	/// </summary>
	private List<Friend> FriendList;

	/// <summary>
	/// This only forwards to the base class.
	/// </summary>
	public override void OnCreate(string assetName)
	{
		base.OnCreate(assetName);
	}

	/// <summary>
	/// 초기화.
	/// </summary>
	/// <param name="friends"></param>
	public void Init(List<Friend> friends, UnityAction unityAction, UnityAction<Friend> waitfriend)
	{
		AllowBackKey = true;

		VoidAction = unityAction;
		WaitAction = waitfriend;

		SetFriendInfo(friends);
	}

	/// <summary>
	/// 친구 정보 셋팅.
	/// </summary>
	/// <param name="friends"></param>
	private void SetFriendInfo(List<Friend> friends)
	{
		// This stored list is what gets handed to the friend list popup when the team button is
		// pressed.
		FriendList = friends;
		int friendCount = friends.Count;
		string friendCntStr = string.Empty;

		// With one or more friends available, the count is shown in green with ON; with zero it is
		// shown in red with OFF.
		if(friendCount > 0)
		{
			friendCntStr = string.Format("[3EE714FF]{0}[-]", friendCount);
			OnOffLabel.text = "[3EE714FF]ON[-]";
			OnOffSprite.spriteName = "btn_radio_cyan";
		}
		else
		{
			friendCntStr = string.Format("[CA2E2EFF]{0}[-]", friendCount);
			OnOffLabel.text = "[CA2E2EFF]OFF[-]";
			OnOffSprite.spriteName = "btn_radio_magenta";
		}
		// The label reads available/total, for example 3 available out of 10 friends shows "3/10",
		// with the 3 colored.
		TeamLabel.text = string.Format("{0}/{1}", friendCntStr, UserAccount.Instance.MarbleFriendList.Count);
	}

	/// <summary>
	/// 싱글 플레이.
	/// </summary>
	public void OnClickSolo()
	{
		// The popup closes first and then solo play starts; VoidAction must not be null.
		BackButton();
		VoidAction();
	}

	/// <summary>
	/// 팀 플레이.
	/// </summary>
	public void OnClickTeam()
	{
		// The cast returns null if the loaded prefab has no UI_TeamPlay_FriendList_Popup, and the
		// Init call would then throw.
		UI_TeamPlay_FriendList_Popup TeamList_Popup = SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(Global.AssetBundlePathes.Ui_Prefab_Popup, "UI_Teamplay_friendlist_Popup") as UI_TeamPlay_FriendList_Popup;
		TeamList_Popup.Init(FriendList, WaitFriend);
	}
	/// <summary>
	/// 팀플레이 친구 선택.
	/// </summary>
	/// <param name="friendinfo"></param>
	private void WaitFriend(Friend friendinfo)
	{
		// Unlike VoidAction, a null team callback is tolerated here.
		if(WaitAction != null)
		{
			WaitAction(friendinfo);
		}
		
		// Once a friend is picked, both this popup and the friend list popup close.
		BackButton();
	}

	/// <summary>
	/// 백키.
	/// </summary>
	protected override void BackButton()
	{
		// AllowBackKey blocks both the back key and the programmatic close calls above.
		if (!AllowBackKey)
			return;

		SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this);
	}
}
