/*
 * Holds the callbacks, last result and friend lists of a Facebook login singleton, which callers
 * use by assigning its public UnityAction fields and reading its status properties. The members
 * with behaviour are the initialize-failure report, the early answer in Login when IsLoggedIn is
 * true, the time-scale toggle used when the game is hidden, and Clear, which OnDestroy runs before
 * the base teardown.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using Facebook;
using System.Collections.Generic;
using UnityHelper;

[Persistent(true)]
public sealed class FacebookManager : MonoSingleton<FacebookManager>
{
    public UnityAction<bool> OnInitializeCallback = null;
    public UnityAction<bool, string> OnLoginCallback = null;
    public UnityAction<bool, string> OnUserDataCallback = null;
    public UnityAction<bool, string> OnTaggableFriendsCallback = null;
    public UnityAction<bool, string> OnUserFriendsCallback = null;
    public UnityAction<bool, string> OnAppRequestCallback = null;
    public UnityAction<bool, string> OnRefreashTokenCallback = null;



    public enum ResultType { Failure = -1, None = 0, Success = 1, Cancel = 2}

    public bool Initialized { get { return false; } }
    public bool IsLoggedIn { get { return false; } }
    public Facebook.UserInfo UserInfo { get; private set; }
    public ResultType LastResult { get; private set; }
    public List<Facebook.UserInfo> TaggableFriends { get; private set; }
    public List<Facebook.UserInfo> UserFriends { get; private set; }
    public string UserId { get { return string.Empty; } }
    public bool IsFriendListPermission = false;

    List<string> permissions;

    protected override void OnAwake()
    {
        // Every instance starts at None before any request has reported an outcome.
        LastResult = ResultType.None;
    }

    protected override void OnDestroy()
    {
        // Clear runs before base.OnDestroy so that no callback set by another object outlives this
        // singleton and keeps that object referenced.
        Clear();
        base.OnDestroy();
    }

    public void Clear()
    {
        OnInitializeCallback = null;
        OnLoginCallback = null;
        OnUserDataCallback = null;
        OnTaggableFriendsCallback = null;
        OnUserFriendsCallback = null;
        OnAppRequestCallback = null;
        OnRefreashTokenCallback = null;
    }

    public void SetLoginPermissions(List<string> permissions)
    {
        // Stores the caller's list reference, not a copy, so later changes the caller makes to
        // that list show through here.
        this.permissions = permissions;
    }
    void OnInitializeComplete()
    {
        if (Initialized)
        {
        }
        else
        {
            // On failure the error is logged first, then OnInitializeCallback, if assigned,
            // receives false; the success branch does nothing.
            Debug.LogError("Failed to Initialize the Facebook SDK");

            if (OnInitializeCallback != null)
                OnInitializeCallback(false);
        }
    }

    void OnHideUnity(bool isGameShown)
    {
        if (!isGameShown)
        {
            // A hidden game freezes time-driven updates with timeScale 0. Showing it again sets 1,
            // which overwrites any other scale set meanwhile.
            Time.timeScale = 0;
        }
        else
        {
            Time.timeScale = 1;
        }
    }

    public void Initialize()
    {
        if (Initialized == false)
        {
            return;
        }
    }

    public void Login()
    {
        // When already logged in, the callback gets true with this message and the method returns
        // early; with a null callback it just returns.
        if (IsLoggedIn)
        {
            if (OnLoginCallback != null)
                OnLoginCallback(true, "IsLoggedIn\n");

            return;
        }
    }

    public void RefreashToken()
    {
    }

    public void LoadUserData()
    {
    }

    public void QueryTaggableFriends()
    {
    }

    public void AppInvite(string message)
    {
    }

    public void QueryUserFriends()
    {
    }

    public void LogOut(UnityAction callback = null)
    {
    }

    IEnumerator WaitLogOut(UnityAction callback)
    {
        yield break;
    }
}
