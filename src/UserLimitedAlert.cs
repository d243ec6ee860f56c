/// <summary>
/// Mutable holder of four integer indexes, one each for the gold, gem, balloon and game shop
/// entries.
/// </summary>
public class UserLimitedAlert
{
    public UserLimitedAlert()
    {
    }
    public int ShopGoldIdx              { get; set; }
    public int ShopGemIdx               { get; set; }
    public int ShopBalloonIdx           { get; set; }
    public int GameShopIdx              { get; set; }
}
