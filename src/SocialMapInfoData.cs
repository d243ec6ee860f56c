/*
 * Finds a social map row whose idx equals the given number, returning the first match or null.
 */
using UnityEngine;

using System.Collections.Generic;


    [ResourceData("PVPMode/SocialMap")]
public class SocialMapInfoData : BaseResourceData<List<CSocialMapInfo>> {
    public SocialMapInfoData(string name) : base(name,  typeof(SocialMapInfoData))
    {
    }

    public CSocialMapInfo FindFromSocialMapIdx(int stageLV)
    {
        return Value.Find(item => item.idx == stageLV);
    }
}
