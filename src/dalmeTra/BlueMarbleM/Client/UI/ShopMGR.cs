namespace dalmeTra.BlueMarbleM.Client.UI
{
    /// <summary>
    /// Names of the shop's tables.
    /// </summary>
    public static class ShopMGR
    {
        /// <summary>
        /// GiveType of a ShopFixedItem row: MONTHLY (1) is the grant given at once on purchase (the
        /// gold shop counts GiveType 1 as the immediate grant); other rows are given daily.
        /// </summary>
        public enum FixedItemType
        {
            MONTHLY = 1,
        }
    }
}
