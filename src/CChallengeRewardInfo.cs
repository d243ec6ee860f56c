/*
 * Holds a reward row keyed by chapter, stage and win count, with a reward type string plus the
 * item's index, type and count.
 */
using UnityEngine;

public class CChallengeRewardInfo : CInfoBase
{
    public CChallengeRewardInfo()
    {
    }

    public int ChapterIdx { get; set; }
    public int StageIdx { get; set; }
    public int WinCount { get; set; }
    public string RewardType { get; set; }
    public int RewardItemIdx { get; set; }
    public int RewardItemType { get; set; }
    public int RewardItemCount { get; set; }
}
