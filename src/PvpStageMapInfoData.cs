/*
 * Holds PvP stage map rows and either groups them by stage level or picks one by StageMapIdx.
 */
using UnityEngine;
using System.Collections.Generic;

[ResourceData("PVPMode/PvpStageMap")]
public class PvpStageMapInfoData : BaseResourceData<List<CPvpStageMapInfo>>
{

    /// <summary>
    /// .ctor
    /// </summary>
    public PvpStageMapInfoData(string name) : base(name, typeof(PvpStageMapInfoData)) { }

    public List<CPvpStageMapInfo> FindFromMatchStageLevel(int stageLevel)
    {
        return Value.FindAll(item => item.StageLV == stageLevel);
    }

    public CPvpStageMapInfo FindFromMapIdx(int nMapIdx)
    {
        // nMapIdx is compared with StageMapIdx, not with a MapIdx field.
        return Value.Find(item => item.StageMapIdx == nMapIdx);
    }
}
