/*
 * Shows the terms and privacy consent screen at startup and records the agreement. Initialize
 * picks the China panel or the standard panel by service target, stores the completion callback,
 * requests the server list and makes this the top view. The agree buttons set check marks and
 * flags, then CheckProvision saves the Provision flag that IsPolicy reads and blocks UI input, and
 * on the standard panel it shows the push consent notice. One second later the Finished coroutine
 * restores input and invokes the stored callback once. The detail buttons open a server-supplied
 * page in a shared UniWebView, on iOS and Android only.
 */
using dalmeTra.BlueMarbleM.Client;
using dalmeTra.BlueMarbleM.Client.UI;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

public sealed class UIPolicy : ViewController
{
    [SerializeField] private GameObject pushNotifyObject;
    [SerializeField] private UILabel pushNotifyLabel;
    /// <summary>
    /// Indexed 0 to 2 by the agree handlers; index 2 is set only by OnClickStartAll on the standard
    /// panel.
    /// </summary>
    [SerializeField] private UISprite[] checkSprite;
    [SerializeField] private UIGrid policyGrid;
    [SerializeField] private GameObject nightPush;
	

    [SerializeField] private GameObject panelCn = null;
	[SerializeField] private GameObject panelNew = null;

    /// <summary>
    /// CheckProvision finishes only when both provision and personal are true; both agree buttons
    /// set them before calling it.
    /// </summary>
    private bool checkProvision = false;
    private bool checkPersonal = false;
    private bool checkNightPush = false;
    /// <summary>
    /// Invoked once by Finished and then cleared.
    /// </summary>
    private UnityAction callback = null;
    private int retryCount = 0;

    /// <summary>야간 푸시 동의 시간</summary>
    public string AgreeNightPushTime { get; private set; }

    /// <summary>
    /// Reuses one static UniWebView and creates its GameObject on first use. The page is shown only
    /// after it loads successfully. A message with path "close", or a close request, destroys the
    /// object and resets the field, so the next call creates a new view.
    /// </summary>
    public static void ShowWebView(string url, bool toolbar=false)
    {
        if (uniWebView == null)
        {
            var go = new GameObject("UniWebView");
            uniWebView = go.AddComponent<UniWebView>();
        }

        uniWebView.toolBarShow = toolbar;
        uniWebView.url = url;
        uniWebView.Load();
        uniWebView.OnReceivedMessage += (webView, message) =>
        {
            if (!string.IsNullOrEmpty(message.path) && message.path.Equals("close"))
            {
                if (uniWebView != null)
                    Destroy(uniWebView.gameObject);
                uniWebView = null;
            }
        };

        uniWebView.OnLoadComplete += (webView, success, errorMessage) =>
        {
            if (success)
                uniWebView.Show(false, UniWebViewTransitionEdge.None, 0.4f);
            else
                Debug.LogWarning(errorMessage);
        };

        uniWebView.OnWebViewShouldClose += webView =>
        {
            if (uniWebView != null)
                Destroy(uniWebView.gameObject);
            uniWebView = null;
            return true;
        };
    }

    private void Start()
    {
        AllowBackKey = true;
        // On the Facebook Game Room market the night push row is hidden and the grid cell height
        // is set to 130.
        if (AppSettings.Instance.currentBuildSettings.market == AppSettings.eMarketKind.FacebookGameRoom)
        {
            nightPush.SetActive(false);
            policyGrid.cellHeight = 130;
        }
    }

    /// <summary>정책 확인 여부</summary>
    public bool IsPolicy
    {
        // Reads "Provision" with a default of 0, so a fresh install reports false until
        // CheckProvision stores 1.
        get { return (PlayerPrefs.GetInt("Provision", 0) != 0); }
    }

    /// <summary>정책 UI 초기화</summary>
    /// <param name="callback">처리 완료시 콜백 함수</param>
    public void Initialize(UnityAction callback)
    {
		// Both China service targets show panelCn with a label built from two joined localized
		// strings; every other target shows panelNew. Null panels are skipped.
		if(AppSettings.Instance.ServiceTarget == AppSettings.eServiceTarget.China_Licensed ||
			AppSettings.Instance.ServiceTarget == AppSettings.eServiceTarget.China_NoLicensed)
		{
			if(panelNew != null)
			{
				panelNew.SetActive(false);
			}
			if(panelCn != null)
			{
				var serviceLabel = ComUtils.GetComponentInChildren<UILabel>(panelCn, "Service_Label");
				if(serviceLabel != null)
				{
					serviceLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 970) + " & " + SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 972);
				}
				panelCn.SetActive(true);
			}
		}
		else
		{
			if(panelCn != null)
			{
				panelCn.SetActive(false);
			}
			if(panelNew != null)
			{
				panelNew.SetActive(true);
			}
		}

        // Cleared so no earlier night push agreement time carries over.
        AgreeNightPushTime = string.Empty;
        this.callback = callback;
        RequestServerList();
        ViewControllerMGR.SetTopViewController(this);
    }

    /// <summary>서버 정보 확인</summary>
    private void RequestServerList()
    {
        WebRequest.ServerList(response =>
        {

            if (response.Success)
            {
                SingletonGO<NetworkMGR>.Instance.ResponseServerList(WebResponseServerList.Create(response));
            }
            else
            {
                // On failure, the message box's OK button calls RequestServerList again, which
                // repeats until a request succeeds; back cannot dismiss the box.
                string message = SingletonGO<StrMGR>.Instance.GetString(Category.UNKNOWN, SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 665));
                UI_CommonPopup messageBox = MainUI_Title.Instance.NotifyMessageBox(message, () =>
                {
                    RequestServerList();
                });
                messageBox.AllowBackKey = false;
                UICamera.ignoreAllEvents = false;
            }
        });
    }

    IEnumerator Finished()
    {
        // The one-second wait lets the push notice stay visible before input is restored and the
        // caller moves on.
        yield return new WaitForSeconds(1.0f);
        UICamera.ignoreAllEvents = false;
        callback?.Invoke();
        callback = null;
    }
	
	/// <summary>
	/// 중국 정책 동의하고다음 화면으로
	/// </summary>
	private void CheckProvision()
	{
		// 중국앱 정책을 확인 했을 경우 '정책' 테이블 하드코딩
		PlayerPrefs.SetInt("Provision", 1);

		// UI input stays blocked until Finished re-enables it.
		UICamera.ignoreAllEvents = true;
		
		if (checkPersonal && checkProvision)
		{
			if(AppSettings.Instance.ServiceTarget == AppSettings.eServiceTarget.China_Licensed ||
				AppSettings.Instance.ServiceTarget == AppSettings.eServiceTarget.China_NoLicensed)
			{
			}
			else
			{
				// If the localized text is missing, a built-in format string with a {0} slot for
				// the date is used.
				string mmessage = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 915);
				if (string.IsNullOrEmpty(mmessage))
				{
					mmessage = "부루마불M {0} Push 수신 동의가 처리되었습니다";
				}

				if (checkNightPush)
				{
					// Zero-padded timestamp: month 3 and hour 7 become 03 and 07, in a
					// year-month-day hour:minute:second layout. It stays empty when night push was
					// not agreed.
					AgreeNightPushTime = string.Format("{0:d4}-{1:d2}-{2:d2} {3:d2}:{4:d2}:{5:d2}", 
						System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day,
						System.DateTime.Now.Hour, System.DateTime.Now.Minute, System.DateTime.Now.Second
						);
				}
				else
				{
					AgreeNightPushTime = string.Empty;
				}
				// The label date is not padded: month 3 stays 3, joined with dots as
				// year.month.day.
				pushNotifyLabel.text = string.Format(mmessage, string.Format("{0}.{1}.{2}", 
					System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day));
				nightPush.SetActive(true);
				pushNotifyObject.SetActive(true);
			}

			StartCoroutine(Finished());
			Debug.LogWarningFormat("Night Agree ==> {0}", AgreeNightPushTime);
		}
	}


    public void OnClickServiceDetail()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
        {
            // The page address comes from server group 6, or group 7 for the personal page. The
            // query adds user id, app version, device code, market and language.
            NetworkMGR.ServerInfo info = SingletonGO<NetworkMGR>.Instance.GetServerbyGroup(6);
            string url = string.Format("{0}?uId={1}&appVer={2}&device={3}&market={4}&lang={5}",
                      info.Address,
                      SingletonGO<UserAccount>.Instance.UserInfo.UserId,
                      AppSettings.Instance.ApplicationVersion,
                      DeviceCodeForWeb,
                      AppSettings.Instance.currentBuildSettings.market.ToString(),
                      AppSettings.Instance.CurrentLanguage.ToString());
            ShowWebView(url);
        }
    }


    private static UniWebView uniWebView = null;
    public void OnClickPersonalDetail()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
        {
            NetworkMGR.ServerInfo info = SingletonGO<NetworkMGR>.Instance.GetServerbyGroup(7);
            string url = string.Format("{0}?uId={1}&appVer={2}&device={3}&market={4}&lang={5}",
                      info.Address,
                      SingletonGO<UserAccount>.Instance.UserInfo.UserId,
                      AppSettings.Instance.ApplicationVersion,
                      DeviceCodeForWeb,
                      AppSettings.Instance.currentBuildSettings.market.ToString(),
                      AppSettings.Instance.CurrentLanguage.ToString());
            ShowWebView(url);
        }
    }
    /// <summary>
    /// 서버 연결 오류 시 처리
    /// </summary>
    private void ShowError()
    {
        // OK quits the application only outside the editor. The box also removes its view
        // controller and ignores back.
        UI_CommonPopup.DelOk okCallback = () =>
        {
            if (!Application.isEditor)
                Application.Quit();
        };
        var messageBox = MainUI_Title.Instance.NotifyMessageBox(SingletonGO<StrMGR>.Instance.GetString(Category.UNKNOWN, SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 664)), okCallback);
        messageBox.EnableRemoveViewController = true;
        messageBox.AllowBackKey = false;
        UICamera.ignoreAllEvents = false;
    }

	/// <summary>
	/// 동의하기 버튼 클릭
	/// </summary>
	public void OnClickStart()
	{
		checkSprite[0].gameObject.SetActive(true);
		checkSprite[1].gameObject.SetActive(true);
		checkPersonal = true;
		checkProvision = true;
		CheckProvision();
	}

	/// <summary>
	/// 전체동의하기
	/// </summary>
	public void OnClickStartAll()
	{
		// The China panel shows one Checkmark child, while the standard panel uses checkSprite
		// entries 0 to 2. Either way, all three flags are set, so night push counts as agreed.
		if(AppSettings.Instance.ServiceTarget == AppSettings.eServiceTarget.China_Licensed ||
			AppSettings.Instance.ServiceTarget == AppSettings.eServiceTarget.China_NoLicensed)
		{
			if(panelCn != null)
			{
				var check = ComUtils.GetGameObjectInChildren(panelCn, "Checkmark");
				if(check != null)
				{
					check.SetActive(true);
				}
			}
		}
		else
		{
			checkSprite[0].gameObject.SetActive(true);
			checkSprite[1].gameObject.SetActive(true);
			checkSprite[2].gameObject.SetActive(true);
		}
        checkPersonal = true;
        checkProvision = true;
        checkNightPush = true;
        CheckProvision();
    }

    /// <summary>
    /// Back exits through NativeBinding.MJExit(1) instead of closing this view.
    /// </summary>
    protected override void BackButton()
    {
        NativeBinding.MJExit(1);
    }

    string DeviceCodeForWeb
    {
        get
        {
            // iOS gives "I" and Android "A". Any other platform gives "F" on the Facebook Game
            // Room market and "A" otherwise.
            string code;
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                code = "I";
            }
            else if (Application.platform == RuntimePlatform.Android)
            {
                code = "A";
            }
            else if (AppSettings.Instance.MarketKind == AppSettings.eMarketKind.FacebookGameRoom)
            {
                code = "F";
            }
            else
            {
                code = "A";
            }
            return code;
        }
    }
}
