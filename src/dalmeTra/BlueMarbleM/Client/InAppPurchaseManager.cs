/*
 * Picks a store-specific purchase component for the configured market, then routes product setup,
 * price text and purchases through it. Callers register OnInitializedCallback and
 * OnPurchasedResultCallback, then call Initialize with the product list. They then query prices or
 * call BuyProduct, and results come back through the callbacks. Each request subscribes a private
 * handler on the component, and that handler unsubscribes itself when it fires. In the editor and
 * on the ChinaMarket_MJ market, several steps skip the store and use fixed results or item counts
 * from the game tables.
 */
namespace dalmeTra.BlueMarbleM.Client {
	using System;
	using System.Collections.Generic;
	using System.Text;
	using UnityEngine;
	using UnityEngine.Events;
	using UnityEngine.Purchasing;
	using UnityHelper;
	using dalmeTra.BlueMarbleM.Client.InAppPurchase;



	[Persistent(true)]
	public sealed class InAppPurchaseManager : MonoSingleton<InAppPurchaseManager>
	{

		/// <summary>
		/// Set to true in Start for the editor and ReplayClient. Otherwise it is set by
		/// OnInitialized from the store's success flag.
		/// </summary>
		public bool IsInitialized
		{
			get;
			private set;
		}

		/// <summary>
		/// Table entry for the item in the latest BuyProduct or BuyProductWithOrder call. It is set
		/// before the store is asked, so it is already set when the result callback runs.
		/// </summary>
		public CShopItem CurrentShopItem
		{
			get;
			private set;
		}

		/// <summary>
		/// Created in GenerateInAppPurchaseObject. For market kinds without a case there, such as
		/// ReplayClient, it stays null.
		/// </summary>
		private InAppPurchase.InAppPurchase inAppPurchase;
		public UnityAction<bool, string> OnInitializedCallback;
		public UnityAction<PurchasedResult> OnPurchasedResultCallback;


		/// <summary>
		/// The checks run in order and later ones win. An editor build set to ChinaMarket_MJ or
		/// FacebookGameRoom therefore ends with IsInitialized false.
		/// </summary>
		void Start()
		{
			IsInitialized = false;
			GenerateInAppPurchaseObject();

			if(Application.isEditor)
			{
				IsInitialized = true;
			}

			if ( AppSettings.Instance.MarketKind == AppSettings.eMarketKind.ReplayClient )
				IsInitialized = true;
			
			if ( AppSettings.Instance.MarketKind == AppSettings.eMarketKind.ChinaMarket_MJ)
				IsInitialized = false;

			if ( AppSettings.Instance.MarketKind == AppSettings.eMarketKind.FacebookGameRoom )
				IsInitialized = false;

			Debug.Log("InAppPurchaseManager.Start() : IAP MarketType = " + AppSettings.Instance.MarketKind);
		}

		/// <summary>
		/// Drops caller callbacks before the base teardown, so no listener is held past
		/// destruction.
		/// </summary>
		protected override void OnDestroy()
		{
			Clear();
			base.OnDestroy();
		}


		#region Public functions.

		public void Clear()
		{
			OnInitializedCallback = null;
			OnPurchasedResultCallback = null;
		}

		/// <summary>
		/// A null list logs a warning and returns without raising any callback. An empty list is
		/// logged and passed on.
		/// </summary>
		public void Initialize(List<InAppPurchase.Product> products)
		{
			if (products == null)
			{
				Debug.LogWarning("InAppPurchaseManager.Initialize() : Products is empty!");
				return;
			}

			var sb = new StringBuilder();
			sb.AppendLine("InAppPurchaseManager.Initialize() : Products = ");
			foreach (var product in products)
			{
				var stringbuild = string.Format("[Id] = {0}    " +
				                      "[Title] = {1}    " +
				                      "[Type] = {2}    " +
				                      "[Price] = {3}    " +
				                      "[CurrencyCode] = {4}    ",product.Id,
				                      product.Title,
				                      product.Type,
				                      product.Price,
				                      product.CurrencyCode);
				sb.AppendLine(stringbuild);
			}
			Debug.Log(sb.ToString());

			// ChinaMarket_MJ reports success right after handing over the products, without
			// waiting for the store.
			if ( AppSettings.Instance.MarketKind == AppSettings.eMarketKind.ChinaMarket_MJ )
			{
				inAppPurchase.Initialize(products);
				OnInitialized(true, string.Empty);
				return;
			}

			if (Application.isEditor)
			{
				for (int i = 0; i < products.Count; ++i)
				{
					Debug.LogWarningFormat("ProductId: {0}", products[i].Id);
				}
				OnInitialized(true, string.Empty);
				return;
			}
			
			// The handler is attached before Initialize so a result raised at once is still
			// caught. If the store is already set up, success is reported straight away.
			if (!inAppPurchase.Initialized)
			{
				inAppPurchase.OnInitializedCallback += OnInitialized;
				inAppPurchase.Initialize(products);
			}
			else
				OnInitialized(true, string.Empty);
		}

		public InAppPurchase.Product GetProductById(string productId)
		{
			return inAppPurchase.GetProductById(productId);
		}
		
		/// <summary>
		/// Outside that editor case, the text is the store price for the table's product code.
		/// </summary>
		public string GetPriceString(BlackShopProduct source)
		{
			//In Editor
			if (Application.isEditor && Application.platform == RuntimePlatform.Android)
			{
				if(AppSettings.Instance.CurrentLanguage == AppSettings.eSupportLanguage.kr)
					return SingletonGO<StrMGR>.Instance.GetString(15, 748) + ComUtils.GetComma(source.FinalItemCnt);
				else
					return SingletonGO<StrMGR>.Instance.GetString(15, 749) + ComUtils.GetComma(source.FinalItemCnt);
			}

			return GetPriceString(SingletonGO<TableMGR>.Instance.GetShopProductCode(source.bProductIdx));
		}

		public string GetPriceString(WebResponseShopList.RentalProducts source, int period)
		{
			//In Editor
			if (Application.isEditor && Application.platform == RuntimePlatform.Android)
			{
				// Only periods 1, 7 and 30 map to a count. Any other period shows 0.
				int cash = 0;
				if(period == 1)
					cash = source.UseItemCnt1;
				else if(period == 7)
					cash = source.UseItemCnt2;
				else if(period == 30)
					cash = source.UseItemCnt3;
				if(AppSettings.Instance.CurrentLanguage == AppSettings.eSupportLanguage.kr)
					return SingletonGO<StrMGR>.Instance.GetString(15, 748) + ComUtils.GetComma(cash);
				else
					return SingletonGO<StrMGR>.Instance.GetString(15, 749) + ComUtils.GetComma(cash);
			}

			return GetPriceString(SingletonGO<TableMGR>.Instance.GetShopProductCode(source.ItemIdx));
		}

		/// <summary>
		/// This overload needs only Application.isEditor, unlike the two above. Note that sale true
		/// shows UseItemCnt and false shows FinalUsetemCnt.
		/// </summary>
		public string GetPriceString(GuidePackageInfoData.GuidePackageData source, bool sale = false)
		{
			//In Editor
			if (Application.isEditor)
			{
				if(AppSettings.Instance.CurrentLanguage == AppSettings.eSupportLanguage.kr)
					return string.Format("{0}{1}", SingletonGO<StrMGR>.Instance.GetString(15, 748),ComUtils.GetComma(sale ? source.UseItemCnt : source.FinalUsetemCnt));
				else
					return string.Format("{0}{1}", SingletonGO<StrMGR>.Instance.GetString(15, 749),ComUtils.GetComma(sale ? source.UseItemCnt : source.FinalUsetemCnt));
			}

			return GetPriceString(SingletonGO<TableMGR>.Instance.GetShopProductCode(source.ProductIdx));
		}

		/// <summary>
		/// A null source logs an error and returns an empty string.
		/// </summary>
		public string GetPriceString(global::Product source, bool sale = false)
		{
			if (source == null)
			{
				Debug.LogError("InAppPurchaseManager.GetPriceString() : product info object is NULL!");
				return string.Empty;
			}

			var res = string.Empty;
			// Uses table item counts instead of store prices. The symbol is string entry 15/748,
			// or 15/749 on ChinaMarket_MJ.
			if ( Application.isEditor || AppSettings.Instance.MarketKind == AppSettings.eMarketKind.ChinaMarket_MJ)
			{
				var cash = sale ? source.UseItemCnt : source.FinalItemCnt;
				if (sale)
				{
					// Turns the discounted count back into the pre-discount amount. For example,
					// FinalItemCnt 9000 with Discount 10 gives 9000 / 0.9 = 10000.
					var price = source.FinalItemCnt * (1d / (1d - (source.Discount * 0.01d)));
					cash = (int)price;
				}

				var symbol = SingletonGO<StrMGR>.Instance.GetString(15, 748);
				if ( AppSettings.Instance.MarketKind == AppSettings.eMarketKind.ChinaMarket_MJ)
					symbol = SingletonGO<StrMGR>.Instance.GetString(15, 749);
				var comma = ComUtils.GetComma(ComUtils.SaleCashPrice(cash));
				res = string.Format("{0}{1}", symbol, comma);
				Debug.LogFormat("InAppPurchaseManager.GetPriceString() : InEditor - [ProductIndex] = {0}" + Environment.NewLine +
				                "[Price] = {1}" + Environment.NewLine +
				                "[isSale] = {2}" + Environment.NewLine +
				                "[CurrencySymbol] = {3}" + Environment.NewLine +
				                "[Comma] = {4}", source.ProductIdx, cash, sale, symbol, comma);
			}
			else
			{
				// Without a sale, the store's own price string is shown unchanged, except for KRW
				// handling.
				var packageId = SingletonGO<TableMGR>.Instance.GetShopProductCode(source.ProductIdx);

				if (!sale)
				{
					res = this.GetPriceString(packageId);
					Debug.LogFormat("InAppPurchaseManager.GetPriceString() [InApplication] : Not Sale - [ProductIndex] = {0}" + Environment.NewLine +
					                "[Price] = {1}", source.ProductIdx, res);
				}
				else
				{
					var product = inAppPurchase.GetProductById(packageId);

					int cash;
					string symbol;
					string comma;

					if (null != product)
					{
						// Applies the same back-calculation as above to the store's numeric price,
						// then truncates toward zero.
						var price = GetPrice(packageId) * (1d / (1d - (source.Discount * 0.01d)));
						cash = (int)price;
						symbol = SingletonGO<StrMGR>.Instance.GetString(15, 749);

						// The symbol starts as entry 15/749. A currency found in the table uses
						// its CurrencyString, and KRW always uses entry 15/748.
						var info = SingletonGO<TableMGR>.Instance.CurrencyCodeData.FindFromCurrencyCode(product.CurrencyCode);
						if (null != info)
						{
							if (product.CurrencyCode.Equals("KRW"))
								symbol = SingletonGO<StrMGR>.Instance.GetString(15, 748);
							else
								symbol = info.CurrencyString;
						}
						else
						{
							// THB becomes ฿ only when the language is Thai. Any other unlisted
							// currency keeps entry 15/749.
							if (product.CurrencyCode.Equals("KRW"))
								symbol = SingletonGO<StrMGR>.Instance.GetString(15, 748);
							else if (product.CurrencyCode.Equals("THB") && AppSettings.Instance.CurrentLanguage == AppSettings.eSupportLanguage.th)
								symbol = "฿";
						}
                        
						comma = ComUtils.GetComma(cash);
						res = string.Format("{0}{1}", symbol, comma);
					}
					else
					{
						// This path runs when the store has no product for the code. It falls back
						// to table counts and chooses ฿ by ServiceTarget rather than by language.
						cash = sale ? source.UseItemCnt : source.FinalItemCnt;
						if (sale)
						{
							var price = source.FinalItemCnt * (1d / (1d - (source.Discount * 0.01d)));
							cash = (int)price;
						}

						symbol = AppSettings.Instance.ServiceTarget == AppSettings.eServiceTarget.Thailand ? "฿" : SingletonGO<StrMGR>.Instance.GetString(15, 748);
						comma = ComUtils.GetComma(cash);
						res = string.Format("{0}{1}", symbol, comma);
					}

					Debug.LogFormat("InAppPurchaseManager.GetPriceString() : Sale - [ProductIndex] = {0}" + Environment.NewLine +
					                "[ExistIapProduct] = {1}" + Environment.NewLine +
					                "[Price] = {2}" + Environment.NewLine +
					                "[CurrencySymbol] = {3}" + Environment.NewLine +
					                "[Comma] = {4}", source.ProductIdx, (null != product) ? true : false, cash, symbol, comma);
				}
			}

			return res;
		}

		/// <summary>
		/// Null or empty input gives an empty string. Otherwise every "THB" becomes ฿.
		/// </summary>
		public string ReplaceTHB(string priceinfo)
		{

			if (!string.IsNullOrEmpty(priceinfo))
			{
				return priceinfo.Replace("THB", "฿");
			}

			return string.Empty;
		}
		
		/// <summary>
		/// Returns an empty string for an unknown product. For KRW it drops the first character of
		/// the store text and prefixes entry 15/748.
		/// </summary>
		private string GetPriceString(string productId)
		{
			var product = inAppPurchase.GetProductById(productId);
			if (null != product)
			{
				if (product.CurrencyCode.Equals("KRW"))
				{
					string symbol = SingletonGO<StrMGR>.Instance.GetString(15, 748);
					string price = product.PriceString.Remove(0, 1);
					return string.Format("{0}{1}", symbol, price);
				}
				else
					return product.PriceString;
			}
			return string.Empty;
		}
		

		/// <summary>
		/// An unknown product gives 0, so a sale price built from it would also be 0.
		/// </summary>
		public double GetPrice(string productId)
		{
			double price = 0;
			var product = GetProductById(productId);
			if (null != product)
			{
				price = (double)product.Price;
			}
			return price;
		}

		/// <summary>
		/// In the editor, no store is contacted. A successful result is built at once and passed
		/// through the normal result handler.
		/// </summary>
		public void BuyProduct(int productIdx)
		{
			CurrentShopItem = SingletonGO<TableMGR>.Instance.GetShopItem(productIdx);
			var packageId = SingletonGO<TableMGR>.Instance.GetShopProductCode(productIdx);

			if (Application.isEditor)
			{
				OnPurchasedResult(new PurchasedResult { ProductId = packageId, Success = true });
			}
			else
			{
				// Added for each purchase and removed by OnPurchasedResult, so each result is
				// forwarded once.
				inAppPurchase.OnPurchasedResultCallback += OnPurchasedResult;
				inAppPurchase.BuyProduct(packageId);
			}
		}

		/// <summary>
		/// Only ChinaMarket_MJ starts a purchase here. On other markets, only CurrentShopItem
		/// changes and no callback is raised.
		/// </summary>
		public void BuyProductWithOrder(int productIdx, int orderIdx, string productName, int nMoney)
		{
			CurrentShopItem = SingletonGO<TableMGR>.Instance.GetShopItem(productIdx);
			var packageId = SingletonGO<TableMGR>.Instance.GetShopProductCode(productIdx);

			if ( AppSettings.Instance.MarketKind == AppSettings.eMarketKind.ChinaMarket_MJ )
			{
				inAppPurchase.OnPurchasedResultCallback += OnPurchasedResult;
				inAppPurchase.BuyProductWithOrder(packageId, orderIdx, productName, nMoney);
			}
		}

		#endregion

		#region Private functions.

		/// <summary>
		/// The component sits on a child object, so it is destroyed together with this manager.
		/// </summary>
		private void GenerateInAppPurchaseObject()
		{
			// In-App-Purchasing Component...
			var go = new GameObject();
			go.SetParent(transform);

			switch (AppSettings.Instance.MarketKind)
			{
				case AppSettings.eMarketKind.GooglePlayStore:
					inAppPurchase = go.AddComponent<GoogleInAppPurchase>();
					go.SetName("GoogleInAppPurchase");
					break;

				case AppSettings.eMarketKind.OneStore:
					inAppPurchase = go.AddComponent<InAppPurchaseOneStore>();
					go.SetName("InAppPurchaseOneStore");
					break;

				case AppSettings.eMarketKind.Appstore:
					inAppPurchase = go.AddComponent<AppleInAppPurchase>();
					go.SetName("AppleInAppPurchase");
					break;

				case AppSettings.eMarketKind.FacebookGameRoom:
					inAppPurchase = go.AddComponent<FacebookInAppPurchase>();
					go.SetName("FaceBookInAppPurchase");
					break;

				case AppSettings.eMarketKind.ChinaMarket_MJ:
					inAppPurchase = go.AddComponent<InAppPurchaseMJ>();
					go.SetName("InAppPurchaseMJ");
					break;
			}
		}

		/// <summary>
		/// Removing the handler keeps a later Initialize call from subscribing a second copy.
		/// </summary>
		private void OnInitialized(bool success, string message)
		{
			Debug.LogFormat("InAppPurchaseManager.OnInitialized() : [success] = {0}, message = {1}", success, message);

			IsInitialized = success;

			inAppPurchase.OnInitializedCallback -= OnInitialized;

			if (null != OnInitializedCallback)
				OnInitializedCallback(success, message);
		}

		/// <summary>
		/// Unsubscribes first, so a repeated store event after this one is not forwarded. If no
		/// caller callback is set, the result is dropped.
		/// </summary>
		private void OnPurchasedResult(PurchasedResult result)
		{
			inAppPurchase.OnPurchasedResultCallback -= OnPurchasedResult;

			if (null != OnPurchasedResultCallback)
			{
				// Reads currentBuildSettings.market, not MarketKind as the rest of the class does.
				switch (AppSettings.Instance.currentBuildSettings.market)
				{
					case AppSettings.eMarketKind.Appstore:
					case AppSettings.eMarketKind.GooglePlayStore:
					case AppSettings.eMarketKind.FacebookGameRoom:
					case AppSettings.eMarketKind.OneStore:
					case AppSettings.eMarketKind.ChinaMarket_MJ:
						// Failures get a caller-facing message: entry 15/846 for a user cancel,
						// and 15/847 for any other reason.
						if (!result.Success)
						{
							if (result.PurchaseFailureReason == PurchaseFailureReason.UserCancelled)
								result.Error = SingletonGO<StrMGR>.Instance.GetString(15, 846);
							else
								result.Error = SingletonGO<StrMGR>.Instance.GetString(15, 847);
						}
						break;
				}

				OnPurchasedResultCallback(result);
			}
		}
		#endregion
	}
}
