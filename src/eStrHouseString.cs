/// <summary>
/// Texts of the land card (GameUI_OwnerCard) in the TextForm.TF_HOUSE table. The building names
/// and the toll title are the ids the block info (UI_BlockInfo) shows for them; the other texts
/// have no id anywhere in this code base, and -1 reads as no text (StrMGR.GetString).
/// </summary>
public enum eStrHouseString
{
    HOUSE = 0,
    CONDOMINIUM = 1,
    LANDMARK = 2,
    TOLL = 4,
    PAYMENT = -1,
    MPOORT = -1,
    OPEN1_TEXT = -1,
    ONEMOREVISIT = -1,
    NOTENOUGHPRICE = -1,
    BUY = -1,
    NOTYETBUYPRE = -1,
}
