using dalmeTra.BlueMarbleM.Client;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 친구 목록 팝업 (스크롤뷰)
/// </summary>
public class UI_TeamPlay_FriendList_Popup : ViewController
{
	/// <summary>
	/// 팝업 리스트
	/// </summary>
	public UIRecycleListScroll RecycleListScroll;

	/// <summary>
	/// 팝업 리스트가 없을 때 나오는 UI
	/// </summary>
	public GameObject EmptyObj;

	/// <summary>
	/// 친구 정보 메소드
	/// </summary>
	private UnityAction<Friend> TeamUnityAction;

	/// <summary>
	/// 친구 정보.
	/// </summary>
	private Friend FriendInfo;


	/// <summary>
	/// 초기화
	/// </summary>
	/// <param name="friends"></param>
	public void Init(List<Friend> friends, UnityAction<Friend> unityAction)
	{
		// Back key is enabled up front; a refresh turns it off until the friend list response
		// comes back.
		AllowBackKey = true;

		TeamUnityAction = unityAction;

		SetFriendList(friends);
	}

	/// <summary>
	/// 친구 리스트 정보를 셋팅한다.
	/// </summary>
	/// <param name="friends"></param>
	private void SetFriendList(List<Friend> friends)
	{
		// An empty list only shows EmptyObj and leaves the scroll items and their callback as they
		// were.
		if (friends.Count > 0)
		{
			EmptyObj.SetActive(false);
			// The panel depth is read once here and captured by the item callback below.
			int depth = RecycleListScroll.m_Panel.depth;

			// Items are recycled, so this callback rebinds whichever item object is reused to the
			// friend at position seq.
			RecycleListScroll.onInitializeItem = (go, seq) =>
			{
				UIMailItemDisplayInfo info = go as UIMailItemDisplayInfo;
				info.Index = seq;

				// The captured friends list is used for indexing, so the list passed in must not
				// shrink while the scroll shows it.
				info.SetDisplayTeamInvite(friends[seq], depth, WaitFriend);
			};

			RecycleListScroll.Init(friends.Count, true);
		}
		else
		{
			EmptyObj.SetActive(true);
		}
	}

	/// <summary>
	/// 팀플레이 초대 친구 선택
	/// </summary>
	private void WaitFriend(Friend friendinfo)
	{
		// The selection is passed on before this popup removes itself.
		TeamUnityAction(friendinfo);
		BackButton();
	}

	/// <summary>
	/// 새로고침 버튼
	/// </summary>
	public void OnClickRefresh()
	{
		// All UI input and the back key are blocked until FriendListResponse runs; it turns them
		// back on whether the request succeeds or fails.
		UICamera.ignoreAllEvents = true;
		AllowBackKey = false;
		WebRequest.FriendList(FriendListResponse);
	}
	private void FriendListResponse(WebResponse.ResponseData response)
	{
		if (response.Success)
		{
			WebResponseFriendList list = WebResponseFriendList.Create(response);

			// The new list is built from UserAccount.Instance.MarbleFriendList, not from the
			// parsed response object.
			List<Friend> baseFriends = new List<Friend>();

			// 전투중이 아니고, 앱 사용하는 사람으로 필터링
			for (int i = 0; i < UserAccount.Instance.MarbleFriendList.Count; i++)
			{
				// Only friends with on == 1 and battle == 0 are kept, which filters out anyone
				// offline or already in a battle.
				if (UserAccount.Instance.MarbleFriendList[i].on == 1 && UserAccount.Instance.MarbleFriendList[i].battle == 0)
				{
					baseFriends.Add(UserAccount.Instance.MarbleFriendList[i]);
				}
			}

			SetFriendList(baseFriends);
		}

		UICamera.ignoreAllEvents = false;
		AllowBackKey = true;
	}

	/// <summary>
	/// 백버튼
	/// </summary>
	protected override void BackButton()
	{
		// While a refresh is pending, closing is ignored, so the response never arrives for a
		// popup that is already gone.
		if (!AllowBackKey)
			return;

		SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this);
	}

}
