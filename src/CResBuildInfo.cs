/// <summary>
/// One row of the BuildingResName table: the building resource and owner card sprite for a
/// building style, block type and build level.
/// </summary>
public class CResBuildInfo : CInfoBase
{
    public int BuildingStyle { get; set; }
    public int BlockTypeValue { get; set; }
    public int BuildLevel { get; set; }
    public string ResName { get; set; }
    public string ResOwnerCard { get; set; }
}
