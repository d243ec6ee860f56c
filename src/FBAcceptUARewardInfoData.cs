/*
 * Finds the first reward row with the given RewardIdx and returns the whole row, or null when none
 * matches.
 */
using UnityEngine;
using System.Collections.Generic;


[ResourceData("FBAcceptUAReward")]
public class FBAcceptUARewardInfoData : BaseResourceData<List<FBAcceptUARewardInfo>>
{

	public FBAcceptUARewardInfoData(string name) : base(name, typeof(FBAcceptUARewardInfoData))
	{
	}

    public FBAcceptUARewardInfo GetRewardCntFromRewardIdx(int RewardIdx)
    { 
        
        return Value.Find(item => item.RewardIdx == RewardIdx);
    
    }
}
