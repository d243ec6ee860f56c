/*
 * Drives a patch screen that fades in, checks for updated asset bundles and downloads them,
 * records the new resource version, initializes the asset bundle manager and reloads every data
 * table, then fades out and reports back. Initialize stores the server response and the callback
 * and then calls Open. When Open's fade-in completes, it starts the downloader, whose result
 * handler InitializeAssetBundleDownloader either goes straight to ResourceDownloadFinished or runs
 * a storage check and a confirmation popup before RequestAssetBundles. ResourceDownloadFinished
 * chains Finished, LoadData and Close, and Close calls the callback once with the cancel flag. A
 * separate text-resource path (LoadResourceData, Verification, Download, RetryDownload) compares a
 * saved resource list with files on disk and fetches changed entries over HTTP.
 */
using System.Text;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.Purchasing;

using DG.Tweening;
using BestHTTP;


using UnityEngine.Events;
using UnityHelper;

using UnityHelper.AssetBundles;
using UnityEngine.Networking;

using dalmeTra.BlueMarbleM.Client;
using dalmeTra.BlueMarbleM.Client.UI;



using static WebResponseResourceJson;

/// <summary>
/// Patch screen component whose single live instance is exposed through the static instance field,
/// which Awake sets and OnDestroy clears.
/// </summary>
public sealed class UIPatchWindow : ViewController
{
    #region inspacter field

    /// <summary>
    /// Open and Close fade this panel's alpha between 0 and 1, and retry popups take its depth plus
    /// one so they draw above it.
    /// </summary>
    [Space]
    [SerializeField]
    private UIPanel panel;

    /// <summary>
    /// Each phase sets this to the fraction of items finished so far, from 0 to 1, and resets it to
    /// 0 when the phase starts.
    /// </summary>
    [SerializeField]
    private UIProgressBar totalProgressBar;

    /// <summary>
    /// In this class the bar is only reset to 0, when asset bundle downloading begins.
    /// </summary>
    [SerializeField]
    private UIProgressBar currentProgressBar;

    [SerializeField]
    private UILabel titleLabel;

    [SerializeField]
    private UILabel contentLabel;

    [SerializeField]
    private UILabel percentLabel;

    /// <summary>
    /// Shown only for the Korea service target, where SetupBgmInformation fills it from a localized
    /// string.
    /// </summary>
    [SerializeField]
    private UILabel uiLabelBgmInformation;

    [Space, Header("[ 로딩 팁 관련 ]")]
    [SerializeField]
    private GameObject loadingObject; // 로딩 게임 오브젝트

    [SerializeField]
    private GameObject loadingTipGuidesObject = null;

    [SerializeField]
    private UIEventTrigger uiButtonGoToPrevTip; // 이전 로딩팁으로 이동 버튼.

    [SerializeField]
    private UIEventTrigger uiButtonGoToNextTip; // 다음 로딩팁으로 이동 버튼.
    #endregion

    #region private field

    /// <summary>
    /// Opening tip instantiated from local resources; it is hidden as soon as a bundled tip
    /// displays.
    /// </summary>
    private GameObject defaultLoadingTipGuide;
    /// <summary>
    /// Set only when the loaded tip container carries a UILoadingTipGuideController, so every use
    /// checks it for null first.
    /// </summary>
    private UILoadingTipGuideController loadingTipGuideController = null;

    /// <summary>
    /// Close calls this with the cancel flag after the fade-out and then clears it, so it fires
    /// once for each Initialize.
    /// </summary>
    private UnityAction<bool> finishedCallback;

    /// <summary>
    /// Server resource list that Verification walks and that DataDownloadFinished saves under the
    /// ResourceData key.
    /// </summary>
    private ResourceJsonData resourceJsonData;

    /// <summary>
    /// 다운로드 해야될 항목 ResourceInfo List
    /// </summary>
    private List<ResourceInfo> downloadResourceInfoList;

    /// <summary>
    /// 재시도 해야될 항목 ResourceInfo List
    /// </summary>
    private List<ResourceInfo> retryDownloadResourceInfoList;

    /// <summary>
    /// 이전에 Download했던 항목
    /// </summary>
    private ResourceJsonData loadResourceData;
    /// <summary>
    /// Server response reused for downloader initialization and its retry popup, and for the
    /// version that SaveLastResourceVersionInfo writes.
    /// </summary>
    private WebResponseResourceLast resourceLast;

    /// <summary>
    /// 저장시킨 데이터를 설정하기 위한 변수
    /// </summary>
    bool dirty = false;


    /// <summary>
    /// Set when the user declines the download or storage is short. It also ends the manifest wait
    /// in InitializeAssetBundleManager, is passed to finishedCallback, and is reset afterwards.
    /// </summary>
    private bool cancel = false;


    /// <summary>
    /// Captured in Start and captured again just before muting in RequestAssetBundles; for Korea,
    /// Close restores it only if music is still playing.
    /// </summary>
    private float savedBgmVolume;


    /// <summary>
    /// True from Open until Close begins, which is before the fade-out has finished.
    /// </summary>
    private bool isOpened = false;

    // Addressable 리소스를 강제로 불러오기 위해 AssetBundleManager.Initialize() 코루틴을 종료해야할 경우가 있음.
    private Coroutine coInitializer;

    #endregion

    #region public property


    public float Percent
    {
        set
        {
            // Formats with at most one decimal, so 33.333 shows as 33.3% and 100 shows as 100%.
            this.percentLabel.text = string.Format("{0:0.#}%", value);
        }
    }

    public float TotalProgress
    {
        set
        {
            this.totalProgressBar.value = value;
        }
    }

    public float CurrentProgress
    {
        set
        {
            this.currentProgressBar.value = value;
        }
    }

    public int Depth
    {
        get
        {
            // Exposes the panel depth that retry popups are placed above.
            return this.panel.depth;
        }

        set
        {
            this.panel.depth = value;
        }
    }

    public string Title
    {
        set
        {
            this.titleLabel.text = value;
        }
    }

    public string Content
    {
        set
        {
            this.contentLabel.text = value;
        }
    }


    public bool IsOpened
    {
        get
        {
            return this.isOpened;
        }
    }


    #endregion

    #region Unity function

    void Awake()
    {
		// Last Awake wins; OnDestroy clears the field again.
		instance = this;

        if (panel != null)
        {
            // Starting at alpha 0 makes Open's fade begin from invisible.
            panel.alpha = 0f;
        }

        if (uiButtonGoToPrevTip != null)
        {
            uiButtonGoToPrevTip.gameObject.SetActive(false);
        }
        if (uiButtonGoToNextTip != null)
        {
            uiButtonGoToNextTip.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Registers the packages that must arrive first, builds the default tip and the music notice,
    /// and remembers the current music volume. Targets other than Korea start bundled tips once the
    /// first required assets exist. Korea starts them only after the user accepts the download, in
    /// StartAssetDownloading.
    /// </summary>
    private void Start()
    {
        SetupFirstDownloadAssets();
        SetupLoadingTipGuidesDefault();
        SetupBgmInformation();

        this.savedBgmVolume = SoundManager.Instance.BgmManager.Volume;

        if (AppSettings.Instance.ServiceTarget != AppSettings.eServiceTarget.Korea)
        {
            StartCoroutine(StartConditionalPlayLoadingTipGuides());
        }
    }

    void OnDestroy()
    {
        instance = null;
    }

    #endregion

    #region private function

    private void SetupBgmInformation()
    {
        if (uiLabelBgmInformation != null)
        {
            if (AppSettings.Instance.ServiceTarget == AppSettings.eServiceTarget.Korea)
            {
                string bgmInformation = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 356);
                uiLabelBgmInformation.text = bgmInformation;
                uiLabelBgmInformation.gameObject.SetActive(true);
            }
            else
            {
                uiLabelBgmInformation.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Adds four packages to the downloader's first-download list: the active platform name, font,
    /// loadingtip and servicetarget, each with a null second argument.
    /// </summary>
    private void SetupFirstDownloadAssets()
    {
        var info = new AssetBundleDownloader.DownloadAssetPackageInfo(UnityHelper.Utility.ActivePlatformName, null);
        AssetBundleDownloader.Instance.firstDownloadFilePackageInfos.Add(info);

        info = new AssetBundleDownloader.DownloadAssetPackageInfo("font", null);
        AssetBundleDownloader.Instance.firstDownloadFilePackageInfos.Add(info);

        info = new AssetBundleDownloader.DownloadAssetPackageInfo("loadingtip", null);
        AssetBundleDownloader.Instance.firstDownloadFilePackageInfos.Add(info);

        info = new AssetBundleDownloader.DownloadAssetPackageInfo("servicetarget", null);
        AssetBundleDownloader.Instance.firstDownloadFilePackageInfos.Add(info);
    }

    /// <summary>
    /// 초기화가 완료되고 필수 리소스 파일들이 로컬에 존재할 경우(다운로드 되었을 경우) 로딩팁을 재생한다.
    /// </summary>
    /// <returns></returns>
    private IEnumerator StartConditionalPlayLoadingTipGuides()
    {
        // Polls once a second instead of every frame; the loop has no timeout.
        while (! AssetBundleDownloader.Instance.IsDownloadedFirstRequiredAssets)
        {
            yield return new WaitForSeconds(1f);
        }

        SetupLoadingTipGuidesExtra();
        PlayLoadingTipGuidesExtra();
    }

    /// <summary>
    /// Shows the first tip and hides the default tip when that succeeds, starts the tip sequence,
    /// then updates the arrows to match the tip count.
    /// </summary>
    private void PlayLoadingTipGuidesExtra()
    {
        if (loadingTipGuideController != null)
        {
            var displayResult = loadingTipGuideController.Display(index: 0);
            if (displayResult != null)
            {
                if (this.defaultLoadingTipGuide != null)
                {
                    this.defaultLoadingTipGuide.SetActive(false);
                }
            }
            loadingTipGuideController.Play();
        }

        SetupPrevNextArrow();
    }

    /// <summary>
    /// The arrows are shown only when there are at least two tips and hidden with zero or one; the
    /// activeSelf checks skip SetActive calls that would change nothing.
    /// </summary>
    private void SetupPrevNextArrow()
    {
        if (this.loadingTipGuideController == null)
        {
            return;
        }

        int count = this.loadingTipGuideController.LoadingTipGuideCount;
        if (count > 1)
        {
            if (this.uiButtonGoToPrevTip != null)
            { 
                if(this.uiButtonGoToPrevTip.gameObject.activeSelf == false)
                {
                    this.uiButtonGoToPrevTip.gameObject.SetActive(true);
                }
            }
            if (this.uiButtonGoToNextTip != null)
            {
                if (this.uiButtonGoToNextTip.gameObject.activeSelf == false)
                {
                    this.uiButtonGoToNextTip.gameObject.SetActive(true);
                }
            }
        }
        else
        {
            if (this.uiButtonGoToPrevTip != null)
            {
                if (this.uiButtonGoToPrevTip.gameObject.activeSelf)
                {
                    this.uiButtonGoToPrevTip.gameObject.SetActive(false);
                }
            }
            if (this.uiButtonGoToNextTip != null)
            {
                if (this.uiButtonGoToNextTip.gameObject.activeSelf)
                {
                    this.uiButtonGoToNextTip.gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Instantiates loadingtip_1_opening from the language folder given by
    /// DefaultLoadingTipDirectory under the tip parent. It is hidden for Korea and shown for every
    /// other target.
    /// </summary>
    private void SetupLoadingTipGuidesDefault()
    {
        if (loadingTipGuidesObject == null)
        {
            return;
        }

        string defaultLoadingTipPath = UnityHelper.Utility.CombinePath(DefaultLoadingTipDirectory, "loadingtip_1_opening");
        defaultLoadingTipGuide = UnityHelper.ResourceManager.LoadAndInstantiate(defaultLoadingTipPath, loadingTipGuidesObject.transform, false, string.Empty);

        if (AppSettings.Instance.ServiceTarget == AppSettings.eServiceTarget.Korea)
        {
            if (defaultLoadingTipGuide.activeSelf)
            {
                defaultLoadingTipGuide.SetActive(false);
            }
        }
        else
        {
            if (!defaultLoadingTipGuide.activeSelf)
            {
                defaultLoadingTipGuide.gameObject.SetActive(true);
            }
        }
    }

    private void SetupLoadingTipGuidesExtra()
    {
        if(loadingTipGuidesObject == null)
        {
            return;
        }

        string dirName;
        string assetBundleName;
        GameObject container;

        // Each target picks a folder name and loads it from the loadingtip bundle, except Korea,
        // which loads a video tip prefab from a local path. Global and any unlisted target use the
        // Korea folder name.
        switch (AppSettings.Instance.ServiceTarget)
        {
            case AppSettings.eServiceTarget.Global:
                dirName = "LoadingTipGuides-Korea";
                assetBundleName = UnityHelper.Utility.CombinePath("loadingtip", dirName);
                container = UnityHelper.AssetBundles.AssetBundleManagerExtensions.LoadAndInstantiate(assetBundleName, dirName, loadingObject.transform, true);
                break;
            case AppSettings.eServiceTarget.Korea:
                dirName = "LoadingTipGuidesVideo-Korea";
                assetBundleName = UnityHelper.Utility.CombinePath("StreamingDatas/Korea/UI/Loading",dirName);
                container = UnityHelper.ResourceManager.LoadAndInstantiate(assetBundleName, loadingObject.transform, true, ".prefab");
                
                break;
            case AppSettings.eServiceTarget.Thailand:
                dirName = "LoadingTipGuides-Thailand";
                assetBundleName = UnityHelper.Utility.CombinePath("loadingtip", dirName);
                container = UnityHelper.AssetBundles.AssetBundleManagerExtensions.LoadAndInstantiate(assetBundleName, dirName, loadingObject.transform, true);
                break;
            case AppSettings.eServiceTarget.China_Licensed:
            case AppSettings.eServiceTarget.China_NoLicensed:
                dirName = "LoadingTipGuides-China";
                assetBundleName = UnityHelper.Utility.CombinePath("loadingtip", dirName);
                container = UnityHelper.AssetBundles.AssetBundleManagerExtensions.LoadAndInstantiate(assetBundleName, dirName, loadingObject.transform, true);
                break;
            default:
                dirName = "LoadingTipGuides-Korea";
                assetBundleName = UnityHelper.Utility.CombinePath("loadingtip", dirName);
                container = UnityHelper.AssetBundles.AssetBundleManagerExtensions.LoadAndInstantiate(assetBundleName, dirName, loadingObject.transform, true);
                break;
        }

        // When no container comes back, loadingTipGuideController keeps whatever value it already
        // had.
        if (container != null)
        {
            this.loadingTipGuideController = container.GetComponent<UILoadingTipGuideController>();
        }

        if (loadingTipGuideController != null)
        {
            // The controller is told which bundle it came from; Close later calls Unload on it.
            loadingTipGuideController.assetBundleName = assetBundleName;

            var display = loadingTipGuideController.Display(index: 0);
            if (display != null)
            {
                if (this.defaultLoadingTipGuide != null)
                {
                    this.defaultLoadingTipGuide.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Returns the index of the first resourceJsonData entry whose ResName matches ignoring case,
    /// or -1 when none does; for example "Item.json" matches an entry named "item.json".
    /// </summary>
    private int FindFromName(string name)
    {
        int index = -1;

        for (int i = 0; i < this.resourceJsonData.List.Length; ++i)
        {
            ResourceInfo info = this.resourceJsonData.List[i];
            if (info.ResName.Equals(name, System.StringComparison.OrdinalIgnoreCase))
            {
                index = i;
                break;
            }
        }

        return index;
    }

    /// <summary>
    /// Waits each frame for the manifest download or for cancel, then runs the manager's Initialize
    /// routine as a nested coroutine when it returns one. Open keeps the handle in coInitializer so
    /// a later Open can stop a run that is still going.
    /// </summary>
    private IEnumerator InitializeAssetBundleManager()
    {
        // Cancel also ends this wait, so the Initialize call below runs even if the manifest never
        // arrived.
        while (!this.cancel && !AssetBundleDownloader.Instance.IsDownloadedAssetBundleManifest)
        {
            yield return null;
        }

        Debug.Log("UIPatchWindow.InitializeAssetBundleManager() : AssetBundle Manifest file was downloaded.");

        var request = UnityHelper.AssetBundles.AssetBundleManager.Instance.Initialize();
        if (request != null)
        {
            yield return StartCoroutine(request);
        }

        Debug.Log("UIPatchWindow.InitializeAssetBundleManager() : Load asset bundle manifest file completed.");
    }

    /// <summary>
    /// Saves the server resource list when nothing was stored before or when Verification found
    /// changes, then moves on to the asset bundle phase.
    /// </summary>
    private IEnumerator DataDownloadFinished()
    {
        // 데이타 다운로드 중...
        Title = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 662);

        if (this.loadResourceData == null || this.dirty)
        {
            ComUtils.SavePlayerPrefs("ResourceData", this.resourceJsonData, false);
        }
        yield return StartCoroutine(LoadAssetBundlesData());
    }

    /// <summary>
    /// 리소스 다운로드가 완료된다면 호출되는 함수
    /// </summary>
    /// <returns></returns>
    private IEnumerator ResourceDownloadFinished()
    {
        // 리소스 다운로드 완료
        Title = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 652);
        Content = string.Empty;
        TotalProgress = 1;
        Percent = 100;

        // The version is recorded as soon as all downloads have succeeded, before manager
        // initialization and table loading run.
        SaveLastResourceVersionInfo();

        yield return StartCoroutine(Finished());
    }

    
    /// <summary>
    /// Stores the service target, service mode, the server's last resource version and the app
    /// version as JSON under LastResourceVersion; PlayerPrefs.Save writes it out immediately.
    /// </summary>
    private void SaveLastResourceVersionInfo()
    {
        // 리소스 버전 갱신
        AppSettings.Instance.LastResourceVersionInfo.Set(AppSettings.Instance.ServiceTarget, AppSettings.Instance.ServiceMode, resourceLast.LastResVersion, AppSettings.Instance.ApplicationVersion);
        var json = JsonUtility.ToJson(AppSettings.Instance.LastResourceVersionInfo);

        PlayerPrefs.SetString("LastResourceVersion", json);
        PlayerPrefs.Save();

    }

    /// <summary>
    /// Waits for Unity's cache to be ready, runs manager initialization inline, prepares localized
    /// materials and pauses for a second. It then applies the current language to the string
    /// manager and starts table loading.
    /// </summary>
    private IEnumerator Finished()
    {
        while (!Caching.ready)
        {
            yield return null;
        }

        // Yielding the iterator runs it nested inside this coroutine. This run is separate from
        // the one Open starts through coInitializer.
        yield return InitializeAssetBundleManager();

        LocalizeMaterialManager.Instance.PrePare();

        yield return new WaitForSeconds(1);

        SingletonGO<StrMGR>.Instance.SupportLanguage = AppSettings.Instance.CurrentLanguage;
        StartCoroutine(LoadData());
    }

    /// <summary>
    /// Reloads strings when they are marked dirty, resets the table manager, reloads sound data if
    /// the tables had changed, then loads each table with per-table error logging. It ends by
    /// closing the window, or by showing a retry popup when the retry list is not empty.
    /// </summary>
    private IEnumerator LoadData()
    {
        if (SingletonGO<StrMGR>.Instance.Dirty)
        {
            SingletonGO<StrMGR>.Instance.LoadStrings();
        }

        retryDownloadResourceInfoList = new List<ResourceInfo>();

        // 데이터 설정 중...
        Title = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 659);
        Content = string.Empty;
        TotalProgress = 0;

        int waitCount = 0;

        // SoundManager 다시 로드하기. AssetBundle 다운로드 후 새로 로드된 sound 정보사용하기 위해.
        var tableDirty = SingletonGO<TableMGR>.Instance.Dirty;
        SingletonGO<TableMGR>.Instance.Reset();
        if (tableDirty)
        {
            SoundManager.Instance.Reload();
        }

        for (int i = 0; i < SingletonGO<TableMGR>.Instance.Container.Count; ++i)
        {
            var data = SingletonGO<TableMGR>.Instance.Container[i];

            // 데이터 설정 중...({0}/{1})
            string format = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 658);
            Title = string.Format(format, i + 1, SingletonGO<TableMGR>.Instance.Container.Count);

            if (Application.isEditor)
            {
                Content = data.GetName();
            }

            // A failing table is logged and skipped; the loop continues and progress still
            // advances.
            try
            {
                data.Load();
            }
            catch (System.Exception e)
            {
                Debug.LogError("UIPatchWindow.LoadData() : Load Failed... ==> " + data.GetName() + System.Environment.NewLine + "[Message] = " + e.Message + System.Environment.NewLine + "[StackTrace] = " + e.StackTrace);
            }

            // Because of the post-increment the check sees 0 through 10, so the coroutine pauses
            // briefly after the 11th, 22nd and later items instead of after every item.
            if (waitCount++ >= 10)
            {
                waitCount = 0;
                yield return new WaitForSeconds(0.001f);
            }

            // For example, after table 3 of 12 the bar shows 0.25.
            TotalProgress = (float)(i + 1) / (float)SingletonGO<TableMGR>.Instance.Container.Count;
        }

        if (this.retryDownloadResourceInfoList.Count > 0)
        {
            // The saved list is reloaded and dirty is cleared before the popup offers
            // RetryDownload.
            this.dirty = false;
            this.loadResourceData = ComUtils.LoadPlayerPrefs<ResourceJsonData>("ResourceData", false);

            string title = SingletonGO<StrMGR>.Instance.GetString(Category.UNKNOWN, SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 626));
            string message = SingletonGO<StrMGR>.Instance.GetString(Category.UNKNOWN, SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 661));
            var popup = MainUI_Title.Instance.CreateCommonPopupOut(title, message, ()=> 
            { 
                 StartCoroutine(RetryDownload()); 
            });

            var popupPanel = popup.GetComponent<UIPanel>();
            // One level above the patch panel, so the popup draws on top of it.
            popupPanel.depth = panel.depth + 1;
        }
        else
        {
            // 데이터 설정 완료
            Title = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 660);
            Content = string.Empty;
            TotalProgress = 1;

            yield return new WaitForSeconds(1);

            Close();
        }
    }

    /// <summary>
    /// Stops the tips and, for Korea, restores the remembered music volume if music is playing. The
    /// panel then fades out over half a second. Only when the fade completes are the labels and
    /// progress cleared, the tips unloaded and finishedCallback called with cancel, after which the
    /// callback and cancel are reset.
    /// </summary>
    private void Close()
    {
        if (this.loadingTipGuideController != null)
        {
            this.loadingTipGuideController.Stop();
        } 

        if (AppSettings.Instance.ServiceTarget == AppSettings.eServiceTarget.Korea)
        {
            // 이전 볼륨으로 되돌리기.
            if (SoundManager.Instance.BgmManager.IsPlaying)
            {
                SoundManager.Instance.BgmManager.Volume = this.savedBgmVolume;
            } 
        }

        this.isOpened = false;
        DOTween.To(() => this.panel.alpha, (alpha) => this.panel.alpha = alpha, 0, .5f).OnComplete(() =>
        {
            Content = string.Empty;
            TotalProgress = 0f;

            if (loadingTipGuideController != null)
            {
                loadingTipGuideController.Unload();
            }

            // Receives true only when the user declined the download or storage was short, and
            // false otherwise.
            this.finishedCallback(this.cancel);
            this.finishedCallback = null;
            this.cancel = false;
        });
    }

	#endregion

	#region public function
	/// <summary>
	/// Entry point that stores the response and callback before Open uses them, and calls
	/// AssetBundleDownloader.Create before Open's fade completion uses
	/// AssetBundleDownloader.Instance.
	/// </summary>
	public void Initialize(WebResponseResourceLast response, UnityAction<bool> callback)
    {
        this.finishedCallback = callback;
        this.resourceLast = response;

        AssetBundleDownloader.Create();
        Open();
    }

    public void OnClickStop()
    {
    }

    /// <summary>
    /// Ignored until the manager is initialized, the first required assets are present and a tip
    /// controller exists; the default tip is hidden once a tip is returned.
    /// </summary>
    public void OnClickNextTip()
    {
        Debug.Log("UIPatchWindow.OnClickNextTip() : Check AssetBundleManager initialized.");
        if (!UnityHelper.AssetBundles.AssetBundleManager.IsInitialized)
        {
            return;
        }

        Debug.Log("UIPatchWindow.OnClickNextTip() : Check download necessory assets.");
        if (!AssetBundleDownloader.Instance.IsDownloadedFirstRequiredAssets)
        {
            return;
        }

        if (this.loadingTipGuideController == null)
        {
            return;
        }

        var tipGuide = this.loadingTipGuideController.Next();
        if (tipGuide != null && this.defaultLoadingTipGuide.activeSelf)
        {
            this.defaultLoadingTipGuide.SetActive(false);
        }
    }

    /// <summary>
    /// Same guards as OnClickNextTip, stepping to the previous tip instead.
    /// </summary>
    public void OnClickPrevTip()
    {
        Debug.Log("UIPatchWindow.OnClickPrevTip() : Check AssetBundleManager initialized.");
        if (!UnityHelper.AssetBundles.AssetBundleManager.IsInitialized)
        {
            return;
        }

        Debug.Log("UIPatchWindow.OnClickPrevTip() : Check download necessory assets.");
        if (!AssetBundleDownloader.Instance.IsDownloadedFirstRequiredAssets)
        {
            return;
        }

        if (this.loadingTipGuideController == null)
        {
            return;
        }

        var tipGuide = this.loadingTipGuideController.Previous();
        if (tipGuide != null && this.defaultLoadingTipGuide.activeSelf)
        {
            this.defaultLoadingTipGuide.SetActive(false);
        }
    }

    /// <summary>
    /// Marks the window open, shows the initial strings with progress reset, then fades the panel
    /// in over half a second before any network work starts.
    /// </summary>
    private void Open()
    {
        Debug.LogWarning("UIPatchWindow.Open() : Can't use Naver Cafe Plug. This build was blocked that feature.");

        this.isOpened = true;

        // 업데이트 시도중...
        Title = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 657);

        // 최신 데이터를 확인중입니다.
        Content = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 656);

        TotalProgress = 0;

        DOTween.To(() => this.panel.alpha, (alpha) => this.panel.alpha = alpha, 1, .5f).OnComplete(() =>
        {
            // AssetBundleDownloader 를 초기화하고 서버와 연결되는지 체크한다.
            AssetBundleDownloader.Instance.Initialize(resourceLast, InitializeAssetBundleDownloader);

            // Stops any manager initialization still running from an earlier Open, so only one run
            // started from here is active.
            if (coInitializer != null)
            {
                Debug.Log("UIPatchWindow Open CoInitializer stop !!!");
                StopCoroutine(coInitializer);
            }

            Debug.Log("UIPatchWindow.Open() : Start AssetBundleManager initializing!!!");
            coInitializer = StartCoroutine(InitializeAssetBundleManager());            
        });
    }

	/// <summary>
	/// Loads the previously saved resource list. A failed load is only logged and leaves
	/// loadResourceData unchanged, and finally makes sure Verification starts either way.
	/// </summary>
	void LoadResourceData()
	{
		try
		{
			this.loadResourceData = ComUtils.LoadPlayerPrefs<ResourceJsonData>("ResourceData", false);
		}
		catch
		{
			Debug.LogWarning("저장된 데이터가 없습니다.");
		}
		finally
		{
			StartCoroutine(Verification());
		}
	}

	/// <summary>
	/// True means the local copy is current. It returns false when no saved list exists or when the
	/// server's ResVer is higher than the saved one: saved 3 with server 4 gives false, and server
	/// 3 gives true. A name absent from the saved list also gives true, and names are matched
	/// case-sensitively, unlike in FindFromName.
	/// </summary>
	bool CompareResource(ResourceInfo info)
	{
		if(this.loadResourceData == null)
		{
			return false;
		}

		for (int i = 0; i < this.loadResourceData.List.Length; ++i)
		{
			if (this.loadResourceData.List[i].ResName.Equals(info.ResName))
			{
				if (info.ResVer > this.loadResourceData.List[i].ResVer)
				{
					return false;
				}

				break;
			}
		}

		return true;
	}

	/// <summary>
	/// Adds up Size and OriginSize over all pending bundles and tracks the largest single Size,
	/// then compares the total need with the available external storage.
	/// </summary>
	void CheckDownload()
	{
		bool result = true;

        long downloadSize = 0L;
        long originSize = 0L;
		long totalMaxSize = 0L;

		// 총 항목 Size 구하기
		for (int i = 0; i < AssetBundleDownloader.Instance.ActionDownloadAssetBundles.Count; ++i)
		{
			AssetBundleDownload downloadInfo = AssetBundleDownloader.Instance.ActionDownloadAssetBundles[i];

			downloadSize += downloadInfo.Size;
            originSize += downloadInfo.OriginSize;

            // Asset 파일로 압축될 경우 추가로 필요한 용량
            // 추가로 필요한 용량이 가장 많은 항목 구하기
            if (downloadInfo.Size > totalMaxSize)
			{
				if (Application.isEditor)
				{
					Debug.LogFormat("MaximumBundle ==> Name : {0}, Size : {1}", downloadInfo.Name, downloadInfo.Size);
				}
				totalMaxSize = downloadInfo.Size;
			}
		}
		// 추가 여유 공간
		totalMaxSize += 10485760;

		// 추가로 필요한 최대 공간 + 다운로드 공간 + 원본 공간
		long totalSize = downloadSize + originSize + totalMaxSize;
		// The need is the sum of Size, plus the sum of OriginSize, plus the largest Size and a
		// fixed margin; for example, Sizes 100 and 300 with OriginSizes 150 and 400 need 400 + 550
		// + 300 + margin. If the storage query throws, result stays true and the download prompt
		// is still shown.
		try
		{
			long totalStorageSpace = ComUtils.AndroidUtil.Environment.GetExternalStorageSizeAvailable();
			result = totalStorageSpace > totalSize ? true : false;
		}
		catch (System.Exception e)
		{
			Debug.Log(e.Message);
		}

		if (Application.isEditor)
		{
			Debug.LogFormat("DownloadSize ==> {0}\nOriginSize ==> {1}\nTotalSize ==> {2}\nMaximumSize ==> {3}", downloadSize, originSize, totalSize, totalMaxSize);
		}

		// With enough space, the popup shows the download size only, OK goes to
		// StartAssetDownloading and cancel goes to RejectAssetDownloading.
		if (result == true)
		{
			UI_CommonPopup.DelOk OkCallback = new UI_CommonPopup.DelOk(StartAssetDownloading);
			UI_CommonPopup.DelCancel CancelCallback = new UI_CommonPopup.DelCancel(RejectAssetDownloading);
            string contentsFormat = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, "OUT_ADD_DOWNLOAD_WARNING_POP");
            string storageCount = ComUtils.ConvertFromFileSize(downloadSize);
            string contents = string.Format(contentsFormat, storageCount);
			MainUI_Title.Instance.CreateCommonPopupOut(string.Empty, contents, OkCallback, CancelCallback);

			AnalyticsManager.Instance.DownloadPopUp();
		}
		else
		{
			// With too little space, the only button sets cancel and closes. The message shows the
			// full required total and falls back to built-in text when the localized format is
			// empty.
			UI_CommonPopup.DelOk OkCallback = new UI_CommonPopup.DelOk(() => 
			{
				this.cancel = true;
				Close();
			});
            string contentsFormat = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, "OUT_NOT_ENOUGH_DISK_POP");
            if (string.IsNullOrEmpty(contentsFormat))
                contentsFormat = "저장공간이 부족합니다.\n설치를 위해 최소 {0}의\n저장공간을 확보해주세요.";
            string contents = string.Format(contentsFormat, ComUtils.ConvertFromFileSize(totalSize));
            MainUI_Title.Instance.CreateCommonPopupOut(string.Empty, contents, OkCallback);
			IGAWorksManager.Instance.DownloadOutOfStorageSpace();
		}
	}

	/// <summary>
	/// Shows the tip area; for Korea this is where bundled tips are built and played, since Start
	/// skipped them there.
	/// </summary>
	void StartAssetDownloading()
	{
		this.loadingObject.SetActive(true);

		if (AppSettings.Instance.ServiceTarget == AppSettings.eServiceTarget.Korea)
		{
			SetupLoadingTipGuidesExtra();
			PlayLoadingTipGuidesExtra();
		}
		StartCoroutine(RequestAssetBundles());
	}
	/// <summary>
	/// Records the decline, then closes with cancel set so the caller receives true.
	/// </summary>
	void RejectAssetDownloading()
	{
		IGAWorksManager.Instance.DownloadOutOfStorageReject();
		this.cancel = true;
		Close();
	}

	/// <summary>
	/// Waits a second, makes sure the resource directory exists, then checks each server entry: a
	/// missing file, or a file that fails CompareResource, goes onto downloadResourceInfoList.
	/// Download starts if anything is listed, otherwise DataDownloadFinished runs.
	/// </summary>
	IEnumerator Verification()
	{
		yield return new WaitForSeconds(1.0f);

		this.downloadResourceInfoList = new List<ResourceInfo>();

		string targetDirectory = ComUtils.GetResourceDirectory();
		ComUtils.CreateDirectory(targetDirectory);
		
		int waitCount = 0; // delay 회수(코루틴 남발 방지)

		for (int i = 0; i < this.resourceJsonData.List.Length; ++i)
		{
			ResourceInfo info = this.resourceJsonData.List[i];

			// 업데이트 시도중...({0}/{1})
			string format = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 657);
			Title = string.Format(format + "({0}/{1})", i + 1, this.resourceJsonData.List.Length);
			if (Application.isEditor)
            {
				Content = info.ResName;
            }

			// The path is target/ResName, or target/ResDir/ResName when a directory is given;
			// Request builds the same path when it writes the file.
			StringBuilder builder = new StringBuilder();
			if(string.IsNullOrEmpty(info.ResDir))
			{
				builder.AppendFormat("{0}/{1}", targetDirectory, info.ResName);
			}
			else
			{
				builder.AppendFormat("{0}/{1}/{2}", targetDirectory, info.ResDir, info.ResName);
			}

			// 서버와 비교하여 파일이 없거나, 버전이 다르면 다운로드 리스트에 추가
			if (!ComUtils.ResourceExists(builder.ToString()))
			{
				this.downloadResourceInfoList.Add(info);
			}
			else
			{
				if (!CompareResource(info))
				{
					this.downloadResourceInfoList.Add(info);
				}
			}

			// Same pacing as LoadData: a brief pause after every 11 entries.
			if (waitCount++ >= 10)
			{
				waitCount = 0;
				yield return new WaitForSeconds(0.001f);
			}

			TotalProgress = (float)(i + 1) / (float)this.resourceJsonData.List.Length;
		}

        if (this.downloadResourceInfoList.Count > 0)
        {
            this.dirty = true;
        }

		if (this.downloadResourceInfoList.Count > 0)
		{
            StartCoroutine(Download());
		}
		else
		{
			StartCoroutine(DataDownloadFinished());
		}
	}

	/// <summary>
	/// Fetches the listed entries one at a time, after resetting the shared retry list that Request
	/// adds failures to. Any failures lead to a popup whose confirm starts RetryDownload; otherwise
	/// DataDownloadFinished continues.
	/// </summary>
	IEnumerator Download()
	{
		this.retryDownloadResourceInfoList = new List<ResourceInfo>();

		Content = string.Empty;
		TotalProgress = 0;

		string targetDirectory = ComUtils.GetResourceDirectory();

		for (int i = 0; i < this.downloadResourceInfoList.Count; ++i)
		{
			// 리소스 다운로드 중...({0}/{1})
			string format = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 650);
			Title = string.Format(format + "({0}/{1})", i + 1, this.downloadResourceInfoList.Count);

			if (Application.isEditor)
			{
				Content = this.downloadResourceInfoList[i].ResName;
			}

			yield return StartCoroutine(Request(targetDirectory, this.downloadResourceInfoList[i]));

			TotalProgress = (float)(i + 1) / (float)this.downloadResourceInfoList.Count;
		}

		if (this.retryDownloadResourceInfoList.Count > 0)
		{
			string title = SingletonGO<StrMGR>.Instance.GetString(Category.UNKNOWN, SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 626)); 
            string message = SingletonGO<StrMGR>.Instance.GetString(Category.UNKNOWN, SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 651));

			var popup = MainUI_Title.Instance.CreateCommonPopupOut(title, message, () =>
			{
				StartCoroutine(RetryDownload());
			});

			var popupPanel = popup.GetComponent<UIPanel>();
			popupPanel.depth = panel.depth + 1;
		}
		else
		{
			StartCoroutine(DataDownloadFinished());
		}
	}

	/// <summary>
	/// Works from a copy and clears the shared list, so Request collects only this pass's failures;
	/// the popup keeps coming back until a pass has none.
	/// </summary>
	IEnumerator RetryDownload()
	{
		// 리소스 다운로드 중...
		Title = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 650);
		Content = string.Empty;
		TotalProgress = 0;

		string targetDirectory = ComUtils.GetResourceDirectory();
		List<ResourceInfo> downloadList = new List<ResourceInfo>(this.retryDownloadResourceInfoList);
		this.retryDownloadResourceInfoList.Clear();

		for (int i = 0; i < downloadList.Count; ++i)
		{
			if (Application.isEditor)
			{
				Content = downloadList[i].ResName;
			}

			yield return StartCoroutine(Request(targetDirectory, downloadList[i]));		


			TotalProgress = (float)(i + 1) / (float)downloadList.Count;
		}

		if (this.retryDownloadResourceInfoList.Count > 0)
		{
			string title = SingletonGO<StrMGR>.Instance.GetString(Category.UNKNOWN, SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 626));
			string message = SingletonGO<StrMGR>.Instance.GetString(Category.UNKNOWN, SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 651));

			var popup = MainUI_Title.Instance.CreateCommonPopupOut(title, message, () =>
			{
				StartCoroutine(RetryDownload());
			});

			var popupPanel = popup.GetComponent<UIPanel>();
			popupPanel.depth = panel.depth + 1;
		}
		else
		{
			StartCoroutine(DataDownloadFinished());
		}
	}

	/// <summary>
	/// Sends a GET whose callback handles the outcome. On success it writes the body text to the
	/// resource path and hands it to TableMGR. Every other state, and every non-success response,
	/// adds the entry to retryDownloadResourceInfoList.
	/// </summary>
	IEnumerator Request(string directory, ResourceInfo info)
	{
		HTTPRequest httpRequest = new HTTPRequest(new System.Uri(info.ResUrl), HTTPMethods.Get, (originalRequest, response) =>
		{
			switch (originalRequest.State)
			{
				case HTTPRequestStates.Finished:
					{
						if (response.IsSuccess)
						{
							StringBuilder builder = new StringBuilder();
							if(string.IsNullOrEmpty(info.ResDir))
							{
								builder.AppendFormat("{0}/{1}", directory, info.ResName);
							}
							else
							{
								builder.AppendFormat("{0}/{1}/{2}", directory, info.ResDir, info.ResName);
							}

							// A path that resolves outside the directory is logged, and the break
							// leaves the switch, so the entry is neither written nor queued for
							// retry.
							if (!IsInsideDirectory(directory, builder.ToString()))
							{
								Debug.LogError("Invalid resource path... ==> " + info.ResName);
								break;
							}

							// Creates any ResDir folders first, since File.Create needs the parent
							// directory to exist.
							ComUtils.CreateDirectory(System.IO.Path.GetDirectoryName(builder.ToString()));

							// File.Create replaces any existing file, so the old copy is
							// overwritten with the body text.
							using (System.IO.FileStream fileStream = System.IO.File.Create(builder.ToString()))
							{
								System.IO.StreamWriter writer = new System.IO.StreamWriter(fileStream);
								writer.Write(response.DataAsText);
								writer.Flush();
								writer.Close();
								fileStream.Close();
							}

							// TableMGR에 새로받은 데이터 갱신
							SingletonGO<TableMGR>.Instance.SetData(info.ResName, response.DataAsText);
						}
						else
						{
							Debug.LogError("Download Failed... ==> " + info.ResUrl);
							retryDownloadResourceInfoList.Add(info);
						}
					}
					break;
				case HTTPRequestStates.Error:
				case HTTPRequestStates.Aborted:
				case HTTPRequestStates.ConnectionTimedOut:
				case HTTPRequestStates.TimedOut:
					Debug.LogError("Download Failed... ==> " + info.ResUrl);
					retryDownloadResourceInfoList.Add(info);
					break;
				default:
					Debug.LogError("Download Failed... ==> " + info.ResUrl);
					retryDownloadResourceInfoList.Add(info);
					break;
			}
		});
		// The connection gets 20 seconds and the whole request 10; caching is disabled so each
		// fetch goes to the server.
		httpRequest.ConnectTimeout = System.TimeSpan.FromSeconds(20);
		httpRequest.Timeout = System.TimeSpan.FromSeconds(10);
		httpRequest.DisableCache = true;
		httpRequest.FormUsage = BestHTTP.Forms.HTTPFormUsage.UrlEncoded;
		
		yield return httpRequest.Send();
	}

	/// <summary>
	/// Resolves both paths and requires the file path to start with the directory plus a trailing
	/// slash and to be longer than it. For example, directory /data/res with ResName ../x resolves
	/// to /data/x and fails, and the directory itself fails the length test. The trailing slash
	/// keeps /data/res2 from counting as inside /data/res.
	/// </summary>
	private static bool IsInsideDirectory(string directory, string path)
	{
		string basePath = System.IO.Path.GetFullPath(directory + "/");
		string fullPath = System.IO.Path.GetFullPath(path);
		return fullPath.StartsWith(basePath, System.StringComparison.Ordinal) && fullPath.Length > basePath.Length;
	}

	/// <summary>
	/// In the editor, bundle download is skipped and the finish path runs directly. Otherwise the
	/// downloader is initialized against a URL built from the connection address with trailing
	/// slashes removed, and InitializeAssetBundleDownloader takes over.
	/// </summary>
	IEnumerator LoadAssetBundlesData()
	{
#region AssetBundle 다운로드
		if (Application.isEditor)
		{
			// 에디터 경우 패스..
			yield return StartCoroutine(ResourceDownloadFinished());
		}
		else
		{
			string externalURL = AppSettings.Instance.ConnectionAddress.TrimEnd('/') + "/Bluemarble/Test/AssetBundles";
			AssetBundleDownloader.Instance.Initialize(externalURL, InitializeAssetBundleDownloader);
			yield return null;
		}
#endregion
	}


    /// <summary>
    /// Result handler shared by Open, LoadAssetBundlesData and its own retry popup. Success with
    /// pending bundles goes to the storage check, and success with none goes straight to the finish
    /// path. Failure shows a popup whose confirm re-initializes with resourceLast.
    /// </summary>
    private void InitializeAssetBundleDownloader(bool success)
    {
        if (success)
        {
            if (AssetBundleDownloader.Instance.ActionDownloadAssetBundles.Count > 0)
            {
                CheckDownload();
            }
            else
            {
                StartCoroutine(ResourceDownloadFinished());
            }
        }
        else
        {
            string title = SingletonGO<StrMGR>.Instance.GetString(Category.UNKNOWN, SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 626));
            string message = SingletonGO<StrMGR>.Instance.GetString(Category.UNKNOWN, SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 653));

            var popup = MainUI_Title.Instance.CreateCommonPopupOut(title, message, () =>
            {
                AssetBundleDownloader.Instance.Initialize(resourceLast, InitializeAssetBundleDownloader);
            });

            var popupPanel = popup.GetComponent<UIPanel>();
            popupPanel.depth = panel.depth + 1;
        }
    }


    /// <summary>
    /// Downloads each pending bundle in order, updating title and progress; for example, 3 of 4
    /// done shows 75%. After a half-second pause, any failures cause SwapAssetBundleDownload and a
    /// popup whose confirm reruns this method. Otherwise completion is recorded and
    /// ResourceDownloadFinished runs.
    /// </summary>
    private IEnumerator RequestAssetBundles()
    {
        AnalyticsManager.Instance.PatchDownloadStart();

        Title = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 650);
        Content = string.Empty;
        TotalProgress = 0;
        CurrentProgress = 0;
        Percent = 0;

        // The count is taken once, and the list is read by index on each step.
        int downloadCount = AssetBundleDownloader.Instance.ActionDownloadAssetBundles.Count;

        if(AppSettings.Instance.ServiceTarget == AppSettings.eServiceTarget.Korea)
        {
            if (SoundManager.Instance.BgmManager.IsPlaying)
            {
                this.savedBgmVolume = SoundManager.Instance.BgmManager.Volume;
                // Mathf.Min with 0 sets any non-negative volume to 0, muting music during the
                // download; Close restores the saved value.
                SoundManager.Instance.BgmManager.Volume = Mathf.Min(SoundManager.Instance.BgmManager.Volume, 0f);
            }
        }

        for (int i = 0; i < downloadCount; ++i)
        {
            AssetBundleDownload download = AssetBundleDownloader.Instance.ActionDownloadAssetBundles[i];
            if (Application.isEditor)
            {
                Content = download.BundleName;
            }

            string textFormat = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 650);
            Title = string.Format(textFormat + "({0}/{1})", i + 1, downloadCount);

            yield return StartCoroutine(AssetBundleDownloader.Instance.Request(download));

            var progress = (float)(i + 1) / (float)downloadCount;
            TotalProgress = progress;
            Percent = progress * 100f;
        }

        yield return new WaitForSeconds(0.5f);

        if (AssetBundleDownloader.Instance.FailedDownloadAssetBundles != null && AssetBundleDownloader.Instance.FailedDownloadAssetBundles.Count > 0)
        {
            AssetBundleDownloader.Instance.SwapAssetBundleDownload();

            string title = SingletonGO<StrMGR>.Instance.GetString(Category.UNKNOWN, SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 626));
            string message = SingletonGO<StrMGR>.Instance.GetString(Category.UNKNOWN, SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 651));

            var popup = MainUI_Title.Instance.CreateCommonPopupOut(title, message, () =>
            {
                StartCoroutine(RequestAssetBundles());
            });

            var popupPanel = popup.GetComponent<UIPanel>();
            popupPanel.depth = panel.depth + 1;
        }
        else
        {
            AnalyticsManager.Instance.PatchDownloadComplete();
            yield return StartCoroutine(ResourceDownloadFinished());
        }
    }

	#endregion

	#region property


	/// <summary>
	/// Maps the current language to textures/loading/&lt;code&gt;; for example th gives
	/// textures/loading/th, while jp and any unlisted language use the en folder.
	/// </summary>
	private string DefaultLoadingTipDirectory
	{
		get
		{
			string languageDir = string.Empty;
			switch (AppSettings.Instance.CurrentLanguage)
			{
				case AppSettings.eSupportLanguage.kr:
					languageDir = "kr";
					break;
				case AppSettings.eSupportLanguage.en:
					languageDir = "en";
					break;
				case AppSettings.eSupportLanguage.jp:
					languageDir = "en";
					break;
				case AppSettings.eSupportLanguage.cht:
					languageDir = "cht";
					break;
				case AppSettings.eSupportLanguage.chs:
					languageDir = "chs";
					break;
				case AppSettings.eSupportLanguage.th:
					languageDir = "th";
					break;
				default:
					languageDir = "en";
					break;
			}

			var combined = UnityHelper.Utility.CombinePath("textures/loading", languageDir);
			return combined;
		}
	}

	#endregion

	#region singleton
	/// <summary>
	/// Assigned in Awake and cleared in OnDestroy, so it is null while no window exists.
	/// </summary>
	public static UIPatchWindow instance = null;
	#endregion
}
