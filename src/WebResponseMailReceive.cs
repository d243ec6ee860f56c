/*
 * Deserializes a mail-receive response: received items, mailbox ids under deleted, newly created
 * oparts and character cards, and costume info. Create only parses; applying the data is left to
 * callers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class WebResponseMailReceive
{
	[Serializable]
	public class OopartData
	{
		public List<Oopart> created;
	}
	public OopartData oparts;

    [Serializable]
    public class MailBoxData
    {
        public List<int> deleted;
    }

    public List<Item> items;
	public MailBoxData mailbox;

	[Serializable]
	public class CharData
	{
		public List<UserCharCard> created;
	}
	public CharData chars;
	public CostumeInfo costume;

	public static WebResponseMailReceive Create(WebResponse.ResponseData source)
	{
		WebResponseMailReceive instance = JsonUtility.FromJson<WebResponseMailReceive>(source.Value.ToString());

		return instance;
	}
}
