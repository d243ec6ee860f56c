namespace dalmeTra.BlueMarbleM.Client.InAppPurchase
{
    /// <summary>
    /// The kind of an in-app product, whatever the store.
    /// </summary>
    public enum ProductType
    {
        Consumable,
        NonConsumable,
        Subscription
    }
}
