/*
 * Displays one costume entry that is either owned or for sale, and routes its clicks. SetDisplay
 * stores the callbacks and costume data and shows the use-time and activation-time labels. It then
 * either fills the owned view from the costume tables and hands off to SetWearStat, or fills the
 * sale view through SetProduct. State records what the purchase button means: 0 when worn by a
 * character, 1 when wearable on a character, 2 otherwise. OnClickPurchase, the detail popup and
 * GetCallState all read State. SetProduct can also be called on its own with isnew to build the
 * costume data from a product, and Update refreshes the time label each frame while the activation
 * time is positive.
 */
using UnityEngine;

namespace dalmeTra.BlueMarbleM.Client.UI
{
    /// <summary>
    /// Costume pack list item.
    /// </summary>
    public sealed class UICostumePackDisplayInfo : UIItemDisplayInfo
    {
        /// <summary>
        /// Callbacks set by SetDisplay (all three) or SetMethod (wear and purchase only). Each
        /// click handler does nothing while its callback is null.
        /// </summary>
        private OnMethod<int, UICostumePackDisplayInfo> onMethodWear;
        private OnMethod<int, int> onMethodShow;
        private OnMethod<Product> onMethodPurchase;

        /// <summary>
        /// The bottom background sprite.
        /// </summary>
        public UISprite BottomBGSprite;

        /// <summary>
        /// The purchase background sprite.
        /// </summary>
        public UISprite PurchaseBGSprite;

        /// <summary>
        /// The wear collider.
        /// </summary>
        public BoxCollider WearCollider;

        /// <summary>
        /// Copied from the costume list data in SetDisplay. It is passed to the wear and show
        /// callbacks.
        /// </summary>
        public int CostumeIdx = 0;

        /// <summary>
        /// The label grid.
        /// </summary>
        public UIGrid LabelGrid;

        /// <summary>
        /// The not have object.
        /// </summary>
        public GameObject NotHaveObj;

        /// <summary>
        /// The prgrid root object.
        /// </summary>
        public GameObject PRGridRootObj;

        /// <summary>
        /// The practive object.
        /// </summary>
        public GameObject PRActiveObj;

        /// <summary>
        /// The PR period label.
        /// </summary>
        public UILabel PRPeriodLabel;

        /// <summary>
        /// The char grade frame.
        /// </summary>
        public UISprite CharGradeFrame;

        /// <summary>
        /// The char bottom.
        /// </summary>
        public UISprite CharBottom;

        public GameObject ShowObj;

        /// <summary>
        /// Set to 0, 1 or 2 by SetWearStat and SetProduct. It starts at 2, so the detail popup and
        /// GetCallState treat an entry never passed through SetWearStat as not wearable.
        /// </summary>
        private int State = 2;
        private bool IsHave;
        /// <summary>
        /// -1 means SetWearStat was given no character index; it is checked by OnClickPurchase.
        /// </summary>
        private int UserCharIdx = -1;

        /// <summary>
        /// Set by SetDisplay or rebuilt by SetProduct with isnew. OnClickPurchase, OnClickShow,
        /// OnClickShowDetail and Update all read it.
        /// </summary>
        private CostumeDataList CostumeDataInfo;

        /// <summary>
        /// Grade sprite colours. The infinite-period colour is applied when UseItemIdx is 100004,
        /// the period colour to other products, and the get-character colour to owned costumes.
        /// </summary>
        private Color InfinitePeriodColor = new Color32(197, 103, 168, 255);
        private Color PeriodColor = new Color32(78, 189, 224, 255);
        private Color GetCharacterColor = new Color32(78, 189, 0, 255);

        /// <summary>
        /// Bottom-bar counterparts of the colours above, applied to BottomBGSprite in the same
        /// three cases.
        /// </summary>
        private Color BottomInfinitePeriodColor = new Color32(139, 86, 123, 255);
        private Color BottomPeriodColor = new Color32(96, 130, 187, 255);
        private Color BottomGetCharacterColor = new Color32(96, 130, 0, 255);

        /// <summary>
        /// Sets the display.
        /// </summary>
        /// <returns><c>true</c>, if display was set, <c>false</c> otherwise.</returns>
        /// <param name="userCharCard">User char card.</param>
        /// <param name="costumeListData">Costume list data.</param>
        /// <param name="wearmethod">Wearmethod.</param>
        /// <param name="showmethod">Showmethod.</param>
        /// <param name="methodPurchase">Method purchase.</param>
        /// <param name="ishave">If set to <c>true</c> ishave.</param>
        public bool SetDisplay(UserCharCard userCharCard, CostumeDataList costumeListData, OnMethod<int, UICostumePackDisplayInfo> wearmethod, OnMethod<int, int> showmethod, OnMethod<Product> methodPurchase, bool ishave)
        {
            // Fields are assigned before any branch, so the callbacks and data are already in
            // place for the early return below and for SetProduct.
            IsHave = ishave;
            onMethodWear = wearmethod;
            onMethodShow = showmethod;
            onMethodPurchase = methodPurchase;
            CostumeDataInfo = costumeListData;
            CostumeIdx = costumeListData.costumeListData.CostumeIdx;
            spriteSelect.gameObject.SetActive(IsHave);
            spriteNew.gameObject.SetActive(!IsHave);
            ExpLabel.gameObject.SetActive(!IsHave);

            // A use limit above zero shows the remaining time formatted by GetFormatTimeLeft. Zero
            // or below hides the label.
            if (costumeListData.UseLimitTime > 0)
            {
                AdventureLabel.gameObject.SetActive(true);
                AdventureLabel.text = string.Format("{0}:{1}", SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 191), string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 205), ComUtils.GetFormatTimeLeft(costumeListData.UseLimitTime)));
            }
            else
            {
                AdventureLabel.gameObject.SetActive(false);
            }

            // An activation limit above zero shows the PR objects and period text. The same value
            // later drives Update.
            if (costumeListData.ActLimitTime > 0)
            {
                PRActiveObj.SetActive(true);
                PRGridRootObj.SetActive(true);
                PRPeriodLabel.text = string.Format("{0} {1}", SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 137), ComUtils.GetFormatTimeLeft(costumeListData.ActLimitTime));
            }
            else
            {
                PRActiveObj.SetActive(false);
                PRGridRootObj.SetActive(false);
            }

            // Owned costumes move the time label to y -62 (sale entries use -104) and hide the
            // grade background.
            if (IsHave)
            {
                gradeSpriteBg.gameObject.SetActive(false);
                AdventureLabel.transform.localPosition = new Vector3(0f, -62f, 0f);

                CostumeDataInfo costumedata = SingletonGO<TableMGR>.Instance.CostumeData.FindFromCostumeIdx(CostumeIdx);
                // Returns false with the entry only partly filled when the costume index is
                // missing from the table.
                if (costumedata == null)
                {
                    return false;
                }

                ResCostumeDataInfo rescostumedata = SingletonGO<TableMGR>.Instance.ResCostumeData.FindFromResCostumeIdx(costumedata.CostumeResIdx);
                iconTexture.mainTexture = ComUtils.AssetBundles.GetCostumeIcon<Texture>(rescostumedata.IconFileName);

                nameLabel.text = SingletonGO<StrMGR>.Instance.GetString(costumedata.NameStrIdx);

                WearCollider.enabled = false;

                // The lower-cased grade name completes both sprite names. A converter result of
                // "SS" gives img_character_bg_grade_ss and img_character_frame_grade_ss.
                string		gradestring = SingletonGO<TableMGR>.Instance.CharacterGradeConverter(costumedata.Grade).ToLower();
                spriteSelect.spriteName         = string.Format("{0}{1}", "img_character_bg_grade_", gradestring);
                CharGradeFrame.spriteName       = string.Format("{0}{1}", "img_character_frame_grade_", gradestring);

                // Grades outside C to SSS keep this gray default.
                Color		color = Color.gray;

                switch ((Global.GradeIdx)costumedata.Grade)
                {
                    case Global.GradeIdx.C:
                        color = Color.gray;
                        break;
                    case Global.GradeIdx.B:
                        color = new Color32(98, 107, 66, 255);
                        break;
                    case Global.GradeIdx.A:
                        color = new Color32(58, 90, 135, 255);
                        break;
                    case Global.GradeIdx.S:
                        color = new Color32(165, 82, 39, 255);
                        break;
                    case Global.GradeIdx.SS:
                        color = new Color32(211, 151, 39, 255);
                        break;
                    case Global.GradeIdx.SSS:
                        color = new Color32(255, 204, 8, 255);
                        break;
                }

                CharBottom.color = color;
                gradeSprite.color = GetCharacterColor;
                BottomBGSprite.color = BottomGetCharacterColor;

                // The result is true only when the character card already wears this costume.
                return SetWearStat(userCharCard.CostumeIdx == CostumeIdx, userCharCard.UserCharIdx);
            }
            else
            {
                // IsHave is false in this branch, so the wear label is hidden and the purchase
                // background is shown.
                wearLabel.gameObject.SetActive(IsHave);
                PurchaseBGSprite.gameObject.SetActive(!IsHave);
                AdventureLabel.transform.localPosition = new Vector3(0f, -104f, 0f);

                SetProduct(CostumeDataInfo.ProductData);
            }
            // Sale entries always return false.
            return false;
        }

        /// <summary>
        /// Sets the wear stat.
        /// </summary>
        /// <returns><c>true</c>, if wear stat was set, <c>false</c> otherwise.</returns>
        /// <param name="iswear">If set to <c>true</c> iswear.</param>
        /// <param name="usercharidx">Usercharidx.</param>
        public bool SetWearStat(bool iswear, int usercharidx)
        {
            // NotHaveObj is hidden first and shown again only in the two no-character cases below.
            NotHaveObj.SetActive(false);
            UserCharIdx = usercharidx;

            // Four outcomes are possible. Worn with a character gives State 0 and text 96. Worn
            // with -1 gives State 2 and text 991. Not worn with a character gives State 1 with a
            // green button and text 259. Not worn with -1 gives State 2 with a dark yellow button
            // and text 417.
            if (iswear)
            {
                wearLabel.gameObject.SetActive(iswear);
                PurchaseBGSprite.gameObject.SetActive(!iswear);
                if (usercharidx != -1)
                {
                    State = 0;
                    wearLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 96);
                }
                else
                {
                    State = 2;
                    wearLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 991);
                    NotHaveObj.SetActive(true);
                }
            }
            else
            {
                if (usercharidx != -1)
                {
                    State = 1;
                    PurchaseBGSprite.color = Color.white;
                    PurchaseBGSprite.spriteName = "btn_basic_green";
                    LimitLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 259);
                }
                else
                {
                    State = 2;
                    PurchaseBGSprite.color = new Color32(67, 67, 67, 255);
                    PurchaseBGSprite.spriteName = "btn_basic_yellow";
                    LimitLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 417);
                    NotHaveObj.SetActive(true);
                }

                wearLabel.gameObject.SetActive(iswear);
                PurchaseBGSprite.gameObject.SetActive(!iswear);
            }

            // Re-lays LabelGrid after the visibility changes above.
            LabelGrid.Reposition();

            // Returns the worn flag unchanged, and SetDisplay passes it on to its caller.
            return iswear;
        }

        /// <summary>
        /// Sets the product.
        /// </summary>
        /// <param name="product">Product.</param>
        /// <param name="isnew">If set to <c>true</c> isnew.</param>
        public void SetProduct(Product product, bool isnew = false)
        {
            // With isnew the costume data is rebuilt from the product. The item table entry for
            // ItemIdx gives, through ItemVal, the costume index to look up. ActLimitTime becomes 1
            // for IsEvent 2 and -1 otherwise, so Update only refreshes event products.
            if (isnew)
            {
                CostumeDataInfo = new CostumeDataList();
                CItemNewInfo costumeTicketitem = SingletonGO<TableMGR>.Instance.ItemNewInfoData.FindFromItemIndex(product.ItemIdx);
                CostumeDataInfo costumedata = SingletonGO<TableMGR>.Instance.CostumeData.FindFromCostumeIdx(costumeTicketitem.ItemVal);
                CostumeDataInfo.ProductData = product;
                CostumeDataInfo.IsHave = false;
                CostumeDataInfo.costumeListData = costumedata;
                CostumeDataInfo.ActLimitTime = (product.IsEvent == 2) ? 1 : -1;
            }

            // The sale-view reset runs only when NotHaveObj is assigned. It hides the owned and PR
            // widgets, shows the PR badge for IsEvent 2, and shows the yellow purchase button.
            if (NotHaveObj != null)
            {
                PurchaseBGSprite.spriteName = "btn_basic_yellow";
                NotHaveObj.SetActive(false);
                PRActiveObj.SetActive(product.IsEvent == 2);
                PRGridRootObj.SetActive(false);
                AdventureLabel.gameObject.SetActive(false);
                wearLabel.gameObject.SetActive(false);
                PurchaseBGSprite.gameObject.SetActive(true);
            }

            // State is set to 2 unconditionally, so after this call the entry is never treated as
            // wearable.
            State = 2;
            if (LimitLabel != null)
            {
                LimitLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 25);
            }

            CResShopInfo resinfo = SingletonGO<TableMGR>.Instance.ResourceShopInfoData.FindFromResourceIndex(product.ProductIdx);
            // Name, badge, price and icon are filled only when a shop resource exists for
            // ProductIdx. Otherwise they keep their previous values.
            if (resinfo != null)
            {
                nameLabel.text = SingletonGO<StrMGR>.Instance.GetString(product.ProductNameIdx);

                spriteNew.gameObject.SetActive(true);

                // Label 1 shows NEW, label 2 shows HOT, and any other value hides the badge.
                if (product.Label == 1)
                {
                    levelLabel.text = "NEW";
                    spriteNew.spriteName = "img_package_new";
                }
                else if (product.Label == 2)
                {
                    levelLabel.text = "HOT";
                    spriteNew.spriteName = "img_shop_ribbon";
                }
                else
                {
                    spriteNew.gameObject.SetActive(false);
                }

                // UseItemIdx 100004 shows the price string from InAppPurchaseManager with the pink
                // line and no currency icon. Other products show FinalItemCnt with a blue line and
                // a currency icon. That icon is set for 100002 and 100001 and otherwise left as it
                // was.
                if (product.UseItemIdx == 100004)
                {
                    gradeSpriteLine.spriteName = "box_pack_pinkline";
                    gradeSprite.color = InfinitePeriodColor;
                    ExpLabel.text = UnityHelper.MonoSingleton<InAppPurchaseManager>.Instance.GetPriceString(product, false);
                    Adventure.gameObject.SetActive(false);
                    if (BottomBGSprite != null)
                    {
                        BottomBGSprite.color = BottomInfinitePeriodColor;
                    }
                }
                else
                {
                    if (product.UseItemIdx == 100002)
                    {
                        Adventure.spriteName = "icon_gold";
                    }
                    else if (product.UseItemIdx == 100001)
                    {
                        Adventure.spriteName = "icon_gem";
                    }

                    gradeSpriteLine.spriteName = "box_pack_blueline";
                    gradeSprite.color = PeriodColor;
                    ExpLabel.text = ComUtils.GetComma(product.FinalItemCnt);
                    Adventure.gameObject.SetActive(true);
                    if (BottomBGSprite != null)
                    {
                        BottomBGSprite.color = BottomPeriodColor;
                    }
                }

                iconTexture.mainTexture = ComUtils.AssetBundles.GetItemIcon<Texture>(resinfo.IconSpriteName);
            }

            gradeSpriteBg.gameObject.SetActive(true);
            // Rarity 1 to 3 chooses the list background sprite. Other values keep the previous
            // sprite.
            switch (product.Rarity)
            {
                case 1:
                    gradeSpriteBg.spriteName = "img_shop_royal_list";
                    break;
                case 2:
                    gradeSpriteBg.spriteName = "img_shop_noble_list";
                    break;
                case 3:
                    gradeSpriteBg.spriteName = "img_shop_normal_list";
                    break;
            }

            if (LabelGrid != null)
            {
                LabelGrid.Reposition();
            }
        }

        /// <summary>
        /// Sets the method.
        /// </summary>
        /// <param name="wearmethod">Wearmethod.</param>
        /// <param name="methodPurchase">Method purchase.</param>
        /// <param name="ishave">If set to <c>true</c> ishave.</param>
        public void SetMethod(OnMethod<int, UICostumePackDisplayInfo> wearmethod, OnMethod<Product> methodPurchase, bool ishave)
        {
            // Rebinds ownership and the wear and purchase callbacks without touching the display.
            // The show callback keeps its previous value.
            IsHave = ishave;

            onMethodWear = wearmethod;
            onMethodPurchase = methodPurchase;
        }

        /// <summary>
        /// Ons the click wear.
        /// </summary>
        public void OnClickWear()
        {
            if (onMethodWear != null)
            {
                onMethodWear(CostumeIdx, this);
            }
        }

        /// <summary>
        /// Ons the click purchase.
        /// </summary>
        public void OnClickPurchase()
        {
            // A State of 1 with no character index ignores the click. Otherwise owned entries go
            // to the wear callback, and unowned entries pass their product to the purchase
            // callback.
            if (State == 1 && UserCharIdx == -1)
                return;

            if (IsHave)
            {
                OnClickWear();
            }
            else if (onMethodPurchase != null)
            {
                onMethodPurchase(CostumeDataInfo.ProductData);
            }
        }

        /// <summary>
        /// Ons the click show.
        /// </summary>
        public void OnClickShow()
        {
            if (onMethodShow != null)
            {
                // Passes the activation limit so the receiver gets the same time value this entry
                // uses for its label.
                onMethodShow(CostumeIdx, CostumeDataInfo.ActLimitTime);
            }
        }

        /// <summary>
        /// Ons the click show detail.
        /// </summary>
        public void OnClickShowDetail()
        {
            // The popup is loaded from the lobby bundle and cast with as. The costume is looked up
            // by the index stored in the costume data, not by the CostumeIdx field.
            LobbyUI_Costume_Detail_Info_Popup costumeDetailInfoPopup = SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(dalmeTra.BlueMarbleM.Client.Global.AssetBundlePathes.Ui_Prefab_Lobby, Global.LOBBY_UI_COSTUME_DETAIL_INFO_POPUP, null, null, null, null, true) as LobbyUI_Costume_Detail_Info_Popup;

            CostumeDataInfo costumedata = SingletonGO<TableMGR>.Instance.CostumeData.FindFromCostumeIdx(CostumeDataInfo.costumeListData.CostumeIdx);
            // GetCallState is handed to the popup as its callback, together with the current
            // State.
            costumeDetailInfoPopup.Init(costumedata, CostumeDataInfo.ActLimitTime, State, GetCallState);
        }

        /// <summary>
        /// Only State 1 triggers wearing. For 0 and 2 the popup's callback has no effect.
        /// </summary>
        private void GetCallState()
        {
            switch (State)
            {
                case 1:
                    OnClickWear();
                    break;
            }
        }

        /// <summary>
        /// Each frame with a positive activation limit, the time label text is rewritten through
        /// GetFormatTimeFriend.
        /// </summary>
        void Update()
        {
            if (CostumeDataInfo != null && CostumeDataInfo.ActLimitTime > 0)
            {
                AdventureLabel.text = ComUtils.GetFormatTimeFriend(CostumeDataInfo.ActLimitTime);
            }
        }
    }
}
