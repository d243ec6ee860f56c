using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Purchasing;

namespace dalmeTra.BlueMarbleM.Client.InAppPurchase
{
    /// <summary>
    /// IAP Uses Unity In-App Purchase Module
    /// http://docs.unity3d.com/Manual/UnityIAP.html 
    /// </summary>
    public abstract class InAppPurchase : MonoBehaviour, IBaseInAppPurchase
    {
        /// <summary>
        /// The on initialized callback.
        /// </summary>
        public UnityAction<bool, string> OnInitializedCallback;

        /// <summary>
        /// The on purchased result callback.
        /// </summary>
        public UnityAction<PurchasedResult> OnPurchasedResultCallback;

        /// <summary>
        /// Gets a value indicating whether this <see cref="InAppPurchase"/> is initialized.
        /// </summary>
        /// <value><c>true</c> if initialized; otherwise, <c>false</c>.</value>
        public bool Initialized { get; protected set; }
        /// <summary>
        /// IBaseInAppPurchase interfaces 구현.
        /// </summary>
        /// <param name="products">초기화 시킬 Products</param>
        public abstract void Initialize(List<Product> products);

        /// <summary>
        /// In-App Purchases Product 구매.
        /// </summary>
        /// <param name="productId">Product identifier.</param>
        public abstract void BuyProduct(string productId);

        /// <summary>
        /// Buies the product with order.
        /// </summary>
        /// <param name="productId">Product identifier.</param>
        /// <param name="orderIdx">Order index.</param>
        /// <param name="productName">Product name.</param>
        /// <param name="nMoney">N money.</param>
        public virtual void BuyProductWithOrder(string productId, int orderIdx, string productName, int nMoney)
        {
            // By default the order index, product name and amount are ignored, and only productId
            // is used.
            BuyProduct(productId);
        }

        /// <summary>
        /// Product를 Ids로 얻기..
        /// </summary>
        /// <returns>The product by identifier.</returns>
        /// <param name="productId">Product identifier.</param>
        public virtual Product GetProductById(string productId)
        {
            // Returns null when the store has no catalogue lookup of its own.
            return null;
        }
    }
}
