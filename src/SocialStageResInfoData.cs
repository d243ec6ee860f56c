/*
 * Finds the social stage resource row by SocialStageIDX, returning the first match or null when
 * absent.
 */
using UnityEngine;
using System.Collections.Generic;

    [ResourceData("PVPMode/SocialStageRes")]
public class SocialStageResInfoData : BaseResourceData<List<CSocialStageResInfo>> {
    public SocialStageResInfoData(string name) : base(name,  typeof(SocialStageResInfoData)) {
    }
    public CSocialStageResInfo FindFromSocialStageIndex(int stageIndex)
    {
        return Value.Find(item => item.SocialStageIDX == stageIndex);
    }
}
