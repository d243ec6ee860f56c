namespace dalmeTra.BlueMarbleM.Client.UI
{
    /// <summary>
    /// Fixed table values the collaboration exchange lays its cards out by.
    /// </summary>
    public static class CommonConst
    {
        /// <summary>
        /// Card indices (CardIdx) of the collaboration cards drawn with their own framing and
        /// background colour. The project gives no number for them: they take distinct negative
        /// values that no card index matches, so every card keeps the default framing.
        /// </summary>
        public enum CHARACTER_CARD_IDX
        {
            CHARACTER_CARD_IDX_MARIA_COLLABO = -1,
            CHARACTER_CARD_IDX_AMIT_COLLABO = -2,
            CHARACTER_CARD_IDX_KIDAEK_COLLABO = -3,
            CHARACTER_CARD_IDX_MARY_COLLABO = -4,
            CHARACTER_CARD_IDX_MARIA_COLLABO2 = -5,
            CHARACTER_CARD_IDX_AMIT_COLLABO2 = -6,
            CHARACTER_CARD_IDX_KIDAEK_COLLABO2 = -7,
            CHARACTER_CARD_IDX_MARY_COLLABO2 = -8,
        }

        /// <summary>
        /// A card's CollaboIdx whose full set shows the first clear badge. The collaboration
        /// series the project numbers (H_SHOP_COLLABO: 1 to 3) do not include it: 0, which no card
        /// of the exchange (collaboration series 1 and 3) has, so every full set shows the second
        /// badge.
        /// </summary>
        public enum PARTY_COLLABO_IDX
        {
            PARTY_COLLABO_IDX_NETMARBLE = 0,
        }
    }
}
