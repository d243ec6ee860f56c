/// <summary>
/// Mileage table row (ChargeMileage, CashUseMileage): the amount a step needs and its one or two
/// rewards (type, item index and count; a second index of -1 means no second reward).
/// </summary>
public class CMileageInfo : CInfoBase
{
    public int Step { get; set; }
    public int ChargeCnt { get; set; }
    public int RewardItemOneType { get; set; }
    public int RewardItemOneIdx { get; set; }
    public int RewardItemOneCnt { get; set; }
    public int RewardItemTwoType { get; set; }
    public int RewardItemTwoIdx { get; set; }
    public int RewardItemTwoCnt { get; set; }
}
