/*
 * Manages a voice and text chat client for the app: Communicate is the abstract contract for a
 * chat client, with shared callbacks and connection flags, and CommunicationManager is a
 * persistent singleton that owns one concrete client. On Start, and only when IsEnabled holds, it
 * builds a Vivox-backed client, and later focus changes drive login and logout. TryLogin sends the
 * account user id, and a coroutine waits until the client reports LoggedIn before asking it to
 * rejoin its channel. Destroy and quit both log out, and destroy also drops the client reference.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Base for concrete chat clients; the public delegate fields let other code subscribe to incoming
/// channel messages and to state updates, while the flag and state fields hold connection status
/// for subclasses to keep current.
/// </summary>
public abstract class Communicate : ICommunication
{
    public delegate void OnChannelMessageReceivedMethod(string profileurl, string nickname, string message, string userid);
    public delegate void OnAfterValueUpdatedMethod(bool IsSelf, bool IsSpeak, bool IsLogin);

    public OnChannelMessageReceivedMethod onChannelMessageReceivedMethod;
    public OnAfterValueUpdatedMethod onAfterValueUpdatedMethod;

    public bool IsVoice = false;
    public bool IsText = false;
    public ChannelConnectionState TextState = ChannelConnectionState.Disconnected;
    public ChannelConnectionState AudioState = ChannelConnectionState.Disconnected;
    public bool IsException = false;
  

    public abstract CommunicateLoginState LoginState { get; set; }
    public abstract void JoinIn(string channelName, bool isVoice, bool isText);
    public abstract void LeaveChannel();
    public abstract void Login(string UserId);
    public abstract void LogOut();
    public abstract void MuteOther(string userid, bool mute);
    public abstract void ReJoinIn();
    public abstract void SendDirectMessage(string userid);
    public abstract void SendMessage(string message);
    public abstract void SetInputVolume(bool IsSpeak);
    public abstract bool IsNotNullChannel();
}

[UnityHelper.Persistent(true)]
public sealed class CommunicationManager : UnityHelper.MonoSingleton<CommunicationManager>
{
    public Communicate CommunicationClient;
    public bool CanLoad = false;

    /// <summary>
    /// Starts true so IsEnabled can pass on the first Start; SetupCommunicationClient sets it false
    /// if no client was created, which turns IsEnabled off from then on.
    /// </summary>
    bool IsHaveClient = true;

    public bool IsEnabled
    {
        get
        {
            // True only when the app settings enable the Vivox chat SDK, the game is not running
            // in the Unity editor, and a client could be created.
            return dalmeTra.BlueMarbleM.Client.AppSettings.Instance.UseVivoxChatSDK && !Application.isEditor && IsHaveClient;
        }
    }

    #region MonoBehaviour
    void Start()
    {
        if (!IsEnabled) return;

        SetupCommunicationClient();
    }

    void Update()
    {

    }

    protected override void OnDestroy()
    {
        // Logs out and clears the client before the singleton base teardown runs.
        DestroyCommunicationClient();
        base.OnDestroy();
    }
    #endregion

    public void DestroyCommunicationClient()
    {
        if(CommunicationClient == null) return;

        CommunicationClient.LogOut();
        CommunicationClient = null;
    }

    protected override void OnApplicationQuit()
    {
        if (CommunicationClient == null) return;

        CommunicationClient.LogOut();

        base.OnApplicationQuit();
    }
    void OnApplicationFocus(bool focus)
    {
        // Nothing happens in the editor, without a client, or until CanLoad has been set true.
        if (Application.isEditor || CommunicationClient == null|| CanLoad == false) return;

        // Regaining focus outside the InGame scene logs in again; losing focus, or regaining it
        // while InGame, logs out.
        if (focus && !UnityHelper.MonoSingleton<UnityHelper.SceneManager>.Instance.IsActiveScene(UnityHelper.SceneManager.eSceneType.InGame))
        {
            TryLogin();
        } else
        {
            CommunicationClient.LogOut();
        }
    }

    void SetupCommunicationClient()
    {
        // Both China service targets and every other target set up the same Vivox client.
        switch (dalmeTra.BlueMarbleM.Client.AppSettings.Instance.ServiceTarget)
        {
            case dalmeTra.BlueMarbleM.Client.AppSettings.eServiceTarget.China_NoLicensed:
            case dalmeTra.BlueMarbleM.Client.AppSettings.eServiceTarget.China_Licensed:
                SetupCommunicationClientByVivox();
                break;
            default:
                SetupCommunicationClientByVivox();
                break;
        }

        // Records whether setup produced a client, so a failed setup makes IsEnabled false.
        IsHaveClient = CommunicationClient != null;
    }

    void SetupCommunicationClientByVivox()
    {
        CommunicationClient = new VivoxCommunicate();
        switch (Application.platform)
        {
            case RuntimePlatform.OSXEditor:
            case RuntimePlatform.OSXPlayer:
                break;
            case RuntimePlatform.WindowsPlayer:
            case RuntimePlatform.WindowsEditor:
                break;
            case RuntimePlatform.IPhonePlayer:
                break;
            case RuntimePlatform.Android:
                break;
        }
    }

    /// <summary>
    /// Requires CommunicationClient to be set, because it is dereferenced without a check; the user
    /// id is sent in string form, and WaitLogin finishes with the rejoin once login completes.
    /// </summary>
    public void TryLogin()
    {
        CommunicationClient.Login(SingletonGO<UserAccount>.Instance.UserInfo.UserId.ToString());
        StartCoroutine(WaitLogin());
    
    }
    IEnumerator WaitLogin()
    {
        // WaitUntil re-checks the login state each frame, so the rejoin runs in the first frame
        // the client reports LoggedIn; until then the coroutine keeps waiting while this component
        // runs.
        yield return new WaitUntil(() => { return CommunicationClient.LoginState == CommunicateLoginState.LoggedIn; });
        CommunicationClient.ReJoinIn();
    }
}
