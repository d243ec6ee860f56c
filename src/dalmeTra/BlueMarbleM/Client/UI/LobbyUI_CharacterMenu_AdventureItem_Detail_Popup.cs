/*
 * Shows a detail popup for one item: an adventure reward item, a hero or other table item, or a
 * black shop product passed in through the Intent dictionary. CreateContents reads the Intent keys
 * and hands off to SetItemIconUI, SetHeroItemIconUI or SetBlackItem, which fill the labels,
 * sprites and buttons from the table and string managers. SetItemIconUI also records which weekday
 * slots are open today in m_OpenStateList. OnClickAdventureDirect reads that list and may ask the
 * server for the adventure list; when that adventure is closed it stores the drop area in the
 * static ShortcutsAdventureIndex and closes, and DestroyContents then returns the area through
 * IntentReturn. For black shop products, the buy handler checks the currency balance and sends the
 * purchase. The reward info view fills a recycled scroll list with synthesis entries, owned ones
 * first, while a coroutine shows or hides the "have" effect objects by their horizontal position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;


namespace dalmeTra.BlueMarbleM.Client.UI
{
    /// <summary>
    /// A ViewController used as a popup. Most public fields are widgets assigned in the scene, and
    /// the private fields hold state shared between the setup methods and the click handlers.
    /// </summary>
    public sealed class LobbyUI_CharacterMenu_AdventureItem_Detail_Popup : ViewController
    {
        /// <summary>
        /// Static, so it keeps its value after the popup is destroyed. It starts at -1 and is set
        /// to m_DropArea only in ResponseUserAdventureList, just before the popup closes for a
        /// direct jump.
        /// </summary>
        public static int ShortcutsAdventureIndex = -1;
        /// <summary>
        /// Groups the icon widgets of one item so they can be assigned as a unit in the inspector.
        /// The struct is a value type, so m_ItemIconUI holds its own copy of these references.
        /// </summary>
        [System.Serializable]
        public struct ItemIconUI
        {
            public UITexture icon;
            public UISprite grade;
            public UISprite spriteBg;
            public UISprite spriteLine;
        }
        /// <summary>
        /// Groups the text labels of one item entry for assignment in the inspector, the same way
        /// ItemIconUI groups the icon widgets.
        /// </summary>
        [System.Serializable]
        public struct ItemInfoTxt
        {
            public UILabel name;
            public UILabel type;
            public UILabel areaTitle;
            public UILabel area;
            public UILabel info;
        }
        /// <summary>
        /// One weekday badge. DaysObjList[0] is the slot shown only when an adventure opens on all
        /// seven days. Slots from 1 up map to OpenDay[slot - 1].
        /// </summary>
        [System.Serializable]
        public struct Days
        {
            public UISprite Bg;
            public UILabel Day;
        }

        public UIPanel RootPanel;
        /// <summary>
        /// Its effectColor and text are chosen per item type in SetItemIconUI. SetBlackItem may
        /// overwrite the text afterwards.
        /// </summary>
        public UILabel title;
        public UITexture icon;
        /// <summary>
        /// SetItemIconUI activates only one of these three grade sprites, chosen by the adventure
        /// item type. The other two keep the active state they have in the scene.
        /// </summary>
        public UISprite charactergrade;
        public UISprite oopartsgrade;        
        public UISprite herograde;
        public UISprite spriteBg;
        public UISprite spriteLine;

        public UILabel MaterialName;
        public UILabel type;
        public UILabel area;
        public UILabel info;
        /// <summary>
        /// Shows the owned or piece count through a format string. It is hidden for history
        /// entries, for a negative hero count, and for four of the black shop item types.
        /// </summary>
        public UILabel Count;

        public ItemIconUI m_ItemIconUI;
        public ItemInfoTxt m_ItemInfoTxt;
        /// <summary>
        /// Moved to the local origin whenever the sell button is hidden, so OK sits alone in the
        /// centre.
        /// </summary>
        public GameObject OkBtnObj;
        public GameObject SellBtnObj;
        public GameObject DirectButton;
        /// <summary>
        /// Shown instead of the OK button when a black product has a non-zero price.
        /// </summary>
        public GameObject PurchaseObj;
        /// <summary>
        /// Activated only for adventure item types sold in the black shop.
        /// </summary>
        public GameObject DetailGetItemInfo;
        public GameObject m_AdvOpenObj;
        public UISprite m_ButtonSprite;
        /// <summary>
        /// Weekday badges, filled in SetItemIconUI from the adventure's OpenDay array.
        /// </summary>
        public List<Days> DaysObjList;

        public UISprite UseItemSprite;
        public UILabel UseItemLabel;
        public UILabel PurChaseLabel;
        public UILabel RelationLabel;
        public UILabel m_SynthTitle;
        /// <summary>
        /// Recycled scroll list for synthesis entries. OnClickRewardInfo activates it and sets its
        /// prefab and item width; OnClickRelationItem hides it again.
        /// </summary>
        public UIRecycleListScroll m_RewardSynthList;

        public UIItemDisplayInfo m_CharacterPrefab;
        public UIItemDisplayInfo m_OopartsPrefab;
        public UIItemDisplayInfo m_HeroPrefab;

        /// <summary>
        /// Defaults to true. When CreateContents sets it to false, the sell button stays hidden
        /// even when the count is positive.
        /// </summary>
        private bool m_FromInventory = true;
        /// <summary>
        /// One entry per weekday slot handled in SetItemIconUI. IS_NO_CLEAR marks a slot that is
        /// open today, or the everyday case. OnClickAdventureDirect needs at least one such entry
        /// before it asks the server.
        /// </summary>
        private List<int> m_OpenStateList = new List<int>();

        /// <summary>
        /// Synthesis rows returned by the table for the black product's item. Set in
        /// OnClickRewardInfo and passed to SetRewardSynth.
        /// </summary>
        private List<CInfoBase> SynthInfoList;
        /// <summary>
        /// Copies of the user inventories, taken in CreateContents. The sort comparers and the
        /// "have" marker checks compare against these copies.
        /// </summary>
        private List<UserCharCard> m_UserCharacterList;
        private List<Oopart> m_UserOopartsList;
        private List<CharHero> m_HeroInven;

        /// <summary>
        /// "Have" effect objects of visible list rows. The row init callback adds each one once,
        /// MoveScroll toggles them, and OnClickRewardInfo clears the list before each rebuild.
        /// </summary>
        private List<GameObject> m_FXSynthHave = new List<GameObject>();

        /// <summary>
        /// The adventure inventory record being shown. It is passed on to the sell popup and
        /// replaced by the record that popup returns.
        /// </summary>
        private CUserAdventureInventory m_Data_Item;

        /// <summary>
        /// Set to true only after the server reports the item's adventure as closed. It stops
        /// Parent from being restored on close and makes DestroyContents fill IntentReturn.
        /// </summary>
        private bool m_IsAdventureDirect;
        /// <summary>
        /// Adventure index found from one of three reward tables in SetItemIconUI. It keys every
        /// GetAdventureInfoByIdx call in this class.
        /// </summary>
        private int m_DropArea;

        /// <summary>
        /// Taken from Intent "parent". It is made top view again on a normal close, and
        /// CheckReturnCallBack calls its OnResume after a sale.
        /// </summary>
        private ViewController Parent;

        private LobbyUI_TopMenu m_LobbyUITopMenu;
        /// <summary>
        /// Depth applied to the lobby top menu in Start and OnResume. It keeps the value 0 when
        /// Intent has no "topmenuDepth".
        /// </summary>
        private int m_TopMenuDepth;

        /// <summary>
        /// Both are set only when Intent carries "data_BlackProduct". The buy and reward info
        /// handlers read BlackProduct, so they depend on that path having run.
        /// </summary>
        private LobbyUI_ShopMenu_GameItem ShopGameItem;
        private BlackShopProduct BlackProduct;

        private static UI_CommonPopup.DelCancel cbl;

        public LobbyUI_CharacterMenu_AdventureItem_Detail_Popup() { }

        /// <summary>
        /// Removes this view through the manager. Parent is made top view again only when the
        /// removal succeeds and this is not a direct jump; in the direct case the return dictionary
        /// from DestroyContents carries the drop area instead.
        /// </summary>
        public void OnClickPopupClose() {
            bool success = SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this, true);
            if (success && !m_IsAdventureDirect)
            {
                ViewControllerMGR.SetTopViewController(Parent);
            }
        }
        /// <summary>
        /// Only a direct jump fills IntentReturn. It gets the drop area and the flag under the same
        /// two keys that CheckReturnCallBack looks for when a child popup returns.
        /// </summary>
        public override void DestroyContents() {
            if (m_IsAdventureDirect)
            {
                Dictionary<string, object> dic = new Dictionary<string, object>();
                dic.Add("return_adventureItem_detail_popup", m_DropArea);
                dic.Add("adventure_direct_detail_popup", m_IsAdventureDirect);
                IntentReturn = dic;
            }
        }

        /// <summary>
        /// Applies the depth stored from Intent to the shared lobby top menu. OnResume does the
        /// same, so the depth is set again after another view lowers it.
        /// </summary>
        private void Start()
        {
            LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(m_TopMenuDepth);
        }
        /// <summary>
        /// Reads the Intent dictionary once and sets up the popup from it. The inventories are
        /// copied into new lists first, so later sorting and ownership checks work on a snapshot
        /// taken when the popup opens.
        /// </summary>
        public override void CreateContents()
        {
            m_LobbyUITopMenu = SingletonGO<ViewControllerMGR>.Instance.LobbyUITopMenu;
            m_IsAdventureDirect = false;
            m_UserCharacterList = new List<UserCharCard>(SingletonGO<UserAccount>.Instance.m_OwnCharacterInventory.Slot);
            m_UserOopartsList = new List<Oopart>(SingletonGO<UserAccount>.Instance.OopartsInven.Slot);
            m_HeroInven = new List<CharHero>(SingletonGO<UserAccount>.Instance.HeroSkillInven.Slot);
            if (Intent != null)
            {
                if (Intent.ContainsKey("parent"))
                {
                    Parent = Intent["parent"] as ViewController;
                }
                // The boolean toggles the open object and picks the blue or brown button sprite.
                // Example: true shows the object with "btn_cube_blue".
                if (Intent.ContainsKey("GetReward"))
                {
                    bool rewardchk = (bool)Intent["GetReward"];
                    m_AdvOpenObj.SetActive(rewardchk);
                    if (rewardchk)
                        m_ButtonSprite.spriteName = "btn_cube_blue";
                    else
                        m_ButtonSprite.spriteName = "btn_cube_brown";
                }
                if (Intent.ContainsKey("data_adventureItem"))
                {
                    // Read before SetItemIconUI runs, because that method reads m_FromInventory to
                    // decide whether to show the sell button.
                    if (Intent.ContainsKey("FromInventory"))
                    {
                        m_FromInventory = (bool)Intent["FromInventory"];
                    }

                    // A direct cast, so a value of another type under this key throws here. A null
                    // value skips the item setup.
                    CUserAdventureInventory adventureItem = (CUserAdventureInventory)Intent["data_adventureItem"];
                    if (adventureItem != null)
                    {
                        m_Data_Item = adventureItem;
                        SetItemIconUI(m_Data_Item.ItemIdx, m_Data_Item.ItemCnt);
                    }
                }
                else if (Intent.ContainsKey("data_HeroItem"))
                {
                    // Both "data_HeroItem" and "data_HeroCnt" must be present: the dictionary
                    // indexer throws when a key is missing, and unboxing to int throws when the
                    // value is not a boxed int.
                    int HeroItemIdx = (int)Intent["data_HeroItem"];
                    int HeroItemCnt = (int)Intent["data_HeroCnt"];
                    SetHeroItemIconUI(HeroItemIdx, HeroItemCnt);
                }
                if (Intent.ContainsKey("topmenuDepth"))
                {
                    m_TopMenuDepth = (int)Intent["topmenuDepth"];
                }
                // Needs "data_Shop" as well. SynthCount stays -1 when it is not supplied, and
                // SetBlackItem reads -1 as "keep the count text already set".
                if (Intent.ContainsKey("data_BlackProduct"))
                {
                    ShopGameItem = (LobbyUI_ShopMenu_GameItem)Intent["data_Shop"];
                    BlackProduct = (BlackShopProduct)Intent["data_BlackProduct"];
                    int SynthCount = -1;
                    if (Intent.ContainsKey("SynthCount"))
                    {
                        SynthCount = (int)Intent["SynthCount"];
                    }
                    SetBlackItem(BlackProduct, SynthCount);

                    // All three buttons are hidden first, then one choice is shown. Example:
                    // FinalItemCnt 0 shows only OK, centred; a price of 300 shows only the
                    // purchase group.
                    OkBtnObj.SetActive(false);
                    SellBtnObj.SetActive(false);
                    DirectButton.SetActive(false);
                    if (BlackProduct.FinalItemCnt == 0)
                    {
                        OkBtnObj.transform.localPosition = Vector3.zero;
                        OkBtnObj.SetActive(true);
                    }
                    else
                    {
                        PurchaseObj.SetActive(true);
                    }

                    // Only the key's presence is checked, not its value.
                    if (Intent.ContainsKey("IsHistory"))
                    {
                        Count.gameObject.SetActive(false);
                    }
                }
                // Cleared after use so a later CreateContents does not apply the same data again.
                Intent = null;
            }
            // The buy request sets this back to false while it is in flight.
            AllowBackKey = true;
        }

        public override void OnResume()
        {
            LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(m_TopMenuDepth);
        }

        /// <summary>
        /// Looks up the general item table and the resource table with the same index. It sets a
        /// fixed title, type and area, and hides the sell button in every case. A negative count
        /// hides the count label. Example: a count of 3 is formatted into the postfix and shown; -1
        /// hides the label.
        /// </summary>
        private void SetHeroItemIconUI(int HeroItemIdx, int HeroItemCnt)
        {
            CItemNewInfo infoItem = SingletonGO<TableMGR>.Instance.GetItemNewInfoByIdx(HeroItemIdx);
            CResItemInfo infoResItem = SingletonGO<TableMGR>.Instance.GetResItemInfoByResIdx(HeroItemIdx);
            icon.mainTexture = ComUtils.AssetBundles.GetItemIcon<Texture>(infoResItem);
            spriteBg.spriteName = "img_item_bg";
            spriteLine.spriteName = "img_item_frame";
            DirectButton.SetActive(false);
            area.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 648);
            title.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 262);
            type.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 248) + " " + SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 262);
            MaterialName.text = SingletonGO<StrMGR>.Instance.GetString(infoItem.NameStrIdx);
            // The description passes through String.Format with no arguments, so brace sequences
            // in the text are read as format syntax.
            info.text = String.Format(SingletonGO<StrMGR>.Instance.GetString(infoItem.DecStrIdx));
            OkBtnObj.transform.localPosition = Vector3.zero;

            // Joins two table strings with a space. string.Format later puts the count into any
            // {0} placeholder they contain.
            string postfix = string.Format("{0} {1}", SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 135),
               SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 417));

            if(HeroItemCnt < 0)
            {
                Count.gameObject.SetActive(false);
            }
            else
            {
                Count.text = string.Format(postfix, HeroItemCnt);
                Count.gameObject.SetActive(true);
            }
            SellBtnObj.SetActive(false);
        }

        /// <summary>
        /// Shows one adventure item. The type switch picks the grade sprite, title colour and
        /// reward table; the drop area found there selects the adventure whose name and open days
        /// are shown. It finishes with the icon, the count and the sell button state.
        /// </summary>
        private void SetItemIconUI(int itemIdx, int ItemCnt)
        {
            CAdventureItemInfo infoItem = SingletonGO<TableMGR>.Instance.GetAdventureItemInfoByIdx(itemIdx, true);
            CResAdventureItemInfo infoResItem = SingletonGO<TableMGR>.Instance.GetResAdventureItemInfoByResIdx(itemIdx);
            if (m_Data_Item != null)
            {
                // Writes the table's item type back into the held inventory record, so the record
                // matches the table.
                m_Data_Item.ItemType = infoItem.ItemType;
            }

            if (infoItem != null)
            {
                // For any other type no case runs, so no grade sprite is activated and m_DropArea
                // keeps its earlier value, which starts at 0.
                switch ((Global.ItemTypeIdx)infoItem.ItemType)
                {
                    case Global.ItemTypeIdx.ITEM_TYPE_IDX_ADVENTURE_CHARACTER_SOLO:
                        charactergrade.gameObject.SetActive(true);
                        m_DropArea = SingletonGO<TableMGR>.Instance.AdventureSpaceRewardInfoData.FindDropAreaFromIndex(itemIdx);
                        title.effectColor = new Color32(0, 57, 71, 255);
                        title.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 351);
                        // The converted grade string is lowercased and appended to each sprite
                        // prefix. Example: if the converter returns "S", the names become
                        // "grade_s", "img_character_bg_grade_s" and "img_character_frame_grade_s".
                        charactergrade.spriteName = "grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(infoItem.Grade).ToLower();
                        spriteBg.spriteName = "img_character_bg_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(infoItem.Grade).ToLower();
                        spriteLine.spriteName = "img_character_frame_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(infoItem.Grade).ToLower();
                        break;
                    case Global.ItemTypeIdx.ITEM_TYPE_IDX_ADVENTURE_OOPARTS:
                        oopartsgrade.gameObject.SetActive(true);
                        m_DropArea = SingletonGO<TableMGR>.Instance.AdventureHistoricRewardInfoData.FindDropAreaFromIndex(itemIdx);
                        title.effectColor = new Color32(226, 137, 00, 255);
                        title.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 352);
                        oopartsgrade.spriteName = "oopart_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(infoItem.Grade).ToLower();
                        spriteBg.spriteName = "img_ooparts_back_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(infoItem.Grade).ToLower();
                        spriteLine.spriteName = "img_ooparts_frame_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(infoItem.Grade).ToLower();
                        break;
                    case Global.ItemTypeIdx.ITEM_TYPE_IDX_ADVENTURE_OTHER_HERO:
                        herograde.gameObject.SetActive(true);
                        m_DropArea = SingletonGO<TableMGR>.Instance.AdventureTimeRewardInfoData.FindDropAreaFromIndex(itemIdx);
                        title.effectColor = new Color32(46, 24, 74, 255);
                        title.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 353);
                        spriteBg.spriteName = "img_item_bg";
                        spriteLine.spriteName = "img_item_frame";    
                        // Heroes use the raw grade number without the converter. Example: Grade 3
                        // gives "img_hero_star_3".
                        herograde.spriteName = "img_hero_star_" + infoItem.Grade.ToString();    
                        break;
                }
                
                CAdventureInfo adInfo = SingletonGO<TableMGR>.Instance.GetAdventureInfoByIdx(m_DropArea);

                MaterialName.text = SingletonGO<StrMGR>.Instance.GetString(infoItem.NameStrIdx);
                info.text = SingletonGO<StrMGR>.Instance.GetString(infoItem.DecStrIdx);
                type.text = ComUtils.ConvertAdItemTypeToStr(infoItem.ItemType);
                // The area text is the adventure type name and the adventure name joined by "-".
                area.text = SingletonGO<StrMGR>.Instance.GetString(adInfo.AdventureTypeStrIdx) + "-" + SingletonGO<StrMGR>.Instance.GetString(adInfo.NameStrIdx);

                // Seven open days means every weekday. Only slot 0 is shown, and each slot adds
                // one IS_NO_CLEAR entry, so a non-empty DaysObjList always lets
                // OnClickAdventureDirect ask the server.
                if (adInfo.OpenDay.Length == 7)
                {
                    for (int day = 0; day < DaysObjList.Count; day++)
                    {
                        if (day == 0)
                        {
                            DaysObjList[day].Bg.gameObject.SetActive(true);
                            DaysObjList[day].Day.gameObject.SetActive(true);
                        }
                        else
                        {
                            DaysObjList[day].Bg.gameObject.SetActive(false);
                            DaysObjList[day].Day.gameObject.SetActive(false);
                        }
                        m_OpenStateList.Add((int)STATE_IDX.IS_NO_CLEAR);
                    }
                }
                else
                {
                    // Slot 0 and any slot past the end of OpenDay are not touched here. Example:
                    // OpenDay {2, 4} with today 4 makes slot 1 grey with IS_CLEAR and slot 2 blue
                    // with IS_NO_CLEAR.
                    int today = SingletonGO<UserAccount>.Instance.Day;
                    for (int day = 1; day < DaysObjList.Count; day++)
                    {
                        if ((day - 1) < adInfo.OpenDay.Length)
                        {
                            DaysObjList[day].Bg.gameObject.SetActive(true);
                            DaysObjList[day].Day.gameObject.SetActive(true);
                            int Day = adInfo.OpenDay[day - 1];
                            string SunDay = string.Empty;
                            // A day value outside the WeekdayType cases leaves the label empty but
                            // still adds a state entry.
                            switch ((Global.WeekdayType)Day)
                            {
                                case Global.WeekdayType.Sun:
                                    SunDay = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 228);
                                    break;
                                case Global.WeekdayType.Mon:
                                    SunDay = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 222);
                                    break;
                                case Global.WeekdayType.Tue:
                                    SunDay = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 223);
                                    break;
                                case Global.WeekdayType.Wed:
                                    SunDay = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 224);
                                    break;
                                case Global.WeekdayType.Thu:
                                    SunDay = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 225);
                                    break;
                                case Global.WeekdayType.Fri:
                                    SunDay = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 226);
                                    break;
                                case Global.WeekdayType.Sat:
                                    SunDay = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 227);
                                    break;
                            }
                            DaysObjList[day].Day.text = SunDay;
                            // The account's Day and the table's day value are compared directly as
                            // integers.
                            if (today == Day)
                            {
                                m_OpenStateList.Add((int)STATE_IDX.IS_NO_CLEAR);
                                DaysObjList[day].Day.color = Color.white;
                                DaysObjList[day].Bg.color = new Color32(02, 149, 228, 255);
                            }
                            else
                            {
                                m_OpenStateList.Add((int)STATE_IDX.IS_CLEAR);
                                DaysObjList[day].Day.color = new Color32(168, 169, 179, 255);
                                DaysObjList[day].Bg.color = new Color32(84, 86, 97, 255);
                            }
                        }
                    }
                }
            }

            string postfix = string.Format("{0} {1}", SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 135),
                SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 417));

            // Without a resource entry the icon keeps whatever texture it had before.
            if (infoResItem != null)
            {
                icon.mainTexture = ComUtils.AssetBundles.GetItemIcon<Texture>(infoResItem.IconSpriteName);
            }
            // Zero or negative count: the sell button is hidden and OK is centred, but the count
            // is still shown; for example 0 appears through the postfix format.
            if (ItemCnt <= 0)
            {
                OkBtnObj.transform.localPosition = Vector3.zero;
                SellBtnObj.SetActive(false);

                string formattedValue = String.Format("{0}", ItemCnt);
                Count.text = string.Format(postfix, formattedValue);
                Count.gameObject.SetActive(true);
            }
            else
            {
                Count.text = string.Format(postfix, ItemCnt);
                // With a positive count, selling is offered only when the popup was opened from
                // the inventory.
                if (!m_FromInventory)
                {
                    OkBtnObj.transform.localPosition = Vector3.zero;
                    SellBtnObj.SetActive(false);
                }
                else
                {
                    SellBtnObj.SetActive(true);
                }
                Count.gameObject.SetActive(true);
            }
        }
        /// <summary>
        /// Fills the popup for a black shop product. Eleven item types go through the hero or
        /// general setter and three adventure types through SetItemIconUI, with the "get item"
        /// panel and a relation line. Any other type runs neither setter. It then overrides the
        /// count, hides it for four types, and sets the purchase label, currency icon and price.
        /// </summary>
        private void SetBlackItem(BlackShopProduct ProductInfo, int PieceCnt)
        {
            int itemIdx = ProductInfo.ItemIdx;
            int itemCnt = ProductInfo.ItemCnt;
            switch ((Global.ItemTypeIdx)ProductInfo.ItemType)
            {
                case Global.ItemTypeIdx.ITEM_TYPE_IDX_CHARACTER_CARD_SOLO:
                case Global.ItemTypeIdx.ITEM_TYPE_IDX_SOUL_STONE:
                case Global.ItemTypeIdx.ITEM_TYPE_IDX_GOLD:
                case Global.ItemTypeIdx.ITEM_TYPE_IDX_OPARTS_HISTORY:
                case Global.ItemTypeIdx.ITEM_TYPE_IDX_SKILL_HERO:
                case Global.ItemTypeIdx.ITEM_TYPE_IDX_LOPO:
                case Global.ItemTypeIdx.ITEM_TYPE_IDX_PET:
                case Global.ItemTypeIdx.ITEM_TYPE_IDX_GEM:
                case Global.ItemTypeIdx.ITEM_TYPE_IDX_ENERGY:
                case Global.ItemTypeIdx.ITEM_TYPE_IDX_LOPO_ITEM:
                case Global.ItemTypeIdx.ITEM_TYPE_IDX_HERO_ITEM:
                    SetHeroItemIconUI(itemIdx, itemCnt);
                    // Every type in this group except OPARTS_HISTORY gets a replacement title.
                    if ((Global.ItemTypeIdx)ProductInfo.ItemType != Global.ItemTypeIdx.ITEM_TYPE_IDX_OPARTS_HISTORY)
                    {
                        title.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 36);
                    }
                    break;
                case Global.ItemTypeIdx.ITEM_TYPE_IDX_ADVENTURE_CHARACTER_SOLO:
                case Global.ItemTypeIdx.ITEM_TYPE_IDX_ADVENTURE_OOPARTS:
                case Global.ItemTypeIdx.ITEM_TYPE_IDX_ADVENTURE_OTHER_HERO:
                    SetItemIconUI(itemIdx, itemCnt);
                    DetailGetItemInfo.SetActive(true);
                    if ((Global.ItemTypeIdx)ProductInfo.ItemType == Global.ItemTypeIdx.ITEM_TYPE_IDX_ADVENTURE_CHARACTER_SOLO)
                    {
                        // All three relation lines use the same format string. Only the inserted
                        // type name string differs.
                        RelationLabel.text = String.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 1011), SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 90));
                    }
                    else if ((Global.ItemTypeIdx)ProductInfo.ItemType == Global.ItemTypeIdx.ITEM_TYPE_IDX_ADVENTURE_OOPARTS)
                    {
                        RelationLabel.text = String.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 1011), SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 91));
                    }
                    else
                    {
                        RelationLabel.text = String.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 1011), SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 248));
                    }
                    break;
            }
            // -1 is the value CreateContents passes when no SynthCount was given; any other value
            // replaces the count text set by the setter.
            if (PieceCnt != -1)
            {
                string postfix = string.Format("{0} {1}", SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 135),
                    SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 417));
                Count.text = string.Format(postfix, PieceCnt.ToString());
            }
            // Runs after the PieceCnt override, so these four types hide the count even when a
            // piece count was supplied.
            if (ProductInfo.ItemType == (int)Global.ItemTypeIdx.ITEM_TYPE_IDX_CHARACTER_CARD_SOLO
                || ProductInfo.ItemType == (int)Global.ItemTypeIdx.ITEM_TYPE_IDX_HERO_ITEM
                || ProductInfo.ItemType == (int)Global.ItemTypeIdx.ITEM_TYPE_IDX_LOPO
                || ProductInfo.ItemType == (int)Global.ItemTypeIdx.ITEM_TYPE_IDX_PET)
            {
                area.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 1010);
                Count.gameObject.SetActive(false);
            }
            // Here string 135 is used as the format with itemCnt as its argument, before the space
            // and string 24 are appended. The postfix instead joins strings 135 and 417 first and
            // formats the result.
            string prefix = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 135), itemCnt);
            PurChaseLabel.text = string.Format("{0} {1}", prefix, SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 24));
            // Any other currency index leaves the sprite as it was.
            if(ProductInfo.UseItemIdx == 100002) //골드
            {
                UseItemSprite.spriteName = "icon_gold";
            }
            else if(ProductInfo.UseItemIdx == 100001) //큐빅
            {
                UseItemSprite.spriteName = "icon_gem";
            }
            // FinalItemCnt is the price shown here. The buy handler compares the same value
            // against the balance.
            UseItemLabel.text = ComUtils.GetComma(ProductInfo.FinalItemCnt);
        }
        /// <summary>
        /// Logs the attempt, then reads the balance for the product's currency. If the balance is
        /// lower than the price, and the currency index is not 100004, it shows a popup whose OK
        /// opens the gold shop panel and closes this popup. Otherwise it blocks input and sends the
        /// purchase. Example: 500 gold against a price of 800 shows the popup.
        /// </summary>
        public void OnClickBlackOKBtninPopUp()
        {
            AnalyticsManager.Instance.BlackMarketBuyTry(BlackProduct);
            int haveitem = 0;
            int Goods = BlackProduct.UseItemIdx;    //UseItemIdx 100002면 골드, 100001이면 큐빅
            string Tip = String.Empty;

            // This local is also named Intent, so inside this method it hides the inherited Intent
            // member. The lambdas below capture the local.
            Dictionary<string, object> Intent = new Dictionary<string, object>();

            // For a currency index other than the two handled here, haveitem stays 0, Tip stays
            // empty and no category is added. Any positive price then goes to the popup branch
            // unless the index is 100004.
            if (Goods == 100001)
            {
                haveitem = SingletonGO<UserAccount>.Instance.UserInfo.Seed;
                Tip = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 57);
                Intent.Add("category", "gem");
            }
            else if (Goods == 100002)
            {
                haveitem = SingletonGO<UserAccount>.Instance.UserInfo.Gold;
                Tip = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 56);
                Intent.Add("category", "gold");
            }

            int NeedCnt = BlackProduct.FinalItemCnt;
            if (haveitem < NeedCnt && BlackProduct.UseItemIdx != 100004)
            {
                UI_CommonPopup.DelOk AfterPopCallBack = new UI_CommonPopup.DelOk(() =>
                {
                    SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(Global.AssetBundlePathes.Ui_Prefab_Lobby, "panel(lobby_ui_shop_menu_Gold)", GameCommon.m_UiCenter, Intent, null);
                    BackButton();
                }
                    );
                // Cancel does nothing, so the user stays on this popup.
                UI_CommonPopup.DelCancel CancelCallBack = new UI_CommonPopup.DelCancel(() =>
                {

                }
                    );
                SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut(string.Empty, Tip, AfterPopCallBack, CancelCallBack);
                // Puts the top menu two below this popup's panel depth; for example, panel depth
                // 50 gives 48. Start and OnResume later restore m_TopMenuDepth.
                LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(RootView.GetComponent<UIPanel>().depth - 2);
            }
            else
            {
                // Input and the back key are blocked before the request. Neither is restored in
                // this method; the callback closes the popup after passing the response to the
                // shop item.
                UICamera.ignoreAllEvents = true;
                AllowBackKey = false;
                WebRequest.ShopBlackBuy(BlackProduct, (response) =>
                {
                    ShopGameItem.ResponseBuyBlack(response, Goods);
                    BackButton();
                });
            }
        }

        /// <summary>
        /// If any weekday slot is marked IS_NO_CLEAR, it asks the server for the adventure list.
        /// Otherwise it shows a toast naming the adventure's first open day. An empty state list
        /// takes the toast path.
        /// </summary>
        public void OnClickAdventureDirect()
        {
            bool isOpen = false;
            for (int i = 0; i < m_OpenStateList.Count; i++)
            {
                if (m_OpenStateList[i] == (int)STATE_IDX.IS_NO_CLEAR)
                {
                    isOpen = true;
                    break;
                }
            }
            if (isOpen)
            {
                WebRequest.UserAdventureList(ResponseUserAdventureList);
            }
            else
            {
                CAdventureInfo adInfo = SingletonGO<TableMGR>.Instance.GetAdventureInfoByIdx(m_DropArea);
                int Day = adInfo.OpenDay[0];
                string SunDay = string.Empty;
                switch ((Global.WeekdayType)Day)
                {
                    case Global.WeekdayType.Sun:
                        SunDay = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 228);
                        break;
                    case Global.WeekdayType.Mon:
                        SunDay = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 222);
                        break;
                    case Global.WeekdayType.Tue:
                        SunDay = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 223);
                        break;
                    case Global.WeekdayType.Wed:
                        SunDay = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 224);
                        break;
                    case Global.WeekdayType.Thu:
                        SunDay = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 225);
                        break;
                    case Global.WeekdayType.Fri:
                        SunDay = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 226);
                        break;
                    case Global.WeekdayType.Sat:
                        SunDay = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 227);
                        break;
                }
                SingletonGO<ViewControllerMGR>.Instance.ShowToast(
                     string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 583), SunDay),
                    0,
                    Global.ToastType.toast_default,
                    1.0f);
            }
        }

        /// <summary>
        /// A failed response is ignored. The first group whose AdventureType matches the drop
        /// area's adventure decides the outcome: any state other than CLOSE shows a toast with the
        /// adventure type name, while CLOSE, or no matching group, starts the direct jump.
        /// </summary>
        void ResponseUserAdventureList(WebResponse.ResponseData response)
        {
            if (response.Success)
            {
                bool isOpen = false;
                WebResponseAdventureGroup adGroupResult = WebResponseAdventureGroup.Create(response);
                List<AdventureGroup> AdventureGroupList = adGroupResult.AdventureGroup.ToObject<List<AdventureGroup>>();
                CAdventureInfo adInfo = SingletonGO<TableMGR>.Instance.GetAdventureInfoByIdx(m_DropArea);
                for (int list = 0; list < AdventureGroupList.Count; list++)
                {
                    if (AdventureGroupList[list].AdventureType == adInfo.AdventureType)
                    {
                        if (AdventureGroupList[list].State != (int)ADVENTURE_STATE_IDX.CLOSE)
                        { isOpen = true; }
                        break;
                    }
                }
                if (isOpen)
                {
                    SingletonGO<ViewControllerMGR>.Instance.ShowToast(
                     string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 584), SingletonGO<StrMGR>.Instance.GetString(adInfo.AdventureTypeStrIdx)),
                     0,
                     Global.ToastType.toast_default,
                     1.0f);
                }
                else
                {
                    // The static index and the flag must be set before OnClickPopupClose, because
                    // that method reads the flag to skip restoring Parent.
                    LobbyUI_CharacterMenu_AdventureItem_Detail_Popup.ShortcutsAdventureIndex = m_DropArea;
                    m_IsAdventureDirect = true;
                    OnClickPopupClose();
                }
            }
        }

        /// <summary>
        /// Opens the sell popup with the current record. Its return dictionary comes back through
        /// CheckReturnCallBack.
        /// </summary>
        public void OnClickSellButtion()
        {
            Dictionary<string, object> dic = new Dictionary<string, object>();
            dic.Add("data_adventureItem", m_Data_Item);

            string popupName = "UI_AdventureItem_Sell_Popup";
            SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(Global.AssetBundlePathes.Ui_Prefab_Popup, popupName,
                GameCommon.m_UiCenter,
                dic,
                CheckReturnCallBack);
        }

        /// <summary>
        /// Handles a child popup's return. When both direct-jump keys are present and the flag is
        /// true, this popup closes too. A returned sell record replaces m_Data_Item, redraws the
        /// item and calls Parent.OnResume, so Parent must be set on that path.
        /// </summary>
        private void CheckReturnCallBack(Dictionary<string, object> dic)
        {
            if (dic != null)
            {
                if (dic.ContainsKey("return_adventureItem_detail_popup") && dic.ContainsKey("adventure_direct_detail_popup"))
                {
                    bool isFromPopup = (bool)dic["adventure_direct_detail_popup"];
                    if (isFromPopup)
                    {
                        OnClickPopupClose();
                    }
                }

                if (dic.ContainsKey("return_sell_iteminfo"))
                {
                    m_Data_Item = dic["return_sell_iteminfo"] as CUserAdventureInventory;
                    SetItemIconUI(m_Data_Item.ItemIdx, m_Data_Item.ItemCnt);
                    Parent.OnResume();
                }
            }
        }

        /// <summary>
        /// Reads BlackProduct, so it is meant for the black shop path. Each adventure type picks a
        /// title, the synthesis rows from its table, and a prefab. The item width is the prefab
        /// background width plus 20; for example, a width of 100 gives 120 per entry. Other types
        /// set neither title nor list in this call.
        /// </summary>
        public void OnClickRewardInfo()
        {
            m_FXSynthHave.Clear();
            m_RewardSynthList.gameObject.SetActive(true);

            int ItemIdx = BlackProduct.ItemIdx;
            int ItemType = BlackProduct.ItemType;

            switch ((Global.ItemTypeIdx)ItemType)
            {
                case Global.ItemTypeIdx.ITEM_TYPE_IDX_ADVENTURE_CHARACTER_SOLO:
                    m_SynthTitle.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 586);
                    SynthInfoList = SingletonGO<TableMGR>.Instance.CharCardInfoData.FindFromSynthItemIdx(ItemIdx);
                    if (SynthInfoList != null)
                    {
                        m_RewardSynthList.m_Prefab = m_CharacterPrefab;
                        m_RewardSynthList.m_PrefabsWidth = m_CharacterPrefab.gradeSpriteBg.width + 20;
                    }
                    break;
                case Global.ItemTypeIdx.ITEM_TYPE_IDX_ADVENTURE_OOPARTS:
                    m_SynthTitle.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 587);
                    SynthInfoList = SingletonGO<TableMGR>.Instance.CharOopartsInfoData.FindFromSynthItemIdx(ItemIdx);
                    if (SynthInfoList != null)
                    {
                        m_RewardSynthList.m_Prefab = m_OopartsPrefab;
                        m_RewardSynthList.m_PrefabsWidth = m_OopartsPrefab.gradeSpriteBg.width + 20;
                    }
                    break;
                case Global.ItemTypeIdx.ITEM_TYPE_IDX_ADVENTURE_OTHER_HERO:
                    m_SynthTitle.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 588);
                    SynthInfoList = SingletonGO<TableMGR>.Instance.CharHeroInfoData.FindFromSynthItemIdx(ItemIdx);
                    if (SynthInfoList != null)
                    {
                        m_RewardSynthList.m_Prefab = m_HeroPrefab;
                        m_RewardSynthList.m_PrefabsWidth = m_CharacterPrefab.gradeSpriteBg.width + 20;
                    }
                    break;
            }

            if (SynthInfoList != null)
            {
                SetRewardSynth(SynthInfoList, ItemType);
                // Keeps the title drawn one depth above the list widget.
                m_SynthTitle.depth = m_RewardSynthList.m_Widget.depth + 1;
            }
        }

        /// <summary>
        /// Only runs when the total width of all entries is wider than the panel. Example: 8
        /// entries at 120 make 960, against a panel of 700. Each frame while the list is active,
        /// every registered effect object is moved into this popup's local space and shown only
        /// when its x lies between -336 and 266. When all entries fit, the effects keep the states
        /// set by the row init.
        /// </summary>
        private IEnumerator MoveScroll(int count)
        {
            int width = m_RewardSynthList.m_PrefabsWidth * count;
            if (width > m_RewardSynthList.m_Panel.width)
            {
                while (m_RewardSynthList.gameObject.activeSelf)
                {
                    for (int i = 0; i < m_FXSynthHave.Count; i++)
                    {
                        Vector3 localPos = transform.InverseTransformPoint(m_FXSynthHave[i].transform.position);
                        float Disx = localPos.x;
                        if (Disx > -336 && Disx < 266)
                        {
                            m_FXSynthHave[i].SetActive(true);
                        }
                        else
                        {
                            m_FXSynthHave[i].SetActive(false);
                        }
                    }
                    yield return null;
                }
            }
        }

        /// <summary>
        /// Casts the rows to the type's info class and sorts owned entries first. It starts the
        /// visibility coroutine, installs the row init callback, and sizes the list to the sorted
        /// count. For heroes, each row is looked up again by HeroIdx - 1, and rows with no match
        /// are dropped, so ListCnt can be smaller than SynthInfo.Count.
        /// </summary>
        private void SetRewardSynth(List<CInfoBase> SynthInfo, int Type)
        {
            List<CCharCardInfo> CharCardInfo = new List<CCharCardInfo>();
            List<CCharOopartsInfo> CharOopartsInfo = new List<CCharOopartsInfo>();
            List<CCharHeroInfo> CharHeroInfo = new List<CCharHeroInfo>();
            int ListCnt = 0;

            switch ((Global.ItemTypeIdx)Type)
            {
                case Global.ItemTypeIdx.ITEM_TYPE_IDX_ADVENTURE_CHARACTER_SOLO:
                    for (int i = 0; i < SynthInfo.Count; i++)
                    {
                        CharCardInfo.Add(SynthInfo[i] as CCharCardInfo);
                    }
                    CharCardInfo.Sort(SortHaveChar);
                    ListCnt = CharCardInfo.Count;
                    break;
                case Global.ItemTypeIdx.ITEM_TYPE_IDX_ADVENTURE_OOPARTS:
                    for (int i = 0; i < SynthInfo.Count; i++)
                    {
                        CharOopartsInfo.Add(SynthInfo[i] as CCharOopartsInfo);
                    }
                    CharOopartsInfo.Sort(SortHaveOoparts);
                    ListCnt = CharOopartsInfo.Count;
                    break;
                case Global.ItemTypeIdx.ITEM_TYPE_IDX_ADVENTURE_OTHER_HERO:
                    for (int i = 0; i < SynthInfo.Count; i++)
                    {
                        CCharHeroInfo charHeroInfo = SynthInfo[i] as CCharHeroInfo;
                        CCharHeroInfo heroInfo = SingletonGO<TableMGR>.Instance.CharHeroInfoData.FindFromHeroIndex(charHeroInfo.HeroIdx-1, true);
                        if(heroInfo != null)
                        {
                            CharHeroInfo.Add(heroInfo);
                        }
                    }
                    CharHeroInfo.Sort(SortHaveHero);
                    ListCnt = CharHeroInfo.Count;
                    break;
            }

            // The coroutine runs at once up to its first yield, when m_FXSynthHave may still be
            // empty. Its loop reads the count every frame, so objects registered later by the row
            // init are included.
            StartCoroutine(MoveScroll(ListCnt));

            // seq indexes the sorted typed list for this Type. The lambda captures those lists, so
            // rows built later still read the order sorted here.
            UIRecycleListScroll.OnInitializeItem f = (go, seq) =>
            {
                go.Index = seq;

                switch ((Global.ItemTypeIdx)Type)
                {
                    case Global.ItemTypeIdx.ITEM_TYPE_IDX_ADVENTURE_CHARACTER_SOLO:
                        go.levelLabel.gameObject.SetActive(false);
                        go.wearSprite.gameObject.SetActive(false);
                        go.spriteNew.gameObject.SetActive(false);
                        go.spriteSelect.gameObject.SetActive(false);
                        go.Adventure.gameObject.SetActive(false);

                        go.gradeSprite.spriteName = "grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(CharCardInfo[seq].Grade).ToLower(); //"grade_s"
                        go.gradeSpriteLine.spriteName = "img_character_frame_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(CharCardInfo[seq].Grade).ToLower();
                        go.gradeSpriteBg.spriteName = "img_character_bg_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(CharCardInfo[seq].Grade).ToLower();
                        go.FXHaveObj.SetActive(false);
                        // A linear scan of the snapshot. The first match turns the effect on and
                        // registers it once, because recycled rows can be initialised again.
                        for (int i = 0; i < m_UserCharacterList.Count; i++)
                        {
                            if (m_UserCharacterList[i].CharIdx == CharCardInfo[seq].CardIdx)
                            {
                                go.FXHaveObj.SetActive(true);
                                if (!m_FXSynthHave.Contains(go.FXHaveObj))
                                {
                                    m_FXSynthHave.Add(go.FXHaveObj);
                                }
                                break;
                            }
                        }
                        CCharInfo charInfo = SingletonGO<TableMGR>.Instance.GetCharInfoByResIdx(CharCardInfo[seq].ResIdx);
                        if (charInfo != null)
                        {
                            go.nameLabel.text = SingletonGO<StrMGR>.Instance.GetString(charInfo.CharNameStrIdx);
                        }

                        CostumeDataInfo info = SingletonGO<TableMGR>.Instance.CostumeData.FindFromCostumeIdx(CharCardInfo[seq].CostumeIdx);
                        if (info != null)
                        {
                            string assetName = SingletonGO<TableMGR>.Instance.ResCostumeData.FindCharIconStrFromResCostumeIdxnGrade(info.CostumeResIdx, (Global.GradeIdx)info.EquipGrade, info.EquipType, (Global.GradeIdx)CharCardInfo[seq].Grade);
                            LoadCharacterIcon(assetName, go.iconTexture);
                        }
                        break;
                    case Global.ItemTypeIdx.ITEM_TYPE_IDX_ADVENTURE_OOPARTS:
                        go.Adventure.gameObject.SetActive(true);
                        go.levelLabel.gameObject.SetActive(false);
                        go.wearSprite.gameObject.SetActive(false);
                        go.spriteNew.gameObject.SetActive(false);
                        go.spriteSelect.gameObject.SetActive(false);
                        go.nameLabel.gameObject.SetActive(true);
                        go.nameLabel.text = SingletonGO<StrMGR>.Instance.GetString(CharOopartsInfo[seq].NameStrIdx);
                        go.gradeSprite.spriteName = "oopart_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(CharOopartsInfo[seq].grade).ToLower(); //"grade_s"
                        go.gradeSpriteBg.spriteName = "img_ooparts_back_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(CharOopartsInfo[seq].grade).ToLower();
                        go.gradeSpriteLine.spriteName = "img_ooparts_frame_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(CharOopartsInfo[seq].grade).ToLower();
                        go.FXHaveObj.SetActive(false);
                        for (int i = 0; i < m_UserOopartsList.Count; i++)
                        {
                            if (m_UserOopartsList[i].OpartIdx == CharOopartsInfo[seq].Idx)
                            {
                                go.FXHaveObj.SetActive(true);
                                if (!m_FXSynthHave.Contains(go.FXHaveObj))
                                {
                                    m_FXSynthHave.Add(go.FXHaveObj);
                                }
                                break;
                            }
                        }
                        CCharOopartsResourceInfo oopartInfo = SingletonGO<TableMGR>.Instance.GetOopartsResourceInfoByResIdx(CharOopartsInfo[seq].ResIdx);
                        if (oopartInfo != null)
                        {
                            go.iconTexture.mainTexture = ComUtils.AssetBundles.GetOpartsIcon<Texture>(oopartInfo.IconSpriteName);
                        }
                        break;
                    case Global.ItemTypeIdx.ITEM_TYPE_IDX_ADVENTURE_OTHER_HERO:
                        // The hero prefab must be a UIHeroDisplayInfo for this cast to give a
                        // non-null row.
                        UIHeroDisplayInfo hero_go = go as UIHeroDisplayInfo;
                        go.wearSprite.gameObject.SetActive(false);
                        // A negative HeroIdx shows zero stars instead of the Stars value.
                        hero_go.gradeSprite.spriteName = "img_hero_star_" + (CharHeroInfo[seq].HeroIdx > -1 ? CharHeroInfo[seq].Stars.ToString() : "0");
                        hero_go.gradeSpriteBg.spriteName = "img_character_bg_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(CharHeroInfo[seq].Stars).ToLower();
                        hero_go.gradeSpriteLine.spriteName = "img_character_frame_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(CharHeroInfo[seq].Stars).ToLower();

                        CCharInfo heroInfo = SingletonGO<TableMGR>.Instance.GetCharInfoByResIdx(CharHeroInfo[seq].charResIdx);
                        hero_go.nameLabel.text = SingletonGO<StrMGR>.Instance.GetString(heroInfo.CharNameStrIdx);

                        CResCharHeroInfo resHeroInfo = SingletonGO<TableMGR>.Instance.GetResCharHeroByIdx(CharHeroInfo[seq].charResIdx);
                        hero_go.iconTexture.mainTexture = ComUtils.AssetBundles.GetCharacterIcon("chara_" + resHeroInfo.ImagePrefab + "_info");

                        hero_go.FXHaveObj.SetActive(false);
                        for (int i = 0; i < m_HeroInven.Count; i++)
                        {
                            if (m_HeroInven[i].HeroIdx == CharHeroInfo[seq].HeroIdx)
                            {
                                hero_go.FXHaveObj.SetActive(true);
                                // hero_go and go are the same object, so the registered effect is
                                // the one switched on above.
                                if (!m_FXSynthHave.Contains(go.FXHaveObj))
                                {
                                    m_FXSynthHave.Add(go.FXHaveObj);
                                }
                                break;
                            }
                        }
                        break;
                }

            };

            m_RewardSynthList.onInitializeItem = f;
            m_RewardSynthList.Init(ListCnt, true);
        }

        /// <summary>
        /// Loads the icon asynchronously. The null check uses Unity's overloaded equality, which is
        /// also true for a destroyed widget, so a row removed before the load ends is skipped.
        /// </summary>
        private void LoadCharacterIcon(string assetName, UITexture target)
        {
            ComUtils.AssetBundles.LoadAssetAsyncCharacterIcon<Texture>(
                assetName,
                delegate (Texture asset)
                {
                    if (target != null)
                    {
                        target.mainTexture = asset;
                    }
                });
        }

        /// <summary>
        /// A comparer that gives each card 1 if the snapshot owns it and 0 otherwise, so owned
        /// cards sort first. Example: owned against not owned returns -1. List.Sort is not stable,
        /// so entries with equal ownership may change order.
        /// </summary>
        private int SortHaveChar(CCharCardInfo CardInfo1, CCharCardInfo CardInfo2)
        {
            int Count1 = 0;
            int Count2 = 0;

            for (int i = 0; i < m_UserCharacterList.Count; i++)
            {
                if (m_UserCharacterList[i].CharIdx == CardInfo1.CardIdx)
                {
                    Count1 = 1;
                }
                if (m_UserCharacterList[i].CharIdx == CardInfo2.CardIdx)
                {
                    Count2 = 1;
                }
            }

            if (Count1 > Count2)
            {
                return -1;
            }
            if (Count1 < Count2)
            {
                return 1;
            }
            return 0;
        }
        /// <summary>
        /// Same ordering as SortHaveChar, matching the snapshot's OpartIdx against the table Idx.
        /// </summary>
        private int SortHaveOoparts(CCharOopartsInfo OopartsInfo1, CCharOopartsInfo OopartsInfo2)
        {
            int Count1 = 0;
            int Count2 = 0;

            for (int i = 0; i < m_UserOopartsList.Count; i++)
            {
                if (m_UserOopartsList[i].OpartIdx == OopartsInfo1.Idx)
                {
                    Count1 = 1;
                }
                if (m_UserOopartsList[i].OpartIdx == OopartsInfo2.Idx)
                {
                    Count2 = 1;
                }
            }

            if (Count1 > Count2)
            {
                return -1;
            }
            if (Count1 < Count2)
            {
                return 1;
            }
            return 0;
        }
        /// <summary>
        /// Same ordering, matching on HeroIdx against the hero inventory snapshot.
        /// </summary>
        private int SortHaveHero(CCharHeroInfo HeroInfo1, CCharHeroInfo HeroInfo2)
        {
            int Count1 = 0;
            int Count2 = 0;

            for (int i = 0; i < m_HeroInven.Count; i++)
            {
                if (m_HeroInven[i].HeroIdx == HeroInfo1.HeroIdx)
                {
                    Count1 = 1;
                }
                if (m_HeroInven[i].HeroIdx == HeroInfo2.HeroIdx)
                {
                    Count2 = 1;
                }
            }

            if (Count1 > Count2)
            {
                return -1;
            }
            if (Count1 < Count2)
            {
                return 1;
            }

            return 0;
        }

        /// <summary>
        /// Hiding the list also ends the MoveScroll loop at its next activeSelf check.
        /// </summary>
        public void OnClickRelationItem()
        {
            m_RewardSynthList.gameObject.SetActive(false);
        }

        /// <summary>
        /// The back key and both buy paths close through the same method, so the Parent and
        /// direct-jump handling stays the same.
        /// </summary>
        protected override void BackButton()
        {
            OnClickPopupClose();
        }
    }
}
