/*
 * Static bridge from game code to methods on the current Android activity: init looks up
 * UnityPlayer.currentActivity once and caches it, and each MJ method logs and then calls one named
 * Java method on that cached object with its arguments. init must run before any MJ call, since
 * every call goes through the activity field. IsNativeLogin is shared with the listener side: it
 * gates MJUserLogin and MJLogout, and init and MJInit reset it.
 */
using UnityEngine;

public class NativeBinding
{
	private static AndroidJavaObject activity;

	public NativeBinding()
	{
	}

	/// <summary>
	/// The kind of exit popup MJExit asks the native side for: the title and terms screens pass 1,
	/// the lobby 2. Character select comes after the login and data load, as the lobby does.
	/// </summary>
	public enum ExitPopup
	{
		CHARSELECT = 2,
	}

	public static void init()
	{
        NativeBinding.IsNativeLogin = false;

        Debug.Log("NativeBinding Called init");

        // Later calls keep the cached activity, but the flag above is still cleared on every call.
        if (NativeBinding.activity != null)
        {
            return;
        }
        AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        NativeBinding.activity = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity");
    }


	public static void MJInit ()
	{
        NativeBinding.IsNativeLogin = false;

		Debug.Log ("NativeBinding Called MJInit");

		NativeBinding.activity.Call ("MJ_Init", new object[0]);
	}

	public static void MJLogin ()
	{
		Debug.Log ("NativeBinding Called MJLogin");

		NativeBinding.activity.Call ("MJ_Login", new object[0]);
	}

	public static void MJPayment (string strOrderId, string strMoney, string strProp, string strExt, string strPayCode)
	{
		Debug.Log ("NativeBinding Called MJPayment");

		// MJ_Payment receives the order id, money, prop and ext values in that order; strPayCode
		// is not part of the Java call.
		NativeBinding.activity.Call ("MJ_Payment", (new object[]{strOrderId, strMoney, strProp, strExt}));
	}

	public static void MJExit (int nType)
	{
		Debug.Log ("NativeBinding Called MJExit");

		// nType is passed as an int, so the Java method must accept an int parameter.
		NativeBinding.activity.Call ("MJ_Exit", (new object[]{nType}));
	}

    public static void MJUserLogin(string userID, string nickName, string userLevel, string serverID, string serverName, string strCreateTime)
    {
        Debug.Log("NativeBinding Called MJUserLogin userID:" + userID + ", userLevel:" + userLevel + ", createTime:" + strCreateTime);

        // Skipped while no native login is recorded, so the SDK hears of a game login only after a
        // successful native login has set the flag.
        if(NativeBinding.IsNativeLogin == false)
        {
            Debug.Log("NativeBinding Called MJUserLogin IsNativeLogin is False");
            return;
        }

        NativeBinding.activity.Call("MJ_UserLogin", (new object[] { userID, nickName, userLevel, serverID, serverName, strCreateTime }));
    }

    public static void MJUserCreate(string userID, string nickName, string userLevel, string serverID, string serverName, string strCreateTime)
    {
        Debug.Log("NativeBinding Called MJUserCreate  userID:" + userID + ", userLevel:" + userLevel + ", createTime:" + strCreateTime);

		// Unlike MJUserLogin, creation and level-up reports are sent regardless of IsNativeLogin.
		NativeBinding.activity.Call("MJ_UserCreate", (new object[] { userID, nickName, userLevel, serverID, serverName, strCreateTime }));
    }

    public static void MJUserLevelUp(string userID, string nickName, string userLevel, string serverID, string serverName, string strCreateTime)
    {
        Debug.Log("NativeBinding Called MJUserLevelUp");

		NativeBinding.activity.Call("MJ_UserLevelUp", (new object[] { userID, nickName, userLevel, serverID, serverName, strCreateTime }));
    }

    public static void MJLogout()
    {
        Debug.Log("NativeBinding Called MJLogout");
        // The native logout is sent only while the flag is true; without a native session active
        // this returns without calling the SDK.
        if (NativeBinding.IsNativeLogin == false)
        {
            Debug.Log("NativeBinding Called MJLogout IsNativeLogin is False");
            return;
        }

        NativeBinding.activity.Call("MJ_Logout", new object[0]);
    }

	public static void MJ56aUserLogin(string userID,int serverID)
	{
		Debug.Log("NativeBinding Called MJ56aUserLogin");
		// The Java method receives userID, the constant 2 and serverID, in that order.
		NativeBinding.activity.Call("MJ_56aUserLogin",(new object[]{userID,2,serverID}));
	}
		

    // 로그인 상태 전달 (Login StateBack to bulemarble)
    public static bool IsNativeLogin = false;
}
