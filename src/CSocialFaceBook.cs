/*
 * Presents the social-login surface as a scene singleton whose members do no real work. The status
 * properties report initialized and logged in, while user and friend data come back null. Each
 * request method only shows a toast through the view controller manager saying the feature is not
 * supported in editor mode. The static events start with an empty handler, so they can be raised
 * without a null check even when nobody has subscribed; nothing here raises them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CSocialFaceBook : SingletonGO<CSocialFaceBook>
{
	public static event System.Action OnInitCompleteAction = delegate () { };
	public static event System.Action<bool> OnFocusChangedAction = delegate (bool hasFocus) { };
	public static event System.Action<FB_LoginResult> OnAuthCompleteAction = delegate (FB_LoginResult result) { };
	public static event System.Action<FB_Result> OnUserDataRequestCompleteAction = delegate (FB_Result result) { };
	public static event System.Action<FB_Result> OnFriendsDataRequestCompleteAction = delegate (FB_Result result) { };
	public static event System.Action<FB_Result> OnInvitableFriendsDataRequestCompleteAction = delegate (FB_Result result) { };
	public bool _IsLoadedImage = false;

    public bool IsInited
    {
        get { return true; }
    }

    public bool IsLoggedIn
    {
        get { return true; }
    }

    /// <summary>
    /// Callers must handle null here even though IsLoggedIn reports true.
    /// </summary>
    public Facebook.UserInfo userInfo
    {
        get { return null; }
    }

    public List<Facebook.UserInfo> friendsList
    {
        get { return null; }
    }

    public void AppRequest()
    {
        SingletonGO<ViewControllerMGR>.Instance.ShowToast("에디터 모드에서는 지원하지 않습니다.");
    }

    // 시작할 때 실행해 주세요 
    public void Init()
    { 
        SingletonGO<ViewControllerMGR>.Instance.ShowToast("에디터 모드에서는 지원하지 않습니다.");
    }

    public void Login()
    {
        SingletonGO<ViewControllerMGR>.Instance.ShowToast("에디터 모드에서는 지원하지 않습니다.");
    }

    public void LoadFrientdsInfo(int limit)
    {
        SingletonGO<ViewControllerMGR>.Instance.ShowToast("에디터 모드에서는 지원하지 않습니다.");
    }

    /// <summary>
    /// 로그인한 유저가 자신의 정보를 불러옵니다.
    /// </summary>
    public void LoadUserData()
    {
         SingletonGO<ViewControllerMGR>.Instance.ShowToast("에디터 모드에서는 지원하지 않습니다.");
    }
}
