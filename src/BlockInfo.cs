/// <summary>
/// Holds one block's data row, readable from outside but set only inside the class. GetCost and
/// GetToll read per-type values from the CapaCost and Toll arrays and return 0 when an array is
/// null or the type index falls outside it, so callers need no bounds checks.
/// </summary>
public class BlockInfo : CInfoBase
{
    public BlockInfo()
    {
    }

    public int Idx { get; private set; }
    public int Type { get; private set; }
    public string Country { get; private set; }
    public string Continent { get; private set; }
    public int[] CapaCost { get; private set; }
    public int[] Toll { get; private set; }
    public int NameStrIdx { get; private set; }
    public int LandmarkIdx { get; private set; }
    public int HeroIdx { get; private set; }

    public int GetCost(int type)
    {
        if (CapaCost == null || type < 0 || type >= CapaCost.Length)
        {
            return 0;
        }
        return CapaCost[type];
    }

    public int GetToll(int type)
    {
        if (Toll == null || type < 0 || type >= Toll.Length)
        {
            return 0;
        }
        return Toll[type];
    }
}
