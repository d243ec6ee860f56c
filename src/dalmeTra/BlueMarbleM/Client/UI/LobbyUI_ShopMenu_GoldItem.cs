/*
 * Runs the lobby shop screen. It fetches the shop catalogue and the user's per-product state from
 * the server, builds a recycled scroll list for the selected tab (daily pack, cash, gold or
 * balloon), and sells items either through the in-app purchase manager or through an in-game
 * currency purchase request. OnCreate sends the catalogue request, and CreateContents makes sure
 * the purchase manager is initialized before Initialize asks for user data. WaitList then holds
 * the first list build until both replies have arrived. The limited-time item, the mileage bar and
 * the two countdowns in Update all read the same product fields, so each purchase reply is merged
 * back into them before the tab is rebuilt. Input is blocked with AllowBackKey and
 * UICamera.ignoreAllEvents around each request and released in its callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using Newtonsoft.Json;
namespace dalmeTra.BlueMarbleM.Client.UI
{
    /// <summary>
    /// Lifecycle overrides OnCreate, CreateContents, OnResume, DestroyContents and BackButton come
    /// from ViewController; purchase popups opened from this screen are attached to it with
    /// AddChild.
    /// </summary>
    public sealed class LobbyUI_ShopMenu_GoldItem : ViewController
    {
        /// <summary>
        /// Tab identifiers whose values are the same numbers that toggle tags, OnTopMenuAccess and
        /// CreateItemUIList use. A tab's toggle sits at m_ToggleList index value minus one:
        /// DailyPack 1 is index 0, Cash 2 is index 1, Gold 3 is index 2, Balloon 4 is index 3.
        /// </summary>
        public enum TabType
        {
            Cash =2,
            Gold=3,
            Balloon=4,
            DailyPack=1,
        }
        class ShopItem
        {
            public int ProductIdx { get; set; }

            public int Category { get; set; }
            public int ItemType { get; set; }
            public int ItemIdx { get; set; }
            public int ItemCnt { get; set; }

            public int BuyItemIdx { get; set; }
            public int BuyItemCnt { get; set; }
        }
        /// <summary>
        /// When false, the next Initialize call skips reloading the user product list and only sets
        /// the flag back to true. OnItemClick and OnLimitItemClick clear it when they open a
        /// purchase popup.
        /// </summary>
        private bool m_IsCreate = true;
        public UIRecycleListScroll        m_ShopListScroll;
        /// <summary>
        /// Prefabs for the scroll list: index 0 is the two-row cell used by the cash, gold and
        /// balloon tabs, and index 1 is the taller one-row cell used by the daily pack tab.
        /// </summary>
        public List<UIItemDisplayInfo> ScrollItemList=new List<UIItemDisplayInfo>();

        public UIProgressBar m_MileageProgressbar;
        /// <summary>
        /// Only indices 6 and 8 are written here, both by SetMileage: the step title and the "used
        /// / limit" text.
        /// </summary>
        public List<UILabel> m_MenuLabelList = new List<UILabel>();
        /// <summary>
        /// Tab toggles, ordered daily pack, cash, gold, balloon. SetList and OnTopMenuAccess choose
        /// a tab by setting value on these entries, so the list needs at least four entries because
        /// indices up to 3 are addressed directly.
        /// </summary>
        public List<UIToggle> m_ToggleList = new List<UIToggle>();
        /// <summary>
        /// Currently shown tab; the list is rebuilt from it after a purchase and when a countdown
        /// ends.
        /// </summary>
        private TabType tabType = TabType.Cash;
        /// <summary>
        /// Mileage state from the latest user-list or purchase reply; SetMileage and
        /// OnClickGetMileage read it.
        /// </summary>
        private Mileage m_Mileage = new Mileage();
        public UILabel m_HeroMessage;
        public UILabel m_Ready;
        public GameObject m_Elizabeth;
        public GameObject m_MileageNewIcon; 
        public GameObject m_LimitItemObj;
        public UITexture m_LimitTexture;
        public UILabel m_LimitNewHotLabel;
        public UILabel m_LimitSaleLabel;
        public UILabel m_LimitPriceLabel;
        public UILabel m_LimitTime;
        public UILabel m_LimitName;
        public UILabel m_LimitBonusName;
        public UIEventTrigger m_LimitEventTrigger;

        [Header("RightOfDefense")]
        public GameObject m_RightOfDefenseObj;
        public GameObject m_RightOfDefensePanelObj;

        [Space]
        public DOTweenAnimation m_TweenAniMileageGetBtn;

        /// <summary>
        /// Catalogue lists filled by ShopListCallBack. m_BalloonList doubles as the "catalogue
        /// arrived" signal that WaitList waits on, which is why OnCreate and DestroyContents reset
        /// it to null.
        /// </summary>
        private List<Product> m_MonthlyList;
        /// <summary>
        /// Limited-time product per tab (SaleType 3 or 7). It is null when there is none, when the
        /// user can no longer buy it (Purchasable 0), or when its OnOff is 0.
        /// </summary>
        private Product m_LimitCashItem = null;
        private Product m_LimitGoldItem = null;
        private Product m_LimitBalloonItem = null;
        /// <summary>
        /// Cell of the daily pack whose popup is open, so MonthlyCallBack can mark that same cell
        /// as bought.
        /// </summary>
        private UIShopDisplayInfo m_MonthlyObj;
        private List<Product> m_CashList;
        private List<Product> m_GoldList;
        private List<Product> m_BalloonList;
        /// <summary>
        /// Per-user product state (ProductIdx, Purchasable, OpenTime) from ShopListUserCallBack,
        /// merged with each purchase reply in ResponseBuyCommon.
        /// </summary>
        private List<FlexibleProduct> m_UserProductList;
        /// <summary>
        /// Seconds accumulated by Update toward the next one-second countdown tick.
        /// </summary>
        private float m_Time = 0f;
        public UIGrid ToggleGrid;
        /// <summary>
        /// Item index of the last successful purchase; together with effectStartTrans it lets
        /// ResponseBuyCommon pick the reward effect. -1 means no purchase has been recorded.
        /// </summary>
        private int BuyItemIdx = -1;
        private Transform effectStartTrans;
        /// <summary>
        /// Seconds until the next data refresh, taken as the smallest positive OpenTime among user
        /// products. Update counts it down and reloads when it reaches zero.
        /// </summary>
        private int m_LimitRefreashTime = 0;
        private LobbyUI_TopMenu Topmenu;
        /// <summary>
        /// Seconds left on the shown limited-time item, copied from its CloseDate in
        /// CreateItemUIList and counted down in Update.
        /// </summary>
        private int m_CurLeftTime;

        void Start()
        {
            // Cached top menu whose red plus sprites CreateItemUIList resets when a tab is opened.
            Topmenu = LobbySceneController.Instance.m_LobbyUITopMenu;
        }

        /// <summary>
        /// Tears the screen down. Resetting m_BalloonList makes a later WaitList wait for a fresh
        /// catalogue. The lobby Earth object is shown again unless a LobbyUI_Challege or
        /// LobbyUI_ChallengeStart view is in the active list.
        /// </summary>
        public override void DestroyContents()
        {
            m_BalloonList = null;
            bool isEarth = true;
            for (int i = 0; i < SingletonGO<ViewControllerMGR>.Instance.m_ActiveList.Count; i++)
            {
                if (SingletonGO<ViewControllerMGR>.Instance.m_ActiveList[i].GetType() == typeof(LobbyUI_Challege) ||
                    SingletonGO<ViewControllerMGR>.Instance.m_ActiveList[i].GetType() == typeof(LobbyUI_ChallengeStart))
                {
                    isEarth = false;
                    break;

                }
            }

            if (isEarth)
            {
                LobbySceneController.Instance.Earth.SetActive(true);
            }

            // Stops WaitList and CloseDelay if they are still pending, so neither runs after
            // teardown.
            StopAllCoroutines();

        }

        /// <summary>
        /// Keeps the lobby Earth object hidden while this screen is back on top.
        /// </summary>
        public override void OnResume()
        {
            LobbySceneController.Instance.Earth.SetActive(false);
        }

        /// <summary>
        /// First step of the open sequence. The catalogue request goes out here, before
        /// CreateContents asks for user data, and input stays blocked until ShopListCallBack
        /// releases it.
        /// </summary>
        public override void OnCreate(string assetName)
        {
            base.OnCreate(assetName);
            // Null means the catalogue has not been received yet; WaitList waits on this.
            m_BalloonList = null;

            AllowBackKey = false;
            // UICamera.ignoreAllEvents is a global NGUI flag, so while it is set no view receives
            // touch input, not only this one.
            UICamera.ignoreAllEvents = true;

            WebRequest.ShopList(1, ShopListCallBack);
            m_Ready.gameObject.SetActive(false);

            LobbySceneController.Instance.Earth.SetActive(false);
        }

        /// <summary>
        /// Loads the user's product state unless a popup opened from this screen just cleared
        /// m_IsCreate. A caller may pass a ready reply in Intent under "Response"; otherwise a
        /// ShopUserList request is sent, with input blocked until ShopListUserCallBack runs.
        /// </summary>
        private void Initialize()
        {
            AllowBackKey = true;

            if (m_IsCreate)
            {
                if (Intent != null && Intent.ContainsKey("Response"))
                {
                    WebResponse.ResponseData resData = Intent["Response"] as WebResponse.ResponseData;
                    ShopListUserCallBack(resData);
                }
                else
                {
                    AllowBackKey = false;
                    UICamera.ignoreAllEvents = true;
                    WebRequest.ShopUserList(1, ShopListUserCallBack);
                }
            }
            else
            {
                // Skips this one reload and re-arms the flag, so the following call loads again.
                m_IsCreate = true;
            }
        }
        /// <summary>
        /// Shows the top menu, then calls Initialize either at once or from the purchase manager's
        /// initialization callback, so Initialize only runs after the manager reports that it is
        /// initialized. Update also calls this method to reload data when a countdown ends.
        /// </summary>
        public override void CreateContents()
        {
            SingletonGO<ViewControllerMGR>.Instance.LobbyUITopMenu.UpdateToggleTopMenu(true, false);
            SingletonGO<ViewControllerMGR>.Instance.LobbyUITopMenu.gameObject.SetActive(true);

            if (UnityHelper.MonoSingleton<InAppPurchaseManager>.Instance.IsInitialized)
            {
                Initialize();
            }
            else
            {
                AllowBackKey = false;
                UICamera.ignoreAllEvents = true;
                SingletonGO<ViewControllerMGR>.Instance.ShowRequestIndicator(SingletonGO<StrMGR>.Instance.GetString(StrMGR.eKind.UI_String, 80));
                // The callback runs whether success is true or false, so Initialize still runs and
                // input is released after a failed initialization.
                UnityHelper.MonoSingleton<InAppPurchaseManager>.Instance.OnInitializedCallback = delegate (bool success, string message)
                {
                    AllowBackKey = true;
                    UICamera.ignoreAllEvents = false;
                    SingletonGO<ViewControllerMGR>.Instance.StopRequestIndicator();

                    Initialize();
                };

                // The callback is assigned above before the manager's Initialize is started with
                // the table's product list, so the completion cannot be missed.
                List<InAppPurchase.Product> shopProducts = SingletonGO<TableMGR>.Instance.GetShopProducts();
                UnityHelper.MonoSingleton<InAppPurchaseManager>.Instance.Initialize(shopProducts);
            }
            
            // WaitList lays the grid out again after it shows or hides the daily pack toggle.
            if (ToggleGrid != null)
            {
                ToggleGrid.Reposition();
            }
        }

        /// <summary>
        /// Splits the catalogue, keeping only ShopType 1 products, into per-tab lists by TabType.
        /// SaleType 5 products go to the monthly list and are kept out of the cash list. SaleType 3
        /// or 7 products are kept out of the normal lists; the first match per tab becomes that
        /// tab's limited-time item. Example: a TabType 3 product with SaleType 7 becomes
        /// m_LimitGoldItem and is not in m_GoldList.
        /// </summary>
        private void ShopListCallBack(WebResponse.ResponseData response)
        {
            if (response.Success)
            {
                var responseData = WebResponseShopList.Create(response);

                m_CashList = responseData.products.FindAll(item => item.ShopType == 1 && item.TabType == 2 && item.SaleType != 5 && item.SaleType != 3 && item.SaleType != 7);
                m_GoldList = responseData.products.FindAll(item => item.ShopType == 1 && item.TabType == 3 && item.SaleType != 3 && item.SaleType != 7);
                m_BalloonList = responseData.products.FindAll(item => item.ShopType == 1 && item.TabType == 4 && item.SaleType != 3 && item.SaleType != 7);

                m_MonthlyList = responseData.products.FindAll(item => item.ShopType == 1 && item.SaleType == 5);

                m_LimitCashItem = responseData.products.Find(item => item.ShopType == 1 && item.TabType == 2 && (item.SaleType==3 || item.SaleType == 7));
                m_LimitGoldItem = responseData.products.Find(item => item.ShopType == 1 && item.TabType == 3 && (item.SaleType == 3 || item.SaleType == 7));
                m_LimitBalloonItem = responseData.products.Find(item => item.ShopType == 1 && item.TabType == 4 && (item.SaleType == 3 || item.SaleType == 7));
            }
            else
            {
                // Empty lists on failure still release WaitList, whose wait tests m_BalloonList,
                // and keep m_MonthlyList.Count usable in WaitList and SetList. m_CashList and
                // m_GoldList keep whatever they held before.
                m_MonthlyList = new List<Product>();
                m_BalloonList = new List<Product>();
            }

            AllowBackKey = true;
            UICamera.ignoreAllEvents = false;
        }

        /// <summary>
        /// Stores user products and mileage, then hands the rest to WaitList. Input is released
        /// first and blocked again only on success, so a failed reply leaves the screen usable with
        /// no list built.
        /// </summary>
        private void ShopListUserCallBack(WebResponse.ResponseData response)
        {

            AllowBackKey = true;
            UICamera.ignoreAllEvents = false;

            if (response.Success)
            {
                var responseData = WebResponseShopList.Create(response);

                m_UserProductList = responseData.uproducts.current;
                m_Mileage = responseData.mileage.current;


                AllowBackKey = false;
                UICamera.ignoreAllEvents = true;
                

                // The object is activated first because StartCoroutine needs an active GameObject.
                if (!gameObject.activeSelf)
                {
                    gameObject.SetActive(true);
                }
				StartCoroutine(WaitList());
            }
        }

		/// <summary>
		/// Waits until ShopListCallBack has set m_BalloonList, since the user reply can arrive
		/// before the catalogue. Then it sets the daily pack toggle's visibility, lays the grid
		/// out, builds the list through SetList and finally releases input.
		/// </summary>
		IEnumerator WaitList()
		{
			yield return new WaitUntil(() => m_BalloonList != null);
            // The daily pack toggle (index 0) is hidden when there are no monthly products.
            var active = ((m_MonthlyList != null) && (m_MonthlyList.Count > 0)) ? true : false;
            if (m_ToggleList != null && m_ToggleList.Count > 0)
            {
                m_ToggleList[0].gameObject.SetActive(active);
            }

            if (ToggleGrid != null)
            {
                ToggleGrid.Reposition();
            }

            SetList();

            AllowBackKey = true;
            UICamera.ignoreAllEvents = false;
        }

        /// <summary>
        /// Derives the refresh time and limited-item state from the user products, picks the
        /// starting tab, then refreshes mileage. No list is built here directly: the tab is chosen
        /// by setting a toggle's value, and OnToggleItemCategory, which reads UIToggle.current, is
        /// the method that builds the list.
        /// </summary>
        private void SetList()
        {
            for (int i = 0; i < m_UserProductList.Count; i++)
            {

                // Keeps the smallest positive OpenTime. Example: OpenTimes 0, 120, 45 — 0 is
                // skipped, 120 seeds the value, and 45 is smaller and replaces it, so the refresh
                // fires after 45 seconds. A value already counting down is kept if it is smaller.
                if (m_LimitRefreashTime == 0)
                {
                    if(m_UserProductList[i].OpenTime>0)
                        m_LimitRefreashTime = m_UserProductList[i].OpenTime;
                }

                if (m_UserProductList[i].OpenTime>0 &&
                    m_LimitRefreashTime > m_UserProductList[i].OpenTime)
                {
                    m_LimitRefreashTime = m_UserProductList[i].OpenTime;
                }
                

                // A limited item the user can no longer buy (Purchasable 0 on the matching
                // ProductIdx) is dropped, so its tab shows the regular panel instead.
                if (m_LimitCashItem!= null &&
                    m_LimitCashItem.ProductIdx == m_UserProductList[i].ProductIdx &&
                    m_UserProductList[i].Purchasable == 0)
                {
                    m_LimitCashItem = null;
                }
                if (m_LimitGoldItem != null &&
                    m_LimitGoldItem.ProductIdx == m_UserProductList[i].ProductIdx &&
                    m_UserProductList[i].Purchasable == 0)
                {
                    m_LimitGoldItem = null;
                }
                if (m_LimitBalloonItem != null &&
                    m_LimitBalloonItem.ProductIdx == m_UserProductList[i].ProductIdx &&
                    m_UserProductList[i].Purchasable == 0)
                {
                    m_LimitBalloonItem = null;
                }
            }

            // Limited items with OnOff 0 are dropped as well, whatever the user state.
            if (m_LimitCashItem != null &&
                    m_LimitCashItem.OnOff == 0)
            {
                m_LimitCashItem = null;
            }
            if (m_LimitGoldItem != null &&
                m_LimitGoldItem.OnOff == 0)
            {
                m_LimitGoldItem = null;
            }
            if (m_LimitBalloonItem != null &&
                m_LimitBalloonItem.OnOff == 0)
            {
                m_LimitBalloonItem = null;
            }


            // In limited-goods mode only the gold and balloon tabs may be selected. Any other
            // requested category, or no selected toggle at all, falls back to gold at index 2.
            if (AppSettings.Instance.IsLimitShopGoods)//暂时把数据外的商品取消掉，只消掉ui
            {
                
                if (Intent != null && Intent.ContainsKey("category"))
                {
                    string category = (string)Intent["category"];
                    if (category == "gold")
                    {
                        m_ToggleList[2].value = true;
                    }
                    else if (category == "balloon")
                    {
                        m_ToggleList[3].value = true;
                    }
                    else
                    {
                        m_ToggleList[2].value = true;
                    }

                    // Intent is cleared so the requested category applies only to this opening;
                    // later passes fall through to the toggle that is already on.
                    Intent = null;
                }
                else
                {
                    // Keeps the user's current tab when a toggle is already on.
                    bool isToggle = false;
                    for(int i=0;i<m_ToggleList.Count;i++)
                    {
                        if(m_ToggleList[i].value)
                        {
                            isToggle = true;
                        }
                    }
                    if(!isToggle)
                    {
                        m_ToggleList[2].value = true;
                    }
                }
            }
            else
            {

                // Maps the requested category to its toggle. An unrecognized category selects
                // nothing here and leaves the toggles as they are.
                if (Intent != null && Intent.ContainsKey("category"))
                {
                    string category = (string)Intent["category"];
                    if (category == "gem")
                    {
                        m_ToggleList[1].value = true;
                    }
                    else if (category == "gold")
                    {
                        m_ToggleList[2].value = true;
                    }
                    else if (category == "balloon")
                    {
                        m_ToggleList[3].value = true;
                    }
                    else if (category == "daily")
                    {
                        m_ToggleList[0].value = true;
                    }

                    Intent = null;
                }
                else
                {
                    bool isToggle = false;
                    for (int i = 0; i < m_ToggleList.Count; i++)
                    {
                        if (m_ToggleList[i].value)
                        {
                            isToggle = true;
                        }
                    }
                    if (!isToggle)
                    {
                        // With no toggle on, opens the daily pack tab when monthly products exist,
                        // otherwise the cash tab.
                        m_ToggleList[m_MonthlyList.Count > 0 ? 0 : 1].value = true;
                    }
                }

            }


            SetMileage();
        }
        /// <summary>
        /// Shows progress toward the next mileage step. maxStep is one past the number of claimed
        /// reward levels, capped at 5, and cntLimit is the usage the table gives for that step.
        /// Example: two claimed levels give step 3. If the table gives 3000 and UseMileage is 3500,
        /// the label shows 3500 / 3000 as formatted by ComUtils.GetComma, the get button animates,
        /// and the bar is filled to 3000 of 3000.
        /// </summary>
        private void SetMileage()
        {
            int cntLimit = 0;

            int cntCurrentItem = 0;

            int maxStep = 0;

            cntCurrentItem = m_Mileage.UseMileage;

            maxStep = m_Mileage.UseRewardLevel.Count+1;
            // 최대 레벨이 몇인지 알아야 한다.

            if (maxStep == 6)
            {
                // With five levels claimed the step stays at 5. Because UseRewardLevel.Count then
                // equals maxStep, the new icon stays hidden however much mileage was used.
                maxStep = 5;
            }

            cntLimit = SingletonGO<TableMGR>.Instance.CashUseMileage.FindChargeCntFromStep(maxStep);

            // The reward counts as ready when usage reaches the step's limit and that step is not
            // yet claimed; the icon shows and the tween plays. Otherwise the tween is paused and
            // its scale reset, so the button is not left mid-animation.
            if (cntCurrentItem >= cntLimit && m_Mileage.UseRewardLevel.Count != maxStep)
            {
                
                m_MileageNewIcon.SetActive(true);
                m_TweenAniMileageGetBtn.DOPlayForward();
            }
            else
            {
                m_MileageNewIcon.SetActive(false);
                m_TweenAniMileageGetBtn.DOPause();
                m_TweenAniMileageGetBtn.transform.SetLocalScale(Vector3.one);
            }

            m_MenuLabelList[6].text = string.Format(SingletonGO<StrMGR>.Instance.GetString(StrMGR.eKind.System_String, 540), maxStep);

            m_MenuLabelList[8].text = string.Format("{0} / {1}", ComUtils.GetComma(cntCurrentItem), ComUtils.GetComma(cntLimit));

            // Only the bar value is clamped; the text above keeps the real usage, so it can read
            // above the limit.
            if (cntCurrentItem > cntLimit)
                cntCurrentItem = cntLimit;

            coShowMileageChange(cntCurrentItem, cntLimit);
        }

        /// <summary>
        /// Rebuilds the scroll list and the limited-item panel for one tab. Category 1 (daily pack)
        /// uses the tall one-row prefab and the monthly list, with the cash tab's limited item.
        /// Every other category uses the two-row prefab and its own list. The list is sorted, a
        /// per-cell fill callback is installed, and the scroll is then initialized with the list
        /// length.
        /// </summary>
        void CreateItemUIList(int category)
        {

            UnityHelper.MonoSingleton<AnalyticsManager>.Instance.EnterGoodsShop(category);

            List<Product> itemList = null;
            Product limitItem = null;
            if (category == 1)
            {
                // Init with zero items empties the scroll before the prefab and cell size change.
                m_ShopListScroll.Init(0, true); 
                m_ShopListScroll.SetPrefab(ScrollItemList[1]);

                m_ShopListScroll.m_PrefabsHeight = 438;
                m_ShopListScroll.m_PrefabsWidth = 310;
                m_ShopListScroll.m_MaxCreateRow = 1;


                itemList = m_MonthlyList;
                limitItem = m_LimitCashItem;
                // The defense panel shows on this tab and on the cash tab unless the service
                // target is Thailand; the gold and balloon branches hide it.
                m_RightOfDefensePanelObj.SetActive(AppSettings.Instance.ServiceTarget != AppSettings.eServiceTarget.Thailand);
                m_HeroMessage.text = SingletonGO<StrMGR>.Instance.GetString(StrMGR.eKind.System_String, 544);

                // Opening the tab turns its red plus marker in the top menu back to the plain one.
                if (Topmenu.m_NewShopGem.spriteName.Equals("btn_top_plus_red"))
                {
                    Topmenu.m_NewShopGem.spriteName = "btn_top_plus";
                }
            }
            else
            {
                m_ShopListScroll.Init(0, true);
                m_ShopListScroll.SetPrefab(ScrollItemList[0]);

                m_ShopListScroll.m_PrefabsHeight = 230;
                m_ShopListScroll.m_PrefabsWidth = 310;
                m_ShopListScroll.m_MaxCreateRow = 2;

                if (category == (int)TabType.Cash)
                {
                    

                    itemList = m_CashList;
                    limitItem = m_LimitCashItem;
                    m_RightOfDefensePanelObj.SetActive(AppSettings.Instance.ServiceTarget != AppSettings.eServiceTarget.Thailand);
                    m_HeroMessage.text = SingletonGO<StrMGR>.Instance.GetString( StrMGR.eKind.System_String, 544);

                    if (Topmenu.m_NewShopGem.spriteName.Equals("btn_top_plus_red"))
                    {
                        Topmenu.m_NewShopGem.spriteName = "btn_top_plus";
                    }
                    
                }
                else if (category == (int)TabType.Gold)
                {
                    m_HeroMessage.text = SingletonGO<StrMGR>.Instance.GetString(StrMGR.eKind.System_String, 545);
                    itemList = m_GoldList;
                    limitItem = m_LimitGoldItem;
                    m_RightOfDefensePanelObj.SetActive(false);
                    if (Topmenu.m_NewShopGold.spriteName.Equals("btn_top_plus_red"))
                    {
                        Topmenu.m_NewShopGold.spriteName = "btn_top_plus";
                    }
                }
                else if (category == (int)TabType.Balloon)
                {
                    m_HeroMessage.text = SingletonGO<StrMGR>.Instance.GetString(StrMGR.eKind.System_String, 546);
                    itemList = m_BalloonList;
                    limitItem = m_LimitBalloonItem;
                    m_RightOfDefensePanelObj.SetActive(false);
                    if (Topmenu.m_NewShopBalloon.spriteName.Equals("btn_top_plus_red"))
                    {
                        Topmenu.m_NewShopBalloon.spriteName = "btn_top_plus";
                    }
                }

            }
            
            // A limited item hides the object shown in its place and fills m_LimitItemObj instead.
            if(limitItem != null)
            {

                m_Elizabeth.SetActive(false);
                m_LimitItemObj.SetActive(true);

                // The labels, timer and click binding are only filled when the resource table has
                // a row for this ProductIdx.
                CResShopInfo resrowdata = SingletonGO<TableMGR>.Instance.ResourceShopInfoData.FindFromResourceIndex(limitItem.ProductIdx);

                if (resrowdata != null)
                {
                    CItemNewInfo itemrowdata = SingletonGO<TableMGR>.Instance.ItemNewInfoData.FindFromItemIndex(limitItem.ItemIdx);
                    
                    m_LimitName.text = SingletonGO<StrMGR>.Instance.GetString(itemrowdata.NameStrIdx);
                    m_LimitBonusName.text = m_LimitName.text;


                    m_LimitTexture.mainTexture = ComUtils.AssetBundles.GetItemIcon<Texture>(resrowdata.IconSpriteName);
                    // Label 1 shows NEW; any other value shows HOT.
                    m_LimitNewHotLabel.text = limitItem.Label == 1 ? "NEW" : "HOT";
                    m_LimitTime.text = ComUtils.GetFormatTime(limitItem.CloseDate);

                    // Starts Update's countdown for the panel timer from the product's remaining
                    // CloseDate.
                    m_CurLeftTime = limitItem.CloseDate;

                    // The discount text is set, but its label stays hidden.
                    m_LimitSaleLabel.gameObject.SetActive(false);
                    m_LimitSaleLabel.text = string.Format("{0}%", limitItem.Discount.ToString());

                    m_LimitPriceLabel.text = UnityHelper.MonoSingleton<InAppPurchaseManager>.Instance.GetPriceString(limitItem, false);

                    // NGUI's EventDelegate binds by method name, so renaming OnLimitItemClick
                    // breaks this binding without a compile error. Clearing first keeps only the
                    // current item's handler when the tab is rebuilt.
                    EventDelegate ed = new EventDelegate(this, "OnLimitItemClick");
                    EventDelegate.Parameter parameter = new EventDelegate.Parameter();
                    parameter.value = limitItem;
                    parameter.expectedType = typeof(Product);
                    ed.parameters[0] = parameter;
                    m_LimitEventTrigger.onClick.Clear();
                    m_LimitEventTrigger.onClick.Add(ed);
                }
                // With a limited item, the defense panel follows the service target on every tab,
                // overriding what the gold and balloon branches set above.
                m_RightOfDefensePanelObj.SetActive(AppSettings.Instance.ServiceTarget != AppSettings.eServiceTarget.Thailand);
            }
            else
            {
                
                m_Elizabeth.SetActive(true);
                m_LimitItemObj.SetActive(false);
            }

            // itemList is null when that tab's catalogue list was never filled, for instance
            // m_CashList after a failed first catalogue reply. In that case the scroll stays empty
            // from the earlier Init(0).
            if (itemList != null)
            {
                // Sorts the shared catalogue list in place, highest OrderIdx first.
                itemList.Sort(SortOrder);

                // The recycling scroll calls this for each cell with the cell object and its index
                // into itemList. Cells are reused for other items, which is why click handlers are
                // cleared before a new one is added.
                UIRecycleListScroll.OnInitializeItem onInitializeItem = (go, seq) =>
                {
                    UIShopDisplayInfo uiInfo = go as UIShopDisplayInfo;
                    uiInfo.Index = seq;

                    // Cash and daily pack cells show the store price string, centered. Gold and
                    // balloon cells show FinalItemCnt left-aligned and shifted 10 units left, with
                    // BottomBg turned on.
                    if (category == (int)TabType.Cash || category == (int)TabType.DailyPack)
                    {
                        uiInfo.Price.pivot = UIWidget.Pivot.Center;
                        uiInfo.Price.transform.localPosition = Vector3.zero;
                        uiInfo.Price.text = UnityHelper.MonoSingleton<InAppPurchaseManager>.Instance.GetPriceString(itemList[seq], false);
                    }
                    else
                    {
                        uiInfo.BottomBg.gameObject.SetActive(true);
                        uiInfo.Price.pivot = UIWidget.Pivot.Left;
                        uiInfo.Price.transform.localPosition = new Vector3(-10, 0, 0);
                        uiInfo.Price.text = ComUtils.GetComma(itemList[seq].FinalItemCnt);
                    }

                    // Daily pack cell: drawn one depth above the scroll panel, with
                    // rarity-specific bonus text and sprites and the amounts from the fixed-item
                    // table.
                    if (category == (int)TabType.DailyPack)
                    {
                        uiInfo.RootPanel.depth = m_ShopListScroll.m_Panel.depth + 1;

                        CResShopInfo shopTexture = SingletonGO<TableMGR>.Instance.ResourceShopInfoData.FindFromResourceIndex(itemList[seq].ProductIdx);
                        if (shopTexture != null)
                        {
                            uiInfo.ItemTexture.mainTexture = ComUtils.AssetBundles.GetItemIcon<Texture>(shopTexture.IconSpriteName);
                        }


                        uiInfo.gradeSpriteBg.gameObject.SetActive(false);
                        uiInfo.gradeSpriteLine.gameObject.SetActive(false);
                        uiInfo.spriteNew.gameObject.SetActive(false);

                        // Rarity 1, 2 and 3 each pick a bonus text, a grade sprite and a text
                        // sprite. Any other value leaves the three grade sprites hidden and those
                        // texts unchanged.
                        switch (itemList[seq].Rarity)
                        {
                            case 1:
                                uiInfo.Bonus.text = "300";
                                uiInfo.gradeSpriteBg.gameObject.SetActive(true);
                                uiInfo.wearSprite.spriteName = "txt_shop_30daily_pack";
                                break;
                            case 2:
                                uiInfo.Bonus.text = "250";
                                uiInfo.gradeSpriteLine.gameObject.SetActive(true);
                                uiInfo.wearSprite.spriteName = "txt_shop_15daily_pack";
                                break;
                            case 3:
                                uiInfo.Bonus.text = "180";
                                uiInfo.spriteNew.gameObject.SetActive(true);
                                uiInfo.wearSprite.spriteName = "txt_shop_7daily_pack";
                                break;
                        }

                        CShopItem shopitem_Table = SingletonGO<TableMGR>.Instance.ShopGoodsData.FindFromProductIdx(itemList[seq].ProductIdx);

                        List<CFixedItem> shopitem_Table_Fixed = SingletonGO<TableMGR>.Instance.ShopFixedItemData.FindFromProductIdx(itemList[seq].ProductIdx);

                        int giveimm = 0;
                        int givedaily = 0;
                        // Entries with GiveType 1 give the immediate amount and all others the
                        // daily amount; if several entries share a kind, the last one wins.
                        for (int i = 0; i < shopitem_Table_Fixed.Count; i++)
                        {
                            if (shopitem_Table_Fixed[i].GiveType == 1)
                            {
                                giveimm = shopitem_Table_Fixed[i].ItemCnt;
                            }
                            else
                            {
                                givedaily = shopitem_Table_Fixed[i].ItemCnt;
                            }
                        }

                        // Example: an immediate amount of 100, a daily amount of 10 and GiveDay 30
                        // give 100 + 30 × 10 = 400.
                        int daysum = giveimm + shopitem_Table.GiveDay * givedaily;//즉시나오는 수량 + 연장가능 수량
                        

                        uiInfo.ExpLabel.text = ComUtils.GetComma(givedaily); //정액제 주는 수량
                        uiInfo.LimitLabel.text = string.Format("+{0}", ComUtils.GetComma(giveimm));//즉시 추가로 주는 수량
                        uiInfo.ItemCount.text = ComUtils.GetComma(daysum); // 즉시 + 연장수량
                        uiInfo.UserData.SetValue("category", itemList[seq]);
                        
                        uiInfo.BottomBg.gameObject.SetActive(false);

                        // BottomBg marks a pack the user can no longer buy (Purchasable 0).
                        // MonthlyCallBack turns on the same marker after a purchase made in the
                        // popup.
                        for (int i = 0; i < m_UserProductList.Count; i++)
                        {
                            if (m_UserProductList[i].ProductIdx == itemList[seq].ProductIdx &&
                                m_UserProductList[i].Purchasable == 0)
                            {
                                uiInfo.BottomBg.gameObject.SetActive(true);

                            }
                        }

                        uiInfo.uiEventTrigger.onClick.Clear();
                        // Only packs without that marker get a click handler, so a bought pack
                        // cannot reopen the popup.
                        if (!uiInfo.BottomBg.gameObject.activeSelf)
                        {
                            EventDelegate ed = new EventDelegate(this, "OnClickGetDailyItemAtMonthly");
                            EventDelegate.Parameter parameter0 = new EventDelegate.Parameter();
                            parameter0.value = itemList[seq];
                            parameter0.expectedType = typeof(Product);
                            EventDelegate.Parameter parameter1 = new EventDelegate.Parameter();
                            parameter1.value = uiInfo;
                            parameter1.expectedType = typeof(UIShopDisplayInfo);

                            ed.parameters[0] = parameter0;
                            ed.parameters[1] = parameter1;
                            uiInfo.uiEventTrigger.onClick.Add(ed);
                        }
                    }
                    else
                    {
                        // 넣기전에 필요한것:  상품명 , 개수, 텍스처
                        uiInfo.NameLabel.text = SingletonGO<StrMGR>.Instance.GetString(itemList[seq].ProductNameIdx);
                        
                        // Products whose UseItemIdx is not 100004 show the currency icon from the
                        // resource item table. For 100004 the BottomBg turned on above is hidden
                        // again.
                        if (itemList[seq].UseItemIdx != 100004)
                        {
                            CResItemInfo useItem = SingletonGO<TableMGR>.Instance.GetResItemInfoByResIdx(itemList[seq].UseItemIdx);
                            uiInfo.CurrencyTexture.mainTexture = ComUtils.AssetBundles.GetItemIcon<Texture>(useItem);
                        }
                        else
                        {
                            uiInfo.BottomBg.gameObject.SetActive(false);
                        }

                        // A positive ItemBonusCnt shows the bonus percent and bonus count;
                        // otherwise the bonus sprite and badge are hidden.
                        if (itemList[seq].ItemBonusCnt > 0)
                        {
                            uiInfo.AdventureLabel.text = SingletonGO<StrMGR>.Instance.GetString( StrMGR.eKind.System_String, 164);
                            uiInfo.ItemCount.text = string.Format("{0}% ", itemList[seq].ItemBonus);
                            uiInfo.Bonus.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(StrMGR.eKind.System_String, 164) + "+{0}", ComUtils.GetComma(itemList[seq].ItemBonusCnt));

                            uiInfo.BonusSprite.gameObject.SetActive(true);
                            uiInfo.Adventure.gameObject.SetActive(true);
                        }
                        else
                        {
                            uiInfo.BonusSprite.gameObject.SetActive(false);
                            uiInfo.Adventure.gameObject.SetActive(false);
                        }

                        // The new sprite shows only when IsEvent is 1.
                        uiInfo.spriteNew.gameObject.SetActive(itemList[seq].IsEvent == 1);
                        CResShopInfo shopTexture = SingletonGO<TableMGR>.Instance.ResourceShopInfoData.FindFromResourceIndex(itemList[seq].ProductIdx);
                        if (shopTexture != null)
                        {
                            uiInfo.ItemTexture.mainTexture = ComUtils.AssetBundles.GetItemIcon<Texture>(shopTexture.IconSpriteName);
                        }


                        // Rarity picks the background sprite: 1 high, 2 middle, 3 low.
                        switch (itemList[seq].Rarity)
                        {
                            case 1:
                                uiInfo.gradeSpriteBg.spriteName = "img_shop_list_bg_high";
                                break;
                            case 2:
                                uiInfo.gradeSpriteBg.spriteName = "img_shop_list_bg_middle";
                                break;
                            case 3:
                                uiInfo.gradeSpriteBg.spriteName = "img_shop_list_bg_low";
                                break;
                        }

                        // Label -1 hides both badges, 1 and 2 show the New or Hot text, and 9
                        // shows spriteSelect with an empty sprite name.
                        switch (itemList[seq].Label)
                        {
                            case -1:
                                uiInfo.wearSprite.gameObject.SetActive(false);
                                uiInfo.spriteSelect.gameObject.SetActive(false);
                                break;
                            case 1:
                                uiInfo.wearSprite.gameObject.SetActive(true);
                                uiInfo.spriteSelect.gameObject.SetActive(false);
                                uiInfo.wearLabel.text = "New";
                                break;
                            case 2:
                                uiInfo.wearSprite.gameObject.SetActive(true);
                                uiInfo.spriteSelect.gameObject.SetActive(false);
                                uiInfo.wearLabel.text = "Hot";
                                break;
                            case 9:
                                uiInfo.wearSprite.gameObject.SetActive(false);
                                uiInfo.spriteSelect.gameObject.SetActive(true);
                                uiInfo.spriteSelect.spriteName = string.Empty;
                                break;
                        }

                        uiInfo.UserData.SetValue("category", itemList[seq]);


                        // Bound by method name like the limited panel; the product is passed as
                        // the handler's only argument.
                        EventDelegate ed = new EventDelegate(this, "OnItemClick");
                        EventDelegate.Parameter parameter = new EventDelegate.Parameter();
                        parameter.value = itemList[seq];
                        parameter.expectedType = typeof(Product);
                        ed.parameters[0] = parameter;

                        uiInfo.uiEventTrigger.onClick.Clear();
                        uiInfo.uiEventTrigger.onClick.Add(ed);
                    }
                };
                // The callback must be in place before Init, so the cells Init creates get filled.
                m_ShopListScroll.onInitializeItem = onInitializeItem;
                /// 스크롤 뷰 초기화
                m_ShopListScroll.Init(itemList.Count, true);
            }
        }
        /// <summary>
        /// Comparison for List.Sort that orders by OrderIdx descending: returning 1 when the first
        /// value is smaller places it later. Example: OrderIdx 3, 7, 5 sort to 7, 5, 3.
        /// </summary>
        int SortOrder(Product Normal1,Product Normal2)
        {

            if (Normal1.OrderIdx < Normal2.OrderIdx) return 1;
            else if (Normal1.OrderIdx > Normal2.OrderIdx) return -1;
            else return 0;
        }

        /// <summary>
        /// Opens the monthly popup for a daily pack, passing the product in the intent, and
        /// remembers the clicked cell for MonthlyCallBack.
        /// </summary>
        void OnClickGetDailyItemAtMonthly(Product Monthly,UIShopDisplayInfo DisplayObj)
        {
            Dictionary<string, object> intent = new Dictionary<string, object>();
            intent.Add("MonthlyProduct", Monthly);
            m_MonthlyObj = DisplayObj;
            SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(Global.AssetBundlePathes.Ui_Prefab_Popup,
                                                                                                       "UI_MonthlyPopup",
                                                                                                       GameCommon.m_UiCenter, intent,
                                                                                                       MonthlyCallBack);
        }
        
        /// <summary>
        /// Marks the remembered cell as bought only when the popup returns MonthlyPurchase as true;
        /// a null dictionary or a missing key changes nothing.
        /// </summary>
        void MonthlyCallBack(Dictionary<string, object> dic)
        {
            if (dic != null && dic.ContainsKey("MonthlyPurchase"))
            {
                bool Monthlypurchase = (bool)dic["MonthlyPurchase"];

                if(Monthlypurchase)
                {
                    m_MonthlyObj.BottomBg.gameObject.SetActive(true);
                }
            }
        }

        /// <summary>
        /// Stops the ready animation and resets its scale, then opens the mileage list popup with
        /// the claimed levels, the used mileage and the seconds until reset.
        /// </summary>
        public void OnClickGetMileage()
        {
            if(m_MileageNewIcon.activeSelf)
            {
                m_MileageNewIcon.SetActive(false);
                m_TweenAniMileageGetBtn.DOPause();
                m_TweenAniMileageGetBtn.transform.SetLocalScale(Vector3.one);
            }

            //마일리지 UI
            Dictionary<string, object> intent = new Dictionary<string, object>();
            intent.Add("MileageStepList", m_Mileage.UseRewardLevel);
            intent.Add("MileageAmount", m_Mileage.UseMileage);//사용 마일리지
            intent.Add("MileageUntilReset", m_Mileage.RemainSec);
            intent.Add("MileageType", 2);//마일리지보기 팝업 1:충전 2:사용
            SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(Global.AssetBundlePathes.Ui_Prefab_Popup,
                                                                                                                 "UI_Mileage_List_Popup",
                                                                                                                 GameCommon.m_UiCenter, intent);
        }

        /// <summary>
        /// Opens the limited-item popup as a child of this view and fills its texts from the item
        /// table. Clearing m_IsCreate makes the next Initialize skip reloading user data. The
        /// shared buy wiring is done by SetInfoDisplay.
        /// </summary>
        public void OnLimitItemClick(Product Limitproduct)
        {
            UIShopPopUpDisplayInfo iteminfo = SingletonGO<ViewControllerMGR>.Instance.CreateItemWithInfoPopUp(Global.AssetBundlePathes.Ui_Prefab_Popup, "UI_ShopLimitPopup", GameCommon.m_UiCenter) as UIShopPopUpDisplayInfo;

            AddChild(iteminfo);
            m_IsCreate = false;

            iteminfo.ExpLabel.text = UnityHelper.MonoSingleton<InAppPurchaseManager>.Instance.GetPriceString(Limitproduct, false);

            CItemNewInfo limititeminfo = SingletonGO<TableMGR>.Instance.ItemNewInfoData.FindFromItemIndex(Limitproduct.ItemIdx);

            iteminfo.gradeSprite.gameObject.SetActive(false);
            iteminfo.levelLabel.gameObject.SetActive(false);
            iteminfo.nameLabel.gameObject.SetActive(false);
            iteminfo.GoldShopName.text = SingletonGO<StrMGR>.Instance.GetString(limititeminfo.NameStrIdx);

            iteminfo.GoldShopBonus.text = iteminfo.GoldShopName.text;
            iteminfo.AdventureLabel.text = Limitproduct.Label == 1 ? "NEW" : "HOT";
            iteminfo.LimitLabel.text = string.Format("{0}%", Limitproduct.Discount.ToString());
            iteminfo.LimitLabel.gameObject.SetActive(false);
            iteminfo.gradeSpriteBg.gameObject.SetActive(true);
            SetInfoDisplay(iteminfo, Limitproduct);

        }

        /// <summary>
        /// Works like OnLimitItemClick for a regular product. The product name is wrapped in NGUI
        /// color markup inside the localized title format.
        /// </summary>
        public void OnItemClick(Product product)
        {

            UIItemDisplayInfo iteminfo = SingletonGO<ViewControllerMGR>.Instance.CreateItemWithInfoPopUp(Global.AssetBundlePathes.Ui_Prefab_Popup, "UI_ShopPopup", GameCommon.m_UiCenter);
            AddChild(iteminfo);

            m_IsCreate = false;

            iteminfo.nameLabel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString( StrMGR.eKind.System_String, 142), "[FFD200FF]" + SingletonGO<StrMGR>.Instance.GetString(product.ProductNameIdx) + "[-]");
            iteminfo.levelLabel.text = SingletonGO<StrMGR>.Instance.GetString(product.ProductDescIdx);

            SetInfoDisplay(iteminfo, product);
        }


        /// <summary>
        /// Fills a popup's icon, price and buy button. UseItemIdx 100002 compares the cost against
        /// the user's Gold, 100001 against Seed, and any other value against 0. When the balance
        /// covers FinalItemCnt, a delayed close is added before the purchase handler, so one click
        /// runs both in that order. Example: Gold 5000 against a cost of 3000 closes the popup
        /// after 1.3 seconds while the purchase runs; Gold 2000 leaves it open and
        /// OnClickOKBtninPopUp shows the shortage prompt.
        /// </summary>
        void SetInfoDisplay(UIItemDisplayInfo ItemInfo, Product shopItem)
        {
            UIShopPopUpDisplayInfo iteminfo = ItemInfo as UIShopPopUpDisplayInfo;

            CResShopInfo resrowdata = SingletonGO<TableMGR>.Instance.ResourceShopInfoData.FindFromResourceIndex(shopItem.ProductIdx);

            iteminfo.iconTexture.mainTexture = ComUtils.AssetBundles.GetItemIcon<Texture>(resrowdata.IconSpriteName);

            // 100004 products show the store price string and turn on FXHaveObj; other products
            // show FinalItemCnt.
            if (shopItem.UseItemIdx == 100004)
            {
                iteminfo.FXHaveObj.SetActive(true);
                iteminfo.wearLabel.text = UnityHelper.MonoSingleton<InAppPurchaseManager>.Instance.GetPriceString(shopItem, false);

            }
            else
            {
                iteminfo.FXHaveObj.SetActive(false);
                iteminfo.wearLabel.text = ComUtils.GetComma(shopItem.FinalItemCnt);

            }
            int currentHaveItem = 0;

            iteminfo.wearSprite.gameObject.SetActive(false);
            if (shopItem.UseItemIdx == 100002)
            {
                currentHaveItem = SingletonGO<UserAccount>.Instance.UserInfo.Gold;
                iteminfo.wearSprite.spriteName = "icon_gold";
                iteminfo.wearSprite.gameObject.SetActive(true);
            }
            else if (shopItem.UseItemIdx == 100001)
            {
                currentHaveItem = SingletonGO<UserAccount>.Instance.UserInfo.Seed;
                iteminfo.wearSprite.spriteName = "icon_gem";
                iteminfo.wearSprite.gameObject.SetActive(true);
            }

            iteminfo.BuyLabel.text = SingletonGO<StrMGR>.Instance.GetString( StrMGR.eKind.System_String, 25);
            EventDelegate.Parameter parameter = new EventDelegate.Parameter();
            parameter.value = ItemInfo;
            parameter.expectedType = typeof(UIItemDisplayInfo);

            

            EventDelegate.Parameter parameter0 = new EventDelegate.Parameter();
            parameter0.value = currentHaveItem;
            parameter0.expectedType = typeof(int);

            EventDelegate.Parameter parameter1 = new EventDelegate.Parameter();
            parameter1.value = shopItem;
            parameter1.expectedType = typeof(CShopItem);

            EventDelegate.Parameter parameter2 = new EventDelegate.Parameter();
            parameter2.value = iteminfo.iconTexture.transform;
            parameter2.expectedType = typeof(Transform);

            EventDelegate.Parameter parameter3 = new EventDelegate.Parameter();
            parameter3.value = iteminfo.BuyTrigger;
            parameter3.expectedType = typeof(UIEventTrigger);

            EventDelegate.Parameter parameter4 = new EventDelegate.Parameter();
            parameter4.value = iteminfo;
            parameter4.expectedType = typeof(UIShopPopUpDisplayInfo);

            // Bound by method name with five arguments, in the same order as OnClickOKBtninPopUp's
            // parameters.
            EventDelegate ed2 = new EventDelegate(this, "OnClickOKBtninPopUp");
            ed2.parameters[0] = parameter0;
            ed2.parameters[1] = parameter1;
            ed2.parameters[2] = parameter2;
            ed2.parameters[3] = parameter3;//버튼
            ed2.parameters[4] = parameter4;



            // Cleared first so the trigger holds only the handlers added below.
            iteminfo.BuyTrigger.onClick.Clear();
            if (currentHaveItem >= shopItem.FinalItemCnt)
            {
                EventDelegate ed = new EventDelegate(this, "OnClickPopUpDelayClose");
                ed.parameters[0] = parameter;
                iteminfo.BuyTrigger.onClick.Add(ed);
            }
            iteminfo.BuyTrigger.onClick.Add(ed2);

            UnityHelper.MonoSingleton<AnalyticsManager>.Instance.ShopBuyProductTry(shopItem);
        }

        /// <summary>
        /// Closes the popup through CloseDelay instead of at once, so the popup stays on screen
        /// briefly after the buy click.
        /// </summary>
        private void OnClickPopUpDelayClose(UIItemDisplayInfo itemInfo)
        {
            //임시로 1.3초 -> 팝 사운드 딜레이
            StartCoroutine(CloseDelay(itemInfo));
        }

        private IEnumerator CloseDelay(UIItemDisplayInfo itemInfo)
        {
            yield return new WaitForSeconds(1.3f);
            SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(itemInfo, true);
        }

        /// <summary>
        /// Runs the purchase for the buy button. GoodsCount is the balance captured when the popup
        /// was built, not a fresh read. If it is below FinalItemCnt and the product is not 100004,
        /// a prompt offers the matching currency tab. Otherwise, products with a store product code
        /// go through a server payment record and the purchase manager, and products without one
        /// are bought with a ShopBuy request; both paths end in ResponseBuyCommon.
        /// </summary>
        private void OnClickOKBtninPopUp(int GoodsCount, Product shopItem,Transform effectTransform, UIEventTrigger trigger,UIShopPopUpDisplayInfo PopUpInfo)
        {
            int Goods = shopItem.UseItemIdx;

            string goodsText = string.Empty;
            if (Goods == 100001)
            {
                goodsText = SingletonGO<StrMGR>.Instance.GetString( StrMGR.eKind.System_String, 57);
            }
            else if (Goods == 100002)
            {
                goodsText = SingletonGO<StrMGR>.Instance.GetString( StrMGR.eKind.System_String, 56);
            }

            int requestGoods = shopItem.FinalItemCnt;

            // Shortage case. OK on the prompt switches to the missing currency's tab: 100001 opens
            // tab 2 with toggle 1, and 100002 opens tab 3 with toggle 2. It then closes the item
            // popup; cancel does nothing.
            if (GoodsCount < requestGoods && Goods != 100004)
            {
                UI_CommonPopup.DelOk ok = delegate ()
                {
                    /// 시드 , 골드 상점 이동하는 UI원으로 이동하기
                    if (Goods == 100001)
                    {
                        OnTopMenuAccess(2, 1);
                    }
                    else if (Goods == 100002)
                    {
                        OnTopMenuAccess(3, 2);
                    }


                    SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(PopUpInfo, true);
                };

                UI_CommonPopup.DelCancel cancel = delegate ()
                {
                    
                };
                SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut(string.Empty, goodsText, ok, cancel);
                LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(RootView.GetComponent<UIPanel>().depth - 2);

            }
            else if (UnityHelper.MonoSingleton<InAppPurchaseManager>.Instance)
            {
                // 인앱빌링으로 보낸다.
                string productID = SingletonGO<TableMGR>.Instance.GetShopProductCode(shopItem.ProductIdx);

                // A non-empty product code means a store purchase. PaymentStart first registers
                // the payment on the server and returns paymentIdx; only after that is input
                // blocked and the store purchase started. A failed PaymentStart reply does nothing
                // here.
                if (!string.IsNullOrEmpty(productID))
                {
                    WebRequest.PaymentStart(shopItem.ProductIdx, shopItem.SaleType, (response) =>
                    {
                        if (response.Success)
                        {
                            int paymentIdx = response.GetValue<int>("paymentIdx");

                            // Input stays blocked until the purchase manager's result callback
                            // releases it.
                            AllowBackKey = false;
                            UICamera.ignoreAllEvents = true;
                            SingletonGO<ViewControllerMGR>.Instance.ShowRequestIndicator(SingletonGO<StrMGR>.Instance.GetString( StrMGR.eKind.UI_String, 79));

                            // Outside the editor on the ChinaMarket_MJ market, the order-based
                            // purchase is used. Its success path closes the popup and calls
                            // ResponseBuyCommon(null), which returns at once on that market, so no
                            // payment completion is sent from here and the list is not refreshed.
                            if (!Application.isEditor && AppSettings.Instance.MarketKind == AppSettings.eMarketKind.ChinaMarket_MJ)
                            {
                                // The result callback is assigned before the purchase starts and
                                // replaces any earlier one, so the result comes back to this
                                // popup's closure.
                                UnityHelper.MonoSingleton<InAppPurchaseManager>.Instance.OnPurchasedResultCallback = delegate (dalmeTra.BlueMarbleM.Client.InAppPurchase.PurchasedResult result)
                                {
                                    AllowBackKey = true;
                                    UICamera.ignoreAllEvents = false;
                                    SingletonGO<ViewControllerMGR>.Instance.StopRequestIndicator();

                                    if (result.Success)
                                    {
                                        UI_CommonPopup.DelOk reprocess = delegate ()
                                        {
                                            trigger.onClick.Clear();
                                            PopUpInfo.OnClickPopUpClose();

                                            ResponseBuyCommon(null);
                                        };

                                        SingletonGO<ViewControllerMGR>.Instance.NotifyMessageBox(SingletonGO<StrMGR>.Instance.GetString( StrMGR.eKind.System_String,186), reprocess);
                                    }
                                    else
                                    {
                                        UI_CommonPopup.DelOk cancel = delegate ()
                                        {
                                        };
                                        SingletonGO<ViewControllerMGR>.Instance.NotifyMessageBox(result.Error, cancel);
                                    }
                                };

                                UnityHelper.MonoSingleton<InAppPurchaseManager>.Instance.BuyProductWithOrder(shopItem.ProductIdx, paymentIdx, SingletonGO<StrMGR>.Instance.GetString(shopItem.ProductNameIdx), shopItem.FinalItemCnt);
                            }
                            else
                            {

                                // Default store path: on success it records the effect source and
                                // item index, clears the trigger so the button cannot buy twice,
                                // closes the popup, and sends the receipt and signature to
                                // PaymentComplete, whose reply reaches ResponseBuyCommon. A
                                // failure shows the store's error text.
                                UnityHelper.MonoSingleton<InAppPurchaseManager>.Instance.OnPurchasedResultCallback = delegate (dalmeTra.BlueMarbleM.Client.InAppPurchase.PurchasedResult result)
                                {
                                    AllowBackKey = true;
                                    UICamera.ignoreAllEvents = false;
                                    SingletonGO<ViewControllerMGR>.Instance.StopRequestIndicator();

                                    if (result.Success)
                                    {
                                        effectStartTrans = effectTransform;
                                        BuyItemIdx = shopItem.ItemIdx;
                                        trigger.onClick.Clear();
                                        PopUpInfo.OnClickPopUpClose();

                                        WebRequest.PaymentComplete(paymentIdx, result.Receipt, result.Signature, shopItem, ResponseBuyCommon);
                                    }
                                    else
                                    {
                                        UI_CommonPopup.DelOk ok = delegate ()
                                        {
                                        };
                                        SingletonGO<ViewControllerMGR>.Instance.NotifyMessageBox(result.Error, ok);
                                    }
                                };

                                UnityHelper.MonoSingleton<InAppPurchaseManager>.Instance.BuyProduct(shopItem.ProductIdx);

                            }
                        }
                    });
                }
                else
                {
                    // In-game currency purchase: the effect data is recorded and the trigger
                    // cleared before ShopBuy is sent, so a second click during the request does
                    // nothing.
                    effectStartTrans = effectTransform;
                    BuyItemIdx = shopItem.ItemIdx;
                    trigger.onClick.Clear();
                    WebRequest.ShopBuy(shopItem, ResponseBuyCommon);
                }
            }
        }

        /// <summary>
        /// Applies a purchase reply. It updates mileage and merges the first updated user product
        /// into m_UserProductList by ProductIdx, replacing the entry or appending it. It then
        /// recomputes the refresh time, drops limited items that can no longer be bought the same
        /// way SetList does, plays the reward effect, rebuilds the current tab and shows a toast. A
        /// null response returns early only on the ChinaMarket_MJ market; an unsuccessful reply
        /// changes nothing.
        /// </summary>
        private void ResponseBuyCommon(WebResponse.ResponseData response)
        {
            if(AppSettings.Instance.MarketKind == AppSettings.eMarketKind.ChinaMarket_MJ && response==null)
                return;
            else if (response.Success)
            {
                var responseData = WebResponseShopBuy.Create(response);
                m_Mileage = responseData.mileage.current;

                bool isCheck = false;
                // Only updated[0] is read, so the reply must hold at least one updated entry.
                for (int i = 0; i < m_UserProductList.Count; i++)
                {
                    if (m_UserProductList[i].ProductIdx == responseData.uproducts.updated[0].ProductIdx)
                    {
                        isCheck = true;

                        m_UserProductList[i] = responseData.uproducts.updated[0];
                        break;
                    }
                }

                if (!isCheck)
                {
                    m_UserProductList.Add(responseData.uproducts.updated[0]);
                }

                for (int i = 0; i < m_UserProductList.Count; i++)
                {
                    if (m_LimitRefreashTime == 0)
                    {
                        if (m_UserProductList[i].OpenTime > 0)
                            m_LimitRefreashTime = m_UserProductList[i].OpenTime;
                    }

                    if (m_UserProductList[i].OpenTime > 0 &&
                        m_LimitRefreashTime > m_UserProductList[i].OpenTime)
                    {
                        m_LimitRefreashTime = m_UserProductList[i].OpenTime;
                    }


                    if (m_LimitCashItem != null &&
                        m_LimitCashItem.ProductIdx == m_UserProductList[i].ProductIdx &&
                        m_UserProductList[i].Purchasable == 0)
                    {
                        m_LimitCashItem = null;
                    }
                    if (m_LimitGoldItem != null &&
                        m_LimitGoldItem.ProductIdx == m_UserProductList[i].ProductIdx &&
                        m_UserProductList[i].Purchasable == 0)
                    {
                        m_LimitGoldItem = null;
                    }
                    if (m_LimitBalloonItem != null &&
                        m_LimitBalloonItem.ProductIdx == m_UserProductList[i].ProductIdx &&
                        m_UserProductList[i].Purchasable == 0)
                    {
                        m_LimitBalloonItem = null;
                    }
                }

                SetMileage();
                // Chooses the effect from the bought item index: 100003 sets m_IsPerformance,
                // 100002 plays the gold effect from the popup icon's transform, and 100001 plays
                // the seed effect. Any other index plays nothing. Without recorded effect data,
                // m_IsPerformance is set instead.
                if (effectStartTrans != null && BuyItemIdx != -1)
                {
                    if (BuyItemIdx == 100003)
                    {
                        LobbySceneController.Instance.m_IsPerformance = true;
                    }
                    else if (BuyItemIdx == 100002)
                    {
                        LobbySceneController.Instance.performanceAddGold(effectStartTrans);
                    }
                    else if (BuyItemIdx == 100001)
                    {
                        LobbySceneController.Instance.performanceAddSeed(effectStartTrans);

                    }

                }
                else
                {
                    LobbySceneController.Instance.m_IsPerformance = true;
                }

                // The limited panel is hidden first; CreateItemUIList shows it again if the tab
                // still has a limited item.
                m_Elizabeth.SetActive(true);
                m_LimitItemObj.SetActive(false);
                CreateItemUIList((int)tabType);

                SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString( StrMGR.eKind.System_String,186), 0, Global.ToastType.toast_default, 1f);
            }
        }

        public void OnClickShopClose()
        {
            SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this, false);
        }

        /// <summary>
        /// Handler for the tab toggles, where Tag is the TabType value. It acts only for the toggle
        /// being turned on, so the off event of the previously selected toggle is ignored. After
        /// mapping the tag to tabType, it shows the matching live-operation popup and rebuilds the
        /// list.
        /// </summary>
        public void OnToggleItemCategory(int Tag)
        {
            if (UIToggle.current != null && UIToggle.current.value)
            {
                //临时限制数据外无法选择
                if (AppSettings.Instance.IsLimitShopGoods)
                {
                    // In limited-goods mode, a tag other than 3 or 4 is refused with a message box
                    // whose OK turns the toggles back to the current tab at index curTag - 1. That
                    // is gold when the current tab is neither gold nor balloon. tabType stays
                    // unchanged.
                    int curTag = 0;
                    if(tabType == TabType.Gold)
                    {
                        curTag = 3;
                    }
                    else if(tabType == TabType.Balloon)
                    {
                        curTag = 4;
                    }
                    else
                    {
                        curTag = 3;
                    }
                    if (Tag != 3 && Tag != 4)
                    {
                        UI_CommonPopup.DelOk ok_0 = delegate ()
                        {
                            for (int i = 0; i < m_ToggleList.Count; i++)
                            {
                                if (i != (curTag - 1))
                                {
                                    m_ToggleList[i].value = false;
                                }
                                else
                                {
                                    m_ToggleList[i].value = true;
                                }
                            }
                        };
                        SingletonGO<ViewControllerMGR>.Instance.NotifyMessageBox("暂未开放", ok_0);

                        return;
                    }
                }

                // Tags outside 1 to 4 leave tabType unchanged, so the previous tab is rebuilt.
                switch (Tag)
                {
                    case 1:
                        tabType = TabType.DailyPack;
                        break;
                    case 2:
                        tabType = TabType.Cash;
                        break;
                    case 3:
                        tabType = TabType.Gold;
                        break;
                    case 4:
                        tabType = TabType.Balloon;
                        break;

                }
                switch(tabType)
                {
                    case TabType.Cash:
                        UnityHelper.MonoSingleton<IGAWorksManager>.Instance.ShowPopUp(IGAWorksManager.LiveOperation.LinkGemShop);
                        break;
                    case TabType.Gold:
                        UnityHelper.MonoSingleton<IGAWorksManager>.Instance.ShowPopUp(IGAWorksManager.LiveOperation.LinkGoldShop);
                        break;
                    case TabType.Balloon:
                        UnityHelper.MonoSingleton<IGAWorksManager>.Instance.ShowPopUp(IGAWorksManager.LiveOperation.LinkBalloonShop);
                        break;
                    case TabType.DailyPack:
                        UnityHelper.MonoSingleton<IGAWorksManager>.Instance.ShowPopUp(IGAWorksManager.LiveOperation.LinkDailyPackShop);
                        break;

                }

                CreateItemUIList((int)tabType);
            }
        }

        /// <summary>
        /// Switches tabs from outside the toggles, as the shortage prompt does. tTag is the TabType
        /// value and ToggleIndex the toggle to turn on, which is tTag - 1 in the calls shown. The
        /// list is built first and the toggle set afterwards.
        /// </summary>
        public void OnTopMenuAccess(int tTag, int ToggleIndex)
        {
            switch (tTag)
            {
                case 2:
                    tabType = TabType.Cash;
                    break;
                case 3:
                    tabType = TabType.Gold;
                    break;
                case 4:
                    tabType = TabType.Balloon;
                    break;
                case 1:
                    tabType = TabType.DailyPack;
                    break;
            }

            CreateItemUIList((int)tabType);

            m_ToggleList[ToggleIndex].value = true;

        }

        /// <summary>
        /// Tweens the mileage bar from its current value to targetValue / maxInnerValue over half a
        /// second. Example: 1500 of 3000 moves the bar to 0.5.
        /// </summary>
        private void coShowMileageChange(int targetValue, int maxInnerValue)
        {
            float curvalue = m_MileageProgressbar.value;
            float targetvalue = (float)targetValue / (float)maxInnerValue;
            DOTween.To(() => m_MileageProgressbar.value, x => m_MileageProgressbar.value = x, targetvalue, 0.5f).OnComplete(() =>
            {

            });
            
        }


        #region Override
        /// <summary>
        /// The back key closes the shop the same way as its close button.
        /// </summary>
        protected override void BackButton()
        {
            OnClickShopClose();
        }
        #endregion

        /// <summary>
        /// Drives two one-second countdowns while either is positive. m_Time is increased after the
        /// check and reduced by exactly 1 per tick, so the remainder carries over and at most one
        /// tick happens per frame. Example: with 0.4-second frames, m_Time reads 0.4, 0.8, then
        /// 1.2; the next frame ticks and leaves 0.2 before adding its own 0.4.
        /// </summary>
        void Update()
        {
            if (m_LimitRefreashTime > 0 || 
                m_CurLeftTime>0)
            {
                if (m_Time >= 1.0f)
                { 
                    m_Time = m_Time - 1.0f;

                    if(m_LimitRefreashTime > 0)
                    {
                        // When the refresh time runs out, CreateContents reloads user data through
                        // Initialize and the current tab is rebuilt.
                        m_LimitRefreashTime--;
                        if(m_LimitRefreashTime<1)
                        {
                            CreateContents();
                            CreateItemUIList((int)tabType);
                        }
                    }

                    // Each limited item's CloseDate is decremented together with m_CurLeftTime, so
                    // a rebuild of any tab shows the same remaining time instead of the
                    // catalogue's original value.
                    if (m_CurLeftTime > 0)
                    {
                        if(m_LimitCashItem!=null)
                        {
                            m_LimitCashItem.CloseDate--;
                        }
                        if (m_LimitGoldItem != null)
                        {
                            m_LimitGoldItem.CloseDate--;
                        }
                        if (m_LimitBalloonItem != null)
                        {
                            m_LimitBalloonItem.CloseDate--;
                        }

                        
                        m_CurLeftTime--;

                        m_LimitTime.text = ComUtils.GetFormatTime(m_CurLeftTime);

                        // At zero the catalogue is requested again with input blocked, then user
                        // data is reloaded and the tab rebuilt. ShopListCallBack later replaces
                        // the limited items.
                        if(m_CurLeftTime<1)
                        {
                            AllowBackKey = false;
                            UICamera.ignoreAllEvents = true;

                            WebRequest.ShopList(1, ShopListCallBack);
                            CreateContents();
                            CreateItemUIList((int)tabType);

                        }

                    }
                }

                m_Time += Time.deltaTime;

            }
        }

        /// <summary>
        /// Hides the m_RightOfDefenseObj information object; OnClickOnPopup below shows it again.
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
