/*
 * Looks up an event reward row by Idx through a linear search, returning the first match or null.
 */
using UnityEngine;
using System.Collections.Generic;


[ResourceData("FBIviteEventReward")]
public class FBIviteEventRewardInfoData : BaseResourceData<List<FBIviteEventRewardInfo>>
{

    public FBIviteEventRewardInfoData(string name) : base(name, typeof(FBIviteEventRewardInfoData))
    {
    }

    public FBIviteEventRewardInfo FindInfoByIdx(int idx)
    {
        return Value.Find(item => item.Idx == idx);
    }
}
