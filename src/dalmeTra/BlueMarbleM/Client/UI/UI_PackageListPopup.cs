/*
 * Shop popup for a single package product. CreateContents reads the Product passed in the Intent
 * and fills the name, rarity colour, sale info, discount, badge and prices; SetPakageList feeds
 * the product's item list to a recycling scroll. OnClickPurchase takes one of two routes: a
 * payment flow through the in-app purchase manager when the product has a store code, or a direct
 * shop request otherwise. Both routes end in ResponseBuyPackage, which shows the received rewards,
 * refreshes user info and closes the popup. When the server reports the package can no longer be
 * bought, DestroyContents returns it to the caller under RemovePakage.
 */
using static dalmeTra.BlueMarbleM.Client.Global;
using dalmeTra.BlueMarbleM.Client.InAppPurchase;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace dalmeTra.BlueMarbleM.Client.UI
{
    public sealed class UI_PackageListPopup : ViewController
    {
        /// <summary>
        /// 좌상단 상품 라벨
        /// </summary>
        public List<UILabel> m_MenuLabel;
        public UITexture m_ItemTexture;

        /// <summary>
        /// 우측 상단 라벨 (New, Hot)
        /// </summary>
        public UILabel m_Label;
        public UILabel m_DisCount;
        public UILabel m_Cost;
        public UILabel m_FinalCost;
        public GameObject m_RightofDefenseObj;
        public UILabel m_name;
        public UILabel m_info;

        public GameObject m_spriteNew;

        public UIRecycleListScroll RecycleScroll;

        /// <summary>
        /// Product read from the Intent in CreateContents. SetPakageList, OnClickPurchase and
        /// ResponseBuyPackage all read it after that.
        /// </summary>
        private Product Pakage;

        /// <summary>
        /// Set by ResponseBuyPackage when the bought package is no longer purchasable;
        /// DestroyContents checks it.
        /// </summary>
        private bool IsRemove;
        /// <summary>
        /// Top-menu depth stored by SettingDepth and re-applied after purchase result popups are
        /// created.
        /// </summary>
        private int DepthNum;

        /// <summary>
        /// Records the depth and applies it to the lobby top menu at once.
        /// </summary>
        public void SettingDepth(int depth)
        {
            DepthNum = depth;
            LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(DepthNum);
        }

        private void Start()
        {
            // The fixed menu labels are set from the string table when the popup starts.
            m_MenuLabel[0].text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 573); //"상품"
            m_MenuLabel[1].text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 25);  //"상세 정보"
            m_MenuLabel[2].text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 15);
        }

        
        public override void CreateContents()
        {
            //상품 데이터 가져와서 출력하기.
            AllowBackKey = true;

            // Without an Intent, the popup keeps its prefab contents.
            if (Intent != null)
            {
                if (Intent.ContainsKey("PakageItemList"))
                {
                    Pakage = Intent["PakageItemList"] as Product;
                    SetPakageList(Pakage);
                }
                m_name.text = SingletonGO<StrMGR>.Instance.GetString(Pakage.ProductNameIdx);
                // Rarity codes 11 to 14 each pick an outline colour for the name. Other codes
                // leave the prefab's colour.
                switch(Pakage.Rarity)
                {
                    case 11: m_name.effectColor = new Color32(118,  26,  48, 255);  break; // 일반
                    case 12: m_name.effectColor = new Color32(211,  93,   4, 255);  break; // 희귀
                    case 13: m_name.effectColor = new Color32(  0,  96, 147, 255);  break; // 영웅
                    case 14: m_name.effectColor = new Color32( 75,  60,  58, 255);  break; // 전설
                }
                // Sale type 4 shows the formatted limited-event text in cyan. Every other type
                // shows a fixed string in amber.
                if(Pakage.SaleType == 4)
                {
                    m_info.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 44), 1, 1); // 선착순 이벤트, 많이 남았어요!
                    m_info.color = new Color32(0, 213, 255, 255);
                }
                else
                {
                    m_info.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 43);
                    m_info.color = new Color32(255, 185, 0, 255);
                };

                // The discount label is hidden at 0%, though its text is still set. For example,
                // 15 becomes "15%".
                m_DisCount.gameObject.SetActive(Pakage.Discount == 0 ? false : true);
                m_DisCount.text = string.Format("{0}%", Pakage.Discount);  
                // Label 1 shows NEW with the new sprite, and 2 shows HOT without it. Other values
                // leave both as they were.
                if (Pakage.Label == 1)
                {
                    m_Label.text = "NEW";
                    m_spriteNew.gameObject.SetActive(true);
                }
                else if (Pakage.Label == 2)
                {
                    m_Label.text = "HOT";
                    m_spriteNew.gameObject.SetActive(false);
                }

                // m_Cost is filled, with GetPriceString's second argument set to true, only on
                // Android, in the editor and on Windows players. On other platforms it is hidden,
                // while m_FinalCost is filled on every platform.
                if(Application.platform == RuntimePlatform.Android || Application.isEditor || Application.platform == RuntimePlatform.WindowsPlayer)
                {
                    m_Cost.text = UnityHelper.MonoSingleton<InAppPurchaseManager>.Instance.GetPriceString(Pakage, true);
                }
                else
                {
                    m_Cost.gameObject.SetActive(false);
                }

                m_FinalCost.text = UnityHelper.MonoSingleton<InAppPurchaseManager>.Instance.GetPriceString(Pakage);
            }
            


        }

        /// <summary>
        /// Runs when the screen ends. Only after a purchase that made the package unpurchasable
        /// does it put the product into IntentReturn under the RemovePakage key.
        /// </summary>
        public override void DestroyContents()
        {
            //화면이 끝날 시 처리 할 로직
            //리스트 재출력이 필요 한 경우에만 사용.

            if(IsRemove == true)
            {
                //재출력 할 컨텐츠 목록(상점, 광장) -> 상점만 해당이 15.05.11
                Dictionary<string, object> Params = new Dictionary<string, object>();
                Params.Add("RemovePakage", Pakage);

                IntentReturn = Params;
            }
        }


        /// <summary>
        /// Does nothing while AllowBackKey is false, which OnClickPurchase sets during payment
        /// until the purchase result callback resets it.
        /// </summary>
        protected override void BackButton()
        {
            if (AllowBackKey == false)
            {
                return;
            }

            SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this);
        }
        
        /// <summary>
        /// Refresh Detail Info when clicked On item on ShopListPopup
        /// </summary>
        private void SetPakageList(Product Pakage)
        {
            // The initializer below captures this list, so every row the scroll fills reads from
            // the same list.
            List<Item> ItemList = Pakage.Items;

            // The package icon comes from the resource shop table. Without a matching row, the
            // texture stays as it is.
            CResShopInfo ResShopInfo = SingletonGO<TableMGR>.Instance.ResourceShopInfoData.FindFromResourceIndex(Pakage.ProductIdx);
            if (ResShopInfo != null)
            {
                m_ItemTexture.mainTexture = ComUtils.AssetBundles.GetItemIcon<Texture>(ResShopInfo.IconSpriteName);
            }

            //아이템 리스트 리사이클 초기화
            UIRecycleListScroll.OnInitializeItem itemInit = delegate(UIItemDisplayInfo go, int seq)
            {
                // The recycling scroll calls this for each row it fills, with seq as the index
                // into ItemList.
                go.Index = seq;
                
                // The row for the last item hides its grade background sprite.
                if(seq == ItemList.Count -1)
                {
                    go.gradeSpriteBg.gameObject.SetActive(false);
                }

                // Item types are grouped by the table that names them: the general item table, the
                // adventure item table, character cards, oopart cards and costumes. Other types
                // leave the row's labels unchanged.
                switch(ItemList[seq].ItemType)
                {
                    case 81:	// 다이스(같은 테이블)/
                    case 82:	// 다이스(같은 테이블)/
                    case 83:	// 다이스(같은 테이블)/
                    case 1:	// 스탯/순수 골드
                    case 31:	// 코인/
                    case 41:	// 보석/
                    case 71:	// 스태미나포션/다이아몬드
                    case 91:	// 캐쉬/
                    case 801:	// 다이스(같은 테이블)/
                    case 1031:	// 포션/
                    case 1041:	// 보물상자
                        {
                            // These types share one table lookup, and the count follows the name.
                            // For example, a count of 5 gives " x5".
                            CItemNewInfo item = SingletonGO<TableMGR>.Instance.ItemNewInfoData.FindFromItemIndex(ItemList[seq].ItemIdx);
                            go.nameLabel.text = SingletonGO<StrMGR>.Instance.GetString(item.NameStrIdx); ;
                            go.levelLabel.text = " x" + ItemList[seq].ItemCount;
                        }
                        break;
                    case 101:	// 전투템/
                    case 201:	// 장비/
                    case 301:	// 생산템/
                        {
                            // A missing adventure item leaves the row's labels unchanged.
                            CAdventureItemInfo ad = SingletonGO<TableMGR>.Instance.GetAdventureItemInfoByIdx(ItemList[seq].ItemIdx, true);
                            if (ad != null)
                            {
                                go.nameLabel.text  = SingletonGO<StrMGR>.Instance.GetString(ad.NameStrIdx);
                                go.levelLabel.text = " x" + ItemList[seq].ItemCount;
                            }
                        }
                        break;
                    case 1071:   // 캐릭터카드
                        {
                            CCharCardInfo chCard = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(ItemList[seq].ItemIdx, true);
                            // When the index is not a card index, it is looked up as a general
                            // item whose ItemVal holds the card index.
                            if(chCard == null)
                            {
                                CItemNewInfo chItem = SingletonGO<TableMGR>.Instance.GetItemNewInfoByIdx(ItemList[seq].ItemIdx);
                                chCard = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(chItem.ItemVal, true);
                            }
                            CCharInfo ch = SingletonGO<TableMGR>.Instance.GetCharInfoByResIdx(chCard.ResIdx);
                            go.nameLabel.text = string.Format("{0} {1}", SingletonGO<StrMGR>.Instance.GetString(ch.CharNameStrIdx), SingletonGO<TableMGR>.Instance.CharacterGradeConverter(chCard.Grade));
                            go.levelLabel.text = " x" + ItemList[seq].ItemCount;
                        }
                        break;
                    case 1081:   // 오파츠카드
                        {
                            CCharOopartsInfo oa = SingletonGO<TableMGR>.Instance.GetOopartsInfoByIdx(ItemList[seq].ItemIdx, true);
                            if(oa == null)
                            {
                                CItemNewInfo oaItem = SingletonGO<TableMGR>.Instance.GetItemNewInfoByIdx(ItemList[seq].ItemIdx);
                                oa = SingletonGO<TableMGR>.Instance.GetOopartsInfoByIdx(oaItem.ItemVal, true);
                            }
                            go.nameLabel.text = string.Format("{0} {1}", SingletonGO<StrMGR>.Instance.GetString(oa.NameStrIdx), SingletonGO<TableMGR>.Instance.OopartsGradeConverter(oa.grade));
                            go.levelLabel.text = " x" + ItemList[seq].ItemCount;
                        }
                        break;
                    case 117:	// 코스튬
                        {
                            CostumeDataInfo costumeInfo = SingletonGO<TableMGR>.Instance.CostumeData.FindFromCostumeIdx(ItemList[seq].ItemIdx);
                            // An unknown costume leaves this row's labels unset; the return ends
                            // only this row's initialization.
                            if (costumeInfo == null)
                                return;
                            go.nameLabel.text = SingletonGO<StrMGR>.Instance.GetString(costumeInfo.NameStrIdx);
                            go.levelLabel.text = " x" + ItemList[seq].ItemCount;
                        }
                        break;
                }
            };

            RecycleScroll.onInitializeItem = itemInit;
            
            // The scroll is sized to the item count and uses the initializer above to fill its
            // rows.
            RecycleScroll.Init(ItemList.Count, true);
        }

        /// <summary>
        /// Products with a store product code go through payment start, store purchase and, for
        /// most markets, server completion. Products without one are bought with a single shop
        /// request.
        /// </summary>
        public void OnClickPurchase()
        {
            string SHOP_PRODUCTCODE = SingletonGO<TableMGR>.Instance.GetShopProductCode(Pakage.ProductIdx);
            if (string.IsNullOrEmpty(SHOP_PRODUCTCODE) == false)
            {
                // The server first issues a paymentIdx, which is stored on the product and passed
                // to the store purchase and to PaymentComplete. A failed response does nothing
                // further.
                WebRequest.PaymentStart(Pakage.ProductIdx, Pakage.SaleType, delegate(WebResponse.ResponseData response)
                {
                    if (response.Success)
                    {
                        int paymentIdx = response.GetValue<int>("paymentIdx");

                        Pakage.paymentIdx = paymentIdx;

                        // Locks input and the back key and shows a wait indicator. Each purchase
                        // result callback below undoes all three before handling the result.
                        AllowBackKey = false;
                        UICamera.ignoreAllEvents = true;
                        SingletonGO<ViewControllerMGR>.Instance.ShowRequestIndicator(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 79));        // 잠시만 기다려 주세요...
                                                                                                                                              // 결제/아이템 지급 시 일단 UI를 막아놓는다 => 아이템 지급 후 UI오픈 전까지 홈 버튼을 눌렀을 시 아이템 지급이 완료되지 않는 버그/크래쉬 예방
                        if (Application.isEditor == false && AppSettings.Instance.MarketKind == AppSettings.eMarketKind.ChinaMarket_MJ)
                        {
                            // The callback is set before the purchase call so the manager routes
                            // this purchase's result here.
                            UnityHelper.MonoSingleton<InAppPurchaseManager>.Instance.OnPurchasedResultCallback = delegate (PurchasedResult result)
                            {
                                AllowBackKey = true;
                                UICamera.ignoreAllEvents = false;
                                SingletonGO<ViewControllerMGR>.Instance.StopRequestIndicator();      // 잠시만 기다려 주세요...

                                // On success this market skips PaymentComplete. Confirming the
                                // popup calls ResponseBuyPackage with null, which for this market
                                // just closes the package popup.
                                if (result.Success == true)
                                {
                                    // 상품 보상 우편 도착 했습니다.
                                    UI_CommonPopup.DelOk okFunc = delegate ()
                                    {
                                        ResponseBuyPackage(null);
                                    };

                                    SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut(string.Empty, SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 186), okFunc, null, null, null, null, string.Empty, string.Empty);
                                    // The depth recorded by SettingDepth is re-applied after each
                                    // result popup is created.
                                    LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(DepthNum);
                                }
                                else
                                {
                                    UI_CommonPopup.DelOk okFunc = delegate ()
                                    {
                                        
                                    };

                                    SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut(string.Empty, result.Error, okFunc, null, null, null, null, string.Empty, string.Empty);
                                    LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(DepthNum);
                                }
                            };

                            UnityHelper.MonoSingleton<InAppPurchaseManager>.Instance.BuyProductWithOrder(Pakage.ProductIdx, paymentIdx, SingletonGO<StrMGR>.Instance.GetString(Pakage.ProductNameIdx), Pakage.FinalItemCnt);
                        }
                        else
                        {
                            UnityHelper.MonoSingleton<InAppPurchaseManager>.Instance.OnPurchasedResultCallback = delegate (PurchasedResult result)
                            {
                                AllowBackKey = true;
                                UICamera.ignoreAllEvents = false;
                                SingletonGO<ViewControllerMGR>.Instance.StopRequestIndicator();      // 잠시만 기다려 주세요...

                            if (result.Success == true)
                                {
                                    // The store receipt and signature are sent to the server with
                                    // the paymentIdx, and the server's reply goes to
                                    // ResponseBuyPackage.
                                    WebRequest.PaymentComplete(paymentIdx, result.Receipt, result.Signature, Pakage, ResponseBuyPackage);
                                }
                                else
                                {
                                    UI_CommonPopup.DelOk okFunc = delegate ()
                                    {
                                    };

                                    SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut(string.Empty, result.Error, okFunc, null, null, null, null, string.Empty, string.Empty);
                                    LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(DepthNum);
                                }
                            };

                            UnityHelper.MonoSingleton<InAppPurchaseManager>.Instance.BuyProduct(Pakage.ProductIdx);
                        }
                    }
                    else
                    {
                    }
                });
            }
            else
            {
                // With no store code, the package is bought directly through the shop request,
                // which also replies to ResponseBuyPackage.
                WebRequest.ShopBuy(Pakage, ResponseBuyPackage);
            }
        }

        private void ResponseBuyPackage(WebResponse.ResponseData response)
        {
            // The success popup of the market-specific path above calls this with null, and that
            // case only closes the popup.
            if (AppSettings.Instance.MarketKind == AppSettings.eMarketKind.ChinaMarket_MJ && response == null)
            {
                this.BackButton();
                return;
            }


            if (response.Success)
            {
                // 상품 보상 우편 도착 했습니다.
                UI_CommonPopup.DelOk okFunc = delegate()
                {
                };

                WebResponseShopBuy Data = WebResponseShopBuy.Create(response);
                // If the first updated product reports Purchasable 0, IsRemove is set so that
                // DestroyContents returns the package for removal.
                if (Data.uproducts.updated != null && Data.uproducts.updated[0].Purchasable == 0)
                {
                    IsRemove = true;
                }

                List<Item> rewardlist = Data.mailItems;
                List<CostumeListData> costumeRewardList = Data.costumes.created;

                // Notice
                string tmpBuf = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 580); // 상품 구매 우편 도착 했습니다.
                SingletonGO<ViewControllerMGR>.Instance.ShowToast(tmpBuf, 0, Global.ToastType.toast_default);

                GameObject pop = SingletonGO<ViewControllerMGR>.Instance.CreateGetMailPopUp(Global.AssetBundlePathes.Ui_Prefab_Popup, "panel(lobby_ui_mailbox_receiveAll_popup)", GameCommon.m_UiCenter, tmpBuf, null, okFunc);

                // rewardData Type 정비
                List<UserMail> rewardData = new List<UserMail>();

                // Mail items and created costumes are merged into one UserMail list. Each costume
                // becomes an entry of type 117 with count 1, so two costumes add two entries.
                if (rewardlist != null)
                {
                    for (int i = 0; i < rewardlist.Count; i++)
                    {
                        UserMail item = new UserMail();
                        item.ItemIdx = rewardlist[i].ItemIdx;
                        item.ItemType = rewardlist[i].ItemType;
                        item.ItemCount = rewardlist[i].ItemCount;
                        rewardData.Add(item);
                    }
                }

                if (costumeRewardList != null)
                {
                    for (int i = 0; i < costumeRewardList.Count; ++i)
                    {
                        UserMail item = new UserMail();
                        item.ItemIdx = costumeRewardList[i].CostumeIdx;
                        item.ItemType = 117;
                        item.ItemCount = 1;
                        rewardData.Add(item);
                    }
                }

                // The receive-all popup created above lays out the merged list.
                LobbyUI_MailBoxReceiveAll obj = pop.GetComponent<LobbyUI_MailBoxReceiveAll>();
                obj.MailDivision(rewardData, false);
                obj.BtnLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 13); // 확인

                // User info is requested at the end of the frame, and its reply closes this popup
                // through BackButton. That call goes through because AllowBackKey is true by then.
                StartCoroutine(GetUserInfo());  // 크리스탈 증가를 유저에게 보여주기 위함
            }
            else
            {
                // Result Alert 없음 
            }
        }

        // 스킵 시 에러 나서 Coroutine 사용 처리
        IEnumerator GetUserInfo()
        {
            yield return new WaitForEndOfFrame();
            WebRequest.UserInfo(ResponseUserInfo);
        }

        void ResponseUserInfo(WebResponse.ResponseData response)
        {
            BackButton();
        }

        /// <summary>
        /// Shows m_RightofDefenseObj; OnClickOffRightOfDefense hides it again.
        /// </summary>
        public void OnClickOnRightOfDefense()
        {
            m_RightofDefenseObj.SetActive(true);
        }

        public void OnClickOffRightOfDefense()
        {
            m_RightofDefenseObj.SetActive(false);
        }
    }
}
