/// <summary>
/// Returns a fixed country code string; no native platform call is made.
/// </summary>
public class UnityHelperPluginIOS
{

	public static string GetCountryCode()
	{
		string country="KOR";
        return country;
    }
}
