/*
 * Reads the response value as JSON into a new user id and nickname.
 */
using UnityEngine;

public class WebResponseCheckAccount
{
    public long newUserId;
    public string newNickname;
    
    public static WebResponseCheckAccount Create(WebResponse.ResponseData source)
    {
        return JsonUtility.FromJson<WebResponseCheckAccount>(source.Value.ToString());
    }
}
