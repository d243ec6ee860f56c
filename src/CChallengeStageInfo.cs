/*
 * Holds a stage row for a challenge kind: stage index, win count, stage file name, MazSize, the
 * win reward item's index, type and count, and a Reward array.
 */
using UnityEngine;

public class CChallengeStageInfo : CInfoBase
{
    public CChallengeStageInfo()
    {
    }

    public int ChallengeKindIdx { get; set; }
    public int StageIdx { get; set; }
    public int WinCount { get; set; }
    public string StageFileName { get; set; }
    public int MazSize { get; set; }
    public int WinRewardItemIdx { get; set; }
    public int WindRewardItemType { get; set; }
    public int WinRewardItemCount { get; set; }
    public int[] Reward { get; set; }
}
