using IapError;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using Facebook.MiniJSON;
#if UNITY_IOS || UNITY_STANDALONE_OSX 
using System.Runtime.InteropServices;
#endif
using System;

namespace dalmeTra.BlueMarbleM.Client.InAppPurchase
{
    /// <summary>
    /// In App Purchase 구매
    /// </summary>
    public sealed class AppleInAppPurchase : InAppPurchase, IStoreListener
    {
        /// <summary>
        /// The Unity Purchasing system.
        /// </summary>
        private IStoreController controller;

        /// <summary>
        /// The store-specific Purchasing subsystems.
        /// </summary>
        private IExtensionProvider extensions;

        /// <summary>
        /// The apple extensions.
        /// </summary>
        private IAppleExtensions appleExtensions;

        /// <summary>
        /// Initializes a new instance of the <see cref="AppleInAppPurchase"/> class.
        /// </summary>
        public AppleInAppPurchase()
        {

        }

        #region IAPS Implements
        /// <summary>
        /// In-App Purchaes 초기화...
        /// </summary>
        /// <param name="products">Products.</param>
        public override void Initialize(List<Product> products)
        {
            if (Initialized == true)
                return;

            // Create a builder, first passing in a suite of Unity provided stores.
            var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
            for (int i = 0; i < products.Count; i++)
            {
                AddProduct(builder, products[i]);
            }

            // Kick off the remainder of the set-up with an asynchrounous call, passing the configuration  and this class's instance. Expect a response either in OnInitialized or OnInitializeFailed.
            UnityPurchasing.Initialize(this, builder);
            Debug.Log("AppleInAppPurchase.Initialize() : UnityPurchasing initialize.");
        }

        private void AddProduct(ConfigurationBuilder builder, Product product)
        {
            UnityEngine.Purchasing.ProductType productType = UnityEngine.Purchasing.ProductType.Consumable;
            switch (product.Type)
            {
                case Client.InAppPurchase.ProductType.Consumable:
                    productType = UnityEngine.Purchasing.ProductType.Consumable;
                    break;
                case Client.InAppPurchase.ProductType.NonConsumable:
                    productType = UnityEngine.Purchasing.ProductType.NonConsumable;
                    break;
                case Client.InAppPurchase.ProductType.Subscription:
                    productType = UnityEngine.Purchasing.ProductType.Subscription;
                    break;
            }

            builder.AddProduct(product.Id, productType);
        }

        /// <summary>
        /// 결제가...복구 되었는지!!????
        /// </summary>
        /// <param name="success">If set to <c>true</c> success.</param>
        private void OnTransactionsRestored(bool success)
        {
            Debug.Log("Transactions restored. ==> " + success);
        }

        /// <summary>
        /// Product를 Ids로 얻기..
        /// </summary>
        /// <returns>The product by identifier.</returns>
        /// <param name="productId">Product identifier.</param>
        public override Product GetProductById(string productId)
        {
            if (Initialized == true && controller.products != null)
            {
                if (controller.products.set == null)
                    return null;

                HashSet<UnityEngine.Purchasing.Product>.Enumerator itor = controller.products.set.GetEnumerator();
                while (itor.MoveNext())
                {
                    if (itor.Current.definition.id.Equals(productId, StringComparison.OrdinalIgnoreCase))
                    {
                        UnityEngine.Purchasing.Product product = itor.Current;
                        if (product != null)
                        {
                            Product prop = new Product();
                            prop.Id = product.definition.id;
                            prop.Type = Product.Convert(product.definition.type);
                            prop.Price = product.metadata.localizedPrice;
                            prop.Title = product.metadata.localizedTitle;
                            prop.Description = product.metadata.localizedDescription;
                            prop.PriceString = product.metadata.localizedPriceString;
                            prop.CurrencyCode = product.metadata.isoCurrencyCode;

                            return prop;
                        }
                    }
                }
            }

            return base.GetProductById(productId);
        }


        /// <summary>
        /// In-App Purchases Product 구매.
        /// </summary>
        /// <param name="productId">Product identifier.</param>
        public override void BuyProduct(string productId)
        {
            if (Initialized == false)
            {
                Debug.LogWarning("AppleInAppPurchase.BuyProduct() : Not initialized.");
                if (OnInitializedCallback != null)
                    OnInitializedCallback(false, "AppleInAppPurchase.BuyProduct() : Not initialized.");
                return;
            }

            // If Purchasing has been initialized ...
            // If the stores throw an unexpected exception, use try..catch to protect my logic here.
            UnityEngine.Purchasing.Product prodcut = controller.products.WithID(productId);
            try
            {
                // If the look up found a product for this device's store and that product is ready to be sold ... 
                if (prodcut != null && prodcut.availableToPurchase)
                {
                    Debug.Log(string.Format("Purchasing product asychronously: '{0}'", prodcut.definition.id));
                    // ... buy the product. Expect a response either through ProcessPurchase() or OnPurchaseFailed() asynchronously.
                    controller.InitiatePurchase(productId);
                }
                else
                {
                    // ... report the product look-up failure situation  
                    Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
                    OnPurchaseFailed(prodcut, PurchaseFailureReason.ProductUnavailable);
                }
            }
            // Complete the unexpected exception handling ...
            catch (System.Exception e)
            {
                // ... by reporting any unexpected exception for later diagnosis.
                Debug.LogError("BuyProductID: FAIL. Exception during purchase. " + e);
                OnPurchaseFailed(prodcut, PurchaseFailureReason.PurchasingUnavailable);
            }
        }

        #endregion

        #region IStoreListener Implements

        /// <summary>
        /// In-App Purchases 초기화 완료 이벤트.
        /// </summary>
        /// <param name="controller">Controller.</param>
        /// <param name="extensions">Extensions.</param>
        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            // Purchasing has succeeded initializing. Collect our Purchasing references.
            Initialized = true;
            this.controller = controller;
            this.extensions = extensions;
            appleExtensions = extensions.GetExtension<IAppleExtensions>();

            if (OnInitializedCallback != null)
                OnInitializedCallback(true, string.Empty);
        }

        /// <summary>
        /// In-App Purchases 초기화 실패 이벤트.
        /// </summary>
        /// <param name="error">Error.</param>
        public void OnInitializeFailed(InitializationFailureReason error)
        {
            Initialized = false;
            // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.

            if (OnInitializedCallback != null)
                OnInitializedCallback(false, error.ToString());
        }


        /// <summary>
        /// Ons the purchase failed.
        /// </summary>
        /// <param name="product">Product.</param>
        /// <param name="reason">Reason.</param>
        public void OnPurchaseFailed(UnityEngine.Purchasing.Product product, PurchaseFailureReason reason)
        {
            if (OnPurchasedResultCallback != null)
            {
                PurchasedResult result = new PurchasedResult();
                result.Success = false;
                result.Receipt = string.Empty;
                result.Signature = string.Empty;
                result.TransactionID = string.Empty;
                result.ProductId = product != null ? product.definition.storeSpecificId : "Unknown ProductId";
                result.Error = reason.ToString();
                result.PurchaseFailureReason = reason;
                OnPurchasedResultCallback(result);
            }
        }

        /// <summary>
        /// In App Purchase 프로세스
        /// </summary>
        /// <returns>The purchase.</returns>
        /// <param name="args">Arguments.</param>
        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
        {
            // Unity recommends the server side validation Procedure.
            // Through CloudValidation or Receipt Server Side

            if (OnPurchasedResultCallback != null)
            {
                PurchasedResult result = new PurchasedResult();
                result.Success = true;
                result.Receipt = args.purchasedProduct.receipt;
                result.Signature = string.Empty;
                result.TransactionID = args.purchasedProduct.transactionID;
                result.ProductId = args.purchasedProduct.definition.id;
                result.Error = string.Empty;
                result.PurchaseFailureReason = PurchaseFailureReason.Unknown;
                OnPurchasedResultCallback(result);
                Debug.Log("Receipt: " + args.purchasedProduct.receipt);
            }

            return PurchaseProcessingResult.Complete;
        }
        #endregion
    }
}
