/*
 * Keeps every window in a dictionary by id and the open ones in a list used as a stack, with
 * LastActivateWindow as the top. OpenWindow pushes a window, pauses or replaces the previous top,
 * and takes NGUI depths through CalculateDepth. CloseWindow pops the top, gives back its depths
 * and resumes the next window, falling back to PersistentWindow. Start registers child windows,
 * hides them and opens PersistentWindow. LateUpdate sends Escape to the top window's OnBack, or to
 * the top view controller when none is active, and scene load and unload events are forwarded to
 * each open window.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using SceneManager = UnityEngine.SceneManagement.SceneManager;
using UnityHelper;
using UnityHelper.AssetBundles;
using dalmeTra.BlueMarbleM.Client;
using System.Collections.Generic;

[System.Obsolete("안 쓰는 것 같음")]
[Persistent(true)]
public sealed class NGUIWindowManager : MonoSingleton<NGUIWindowManager>
{
	[SerializeField] private UIRoot uiRoot;
    [SerializeField] private UICamera uiCamera;

	public NGUIWindow LastActivateWindow { get; private set; }

	public NGUIWindow PersistentWindow { get; set; }
	/// <summary>
	/// Every registered window keyed by Id; when an Id is added twice, the first window is kept.
	/// </summary>
	private Dictionary<int, NGUIWindow> TotalWindows = new Dictionary<int, NGUIWindow>(10);
	/// <summary>
	/// Stack of open windows with the top at the end; CloseWindow and the direct path of OpenWindow
	/// remove only the last entry.
	/// </summary>
	private List<NGUIWindow> OpenWindows = new List<NGUIWindow>(5);

    private const string PREFAB_PATH = "Windows/";
	/// <summary>
	/// Next free NGUI depth, shared by all windows: CalculateDepth advances it by a window's
	/// MaxDepth, and hiding or closing subtracts the same amount.
	/// </summary>
	public static int LastDepth = 100;

	#region Basic Function
	public T GetWindow<T>(int id) where T : NGUIWindow
	{
		NGUIWindow window;
		if(TotalWindows.TryGetValue(id, out window))
		{
			return window.GetComponent<T>();
		}
		return null;
	}

	public NGUIWindow GetWindow(int id)
	{
		NGUIWindow window = null;
		TotalWindows.TryGetValue(id, out window);

		return window;
	}

    /// <summary>
    /// For a known id, returns the registered window's object. Otherwise it loads the prefab named
    /// by NGUIWindowDefine.GetAssetName from assetBundleName, parents it under this manager with a
    /// reset transform and this object's layer, runs OnCreate, leaves it inactive and registers it
    /// under id.
    /// </summary>
    public GameObject CreateWindow(string assetBundleName, int id)
    {
		GameObject obj = null;
        if (TotalWindows.ContainsKey(id))
        {
           obj = TotalWindows[id].CachedGameObject;
        }
        else
        {
            string name = NGUIWindowDefine.GetAssetName(id);
			obj = AssetBundleManagerExtensions.LoadAndInstantiate(Utility.CombinePath(assetBundleName, name), name, MonoSingleton<NGUIWindowManager>.Instance.transform, true);
		    Transform t = obj.transform;
		    t.parent = MonoSingleton<NGUIWindowManager>.Instance.transform;
		    t.localPosition = Vector3.zero;
		    t.localRotation = Quaternion.identity;
		    t.localScale = Vector3.one;
		    obj.layer = MonoSingleton<NGUIWindowManager>.Instance.CachedGameObject.layer;
		    NGUIWindow goWindow = obj.GetComponent<NGUIWindow>();
		    goWindow.OnCreate();
		    goWindow.SetActive(false);
		    TotalWindows.Add(id, goWindow);
        }

        return obj;
    }

	public T CreateWindow<T>(string assetBundleName, int id) where T : UnityEngine.Component
	{
		GameObject obj = this.CreateWindow(assetBundleName, id);
		if (obj == null) return null;
		else
			return obj.GetComponent<T>();		
	}

	public void AddWindow(NGUIWindow window)
	{
		if (window == null)
			return;

		if (!TotalWindows.ContainsKey(window.Id))
        {
			TotalWindows.Add(window.Id, window);
        }
        else
        {
            Debug.LogWarningFormat("이미 등록되어 있는 아이디입니다. 중복여부를 확인 후 처리해주세요.");
        }
	}		

	public void RemoveWindow(NGUIWindow window)
	{
		if (window == null)
			return;

		if (TotalWindows.ContainsKey(window.Id)) 
			TotalWindows.Remove(window.Id);
	}

	/// <summary>
	/// Pushes window on top. With direct true, the current top (unless it is PersistentWindow) is
	/// hidden and popped first, so the new window replaces it; otherwise the old top only receives
	/// OnPause and stays active underneath.
	/// </summary>
	public void OpenWindow(NGUIWindow window, bool direct)
	{
        // Reopening the current top would push it twice and take its depths again.
        if (window == null || window == LastActivateWindow)
        {
            return;
        }

        // check direct
		if (direct && LastActivateWindow != null && PersistentWindow != LastActivateWindow)
		{
			LastActivateWindow.OnHide();
			LastActivateWindow.CachedGameObject.SetActive(false);

			LastDepth -= LastActivateWindow.MaxDepth;

            int index = (OpenWindows.Count > 0)? OpenWindows.Count - 1 : -1;
            if (index >= 0)
            {
                OpenWindows.RemoveAt(index);
            }

			LastActivateWindow = null;
		}

        // update
		UICamera.ignoreAllEvents = true;

		OpenWindows.Add(window);

		if (LastActivateWindow != null)
		{
			LastActivateWindow.OnPause();
		}

		window.CalculateDepth();
		window.CachedGameObject.SetActive(true);
		window.OnShow();
		LastActivateWindow = window;
	}		

	/// <summary>
	/// Pops the top entry of OpenWindows without checking that it is window, so callers close the
	/// top one. It then reactivates and resumes the new top, or PersistentWindow when the stack is
	/// empty.
	/// </summary>
	public void CloseWindow(NGUIWindow window)
	{
		if (window == null)
            return;
		
        // un-focus UI
		UICamera.ignoreAllEvents = true;

		window.OnHide();
		window.CachedGameObject.SetActive(false);
	
        // set depth
		LastDepth -= window.MaxDepth;

		// With a persistent window, index 0 is never removed. Closing A from [P, A] leaves [P] and
		// resumes P. Closing P leaves [P], and because the new top equals the closed window, no
		// window is active.
		if (PersistentWindow != null)
		{
            int index = (OpenWindows.Count > 0)? OpenWindows.Count - 1 : -1;
            if (index > 0)
            {
                OpenWindows.RemoveAt(index);
            }
		}
		else
		{
            int index = (OpenWindows.Count > 0)? OpenWindows.Count - 1 : -1;
			if (index != -1)
			{
				OpenWindows.RemoveAt (index);
			}
		}

		if (OpenWindows.Count > 0)
		{
			LastActivateWindow = OpenWindows[OpenWindows.Count - 1];
		}
		else
		{
			LastActivateWindow = PersistentWindow;
		}

        if (LastActivateWindow == window)
        {
            LastActivateWindow = null;
        }

        if (LastActivateWindow != null)
        {
            LastActivateWindow.CachedGameObject.SetActive(true);
            LastActivateWindow.OnResume();
        }
	}

	/// <summary>
	/// Deactivates window and removes it from OpenWindows wherever it sits, without calling OnHide
	/// and without resuming the window below.
	/// </summary>
	public void HideWindow(NGUIWindow window)
	{
		if (window == null)
			return;

		window.CachedGameObject.SetActive(false);
		LastDepth -= window.MaxDepth;

		if (LastActivateWindow == window)
			LastActivateWindow = null;

		for (int i = 0; i < OpenWindows.Count; i++)
		{
			if (window == OpenWindows[i])
			{
				OpenWindows.RemoveAt(i);
				break;
			}
		}
	}

	/// <summary>
	/// Deactivates every registered window except PersistentWindow; OpenWindows, LastDepth and
	/// LastActivateWindow are left unchanged.
	/// </summary>
	private void HideAll()
	{
		Dictionary<int, NGUIWindow>.Enumerator e = TotalWindows.GetEnumerator();
		while (e.MoveNext())
		{
			NGUIWindow window = e.Current.Value;
			if (window == PersistentWindow)
				continue;
			window.gameObject.SetActive(false);
		}
	}
	#endregion

	#region Unity Basic Life Cycle
	protected override void OnAwake()
	{
		SceneManager.sceneLoaded += OnSceneLoaded;
		SceneManager.sceneUnloaded += OnSceneUnloaded;

		UICamera.onScreenResize += OnScreenResize;
	}
	protected override void OnDestroy()
	{       
		SceneManager.sceneLoaded -= OnSceneLoaded;
		SceneManager.sceneUnloaded -= OnSceneUnloaded;

		UICamera.onScreenResize -= OnScreenResize;
        
		base.OnDestroy ();
	}
	#endregion

	#region Basic Life Cycle
    /// <summary>
    /// ApplyWindowId must run before AddWindow because the Id it sets is the dictionary key.
    /// </summary>
    void Start ()
    {
		NGUIWindow[] windows = this.GetComponentsInChildren<NGUIWindow>(true);
		for (int i = 0; i < windows.Length; i++)
		{
            windows[i].ApplyWindowId();
                        
            AddWindow(windows[i]);
		}

		HideAll();

		//Persistent Window OpenWindow
		if (PersistentWindow != null)
		{
			OpenWindow(PersistentWindow, false);
		}
    }


	private void OnScreenResize()
	{
		Debug.LogWarning("OnScreenResize");
	}

	void OnSceneLoaded(Scene scene, LoadSceneMode mode)
	{
		//debug
		if (scene.name.Equals("Lobby"))
		{
            if (!TotalWindows.ContainsKey(NGUIWindowDefine.OUT_WINDOW_LOBBY))
            {
            }
		}

		for (int i = 0; i < OpenWindows.Count; i++)
		{
			NGUIWindow window = OpenWindows[i];
			window.OnSceneLoaded(scene);
		}
	}

	void OnSceneUnloaded(Scene scene)
	{
		for (int i = 0; i < OpenWindows.Count; i++)
		{
			NGUIWindow window = OpenWindows[i];
			window.OnSceneUnloaded(scene);
		}
	}
	#endregion

	#region Update Life Cycle
    void LateUpdate ()
    {
        //InGame 씬에서는 튜토리얼 매니저가 안드로이드 백버튼 입력을 늘 받고있으므로 해당 조건은 false이다.
        //다만 VS Editor Play 상태에서는 LobbyTutorial에서 Android 백버튼입력시 뒤로가기가 되지 못했다.(원인불명)
        //TutorialManager.IsTutorial(튜토리얼 유무를 가져오는 변수)로 씬 구분없이 런타임에서 튜토리얼인지 체크한다.
        if (MonoSingleton<TutorialManager>.Instance.IsTutorial)
        {
            // During a tutorial, Escape is ignored in every scene except build index 0.
            if (SceneManager.GetActiveScene().buildIndex > 0) { return; }
        }

        if (Input.GetKeyUp(KeyCode.Escape))
        {
            if (LastActivateWindow != null)
            {
                LastActivateWindow.OnBack();
            }
            else
            {
                // With no window open, Escape goes to the top view controller only when the
                // network is idle and no toast or tutorial view is shown.
                if (SingletonGO<NetworkMGR>.Instance != null && SingletonGO<NetworkMGR>.Instance.IsStateIdle == false) { return; }

                if (ViewControllerMGR.ToastViewController != null) { return; }

                if (ViewControllerMGR.TutorialViewController != null) { return; }

				//로비에서 스테이지맵으로 이동할 때 타이틀에서 AnimationEnd 되기 전에 백버튼 클릭 시 창 실행됨
				if (ViewControllerMGR.TopViewController != null)
				{
					ViewControllerMGR.TopViewController.OnClickBackButton();
				}
			}
        }
    }
	#endregion
}
