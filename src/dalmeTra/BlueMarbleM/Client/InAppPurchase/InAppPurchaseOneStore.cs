/*
 * Drives in-app purchases through a Java IAP plugin on Android and turns its string replies into
 * purchase results for the rest of the game. Initialize creates the plugin adapter and asks it to
 * connect, then a coroutine polls until ServiceConnectionListener has marked the service
 * connected. After that it queries product details and pending purchases. A purchase runs
 * BuyProduct, then PurchaseFlowListener, which calls Consume, and ConsumeListener finally reports
 * success through OnPurchasedResultCallback. Every listener first splits the raw reply with
 * SplitResultAndData and then switches on the result key, and flags set by the listeners gate the
 * request methods.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

using UnityEngine;

namespace dalmeTra.BlueMarbleM.Client.InAppPurchase
{
    // InAppPurchaseOneStore
    //  - OneStore (https://www.onestore.net)
    //  - https://console.onestore.net/welcome/login
    public sealed class InAppPurchaseOneStore : InAppPurchase
    {
        /// <summary>
        /// Type codes exchanged with the plugin, mapped to and from ProductType by the two
        /// ConvertTo overloads.
        /// </summary>
        public static class ProductTypeCode
        {
            public const string Consumable = "inapp";
            public const string Subscription = "auto";
        }

        /// <summary>
        /// Passed as the first argument to every plugin request except connect and dispose, so
        /// changing it changes every login, query, purchase and consume call at once.
        /// </summary>
        private static readonly int IapApiVersion = 5;

        /// <summary>
        /// Keys that SplitResultAndData searches for in a raw reply. UnknownError is not sent by
        /// the plugin; it is assigned locally when the reply is empty or holds none of the other
        /// keys, and every switch handles it through its default branch.
        /// </summary>
        private static class ResultKey
        {
            public const string UnknownError = "UnknownError";
            public const string OnSuccess = "onSuccess";
            public const string OnError = "onError";
            public const string OnConnected = "onConnected";
            public const string OnDisconnected = "onDisconnected";
            public const string OnErrorRemoteException = "onErrorRemoteException";
            public const string OnErrorSecurityException = "onErrorSecurityException";
            public const string OnErrorNeedUpdateException = "onErrorNeedUpdateException";
        }

        /// <summary>
        /// Filled once in Initialize from the Android build settings, or set to an empty string
        /// when those settings are absent.
        /// </summary>
        public string AppId { get; private set; }

        /// <summary>
        /// Id of the most recent public BuyProduct call. Every PurchasedResult built by the
        /// listeners copies this value instead of reading an id from the reply, so a restored
        /// purchase reported through QueryPurchaseListener carries whatever id was last bought, or
        /// null if nothing has been bought.
        /// </summary>
        public string ProductId { get; private set; }

        /// <summary>
        /// Cache of product details keyed by product id, filled one entry per successful
        /// QueryProductsListener reply and read by GetProductById.
        /// </summary>
        private Dictionary<string, Product> storeProducts = new Dictionary<string, Product>();

        // Java Object
        private static AndroidJavaClass javaClass = null;
        /// <summary>
        /// Static, so the Java class and adapter are shared by every instance and outlive one of
        /// them. Initialize reuses them if present and only logs a warning.
        /// </summary>
        private static AndroidJavaObject requestAdapter = null;

        /// <summary>
        /// Holds the parsed purchase reply between the purchase or query listener and
        /// ConsumeListener, which reads its signature and then clears it.
        /// </summary>
        private OneStore.Onestore_PurchaseResponse purchaseResponse = null;
        /// <summary>
        /// Last purchase data parsed by ConsumeListener or ManageRecurringProductListener.
        /// ConsumeListener resets it to null after reporting.
        /// </summary>
        private OneStore.PurchaseData purchaseData = null;

        /// <summary>
        /// Set only by BillingSupportedListener.
        /// </summary>
        private bool isBillingSupported = false;
        /// <summary>
        /// Set only by ServiceConnectionListener. It gates every request method and ends the wait
        /// loop in DelayedInitialize.
        /// </summary>
        private bool isServiceConnected = false;
        /// <summary>
        /// Set only by LoginFlowListener. Only GetPurchasesAuto requires it.
        /// </summary>
        private bool isServiceLoggedIn = false;

        public InAppPurchaseOneStore()
        {
        }

        /// <summary>
        /// Returns at once once Initialized is set, but Initialized is set only at the end of
        /// DelayedInitialize. A second call made during the wait runs again, and the static reuse
        /// checks below then only log warnings.
        /// </summary>
        public override void Initialize(List<Product> products)
        {
            if (Initialized)
            {
                return;
            }

            Debug.Log("InAppPurchaseOneStore.Initialize() : started.");

            // Only AppId is guarded against missing Android settings here. The public key lookup
            // further down reads the same settings without a check.
            AppId = (AppSettings.Instance.currentBuildSettings.android != null ? AppSettings.Instance.currentBuildSettings.android.oneStoreAppId : string.Empty);

            // The class lookup happens once per process because the field is static. The null
            // check below covers a failed lookup.
            if (javaClass == null)
            {
                javaClass = new AndroidJavaClass("com.onestore.iap.sdk.unity.IapPlugin");
            }
            else
            {
                Debug.LogWarning("InAppPurchaseOneStore.Initialize() : IapPlugin Java class was created already.");
            }

            if (javaClass == null)
            {
                Debug.LogError("InAppPurchaseOneStore.Initialize() : Java class not found!");
                return;
            }

            // The adapter is created by the plugin's static initAndGet, given this class name as
            // its argument, and is then reused on later calls.
            if (requestAdapter == null)
            {
                //IapPlugin.initAndGet() on Java Code
                requestAdapter = javaClass.CallStatic<AndroidJavaObject>("initAndGet", "InAppPurchaseOneStore");
            }
            else
            {
                Debug.LogWarning("InAppPurchaseOneStore.Initialize() : Request adapter Java class was created already.");
            }

            if (requestAdapter == null)
            {
                Debug.LogError("InAppPurchaseOneStore.Initialize() : Adaptor object is null!");
                return;
            }

            string publicKey = AppSettings.Instance.currentBuildSettings.android.oneStorePublicKey;

            // An empty configured key is replaced by a fixed literal, so ConnectService always
            // gets a non-empty key and goes on to issue the connect call.
            if (string.IsNullOrEmpty(publicKey))
            {
                publicKey = @"YOUR_ONESTORE_PUBLIC_KEY";
            }

            // Connect must be requested before the coroutine starts, because the coroutine waits
            // for the connected reply that this request triggers.
            ConnectService(publicKey);

            StartCoroutine(DelayedInitialize(products));
        }

        /// <summary>
        /// Waits for the connection reply, then runs the first queries and marks the instance
        /// initialized. If the connection never arrives it ends quietly and the caller is never
        /// notified.
        /// </summary>
        private IEnumerator DelayedInitialize(List<Product> products)
        {
            Debug.Log("InAppPurchaseOneStore.DelayedInitialize() : started.");

            // Sums Time.deltaTime per frame, so the limit is in scaled game seconds. For example,
            // at 60 frames per second the loop gives up after about 300 frames.
            float accumulatedTile = 0.0f;

            while (!isServiceConnected)
            {
                accumulatedTile = accumulatedTile + Time.deltaTime;

                // On timeout the coroutine stops without setting Initialized or calling
                // OnInitializedCallback, so BuyProduct keeps refusing until Initialize is called
                // again.
                if (accumulatedTile >= 5.0f)
                {
                    yield break;
                }

                yield return null;
            }

            if (products != null)
            {
                List<string> inAppProducts = new List<string>();

                foreach (Product product in products)
                {
                    // Null entries are skipped, so an all-null list sends an empty id array to
                    // both detail queries.
                    if (product == null)
                    {
                        continue;
                    }

                    inAppProducts.Add(product.Id);
                }

                // The same id list is queried once as consumable and once as subscription. Each
                // matching product comes back through QueryProductsListener and is added to
                // storeProducts.
                GetProductDetail(inAppProducts.ToArray(), ProductTypeCode.Consumable);
                GetProductDetail(inAppProducts.ToArray(), ProductTypeCode.Subscription);
            }

            // Runs right after connecting. The subscription half needs the login reply, which
            // Login requested from ServiceConnectionListener and which may not have arrived by
            // this frame.
            GetPurchases();

            // Set even when products is null, so initialization succeeds with an empty product
            // cache.
            Initialized = true;

            if (OnInitializedCallback != null)
            {
                OnInitializedCallback(true, string.Empty);
            }

            Debug.Log("InAppPurchaseOneStore.Initialize() : In App Purchasing initialize.");
        }

        /// <summary>
        /// Public entry point for a purchase. It resolves the store type code from the cached
        /// product and hands off to the private overload, and the outcome arrives later through
        /// PurchaseFlowListener and ConsumeListener.
        /// </summary>
        public override void BuyProduct(string productId)
        {
            Debug.Log("InAppPurchaseOneStore.BuyProduct() : started.");

            // The refusal is reported through OnInitializedCallback with false, not through the
            // purchase callback.
            if (!Initialized)
            {
                Debug.LogWarning("InAppPurchaseOneStore.BuyProduct() : Not initialized.");

                if (OnInitializedCallback != null)
                {
                    OnInitializedCallback(false, "InAppPurchaseOneStore.BuyProduct() : Not initialized.");
                }

                return;
            }

            Debug.LogWarning("InAppPurchaseOneStore.BuyProduct() : [ProductId] = " + productId);

            // Stored before the request so that every later listener reply can tag its
            // PurchasedResult with this id.
            ProductId = productId;

            string productDescription = SingletonGO<StrMGR>.Instance.GetString(UnityHelper.MonoSingleton<InAppPurchaseManager>.Instance.CurrentShopItem.Product_Stridx);
            // The product id itself is sent as the developer payload.
            // ManageRecurringProductListener later reports that payload field as its Receipt.
            string payload = productId;

            // A product missing from the cache, for example one whose detail query returned
            // nothing, falls to the else branch and is bought as a consumable.
            Product product = GetProductById(productId);

            if (product != null)
            {
                string productTypeCode = ConvertTo(product.Type);

                BuyProduct(ProductId, productTypeCode, payload, string.Empty, false);
            }
            else
            {
                // NOTE : 데이트 해보고 상품이 안나올수 있기 때문에 소비성은 다 때려 본다.
                // In-App
                BuyProduct(ProductId, ProductTypeCode.Consumable, payload, string.Empty, false);
            }
        }

        /// <summary>
        /// Returns null for an unknown id. Because this is a Dictionary lookup, a null productId
        /// makes TryGetValue throw ArgumentNullException.
        /// </summary>
        public override Product GetProductById(string productId)
        {
            Product cachedProduct = null;

            if (storeProducts != null)
            {
                storeProducts.TryGetValue(productId, out cachedProduct);
            }

            return cachedProduct;
        }

        /// <summary>
        /// Read-only views of the three connection flags set by the listeners.
        /// </summary>
        public bool IsBillingSupported
        {
            get { return isBillingSupported; }
        }

        public bool IsServiceConnected
        {
            get { return isServiceConnected; }
        }

        public bool IsServiceLoggedIn
        {
            get { return isServiceLoggedIn; }
        }

        /// <summary>
        /// Asks the plugin adapter to dispose. It is reached from OnDestroy through Release and
        /// does nothing when the adapter was never created.
        /// </summary>
        public void Destroy()
        {
            Debug.Log("InAppPurchaseOneStore.Destroy() : started.");

            if (requestAdapter != null)
            {
                //IapPlugin.dispose() on Java Code
                requestAdapter.Call("dispose");
            }
        }

        /// <summary>
        /// Sends the key to the plugin's connect. The result arrives asynchronously in
        /// ServiceConnectionListener, so returning from here does not mean the service is
        /// connected.
        /// </summary>
        private void ConnectService(string publicKey)
        {
            Debug.Log("InAppPurchaseOneStore.ConnectService() : started.  [publicKey] = " + publicKey);

            if (string.IsNullOrEmpty(publicKey))
            {
                return;
            }

            if (requestAdapter != null)
            {
                //IapPlugin.connect() on Java Code
                requestAdapter.Call("connect", publicKey);
            }
        }

        /// <summary>
        /// Called from ServiceConnectionListener as soon as the service connects. Its reply sets
        /// isServiceLoggedIn in LoginFlowListener.
        /// </summary>
        private void Login()
        {
            Debug.Log("InAppPurchaseOneStore.Login() : started.");

            if (!isServiceConnected)
            {
                Debug.LogError("InAppPurchaseOneStore.Login() : IAP service was not created.");
                return;
            }

            if (requestAdapter != null)
            {
                //IapPlugin.launchLoginFlow() on Java Code
                requestAdapter.Call("launchLoginFlow", IapApiVersion);
            }
        }

        /// <summary>
        /// Requests a billing check whose reply sets isBillingSupported in
        /// BillingSupportedListener. Like every request method it is a no-op until connected.
        /// </summary>
        private void CheckBillingSupported()
        {
            Debug.Log("InAppPurchaseOneStore.CheckBillingSupported() : started.");

            if (!isServiceConnected)
            {
                Debug.LogError("InAppPurchaseOneStore.CheckBillingSupported() : IAP service was not created.");
                return;
            }

            if (requestAdapter != null)
            {
                //IapPlugin.isBillingSupported() on Java Code
                requestAdapter.Call("isBillingSupported", IapApiVersion);
            }
        }

        /// <summary>
        /// Queries pending consumable purchases and then subscriptions. Each reply goes to
        /// QueryPurchaseListener.
        /// </summary>
        private void GetPurchases()
        {
            Debug.Log("InAppPurchaseOneStore.GetPurchases() : started.");

            if (!isServiceConnected)
            {
                Debug.LogError("InAppPurchaseOneStore.GetPurchases() : IAP service was not created.");
                return;
            }

            GetPurchasesInApp();
            GetPurchasesAuto();
        }

        private void GetPurchasesInApp()
        {
            Debug.Log("InAppPurchaseOneStore.GetPurchasesInApp() : started.");

            if (!isServiceConnected)
            {
                Debug.LogError("InAppPurchaseOneStore.GetPurchasesInApp() : IAP service was not created.");
                return;
            }

            if (requestAdapter != null)
            {
                //IapPlugin.getPurchase() on Java Code
                requestAdapter.Call("getPurchase", IapApiVersion, ProductTypeCode.Consumable);
            }
        }

        /// <summary>
        /// Unlike the consumable query, this one also requires a completed login, so it is skipped
        /// silently apart from an error log if the login reply has not come yet.
        /// </summary>
        private void GetPurchasesAuto()
        {
            Debug.Log("InAppPurchaseOneStore.GetPurchasesAuto() : started.");

            if (!isServiceConnected)
            {
                Debug.LogError("InAppPurchaseOneStore.GetPurchasesAuto() : IAP service was not created.");
                return;
            }

            if (!isServiceLoggedIn)
            {
                Debug.LogError("InAppPurchaseOneStore.GetPurchasesAuto() : IAP service was not logged in.");
                return;
            }

            if (requestAdapter != null)
            {
                //IapPlugin.getPurchase() on Java Code
                requestAdapter.Call("getPurchase", IapApiVersion, ProductTypeCode.Subscription);
            }
        }

        /// <summary>
        /// Builds a newline-separated list of ids only for logging, then sends the real request. A
        /// null products array is logged as empty and still forwarded.
        /// </summary>
        private void GetProductDetail(string[] products, string productType)
        {
            StringBuilder log = new StringBuilder();

            if (products != null)
            {
                foreach (string product in products)
                {
                    log.AppendLine(product);
                }
            }

            Debug.Log(string.Format(
                "InAppPurchaseOneStore.GetProductDetail() : started." + Environment.NewLine
                + "[ProductType] = {0}" + Environment.NewLine
                + "[Products] = {1}", productType, log.ToString()));

            if (!isServiceConnected)
            {
                Debug.LogError("InAppPurchaseOneStore.GetProductDetail() : IAP service was not created.");
                return;
            }

            // Passing a prebuilt object array as the params argument gives the plugin exactly
            // three arguments, with the whole id array as the second one. For example, 5,
            // ["a","b"] and "inapp" arrive as three separate arguments.
            object[] param = new object[] { IapApiVersion, products, productType };

            if (requestAdapter != null)
            {
                //IapPlugin.getProductDetails() on Java Code
                requestAdapter.Call("getProductDetails", param);
            }
        }

        /// <summary>
        /// Starts the plugin's purchase flow with the type code chosen by the public overload. The
        /// reply is handled by PurchaseFlowListener.
        /// </summary>
        private void BuyProduct(string productId, string productType, string payload, string gameUserId = "", bool promotionApplicable = false)
        {
            if (!isServiceConnected)
            {
                Debug.LogError("InAppPurchaseOneStore.BuyProduct() : IAP service was not created.");
                return;
            }

            if (requestAdapter != null)
            {
                Debug.Log(string.Format(
                    "InAppPurchaseOneStore.BuyProduct() : Request product buying." + Environment.NewLine
                    + "[productId] = {0}" + Environment.NewLine
                    + "[productType] = {1}" + Environment.NewLine
                    + "[payload] = {2}" + Environment.NewLine
                    + "[gameUserId] = {3}" + Environment.NewLine
                    + "[promotionApplicable] = {4}" + Environment.NewLine
                    , productId, productType, payload, gameUserId, promotionApplicable));

                //IapPlugin.launchPurchaseFlow() on Java Code
                requestAdapter.Call("launchPurchaseFlow", IapApiVersion, productId, productType, payload, gameUserId, promotionApplicable);
            }
        }

        /// <summary>
        /// Forwards the purchase JSON string unchanged to the plugin's consumeItem. The reply goes
        /// to ConsumeListener, which is the only place a successful PurchasedResult is built for
        /// consumables.
        /// </summary>
        private void Consume(string inAppJson)
        {
            Debug.Log(string.Format(
                "InAppPurchaseOneStore.Consume() : started." + Environment.NewLine
                + "[InAppJson] = {0}", inAppJson));

            if (!isServiceConnected)
            {
                Debug.LogError("InAppPurchaseOneStore.Consume() : IAP service was not created.");
                return;
            }

            if (requestAdapter != null)
            {
                //IapPlugin.consumeItem() on Java Code
                requestAdapter.Call("consumeItem", IapApiVersion, inAppJson);
            }
        }

        /// <summary>
        /// Sends a subscription management command with the purchase JSON. Its reply is expected in
        /// ManageRecurringProductListener.
        /// </summary>
        private void ManageRecurringAuto(string autoJson, string command)
        {
            if (!isServiceConnected)
            {
                Debug.LogError("InAppPurchaseOneStore.ManageRecurringAuto() : IAP service was not created.");
                return;
            }

            if (requestAdapter != null)
            {
                Debug.Log(string.Format(
                    "InAppPurchaseOneStore.ManageRecurringAuto() : started." + Environment.NewLine
                    + "[AutoJson] = {0}"
                    + "[Command] = {1}", autoJson, command));

                //IapPlugin.manageRecurringAuto() on Java Code
                requestAdapter.Call("manageRecurringAuto", IapApiVersion, autoJson, command);
            }
        }


        // 💬 COMMON LISTENER
        public void ServiceConnectionListener(string callback)
        {
            // Handles the connection reply. Only onConnected marks the service connected and
            // starts the login, while every other key, including UnknownError, clears the flag.
            Debug.Log(string.Format("InAppPurchaseOneStore.ServiceConnectionListener() : [Callback] = {0}", callback));

            bool isSuccess = false;
            string result, data;

            SplitResultAndData(callback, out result, out data);

            switch (result)
            {
                // SUCCESS
                case ResultKey.OnConnected:
                    // The flag must be set before Login, because Login returns early while
                    // isServiceConnected is false.
                    isServiceConnected = true;

                    Login();

                    isSuccess = true;
                    break;

                // FAIL
                case ResultKey.OnDisconnected:
                case ResultKey.OnErrorNeedUpdateException:
                default:
                    // A disconnect after a successful connect also lands here, so later requests
                    // are refused until another onConnected reply arrives.
                    isServiceConnected = false;

                    isSuccess = false;
                    break;
            }

            if (isSuccess)
            {
                Debug.Log(string.Format("InAppPurchaseOneStore.ServiceConnectionListener() : [Result] = {0}\n[data] = {1}\n", result, data));
            }
            else
            {
                Debug.LogError(string.Format("InAppPurchaseOneStore.ServiceConnectionListener() : [Result] = {0}\n[data] = {1}\n", result, data));
            }
        }


        // 💬 COMMON LISTENER
        public void BillingSupportedListener(string callback)
        {
            // Records whether billing is supported. Any key other than onSuccess counts as
            // unsupported, and no callback is raised either way.
            Debug.Log(string.Format("InAppPurchaseOneStore.BillingSupportedListener() : [Callback] = {0}", callback));

            bool isSuccess = false;
            string result, data;

            SplitResultAndData(callback, out result, out data);

            switch (result)
            {
                // SUCCESS
                case ResultKey.OnSuccess:
                    isBillingSupported = true;

                    isSuccess = true;
                    break;

                // FAIL
                case ResultKey.OnError:
                case ResultKey.OnErrorRemoteException:
                case ResultKey.OnErrorSecurityException:
                case ResultKey.OnErrorNeedUpdateException:
                default:
                    isBillingSupported = false;

                    isSuccess = false;
                    break;
            }

            if (isSuccess)
            {
                Debug.Log(string.Format("InAppPurchaseOneStore.BillingSupportedListener() : [Result] = {0}\n[data] = {1}\n", result, data));
            }
            else
            {
                Debug.LogError(string.Format("InAppPurchaseOneStore.BillingSupportedListener() : [Result] = {0}\n[data] = {1}\n", result, data));
            }
        }

        // 💬 COMMON LISTENER
        public void QueryPurchaseListener(string callback)
        {
            // Handles replies to the pending-purchase queries. A non-empty list is parsed and
            // consumed right away, which is how purchases left unconsumed earlier are completed.
            Debug.Log(string.Format("InAppPurchaseOneStore.QueryPurchaseListener() : [Callback] = {0}", callback));

            bool isSuccess = false;
            string result, data;

            SplitResultAndData(callback, out result, out data);

            switch (result)
            {
                // SUCCESS
                case ResultKey.OnSuccess:
                    // Empty data under onSuccess counts as failure and is reported through
                    // OnPurchasedResultCallback with an empty Error.
                    if (data.Length > 0)
                    {
                        try
                        {
                            // Any reply containing an empty JSON array marker is treated as having
                            // no pending purchases and is not parsed.
                            if (data.Contains("[]") == false)
                            {
                                string json = data;
                                purchaseResponse = JsonUtility.FromJson<OneStore.Onestore_PurchaseResponse>(json);

                                if (purchaseResponse != null)
                                {
                                    // The raw purchaseData string from the reply is what
                                    // consumeItem receives. The parsed response stays in
                                    // purchaseResponse so ConsumeListener can read its signature.
                                    Consume(purchaseResponse.purchaseData);
                                }
                            }
                            else
                            {
                                Debug.Log("InAppPurchaseOneStore.QueryPurchaseListener() : Nothing remain purchasing data.");
                            }
                        }
                        catch (Exception e)
                        {
                            // A JSON parse error is only logged, and isSuccess is still set below,
                            // so no failure callback is raised for malformed data.
                            Debug.Log("QueryPurchaseListener Exception : " + e.Message);
                        }

                        isSuccess = true;
                    }
                    else
                    {
                        // NOTE : 19.09.04 : 소모성 결재에 구매 내역이 없을 경우 구매 안되도록 처리

                        if (OnPurchasedResultCallback != null)
                        {
                            PurchasedResult purchasedResult = new PurchasedResult()
                            {
                                Success = false,
                                Receipt = string.Empty,
                                TransactionID = string.Empty,
                                ProductId = ProductId,
                                Error = data
                            };

                            OnPurchasedResultCallback(purchasedResult);
                        }

                        isSuccess = false;

                        if (data.Length > 0)
                        {
                            string errorMessage = string.Format("InAppPurchaseOneStore.QueryPurchaseListener() : Query failed => {0}", data);
                            Debug.LogError(errorMessage);
                        }
                    }
                    break;

                // FAIL
                case ResultKey.OnError:
                case ResultKey.OnErrorRemoteException:
                case ResultKey.OnErrorSecurityException:
                case ResultKey.OnErrorNeedUpdateException:
                default:
                    isSuccess = false;
                    break;
            }

            if (isSuccess)
            {
                Debug.Log(string.Format("InAppPurchaseOneStore.QueryPurchaseListener() : [Result] = {0}\n[data] = {1}\n", result, data));
            }
            else
            {
                Debug.LogError(string.Format("InAppPurchaseOneStore.QueryPurchaseListener() : [Result] = {0}\n[data] = {1}\n", result, data));
            }
        }

        // 💬 COMMON LISTENER
        public void QueryProductsListener(string callback)
        {
            // Handles one product detail reply. Each successful reply is parsed as a single
            // product and added to storeProducts with a formatted price.
            Debug.Log(string.Format("InAppPurchaseOneStore.QueryProductsListener() : [Callback] = {0}", callback));

            bool isSuccess = false;
            string result, data;

            SplitResultAndData(callback, out result, out data);

            switch (result)
            {
                // SUCCESS
                case ResultKey.OnSuccess:
                    {
                        if (data.Length > 0)
                        {
                            string json = data;
                            // JsonUtility maps fields by name, so the reply must carry productId,
                            // type, price and title keys for them to be filled.
                            OneStore.ProductDetail detail = JsonUtility.FromJson<OneStore.ProductDetail>(json);

                            if (detail != null)
                            {
                                ProductType productType = ConvertTo(detail.type);
                                // The price arrives as a string. Convert.ToDecimal parses it with
                                // the current culture and throws on non-numeric text, and nothing
                                // here catches that exception.
                                decimal localPrice = System.Convert.ToDecimal(detail.price);
                                string productName = detail.title;

                                //원스토어 InappProduct.xls에서 Korean, KOREAN_WON에 해당하는 언어국가설정값은 서버에서 원화 가격으로 표기되기 때문에 하드코딩
                                string pricePrefix = SingletonGO<StrMGR>.Instance.GetString(15, 748);
                                // The cast truncates any fraction, so for example a price of
                                // 1100.5 is shown as 1100 while Price keeps 1100.5.
                                string priceString = ComUtils.GetComma((int)localPrice);
                                string formmatedPriceString = string.Format("{0}{1}", pricePrefix, priceString);

                                Product product = new Product()
                                {
                                    Id = detail.productId,
                                    Type = productType,
                                    Price = localPrice,
                                    Title = productName,
                                    Description = string.Empty,
                                    PriceString = formmatedPriceString,
                                    CurrencyCode = "KRW"
                                };

                                // Dictionary.Add throws if the id is already cached, for example
                                // when a later detail reply repeats an id that an earlier reply
                                // already added.
                                storeProducts.Add(product.Id, product);
                            }

                            isSuccess = true;
                        }
                        else
                        {
                            isSuccess = false;

                            if (data.Length > 0)
                            {
                                string errorMessage = string.Format("InAppPurchaseOneStore.QueryProductsListener() : Query failed => {0}", data);
                                Debug.LogError(errorMessage);
                            }
                        }
                    }
                    break;

                // FAIL
                case ResultKey.OnError:
                case ResultKey.OnErrorRemoteException:
                case ResultKey.OnErrorSecurityException:
                case ResultKey.OnErrorNeedUpdateException:
                default:
                    isSuccess = false;
                    break;
            }

            if (isSuccess)
            {
                Debug.Log(string.Format("InAppPurchaseOneStore.QueryProductsListener() : [Result] = {0}\n[data] = {1}\n", result, data));
            }
            else
            {
                Debug.LogError(string.Format("InAppPurchaseOneStore.QueryProductsListener() : [Result] = {0}\n[data] = {1}\n", result, data));
            }
        }

        // 💬 COMMON LISTENER
        public void PurchaseFlowListener(string callback)
        {
            // Handles the purchase flow reply. A success does not report to the game yet; it
            // parses the purchase and starts a consume, while failure or empty data reports an
            // unsuccessful PurchasedResult immediately.
            Debug.Log(string.Format("InAppPurchaseOneStore.PurchaseFlowListener() : [Callback] = {0}", callback));

            bool isSuccess = false;
            string result, data; 

            SplitResultAndData(callback, out result, out data);

            switch (result)
            {
                // SUCCESS
                case ResultKey.OnSuccess:
                    // NOTE : 19.09.04 : 구매 성공 여부는 결과시에 처리 됨. ( 구매 내역이 있는지 없는지 확인 하고 소모성 아이템을 처리 )
                    // 결제시 발급된 값 Json 으로 확인 필요함.
                    if (data.Length > 0)
                    {
                        try
                        {
                            string json = data;
                            purchaseResponse = JsonUtility.FromJson<OneStore.Onestore_PurchaseResponse>(json);

                            if (purchaseResponse != null)
                            {
                                // The consume that starts here leads to ConsumeListener, which
                                // sends the success callback. If this parse throws, no callback is
                                // raised at all.
                                Consume(purchaseResponse.purchaseData);
                            }
                        }
                        catch (Exception e)
                        {
                            Debug.Log("PurchaseFlowListener Exception : " + e.Message);
                        }

                        isSuccess = true;
                    }
                    else
                    {
                        // NOTE : 19.09.04 : 소모성 결재에 구매 내역이 없을 경우 구매 안되도록 처리

                        if (OnPurchasedResultCallback != null)
                        {
                            PurchasedResult purchasedResult = new PurchasedResult()
                            {
                                Success = false,
                                Receipt = string.Empty,
                                TransactionID = string.Empty,
                                ProductId = ProductId,
                                Error = data
                            };

                            OnPurchasedResultCallback(purchasedResult);
                        }

                        isSuccess = false;

                        if (data.Length > 0)
                        {
                            string errorMessage = string.Format("InAppPurchaseOneStore.PurchaseFlowListener() : Query failed => {0}", data);
                            Debug.LogError(errorMessage);
                        }
                    }
                    break;

                // FAIL
                case ResultKey.OnError:
                case ResultKey.OnErrorRemoteException:
                case ResultKey.OnErrorSecurityException:
                case ResultKey.OnErrorNeedUpdateException:
                default:
                    // Every non-success key, including a user cancel reported as onError, produces
                    // a failed PurchasedResult whose Error is the reply data, which may be empty.
                    if (OnPurchasedResultCallback != null)
                    {
                        PurchasedResult purchasedResult = new PurchasedResult()
                        {
                            Success = false,
                            Receipt = string.Empty,
                            TransactionID = string.Empty,
                            ProductId = ProductId,
                            Error = data
                        };

                        OnPurchasedResultCallback(purchasedResult);
                    }

                    isSuccess = false;

                    if (data.Length > 0)
                    {
                        string errorMessage = string.Format("InAppPurchaseOneStore.PurchaseFlowListener() : Query failed => {0}", data);
                        Debug.LogError(errorMessage);
                    }
                    break;
            }

            if (isSuccess)
            {
                Debug.Log(string.Format("InAppPurchaseOneStore.PurchaseFlowListener() : [Result] = {0}\n[data] = {1}\n", result, data));
            }
            else
            {
                Debug.LogError(string.Format("InAppPurchaseOneStore.PurchaseFlowListener() : [Result] = {0}\n[data] = {1}\n", result, data));
            }
        }

        // 💬 COMMON LISTENER
        public void ConsumeListener(string callback)
        {
            // Final step of a consumable purchase. A successful consume builds the only success
            // result for consumables, using the purchase JSON as the receipt.
            Debug.Log(string.Format("InAppPurchaseOneStore.ConsumeListener() : [Callback] = {0}", callback));

            bool isSuccess = false;
            string result, data;

            SplitResultAndData(callback, out result, out data);

            switch (result)
            {
                // SUCCESS
                case ResultKey.OnSuccess:
                    if (data.Length > 0)
                    {
                        // Parsed only to read orderId, and the result is null-checked. Receipt
                        // keeps the raw JSON string, not the parsed object.
                        purchaseData = JsonUtility.FromJson<OneStore.PurchaseData>(data);

                        if (purchaseData != null)
                        {
                            if (OnPurchasedResultCallback != null)
                            {
                                // Signature comes from the purchaseResponse saved by the purchase
                                // or query listener. If the consume is reached without one, the
                                // signature is empty.
                                PurchasedResult purchasedResult = new PurchasedResult()
                                {
                                    Success = true,
                                    Receipt = data,
                                    TransactionID = purchaseData.orderId,
                                    Signature = (purchaseResponse != null ? purchaseResponse.signature : string.Empty),
                                    ProductId = ProductId,
                                    Error = data
                                };

                                OnPurchasedResultCallback(purchasedResult);
                            }
                        }

                        // Cleared after every non-empty success, so a later consume cannot pick up
                        // the signature of an earlier purchase.
                        purchaseResponse = null;
                        purchaseData = null;

                        isSuccess = true;
                    }
                    else
                    {
                        if (OnPurchasedResultCallback != null)
                        {
                            PurchasedResult purchasedResult = new PurchasedResult()
                            {
                                Success = false,
                                Receipt = string.Empty,
                                TransactionID = string.Empty,
                                ProductId = ProductId,
                                Error = data
                            };

                            OnPurchasedResultCallback(purchasedResult);
                        }

                        isSuccess = false;

                        if (data.Length > 0)
                        {
                            string errorMessage = string.Format("InAppPurchaseOneStore.ConsumeListener() : Query failed => {0}", data);
                            Debug.LogError(errorMessage);
                        }
                    }
                    break;

                // FAIL
                case ResultKey.OnError:
                case ResultKey.OnErrorRemoteException:
                case ResultKey.OnErrorSecurityException:
                case ResultKey.OnErrorNeedUpdateException:
                default:
                    if (OnPurchasedResultCallback != null)
                    {
                        PurchasedResult purchasedResult = new PurchasedResult()
                        {
                            Success = false,
                            Receipt = string.Empty,
                            TransactionID = string.Empty,
                            ProductId = ProductId,
                            Error = data
                        };

                        OnPurchasedResultCallback(purchasedResult);
                    }

                    isSuccess = false;

                    if (data.Length > 0)
                    {
                        string errorMessage = string.Format("InAppPurchaseOneStore.ConsumeListener() : Query failed => {0}", data);
                        Debug.LogError(errorMessage);
                    }
                    break;
            }

            if (isSuccess)
            {
                Debug.Log(string.Format("InAppPurchaseOneStore.ConsumeListener() : [Result] = {0}\n[data] = {1}\n", result, data));
            }
            else
            {
                Debug.LogError(string.Format("InAppPurchaseOneStore.ConsumeListener() : [Result] = {0}\n[data] = {1}\n", result, data));
            }
        }

        // 💬 COMMON LISTENER
        public void ManageRecurringProductListener(string callback)
        {
            // Handles subscription management replies. On success it reports a successful
            // PurchasedResult, but unlike ConsumeListener it leaves purchaseData set and raises no
            // callback for error keys.
            Debug.Log(string.Format("InAppPurchaseOneStore.ManageRecurringProductListener() : [Callback] = {0}", callback));

            bool isSuccess = false;
            string result, data;

            SplitResultAndData(callback, out result, out data);

            switch (result)
            {
                // SUCCESS
                case ResultKey.OnSuccess:
                    if (data.Length > 0)
                    {
                        purchaseData = JsonUtility.FromJson<OneStore.PurchaseData>(data);

                        if (purchaseData != null)
                        {
                            if (OnPurchasedResultCallback != null)
                            {
                                // Receipt here is the developerPayload field, not the raw JSON,
                                // and BuyProduct sends the product id as the payload. The
                                // signature is always empty on this path.
                                PurchasedResult purchasedResult = new PurchasedResult()
                                {
                                    Success = true,
                                    Receipt = purchaseData.developerPayload,
                                    TransactionID = purchaseData.orderId,
                                    Signature = string.Empty,
                                    ProductId = ProductId,
                                    Error = data
                                };

                                OnPurchasedResultCallback(purchasedResult);
                            }
                        }

                        isSuccess = true;
                    }
                    else
                    {
                        if (OnPurchasedResultCallback != null)
                        {
                            PurchasedResult purchasedResult = new PurchasedResult()
                            {
                                Success = false,
                                Receipt = string.Empty,
                                TransactionID = string.Empty,
                                ProductId = ProductId,
                                Error = data
                            };

                            OnPurchasedResultCallback(purchasedResult);
                        }

                        isSuccess = false;

                        if (data.Length > 0)
                        {
                            string errorMessage = string.Format("InAppPurchaseOneStore.ManageRecurringProductListener() : Query failed => {0}", data);
                            Debug.LogError(errorMessage);
                        }
                    }
                    break;

                // FAIL
                case ResultKey.OnError:
                case ResultKey.OnErrorRemoteException:
                case ResultKey.OnErrorSecurityException:
                case ResultKey.OnErrorNeedUpdateException:
                default:
                    isSuccess = false;
                    break;
            }

            if (isSuccess)
            {
                Debug.Log(string.Format("InAppPurchaseOneStore.ManageRecurringProductListener() : [Result] = {0}\n[data] = {1}\n", result, data));
            }
            else
            {
                Debug.LogError(string.Format("InAppPurchaseOneStore.ManageRecurringProductListener() : [Result] = {0}\n[data] = {1}\n", result, data));
            }
        }

        // 💬 COMMON LISTENER
        public void LoginFlowListener(string callback)
        {
            // Records the login result that GetPurchasesAuto depends on. A failed login is only
            // logged and is not retried here.
            Debug.Log(string.Format("InAppPurchaseOneStore.LoginFlowListener() : [Callback] = {0}", callback));

            bool isSuccess = false;
            string result, data;

            SplitResultAndData(callback, out result, out data);

            switch (result)
            {
                // SUCCESS
                case ResultKey.OnSuccess:
                    isServiceLoggedIn = true;

                    isSuccess = true;
                    break;

                // FAIL
                case ResultKey.OnError:
                case ResultKey.OnErrorRemoteException:
                case ResultKey.OnErrorSecurityException:
                case ResultKey.OnErrorNeedUpdateException:
                default:
                    isServiceLoggedIn = false;

                    isSuccess = false;

                    if (data.Length > 0)
                    {
                        string errorMessage = string.Format("InAppPurchaseOneStore.LoginFlowListener() : Query failed => {0}", data);
                        Debug.LogError(errorMessage);
                    }
                    break;
            }

            if (isSuccess)
            {
                Debug.Log(string.Format("InAppPurchaseOneStore.LoginFlowListener() : [Result] = {0}\n[data] = {1}\n", result, data));
            }
            else
            {
                Debug.LogError(string.Format("InAppPurchaseOneStore.LoginFlowListener() : [Result] = {0}\n[data] = {1}\n", result, data));
            }
        }

        /// <summary>
        /// Unity calls this when the component is destroyed, and it disposes the shared plugin
        /// adapter through Release and Destroy.
        /// </summary>
        private void OnDestroy()
        {
            Release();

            Debug.Log("InAppPurchaseOneStore.OnDestroy()");
        }

        private void Release()
        {
            Destroy();
        }

        // When an error occurred, callback is "onError()".
        // ex) onSuccess / {agreement : "https://onestore.app.link/?apn=com.onestorejt.iap.sample&isi=1198419285&ibi=com.gaaapps.onestore.sample&~$web_only=TRUE&link=https://dev.onestore.co.kr/store/co.onestore.sample.iap"}
        private bool SplitResultAndData(string rawData, out string result, out string data)
        {
            // Both outputs start as empty strings, so callers always get non-null values even on
            // the early return below.
            result = string.Empty;
            data = string.Empty;

            // A null or empty reply is reported as UnknownError with empty data, so the length
            // checks in the listeners see zero and take their failure paths.
            if (string.IsNullOrEmpty(rawData))
            {
                result = ResultKey.UnknownError;
                return false;
            }

            // Each key is tested with Contains in this fixed order, and the first match wins
            // regardless of where it appears in the string.
            if (rawData.Contains(ResultKey.OnSuccess))
            {
                result = ResultKey.OnSuccess;
            }
            else if (rawData.Contains(ResultKey.OnError))
            {
                result = ResultKey.OnError;
            }
            else if (rawData.Contains(ResultKey.OnConnected))
            {
                result = ResultKey.OnConnected;
            }
            else if (rawData.Contains(ResultKey.OnDisconnected))
            {
                result = ResultKey.OnDisconnected;
            }
            else if (rawData.Contains(ResultKey.OnErrorRemoteException))
            {
                result = ResultKey.OnErrorRemoteException;
            }
            else if (rawData.Contains(ResultKey.OnErrorSecurityException))
            {
                result = ResultKey.OnErrorSecurityException;
            }
            else if (rawData.Contains(ResultKey.OnErrorNeedUpdateException))
            {
                result = ResultKey.OnErrorNeedUpdateException;
            }

            // The data is whatever follows the first result.Length characters, so the key is
            // expected at the start of the reply. For example, onConnected gives empty data and
            // onSuccess followed by a JSON object gives that JSON.
            int dataLength = rawData.Length - result.Length;
            data = rawData.Substring(result.Length, dataLength);

            // When no key matched, result was still empty, so the Substring above kept the whole
            // reply as data before the result is renamed UnknownError.
            if (string.IsNullOrEmpty(result))
            {
                result = ResultKey.UnknownError;
            }

            UnityEngine.Debug.LogFormat("InAppPurchaseOneStore.SplitResultAndData() : parse data." + Environment.NewLine
                + "[RawData] = {0}" + Environment.NewLine
                + "[Result] = {1}" + Environment.NewLine
                + "[Data] = {2}" + Environment.NewLine,
                rawData, result, data);

            return true;
        }

        /// <summary>
        /// Maps a plugin type code to ProductType. Any unrecognized or null code falls back to
        /// Consumable.
        /// </summary>
        private ProductType ConvertTo(string typeCode)
        {
            ProductType type = ProductType.Consumable;

            switch (typeCode)
            {
                case ProductTypeCode.Consumable: type = ProductType.Consumable; break;
                case ProductTypeCode.Subscription: type = ProductType.Subscription; break;
            }

            return type;
        }

        /// <summary>
        /// Reverse mapping used by BuyProduct. ProductType values other than the two handled here
        /// are sent as the consumable code.
        /// </summary>
        private string ConvertTo(ProductType type)
        {
            string code = ProductTypeCode.Consumable;

            switch (type)
            {
                case ProductType.Consumable: code = ProductTypeCode.Consumable; break;
                case ProductType.Subscription: code = ProductTypeCode.Subscription; break;
            }

            return code;
        }
    }
}

namespace OneStore
{
    // https://dev.onestore.net/wiki/pages/viewpage.action?pageId=13832016
    [Serializable]
    public class Onestore_PurchaseResponse
    {
        public string productType; // "inapp" or "auto"
        /// <summary>
        /// Kept as the raw JSON string, not parsed further, because Consume passes it unchanged to
        /// the plugin's consumeItem.
        /// </summary>
        public string purchaseData;
        /// <summary>
        /// Read by ConsumeListener into PurchasedResult.Signature.
        /// </summary>
        public string signature;

        public Onestore_PurchaseResponse()
        {
        }

        /// <summary>
        /// Hides object.ToString instead of overriding it, so only calls made through this type use
        /// this format, one labeled field per line.
        /// </summary>
        public string ToString()
        {
            StringBuilder log = new StringBuilder();
            log.Append("type: " + productType + "\n");
            log.Append("PurchaseData: " + purchaseData + "\n");
            log.Append("Signature: " + signature + "\n");

            return log.ToString();
        }
    }

    /// <summary>
    /// Holds a single signature field for JsonUtility. ToString returns the field as-is, or an
    /// empty string when it is null.
    /// </summary>
    [Serializable]
    public class Signature
    {
        public string signature;

        public Signature()
        {
        }

        public string ToString()
        {
            StringBuilder log = new StringBuilder();
            log.Append(signature);

            return log.ToString();
        }
    }

    /// <summary>
    /// Parsed from each QueryProductsListener reply, which turns it into a cached Product.
    /// </summary>
    [Serializable]
    public class ProductDetail
    {
        public string productId;
        public string type;
        /// <summary>
        /// Kept as text exactly as received. Conversion to decimal happens in
        /// QueryProductsListener.
        /// </summary>
        public string price;
        public string title;

        public ProductDetail()
        {
        }

        /// <summary>
        /// Like the other classes here, it hides object.ToString and prints each field on its own
        /// line for logging.
        /// </summary>
        public string ToString()
        {
            StringBuilder log = new StringBuilder();
            log.Append("productId: " + productId + "\n");
            log.Append("type: " + type + "\n");
            log.Append("price: " + price + "\n");
            log.Append("title: " + title + "\n");

            return log.ToString();
        }
    }
}
