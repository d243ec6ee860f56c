/*
 * Deserializes a character compose response, whose chars.created list holds the resulting cards;
 * Create only parses and changes no inventory.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class WebResponseUserCharacterCompose
{
    [Serializable]
    public class CharData
    {
        public List<UserCharCard> created;
    }

    public CharData chars;

    public static WebResponseUserCharacterCompose Create(WebResponse.ResponseData source)
    {
        return JsonUtility.FromJson<WebResponseUserCharacterCompose>(source.Value.ToString());
    }
}
