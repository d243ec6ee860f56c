/*
 * Parses a mailbox response with JsonUtility, so mailbox.current carries the mail entries when the
 * response includes a mailbox object.
 */
using static dalmeTra.BlueMarbleM.Client.Global;
using System;
using System.Collections.Generic;

public class WebResponseMailList
{

    [Serializable]
    public class MailBox
    {
        public List<UserMail> current;
    }

    public MailBox mailbox;

    public WebResponseMailList() { }

    public static WebResponseMailList Create(WebResponse.ResponseData source)
    {
        var respoonse = UnityEngine.JsonUtility.FromJson<WebResponseMailList>(source.Value.ToString());
        return respoonse;
    }
}
