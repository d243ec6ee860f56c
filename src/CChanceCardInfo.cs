/// <summary>
/// Holds one chance card record as settable properties: integers, the integer arrays Type and
/// ChaPop, and the Image string. It derives from CInfoBase and has no logic beyond an empty
/// constructor.
/// </summary>
public class CChanceCardInfo : CInfoBase
{
    public CChanceCardInfo() { }

    public int Index   { get; set; }
    public int Name    { get; set; }
    public int Text    { get; set; }
    public int Oder    { get; set; }
    public int Action  { get; set; }
    public int Grade   { get; set; }
    public int Kind    { get; set; }
    public int WearType { get; set; }
    public int[] Type { get; set; }
    public int ActiveRatio { get; set; }
    public int NeedMana { get; set; }
    public int WaitTurn { get; set; }
    public int PriceType { get; set; }
    public int PriceID { get; set; }
    public int SellPrice { get; set; }
    public string Image { get; set; }
    public int MidPop { get; set; }
    public int[] ChaPop { get; set; }
    public int Select { get; set; }
    public int Grade_Value { get; set; }
}
