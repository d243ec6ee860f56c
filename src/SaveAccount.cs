/// <summary>
/// The account that BaseLogin keeps in PlayerPrefs under the key "Account": the login type, id
/// and password of the last login, read back at the title to log in again.
/// </summary>
public class SaveAccount
{
    public NetworkCommon.AccountType AccountType;
    public string UserId;
    public string PassWord;

    /// <summary>
    /// No account saved yet: the type is UNKNOWN or there is no id.
    /// </summary>
    public bool IsEmpty
    {
        get { return AccountType == NetworkCommon.AccountType.UNKNOWN || string.IsNullOrEmpty(UserId); }
    }
}
