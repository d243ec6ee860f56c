/// <summary>
/// What a dice card of the dice menu shows and hands to its popups: the user's copy (user index,
/// dice index, level, used) or, for a dice not owned yet (m_UserDiceIdx -1, m_IsCheckOwn false),
/// its buy data (goods type, prices and sale prices in gold and cash, on sale, the mission string
/// and count that unlock it).
/// </summary>
public class DataUI_Dice
{
    public int m_UserDiceIdx;
    public int m_DiceIdx;
    public int m_Level;
    public int m_Used;
    public bool m_IsCheckOwn;

    public int m_buyGoodsType;
    public int m_OnSale;
    public int m_buyPriceCashe;
    public int m_buyPriceGold;
    public int m_buySalePriceCashe;
    public int m_buySalePriceGold;
    public int m_buygold;
    public int m_diceNameStrIdx;
    public int m_StringIdx;
    public int m_Aparam;
    public int m_MissionCount;
}
