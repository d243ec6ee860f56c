/*
 * Keeps its own copy of the products passed at initialization and answers lookups from that copy.
 * Purchases go through BuyProductWithOrder, which builds an order id and an amount string and
 * passes them, with the purchase callback, to native code. BuyProduct does nothing here.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using Facebook.MiniJSON;

namespace dalmeTra.BlueMarbleM.Client.InAppPurchase
{
    /// <summary>
    /// 미지 인 앱 구매
    /// </summary>

    public sealed class InAppPurchaseMJ : InAppPurchase
    {
        private List<Product> curProducts = new List<Product>();
        /// <summary>
        /// Initializes a new instance of the <see cref="InAppPurchaseMJ"/> class.
        /// </summary>
        public InAppPurchaseMJ()
        {

        }

        #region IAPS Implements
        /// <summary>
        /// In-App Purchaes 초기화...
        /// </summary>
        /// <param name="products">Products.</param>
        public override void Initialize(List<Product> products)
        {
            // A second call keeps the first product list and ignores the new one.
            if (Initialized == true)
                return;

            // The list is cleared before copying, so later changes to the caller's list do not
            // reach lookups. A null list throws here, before Initialized is set.
            curProducts.Clear();
            foreach (var item in products)
            {
                curProducts.Add(item);
            }
            
            Initialized = true;
        }

        /// <summary>
        /// In-App Purchases Product 구매.
        /// </summary>
        /// <param name="productId">Product identifier.</param>
        public override void BuyProduct(string productId)
        {
        }

        public override void BuyProductWithOrder(string productId, int orderIdx, string productName, int nMoney)
        {
            // Joins a fixed leading 1, the user id and the order index with underscores. For
            // example, user 42 and order 7 give "1_42_7".
            string strOrderId = "1" + "_" + SingletonGO<UserAccount>.Instance.UserInfo.UserId.ToString() + "_" + orderIdx.ToString();
            // The amount is scaled by 100, so an nMoney of 5 becomes "500".
            string strMoney = (nMoney * 100).ToString();
            string strProp = productName;
            string strOr = orderIdx.ToString();
            string strPId = productId;

            Debug.Log("InAppPurchaseMJ::BuyProductWithOrder produceId" + productId + ", orderIdx:" + orderIdx + ", strMoney:" + strMoney + ", strProp=" + strProp);

            // The listener gets the product, order id, amount and callback before the native
            // payment call starts.
            NativeListener.instance.setMJPurchase(productId, strOrderId, strMoney);
            NativeListener.OnPurchasedResultCallback = OnPurchasedResultCallback;
            NativeBinding.MJPayment(strOrderId, strMoney, strProp, strOr, strPId);
        }

        /// <summary>
        /// Product를 Ids로 얻기..
        /// </summary>
        /// <returns>The product by identifier.</returns>
        /// <param name="productId">Product identifier.</param>
        public override Product GetProductById(string productId)
        {
            Debug.Log("InAppPurchaseMJ::GetProductById produceId" + productId);
            // Matching is exact and case-sensitive. An unknown id, or any id before Initialize,
            // yields null.
            Product prop = curProducts.Find(x => (x.Id == productId));
            Debug.Log("InAppPurchaseMJ::GetProductById produceId" + productId +  " product :" + (prop == null ? "null" : "not null"));
            if (prop != null)
            {
                return prop;
            }
            else
                return null;
        }
        #endregion
    }
}
