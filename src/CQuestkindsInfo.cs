/// <summary>
/// One row of the Quest_kinds table.
/// </summary>
public class CQuestkindsInfo : CInfoBase
{
    public int Idx { get; set; }
}
