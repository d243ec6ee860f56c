namespace dalmeTra.BlueMarbleM.Client.InAppPurchase
{
    /// <summary>
    /// An in-app product as a store describes it: its store id, kind, price and texts.
    /// </summary>
    public class Product
    {
        public string Id;
        public ProductType Type;
        public decimal Price;
        public string Title;
        public string Description;
        public string PriceString;
        public string CurrencyCode;

        /// <summary>
        /// A product known only by its store id and kind, as the tables list it before a store
        /// fills in its price and texts.
        /// </summary>
        public static Product Create(string id, ProductType type)
        {
            if (string.IsNullOrEmpty(id)) return null;

            return new Product { Id = id, Type = type };
        }

        public static ProductType Convert(UnityEngine.Purchasing.ProductType type)
        {
            switch (type)
            {
                case UnityEngine.Purchasing.ProductType.NonConsumable: return ProductType.NonConsumable;
                case UnityEngine.Purchasing.ProductType.Subscription: return ProductType.Subscription;
                default: return ProductType.Consumable;
            }
        }
    }
}
