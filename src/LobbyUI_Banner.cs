/*
 * Runs a lobby banner carousel, but only when the app setting for lobby banners is on. Awake makes
 * one indicator dot per lobby event and starts a coroutine that loads each missing event image one
 * at a time, storing the result on the event entry. While the component is enabled, OnChange
 * repeats every m_RotateTime seconds. It advances the shared static m_index and calls SetTexture,
 * which shows that event's cached image and highlights its dot. A horizontal drag steps back or
 * forward and restarts the timer, while a short drag is treated as a click that acts on the
 * event's Type and Link.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Networking;
using UnityHelper;

public sealed class LobbyUI_Banner : ViewController
{

	[SerializeField]
	private UITexture m_MainTexture = null;
	[SerializeField]
	private GameObject m_Loading = null;
	/// <summary>
	/// Static, so every instance shares this position and it outlives the object; initLoadTexture
	/// sets it back to 0 only when m_ReSet is true.
	/// </summary>
	[SerializeField]
	public static int m_index = 0;
	[SerializeField]
	private UIGrid grid = null;
	[SerializeField]
	private GameObject dotSprite = null;
	/// <summary>
	/// The same 7-second interval paces both the automatic rotation and the pause after a swipe.
	/// </summary>
	[SerializeField]
	private const float m_RotateTime = 7.0f;

	private List<UISprite> dotSprites = new List<UISprite>();

	private Texture m_DefaultImage = null;
	private int defaultWidth;
	private int defaultHeight;

	private Vector3 m_PressVector = Vector3.zero;
	private Vector3 m_ReleaseVector = Vector3.zero;

	private Coroutine m_coDelayChange = null;
	private bool isNetworkError = false;
	private bool isLoading = false;
	private bool isenable = false;
	private bool isdisable = false;
	/// <summary>
	/// Stays false until SetTexture has run once; OnChange advances m_index only when it is true,
	/// so the first tick stays on index 0 instead of jumping to 1.
	/// </summary>
	private bool isfrist = false;

	private bool iscoLoadTexture = false;
	private int RequestCount = 0;

	void Awake()
	{
		// With banners turned off the object deactivates itself, so OnEnable never starts the
		// rotation timer.
		if(SingletonGO<AppMGR>.Instance.UseLobbyBanner)
		{
			initLoadTexture();
			defaultWidth = 262;
			defaultHeight = 94;
			m_MainTexture.width = defaultWidth;
			m_MainTexture.height = defaultHeight;

			m_DefaultImage = ComUtils.AssetBundles.GetBannerImage("defaultimage");
		}
		else
		{
			this.gameObject.SetActive(false);
		}
	}

	public void initLoadTexture()
	{
		// With no events the texture is hidden and no dots or loads are created; OnEnable and
		// OnDisable skip the timer in this case too.
		if (DataManager.SharedInstance.LobbyEvents.Count <= 0)
		{
			m_MainTexture.enabled = false;
			return;
		}
		// On a reset the existing dots are matched to the new event count instead of being
		// rebuilt. For example, 3 dots and 6 events create 3 more, and all six shrink to 12 px
		// because the count is above 4.
		if (DataManager.SharedInstance.m_ReSet)
        {
			m_index = 0;
			isfrist = false;
			if (dotSprites.Count < DataManager.SharedInstance.LobbyEvents.Count)
			{
				int count = DataManager.SharedInstance.LobbyEvents.Count - dotSprites.Count;
				for (int i = 0; i < count; i++)
				{
					GameObject dotgo = GameObject.Instantiate(dotSprite);
					dotgo.SetActive(true);
					dotgo.SetParent(grid.transform);
					dotgo.transform.localScale = Vector3.one;
					UISprite sprite = dotgo.GetComponent<UISprite>();
					dotSprites.Add(sprite);
				}
				if (DataManager.SharedInstance.LobbyEvents.Count > 4)
				{
					for (int i = 0; i < dotSprites.Count; i++)
					{
						dotSprites[i].width = 12;
						dotSprites[i].height = 12;
					}
				}
			}
			else if (dotSprites.Count > DataManager.SharedInstance.LobbyEvents.Count)
			{
				// Walks backward so that removing a dot does not shift entries that still have to
				// be visited.
				for (int i = dotSprites.Count - 1; i >= DataManager.SharedInstance.LobbyEvents.Count; i--)
				{
					if (dotSprites[i] != null)
					{
						UISprite sprite = dotSprites[i];
						dotSprites.Remove(sprite);
						GameObject.Destroy(sprite.gameObject);
					}
				}
				// Once the count drops to 4 or fewer, the remaining dots go back to the larger 14
				// px size.
				if (DataManager.SharedInstance.LobbyEvents.Count <= 4)
				{
					for (int i = 0; i < dotSprites.Count; i++)
					{
						dotSprites[i].width = 14;
						dotSprites[i].height = 14;
					}
				}
			}
		}
		else
        {
			// First build: one dot per event, 12 px when there are more than four events and 14 px
			// otherwise.
			for (int i = 0; i < DataManager.SharedInstance.LobbyEvents.Count; i++)
			{
				GameObject dotgo = GameObject.Instantiate(dotSprite);
				dotgo.SetActive(true);
				dotgo.SetParent(grid.transform);
				dotgo.transform.localScale = Vector3.one;
				UISprite sprite = dotgo.GetComponent<UISprite>();
				if (DataManager.SharedInstance.LobbyEvents.Count > 4)
                {
					sprite.width = 12;
					sprite.height = 12;
				}
				else
                {
					sprite.width = 14;
					sprite.height = 14;
				}
				dotSprites.Add(sprite);
			}
		}
		
		// Asks the grid to lay out the newly parented dots.
		grid.repositionNow = true;
		UnityHelper.MonoSingleton<UnityHelper.CoroutineManager>.Instance.StartCoroutine(RequestLoadTexture());
	}


	/// <summary>
	/// Loads one banner at a time. Entries that already have an Image or are flagged Error are
	/// skipped, so a repeat call fetches only what is still missing.
	/// </summary>
	IEnumerator RequestLoadTexture()
	{
		for (int i = 0; i < DataManager.SharedInstance.LobbyEvents.Count; i++)
		{
			if(DataManager.SharedInstance.LobbyEvents[i].Error || DataManager.SharedInstance.LobbyEvents[i].Image != null)
            {
				continue;
            }
			// The callback clears this flag; yielding until then also keeps the captured i
			// unchanged while the callback uses it.
			bool waitRequest = true;
			SingletonGO<NetworkMGR>.Instance.LoadTexture(DataManager.SharedInstance.LobbyEvents[i].Banner, delegate (Texture2D texture)
			{
				// A failed load marks the event as Error and gives it the default image, so
				// OnClick later refuses to follow its link.
				if (texture == null)
				{
					DataManager.SharedInstance.LobbyEvents[i].Error = true;
					
					DataManager.SharedInstance.LobbyEvents[i].Image = m_DefaultImage;
				}
				else
				{
					DataManager.SharedInstance.LobbyEvents[i].Image = texture;
				}
				waitRequest = false;
				return;
			});
			while (waitRequest)
			{
				yield return null;
			}
			// The first banner is assigned here directly because SetTexture does not assign an
			// image on its first call.
			if(i == 0)
			{
				m_MainTexture.mainTexture = DataManager.SharedInstance.LobbyEvents[0].Image;
			}
		}
	}

	/// <summary>
	/// The selected dot is white and all the others are black at 0.59 alpha.
	/// </summary>
	void SetDotEnable(int index)
	{
		for (int i = 0; i < dotSprites.Count; i++)
		{
			if (index == i)
			{
				dotSprites[i].color = Color.white;
			}
            else
            {
				dotSprites[i].color = new Color(0, 0, 0, 0.59f);
			}
		}
	}

    void OnEnable()
    {
		if (SingletonGO<AppMGR>.Instance.UseLobbyBanner)
		{
			if (DataManager.SharedInstance.LobbyEvents.Count <= 0)
			{
				return;
			}
			// Starts at once (delay 0) and repeats every m_RotateTime; the first call only shows
			// index 0, because isfrist is still false.
			InvokeRepeating("OnChange", 0, m_RotateTime);
		}

	}
	void OnDisable()
	{
		if (SingletonGO<AppMGR>.Instance.UseLobbyBanner)
		{
			if (DataManager.SharedInstance.LobbyEvents.Count <= 0)
			{
				return;
			}
			// Cancelling here keeps repeated invokes from piling up when the object is re-enabled.
			CancelInvoke("OnChange");
		}
	}

	public void OnPress()
    {
		// Stores the press point in world space through the lobby UI camera; OnRelease compares
		// its x against this point.
		m_PressVector = LobbySceneController.Instance.m_UiCamea2D.ScreenToWorldPoint(Input.mousePosition);
	}
	public void OnRelease()
	{
		m_ReleaseVector = LobbySceneController.Instance.m_UiCamea2D.ScreenToWorldPoint(Input.mousePosition);
		float distance = m_ReleaseVector.x - m_PressVector.x;
		// A rightward drag of more than 0.2 steps back. m_index drops by 2 and OnChange adds 1
		// back, a net step of -1. For example, with 5 events, index 0 goes to -2, then -1, which
		// wraps to 4.
		if (distance > 0.2)
        {
			m_index -= 2;
			OnChange();
			// Restarts the timer so the next automatic advance comes a full interval after the
			// swipe.
			CancelInvoke("OnChange");
			InvokeRepeating("OnChange", m_RotateTime, m_RotateTime);
		}
		else if (distance < -0.2)
        {
			OnChange();
			CancelInvoke("OnChange");
			InvokeRepeating("OnChange", m_RotateTime, m_RotateTime);
		}
		else
        {
			// Movement within ±0.2 counts as a tap.
			OnClick();
		}
		m_PressVector = Vector3.zero;
		m_ReleaseVector = Vector3.zero;
	}


	public void OnClick()
	{
		// Ignored while the loading object is active or when m_index is past the end of the event
		// list.
		if (!m_Loading.activeSelf && DataManager.SharedInstance.LobbyEvents.Count > m_index)
		{
			// For an errored banner the editor shows a toast and other builds log a warning; no
			// link is followed.
			if (DataManager.SharedInstance.LobbyEvents[m_index].Error)
			{
				string msg = null;
				if (Application.isEditor)
				{
					msg = "에디터 모드에서는 사용할 수 없습니다.";
					SingletonGO<ViewControllerMGR>.Instance.ShowToast(msg, 0, global::dalmeTra.BlueMarbleM.Client.Global.ToastType.toast_default, 1.0f);
				}
				else
				{
					UnityEngine.Debug.LogWarning("LobbyUI_Banner.OnClick() : Can't use Naver cafe link. This build was blocked that feature.");
				}
				return;
			}
			// Type 0 parses Link as a shortcut index (0 if parsing fails). Type 1 parses a number
			// but only shows a toast in the editor or logs on mobile. Type 2 opens Link as a URL.
			// Any other value, including the 3 set by SetErrorLoadTexture, does nothing.
			switch (DataManager.SharedInstance.LobbyEvents[m_index].Type)
			{
				case 0:
					int shortCutIdx;
					int.TryParse(DataManager.SharedInstance.LobbyEvents[m_index].Link, out shortCutIdx);
					ComUtils.ShortCut.MoveShortCut(shortCutIdx);
					break;
				case 1:
					int naverLink;
					int.TryParse(DataManager.SharedInstance.LobbyEvents[m_index].Link, out naverLink);
					if (Application.isEditor)
					{
						string format = string.Format("[에디터 모드] 네이버 링크({0})", naverLink);
						SingletonGO<ViewControllerMGR>.Instance.ShowToast(format, 0, global::dalmeTra.BlueMarbleM.Client.Global.ToastType.toast_default, 2.0f);
					}
					else if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
					{
						UnityEngine.Debug.LogWarning("LobbyUI_Banner.OnClick() : Can't use Naver cafe link. This build was blocked that feature.");
					}
					break;
				case 2:
					string url = DataManager.SharedInstance.LobbyEvents[m_index].Link;
					Application.OpenURL(url);
					break;
				default:
					break;
			}
		}
	}

	/// <summary>
	/// The image is assigned only after the first call, and only once that event's Image has
	/// loaded; otherwise the current texture stays. The loading object is switched on and back off
	/// within this call.
	/// </summary>
	public void SetTexture()
    {
		if (DataManager.SharedInstance.LobbyEvents.Count <= 0)
		{
			return;
		}

		m_Loading.SetActive(true);
		if (isfrist)
        {
			if (DataManager.SharedInstance.LobbyEvents[m_index].Image != null)
			{
				m_MainTexture.enabled = true;
				m_MainTexture.mainTexture = DataManager.SharedInstance.LobbyEvents[m_index].Image;
			}
		}
		isfrist = true;
		m_Loading.SetActive(false);
		SetDotEnable(m_index);
		return;
	}

	/// <summary>
	/// Fetches every banner directly with a 10-second timeout, one after another. The texture is
	/// read only when the request reports no error, and the callback receives the index, the
	/// request and the texture (or null).
	/// </summary>
	IEnumerator RequestLoadTexture(UnityAction<int, UnityWebRequest, Texture2D> callback)
    {
		for (int i = 0; i < DataManager.SharedInstance.LobbyEvents.Count; i++)
		{
			UnityWebRequest request = UnityWebRequestTexture.GetTexture(DataManager.SharedInstance.LobbyEvents[i].Banner);
			request.timeout = 10;
			UnityWebRequestAsyncOperation operation = request.SendWebRequest();
			while (!operation.isDone)
			{
				yield return null;
			}

			if(callback != null)
            {
				Texture2D t = null;

				if (request.error == null)
				{
					t = DownloadHandlerTexture.GetContent(request);
				}
    			callback(i, request, t); 
			}
		}
	}

	/// <summary>
	/// The texture for index 0 goes straight to the display and is not stored on the event;
	/// textures for other indices are stored on their events, with the default image used when the
	/// texture is null.
	/// </summary>
	public void LoadTexturecallback(int index, UnityWebRequest request, Texture2D texture2D)
	{
		m_Loading.SetActive(true);
		if (index == 0)
		{
			if (texture2D != null)
			{
				m_MainTexture.mainTexture = texture2D;
			}
			else
			{
				m_MainTexture.mainTexture = m_DefaultImage;
			}
		}
		else
		{
			if(texture2D != null)
			{
				DataManager.SharedInstance.LobbyEvents[index].Image = texture2D;
			}	
			else
			{
				DataManager.SharedInstance.LobbyEvents[index].Image = m_DefaultImage;
			}
		}
		m_Loading.SetActive(false);
		SetErrorLoadTexture(request, DataManager.SharedInstance.LobbyEvents[index]);
	}

	/// <summary>
	/// Skipped while loading. Wraps in both directions: with 5 events, 4 goes to 5 and then to 0,
	/// and a negative index goes to 4.
	/// </summary>
	void OnChange()
    {
		if (m_Loading.activeSelf)
		{
			return;
		}
		if (isfrist) m_index++;
		if (m_index >= DataManager.SharedInstance.LobbyEvents.Count)
		{
			m_index = 0;
		}
		else if (m_index < 0)
		{
			m_index = DataManager.SharedInstance.LobbyEvents.Count - 1;
		}

		SetTexture();
    }

	/// <summary>
	/// A network or HTTP error gives the event the default image, Type 3 (ignored by OnClick) and
	/// the Error flag.
	/// </summary>
	private void SetErrorLoadTexture(UnityWebRequest request, DataManager.LobbyEvent lobbyEvent)
	{
		if (request.isNetworkError)
		{
			lobbyEvent.Image = m_DefaultImage;
			lobbyEvent.Type = 3;
			lobbyEvent.Error = true;
		}
		if (request.isHttpError)
		{
			lobbyEvent.Image = m_DefaultImage;
			lobbyEvent.Type = 3;
			lobbyEvent.Error = true;
		}
	}
}
