/*
 * Manages the player's saved login account and logout for the whole app. A per-provider login
 * component derives from this class: a click calls OnLogin, which raises OnLoginCallback with the
 * component, and the subclass's RequestLogin sends the request and reports through ResponseLogin.
 * The account record is static and shared, kept in PlayerPrefs under "Account" by LoadAccount,
 * SaveAccount and RemoveAccount. LoadAccount or CreateAccount must run before ChangeAccount,
 * LogOut or RequestLogin, since those read Account directly.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

public abstract class BaseLogin : MonoBehaviour
{
    /// <summary>
    /// Serializable so the event can be wired in the inspector; listeners receive the login
    /// component that was clicked.
    /// </summary>
    [Serializable]
    public class ClickedEvent : UnityEvent<BaseLogin> { }

    [SerializeField]
    protected NetworkCommon.AccountType accountType;
    public ClickedEvent OnLoginCallback = new ClickedEvent();

    /// <summary>
    /// Runs once at the end of LogOut, then is cleared, so a caller must subscribe again before
    /// each logout.
    /// </summary>
    static public UnityAction OnLogOutCallback;
    /// <summary>
    /// One-shot: ResponseLogin invokes it for a single login response and then sets it back to
    /// null.
    /// </summary>
    static public UnityAction<WebResponse.ResponseData> OnLoginResponseCallback = null;

    /// <summary>
    /// LogOut clears IsLogined on this instance, so it must be assigned before LogOut runs.
    /// </summary>
    public static BaseLogin ActiveLogin
    {
        get;
        set;
    }

    public NetworkCommon.AccountType AccountType
    {
        get
        {
            return this.accountType;
        }
    }

    public bool IsLogined
    {
        get;
        set;
    }

    /// <summary>
    /// Shared by every login component; only LoadAccount and CreateAccount replace the instance,
    /// and the other methods change its fields.
    /// </summary>
    public static SaveAccount Account
    {
        get;
        private set;
    }

    void Awake()
    {
        this.IsLogined = false;
    }

    public void OnLogin()
    {
        if(this.OnLoginCallback != null)
        {
            this.OnLoginCallback.Invoke(this);
        }
    }

    /// <summary>
    /// Stops the background music and clears the lobby's first-entry flag; ChangeAccount calls it
    /// just before reloading the entry scene.
    /// </summary>
    public static void SystemOut()
    {
        UnityHelper.MonoSingleton<dalmeTra.BlueMarbleM.Client.SoundManager>.Instance.StopBgm();
        LobbySceneController.isEnterLobbyFirst = false;
    }

    public static void ChangeAccount(NetworkCommon.AccountType accountType, string userId)
    {
        // An empty or null id leaves the saved account, the scene and the music untouched.
        if (string.IsNullOrEmpty(userId) == true)
        {
            return;
        }

        BaseLogin.Account.AccountType = accountType;
        BaseLogin.Account.UserId = userId;
        // The password is always the device's unique identifier, not something the user enters.
        BaseLogin.Account.PassWord = SystemInfo.deviceUniqueIdentifier;
        BaseLogin.SaveAccount();

        SystemOut();
        UnityEngine.SceneManagement.SceneManager.LoadScene("Entry");
    }

    public static void LogOut()
    {
        // Account types with no case here, such as UNKNOWN, skip the provider sign-out and only
        // get the local cleanup below.
        switch (BaseLogin.Account.AccountType)
        {
            case NetworkCommon.AccountType.GOOGLE:          UnityHelper.MonoSingleton<GooglePlayGamesManager>.Instance.SignOut();       break;
            case NetworkCommon.AccountType.FACEBOOK:        UnityHelper.MonoSingleton<FacebookManager>.Instance.LogOut(null);           break;
            case NetworkCommon.AccountType.GODLIKE:         UnityHelper.MonoSingleton<GodlikeServiceManager>.Instance.Logout();         break;
            case NetworkCommon.AccountType.China_MJ:        UnityHelper.MonoSingleton<dalmeTra.BlueMarbleM.Client.MJServiceManager>.Instance.LogOut();              break;
        }


        ActiveLogin.IsLogined = false;
        UnityHelper.MonoSingleton<dalmeTra.BlueMarbleM.Client.SoundManager>.Instance.StopBgm();

        LobbySceneController.isEnterLobbyFirst = false;

        // Pre8 유저데이터 + 키조작에 대한 예외처리.
        Config.BackUp();        

        // This removes every PlayerPrefs key, so the Config backup just before and the restore
        // just after keep Config's values alive through the wipe.
        PlayerPrefs.DeleteAll();

        Config.Restore();

        // 게스트로그인 중도 포기 시 튜토리얼 초기화.
        SingletonGO<UserAccount>.Instance.ThisResultGame.Guide = 0;

        SingletonGO<UserAccount>.Instance.StartItemList.Clear();
        // 계정 종료 시 Deck 정보 초기화.
        SingletonGO<UserAccount>.Instance.m_DeckInventory.RemoveAllBySlot();

        // Resets Account in memory to an empty UNKNOWN record; the "Account" key is already gone
        // after DeleteAll.
        RemoveAccount();

        if (OnLogOutCallback != null)
        {
            OnLogOutCallback();
        }

        OnLogOutCallback = null;
    }

    /// <summary>
    /// When nothing is stored under "Account", it falls back to an empty UNKNOWN account, so
    /// Account is non-null afterwards.
    /// </summary>
    public static void LoadAccount()
    {
        BaseLogin.Account = ComUtils.LoadPlayerPrefs<SaveAccount>("Account", true);

        if (BaseLogin.Account == null)
        {
            BaseLogin.CreateAccount();
        }
    }

    /// <summary>
    /// Produces the logged-out state: UNKNOWN type with an empty id and password. Nothing is
    /// written to PlayerPrefs.
    /// </summary>
    public static void CreateAccount()
    {
        BaseLogin.Account = new SaveAccount();
        BaseLogin.Account.AccountType = NetworkCommon.AccountType.UNKNOWN;
        BaseLogin.Account.UserId = string.Empty;
        BaseLogin.Account.PassWord = string.Empty;
    }

    public static void RemoveAccount()
    {
        BaseLogin.CreateAccount();

        PlayerPrefs.DeleteKey("Account");
    }

    /// <summary>
    /// Writes nothing when Account is null, so LoadAccount or CreateAccount must run first.
    /// </summary>
    public static void SaveAccount()
    {
        if (BaseLogin.Account != null)
        {
            ComUtils.SavePlayerPrefs("Account", BaseLogin.Account, true);
        }
    }

    /// <summary>
    /// Does nothing in the base class; each provider-specific subclass overrides it to send its own
    /// request.
    /// </summary>
    public virtual void RequestLogin(UnityAction<bool, string> callback = null)
    {
    }

    /// <summary>
    /// Passes the server response to whoever registered OnLoginResponseCallback and then clears it,
    /// so a late second response reaches no one.
    /// </summary>
    protected void ResponseLogin(WebResponse.ResponseData response)
    {
        if(OnLoginResponseCallback != null)
        {
            OnLoginResponseCallback(response);
        }
        OnLoginResponseCallback = null;
    }
}
