/*
 * Deserializes an opart compose response, whose oparts.created list holds the resulting parts;
 * Create only parses and updates nothing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class WebResponseUserOpartsCompose
{
    [Serializable]
    public class OOPArtData
    {
        public List<Oopart> created;
    }

    public OOPArtData oparts;

    public static WebResponseUserOpartsCompose Create(WebResponse.ResponseData source)
    {
        return JsonUtility.FromJson<WebResponseUserOpartsCompose>(source.Value.ToString());
    }
}
