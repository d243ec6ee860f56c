/// <summary>
/// Data row keyed by adventure type, area type and average character grade, holding an item array.
/// </summary>
public class CAdventureSpaceRewardProbInfo : CInfoBase
{
    public CAdventureSpaceRewardProbInfo() { }
    public int AdventureType { get; set; }
    public int AreaType { get; set; }
    public int ChaAveGrade { get; set; }
    public int[] Item { get; set; }
}
