using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

namespace dalmeTra.BlueMarbleM.Client.InAppPurchase
{
    /// <summary>
    /// 페이스북 In App Purchase 구매
    /// </summary>
    public sealed class FacebookInAppPurchase : InAppPurchase
    {
        #region Facebook In App Purchaese Elements
		[Serializable]
        public class FaceBookAPPPurchases
        {
			public  string 	purchase_token;
			public  string 	product_id;
			public  string 	app_id;
            /// <summary>
            /// Held as a 32-bit int, so a purchase time larger than int.MaxValue cannot be stored
            /// in this field.
            /// </summary>
            public  int 	purchase_time;
			public  string 	payment_id;
			public  bool 	consumed;
			public  string 	signed_request;
			public  string 	payment_action_type;
		}


        /// <summary>
        /// Paging...
        /// </summary>
        [Serializable]
        public class Paging
        {
            /// <summary>
            /// Holds the before and after cursors of one page in a paged list response.
            /// </summary>
            [Serializable]
            public class Cursor
            {
                public string before;
                public string after;
            }

            public Cursor cursors;
            public string next;
            public string previous;
        }

        /// <summary>
        /// 소모품...?!
        /// </summary>
        [Serializable]
        public class FaceBookconsumed
        {
            public string product_id;
            public string purchase_token;
            public bool consumed;
        }

        /// <summary>
        /// 페이스북에서 만든 Products 정보
        /// </summary>
        [Serializable]
        public class FaceBookProduct
        {
            public string title;
            public string product_id;
            public string product_type;
            public string description;
            public string price;
            /// <summary>
            /// Price in hundredths of the currency unit, for example 199 for a price of 1.99.
            /// </summary>
            public int price_amount_cents;
            public string price_currency_code;
        }

        [Serializable]
		public class FaceBookPurchaseResponse
		{
            //결재 취소 여부.
            public bool cancelled;
			
            //구매내역을 필요한 경우, 확인가능한 ID.
            //facebook의 구매가 불가능한 경우에 필요함. O NULL
			public string payment_id;
			
            //구매 금액
            //O NULL
			public string amount;
			
            //페이스북 에셋 페이지에서 생성한 앱의 ID
            //재생(sender)과 수취(recipient)에서 앱으로 식별 가능
			public string app_id;

            //구매에 사용한 통화. ISO 4217
            //O NULL
            public string currency;
			
            //facebook과 client가 상호 인증할 수 있는 경우, 보완은 client측에서 정보를 전송하는 방식.
            //YES
            public string developer_payload;

            //상품 구매 결과. 
            //0 : 성공
            //1006 : 오류 발생
            //1007 : 상품 미발견...
            //YES
            public string error_code;

            //error_code가 0이 아닌 경우, 오류 메세지 반환.
            //NULL
            public string error_message;

            //구매한 상품의 웹에서만 사용되는 ID....---> 제품(Product) ID
            public string product_id;

            //상품을 구매한 시간..? 구매서명만료 시간?
            //YES
            public string purchase_time;

            //구매 토큰...
            //YES
            public string purchase_token;

            //구매 수량...
            public string quantity;

            //다이얼로그 요청 식별 증명.
            public string request_id;

            //상품 구매 확인 상태.
            public string status;

            //서명.
            //NULL
            public string signed_request;

            //??? 다이얼로그 요청 증명.
            //NULL
            public string callback_id;

            /// <summary>
            /// Success is only an exact "0" in error_code. A null, empty or any other code counts
            /// as failure.
            /// </summary>
            public bool IsSuccess
            {
                get { return this.error_code == "0" ? true : false; }
            }

        }

        #endregion
        //페이스북 인 앱 구매 리스트(js...)
        public List<FaceBookProduct> ProductList = new List<FaceBookProduct>();

        /// <summary>
        /// 현재 구매 하는 ProductId
        /// </summary>
        /// <value>The product identifier.</value>
        public string ProductId { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="FacebookInAppPurchase"/> class.
        /// </summary>
        public FacebookInAppPurchase()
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

            // Initialized is set before the product list is filled. A lookup made straight after
            // this call can therefore find an empty ProductList.
            Initialized = true;
            //모두 Products를 받아온다.
            GetProducts();
            Debug.Log("FacebookInAppPurchase.Initialize() : UnityPurchasing initialize.");
        }

        private void GetProducts()
        {
        }

        private void NextPage(string query)
        {
        }

        /// <summary>
        /// Product를 Ids로 얻기..
        /// </summary>
        /// <returns>The product by identifier.</returns>
        /// <param name="productId">Product identifier.</param>
        public override Product GetProductById(string productId)
        {
            Debug.Log("ProductId ==> " + productId);

            Product prop = null;
            // Contains makes this a substring match that returns the first hit. For example, "gem"
            // also matches "gem_pack_10", so ids that share a prefix can resolve to the wrong
            // product. An entry whose product_id is null throws here.
            var product = this.ProductList.Find(item => (item.product_id.Contains(productId)));
            if (product != null)
            {
                prop = new Product();
                prop.Title = product.title;
                prop.Id = product.product_id;
                // The numeric price is always 0 for this store, so callers must use PriceString to
                // show a price.
                prop.Price = System.Convert.ToDecimal(0);
                prop.PriceString = product.price;
                prop.Description = product.description;
                // Every product found here is reported as Consumable, whatever product_type says.
                prop.Type = Client.InAppPurchase.ProductType.Consumable;
                prop.CurrencyCode = product.price_currency_code;
            }

            // Returns null when nothing matches. Unlike the other stores, there is no fallback to
            // the base class.
            return prop;
        }

        /// <summary>
        /// In-App Purchases Product 구매.
        /// </summary>
        /// <param name="productId">Product identifier.</param>
        public override void BuyProduct(string productId)
		{
		}

        /// <summary>
        /// Ons the purchase success.
        /// </summary>
        /// <param name="purchaseToken">Purchase token.</param>
        /// <param name="receipt">Receipt.</param>
        private void OnPurchaseSuccess(string purchaseToken, string receipt)
        {
            return;
        }

        /// <summary>
        /// Ons the purchase failed.
        /// </summary>
        /// <param name="error">Error.</param>
        /// <param name="reason">Reason.</param>
        private void OnPurchaseFailed(string error, PurchaseFailureReason reason)
        {
            // This path does not check OnPurchasedResultCallback for null before invoking it.
            // ProductId is whatever the current purchase last set.
            PurchasedResult result = new PurchasedResult();
            result.Success = false;
            result.Receipt = string.Empty;
            result.TransactionID = string.Empty;
            result.ProductId = ProductId;
            result.Error = error;
            result.PurchaseFailureReason = reason;
            OnPurchasedResultCallback(result);
        }

        /// <summary>
        /// 결제가...복구 되었는지!!????
        /// </summary>
        /// <param name="success">If set to <c>true</c> success.</param>
        private void OnTransactionsRestored(bool success)
        {
            Debug.Log("Transactions restored. ==> " + success);
        }
        #endregion

        #region IStoreListener Implements

        /// <summary>
        /// In-App Purchases 초기화 실패.
        /// </summary>
        public void OnInitializeFailed()
        {

            // Clears Initialized so that a later Initialize call is not skipped by its early
            // return.
            Initialized = false;
            // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.

            if (OnInitializedCallback != null)
                OnInitializedCallback(false, "OnInitializeFailed");
        }

        /// <summary>
        /// In App Purchase 프로세스
        /// </summary>
        public void ProcessPurchase()
        {
            // Unity recommends the server side validation Procedure.
            // Through CloudValidation or Receipt Server Side

            if (OnPurchasedResultCallback != null)
            {
                // Only Success is set here. Receipt, TransactionID and ProductId are left at their
                // default values.
                PurchasedResult result = new PurchasedResult();
                result.Success = true;
                OnPurchasedResultCallback(result);
            }
        }
        #endregion
    }
}
