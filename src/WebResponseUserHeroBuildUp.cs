/*
 * Deserializes a hero build-up response with the changed heroes in heros.updated; Create only
 * parses and applies nothing to the inventory.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class WebResponseUserHeroBuildUp
{
    [Serializable]
    public class HeroData
    {
        public List<CharHero> updated;
    }

    public HeroData heros;

    public static WebResponseUserHeroBuildUp Create(WebResponse.ResponseData source)
    {
        return JsonUtility.FromJson<WebResponseUserHeroBuildUp>(source.Value.ToString());
    }
}
