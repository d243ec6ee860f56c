/// <summary>
/// One row of the Landmark table: the landmark's model image, material and owner card texture.
/// </summary>
public class LandmarkInfo : CInfoBase
{
    public int Index { get; set; }
    public string ImageName { get; set; }
    public string MaterialName { get; set; }
    public string ResOwnerCard { get; set; }
}
