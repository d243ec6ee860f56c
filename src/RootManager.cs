/*
 * Tears down and rebuilds the app's manager singletons. Initialize runs Cleanup, which drops
 * communication, asset bundles, the localize and sound managers, each object in SingletonList and
 * the other root objects of this scene. It then resets screen size, IsEnd and logging. WaitFrame
 * then waits on SingletonList's destroyed entries, clears the list and creates the managers again.
 * It sets IsEnd true once done, so IsEnd is false between the two calls.
 */
using BestHTTP;
using DG.Tweening.Core;
using dalmeTra.BlueMarbleM.Client;
using dalmeTra.BlueMarbleM.Client.Theme;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityHelper;
using UnityHelper.AssetBundles;

[Persistent(true)]
public sealed class RootManager : MonoSingleton<RootManager>
{
    public bool IsEnd = false;

    public int ScreenWidth  { get; private set; }
    public int ScreenHeight { get; private set; }

    public LocalizeMaterialManager          LocalizeMaterialManagerInstance = null;
    public dalmeTra.BlueMarbleM.Client.SoundManager SoundManagerInstance    = null;
    
    public GameThemeManager                 gameThemeManager = null;

    public List<MonoBehaviour>              SingletonList = new List<MonoBehaviour>();

    private void ResetManager(GameObject MgrGameObject)
    {
        if (MgrGameObject != null)
        {
            Destroy(MgrGameObject);
        }        
    }

    public void Initialize()
    {
        AppSettings.eServiceMode oldServiceMode = AppSettings.Instance.ServiceMode;

        Cleanup();
            IsApplicationTerminating = false;
            ScreenWidth     = Screen.width;
            ScreenHeight    = Screen.height;
            IsEnd           = false;

        // Live mode forces logging off, and any other mode copies AppSettings.logEnabled.
        if (oldServiceMode != AppSettings.eServiceMode.Live)
        {
            LogEnabled      = AppSettings.Instance.logEnabled;
        }
        else
        {
            LogEnabled = false;
        }

    }

    public void WaitFrame()
    {
        int removeCount = 0;

        // Each pass adds one to removeCount for every null (destroyed) entry, and passes repeat
        // until that running total reaches the list's count. An empty list skips the loop and logs
        // zero.
        while (removeCount < SingletonList.Count)
        {
            for (int i = 0; i < SingletonList.Count; ++i)
            {
                MonoBehaviour item = SingletonList[i];
                if (item == null)
                {
                    removeCount++;
                }
            }
        }

        Debug.Log("RootManager.WaitFrame() : Removed singleton object count = " + removeCount);
        // Cleared so the destroyed entries are gone before the managers below are created.
        SingletonList.Clear();

        // Create를 강제로 호출해서 일정프레임 대기 시간 하나 삭제
        GameClient.Create();
        LobbyClient.Create();
        BackButtonManager.Create();
        TutorialManager.Create();
        SceneManager.Create();

        IGAWorksManager.Create();
        FacebookManager.Create();
        InAppPurchaseManager.Create();
        CountryCodeManager.Create();
        GodlikeServiceManager.Create();
        UnityAdsManager.Create();
        UnityAnalyticsManager.Create();

        CommonManager.Create();
        CommunicationManager.Create();

        // Firebase is created only outside the editor, and its token callback stores each received
        // token in UserAccount.FirebaseToken.
        if (!Application.isEditor)        
        {
            FirebaseManager.Create();
            FirebaseManager.Instance.OnTokenReceived = (string token) => 
            {               
                Debug.LogFormat("FirebaseToken: {0}", token);
                UserAccount.FirebaseToken = token;               
            };

            FirebaseManager.Instance.OnInitialized = () =>
            {
                Debug.Log("FirebaseManager initialized.");                
            };
        }

        AnalyticsManager.Create();

        // Signals that every manager above has been created again.
        IsEnd = true;
    }

    /// <summary>
    /// In Live mode the getter always reports false. The setter changes the Unity logger only
    /// outside the editor and forces it off in Live mode, so in the editor setting this has no
    /// effect.
    /// </summary>
    public bool LogEnabled
    {
        get
        {
            if (AppSettings.Instance.IsLive == true)
            {
                return false;
            }

            return Debug.unityLogger.logEnabled;
        }
        set
        {
            if (Application.isEditor == false)
            {
                if (AppSettings.Instance.IsLive == true)
                {
                    Debug.unityLogger.logEnabled = false;
                }
                else
                {
                    Debug.unityLogger.logEnabled = value;
                }
            }
        }
    }

    public GameThemeManager GameThemeManager
    {
        get
        {
            return this.gameThemeManager;
        }
        internal set
        {
            this.gameThemeManager = value;
        }
    }

    private void Cleanup()
    {
        CommunicationManager.Instance.DestroyCommunicationClient();

        AssetBundleManagerExtensions.ClearCachedTextures();
        // Passing true also unloads objects already loaded from the bundles.
        AssetBundle.UnloadAllAssetBundles(true);

        if (LocalizeMaterialManagerInstance != null)
        {
            LocalizeMaterialManagerInstance.SetInitialize(false);
            LocalizeMaterialManagerInstance = null;
        }

        if (SoundManagerInstance != null)
        {
            SoundManagerInstance.SetInitialize(false);
            SoundManagerInstance = null;
        }

        // Removes this manager first so the loop below cannot destroy its own object.
        this.SingletonList.Remove(this);
        StringBuilder sb = new StringBuilder();
        sb.AppendLine("RootManager.Cleanup() : Cleanup singleton objects");
        for (int i = 0; i < this.SingletonList.Count; ++i)
        {
            MonoBehaviour item = SingletonList[i];
            if (item != null)
            {
                sb.AppendLine(item.gameObject.name);
                DestroyImmediate(item.gameObject);
            }
        }

        // Destroys the other root objects of this scene. It spares this one and any carrying
        // DOTweenComponent or HTTPUpdateDelegator, so tweening and HTTP updating keep running.
        GameObject[] objs = gameObject.scene.GetRootGameObjects();
        for (int i = 0; i < objs.Length; ++i)
        {
            bool tweenerNotRemoved = objs[i].GetComponent<DOTweenComponent>() == null;
            bool httpNotRemoved = objs[i].GetComponent<HTTPUpdateDelegator>() == null;
            if (objs[i] != this.gameObject && tweenerNotRemoved && httpNotRemoved)
            {
                DestroyImmediate(objs[i]);
            }
        }

        Debug.Log(sb.ToString());
    }
}
