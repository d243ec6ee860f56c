/// <summary>
/// Holds a call's raw data and error string and decides success once, in the constructor. A result
/// succeeds only when Error is null or empty and RawData is non-empty, so empty data with no error
/// still counts as failed. IsFailed is just the negation.
/// </summary>
public class FB_Result
{
    protected bool _IsSucceeded;
    private string _RawData = string.Empty;
    private string _Error = string.Empty;

    public FB_Result(string RawData, string Error)
    {
        if ((string.IsNullOrEmpty(Error)) && (!string.IsNullOrEmpty(RawData)))
        {
            _IsSucceeded = true;
        }

        _RawData = RawData;
        _Error = Error;
    }

    public bool IsSucceeded
    {
        get
        {
            return _IsSucceeded;
        }
    }
    public bool IsFailed
    {
        get
        {
            return !(IsSucceeded);
        }
    }
    public string RawData
    {
        get
        {
            return _RawData;
        }
    }
    public string Error
    {
        get
        {
            return _Error;
        }
    }
}
