/*
 * Plain data rows for an invite event's rewards. One type holds an invite count with three reward
 * slots, each an index, type and count; the other holds an accept count with one reward slot.
 */
using UnityEngine;

using DG.Tweening;


public class FBIviteEventRewardInfo
{
    public FBIviteEventRewardInfo()
    {
    }
    public int Idx              { get; set; }
    public int InviteCnt        { get; set; }
    /// <summary>
    /// Each reward slot is an index, type and count triple, and the second and third slots repeat
    /// this pattern.
    /// </summary>
    public int RewardOneIdx     { get; set; }
    public int RewardOneType    { get; set; }
    public int RewardOneCnt     { get; set; }
    public int RewardTwoIdx     { get; set; }
    public int RewardTwoType    { get; set; }
    public int RewardTwoCnt     { get; set; }
    public int RewardThreeIdx   { get; set; }
    public int RewardThreeType  { get; set; }
    public int RewardThreeCnt   { get; set; }
}

public class FBAcceptUARewardInfo
{
    public FBAcceptUARewardInfo()
    {
    }
    public int Idx              { get; set; }
    public int AcceptUACnt      { get; set; }
    public int RewardIdx        { get; set; }
    public int RewardType       { get; set; }
    public int RewardCnt        { get; set; }
}
