/*
 * Deserializes an opart enchant response with the changed parts in oparts.updated; Create only
 * parses and changes no inventory state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class WebResponseUserOpartsEnchant
{
    [Serializable]
    public class OOPArtData
    {
        public List<Oopart> updated;
    }

    public OOPArtData oparts;

    public static WebResponseUserOpartsEnchant Create(WebResponse.ResponseData source)
    {
        return JsonUtility.FromJson<WebResponseUserOpartsEnchant>(source.Value.ToString());
    }
}
