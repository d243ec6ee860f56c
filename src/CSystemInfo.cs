/// <summary>
/// One row of the System table: a setting's ID and its integer value.
/// </summary>
public class CSystemInfo : CInfoBase
{
    public string ID { get; set; }
    public int val { get; set; }
}
