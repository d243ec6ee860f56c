/*
 * Logs in with the native device identifier as the user id and an empty password, and passes the
 * server reply to the shared ResponseLogin handler.
 */
using UnityEngine.Events;

public class DeviceLogin : BaseLogin
{
    private void Awake()
    {
        accountType = NetworkCommon.AccountType.DEVICE;
    }

    public override void RequestLogin(UnityAction<bool, string> callback = null)
    {
        Account.UserId = Native.GetDeviceId();
        Account.PassWord = string.Empty;
        UnityHelper.MonoSingleton<IGAWorksManager>.Instance.DeviceLoginBegin();
        WebRequest.Login(AccountType, Account.UserId, Account.PassWord, ResponseLogin);
    }
}
