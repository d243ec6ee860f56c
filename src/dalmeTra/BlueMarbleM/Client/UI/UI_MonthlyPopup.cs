/*
 * Popup for a monthly product. CreateContents takes the product from the Intent, and SetItemInfo
 * fills the price and reward labels from the shop tables and picks artwork by rarity. Buying runs
 * in three stages: WebRequest.PaymentStart on the server, the store purchase through
 * InAppPurchaseManager, then completion in ResponseBuyMonthly. A successful purchase sets
 * m_MonthlyPurchase and closes the popup. DestroyContents then passes that flag back through
 * IntentReturn.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace dalmeTra.BlueMarbleM.Client.UI
{
    public sealed class UI_MonthlyPopup : ViewController
    {
        /// <summary>
        /// Widgets for the total package card. GrageBGList holds one background per rarity: index 0
        /// rare, 1 epic, 2 no grade.
        /// </summary>
        [Serializable]
        public class FixedItemInfo
        {
            public UITexture IconTexture;
            public UISprite Title;
            public List<UISprite> GrageBGList;
        }

        public List<UILabel> m_MenuLabel;

        public GameObject m_RightOfDefenseObj;

        public FixedItemInfo m_TotalDailyPackage;
        public UITexture m_DailyIcon;
        public UILabel m_Bonus;

        private Product m_Monthly;
        /// <summary>
        /// Set only on a completed purchase and read by DestroyContents.
        /// </summary>
        private bool m_MonthlyPurchase = false;

        private CFixedItem m_FixedItem;
        private CFixedItem m_DailyFixedItem;

        private void Start()
        {
            // Keeps the lobby top menu two depth steps below this popup's panel. The same call
            // follows each result popup in the purchase flow.
            LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth((RootView.GetComponent<UIPanel>().depth - 2));
        }

        public override void CreateContents()
        {
            AllowBackKey = true;

            // Intent is consumed and cleared. SetItemInfo then reads m_Monthly without a check, so
            // whoever opens the popup must supply MonthlyProduct.
            if (Intent != null)
            {
                if (Intent.ContainsKey("MonthlyProduct"))
                {
                    m_Monthly = Intent["MonthlyProduct"] as Product;
                    m_MenuLabel[0].text = InAppPurchaseManager.Instance.GetPriceString(m_Monthly);
                }
                Intent = null;
            }

            SetItemInfo();
        }

        private void SetItemInfo()
        {
            // A row with GiveType MONTHLY is the one-time grant, and any other row is the daily
            // grant. If several rows match one kind, the last one is kept.
            List<CFixedItem> data = SingletonGO<TableMGR>.Instance.ShopFixedItemData.FindFromProductIdx(m_Monthly.ProductIdx);
            for (int i = 0; i < data.Count; i++)
            {
                if (data[i].GiveType == (int)ShopMGR.FixedItemType.MONTHLY)
                    m_FixedItem = data[i];
                else
                    m_DailyFixedItem = data[i];
            }


            var shopInfo = SingletonGO<TableMGR>.Instance.ShopGoodsData.FindFromProductIdx(m_Monthly.ProductIdx);
            // The total reward is the one-time amount plus the daily amount for each give day,
            // e.g. 300 + 30 × 100 = 3,300.
            var bonus = m_FixedItem.ItemCnt + (shopInfo.GiveDay * m_DailyFixedItem.ItemCnt);
            // m_MenuLabel needs at least eight entries: price, day count, then the one-time, daily
            // and total amounts, each in two formats.
            m_MenuLabel[1].text = String.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 578), shopInfo.GiveDay);
            m_MenuLabel[2].text = string.Format("{0} {1}", ComUtils.GetComma(m_FixedItem.ItemCnt), SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 179));
            m_MenuLabel[3].text = string.Format("+{0}", ComUtils.GetComma(m_FixedItem.ItemCnt));
            m_MenuLabel[4].text = string.Format("{0} {1}", ComUtils.GetComma(m_DailyFixedItem.ItemCnt), SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 179));
            m_MenuLabel[5].text = string.Format("x{0}", ComUtils.GetComma(m_DailyFixedItem.ItemCnt));
            m_MenuLabel[6].text = string.Format("{0} {1} {2}", SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 950), ComUtils.GetComma(bonus), SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 179));
            m_MenuLabel[7].text = string.Format("x{0}", ComUtils.GetComma(bonus));


            var resourceShopInfo = SingletonGO<TableMGR>.Instance.ResourceShopInfoData.FindFromResourceIndex(m_Monthly.ProductIdx);
            // The icon is set only when the resource shop row exists; otherwise it is left
            // unchanged.
            if (resourceShopInfo != null)
                m_TotalDailyPackage.IconTexture.mainTexture = ComUtils.AssetBundles.GetItemIcon<Texture>(resourceShopInfo.IconSpriteName);


            // Each listed rarity turns on its own background, title sprite, daily icon and bonus
            // text. Any other rarity leaves all of them unchanged.
            switch(m_Monthly.Rarity)
            {
                case (int)Global.ItemGrade.Rare:
                    m_TotalDailyPackage.GrageBGList[0].gameObject.SetActive(true);
                    m_TotalDailyPackage.Title.spriteName = "txt_shop_30daily_pack";
                    m_DailyIcon.mainTexture = ComUtils.AssetBundles.GetItemIcon<Texture>("shop_ruby_03");
                    m_Bonus.text = "300";
                    break;
                case (int)Global.ItemGrade.Epic:
                    m_TotalDailyPackage.GrageBGList[1].gameObject.SetActive(true);
                    m_TotalDailyPackage.Title.spriteName = "txt_shop_15daily_pack";
                    m_DailyIcon.mainTexture = ComUtils.AssetBundles.GetItemIcon<Texture>("shop_ruby_02");
                    m_Bonus.text = "250";
                    break;
                case (int)Global.ItemGrade.NoGrade:
                    m_TotalDailyPackage.GrageBGList[2].gameObject.SetActive(true);
                    m_TotalDailyPackage.Title.spriteName = "txt_shop_7daily_pack";
                    m_DailyIcon.mainTexture = ComUtils.AssetBundles.GetItemIcon<Texture>("shop_ruby_01");
                    m_Bonus.text = "180";
                    break;
            }
        }

        public override void DestroyContents()
        {
            // Only a successful purchase is reported back; otherwise IntentReturn is not assigned
            // here.
            if(m_MonthlyPurchase)
            {
                Dictionary<string, object> data = new Dictionary<string, object>();
                data.Add("MonthlyPurchase", m_MonthlyPurchase);
                IntentReturn = data;
            }
        }

        protected override void BackButton()
        {
            // AllowBackKey is false while a purchase is in flight, so during that time the back
            // key does nothing.
            if(AllowBackKey)
                SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this);
        }

        public void OnClickPurchase()
        {
            // An empty product code stops the purchase before any server call.
            string productCode = SingletonGO<TableMGR>.Instance.GetShopProductCode(m_Monthly.ProductIdx);
            if(!String.IsNullOrEmpty(productCode))
            {
                // Runs after the server opens a payment. A failed response does nothing, and
                // paymentIdx ties the store purchase to that server record.
                UnityAction<WebResponse.ResponseData> paymentCallback = (response) =>
                {
                    if(response.Success)
                    {
                        int paymentIdx = response.GetValue<int>("paymentIdx");
                        // Blocks the back key and all UI input and shows an indicator until the
                        // store result arrives. Each result handler below undoes all three first.
                        AllowBackKey = false;
                        UICamera.ignoreAllEvents = true;
                        SingletonGO<ViewControllerMGR>.Instance.ShowRequestIndicator(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 79));
                        // Outside the editor on this market kind, the order-based purchase is
                        // used, and success only needs the player to confirm a popup. Elsewhere,
                        // the store receipt is sent to the server.
                        if (!Application.isEditor && AppSettings.Instance.MarketKind == AppSettings.eMarketKind.ChinaMarket_MJ)
                        {
                            // The result handler is assigned before the purchase call so it is in
                            // place when the store reports back.
                            InAppPurchaseManager.Instance.OnPurchasedResultCallback = (result) =>
                            {
                                AllowBackKey = true;
                                UICamera.ignoreAllEvents = false;
                                SingletonGO<ViewControllerMGR>.Instance.StopRequestIndicator();
                                if (result.Success)
                                {
                                    UI_CommonPopup.DelOk delOk = () =>
                                    {
                                        // ResponseBuyMonthly treats a null response as success on
                                        // this market kind.
                                        ResponseBuyMonthly(null);
                                    };
                                    SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut(string.Empty, SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 186), delOk);
                                    LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth((RootView.GetComponent<UIPanel>().depth - 2));
                                }
                                else
                                {
                                    UI_CommonPopup.DelOk delOk = () =>
                                    {
                                    };
                                    SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut(string.Empty, result.Error, delOk);
                                    LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth((RootView.GetComponent<UIPanel>().depth - 2));
                                }
                            };
                            InAppPurchaseManager.Instance.BuyProductWithOrder(m_Monthly.ProductIdx, paymentIdx, SingletonGO<StrMGR>.Instance.GetString(m_Monthly.ProductNameIdx), m_Monthly.FinalItemCnt);
                        }
                        else
                        {
                            InAppPurchaseManager.Instance.OnPurchasedResultCallback = (result) =>
                            {
                                AllowBackKey = true;
                                UICamera.ignoreAllEvents = false;
                                SingletonGO<ViewControllerMGR>.Instance.StopRequestIndicator();
                                if (result.Success)
                                {
                                    // The receipt and signature go to the server with paymentIdx,
                                    // and ResponseBuyMonthly handles the answer.
                                    WebRequest.PaymentComplete(paymentIdx, result.Receipt, result.Signature, m_Monthly, ResponseBuyMonthly);
                                }
                                else
                                {
                                    UI_CommonPopup.DelOk delOk = () =>
                                    {
                                    };
                                    SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut(string.Empty, result.Error, delOk);
                                    LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth((RootView.GetComponent<UIPanel>().depth - 2));
                                }
                            };

                            InAppPurchaseManager.Instance.BuyProduct(m_Monthly.ProductIdx);
                        }
                    }
                };


                // Starts the chain: the server answers first, then the store purchase begins
                // inside paymentCallback.
                WebRequest.PaymentStart(m_Monthly.ProductIdx, m_Monthly.SaleType, paymentCallback);
            }
        }

        private void ResponseBuyMonthly(WebResponse.ResponseData response)
        {
            // A null response counts as success only on this market kind. Elsewhere only a
            // successful server response is acted on, and a failed one is ignored.
            if(AppSettings.Instance.MarketKind == AppSettings.eMarketKind.ChinaMarket_MJ && response == null)
            {
                m_MonthlyPurchase = true;
                // The flag is set before closing so DestroyContents can return it.
                BackButton();
                SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 580), 0, Global.ToastType.toast_default);
            }
            else if (response.Success)
            {
                m_MonthlyPurchase = true;
                BackButton();
                SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 580), 0, Global.ToastType.toast_default);
            }
        }

        /// <summary>
        /// Hides the panel held in m_RightOfDefenseObj; OnClickOnPopup shows it again.
        /// </summary>
        public void OnClickOffPopup()
        {
            m_RightOfDefenseObj.SetActive(false);
        }

        public void OnClickOnPopup()
        {
            m_RightOfDefenseObj.SetActive(true);
        }
    }
}
