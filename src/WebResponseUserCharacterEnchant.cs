/*
 * Deserializes a character enchant response, whose chars.updated list holds the changed cards;
 * Create only parses and applies nothing itself.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
public class WebResponseUserCharacterEnchant
{
    [Serializable]
    public class CharData
    {
        public List<UserCharCard> updated;
    }
    public CharData chars;

    public static WebResponseUserCharacterEnchant Create(WebResponse.ResponseData source)
    {
        return JsonUtility.FromJson<WebResponseUserCharacterEnchant>(source.Value.ToString());
    }
}
