using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 연승보상
/// </summary>
[ResourceData("PVPMode/SuccessiveWinGold")]
public class SuccessiveWinGoldInfoData : BaseResourceData<List<CSuccessiveWinGoldInfo>>
{
    /// <summary>
    /// .ctor
    /// </summary>
    public SuccessiveWinGoldInfoData(string name) : base(name, typeof(SuccessiveWinGoldInfoData)) { }

    /// <summary>
    /// 연승 횟수로 연승 보상 정보 찾기
    /// </summary>
    public CSuccessiveWinGoldInfo FindFromWinCnt(int winCnt)
    {
        // Requires an exact win count, so a streak with no row of its own returns null.
        return Value.Find(item => item.WinCnt == winCnt);
    }
}
