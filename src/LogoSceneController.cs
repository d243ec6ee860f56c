/*
 * Prepares the start-up scene and brings up the title. Awake registers the static instance and
 * creates the sound and root managers. It also applies config, string and UI-scale defaults, hides
 * the title UI, and sets server-selection mode from whether the game runs in the editor. Start
 * calls the analytics Logo hook and fits cameras to the safe area. Outside server-selection mode
 * it calls Action at once to fade the title in, then it launches DelayedStart. DelayedStart
 * initialises asset bundles if needed, applies any theme saved in PlayerPrefs, starts the native
 * listener, and checks connectivity; this either starts the native binding or shows a popup that
 * repeats the check.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using dalmeTra.BlueMarbleM.Client;
using dalmeTra.BlueMarbleM.Client.Data;
using dalmeTra.BlueMarbleM.Client.Theme;
using dalmeTra.BlueMarbleM.Client.UI;
using UnityHelper;
using UnityHelper.AssetBundles;
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;

public sealed class LogoSceneController : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so the scene instance that woke last is the one returned.
    /// </summary>
    static LogoSceneController instance;
    public static LogoSceneController Instance { get { return instance; } }

    [SerializeField] UIRoot popupUIRoot;
    [SerializeField] UIRoot root;
    [SerializeField] MainUI_Title mainuiTitle;

    /// <summary>
    /// Serialized, but Awake overwrites it in both branches, so the inspector value has no effect;
    /// it ends up true only in the editor.
    /// </summary>
    [SerializeField] bool selectServerMode;
    [SerializeField] GameObject selectServer;

    [SerializeField] GameObject mainTitle;
    [SerializeField] UIPanel fadePanel;

    void Awake()
    {
        instance = this;

        BaseLogin.SystemOut();

        UnityHelper.MonoSingleton<SoundManager>.Create();

        // The callback returns true only when SslPolicyErrors is None, so any chain, name or
        // missing-certificate error fails the TLS handshake for requests that go through
        // ServicePointManager.
        ServicePointManager.ServerCertificateValidationCallback = (p1, p2, p3, p4) => { return p4 == SslPolicyErrors.None; };

        DefaultSettings();

        // 타이틀 UI가 안보여서 공통 설정 이후 레이어 아래에 메세지 박스를 통해 출력되지 않도록 설정되어 비활성화
        // not active on UI(title)
        mainuiTitle.gameObject.SetActive(false);
        mainuiTitle.popupTransform = popupUIRoot.transform;



        // Editor runs use the Test server with the server picker shown; device builds hide the
        // picker and turn off editor resource loading, and Action later forces the Real server.
        if (Application.isEditor) {
            AppSettings.Instance.gameServerMode = AppSettings.eGameServerKind.Test;
            selectServerMode = true;
        } else {
            selectServerMode = false;
            AppSettings.Instance.resourceLoadEditor = false;
        }

        if (selectServer != null) {
            selectServer.SetActive(selectServerMode);
        }

        if (Application.isEditor == false && Application.platform == RuntimePlatform.Android) {
            SetAndroidScreenOrientation();
        }
    }

    private void SetAndroidScreenOrientation() {
        // Both landscape directions follow the device's system auto-rotate setting; when it is
        // off, neither landscape side may autorotate.
        Screen.autorotateToLandscapeRight = Screen.autorotateToLandscapeLeft = DeviceAutoRotationIsOn();
    }

    private bool DeviceAutoRotationIsOn() {
        using (AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
            AndroidJavaObject context = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
            AndroidJavaClass settingsClass = new AndroidJavaClass("android.provider.Settings$System");
            // Reads Android's Settings.System value "accelerometer_rotation" through JNI, using
            // the current activity's content resolver; 1 means auto-rotate is on.
            int autoRotationMode = settingsClass.CallStatic<int>("getInt", context.Call<AndroidJavaObject>("getContentResolver"), "accelerometer_rotation");

            return autoRotationMode == 1 ? true : false;
		}

    }

    void Start()
    {
        AnalyticsManager.Instance.Logo();
        Config.AdjustAllCameraRenderSpaceToSafeArea();
        // In server-selection mode the title stays inactive, as Awake left it, until something
        // calls Action.
        if (selectServerMode == false)
        {
            // go to lightsout scene ~~
            Action();
        }

        StartCoroutine(DelayedStart());


    }

    IEnumerator DelayedStart()
    {
        Debug.Log("LocoSceneController.DelayedStart()");
        // wait for a loaded asset bundle.
        if (AssetBundleManager.IsInitialized == false)
        {
            var request = AssetBundleManager.Instance.Initialize();
            // The initialise coroutine is awaited only when a request exists and a manifest is
            // present; otherwise the theme and network steps run without waiting.
            if (request != null && AssetBundleManager.Instance.ExistManifest)
                yield return StartCoroutine(request);

            Debug.Log("<color=green>SceneEntry.WaitReady() : AssetBundleManager initialized.</color>");
        }
        else
            Debug.LogWarning("<color=green>SceneEntry.WaitReady() : AssetBundleManager initialized already!</color>");

        // ThemeData
        StartGameTheme();

        NativeListener.instance.init();
        InternetReach();

        yield return null;
    }

    public void Action()
    {
        if (!Application.isEditor)
        {
            AppSettings.Instance.gameServerMode = AppSettings.eGameServerKind.Real;
        }

        mainuiTitle.gameObject.SetActive(true);
        mainTitle.SetActive(true);

        // The fade panel's alpha is tweened to 0 over one second; the panel is then deactivated so
        // it no longer sits over the title.
        DOTween.To(() => fadePanel.alpha, alpha => fadePanel.alpha = alpha, 0f, 1)
            .OnComplete(() =>
                {
                    fadePanel.gameObject.SetActive(false);
                });
    }

    bool startedTheme;
    public bool StartedTheme { get { return startedTheme; } }



    void DefaultSettings()
    {
        UnityHelper.MonoSingleton<RootManager>.Create();
        Config.DefaultSettings();
        SingletonGO<StrMGR>.Instance.Initialize();

        // Worked: ratio 0 (16:9) gives scale mode 1, and any other ratio gives mode 0; both UI
        // roots get the same mode.
        int aspect_ratio = Config.ratio; // _aspect_ratio :: 0.is 16:9, 1.is over 16:9
        popupUIRoot.UpdateScaleMode((AppMGR.UIScaleMode)(aspect_ratio == 0 ? 1 : 0));
        root.UpdateScaleMode((AppMGR.UIScaleMode)(aspect_ratio == 0 ? 1 : 0));
    }

    // must call after param data initialized.
    // After calling this function, param.TableData(ie.ThemeData data) preparation is complete.
    void StartGameTheme()
    {
        Debug.Log("<color=green>StartGameTheme()</color>");

        ThemeDataTable.Data curThemeData = null;

        // A missing or empty "GameThemeData" entry leaves no theme applied, yet startedTheme still
        // becomes true.
        var themeJson = PlayerPrefs.GetString("GameThemeData");
        if (!string.IsNullOrEmpty(themeJson))
        {
            Debug.Log("LogSceneController.StartGameTheme() : Load game theme data from JSON => " + themeJson);
            curThemeData = JsonUtility.FromJson<ThemeDataTable.Data>(themeJson);
            // Register, Change and Apply run in that order, using the saved data's ThemeIdx.
            GameThemeManager.Instance.Register(curThemeData);
            GameThemeManager.Instance.Change(curThemeData.ThemeIdx);
            GameThemeManager.Instance.Apply();
        }

        startedTheme = true;
    }

    //////////////////////////////////////////////////////////////////////////////////////
    void InternetReach() {

        if ( Application.internetReachability == NetworkReachability.NotReachable )
        {
            // The string fetched from OUTGAMEUI at 665 is itself used as the key for a second
            // lookup in Category.UNKNOWN.
            string text = SingletonGO<StrMGR>.Instance.GetString( Category.UNKNOWN , SingletonGO<StrMGR>.Instance.GetString( Category.OUTGAMEUI , 665 ) );

            // InternetReach itself is the popup's callback, so when the popup invokes it the check
            // repeats and shows another popup while still offline; the back key cannot dismiss it,
            // and UI events are re-enabled so the popup can be used.
            UI_CommonPopup popup = MainUI_Title.Instance.NotifyMessageBox( text , InternetReach );
            popup.AllowBackKey = false;
            UICamera.ignoreAllEvents = false;
        }
        else
        {
            // The native binding is initialised only once the network is reported as reachable.
            NativeBinding.MJInit();
        }

        


    }






}
