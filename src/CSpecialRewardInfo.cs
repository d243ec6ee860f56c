/// <summary>
/// One row of the SpecialReward table: a quest reward chest, its step (1 wood to 4 hero) and the
/// quest points it needs.
/// </summary>
public class CSpecialRewardInfo : CInfoBase
{
    public int RewardIdx { get; set; }
    public int RewardStep { get; set; }
    public int UpGrade { get; set; }
}
