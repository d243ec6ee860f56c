using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of every screen and popup that ViewControllerMGR stacks. The manager calls OnCreate when a
/// screen is loaded, CreateContents when it becomes the top, HideContents when another covers it,
/// OnResume when it is revealed again and DestroyContents when it is removed; then it hands
/// IntentReturn to OnIntentResultCallBack.
/// </summary>
public class ViewController : MonoBehaviour
{
    /// <summary>
    /// ViewControllerMGR regroups its stack as Low, then Mid, then High.
    /// </summary>
    public enum DepthType
    {
        Low,
        Mid,
        High,
    }

    /// <summary>
    /// A Unique top hides every view beneath it; a Stack top leaves the views beneath it shown,
    /// down to the first Unique one.
    /// </summary>
    public enum RenderType
    {
        Stack,
        Unique,
    }

    /// <summary>
    /// Receives the closed screen's IntentReturn.
    /// </summary>
    public delegate void OnIntentCallBack(Dictionary<string, object> intentReturn);

    public DepthType DepthTypeInfo;

    public RenderType RenderTypeInfo;

    /// <summary>
    /// Handed in by whoever opens the screen.
    /// </summary>
    public Dictionary<string, object> Intent { get; set; }

    /// <summary>
    /// Set by the screen before it closes (empty until then: a popup adds its result to it, and its
    /// caller looks its keys up); passed to OnIntentResultCallBack and down to the screen revealed
    /// beneath.
    /// </summary>
    public Dictionary<string, object> IntentReturn { get; set; } = new Dictionary<string, object>();

    public OnIntentCallBack OnIntentResultCallBack { get; set; }

    /// <summary>
    /// The asset name the screen was loaded under; the parked screens are keyed by it.
    /// </summary>
    public string ViewID { get; set; }

    public bool IsPop { get; set; }

    /// <summary>
    /// One-shot: the next reveal skips CreateContents.
    /// </summary>
    public bool IsDontCreateContents { get; set; }

    /// <summary>
    /// Read by the screens' BackButton to ignore the back key while they are busy.
    /// </summary>
    public bool AllowBackKey { get; set; }

    private GameObject m_RootView;
    /// <summary>
    /// The object that the stack shows and hides with the screen and whose UIPanel carries its depth:
    /// the one set, else the screen's own object when it is a panel. A controller that is no panel and
    /// has none set (a scene's controller) has none, and the stack leaves it shown.
    /// </summary>
    public GameObject RootView
    {
        get
        {
            if (m_RootView != null)
                return m_RootView;

            return (GetComponent<UIPanel>() != null) ? gameObject : null;
        }
        set { m_RootView = value; }
    }

    /// <summary>
    /// Popups opened over this screen; they close with it.
    /// </summary>
    private List<ViewController> m_Childs = new List<ViewController>();

    /// <summary>
    /// The screen's own panel.
    /// </summary>
    public UIPanel RootPanel
    {
        get { return (RootView != null) ? RootView.GetComponent<UIPanel>() : null; }
    }

    protected ViewControllerMGR viewControllerMgr
    {
        get { return SingletonGO<ViewControllerMGR>.Instance; }
    }

    /// <summary>
    /// The prefab depths of the panels, kept while a stack depth is added to them.
    /// </summary>
    private Dictionary<UIPanel, int> m_BaseDepths;

    /// <summary>
    /// The depth the stack gave the screen.
    /// </summary>
    private int m_Depth;

    public virtual void OnCreate(string assetName)
    {
        ViewID = assetName;
    }

    public virtual void CreateContents()
    {
    }

    /// <summary>
    /// Hides the contents set apart from the screen's object (the lobby's Center_Panel, beside the
    /// screens' Center). A screen that is its own root view stays as it is: the popups it opens lie
    /// under it, and the stack hides it beneath a Unique top.
    /// </summary>
    public virtual void HideContents()
    {
        if (m_RootView != null)
            m_RootView.SetActive(false);
    }

    public virtual void DestroyContents()
    {
    }

    public virtual void OnResume()
    {
    }

    /// <summary>
    /// What the back key does on this screen; nothing unless the screen says so.
    /// </summary>
    protected virtual void BackButton()
    {
    }

    public void OnClickBackButton()
    {
        BackButton();
    }

    public virtual void Open()
    {
        gameObject.SetActive(true);
        SingletonGO<ViewControllerMGR>.Instance.Push(this);
    }

    public virtual void Close()
    {
        SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this);
    }

    /// <summary>
    /// Called on every stacked screen when a game ends; the stack itself is left as it is.
    /// </summary>
    public virtual void ForceClose()
    {
    }

    public void AddChild(ViewController child)
    {
        if (child != null && child != this && !m_Childs.Contains(child))
            m_Childs.Add(child);
    }

    public void RemoveAllChilds()
    {
        var childs = new List<ViewController>(m_Childs);
        m_Childs.Clear();
        for (int i = 0; i < childs.Count; i++)
        {
            var child = childs[i];
            if (child != null && SingletonGO<ViewControllerMGR>.Instance.m_ActiveList.Contains(child))
                SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(child);
        }
    }

    /// <summary>
    /// Raises the screen's panels by depth over their prefab depths.
    /// </summary>
    public void CalculateDepth(int depth)
    {
        m_Depth = depth;
        CalculateDepth();
    }

    /// <summary>
    /// Applies the stack depth again, also to the panels added since.
    /// </summary>
    public void CalculateDepth()
    {
        if (RootView == null)
            return;

        if (m_BaseDepths == null)
            m_BaseDepths = new Dictionary<UIPanel, int>();

        var panels = RootView.GetComponentsInChildren<UIPanel>(true);
        for (int i = 0; i < panels.Length; i++)
        {
            if (!m_BaseDepths.ContainsKey(panels[i]))
                m_BaseDepths[panels[i]] = panels[i].depth;
        }

        foreach (var pair in m_BaseDepths)
        {
            if (pair.Key != null)
                pair.Key.depth = pair.Value + m_Depth;
        }
    }

    /// <summary>
    /// Gives the panels their prefab depths back.
    /// </summary>
    public void CalculateRemoveDepth()
    {
        if (m_BaseDepths == null)
            return;

        foreach (var pair in m_BaseDepths)
        {
            if (pair.Key != null)
                pair.Key.depth = pair.Value;
        }
        m_BaseDepths = null;
        m_Depth = 0;
    }

    /// <summary>
    /// Sets the screen's own panel to depth.
    /// </summary>
    public void SetDepth(int depth)
    {
        var panel = RootPanel;
        if (panel != null)
            panel.depth = depth;
    }

    /// <summary>
    /// A short pop of a pressed button: it starts larger and shrinks back to its scale.
    /// </summary>
    public void ButtonTweenScale(Transform target)
    {
        if (target == null)
            return;

        var tween = target.GetComponent<TweenScale>();
        Vector3 scale = (tween != null && tween.enabled) ? tween.to : target.localScale;
        tween = TweenScale.Begin(target.gameObject, 0.2f, scale);
        tween.from = scale * 1.2f;
    }

    /// <summary>
    /// An EventDelegate parameter carrying value as the given type.
    /// </summary>
    public static EventDelegate.Parameter setParamater(object value, System.Type type)
    {
        var parameter = new EventDelegate.Parameter(value);
        parameter.expectedType = type;
        return parameter;
    }

    /// <summary>
    /// Adds to the button's clicks a call of target's method with the parameter.
    /// </summary>
    public static void AddOnClickEvent(MonoBehaviour target, UIButton button, string methodName, EventDelegate.Parameter parameter)
    {
        var eventDelegate = new EventDelegate(target, methodName);
        eventDelegate.parameters[0] = parameter;
        button.onClick.Add(eventDelegate);
    }
}
