using System.Collections.Generic;

namespace dalmeTra.BlueMarbleM.Client.InAppPurchase
{
    /// <summary>
    /// What every store's in-app purchase backend does: take the products, buy one, look one up.
    /// </summary>
    public interface IBaseInAppPurchase
    {
        void Initialize(List<Product> products);
        void BuyProduct(string productId);
        Product GetProductById(string productId);
    }
}
