/// <summary>
/// Adds a cancel flag and login credentials to FB_Result. Success still comes only from the base
/// rule on raw data and error, so cancellation does not change it. UserId and AccessToken stay null
/// until SetCredential is called after construction.
/// </summary>
public class FB_LoginResult : FB_Result
{
    private bool _IsCanceled;

    private string _UserId;
    private string _AccessToken;

    public FB_LoginResult(string RawData, string Error, bool isCanceled)
        : base(RawData, Error)
    {
        _IsCanceled = isCanceled;
    }
    public void SetCredential(string userId, string accessToken)
    {
        _UserId = userId;
        _AccessToken = accessToken;
    }

    public string UserId
    {
        get
        {
            return _UserId;
        }
    }
    public string AccessToken
    {
        get
        {
            return _AccessToken;
        }
    }
    public bool IsCanceled
    {
        get
        {
            return _IsCanceled;
        }
    }
}
