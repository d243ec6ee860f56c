/*
 * Finds the social stage row whose StageIDX equals the argument, returning the first match or
 * null.
 */
using UnityEngine;
using System.Collections.Generic;

[ResourceData("PVPMode/SocialStage")]
public class SocialStageInfoData : BaseResourceData<List<CSocialStageInfo>> {
    public SocialStageInfoData(string name) : base(name,  typeof(SocialStageInfoData)) {
    }
    public CSocialStageInfo FindFromStageIdx(int nStageIdx)
    {
        return Value.Find(item => item.StageIDX == nStageIdx);
    }
}
