/*
 * Login component for the DALMETRA account type: it signs in with the saved user id and the
 * device's unique identifier as the password, and answers through the base ResponseLogin.
 */
using UnityEngine;
using UnityEngine.Events;

public class CompanyLogin : BaseLogin
{
    void Awake()
    {
        this.accountType = NetworkCommon.AccountType.DALMETRA;
    }

    public override void RequestLogin(UnityAction<bool, string> callback = null)
    {
        // The password is refreshed from the device each time before the request is built.
        BaseLogin.Account.PassWord = SystemInfo.deviceUniqueIdentifier;
        WebRequest.Login(this.AccountType, BaseLogin.Account.UserId, BaseLogin.Account.PassWord, ResponseLogin);
    }
}
