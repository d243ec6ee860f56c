/*
 * Shows a guide package offer chosen by the guide index stored on the last game result, filling
 * labels, prices and item slots from table data and building a Product for purchase.
 * CreateContents starts it only when that index is nonzero, and Initialize clears the stored
 * index, so a later CreateContents finds zero. A purchase opens a package popup. When its callback
 * carries "RemovePakage", the matching grow entry is dropped from the lobby top menu and this view
 * is removed. Otherwise, Exit through the confirmed close restores the hidden lobby root.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace dalmeTra.BlueMarbleM.Client.UI
{
    public sealed class UIPopupShopGuide : ViewController
    {
        public UIPanel RootPanel;
        public UILabel TimeLabel;
        public UILabel PakageLabel;
        public UILabel PakageDetailLabel;
        public UILabel PriceLabel;
        public UILabel PriceFinalLabel;
        public UILabel DiscountLabel;
        [SerializeField]
        private UIGrid grid;
        public ItemCommon[] ItemInfoArray;
        public GameObject BtnEffectObj;

        [HideInInspector] public UILabel LeftTimeLabel;
        private int LeftTime;
        /// <summary>
        /// Filled by Initialize and SetItemInfo, then handed to the purchase popup and to
        /// analytics.
        /// </summary>
        private Product Product = new Product();
        private UI_PackageListPopup Popup;
        /// <summary>
        /// The guide index copied from the game result before it is cleared; PakageCallBack matches
        /// grow entries against it.
        /// </summary>
        private int GuideIdx;

        /// <summary>
        /// Here and in OnResume, the top menu is kept three depth steps below this panel.
        /// </summary>
        private void Start()
        {
            LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(RootPanel.depth - 3);
        }

        public override void CreateContents()
        {
            AllowBackKey = true;

            var growidx = SingletonGO<UserAccount>.Instance.ThisResultGame.Guide;

            if (growidx != 0)
                Initialize(growidx);
        }

        public override void OnResume()
        {
            LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(RootPanel.depth - 3);
        }

        /// <summary>
        /// Hides the lobby root first; Exit and PakageCallBack both reactivate it. The parameter
        /// selects the table row, while GuideIdx copies the stored value; when called from
        /// CreateContents, the two are the same.
        /// </summary>
        public void Initialize(int guideIdx)
        {
            LobbySceneController.Instance.m_LobbyRootObj.SetActive(false);
            GuideIdx = SingletonGO<UserAccount>.Instance.ThisResultGame.Guide;
            SingletonGO<UserAccount>.Instance.ThisResultGame.Guide = 0;

            var idx = SingletonGO<TableMGR>.Instance.GrowGuideInfoData.FindByIndex(guideIdx);

            // Only GuideType 2 has a package to show; any other type closes the view at once
            // through Exit.
            if (idx.GuideType == 2)
            {
                var data = SingletonGO<TableMGR>.Instance.GuidePackageInfoData.GetGuidePackageDataFromdIdx(idx.GuidePackageIdx);

                Product.ProductIdx = data.ProductIdx;
                Product.SaleType = data.SaleType;
                Product.Discount = data.Discount;
                Product.UseItemCnt = data.UseItemCnt;
                Product.FinalItemCnt = data.FinalUsetemCnt;
                // Items starts empty, and SetItemInfo adds one item per displayed slot.
                Product.Items = new List<Item>();

                SetItemInfo(data);
                return;
            }
            Exit();
        }

        private void SetItemInfo(GuidePackageInfoData.GuidePackageData pakageData)
        {
            List<CGachaPakageInfo> infolist = SingletonGO<TableMGR>.Instance.PackageItemInfoData.FindFromItemIndex(pakageData.ItemIdx);

            PakageLabel.text = StrMGR.Instance.GetString(pakageData.Product_Stridx);

            DiscountLabel.text = pakageData.Discount.ToString();

            // Android and the editor show the price label; other platforms hide it and the
            // discount label, leaving only the final price.
            if (Application.platform == RuntimePlatform.Android || Application.isEditor)
                PriceLabel.text = InAppPurchaseManager.Instance.GetPriceString(Product);
            else
            {
                DiscountLabel.gameObject.SetActive(false);
                PriceLabel.gameObject.SetActive(false);
            }

            PriceFinalLabel.text = InAppPurchaseManager.Instance.GetPriceString(Product, false);

            // Slots past the table's item count are hidden, and table items beyond the slot count
            // are neither shown nor added to Product.Items. Example: with 4 slots and 3 items,
            // slots 0 to 2 are shown and slot 3 is hidden.
            for (int i = 0; i < ItemInfoArray.Length; i++)
            {
                if (i < infolist.Count)
                {
                    ItemInfoArray[i].gameObject.SetActive(true);

                    Item item = new Item();
                    item.ItemIdx = infolist[i].ItemIdx;
                    item.ItemType = infolist[i].ItemType;
                    item.ItemCount = infolist[i].ItemCnt;
                    Product.Items.Add(item);

                    ItemInfoArray[i].Set(infolist[i].ItemType, infolist[i].ItemIdx, infolist[i].ItemCnt);
                }
                else
                {
                    ItemInfoArray[i].gameObject.SetActive(false);
                }
            }

            // Hidden slots change the layout, so the grid is flagged to reposition.
            grid.repositionNow = true;
        }

        protected override void BackButton()
        {
            if (AllowBackKey)
                OnClickClose();
        }

        /// <summary>
        /// Also removes the package popup if one was opened, after reactivating the lobby root and
        /// stopping coroutines.
        /// </summary>
        private void Exit()
        {
            LobbySceneController.Instance.m_LobbyRootObj.SetActive(true);
            StopAllCoroutines();
            if (Popup != null)
                SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(Popup, true);
            SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this, true);
        }

        /// <summary>
        /// Both the back key and the close button ask for confirmation; only OK exits, and cancel
        /// does nothing.
        /// </summary>
        public void OnClickClose()
        {
            UI_CommonPopup.DelOk delOk = () =>
            {
                Exit();
            };

            UI_CommonPopup.DelCancel delCancel = () =>
            {
            };

            var stridx = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 1005);
            SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut(string.Empty, stridx, delOk, delCancel);
            LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(RootPanel.depth - 3);
        }

        public void OnClickPackagePurchase()
        {
            Dictionary<string, object> dic = new Dictionary<string, object>();
            dic.Add("PakageItemList", Product);
           
            // Passes Product under "PakageItemList" and parents the popup to this view;
            // PakageCallBack receives the popup's result.
            Popup = SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(Global.AssetBundlePathes.Ui_Prefab_Popup,
            "UI_PackagePopup", transform, dic, PakageCallBack) as UI_PackageListPopup;


            // The button effect stays off while the popup is open and comes back when the callback
            // receives null.
            BtnEffectObj.SetActive(false);

            UnityHelper.MonoSingleton<AnalyticsManager>.Instance.ShopBuyProductTry(Product);
            // Places the package popup three depth steps below this view's panel.
            Popup.SettingDepth(RootView.GetComponent<UIPanel>().depth - 3);
        }

        private void PakageCallBack(Dictionary<string, object> dic)
        {
            // A null dictionary only re-enables the button effect; a dictionary without
            // "RemovePakage" changes nothing.
            if (dic != null)
            {
                if (dic.ContainsKey("RemovePakage"))
                {
                    // When LeftTimeLabel is null, the lobby grow list is left untouched.
                    if (LeftTimeLabel != null)
                    {
                        LobbyUI_TopMenu lobby = LobbySceneController.Instance.m_LobbyUITopMenu;
                        // Removes the first entry whose growIdx equals GuideIdx, clears the
                        // current entry and has the top menu redo its guide display with
                        // LeftTimeLabel.
                        for (int i = 0; i < lobby.m_GrowdataList.Count; ++i)
                        {
                            if (lobby.m_GrowdataList[i].growIdx == GuideIdx)
                            {
                                lobby.m_GrowdataList.RemoveAt(i);
                                lobby.m_Growdata = null;
                                lobby.ShopGuideSetting(LeftTimeLabel);
                                break;
                            }
                        }
                    }

                    LobbySceneController.Instance.m_LobbyRootObj.SetActive(true);
                    // Removes the view through RemoveViewControllerManual instead of Exit, so
                    // coroutines are not stopped and the Popup field is not removed here.
                    SingletonGO<ViewControllerMGR>.Instance.RemoveViewControllerManual(this);
                }
            }
            else
                BtnEffectObj.SetActive(true);
        }
    }
}
