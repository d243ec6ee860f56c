/// <summary>
/// The collaboration series of a card (its CollaboIdx), as H_SHOP_COLLABO numbers them.
/// </summary>
public enum eCharCardCollabo
{
    SPECIAL_1 = H_SHOP_COLLABO.COLLABO_MUDO,
    SPECIAL_2 = H_SHOP_COLLABO.COLLABO_YULGANG,
    SPECIAL_3 = H_SHOP_COLLABO.COLLABO_RAPPER,
}
