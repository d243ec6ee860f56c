/*
 * Loads UI prefabs from asset bundles or Resources and keeps the live screens and popups in
 * m_ActiveList, a list ordered from the bottom (index 0) to the top (last index). The push, reuse
 * and removal paths all go through PushViewController and RemoveViewController. After each change,
 * those two reorder the list by depth type, recompute panel depths, decide which root views are
 * visible and realign the lobby top menu. Callers set the static TopViewController explicitly, so
 * it can differ from GetTopViewController, which always reads the list's last entry. Separate
 * helpers manage a tutorial popup queue held by TutorialManager, a single timed toast and a
 * request indicator that is created on first use.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityHelper;
using AssetBundles = UnityHelper.AssetBundles;

using dalmeTra.BlueMarbleM.Client;
using static dalmeTra.BlueMarbleM.Client.Global;

/// <summary>
/// The single instance is reached through SingletonGO, and because the class is a MonoBehaviour it
/// can run the toast coroutine.
/// </summary>
public sealed class ViewControllerMGR : SingletonGO<ViewControllerMGR>
{
    /// <summary>
    /// Set by the create and push helpers, by RemoveViewController and by Recycle. Several popups
    /// set it without entering m_ActiveList, so it can point at a controller that
    /// GetTopViewController does not return.
    /// </summary>
    public static ViewController TopViewController { get; private set; } 

    /// <summary>
    /// Set by CreateViewControllerManual and cleared by RemoveViewControllerManual when that same
    /// controller is removed.
    /// </summary>
    public static ViewController TutorialViewController { get; set; }

    /// <summary>
    /// Holds the toast currently on screen; ShowToast sets it and ClearUiMainToast clears it
    /// together with the toast object.
    /// </summary>
    public static ViewController ToastViewController { get; private set; }

    /// <summary>
    /// Only assigns the static property; m_ActiveList, depths and visibility are left untouched.
    /// </summary>
    public static void SetTopViewController(ViewController controller)
    {
        TopViewController = controller;
    }

    /// <summary>
    /// Stack from bottom to top: index 0 is the lowest screen and the last entry is drawn on top.
    /// CheckPanelDepth regroups the list into Low, Mid and High depth types, so insertion order is
    /// only kept within each group.
    /// </summary>
    public List<ViewController> m_ActiveList = new List<ViewController>();

    private const string LOBBY_SCENE_CONTROLLER = "LobbySceneController";
    private const string GAME_SCENE_CONTROLLER = "GameSceneController";
    private const string MAINUI_TITLE = "MainUI_Title";
    public string MainUITitle
    {
        get { return MAINUI_TITLE; }
    }

    /// <summary>
    /// One-shot flag read by RemoveViewController. When it is true, the screen revealed by the next
    /// removal skips CreateContents, and RemoveViewController clears the flag at that point.
    /// </summary>
    private bool m_IsCheckDontCreateContents;
    public bool IsCheckDontCreateContents
    {
        get { return m_IsCheckDontCreateContents; }
        set { m_IsCheckDontCreateContents = value; }
    }

    private bool m_IsCheckDontAndroidBackButton;
    public bool IsCheckDontAndroidBackButton
    {
        get { return m_IsCheckDontAndroidBackButton; }
        set { m_IsCheckDontAndroidBackButton = value; }
    }

    /// <summary>
    /// Invoked with the new top controller after PushViewController, after GetControllerinList, and
    /// after any RemoveViewController that leaves a controller in the list.
    /// </summary>
    public Action<ViewController> OnChangedTopControllerCallBack;
    private LobbyUI_TopMenu m_LobbyUITopMenu;
    public LobbyUI_TopMenu LobbyUITopMenu
    {
        get { return m_LobbyUITopMenu; }
        set { m_LobbyUITopMenu = value; }
    }

    private MainUI_RequestIndicator m_RequestIndicator;
    public MainUI_RequestIndicator RequestIndicator
    {
        // On first read, creates the indicator from the Resources prefab, parents it to the common
        // UI root and gives it an empty label. Later reads return the same instance whether it is
        // active or not.
        get
        {
            if (m_RequestIndicator == null)
            {
                var path = Utility.CombinePath("ui", "panel(main_ui_loading)");
                var loaderPrefab = Resources.Load<MainUI_RequestIndicator>(path);
                var loader = UnityEngine.Object.Instantiate<MainUI_RequestIndicator>(loaderPrefab, CommonUIRootMGR.Instance.RootTransform);

                loader.m_LabelLoading.text = string.Empty;
                m_RequestIndicator = loader;
            }

            return m_RequestIndicator;
        }
    }

    private MainUI_Toast m_MainUIToast;
    public MainUI_Toast MainUIToast
    {
        get { return m_MainUIToast; }
    }

    public int Count
    {
        get { return m_ActiveList.Count; }
    }

    /// <summary>
    /// Reset to false after every CreateContents call made from this class. RemoveViewController
    /// also resets it at the end, even when no content was created.
    /// </summary>
    private bool m_IsCallCreateContent;
    public bool IsCallCreateContent
    {
        get { return m_IsCallCreateContent; }
        set { m_IsCallCreateContent = value; }
    }

    /// <summary>
    /// Forwards ForceClose to every non-null active controller; this method does not change the
    /// list itself.
    /// </summary>
    public void ForceClose()
    {
        for (int i = 0; i < m_ActiveList.Count; i++)
        {
            var viewController = m_ActiveList[i];
            if (viewController == null)
                continue;

            viewController.ForceClose();
        }
    }

    /// <summary>
    /// Inserts the controller at the bottom of the stack rather than the top. Example: with [A, B],
    /// the list becomes [C, A, B] before CheckPanelDepth regroups it by depth type. Its contents
    /// are created so it is ready, then hidden again whenever another screen sits above it.
    /// TopViewController and the change callback are not touched.
    /// </summary>
    public ViewController PushBackViewController(ViewController viewController)
    {
        // Destroyed controllers are pruned first, so the count check below sees only live entries.
        CheckNullController();

        List<ViewController> tempViewControllerList = new List<ViewController>();
        tempViewControllerList.AddRange(m_ActiveList);
        m_ActiveList.Clear();
        m_ActiveList.Add(viewController);
        m_ActiveList.AddRange(tempViewControllerList);
        // Called without an argument, so the list is regrouped and visibility refreshed, but no
        // controller gets a new depth from this call.
        CheckPanelDepth();

        SetLobbyUITopMenu(viewController, viewController.IsPop);

        viewController.CreateContents();
        IsCallCreateContent = false;

        // With a single entry, the new controller is itself the top and stays visible.
        if(m_ActiveList.Count >= 2 )
            viewController.HideContents();

        return viewController;
    }

    /// <summary>
    /// Makes the controller the top of the stack and handles three cases: an empty stack, a
    /// controller already on top (a duplicate push), and a controller that is lower in the stack or
    /// not in it yet. In the non-empty cases the previous top is hidden first, even on a duplicate
    /// push, and then gets CreateContents again. A null argument returns null and changes nothing.
    /// Callers set TopViewController themselves.
    /// </summary>
    public ViewController PushViewController(ViewController viewController)
    {
        CheckNullController();

        bool isAddStack = false;

        if (viewController != null)
        {
            if (m_ActiveList.Count > 0)
            {
                var prevViewController = m_ActiveList[m_ActiveList.Count - 1];
                if (prevViewController != null)
                    prevViewController.HideContents();

                if (viewController != m_ActiveList[m_ActiveList.Count - 1])
                {
                    // A controller already lower in the stack is taken out before being appended,
                    // so it never appears twice. The controller that is then last gets
                    // CalculateRemoveDepth and a CheckPanelDepth pass of its own before the lifted
                    // one is added back on top.
                    if (m_ActiveList.Contains(viewController))
                    {
                        m_ActiveList.Remove(viewController);
                        m_ActiveList[m_ActiveList.Count - 1].CalculateRemoveDepth();
                        CheckPanelDepth(m_ActiveList[m_ActiveList.Count - 1]);
                    }

                    m_ActiveList.Add(viewController);

                }
                else
                {
                    isAddStack = true;      // 중복 푸쉬이면 스택만 대체해준다.
                }
            }
            else
            {
                m_ActiveList.Add(viewController);
            }
            
            viewController.CreateContents();

            IsCallCreateContent = false;
            
            // A duplicate push passes null, so the top keeps its current depth. Otherwise the
            // pushed controller gets Count * 100, for example 300 as the third entry of the stack.
            CheckPanelDepth((isAddStack) ? null : viewController);

            SetLobbyUITopMenu(viewController, viewController.IsPop);

            if (OnChangedTopControllerCallBack != null)
                OnChangedTopControllerCallBack(viewController);
        }

        return viewController;
    }

    /// <summary>
    /// Returns its argument. If the controller is in the stack it is moved to the top, and then
    /// depths, the top menu, contents and the change callback are refreshed. A controller that is
    /// not in the list is not added, yet it still gets CreateContents and is passed to the
    /// callback.
    /// </summary>
    public ViewController GetControllerinList(ViewController viewController)
    {
        CheckNullController();

        if (viewController != null)
        {
            if(m_ActiveList.Contains(viewController))
            {
                m_ActiveList.Remove(viewController);
                m_ActiveList.Add(viewController);
            }
            // Called without an argument, so the list is regrouped and visibility updated, but no
            // depth is recalculated.
            CheckPanelDepth();
            
            SetLobbyUITopMenu(viewController, viewController.IsPop);
            
            viewController.CreateContents();

            IsCallCreateContent = false;
            if (OnChangedTopControllerCallBack != null)
                OnChangedTopControllerCallBack(viewController);
        }

        return viewController;
    }
    
    /// <summary>
    /// Loads a prefab, puts it on the PopupUI layer and queues it in TutorialManager's popup queue.
    /// It is only activated when it is the sole queued entry, so later popups wait hidden until
    /// DequeueTutorialPopUP reveals them. The controller is never added to m_ActiveList.
    /// </summary>
    public ViewController CreateViewControllerManual(string assetBundleName, string assetName, Transform parent)
    {
        var path = Utility.CombinePath(assetBundleName, assetName);
        var content = AssetBundles.AssetBundleManagerExtensions.LoadAndInstantiate(path, assetName, parent);
        ViewController viewController = null;
        if (content != null)
        {
            viewController = content.GetComponent<ViewController>();
            content.SetLayer(LayerMask.NameToLayer("PopupUI"), setChilderen: true);
            if (viewController != null)
            {
                TutorialViewController = viewController;
            }
        }
        // The result is enqueued even when the prefab has no ViewController, so the queue can hold
        // null entries.
        MonoSingleton<TutorialManager>.Instance.TutorialPopup.Enqueue(viewController);

        // Example: with one popup already queued, the count is now 2, so this popup starts
        // inactive.
        content.SetActive(MonoSingleton<TutorialManager>.Instance.TutorialPopup.Count == 1);
        return viewController;
    }

    /// <summary>
    /// Moves the most recently queued popup to the front and shows it, while the rest keep their
    /// order behind it and are hidden. Example: queue [A, B, C] becomes [C, A, B] with only C
    /// active. The queue must hold at least one entry, because the last entry is activated without
    /// a null check.
    /// </summary>
    public void SortOrderTutorialQueue()
    {
        Queue<ViewController> tempQueue = new Queue<ViewController>();
        ViewController viewController = null;
        // Drains the queue: every entry except the final one goes to tempQueue in its original
        // order.
        while (MonoSingleton<TutorialManager>.Instance.TutorialPopup.Count > 0)
        {
            if (MonoSingleton<TutorialManager>.Instance.TutorialPopup.Count == 1)
            {
                viewController = MonoSingleton<TutorialManager>.Instance.TutorialPopup.Dequeue();
            }
            else
            {
                tempQueue.Enqueue(MonoSingleton<TutorialManager>.Instance.TutorialPopup.Dequeue());
            }
        }

        MonoSingleton<TutorialManager>.Instance.TutorialPopup.Enqueue(viewController);
        viewController.gameObject.SetActive(true);
        while (tempQueue.Count > 0)
        {
            var waitingController = tempQueue.Dequeue();
            waitingController.gameObject.SetActive(false);
            MonoSingleton<TutorialManager>.Instance.TutorialPopup.Enqueue(waitingController);
        }
    }
    /// <summary>
    /// Drops the front popup and reveals the next one. A null entry that reaches the front is
    /// dropped as well, but only one, and the entry behind it is not activated here.
    /// </summary>
    private void DequeueTutorialPopUP()
    {
        if(MonoSingleton<TutorialManager>.Instance.TutorialPopup.Count > 0)
        {
            MonoSingleton<TutorialManager>.Instance.TutorialPopup.Dequeue();
            if (MonoSingleton<TutorialManager>.Instance.TutorialPopup.Count > 0)
            {
                if(MonoSingleton<TutorialManager>.Instance.TutorialPopup.Peek() == null)
                {
                    MonoSingleton<TutorialManager>.Instance.TutorialPopup.Dequeue();
                }else
                    MonoSingleton<TutorialManager>.Instance.TutorialPopup.Peek().gameObject.SetActive(true);
            }
        }
    }
    /// <summary>
    /// Removes a tutorial controller without the bookkeeping of RemoveViewController: there is no
    /// top restore, depth pass, intent callback or change callback. The controller is cleared from
    /// TutorialViewController, dequeued if it is at the front of the queue, taken out of the stack
    /// and destroyed.
    /// </summary>
    public void RemoveViewControllerManual(ViewController viewController)
    {
        if(ViewControllerMGR.TutorialViewController == viewController)
        {
            TutorialViewController = null;
        }
        if (MonoSingleton<TutorialManager>.Instance.TutorialPopup.Count > 0 && MonoSingleton<TutorialManager>.Instance.TutorialPopup.Peek() == viewController)
        {
            DequeueTutorialPopUP();
        }
        
        m_ActiveList.Remove(viewController);
        DestroyImmediate(viewController);
    }
    
    /// <summary>
    /// Main close path. Children and contents are torn down and the intent callback fires before
    /// the controller below is resumed, so the result is delivered before that screen rebuilds.
    /// Returns whether the controller was found in m_ActiveList; the rest of the method runs even
    /// when it was not.
    /// </summary>
    public bool RemoveViewController(ViewController viewController, bool destroy = true)
    {
        if (TopViewController == viewController)
            TopViewController = null;

        viewController.RemoveAllChilds();

        CheckNullController();
        bool removeCheck = m_ActiveList.Remove(viewController);
        viewController.DestroyContents();

        if (viewController.OnIntentResultCallBack != null)
            viewController.OnIntentResultCallBack(viewController.IntentReturn);
        
        if (m_ActiveList.Count > 0)
        {
            var prevViewController = m_ActiveList[m_ActiveList.Count - 1];
            // A non-null result is also copied onto the revealed controller before its OnResume
            // runs.
            if (viewController.IntentReturn != null) 
                prevViewController.IntentReturn = viewController.IntentReturn;
            
            CheckPanelDepth();
            
            SetLobbyUITopMenu(prevViewController, prevViewController.IsPop);

            prevViewController.OnResume();
            
            // IsCheckDontCreateContents suppresses the rebuild for this one removal and is
            // consumed here. IsDontCreateContents does the same for a single controller and is
            // also reset after use.
            if (!IsCheckDontCreateContents)
            {
                //일반적인 경우
                if (!prevViewController.IsDontCreateContents)        // getview hit 시와 같은 특수 케이스 제어
                {
                    prevViewController.CreateContents();
                }
                prevViewController.IsDontCreateContents = false;
                IsCallCreateContent = false;
            }
            else
            {
                //BackCountiue가 필요한 경우.
                IsCheckDontCreateContents = false;
            }

            if (OnChangedTopControllerCallBack != null)
                OnChangedTopControllerCallBack(prevViewController);

            // Assigned after the callback, so a handler that reads TopViewController still sees
            // null when the removed controller was the top.
            TopViewController = prevViewController;
        }
        
        // The queue-front check is repeated here so that an ordinary removal also advances the
        // tutorial queue.
        if (MonoSingleton<TutorialManager>.Instance.TutorialPopup.Count > 0 && MonoSingleton<TutorialManager>.Instance.TutorialPopup.Peek() == viewController)
        {
            DequeueTutorialPopUP();
        }

        // When destroy is false, the object is parked instead: it is hidden, reparented under the
        // lobby controller and stored in the top menu's m_DeActiveList under its ViewID, replacing
        // any earlier entry with that ID. The load methods look parked objects up by asset name,
        // so reuse only happens when ViewID equals that name. This path needs m_LobbyUITopMenu to
        // be set.
        if (destroy)
        {
            DestroyImmediate(viewController);
        }
        else
        {
            viewController.CalculateRemoveDepth();
            viewController.gameObject.SetActive(false);
            viewController.transform.SetParent(LobbySceneController.Instance.transform);
            if (!m_LobbyUITopMenu.m_DeActiveList.ContainsKey(viewController.ViewID))
            {
                m_LobbyUITopMenu.m_DeActiveList.Add(viewController.ViewID, viewController);
            }
            else
            {
                m_LobbyUITopMenu.m_DeActiveList[viewController.ViewID] = viewController;
            }
        }

        m_IsCallCreateContent = false;

        return removeCheck;
    }

    /// <summary>
    /// Walks backwards so that RemoveAt does not shift entries still to be visited. Unity's
    /// overloaded equality makes destroyed controllers compare equal to null, so they are pruned
    /// too.
    /// </summary>
    private void CheckNullController()
    {
        for (int i = m_ActiveList.Count - 1; i >= 0; i--)
        {
            var viewController = m_ActiveList[i];
            if (viewController == null)
            {
                m_ActiveList.RemoveAt(i);
            }
        }   
    }

    /// <summary>
    /// Regroups the stack by depth type, optionally gives one controller a new depth, then decides
    /// which root views are visible and whether the lobby's plain background is turned off.
    /// Regrouping keeps relative order within each type: [A(High), B(Low), C(Mid), D(Low)] becomes
    /// [B, D, C, A].
    /// </summary>
    private void CheckPanelDepth(ViewController viewController = null)
    {
        if (m_ActiveList.Count >= 2)       // depth type에 따른 리스트 정렬 
        {
            List<ViewController> type_low = new List<ViewController>();
            List<ViewController> type_mid = new List<ViewController>();
            List<ViewController> type_high = new List<ViewController>();

            for(int i = 0; i < m_ActiveList.Count; ++i)
            {
                if (m_ActiveList[i].DepthTypeInfo == ViewController.DepthType.Low)
                    type_low.Add(m_ActiveList[i]);

                if (m_ActiveList[i].DepthTypeInfo == ViewController.DepthType.Mid)
                    type_mid.Add(m_ActiveList[i]);

                if (m_ActiveList[i].DepthTypeInfo == ViewController.DepthType.High)
                    type_high.Add(m_ActiveList[i]);
            }

            m_ActiveList.Clear();
            m_ActiveList.AddRange(type_low);
            m_ActiveList.AddRange(type_mid);
            m_ActiveList.AddRange(type_high);
        }

        if (viewController != null)
        {
            // Depth grows with stack size: in a four-entry stack the controller gets 400. The
            // value is computed after regrouping, so it counts the whole list wherever the
            // controller ends up.
            viewController.CalculateDepth(m_ActiveList.Count * 100);
        }

        if (m_ActiveList.Count <= 0)
        {
            return;
        }            

        var topViewController = m_ActiveList[m_ActiveList.Count - 1];

        if (topViewController != null)
        {
            if (topViewController.RootView != null)
            {
                topViewController.RootView.SetActive(true);
            }

            // When the 3D earth is not in use, the plain background is turned off unless the
            // bottom entry is the lobby itself with both the lobby and its Earth object active.
            // Nothing in this method turns the background back on.
            if (!LobbySceneController.Instance.IsUseEarth3D() && m_ActiveList.Count > 0)
            {
                if(m_ActiveList[0].GetType() != typeof(LobbySceneController))
                    LobbySceneController.Instance.PlainBGSetActive(false);
                else
                {
                    var lord = LobbySceneController.Instance;
                    if (!lord.gameObject.activeSelf || !lord.Earth.activeSelf)
                        LobbySceneController.Instance.PlainBGSetActive(false);
                }
            }
            
            // With a single entry there is nothing beneath the top to hide or reveal.
            if (m_ActiveList.Count <= 1)
            {
                return;
            }

            if (topViewController.RenderTypeInfo == ViewController.RenderType.Unique)      // 나보다 앞의 UI는 무조건 비활성화.
            {
                for (int i = 0; i < m_ActiveList.Count - 1; i++)
                {
                    var tempController = m_ActiveList[i];
                    if (tempController != null && tempController.RootView != null)
                    {
                        tempController.RootView.SetActive(false);
                    }
                }
            }
            else        // stack render type
            {
                // Walks down from the top and activates each root view until it reaches a Unique
                // one, which is activated and ends the walk. Example: [X, A(Unique), B, C]
                // activates C, B and A and leaves X as it was.
                for (int i = m_ActiveList.Count - 1; i >= 0; i--)
                {
                    var tempController = m_ActiveList[i];
                    if (tempController != null && tempController.RootView != null)
                    {
                        if (tempController.RenderTypeInfo == ViewController.RenderType.Unique)
                        {
                            tempController.RootView.SetActive(true);
                            break;
                        }else
                            tempController.RootView.SetActive(true);        
                    }
                }
            }
        }
    }

    /// <summary>
    /// Asynchronous variant: the prefab is loaded and instantiated in a callback, so nothing has
    /// been pushed when this method returns. Once loaded, a ViewController on the instance receives
    /// the intent and result callback, is pushed and becomes TopViewController. The caller's
    /// callback then receives the requested component. Nothing runs when the load yields null.
    /// </summary>
    public void LoadAssetAsyncAndInstantiate<T>(string assetBundleName, string assetName, Transform parent, Dictionary<string, object> intent, ViewController.OnIntentCallBack intentCallBack, UnityAction<T> callback)
        where T : Component
    {
        if (parent == null)
        {
            parent = GameCommon.m_UiCenter;
        }

        AssetBundles.AssetBundleManagerExtensions.LoadAndInstantiate(assetBundleName, assetName, parent, (instance) =>
        {
            if (instance != null)
            {
                var viewController = instance.GetComponent<ViewController>();
                if (viewController != null)
                {
                    if (intent != null)
                        viewController.Intent = intent;

                    if (intentCallBack != null)
                        viewController.OnIntentResultCallBack = intentCallBack;

                    PushViewController(viewController);
                    TopViewController = viewController;
                }

                // The caller's callback runs even when the instance has no ViewController, so the
                // component is taken from the instance itself.
                if (callback != null)
                    callback(instance.GetComponent<T>());
            }
        });
    }
    
    /// <summary>
    /// Tries to reuse before loading, in this order. First comes the first active controller whose
    /// exact runtime type equals type (subclasses do not match). Next comes a parked instance in
    /// m_DeActiveList keyed by assetName. Last comes a fresh load from assetBundleName as given,
    /// not combined with assetName. Unlike LoadAndInstantiate it does not call OnCreate. Returns
    /// null when no ViewController was obtained.
    /// </summary>
    public ViewController LoadAndInstantiateGroup(string assetBundleName, string assetName, Transform parent, Dictionary<string, object> intent = null, ViewController.OnIntentCallBack intentCallBack = null, System.Type type = null, bool ispop = false)
    {
        if (parent == null)
        {
            parent = GameCommon.m_UiCenter;
        }

        GameObject content = null;
        if(type != null)
        {
            for (int i = 0; i < m_ActiveList.Count; ++i)
            {
                if(m_ActiveList[i].GetType().Equals(type))
                {
                    // A reused controller below the top has CalculateRemoveDepth applied before
                    // PushViewController lifts it to the top and assigns it a new depth.
                    if (m_ActiveList[i] != m_ActiveList[m_ActiveList.Count - 1])
                    {
                        m_ActiveList[i].CalculateRemoveDepth();
                    }
                    content = m_ActiveList[i].gameObject;
                    break;
                }
            }
        }

        if(content == null)
        {
            // A parked instance is removed from m_DeActiveList, reparented and reactivated before
            // reuse, as LoadAndInstantiate does.
            if(m_LobbyUITopMenu != null && m_LobbyUITopMenu.m_DeActiveList.ContainsKey(assetName))
            {
                content = m_LobbyUITopMenu.m_DeActiveList[assetName].gameObject;                  
                m_LobbyUITopMenu.m_DeActiveList.Remove(assetName);
                content.transform.SetParent(parent);
                content.SetActive(true);
            }
            else
            {
                content = AssetBundles.AssetBundleManagerExtensions.LoadAndInstantiate(assetBundleName, assetName, parent);
            }
        }
        
        if (content != null)
        {
            var viewController = content.GetComponent<ViewController>();
            if (viewController != null)
            {
                if (intent != null)
                    viewController.Intent = intent;

                if (intentCallBack != null)
                    viewController.OnIntentResultCallBack = intentCallBack;

                // IsPop decides in SetLobbyUITopMenu whether the top menu is placed two below or
                // one above this view's panel depth.
                viewController.IsPop = ispop;
                PushViewController(viewController);
                TopViewController = viewController;

                return viewController;
            }
        }

        return null;
    }

    /// <summary>
    /// Uses the same reuse order as LoadAndInstantiateGroup, but a fresh load combines
    /// assetBundlePath and assetName into the bundle path. Every controller obtained, reused or
    /// new, gets OnCreate(assetName) before it is pushed.
    /// </summary>
    public ViewController LoadAndInstantiate(string assetBundlePath, string assetName, Transform parent = null, Dictionary<string, object> intent = null, ViewController.OnIntentCallBack intentCallBack = null, System.Type type = null, bool ispop = false)
    {
        if (parent == null)
        {
            parent = GameCommon.m_UiCenter;
        }

        GameObject content = null;
        if (type != null)
        {
            for (int i = 0; i < m_ActiveList.Count; ++i)
            {
                if (m_ActiveList[i].GetType().Equals(type))
                {
                    if (m_ActiveList[i] != m_ActiveList[m_ActiveList.Count - 1])
                    {
                        m_ActiveList[i].CalculateRemoveDepth();
                    }
                    content = m_ActiveList[i].gameObject;
                    break;
                }
            }
        }

        if (content == null)
        {
            if (m_LobbyUITopMenu != null && m_LobbyUITopMenu.m_DeActiveList.ContainsKey(assetName))
            {
                content = m_LobbyUITopMenu.m_DeActiveList[assetName].gameObject;
                m_LobbyUITopMenu.m_DeActiveList.Remove(assetName);
                content.transform.SetParent(parent);
                content.SetActive(true);
            }
            else
            {
                var path = Utility.CombinePath(assetBundlePath, assetName);
                content = AssetBundles.AssetBundleManagerExtensions.LoadAndInstantiate(path, assetName, parent);
            }
        }

        if (content != null)
        {
            var viewController = content.GetComponent<ViewController>();
            if (viewController != null)
            {
                if (intent != null)
                    viewController.Intent = intent;

                if (intentCallBack != null)
                    viewController.OnIntentResultCallBack = intentCallBack;

                // OnCreate runs before IsPop is set and before the push, so it sees the intent but
                // not the pop flag.
                viewController.OnCreate(assetName);

                viewController.IsPop = ispop;
                PushViewController(viewController);
                TopViewController = viewController;

                return viewController;
            }
        }

        return null;
    }

    /// <summary>
    /// Opens the shared common popup under m_UiCenter. The popup flag selects the PopupUI layer,
    /// and a depth of -1 keeps the prefab's panel depth while any other value overrides it. Intent
    /// and result callback are cleared, and the popup is attached as a child of the current stack
    /// top and then pushed above it.
    /// </summary>
    public UI_CommonPopup ShowMessageBox(string title, string text, bool popup, int depth, UI_CommonPopup.DelOk ok, UI_CommonPopup.DelCancel callbackCancel = null)
    {
        var path = "UI_CommonPopup";
        var fullPath = Utility.CombinePath(AssetBundlePathes.Ui_Prefab_Popup, path);
        var content = AssetBundles.AssetBundleManagerExtensions.LoadAndInstantiate(fullPath, path, GameCommon.m_UiCenter);
        if(popup)
            content.SetLayer(LayerMask.NameToLayer("PopupUI"), setChilderen: true);

        var viewController = content.GetComponent<UI_CommonPopup>();
        if (viewController != null)
        {
            if (depth != -1)
            {
                UIPanel panel = viewController.GetComponent<UIPanel>();
                if (panel != null)
                    panel.depth = depth;
            }

            viewController.Init( title, text);
            viewController.InitDelegate(ok, callbackCancel, null, string.Empty, string.Empty, string.Empty);
            viewController.Intent = null;
            viewController.OnIntentResultCallBack = null;
            viewController.IsPop = true;

            // Read before the push, so the parent is the controller that was on top before the
            // popup.
            var parentViewController = GetTopViewController();
            if (parentViewController != null)
                parentViewController.AddChild(viewController);

            if (viewController != null)
                PushViewController(viewController);

            TopViewController = viewController;

            return viewController;
        }
        return null;
    }
    /// <summary>
    /// Same as ShowMessageBox, but always on the PopupUI layer, with the prefab's own depth, and
    /// with an extra centre-button delegate.
    /// </summary>
    public UI_CommonPopup CreateCommonPopup2(string title, string text, UI_CommonPopup.DelOk delOk, UI_CommonPopup.DelCancel delCancel = null, UI_CommonPopup.DelCenter delCenter = null)
    {
        var path = "UI_CommonPopup";
        var fullPath = Utility.CombinePath(AssetBundlePathes.Ui_Prefab_Popup, path);
        var content = AssetBundles.AssetBundleManagerExtensions.LoadAndInstantiate(fullPath, path, GameCommon.m_UiCenter);
        content.SetLayer(LayerMask.NameToLayer("PopupUI"), setChilderen: true);
        var viewController = content.GetComponent<UI_CommonPopup>();
        if (viewController != null)
        {
            viewController.Init(title, text);
            viewController.InitDelegate(delOk, delCancel, delCenter, string.Empty, string.Empty, string.Empty);
            viewController.Intent = null;
            viewController.OnIntentResultCallBack = null;
            viewController.IsPop = true;

            var parentViewController = GetTopViewController();
            if (parentViewController != null)
                parentViewController.AddChild(viewController);

            if (viewController != null)
                PushViewController(viewController);

            TopViewController = viewController;

            return viewController;
        }
        return null;
    }

    /// <summary>
    /// Keeps the prefab's layer. Intent and OnIntentResultCallBack are only overwritten when values
    /// are given, so a null argument leaves whatever the prefab holds.
    /// </summary>
    public UI_CommonPopup CreateCommonPopup(string title, string text, UI_CommonPopup.DelOk ok, UI_CommonPopup.DelCancel delCancel = null, UI_CommonPopup.DelCenter delCenter = null, Dictionary<string, object> intent = null, ViewController.OnIntentCallBack intentCallBack = null)
    {
        var path = "UI_CommonPopup";
        var fullPath = Utility.CombinePath(AssetBundlePathes.Ui_Prefab_Popup, path);
        var content = AssetBundles.AssetBundleManagerExtensions.LoadAndInstantiate(fullPath, path, GameCommon.m_UiCenter);
        var viewController = content.GetComponent<UI_CommonPopup>();
        if (viewController != null)
        {
            viewController.Init(title, text);
            viewController.InitDelegate(ok, delCancel, delCenter, string.Empty, string.Empty, string.Empty);
            viewController.IsPop = true;
            
            if (intent != null)
                viewController.Intent = intent;

            if (intentCallBack != null)
                viewController.OnIntentResultCallBack = intentCallBack;

            var parentViewController = GetTopViewController();
            if (parentViewController != null)
                parentViewController.AddChild(viewController);

            if (viewController != null)
                PushViewController(viewController);

            TopViewController = viewController;

            return viewController;
        }
        return null;
    }

    /// <summary>
    /// Builds the outer popup, parented to the lobby's LayerDepth10 when present and to m_UiCenter
    /// otherwise, with panel depth 2000 and a looked-up title. It becomes TopViewController but is
    /// never pushed onto m_ActiveList, so stack depths and visibility ignore it. Returns null when
    /// the prefab has no UI_CommonPopup.
    /// </summary>
    public UI_CommonPopup NotifyMessageBox(string text, UI_CommonPopup.DelOk callback)
    {
        Transform depth70 = LobbySceneController.Instance.LayerDepth10;
        if(depth70 == null)         // Lobby Scene Controller 가 아닌 경우.
        {
            depth70 = GameCommon.m_UiCenter;
        }
        var content = AssetBundles.AssetBundleManagerExtensions.LoadAndInstantiate(Utility.CombinePath(AssetBundlePathes.Ui_Prefab_Popup, "UI_CommonPopup_out"), "UI_CommonPopup_out", depth70);
        content.SetLayer(LayerMask.NameToLayer("PopupUI"), setChilderen: true);

        var viewController = content.GetComponent<UI_CommonPopup>();
        if (viewController != null)
        {
            var panel = viewController.GetComponent<UIPanel>();
            if (panel != null)
                panel.depth = 2000;
            // The title takes two lookups: the OUTGAMEUI entry yields a string that is then
            // resolved in the UNKNOWN category.
            viewController.Init(StrMGR.Instance.GetString(Category.UNKNOWN, StrMGR.Instance.GetString(Category.OUTGAMEUI, 626)), text);
            viewController.InitDelegate(callback, null, null, string.Empty, string.Empty, string.Empty);
            viewController.Intent = null;
            viewController.OnIntentResultCallBack = null;

            TopViewController = viewController;
        }
        return viewController;
    }
    /// <summary>
    /// Builds the outer popup under the camera manager's depth-100 transform, with optional button
    /// labels. It sets the layer on each transform returned by GetComponentsInChildren, then
    /// attaches the popup to the current top and pushes it.
    /// </summary>
    public UI_CommonPopup CreateCommonPopupOut(string title, string text, UI_CommonPopup.DelOk delOk, UI_CommonPopup.DelCancel delCancel = null, UI_CommonPopup.DelCenter delCenter = null, Dictionary<string, object> intent = null, ViewController.OnIntentCallBack intentCallBack = null, string OkLabel="",string CancelLabel="")
    {
        var content = AssetBundles.AssetBundleManagerExtensions.LoadAndInstantiate(Utility.CombinePath(AssetBundlePathes.Ui_Prefab_Popup, "UI_CommonPopup_out"), "UI_CommonPopup_out", SingletonGO<CamMGR>.Instance.GetDepth100());
        var trans = content.GetComponentsInChildren<Transform>();
        for (int i = 0; i < trans.Length; ++i)
        {
            trans[i].gameObject.layer = LayerMask.NameToLayer("PopupUI");
        }

        var viewController = content.GetComponent<UI_CommonPopup>();
        if (viewController != null)
        {
            viewController.Init(title, text);
            viewController.InitDelegate(delOk, delCancel, delCenter, OkLabel, CancelLabel, string.Empty);
            viewController.IsPop = true;
            if (intent != null)
                viewController.Intent = intent;

            if (intentCallBack != null)
                viewController.OnIntentResultCallBack = intentCallBack;

            var parentViewController = GetTopViewController();
            if (parentViewController != null)
                parentViewController.AddChild(viewController);

            if (viewController != null)
                PushViewController(viewController);

            TopViewController = viewController;

            return viewController;
        }
        return null;
    }

    /// <summary>
    /// Loads the emergency popup under m_UiCenter and makes it TopViewController without pushing it
    /// onto the stack.
    /// </summary>
    public UIEmergencyPopUp CreateEmergencyPopUp()
    {
        var path = "UIEmergencyPopUp";
        var fullPath = Utility.CombinePath(AssetBundlePathes.Ui_Prefab_Etc, path);
        var content = AssetBundles.AssetBundleManagerExtensions.LoadAndInstantiate(fullPath, path, GameCommon.m_UiCenter);
        var viewController = content.GetComponent<UIEmergencyPopUp>();
        TopViewController = viewController;
        return viewController;
    }

    /// <summary>
    /// Returns the GameObject, not a controller. A UI_CommonPopup gets the title, text and a
    /// looked-up OK label; otherwise any ViewController on the object, or null, becomes
    /// TopViewController. Nothing is pushed.
    /// </summary>
    public GameObject CreateGetMailPopUp(string assetBundlePath, string assetName, Transform parent,string infotext, string Title = null,UI_CommonPopup.DelOk delOk = null)
    {
        var path = Utility.CombinePath(assetBundlePath, assetName);
        var content = AssetBundles.AssetBundleManagerExtensions.LoadAndInstantiate(path, assetName, parent);
        var viewController = content.GetComponent<UI_CommonPopup>();
        if(viewController != null)
        {
            viewController.Init(Title, infotext);
            var okLabelValue = StrMGR.Instance.GetString(Category.OUTGAMEUI, 13);
            viewController.InitDelegate(delOk, null, null, okLabelValue, string.Empty, string.Empty);
            TopViewController = viewController;
        }
        else
        {
            var ViewController = content.GetComponent<ViewController>();
            TopViewController = ViewController;
        }

        return content;
    }

    /// <summary>
    /// Always pushed as a pop over the current top. The parent defaults to m_UiCenter.
    /// </summary>
    public UIItemDisplayInfo CreateItemWithInfoPopUp(string assetBundlePath, string assetName, Transform parent, ViewController.OnIntentCallBack intentCallBack = null)   // asset 을 아이템 배치로 호출할 경우.
    {
        var path = Utility.CombinePath(assetBundlePath, assetName);
        var content = AssetBundles.AssetBundleManagerExtensions.LoadAndInstantiate(path, assetName, (parent != null) ? parent: GameCommon.m_UiCenter);
        var viewController = content.GetComponent<UIItemDisplayInfo>();
        viewController.IsPop = true;
        
        if (intentCallBack != null)
            viewController.OnIntentResultCallBack = intentCallBack;

        var parentViewController = GetTopViewController();
        if (parentViewController != null)
            parentViewController.AddChild(viewController);

        if (viewController != null)
            PushViewController(viewController);

        TopViewController = viewController;

        return viewController;
    }

    /// <summary>
    /// Places an object that is not stacked just above the top controller. Depth starts at 400 and
    /// becomes the top panel depth + 5 only when that depth is below 500: a top of 120 gives 125,
    /// and a top of 600 leaves 400. Its local z is 10 less than the top's. With no top controller,
    /// neither depth nor position is changed, and nothing is pushed.
    /// </summary>
    public GameObject LoadAndInstantiateGroup(string assetBundleName, string assetName, bool active = true, Transform parent = null)
    {
        var usedParent = (parent != null) ? parent : GameCommon.Anchor_Center;
        GameObject content = AssetBundles.AssetBundleManagerExtensions.LoadAndInstantiate(assetBundleName, assetName, usedParent, active);
        const int MIN_DEPTH = 400;
        int nextPanelDepth = MIN_DEPTH;

        var topViewController = this.GetTopViewController();
        if (topViewController != null)
        {
            if (topViewController.RootView != null)
            {
                var curPanel = topViewController.GetComponent<UIPanel>();
                if (curPanel != null && curPanel.depth < nextPanelDepth + 100)
                    nextPanelDepth = curPanel.depth + 5;
            }

            var panel = content.GetComponent<UIPanel>();
            if (panel != null)
                panel.depth = nextPanelDepth;

            content.transform.localPosition = new Vector3(0.0f, 0.0f,
                topViewController.transform.localPosition.z - 10.0f);
        }
        
        return content;
    }

    /// <summary>
    /// Same placement as the GameObject overload of LoadAndInstantiateGroup, but loads through
    /// ResourceManager under Anchor_Center and uses x and y for the position.
    /// </summary>
    public GameObject CreateImmediate(string fullPathName, float x = 0.0f, float y = 0.0f)
    {
        var content = ResourceManager.LoadAndInstantiate(fullPathName, GameCommon.Anchor_Center);
        const int MIN_DEPTH = 400;
        int nextPanelDepth = MIN_DEPTH;

        var topViewController = GetTopViewController();
        if (topViewController != null)
        {
            if (topViewController.RootView != null)
            {
                var curPanel = topViewController.GetComponent<UIPanel>();
                if (curPanel != null && curPanel.depth < nextPanelDepth + 100)
                    nextPanelDepth = curPanel.depth + 5;
            }

            var panel = content.GetComponent<UIPanel>();
            if (panel != null)
                panel.depth = nextPanelDepth;

            content.transform.localPosition = new Vector3(x, y,
                topViewController.transform.localPosition.z - 10.0f);
        }

        return content;
    }

    /// <summary>
    /// Places an overlay without the 500 ceiling: depth is the top panel depth + 5 whenever the top
    /// has a panel (700 gives 705), and 500 is used only when it has none. The object's
    /// ViewController, possibly null, becomes TopViewController, but it is not pushed.
    /// </summary>
    public GameObject CreateUIOverInGameUIGroup(string assetBundleName, string assetName)
    {
        GameObject content = AssetBundles.AssetBundleManagerExtensions.LoadAndInstantiate(assetBundleName, assetName, GameCommon.Anchor_Center);
        const int MIN_DEPTH = 500;
        int nextPanelDepth = MIN_DEPTH;

        var topViewController = this.GetTopViewController();
        if (topViewController != null)
        {
            if (topViewController.RootView != null)
            {
                var curPanel = topViewController.GetComponent<UIPanel>();
                if (curPanel != null)
                    nextPanelDepth = curPanel.depth + 5;
            }

            var panel = content.GetComponent<UIPanel>();
            if (panel != null)
                panel.depth = nextPanelDepth;

            content.transform.localPosition = new Vector3(0.0f, 0.0f,
                topViewController.transform.localPosition.z - 10.0f);
        }

        if (content != null)
        {
            ViewController viewController = content.GetComponent<ViewController>();
            SetTopViewController(viewController);
        }

        return content;
    }

    /// <summary>
    /// Same as CreateUIOverInGameUIGroup, except that the bundle path is combined with assetName
    /// and TopViewController is left unchanged.
    /// </summary>
    public GameObject CreateUIOverInGameUI(string assetBundlePath, string assetName)
    {
        var path = Utility.CombinePath(assetBundlePath, assetName);
        GameObject content = AssetBundles.AssetBundleManagerExtensions.LoadAndInstantiate(path, assetName, GameCommon.Anchor_Center);
        const int MIN_DEPTH = 500;
        int nextPanelDepth = MIN_DEPTH;

        var topViewController = this.GetTopViewController();
        if (topViewController != null)
        {
            if (topViewController.RootView != null)
            {
                var curPanel = topViewController.GetComponent<UIPanel>();
                if (curPanel != null)
                    nextPanelDepth = curPanel.depth + 5;
            }

            var panel = content.GetComponent<UIPanel>();
            if (panel != null)
                panel.depth = nextPanelDepth;

            content.transform.localPosition = new Vector3(0.0f, 0.0f,
                topViewController.transform.localPosition.z - 10.0f);
        }

        return content;
    }

    /// <summary>
    /// Destroys the whole GameObject through NGUITools, not just the component; a null controller
    /// is ignored.
    /// </summary>
    void DestroyImmediate(ViewController viewController)
    {
        if (viewController != null)
            NGUITools.DestroyImmediate(viewController.gameObject);
    }

    /// <summary>
    /// Reads the stack itself, unlike the static TopViewController, which callers assign.
    /// </summary>
    public ViewController GetTopViewController()
    {
        if (m_ActiveList == null || m_ActiveList.Count < 1)
        {
            return null;
        }            

        return m_ActiveList[m_ActiveList.Count - 1];
    }

    /// <summary>
    /// Matches exact runtime types only, scanning from bottom to top.
    /// </summary>
    public bool IsContain(System.Type type)
    {
        for (int i = 0; i < m_ActiveList.Count; ++i)
        {
            if (m_ActiveList[i].GetType().Equals(type))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Returns the lowest matching controller when several share a type.
    /// </summary>
    public ViewController FindViewController(System.Type type)
    {
        for (int i = 0; i < m_ActiveList.Count; i++)
        {
            if (m_ActiveList[i].GetType().Equals(type))
            {
                return m_ActiveList[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Plain list removal: there is no depth pass, no change to TopViewController and no
    /// destruction.
    /// </summary>
    public void DeleteViewContorllerList(ViewController viewcontroller)
    {
        m_ActiveList.Remove(viewcontroller);
    }

    /// <summary>
    /// Returns the bottom entry of the stack.
    /// </summary>
    public ViewController GetBackRootViewController()
    {
        if (m_ActiveList == null || m_ActiveList.Count < 1)
        {
            return null;
        }

        return m_ActiveList[0].GetComponent<ViewController>();
    }

    /// <summary>
    /// Kept so that a new toast can stop the pending timer of the previous one.
    /// </summary>
    IEnumerator currentUiToastCoroutine;
    /// <summary>
    /// Only one toast exists at a time: an active one is stopped and destroyed before the new one
    /// loads. The new toast goes under the camera manager's depth-50 transform on the PopupUI layer
    /// with panel depth 1000, and a coroutine removes it after interval seconds.
    /// </summary>
    public MainUI_Toast ShowToast(string message, int heroIdx = 0, ToastType type = ToastType.toast_default, float interval = 1.0f)
    {
        if (currentUiToastCoroutine != null)
        {
            StopCoroutine(currentUiToastCoroutine);
            ClearUiMainToast();
        }

        LobbySceneController.Instance.m_IsToast = true;
        const string path = "panel(main_ui_toast)";
        var fullPath = Utility.CombinePath(AssetBundlePathes.Ui_Prefab_Etc, path);
        Transform depth50 = CamMGR.Instance.GetDepth50();
        var content = AssetBundles.AssetBundleManagerExtensions.LoadAndInstantiate(fullPath, path, depth50);
        content.SetLayer(LayerMask.NameToLayer("PopupUI"), setChilderen: true);

        var panel = content.GetComponent<UIPanel>();
        panel.depth = 1000;

        var toast = content.GetComponent<MainUI_Toast>();
        m_MainUIToast = toast;
        toast.SetToast(message, type, heroIdx);
        ToastViewController = toast;
        currentUiToastCoroutine = DestroyToastUi(interval);

        StartCoroutine(currentUiToastCoroutine);
        return toast;
    }

    /// <summary>
    /// When a GameClient exists and is not replaying, the wait counts unscaled frame time, so
    /// changing Time.timeScale does not alter it. Otherwise it uses WaitForSeconds, which follows
    /// Time.timeScale. With an interval of 1.0, the loop runs until the elapsed time first exceeds
    /// 1.0.
    /// </summary>
    IEnumerator DestroyToastUi(float delaySeconds)
    {
        if ((MonoSingleton<GameClient>.Instance != null) && MonoSingleton<GameClient>.Instance.ReplayMode == false)
        {
            var elapsedTime = 0.0f;
            while (elapsedTime <= delaySeconds) 
            {
                elapsedTime += Time.unscaledDeltaTime;
                yield return null;
            }
        }
        else
        {
            yield return new WaitForSeconds(delaySeconds);
        }

        ClearUiMainToast();
    }

    /// <summary>
    /// Clears the references and the lobby toast flag even when the toast object is already gone.
    /// </summary>
    private void ClearUiMainToast()
    {
        if (m_MainUIToast != null)
            Destroy(m_MainUIToast.gameObject);

        m_MainUIToast = null;
        ToastViewController = null;
        LobbySceneController.Instance.m_IsToast = false;
    }

    /// <summary>
    /// Keeps the lobby top menu next to the view: its depth becomes the view's root panel depth - 2
    /// for pops and + 1 otherwise, so a root of 300 gives 298 or 301. Whenever the menu exists, the
    /// view must have a RootView with a UIPanel. Returns null when no top menu is registered.
    /// </summary>
    public LobbyUI_TopMenu SetLobbyUITopMenu(ViewController viewController, bool IsPop)
    {
        if(LobbyUITopMenu != null)
        {
            UIPanel lp_topUIPanel = LobbyUITopMenu.GetComponent<UIPanel>();
            UIPanel lp_nowUIPanel = viewController.RootView.GetComponent<UIPanel>();
            
            int depth = 0;
            if (IsPop)
                depth = -2;
            else
                depth = 1;
            
            lp_topUIPanel.depth = lp_nowUIPanel.depth + depth;
            LobbyUITopMenu.SetPanelDepth();

            return LobbyUITopMenu;
        }
        return null;
    }

    /// <summary>
    /// Creates the indicator the same way as RequestIndicator, but with the given text. Later calls
    /// reactivate the existing instance and set its label.
    /// </summary>
    public void ShowRequestIndicator(string text = "Loading..")
    {
        if (m_RequestIndicator == null)
        {
            var path = Utility.CombinePath("ui", "panel(main_ui_loading)");
            var loaderPrefab = Resources.Load<MainUI_RequestIndicator>(path);
            var loader = UnityEngine.Object.Instantiate<MainUI_RequestIndicator>(loaderPrefab, CommonUIRootMGR.Instance.RootTransform);
            
            loader.m_LabelLoading.text = text;
            m_RequestIndicator = loader;
        }
        else
        {
            m_RequestIndicator.gameObject.SetActive(true);
            m_RequestIndicator.m_LabelLoading.text = text;
        }
    }

    /// <summary>
    /// Only hides the indicator; the instance is kept for the next show.
    /// </summary>
    public void StopRequestIndicator()
    {
        if (m_RequestIndicator != null)
            m_RequestIndicator.gameObject.SetActive(false);
    }

    /// <summary>
    /// Loads the plain common popup using Ui_Prefab_Popup as the bundle path without appending the
    /// asset name. It becomes TopViewController but is not pushed.
    /// </summary>
    public UI_CommonPopup ShowMessageBox(string title, string text, UI_CommonPopup.DelOk callback)
    {
        var content = AssetBundles.AssetBundleManagerExtensions.LoadAndInstantiate(
            AssetBundlePathes.Ui_Prefab_Popup, "UI_CommonPopup", GameCommon.m_UiCenter);
        content.SetLayer(LayerMask.NameToLayer("PopupUI"), setChilderen: true);

        var viewController = content.GetComponent<UI_CommonPopup>();

        if (viewController != null)
        {
            viewController.Init(title, text);
            viewController.InitDelegate(callback, null, null, string.Empty, string.Empty, string.Empty);
            TopViewController = viewController;
            
        }

        return viewController;
    }

    /// <summary>
    /// Builds the outer popup under the depth-100 transform, falling back to m_UiCenter. It is set
    /// as TopViewController but not pushed.
    /// </summary>
    public UI_CommonPopup ShowMessageBox(string title, string text, UI_CommonPopup.DelOk delOk, UI_CommonPopup.DelCancel delCancel)
    {
        Transform depth100 = SingletonGO<CamMGR>.Instance.GetDepth100();
        if (depth100 == null)
        {
            depth100 = GameCommon.m_UiCenter;
        }

        var path = "UI_CommonPopup_out";
        var fullPath = Utility.CombinePath(AssetBundlePathes.Ui_Prefab_Popup, path);
        var content = AssetBundles.AssetBundleManagerExtensions.LoadAndInstantiate(fullPath, path, depth100);

        content.SetLayer(LayerMask.NameToLayer("PopupUI"), setChilderen: true);

        var viewController = content.GetComponent<UI_CommonPopup>();
        if (viewController != null)
        {
            viewController.Init(title, text);
            viewController.InitDelegate(delOk, delCancel, null, string.Empty, string.Empty, string.Empty);
            TopViewController = viewController;
        }

        return viewController;
    }

    /// <summary>
    /// Builds the quit confirmation from two-step string lookups and pushes it through
    /// CreateCommonPopupOut, then places the top menu two below the popup's panel depth. Needs
    /// m_LobbyUITopMenu and a UIPanel on the popup.
    /// </summary>
    public UI_CommonPopup ShowMessageBoxQuit(UI_CommonPopup.DelOk callbackOk, UI_CommonPopup.DelCancel callbackCancel)
    {
        string _quitTitle = StrMGR.Instance.GetString(Category.OUTGAMEUI, 672);
        string _quitTitleStr = StrMGR.Instance.GetString(Category.UNKNOWN, _quitTitle);

        string _quitText = StrMGR.Instance.GetString(Category.OUTGAMEUI, 673);
        string quitTextStr = StrMGR.Instance.GetString(Category.UNKNOWN, _quitText);

        var popup = SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut(_quitTitleStr, quitTextStr, callbackOk, callbackCancel);

        m_LobbyUITopMenu.SetLobbyTopMenuDepth(popup.GetComponent<UIPanel>().depth - 2);

        return popup;
    }

    /// <summary>
    /// Shorthand for a push followed by setting TopViewController.
    /// </summary>
    public void Push(ViewController viewController)
    {
        PushViewController(viewController);
        TopViewController = viewController;
    }

    /// <summary>
    /// Drops a controller from the stack without destroying it and points TopViewController at the
    /// new last entry. An empty stack leaves TopViewController as it was, and no depth or
    /// visibility pass is run.
    /// </summary>
    public void Recycle(ViewController viewcontroller)
    {
        m_ActiveList.Remove(viewcontroller);

        if (m_ActiveList.Count > 0)
        {
            int idx = m_ActiveList.Count - 1;
            TopViewController = m_ActiveList[idx];
        }
    }
}
