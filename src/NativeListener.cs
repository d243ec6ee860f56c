/*
 * Receives login, logout, payment and exit results as strings through one persistent GameObject
 * and turns them into game state. The instance property finds or creates that single object, and
 * Awake initialises NativeBinding. Login handlers parse a JSON result, record the account, start
 * the server login and then report to LoginRequestCallBack. Payment handlers fill the shared
 * MJPurchasedResult, which setMJPurchase primes before a purchase, pass it to
 * OnPurchasedResultCallback and then reset it. Logout and exit handlers clear
 * NativeBinding.IsNativeLogin and may return to the Entry scene.
 */
using System;
using AsyncSocket;
using dalmeTra.BlueMarbleM.Client.InAppPurchase;
using LitJson;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;

public class NativeListener : MonoBehaviour
{
    /// <summary>
    /// Lazy singleton: an object already in the scene is reused and its Awake called directly,
    /// without being passed to DontDestroyOnLoad here; otherwise a new GameObject named
    /// NativeListener is created and kept across scene loads, and AddComponent runs Awake. Either
    /// way NativeBinding.init runs, which clears NativeBinding.IsNativeLogin.
    /// </summary>
    public static NativeListener instance
    {
        get
        {
            if (m_listener == null)
            {
                NativeListener GoSingleton = FindObjectOfType(typeof(NativeListener)) as NativeListener;
                if (GoSingleton != null)
                {
                    GoSingleton.Awake();
                }
                else
                {
                    Debug.Log("NativeListener new GameObject");
                    GameObject singleton = new GameObject();
                    DontDestroyOnLoad(singleton);   //씬 언로드 시에도 지속

                    singleton.name = "NativeListener";

					GoSingleton = singleton.AddComponent(typeof(NativeListener)) as NativeListener;

                }
                m_listener = GoSingleton;
            }
            return m_listener;
        }
    }

    public void OnApplicationQuit()
    {
        // Dropping the cached reference makes the next access of instance search or create again.
        m_listener = null;
    }

    public static UnityAction<PurchasedResult> OnPurchasedResultCallback = null;
    public static UnityAction<bool, string> LoginRequestCallBack = null;

    private static NativeListener m_listener = null;

    /// <summary>
    /// Resets the purchase result so the first payment starts from cleared fields.
    /// </summary>
    public void init()
    {
        MJPurchasedResultInit();
    }

    void Awake()
    {
        NativeBinding.init();
    }

    private PurchasedResult MJPurchasedResult;

    #region MJApi
    //Android 로그인 성공
    private void OnLoginResult_Android(string _data)
    {
        Debug.Log("MJOnLoginResult_Android");
		
		JsonData resultData = JsonMapper.ToObject (_data);
		if (resultData == null) 
			return;
	
		// A result arriving while the game already counts as logged in is only logged: no account
		// change and no LoginRequestCallBack.
		if (BaseLogin.ActiveLogin.IsLogined) 
		{
			Debug.Log ("OnLoginResult IOS BaseLogin.ActiveLogin.IsLogined:" + BaseLogin.ActiveLogin.IsLogined);
		} 
		else 
		{
            string result = (string)resultData["result"];
			string errorMessage = string.Empty;
            bool isSuccess = false;

            switch (result)
            {
                case "Success":
                    string userID = (string)resultData["uid"];
                    string token = (string)resultData["token"];
					string MJ56LoginMethodType = (string) resultData["logintype"];

					Debug.Log("MJOnLoginResult_Android-Success:userID = " + userID);

					// Setting the flag lets later MJUserLogin and MJLogout calls reach the SDK;
					// the uid becomes the user id and the token is stored as the password for the
					// server login.
					NativeBinding.IsNativeLogin = true;
					isSuccess = true;

					BaseLogin.Account.AccountType = NetworkCommon.AccountType.China_MJ;
					BaseLogin.Account.UserId = userID;
					BaseLogin.Account.PassWord = token;
					// The server login is only started here and its outcome goes to
					// BaseLogin.OnLoginResponseCallback, while LoginRequestCallBack below is told
					// success at once with an empty message.
					WebRequest.Login (NetworkCommon.AccountType.China_MJ, BaseLogin.Account.UserId, BaseLogin.Account.PassWord, BaseLogin.OnLoginResponseCallback);
                    break;
                case "Failed":
                    Debug.Log("MJOnLoginResult_Android-Failed");

                    // Failed, Cancel and any unknown result all give the same string, entry 814,
                    // and leave isSuccess false.
                    errorMessage = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 814);
                    break;
                case "Cancel":
                    Debug.Log("MJOnLoginResult_Android-Cancel");

                    errorMessage = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 814);
                    break;
                default:
                    Debug.LogError("Unknown MJOnLoginResult_Android result:" + result);

                    errorMessage = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 814);
                    break;
            }

            if (LoginRequestCallBack != null)
            {
                LoginRequestCallBack(isSuccess, errorMessage);
            }
        }
        
    }

    //IOS 로그인 성공
    private void OnLoginResult_IOS(string _data)
    {
		Debug.Log("MJOnLoginResult_IOS");
		
		JsonData resultData = JsonMapper.ToObject (_data);
		if (resultData == null) 
			return;
		
		// Same flow as the Android handler: already logged in means log only, otherwise Success
		// starts the server login and every other result reports string 814.
		if (BaseLogin.ActiveLogin.IsLogined) 
		{
			Debug.Log ("OnLoginResult IOS BaseLogin.ActiveLogin.IsLogined:" + BaseLogin.ActiveLogin.IsLogined);
		} 
		else 
		{
            string result = (string)resultData["result"];
			string errorMessage = string.Empty;
			bool isSuccess = false;
            switch (result)
            {
                case "Success":
                    string userID = (string)resultData["uid"];
                    string token = (string)resultData["token"];
					string MJ56LoginMethodType = (string) resultData["logintype"];
					
					Debug.Log("MJOnLoginResult_IOS-Success:userID = " + userID);
					
					NativeBinding.IsNativeLogin = true;
					isSuccess = true;
					
					BaseLogin.Account.AccountType = NetworkCommon.AccountType.China_MJ;
					BaseLogin.Account.UserId = userID;
					BaseLogin.Account.PassWord = token;
					WebRequest.Login (NetworkCommon.AccountType.China_MJ, BaseLogin.Account.UserId, BaseLogin.Account.PassWord, BaseLogin.OnLoginResponseCallback);
                    break;
                case "Failed":
                    Debug.Log("MJOnLoginResult_IOS-Failed");
                    errorMessage = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 814);
                    break;
                case "Cancel":
                    Debug.Log("MJOnLoginResult_IOS-Cancel");
                    errorMessage = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 814);
                    break;
                default:
                    Debug.LogError("Unknown MJOnLoginResult_IOS result:" + result);
                    errorMessage = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 814);
                    break;
            }

            if (LoginRequestCallBack != null)
            {
                LoginRequestCallBack(isSuccess, errorMessage);
            }
        }

    }

    //로그아웃
    private void onLogout()
    {
        NativeBinding.IsNativeLogin = false;
        Debug.Log("MJonLogout");

        //씬 로드
        BaseLogin.LogOut();
		// Outside Title the game always returns to Entry; on Title it does so only while the patch
		// window is open. For example, logging out from a scene named Lobby loads Entry, while on
		// Title with no open patch window the scene stays.
		if (!SceneManager.GetActiveScene ().name.Equals ("Title")) {
			SceneManager.LoadScene ("Entry");
		} else if (UIPatchWindow.instance != null && UIPatchWindow.instance.IsOpened) {
			SceneManager.LoadScene ("Entry");
		}


    }

    private void onPayResult_Android(string _data)
    {
        Debug.Log("onPayResult_Android _data : " + _data);

		JsonData resultData = JsonMapper.ToObject (_data);
		if (resultData == null) 
			return;

        string result = (string)resultData["result"];

        // Success is cleared first, so any result other than Success reports failure; an unknown
        // result leaves Error as it was, normally empty after the last reset.
        MJPurchasedResult.Success = false;

        switch (result)
        {
            case "Success":
                Debug.Log("MJonPayResult_Android-Success");
                MJPurchasedResult.Success = true;
                break;
            case "Failed":
                Debug.Log("MJonPayResult_Android-Failed");
                MJPurchasedResult.Error = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 847);
                break;
            case "Cancel":
                Debug.Log("MJonPayResult_Android-Cancel");
                MJPurchasedResult.Error = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 846);
                break;
            default:
                Debug.LogError("Unknown MJonPayResult_Android result:" + result);
                break;
        }

        if (OnPurchasedResultCallback != null)
        {
            Debug.Log(" ###### MJonPayResult_OnPurchasedResultCallback");
            OnPurchasedResultCallback(MJPurchasedResult);
        }

        // Cleared after the callback, so product and order values set by setMJPurchase apply to
        // one payment result only.
        MJPurchasedResultInit();
    }

    private void onPayResult_IOS(string _data)
    {
        Debug.Log("onPayResult_IOS _data : " + _data);

        JsonData resultData = JsonMapper.ToObject(_data);
        if (resultData == null)
            return;

        string result = (string)resultData["result"];

        // Same handling as Android: Failed sets string 847, Cancel 846, and only Success sets
        // Success true.
        MJPurchasedResult.Success = false;

        switch (result)
        {
            case "Success":
                Debug.Log("MJonPayResult_IOS-Success");
                MJPurchasedResult.Success = true;
                break;
            case "Failed":
                Debug.Log("MJonPayResult_IOS-Failed");
                MJPurchasedResult.Error = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 847);
                break;
            case "Cancel":
                Debug.Log("MJonPayResult_IOS-Cancel");
                MJPurchasedResult.Error = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 846);
                break;
            default:
                Debug.LogError("Unknown MJonPayResult_IOS result:" + result);
                break;
        }

        if (OnPurchasedResultCallback != null)
        {
            OnPurchasedResultCallback(MJPurchasedResult);
        }

        MJPurchasedResultInit();
    }
    //유니티 결제 완료후 리턴 PurchasedResult
    private void MJPurchasedResultInit()
    {
        
        // Called from init and after each payment result, so values left from one purchase never
        // reach the next callback.
        Debug.Log(" ##### MJPurchasedResultInit");
        MJPurchasedResult.Success = false;                          // 우선 체크
        MJPurchasedResult.ProductId = string.Empty;              // 상품 아이디
        MJPurchasedResult.Receipt = string.Empty;                       // 영수증 - 재요청 시 필요
        MJPurchasedResult.Signature = string.Empty;                  // 서명 - 재요청 시 필요
        MJPurchasedResult.TransactionID = string.Empty;          // 주문 일련번호
        MJPurchasedResult.Error = string.Empty;                      // 구매 반환 오류
        MJPurchasedResult.PurchaseFailureReason = PurchaseFailureReason.Unknown;
    }

    /// <summary>
    /// Must be called before the payment result arrives; the order id is stored in Signature and
    /// the money in TransactionID, so callback readers find them in those fields.
    /// </summary>
    public void setMJPurchase(string productId, string orderId, string money)
    {
        Debug.Log(" #### setMJPurchase ;;;;; productId = " + productId + " ::: orderId = " + orderId + " ::: money = " + money);
        MJPurchasedResult.ProductId = productId;                        // productId 
        MJPurchasedResult.Signature = orderId;                          // orderId
        MJPurchasedResult.TransactionID = money;                        // money
    }

    //게임종료 1.게임종료 2.게임유지( 안쓰이는것 같음)
    private void onExitResult(string _data)
    {
        // The flag is cleared before the switch for every value, including 2, so later MJUserLogin
        // and MJLogout calls are skipped until another native login.
        NativeBinding.IsNativeLogin = false;
        switch (_data)
        {
            case "1":
                Debug.Log("MJonExitResult-1");
                //게임 종료(잔여자원)
                break;
            case "2":
                Debug.Log("MJonExitResult-2");
			Config.SetsleepOn (false);
                //취소
                break;
            case "3":
                Debug.Log("MJonExitResult-3");
                //게임 종료(잔여자원 없음)
                BaseLogin.SystemOut();
                SceneManager.LoadScene("Entry");
                break;

            default:
                break;
        }


    }

    #endregion
}
