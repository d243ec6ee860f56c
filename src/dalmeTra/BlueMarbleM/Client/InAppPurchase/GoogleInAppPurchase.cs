using IapError;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using Facebook.MiniJSON;
using System;

namespace dalmeTra.BlueMarbleM.Client.InAppPurchase
{
    /// <summary>
    /// Google Play Game API 구현...
    /// </summary>
    public sealed class GoogleInAppPurchase : InAppPurchase, IStoreListener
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
        /// The UnityChannel extensions.
        /// </summary>
        private IUnityChannelExtensions unityChannelExtensions;

        /// <summary>
        /// Initializes a new instance of the <see cref="GoogleInAppPurchase"/> class.
        /// </summary>
        public GoogleInAppPurchase()
        {

        }

        #region IAPS Implements
        /// <summary>
        /// In-App Purchaes 초기화...
        /// </summary>
        /// <param name="products">Products.</param>
        public override void Initialize(List<Product> products)
        {
            // Repeat calls are ignored once store initialization has succeeded. A call made while
            // an earlier one is still pending is not guarded against.
            if (Initialized == true)
                return;

            // Create a builder, first passing in a suite of Unity provided stores.
            var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
            // Every id added here must also be defined in the store. Ids the store does not know
            // end up unavailable for purchase.
            for (int i = 0; i < products.Count; i++)
            {
                AddProduct(builder, products[i]);
            }

            // Kick off the remainder of the set-up with an asynchrounous call, passing the configuration  and this class's instance. Expect a response either in OnInitialized or OnInitializeFailed.
            UnityPurchasing.Initialize(this, builder);
            Debug.Log("GoogleInAppPurchase.Initialize() : UnityPurchasing initialize.");
        }

        private void AddProduct(ConfigurationBuilder builder, Product product)
        {
            // Consumable is the fallback for any product type that the switch does not list.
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
        /// Product를 Ids로 얻기..
        /// </summary>
        /// <returns>The product by identifier.</returns>
        /// <param name="productId">Product identifier.</param>
        public override Product GetProductById(string productId)
        {
            // The controller is only assigned in OnInitialized, so this depends on Initialized
            // being set at that same point.
            if (Initialized == true && controller.products != null)
            {
                if (controller.products.set == null)
                    return null;

                HashSet<UnityEngine.Purchasing.Product>.Enumerator itor = controller.products.set.GetEnumerator();
                while (itor.MoveNext())
                {
                    // The id is compared ignoring case, while BuyProduct looks the product up
                    // through WithID instead.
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

            // When there is no match the base class is used, which returns null.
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
                Debug.LogWarning("GoogleInAppPurchase.BuyProduct() : Not initialized.");
                // A purchase attempted before initialization is reported through the
                // initialization callback, not the purchase callback. Callers waiting on a
                // purchase result get nothing.
                if (OnInitializedCallback != null)
                    OnInitializedCallback(false, "GoogleInAppPurchase.BuyProduct() : Not initialized.");
                return;
            }

            // If Purchasing has been initialized ...
            // If the stores throw an unexpected exception, use try..catch to protect my logic here.
            UnityEngine.Purchasing.Product prodcut = controller.products.WithID(productId);
            // Any exception thrown inside the block becomes a PurchasingUnavailable failure. The
            // product may be null at that point.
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
                    // A null product reaches OnPurchaseFailed, which then reports "Unknown
                    // ProductId".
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
            // On stores without this extension the value may end up null. The purchase paths check
            // for null before using it.
            unityChannelExtensions = extensions.GetExtension<IUnityChannelExtensions>();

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

                // Pulls the last UnityChannel purchase error only to log it. It does not affect
                // the result that gets reported.
                if (unityChannelExtensions != null)
                {
                    string lastPurchaseError = unityChannelExtensions.GetLastPurchaseError();
                    UnityChannelPurchaseError unityChannelError = JsonUtility.FromJson<UnityChannelPurchaseError>(lastPurchaseError);

                    if (unityChannelError != null && unityChannelError.purchaseInfo != null)
                    {
                        UnityChannelPurchaseInfo purchaseInfo = unityChannelError.purchaseInfo;
                        Debug.LogFormat("UnityChannel purchaseInfo: productCode = {0}, gameOrderId = {1}, orderQueryToken = {2}",
                            purchaseInfo.productCode, purchaseInfo.gameOrderId, purchaseInfo.orderQueryToken);
                    }
                }

                // A duplicate transaction is still reported as a failure, tagged
                // DuplicateTransaction so the game can decide whether to grant the item.
                if (reason == PurchaseFailureReason.DuplicateTransaction)
                {
                    Debug.Log("Duplicate transaction detected, unlock this item");
                }
                // Purchase failure: User should know failure reason
                PurchasedResult result = new PurchasedResult();
                result.Success = false;
                result.Receipt = string.Empty;
                result.TransactionID = string.Empty;
                // On failure this reports the store-specific id, whereas a successful purchase
                // reports definition.id.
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
            if (OnPurchasedResultCallback != null)
            {
                if(unityChannelExtensions != null)
                {
                    UnifiedReceipt unifiedReceipt = JsonUtility.FromJson<UnifiedReceipt>(args.purchasedProduct.receipt);
                    if (unifiedReceipt != null && !string.IsNullOrEmpty(unifiedReceipt.Payload))
                    {
                        UnityChannelPurchaseReceipt unityChannelReceipt = JsonUtility.FromJson<UnityChannelPurchaseReceipt>(unifiedReceipt.Payload);
                        Debug.LogFormat("UnityChannel receipt: storeSpecificId = {0}, transactionId = {1}, orderQueryToken = {2}",
                            unityChannelReceipt.storeSpecificId,
                            unityChannelReceipt.transactionId,
                            unityChannelReceipt.orderQueryToken);
                    }

                    // Validation completes asynchronously, but Complete is returned straight away.
                    // The callback can therefore fire after the store has already finished the
                    // transaction.
                    unityChannelExtensions.ValidateReceipt(args.purchasedProduct.transactionID, (success, signData, signature) =>
                    {
                        if (success)
                        {
                            PurchasedResult result = new PurchasedResult();
                            result.Success = true;
                            result.Receipt = args.purchasedProduct.receipt;
                            result.Signature = signature;
                            result.TransactionID = args.purchasedProduct.transactionID;
                            result.ProductId = args.purchasedProduct.definition.id;
                            result.Error = string.Empty;
                            result.PurchaseFailureReason = PurchaseFailureReason.Unknown;
                            OnPurchasedResultCallback(result);
                        }
                        else
                        {
                            PurchasedResult result = new PurchasedResult();
                            result.Success = false;
                            result.Receipt = args.purchasedProduct.receipt;
                            result.Signature = signature;
                            result.TransactionID = args.purchasedProduct.transactionID;
                            result.ProductId = args.purchasedProduct.definition.id;
							// A failed validation is reported as SignatureInvalid while keeping
							// the receipt and transaction, so the game can still inspect them.
							result.Error = PurchaseFailureReason.SignatureInvalid.ToString();
							result.PurchaseFailureReason = PurchaseFailureReason.SignatureInvalid;
                            OnPurchasedResultCallback(result);
                        }

                        Debug.LogFormat("ValidateReceipt transactionId {0}, success {1}, signData {2}, signature {3}",
                            args.purchasedProduct.transactionID, success, signData, signature);
                    }
                    );
                }
                else
                {
                    // Without the channel extension, success is reported with no signature check.
                    PurchasedResult result = new PurchasedResult();
                    result.Success = true;
                    result.Receipt = args.purchasedProduct.receipt;
                    result.TransactionID = args.purchasedProduct.transactionID;
                    result.ProductId = args.purchasedProduct.definition.id;
                    result.Error = string.Empty;
                    result.PurchaseFailureReason = PurchaseFailureReason.Unknown;
                    OnPurchasedResultCallback(result);
                }
            }

            // Complete tells the store the transaction is finished whether validation passed or
            // not. It is not delivered again.
            return PurchaseProcessingResult.Complete;
        }
        #endregion


        /// <summary>
        /// [SerializeField]
        /// https://blog.unity.com/games/unity-codeless-iap-google-play-s-upcoming-receipt-format
        /// 구글 플레이에서의 Receipts
        /// </summary>
        [Serializable]
        public class UnityChannelPurchaseError
        {
            public string error;
            public UnityChannelPurchaseInfo purchaseInfo;
        }

        /// <summary>
        /// [SerializeField]
        /// 유니티 채널에서의 결재 과정에 발생된 오류정보를 통해 받는다.
        /// </summary>
        [Serializable]
        public class UnityChannelPurchaseInfo
        {
            /// <summary>
            /// Purchase details that come with a channel error. These are only logged.
            /// </summary>
            public string productCode;
            public string gameOrderId;
            public string orderQueryToken;           
        }
    }
}
