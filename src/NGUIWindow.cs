/*
 * Base component for a window whose NGUI panels take consecutive draw depths from
 * NGUIWindowManager's shared static counter. The manager calls its virtual hooks as it opens,
 * pauses, resumes and closes windows. Escape reaches OnBack, which closes the window through the
 * manager only while AllowBackButton is true; OnAwake sets that flag.
 */
using UnityEngine;
using UnityHelper;
using UnityEngine.SceneManagement;

[System.Obsolete("안 쓰는 것 같음.")]
public abstract class NGUIWindow : BaseMonoBehaviour
{
	[SerializeField] private int startDepth;
	[SerializeField] protected UIPanel panel;
	[SerializeField] protected UIPanel client;
	[SerializeField] protected BoxCollider block;

	public int Id { get; protected set; }
	public int MaxDepth { get; private set; }
	public bool AllowBackButton { get; set; }
	public NGUIWindow.IntentData Intent { get; set; }
	public bool IsVisible
	{
		get { return gameObject.activeSelf;	}
	}

	public abstract class IntentData
	{
		
	}

	/// <summary>
	/// Gives the panel field, then every other child panel (inactive ones included), startDepth
	/// plus the next value of NGUIWindowManager.LastDepth. MaxDepth ends as the number of depths
	/// taken, which the manager later subtracts. Example: LastDepth 100, startDepth 0, panel plus
	/// two children get 100, 101, 102; LastDepth becomes 103 and MaxDepth 3.
	/// </summary>
	public void CalculateDepth()
	{
		MaxDepth = 1;

		panel.depth = startDepth + NGUIWindowManager.LastDepth++;
		UIPanel[] panels = this.gameObject.GetComponentsInChildren<UIPanel>(true);
		for (int i = 0; i < panels.Length; ++i)
		{
			if (panel == panels[i])
				continue;

			panels[i].depth = startDepth + NGUIWindowManager.LastDepth++;
			MaxDepth++;
		}
	}

	#region Unity Life Cycle
	void Awake()
	{
		OnAwake();
	}

	void Start()
	{
		OnStart();
	}

	void OnDestroy()
	{
		
	}
	#endregion

	#region Basic Life Cycle

	//스크립트에서 처리하는 부분
	protected virtual void OnAwake()
	{
		AllowBackButton = true;
	}

	protected virtual void OnStart()
	{

	}

	public virtual void ApplyWindowId()
	{

	}

	#endregion

	#region Update Life Cycle
	public virtual void OnBack()
	{
		if (AllowBackButton)
		{
			OnClose();
		}
	}

	//화면 전환
	public virtual void OnClose()
	{
		MonoSingleton<NGUIWindowManager>.Instance.CloseWindow(this);
	}

	/// <summary>
	/// The manager sets UICamera.ignoreAllEvents to true before calling OnShow or OnResume, so
	/// overrides must call these base versions or input stays blocked.
	/// </summary>
	public virtual void OnShow()
	{
		UICamera.ignoreAllEvents = false;
	}

	public virtual void OnHide()
	{

	}

	public virtual void OnRefresh()
	{

	}

	public virtual void OnPause()
	{

	}

	public virtual void OnResume()
	{ 
		UICamera.ignoreAllEvents = false;	
	}

	#endregion

	#region Common Life Cycle
	public virtual void OnCreate()
	{
	
	}

	public virtual void OnSceneLoaded(Scene scene)
	{

	}

	public virtual void OnSceneUnloaded(Scene scene)
	{

	}
	#endregion
}
