/// <summary>
/// Plain challenge settings: type string, indexes, win and lose counts, entry cost, hero choices
/// and two Ooparts picks.
/// </summary>
public class ChallengeInfo
{
    public string ChallengeType;

    public int ChallengeIndex;

    public int ChallengeKindIndex;

    public int WinnerCount;

    public int LoseCount;

    public int EnterCost;

    public int SelectHeroIndex;

    public int BasicHeroIdx;

    public int[] SelectOopartsIndices = new int[2];
}
