/*
 * Shows a detail popup for one character card, opened either from the black shop with a product to
 * buy or from a replay view with a card and a level. CreateContents reads the intent, builds a
 * Data_Character, then runs ResetCharacterInfo, SetSelectCharacterInfo and SetCharacterStatInfo in
 * that order, because each later step reads the card data, buttons or stat rows the earlier ones
 * prepared. Stats are drawn both as slider rows and as a hexagon mesh, and the max and base
 * buttons recompute them at the top level or the current level. Tapping a synthesis item opens a
 * child popup whose return callback refreshes the synthesis section, and the buy button checks the
 * player's balance before sending the purchase request.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace dalmeTra.BlueMarbleM.Client.UI
{
    /// <summary>
    /// Popup view controller driven by the ViewController lifecycle: CreateContents builds the view
    /// from Intent, OnResume and Start keep the lobby top menu under it, and DestroyContents runs
    /// when it is torn down.
    /// </summary>
    public sealed class LobbyUI_BlackShop_Character_Detail_Info_Popup : ViewController
    {
        /// <summary>
        /// Stat row objects, created on demand by SetCharacterStatInfo and indexed in the same
        /// six-stat order as m_SelectHexagonStats; SetCharacterBaseMaxStatInfo indexes it directly,
        /// so it needs these rows to exist already.
        /// </summary>
        private List<ItemUI_Character_Detail_Stat_Info> m_SelectCharacterStatObjList = new List<ItemUI_Character_Detail_Stat_Info>();
        /// <summary>
        /// True shows the slider list and hides the hexagon; false shows the hexagon and hides the
        /// list.
        /// </summary>
        private bool m_IsViewStats = true;
        /// <summary>
        /// Label pair for one corner of the hexagon; the list is indexed 0 to 5 in the same stat
        /// order as the slider rows.
        /// </summary>
        [Serializable]
        public struct HexagonStats
        {
            public UILabel Count;
            public UILabel Name;
        }
        [Space(10)]
        public List<HexagonStats> m_SelectHexagonStats;
        public MeshFilter m_SelectMeshFilter;
        public MeshRenderer m_SelectMeshRender;

        public UIPanel m_CharacterMenuDetailPanel;
        /// <summary>
        /// Built fresh in CreateContents from either intent path and read by every later method, so
        /// those methods assume CreateContents has set it.
        /// </summary>
        private Data_Character m_Data_Character = null;

        public UIScrollView m_SelectCharacterStatInfoScrollView;
        public UIGrid m_SelectCharacterStatInfoGrid;

        public ItemUI_Character_Detail_Stat_Info m_SelectCharacterStatPrefab;
        public ItemUI_Character_Detail_Stat_Info m_CharacterStatPrefab;

        public GameObject SelectStatsListInfo;
        public GameObject SelectStatsHexagonInfo;
        /// <summary>
        /// Its value is pushed from m_IsViewStats in CreateContents so the toggle and the shown
        /// view start in agreement.
        /// </summary>
        public UIToggle uiToggleChangeView;

        /// <summary>
        /// Buttons that switch between purchase mode and confirm mode, and between base-level and
        /// max-level stat display.
        /// </summary>
        [System.Serializable]
        public struct SelectInfoUI
        {
            public UIEventTrigger ConfirmLabel;
            public UIEventTrigger PurchaseButton;
            public UIEventTrigger topMaxButton;
            public UIEventTrigger topBaseButton;
        }

        public SelectInfoUI m_SelectUI;
        public GameObject m_SelectCharacterImageRoot;
        /// <summary>
        /// Labels and item displays for the card's name, grade, level, description and the two
        /// synthesis ingredients.
        /// </summary>
        [System.Serializable]
        public struct SelectCharacterUI
        {
            public UILabel nameLabel;
            public UILabel levelLabel;
            public UISprite grade;
            public UILabel topLevelPercent;
            public UILabel heroDetail;
            public UILabel ComposeSynthTitle;
            public UIItemDisplayInfo ComposeSynth1;
            public UIItemDisplayInfo ComposeSynth2;
        }
        public SelectCharacterUI m_SelectChar;
        public UITexture m_SpriteCharacterTexture;

        public UILabel PurchaseLabel;

        public UISprite UseItemSprite;

        public UILabel UseItemLabel;

        /// <summary>
        /// Set only by the SimpleCharInfo intent path; hides the synthesis counts and marks the
        /// child item popup as history.
        /// </summary>
        private bool m_IsReplay = false;

        /// <summary>
        /// Index, owned count and ready flag for the first synthesis ingredient, filled by
        /// SetSelectCharacterInfo and read by OnClickItemInfo to build the child popup's data.
        /// </summary>
        private int m_Synth1Idx = 0;
        private int m_Synth1Count = 0;
        private bool m_Synth1GetPossible = false;

        /// <summary>
        /// Same three values for the second synthesis ingredient.
        /// </summary>
        private int m_Synth2Idx = 0;
        private int m_Synth2Count = 0;
        private bool m_Synth2GetPossible = false;

        /// <summary>
        /// Both are set only on the black shop intent path; in the replay path they stay null and
        /// the purchase button is hidden.
        /// </summary>
        private LobbyUI_ShopMenu_GameItem ShopGameItem;
        private BlackShopProduct BlackProduct;

        private int MinWidth = 0;

        void Start()
        {
            // Places the lobby top menu two depth steps below this popup's root panel so the popup
            // draws above it.
            LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(RootView.GetComponent<UIPanel>().depth - 2);
        }

        public void OnClickStatsViewChangeToggle()
        {
            // Flips between list and hexagon views; the two GameObjects are always set to opposite
            // states.
            m_IsViewStats = !m_IsViewStats;

            if (SelectStatsListInfo != null)
            {
                SelectStatsListInfo.SetActive(m_IsViewStats);
            }
            if (SelectStatsHexagonInfo != null)
            {
                SelectStatsHexagonInfo.SetActive(!m_IsViewStats);
            }
        }

        public override void OnResume()
        {
            // Re-applies the same top menu depth as Start, since another view may have changed it
            // while this one was paused.
            LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(RootView.GetComponent<UIPanel>().depth - 2);
        }

        /// <summary>
        /// Removing the controller through the manager is the single close path; BackButton also
        /// routes here.
        /// </summary>
        public void OnSelectCharacterDetailInfoPopupCloseClick()
        {
            SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this);
        }

        public override void DestroyContents()
        {
            // Calls the lobby scene's MoveDownEarth with false as the popup's contents are torn
            // down.
            LobbySceneController.Instance.MoveDownEarth(false);
        }

        public override void CreateContents()
        {
            // Intent is read once: each branch fills m_Data_Character and builds the view, then
            // Intent is cleared, so a later call only re-applies the view toggle below.
            if (Intent != null)
            {
                // Black shop path: "data_Shop" must also be present and hold a
                // LobbyUI_ShopMenu_GameItem, since it is cast without a check; the card is shown
                // at level 1.
                if (Intent.ContainsKey("data_BlackProduct"))
                {
                    ShopGameItem = (LobbyUI_ShopMenu_GameItem)Intent["data_Shop"];
                    BlackProduct = (BlackShopProduct)Intent["data_BlackProduct"];
                    m_Data_Character = new Data_Character();
                    m_Data_Character.m_CharIdx = BlackProduct.ItemIdx;
                    // Type, grade and collabo index come from the card table entry for the
                    // product's item index; the lookup result is used without a null check.
                    var temp1 = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(m_Data_Character.m_CharIdx);
                    m_Data_Character.m_Type = temp1.Type;
                    m_Data_Character.m_grade = temp1.Grade;
                    m_Data_Character.m_CollaboIdx = temp1.CollaboIdx;
                    m_Data_Character.m_Level = 1;
                    m_Data_Character.isSelected = false;
                    // Order matters: ResetCharacterInfo reads m_Data_Character.m_Type and
                    // BlackProduct, and SetCharacterStatInfo creates the stat rows the max/base
                    // buttons later reuse.
                    ResetCharacterInfo();
                    SetSelectCharacterInfo();
                    SetCharacterStatInfo();
                }
                else if (Intent.ContainsKey("SimpleCharInfo"))
                {
                    // Replay path: every child panel switches to sorting order so this popup
                    // layers by sorting order, and the stat scroll view's panel is set explicitly
                    // as well.
                    m_IsReplay = true;
                    var panelList = GetComponentsInChildren<UIPanel>();
                    for (int i = 0; i < panelList.Length; i++)
                    {
                        panelList[i].useSortingOrder = true;
                    }
                    m_SelectCharacterStatInfoScrollView.GetComponent<UIPanel>().useSortingOrder = true;

                    // The card comes as a CCharCardInfo and the level as a boxed int under
                    // "SimpleCharlevel"; the unboxing cast needs exactly an int there.
                    CCharCardInfo simpleObj = Intent["SimpleCharInfo"] as CCharCardInfo;
                    m_Data_Character = new Data_Character();
                    m_Data_Character.m_CharIdx = simpleObj.CardIdx;
                    m_Data_Character.m_Type = simpleObj.Type;
                    m_Data_Character.m_grade = simpleObj.Grade;
                    m_Data_Character.m_CollaboIdx = simpleObj.CollaboIdx;
                    m_Data_Character.m_Level = (int)Intent["SimpleCharlevel"];
                    m_Data_Character.isSelected = false;
                    ResetCharacterInfo();
                    SetSelectCharacterInfo();
                    SetCharacterStatInfo();
                }
                Intent = null;
            }

            // Runs on every call, so the list and hexagon views match m_IsViewStats even when
            // there was no intent.
            if (SelectStatsListInfo != null)
            {
                SelectStatsListInfo.SetActive(m_IsViewStats);
            }
            if (SelectStatsHexagonInfo != null)
            {
                SelectStatsHexagonInfo.SetActive(!m_IsViewStats);
            }
            if (uiToggleChangeView != null)
            {
                uiToggleChangeView.value = m_IsViewStats;
            }
            // Enables the back key here; OnClickBlackOKBtninPopUp turns it off while a purchase
            // request is in flight.
            AllowBackKey = true;
        }
        private void ResetCharacterInfo()
        {
            // Removes a previous child named "model_2d" at once with DestroyImmediate rather than
            // at frame end, so it is gone before new contents are built.
            var temp = m_SelectCharacterImageRoot.transform.Find("model_2d");
            if (temp != null)
            {
                DestroyImmediate(temp.gameObject);
            }

            // Cards of type 3 get no max button; every other type gets one, and the base button
            // starts hidden so the popup opens in base-level view.
            if (m_Data_Character.m_Type == 3)
            {
                m_SelectUI.topMaxButton.gameObject.SetActive(false);
            }
            else
            {
                m_SelectUI.topMaxButton.gameObject.SetActive(true);
            }
            m_SelectUI.topBaseButton.gameObject.SetActive(false);

            // With a shop product the purchase button replaces the confirm label; in the replay
            // path BlackProduct is null and only the confirm label shows.
            if (BlackProduct != null)
            {
                m_SelectUI.PurchaseButton.gameObject.SetActive(true);
                m_SelectUI.ConfirmLabel.gameObject.SetActive(false);

                // The label is the format string with the product's item count inserted, followed
                // by a second UI string after a space.
                var _t1 = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 135), BlackProduct.ItemCnt);
                PurchaseLabel.text = string.Format("{0} {1}", _t1, SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 24));

                // The code pairs currency 100002 with the gold icon and 100001 with the gem icon;
                // any other currency leaves the sprite as it was.
                if (BlackProduct.UseItemIdx == 100002)
                {
                    UseItemSprite.spriteName = "icon_gold";
                }
                else if (BlackProduct.UseItemIdx == 100001)
                {
                    UseItemSprite.spriteName = "icon_gem";
                }
                // Shows the final price with thousands separators via ComUtils.GetComma.
                UseItemLabel.text = ComUtils.GetComma(BlackProduct.FinalItemCnt);
            }
            else
            {
                m_SelectUI.PurchaseButton.gameObject.SetActive(false);
                m_SelectUI.ConfirmLabel.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Fills the name, description, portrait, level and synthesis section from the card tables;
        /// called from CreateContents and again from CheckReturnCallBack when the child item popup
        /// closes.
        /// </summary>
        private void SetSelectCharacterInfo()
        {
            if (null != m_Data_Character)
            {
                var charlevel = m_Data_Character.m_Level;
                var charidx = m_Data_Character.m_CharIdx;
                var charexp = m_Data_Character.m_Exp;
                var charitem = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(charidx);
                if (charitem != null)
                {
                    // Grade sprite names are "grade_" plus the lower-cased result of
                    // CharacterGradeConverter for the card's grade.
                    m_SelectChar.grade.spriteName = "grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(charitem.Grade).ToLower();
                    var tempCharitem1 = SingletonGO<TableMGR>.Instance.GetCharInfoByResIdx(charitem.ResIdx);
                    if (tempCharitem1 != null)
                    {
                        m_SelectChar.heroDetail.text = SingletonGO<StrMGR>.Instance.GetString(tempCharitem1.CharDetailStrIdx);
                        m_SelectChar.nameLabel.text = SingletonGO<StrMGR>.Instance.GetString(tempCharitem1.CharNameStrIdx);
                    }
                    // The portrait texture loads asynchronously from the "character2d" folder into
                    // m_SpriteCharacterTexture; the positioning below runs immediately, without
                    // waiting for the load.
                    var tempCharitem2 = SingletonGO<TableMGR>.Instance.GetResCharCardByIdx(charitem.CardIdx);
                    if (null != tempCharitem2)
                    {
                        var imageFileName = tempCharitem2.ImagePrefab;
                        var fileURL = UnityHelper.Utility.CombinePath("character2d", tempCharitem2.ImagePrefab);
                        ComUtils.AssetBundles.LoadAssetAsyncTexture(fileURL, imageFileName, m_SpriteCharacterTexture);

                        // IndexOf returns 0 only when the file name starts with "enhance_man";
                        // such images are positioned with the "enchant" key, others with their own
                        // file name.
                        var endIndex = imageFileName.IndexOf("enhance_man");
                        if (endIndex == 0)
                            imageFileName = "enchant";

                        CharPosmanager.SetPosTexture(imageFileName, m_SpriteCharacterTexture);
                    }
                    var temp3 = SingletonGO<TableMGR>.Instance.GetCharGrowupInfoByGrade(charitem.Grade);
                    if (null != temp3)
                    {
                        // Shows the current level through the format string, then " / " and the
                        // grade's max level, for example level 1 of 30 gives the formatted 1
                        // followed by " / 30".
                        m_SelectChar.levelLabel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 50), charlevel) + " / " + temp3.MaxLevel;
                    }
                    // The synthesis ingredients are shown only when the card has a first synthesis
                    // item (not -1), is not type 3, and its grade is below the system's grade
                    // limit; otherwise a text-only title is shown instead.
                    if (-1 != charitem.SynthItemOne_Idx &&
                        3 != m_Data_Character.m_Type &&
                        m_Data_Character.m_grade < SingletonGO<TableMGR>.Instance.SystemInfoData.GetCharGradeLimit.val)
                    {
                        m_Synth1Idx = charitem.SynthItemOne_Idx;
                        m_Synth2Idx = charitem.SynthItemTwo_Idx;

                        // Each count comes from the first inventory slot with a matching item
                        // index; with no matching slot the field keeps its earlier value, which
                        // starts at 0.
                        var userInven = SingletonGO<UserAccount>.Instance.m_OwnAdventureInventory.Slot;
                        for (int i = 0; i < userInven.Count; i++)
                        {
                            if (userInven[i].ItemIdx == charitem.SynthItemOne_Idx)
                            {
                                m_Synth1Count = userInven[i].ItemCnt;
                                break;
                            }
                        }
                        for (int i = 0; i < userInven.Count; i++)
                        {
                            if (userInven[i].ItemIdx == charitem.SynthItemTwo_Idx)
                            {
                                m_Synth2Count = userInven[i].ItemCnt;
                                break;
                            }
                        }
                        // Both effect objects start off; each is switched on below only when the
                        // adventure that drops its item is found in the player's list in the Ready
                        // state.
                        m_SelectChar.ComposeSynth2.FXCollaboObj.SetActive(false);
                        m_SelectChar.ComposeSynth1.FXCollaboObj.SetActive(false);

                        // Finds the area that drops the first item, the adventure for that area,
                        // then the player's matching adventure entry; only the first match is
                        // checked before breaking out.
                        var tempAreaIdx = SingletonGO<TableMGR>.Instance.AdventureSpaceRewardInfoData.FindDropAreaFromIndex(charitem.SynthItemOne_Idx);
                        var tempAdv = SingletonGO<TableMGR>.Instance.GetAdventureInfoByIdx(tempAreaIdx);
                        var tempAdvDetailList = SingletonGO<UserAccount>.Instance.m_AdventureDetailList;
                        for (int i = 0; i < tempAdvDetailList.Count; i++)
                        {
                            if (tempAdvDetailList[i].AdventureIdx == tempAdv.Idx)
                            {
                                if (tempAdvDetailList[i].State == (int)AdventureState.State.Ready)
                                {
                                    m_Synth1GetPossible = true;
                                    m_SelectChar.ComposeSynth1.FXCollaboObj.SetActive(true);
                                }
                                else
                                {
                                    m_SelectChar.ComposeSynth1.FXCollaboObj.SetActive(false);
                                }
                                break;
                            }
                        }

                        // Same lookup for the second ingredient, reusing the player's adventure
                        // list fetched above.
                        tempAreaIdx = SingletonGO<TableMGR>.Instance.AdventureSpaceRewardInfoData.FindDropAreaFromIndex(charitem.SynthItemTwo_Idx);
                        tempAdv = SingletonGO<TableMGR>.Instance.GetAdventureInfoByIdx(tempAreaIdx);

                        for (int i = 0; i < tempAdvDetailList.Count; i++)
                        {
                            if (tempAdvDetailList[i].AdventureIdx == tempAdv.Idx)
                            {
                                if (tempAdvDetailList[i].State == (int)AdventureState.State.Ready)
                                {
                                    m_Synth2GetPossible = true;
                                    m_SelectChar.ComposeSynth2.FXCollaboObj.SetActive(true);
                                }
                                else
                                {
                                    m_SelectChar.ComposeSynth2.FXCollaboObj.SetActive(false);
                                }
                                break;
                            }
                        }

                        m_SelectChar.ComposeSynth1.gameObject.SetActive(true);
                        m_SelectChar.ComposeSynth2.gameObject.SetActive(true);
                        m_SelectChar.ComposeSynthTitle.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 592);
                        // With ingredients shown, the title sits 55 units above its parent's
                        // origin; the text-only branches below put it back at the origin.
                        m_SelectChar.ComposeSynthTitle.transform.localPosition = Vector3.up * 55f;
                        // Replays hide the owned counts; otherwise each label reads "owned /
                        // required", with the owned number wrapped in one NGUI color tag when it
                        // is below the requirement and another when it meets it, for example
                        // owning 3 of 5 takes the first tag.
                        if (m_IsReplay)
                        {
                            m_SelectChar.ComposeSynth1.levelLabel.gameObject.SetActive(false);
                            m_SelectChar.ComposeSynth2.levelLabel.gameObject.SetActive(false);
                        }
                        else
                        {
                            m_SelectChar.ComposeSynth1.levelLabel.gameObject.SetActive(true);
                            m_SelectChar.ComposeSynth2.levelLabel.gameObject.SetActive(true);
                            var tempInt1 = m_Synth1Count.ToString();
                            var tempInt2 = m_Synth2Count.ToString();
                            if (m_Synth1Count < charitem.SynthItemOne_cnt)
                                tempInt1 = "[FF0000FF]" + tempInt1 + "[-]";
                            else
                                tempInt1 = "[00FF00FF]" + tempInt1 + "[-]";
                            if (m_Synth2Count < charitem.SynthItemTwo_cnt)
                                tempInt2 = "[FF0000FF]" + tempInt2 + "[-]";
                            else
                                tempInt2 = "[00FF00FF]" + tempInt2 + "[-]";
                            m_SelectChar.ComposeSynth1.levelLabel.text = string.Format("{0} / {1}", tempInt1, charitem.SynthItemOne_cnt);
                            m_SelectChar.ComposeSynth2.levelLabel.text = string.Format("{0} / {1}", tempInt2, charitem.SynthItemTwo_cnt);
                        }

                        // Icons and grade frames are set from the item tables, and each display's
                        // Index is set to its item index, the value OnClickItemInfo receives.
                        SetSynthItemInfo(m_SelectChar.ComposeSynth1, charitem.SynthItemOne_Idx);
                        SetSynthItemInfo(m_SelectChar.ComposeSynth2, charitem.SynthItemTwo_Idx);

                        m_SelectChar.ComposeSynth1.Index = charitem.SynthItemOne_Idx;
                        m_SelectChar.ComposeSynth2.Index = charitem.SynthItemTwo_Idx;
                    }
                    else
                    {
                        // Cards of type 5 show a collabo title chosen by CollaboIdx 1, 2 or 3; any
                        // other CollaboIdx leaves the title text unchanged, while the font size
                        // and position are still set.
                        if (5 == m_Data_Character.m_Type)
                        {
                            m_SelectChar.ComposeSynth1.gameObject.SetActive(false);
                            m_SelectChar.ComposeSynth2.gameObject.SetActive(false);
                            switch (m_Data_Character.m_CollaboIdx)
                            {
                                case 1:
                                    m_SelectChar.ComposeSynthTitle.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 560);
                                    break;
                                case 2:
                                    m_SelectChar.ComposeSynthTitle.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 561);
                                    break;
                                case 3:
                                    m_SelectChar.ComposeSynthTitle.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 256);
                                    break;
                            }
                            m_SelectChar.ComposeSynthTitle.fontSize = 33;
                            m_SelectChar.ComposeSynthTitle.transform.localPosition = Vector3.zero;
                        }
                        else
                        {
                            m_SelectChar.ComposeSynth1.gameObject.SetActive(false);
                            m_SelectChar.ComposeSynth2.gameObject.SetActive(false);

                            // Other cards without ingredients show one of two titles, picked by
                            // whether the grade is 1.
                            if (m_Data_Character.m_grade == 1)
                            {
                                m_SelectChar.ComposeSynthTitle.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 594);
                            }
                            else
                            {
                                m_SelectChar.ComposeSynthTitle.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 593);
                            }
                            m_SelectChar.ComposeSynthTitle.transform.localPosition = Vector3.zero;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Opens the adventure item detail popup for a tapped synthesis ingredient; Idx is matched
        /// against the two stored ingredient indices, and an index that matches neither gives an
        /// owned count of 0.
        /// </summary>
        public void OnClickItemInfo(int Idx)
        {
            var itemInfo = new CUserAdventureInventory();
            itemInfo.ItemIdx = Idx;
            bool isGet = false;
            if (m_Synth1Idx == Idx)
            {
                isGet = m_Synth1GetPossible;
                itemInfo.ItemCnt = m_Synth1Count;
            }
            else if (m_Synth2Idx == Idx)
            {
                isGet = m_Synth2GetPossible;
                itemInfo.ItemCnt = m_Synth2Count;
            }

            Dictionary<string, object> container = new Dictionary<string, object>();
            // The child popup receives a BlackShopProduct holding the item index and owned count
            // with ItemType 101, along with the shop item and this popup as "parent".
            var temp = new BlackShopProduct();
            temp.ItemIdx = itemInfo.ItemIdx;
            temp.ItemCnt = itemInfo.ItemCnt;
            temp.ItemType = 101;

            container.Add("data_BlackProduct", temp);
            container.Add("data_Shop", ShopGameItem);
            container.Add("parent", this);
            if (m_IsReplay)
            {
                // Added only in replays; the key's presence is what is passed on, the value is
                // this popup.
                container.Add("IsHistory", this);
            }
            LobbyUI_CharacterMenu_AdventureItem_Detail_Popup popup =
            SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(Global.AssetBundlePathes.Ui_Prefab_Lobby, "panel(lobby_ui_adventureItem_detail_info_popup)",
                                                        this.transform, container, CheckReturnCallBack, null) as LobbyUI_CharacterMenu_AdventureItem_Detail_Popup;
            // The child popup uses sorting order for layering.
            popup.RootPanel.useSortingOrder = true;


            // The hexagon mesh and both ready effects are hidden while the child popup is open;
            // the mesh's earlier active state is stored so CheckReturnCallBack can restore it.
            IsActive = m_SelectMeshRender.gameObject.activeSelf;
            m_SelectMeshRender.gameObject.SetActive(false);

            m_SelectChar.ComposeSynth1.FXCollaboObj.gameObject.SetActive(false);
            m_SelectChar.ComposeSynth2.FXCollaboObj.gameObject.SetActive(false);
        }

        /// <summary>
        /// Remembers whether the hexagon renderer was visible before the child popup opened.
        /// </summary>
        private bool IsActive = false;
        /// <summary>
        /// Return callback of the child popup: re-running SetSelectCharacterInfo refreshes counts
        /// and turns the ready effects back on where they apply, then the hexagon's visibility is
        /// restored.
        /// </summary>
        private void CheckReturnCallBack(Dictionary<string, object> dic)
        {
            SetSelectCharacterInfo();
            m_SelectMeshRender.gameObject.SetActive(IsActive);
        }
        /// <summary>
        /// The same Idx keys both the item table and the resource table; the icon comes from the
        /// resource entry, and the grade, background and frame sprites from the item grade with
        /// three name prefixes.
        /// </summary>
        private void SetSynthItemInfo(UIItemDisplayInfo SynthInfo, int Idx)
        {
            var tableInfo = SingletonGO<TableMGR>.Instance.GetAdventureItemInfoByIdx(Idx);
            var resTableInfo = SingletonGO<TableMGR>.Instance.GetResAdventureItemInfoByResIdx(Idx);
            SynthInfo.iconTexture.mainTexture = ComUtils.AssetBundles.GetItemIcon<Texture>(resTableInfo.IconSpriteName);

            SynthInfo.gradeSprite.spriteName = "grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(tableInfo.Grade).ToLower();
            SynthInfo.gradeSpriteBg.spriteName = "img_character_bg_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(tableInfo.Grade).ToLower();
            SynthInfo.gradeSpriteLine.spriteName = "img_character_frame_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(tableInfo.Grade).ToLower();
        }

        /// <summary>
        /// Builds the six stat rows and the hexagon for the character's current level; called once
        /// from CreateContents.
        /// </summary>
        private void SetCharacterStatInfo()
        {
            var charlevel = m_Data_Character.m_Level;
            var charidx = m_Data_Character.m_CharIdx;
            int maxLevel = 0;

            var StatTitleList = new List<string>();
            var StatCalcTypeList = new List<int>();
            var MinStatList = new List<int>();
            var MaxStatList = new List<int>();

            // Titles are taken from UI strings 6, 5, 1, 2, 3, 4 in that order; this order must
            // match the MaxPT, min and max lists below and the hexagon corners.
            var temp_DiceHandycapUp = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 6);
            var temp_DiceLuckyUp = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 5);
            var temp_StartMoneyUp = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 1);
            var temp_ConstCutEnableLandPurchase = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 2);
            var temp_ConstCutEnableHotelGuest = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 3);
            var temp_ConstCutEnableLaborCost = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 4);

            StatTitleList.Add(temp_DiceHandycapUp);
            StatTitleList.Add(temp_DiceLuckyUp);
            StatTitleList.Add(temp_StartMoneyUp);
            StatTitleList.Add(temp_ConstCutEnableLandPurchase);
            StatTitleList.Add(temp_ConstCutEnableHotelGuest);
            StatTitleList.Add(temp_ConstCutEnableLaborCost);

            // Creates only missing rows, starting from the current count, so a repeated call
            // reuses rows and the list never grows past six.
            for (int i = m_SelectCharacterStatObjList.Count; i < StatTitleList.Count; i++)
            {
                m_SelectCharacterStatObjList.Add(Instantiate(m_SelectCharacterStatPrefab, m_SelectCharacterStatInfoGrid.transform));
            }
            //Master Table Stat에서 Max값 불러옴
            StatCalcTypeList.Add(SingletonGO<TableMGR>.Instance.CharStatPtData.GetStatDiceControlUPValue().MaxPT);
            StatCalcTypeList.Add(SingletonGO<TableMGR>.Instance.CharStatPtData.GetStatDiceLuckyUPValue().MaxPT);
            StatCalcTypeList.Add(SingletonGO<TableMGR>.Instance.CharStatPtData.GetStatStartMoneyUPValue().MaxPT);
            StatCalcTypeList.Add(SingletonGO<TableMGR>.Instance.CharStatPtData.GetStatBuildCostDCValue().MaxPT);
            StatCalcTypeList.Add(SingletonGO<TableMGR>.Instance.CharStatPtData.GetStatTollCostDCValue().MaxPT);
            StatCalcTypeList.Add(SingletonGO<TableMGR>.Instance.CharStatPtData.GetStatTakeOverDCValue().MaxPT);

            //CharCard Table Stat에서 Max, Min값 불러옴
            var tempInfo = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(m_Data_Character.m_CharIdx);
            if (tempInfo != null)
            {
                var growitem = SingletonGO<TableMGR>.Instance.GetCharGrowupInfoByGrade(tempInfo.Grade);
                maxLevel = growitem.MaxLevel;
                var Stat_DiceControlUP_Min = tempInfo.StatDiceControlUP_Min;
                var Stat_DiceLucky_Min = tempInfo.StatDiceLucky_Min;
                var Stat_StartMoneyUp_Min = tempInfo.StatStartMoneyUP_Min;
                var Stat_BuildCost_Min = tempInfo.StatBuildCostDC_Min;
                var Stat_TollCost_Min = tempInfo.StatTollCostDC_Min;
                var Stat_TakeOverCost_Min = tempInfo.StatTakeOverDC_Min;

                var Stat_DiceControlUP_Max = tempInfo.StatDiceControlUP_Max;
                var Stat_DiceLucky_Max = tempInfo.StatDiceLucky_Max;
                var Stat_StartMoneyUp_Max = tempInfo.StatStartMoneyUP_Max;
                var Stat_BuildCost_Max = tempInfo.StatBuildCostDC_Max;
                var Stat_TollCost_Max = tempInfo.StatTollCostDC_Max;
                var Stat_TakeOverCost_Max = tempInfo.StatTakeOverDC_Max;

                MinStatList.Add(Stat_DiceControlUP_Min);
                MinStatList.Add(Stat_DiceLucky_Min);
                MinStatList.Add(Stat_StartMoneyUp_Min);
                MinStatList.Add(Stat_BuildCost_Min);
                MinStatList.Add(Stat_TollCost_Min);
                MinStatList.Add(Stat_TakeOverCost_Min);

                MaxStatList.Add(Stat_DiceControlUP_Max);
                MaxStatList.Add(Stat_DiceLucky_Max);
                MaxStatList.Add(Stat_StartMoneyUp_Max);
                MaxStatList.Add(Stat_BuildCost_Max);
                MaxStatList.Add(Stat_TollCost_Max);
                MaxStatList.Add(Stat_TakeOverCost_Max);
            }

            // statCount is fixed at 6, so all four lists must hold six entries in the same stat
            // order.
            if (MinStatList.Count > 0 && MaxStatList.Count > 0)
            {
                var statCount = 6;
                var hexagonStatValues = new List<int>();
                for (int i = 0; i < statCount; i++)
                {
                    var name = StatTitleList[i];
                    var calcType = StatCalcTypeList[i];
                    var minStat = MinStatList[i];
                    var maxStat = MaxStatList[i];
                    var nonStat = 0;
                    UISlider tempSlider = null;

                    UISprite innerCheckValuesprite = null;
                    UISprite leftSlicedsprite = null;
                    UISprite rightSlicedSprite = null;

                    UILabel leftBoundaryStatLabel = null;
                    UILabel rightBoundaryStatLabel = null;

                    UILabel currentNonState = null;
                    // A stat is shown only when both its min and max are above 0; otherwise its
                    // row and hexagon count are hidden and the hexagon gets 0 for that corner.
                    if (minStat > 0 && maxStat > 0)
                    {
                        innerCheckValuesprite = m_SelectCharacterStatObjList[i].currentStatSprite;
                        tempSlider = m_SelectCharacterStatObjList[i].currentStatSlider;
                        leftSlicedsprite = m_SelectCharacterStatObjList[i].currentBlueSprite;
                        leftBoundaryStatLabel = m_SelectCharacterStatObjList[i].currentBlueStatLabel;
                        rightBoundaryStatLabel = m_SelectCharacterStatObjList[i].currentRedStatLabel;
                        rightSlicedSprite = m_SelectCharacterStatObjList[i].currentRedSprite;
                        currentNonState = m_SelectCharacterStatObjList[i].currentNonStatLabel;

                        charlevel = m_Data_Character.m_Level;
                        // Linear growth in integer arithmetic: level 1 gives min and the max level
                        // gives max; for example min 10, max 40, level 3 and max level 11 give 10
                        // + (2*30)/10 = 16.
                        nonStat = Mathf.FloorToInt(minStat + ((charlevel - 1) * (maxStat - minStat) / (maxLevel - 1)));

                        m_SelectCharacterStatObjList[i].gameObject.SetActive(true);
                        m_SelectCharacterStatObjList[i].Init(nonStat, name);
                        tempSlider = m_SelectCharacterStatObjList[i].currentStatSlider;

                        m_SelectHexagonStats[i].Count.gameObject.SetActive(true);
                        m_SelectHexagonStats[i].Name.text = name;
                        m_SelectHexagonStats[i].Count.text = nonStat.ToString();
                        hexagonStatValues.Add(nonStat);
                    }
                    else
                    {
                        m_SelectCharacterStatObjList[i].gameObject.SetActive(false);
                        m_SelectHexagonStats[i].Count.gameObject.SetActive(false);
                        hexagonStatValues.Add(0);
                    }
                    // Only non-zero values animate: the gauge sprite is set, the row's extra label
                    // shows "-", the hexagon labels take the highlight color, and the slider eases
                    // toward the new value.
                    if (nonStat != 0 && null != tempSlider && null != currentNonState)
                    {
                        innerCheckValuesprite.spriteName = "img_state_gauge";
                        currentNonState.gameObject.SetActive(true);
                        currentNonState.text = "-";

                        m_SelectHexagonStats[i].Name.color = new Color(20.0f / 255.0f, 231.0f / 255.0f, 174.0f / 255.0f);
                        m_SelectHexagonStats[i].Count.color = m_SelectHexagonStats[i].Name.color;
                        StartCoroutine(coShowCharacterStatChange(tempSlider, nonStat, calcType));
                    }
                }
                // hexagonStatValues always holds six entries here, one per stat, so SetMesh gets
                // all six spokes; the fill color is applied to the renderer's material.
                Mesh HexMesh = new Mesh();
                HexMesh = SetMesh(hexagonStatValues, HexMesh);
                m_SelectMeshRender.material.color = new Color(38.0f / 255.0f, 171.0f / 255.0f, 240.0f / 255.0f, 180.0f / 255.0f);
                m_SelectMeshFilter.mesh = HexMesh;
            }

            // Repositions the grid so hidden rows leave no gaps, then resets the scroll view to
            // the top of the rebuilt list.
            m_SelectCharacterStatInfoGrid.repositionNow = true;
            m_SelectCharacterStatInfoGrid.Reposition();
            m_SelectCharacterStatInfoScrollView.ResetPosition();
        }

        /// <summary>
        /// Builds a filled hexagon: vertex 0 is the center, vertices 1 to 6 sit at 0, 60, ... 300
        /// degrees at a distance equal to each stat, so a stat of 0 pulls its corner to the center.
        /// </summary>
        private Mesh SetMesh(List<int> StatList, Mesh HexMesh)
        {
            var newVertices = new List<Vector3>();
            newVertices.Add(new Vector3(0.0f, 0.0f, 0.0f));

            for (int i = 0; i < 6; i++)
            {
                var angle = 60.0f * Mathf.Deg2Rad * i * 1.0f;

                // Fewer than six stats would give fewer vertices than the triangle indices use;
                // both callers always pass six values.
                if (i < StatList.Count)
                    newVertices.Add(new Vector3(StatList[i] * Mathf.Cos(angle), StatList[i] * Mathf.Sin(angle)));
            }

            HexMesh.vertices = newVertices.ToArray();
            // Six triangles fan out from the center, each joining two neighbouring spokes in
            // falling angle order (1 to 6, 6 to 5, and so on back to 2 to 1).
            HexMesh.triangles = new int[]{
                0,1,6,
                0,6,5,
                0,5,4,
                0,4,3,
                0,3,2,
                0,2,1
            };

            return HexMesh;
        }

        /// <summary>
        /// Eases the slider from its current value to targetValue / maxInnerValue, for example 30 /
        /// 60 moves it to 0.5.
        /// </summary>
        IEnumerator coShowCharacterStatChange(UISlider slider, int targetValue, int maxInnerValue)
        {
            var loopTimeLimit = 2.0f;
            var speed = 1.5f;
            var timer = 0.0f;
            var sliderCurrentValue = slider.value;
            // Float division, so the target is a fraction of the stat's MaxPT rather than a
            // truncated integer.
            var sliderChangeValue = (float)targetValue / maxInnerValue;
            while (true)
            {
                // The timer grows by 1.5 per second of frame time and Lerp clamps it at 1, so the
                // target is reached after roughly two thirds of a second; the 2.0 limit ends the
                // loop regardless, and the final value is then set exactly.
                var value = Mathf.Lerp(sliderCurrentValue, sliderChangeValue, timer);
                timer += Time.deltaTime * speed;

                slider.value = value;

                if (slider.value == sliderChangeValue || timer > loopTimeLimit)
                {
                    slider.value = sliderChangeValue;
                    break;
                }
                // Steps are about 0.01 seconds apart, so the animation is driven by WaitForSeconds
                // rather than running once per frame.
                yield return new WaitForSeconds(0.01f);
            }
            yield return null;
        }
        /// <summary>
        /// Recomputes all stats either at the current level (isBase true) or at the grade's max
        /// level (false), reusing the six rows SetCharacterStatInfo created and the existing mesh.
        /// </summary>
        private void SetCharacterBaseMaxStatInfo(bool isBase)
        {
            var charlevel = m_Data_Character.m_Level;
            var charidx = m_Data_Character.m_CharIdx;
            int maxLevel = 0;

            var StatCalcTypeList = new List<int>();
            var MinStatList = new List<int>();
            var MaxStatList = new List<int>();

            //Master Table Stat에서 Max값 불러옴
            StatCalcTypeList.Add(SingletonGO<TableMGR>.Instance.CharStatPtData.GetStatDiceControlUPValue().MaxPT);
            StatCalcTypeList.Add(SingletonGO<TableMGR>.Instance.CharStatPtData.GetStatDiceLuckyUPValue().MaxPT);
            StatCalcTypeList.Add(SingletonGO<TableMGR>.Instance.CharStatPtData.GetStatStartMoneyUPValue().MaxPT);
            StatCalcTypeList.Add(SingletonGO<TableMGR>.Instance.CharStatPtData.GetStatBuildCostDCValue().MaxPT);
            StatCalcTypeList.Add(SingletonGO<TableMGR>.Instance.CharStatPtData.GetStatTollCostDCValue().MaxPT);
            StatCalcTypeList.Add(SingletonGO<TableMGR>.Instance.CharStatPtData.GetStatTakeOverDCValue().MaxPT);

            //CharCard Table Stat에서 Max, Min값 불러옴
            var tempInfo = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(m_Data_Character.m_CharIdx);
            if (tempInfo != null)
            {
                var growitem = SingletonGO<TableMGR>.Instance.GetCharGrowupInfoByGrade(tempInfo.Grade);
                maxLevel = growitem.MaxLevel;
                var Stat_DiceControlUP_Min = tempInfo.StatDiceControlUP_Min;
                var Stat_DiceLucky_Min = tempInfo.StatDiceLucky_Min;
                var Stat_StartMoneyUp_Min = tempInfo.StatStartMoneyUP_Min;
                var Stat_BuildCost_Min = tempInfo.StatBuildCostDC_Min;
                var Stat_TollCost_Min = tempInfo.StatTollCostDC_Min;
                var Stat_TakeOverCost_Min = tempInfo.StatTakeOverDC_Min;

                var Stat_DiceControlUP_Max = tempInfo.StatDiceControlUP_Max;
                var Stat_DiceLucky_Max = tempInfo.StatDiceLucky_Max;
                var Stat_StartMoneyUp_Max = tempInfo.StatStartMoneyUP_Max;
                var Stat_BuildCost_Max = tempInfo.StatBuildCostDC_Max;
                var Stat_TollCost_Max = tempInfo.StatTollCostDC_Max;
                var Stat_TakeOverCost_Max = tempInfo.StatTakeOverDC_Max;

                MinStatList.Add(Stat_DiceControlUP_Min);
                MinStatList.Add(Stat_DiceLucky_Min);
                MinStatList.Add(Stat_StartMoneyUp_Min);
                MinStatList.Add(Stat_BuildCost_Min);
                MinStatList.Add(Stat_TollCost_Min);
                MinStatList.Add(Stat_TakeOverCost_Min);

                MaxStatList.Add(Stat_DiceControlUP_Max);
                MaxStatList.Add(Stat_DiceLucky_Max);
                MaxStatList.Add(Stat_StartMoneyUp_Max);
                MaxStatList.Add(Stat_BuildCost_Max);
                MaxStatList.Add(Stat_TollCost_Max);
                MaxStatList.Add(Stat_TakeOverCost_Max);
            }
            if (MinStatList.Count > 0 && MaxStatList.Count > 0)
            {
                var statCount = 6;
                // tempIndex is incremented in both branches, so it always equals i and picks the
                // row for the same stat.
                var tempIndex = 0;
                var hexagonStatValues = new List<int>();
                for (int i = 0; i < statCount; i++)
                {
                    var calcType = StatCalcTypeList[i];
                    var minStat = MinStatList[i];
                    var maxStat = MaxStatList[i];
                    var nonStat = 0;
                    UISlider tempSlider = null;

                    UISprite innerCheckValuesprite = null;
                    UISprite leftSlicedsprite = null;
                    UISprite rightSlicedSprite = null;

                    UILabel leftBoundaryStatLabel = null;
                    UILabel rightBoundaryStatLabel = null;

                    UILabel currentNonState = null;
                    if (minStat > 0 && maxStat > 0)
                    {
                        m_SelectCharacterStatObjList[tempIndex].gameObject.SetActive(true);
                        charlevel = m_Data_Character.m_Level;
                        if (isBase)
                        {
                            // Same formula as SetCharacterStatInfo, giving the value at the
                            // current level.
                            nonStat = Mathf.FloorToInt(minStat + ((charlevel - 1) * (maxStat - minStat) / (maxLevel - 1)));
                            m_SelectCharacterStatObjList[tempIndex].Init(nonStat);
                        }
                        else
                        {
                            if (tempInfo != null)
                            {
                                var grow = SingletonGO<TableMGR>.Instance.GetCharGrowupInfoByGrade(tempInfo.Grade);
                                if (grow != null)
                                {
                                    // With maxLevel in place of the level the factor (maxLevel -
                                    // 1) cancels, so the value is the card's max; for example min
                                    // 10 and max 40 give 40.
                                    nonStat = Mathf.FloorToInt(minStat + ((maxLevel - 1) * (maxStat - minStat) / (maxLevel - 1)));
                                    m_SelectCharacterStatObjList[tempIndex].Init(nonStat);
                                }
                            }
                        }
                        innerCheckValuesprite = m_SelectCharacterStatObjList[tempIndex].currentStatSprite;
                        tempSlider = m_SelectCharacterStatObjList[tempIndex].currentStatSlider;
                        leftSlicedsprite = m_SelectCharacterStatObjList[tempIndex].currentBlueSprite;
                        leftBoundaryStatLabel = m_SelectCharacterStatObjList[tempIndex].currentBlueStatLabel;
                        rightBoundaryStatLabel = m_SelectCharacterStatObjList[tempIndex].currentRedStatLabel;
                        rightSlicedSprite = m_SelectCharacterStatObjList[tempIndex].currentRedSprite;
                        currentNonState = m_SelectCharacterStatObjList[tempIndex].currentNonStatLabel;
                        tempIndex++;

                        // Only the hexagon counts are updated here; the names, colors and hidden
                        // state set by SetCharacterStatInfo are left as they were.
                        m_SelectHexagonStats[i].Count.text = nonStat.ToString();

                        hexagonStatValues.Add(nonStat);
                    }
                    else
                    {
                        m_SelectCharacterStatObjList[tempIndex].gameObject.SetActive(false);
                        tempIndex++;
                        hexagonStatValues.Add(0);
                    }
                    if (nonStat != 0 && null != tempSlider && null != currentNonState)
                    {
                        currentNonState.gameObject.SetActive(true);
                        currentNonState.text = "-";
                        StartCoroutine(coShowCharacterStatChange(tempSlider, nonStat, calcType));
                    }
                }
                // Overwrites the mesh currently on the filter with the new six corner values
                // rather than creating a new one.
                Mesh HexMesh = m_SelectMeshFilter.mesh;
                HexMesh = SetMesh(hexagonStatValues, HexMesh);
                m_SelectMeshRender.material.color = new Color32(38, 171, 240, 180);
                m_SelectMeshFilter.mesh = HexMesh;
            }
        }

        /// <summary>
        /// Shows the stats at the top level; if the card is already at or above the grade's max
        /// level, a toast is shown and nothing else changes.
        /// </summary>
        public void OnClickCharacterInfoTopMaxButton()
        {
            var tempInfo = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(m_Data_Character.m_CharIdx);
            if (tempInfo != null)
            {
                var growitem = SingletonGO<TableMGR>.Instance.GetCharGrowupInfoByGrade(tempInfo.Grade);
                if (growitem != null)
                {
                    if (growitem.MaxLevel <= m_Data_Character.m_Level)
                    {
                        SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 100), 0, Global.ToastType.toast_default, 1f);
                        return;
                    }
                    // Stops running slider animations before new ones start so two coroutines
                    // never drive the same slider; this stops every coroutine on this component.
                    StopAllCoroutines();
                    m_SelectUI.topMaxButton.gameObject.SetActive(false);
                    m_SelectUI.topBaseButton.gameObject.SetActive(true);
                    SetCharacterBaseMaxStatInfo(false);
                }
            }
        }
        public void OnClickCharacterInfoTopBaseButton()
        {
            // Returns to current-level stats and swaps the buttons back, stopping any running
            // slider animations first.
            StopAllCoroutines();
            m_SelectUI.topMaxButton.gameObject.SetActive(true);
            m_SelectUI.topBaseButton.gameObject.SetActive(false);
            SetCharacterBaseMaxStatInfo(true);
        }

        /// <summary>
        /// Handles the purchase confirm: checks the balance of the product's currency, then either
        /// offers to open the gold shop or sends the buy request.
        /// </summary>
        public void OnClickBlackOKBtninPopUp()
        {
            AnalyticsManager.Instance.BlackMarketBuyTry(BlackProduct);

            var tempHs = 0;
            var Goods = BlackProduct.UseItemIdx;
            var tempString = string.Empty;
            // This local Intent hides the inherited Intent property inside the method; it only
            // carries the "category" argument for the gold shop panel.
            Dictionary<string, object> Intent = new Dictionary<string, object>();
            // Currency 100001 is checked against Seed with category "gem" and 100002 against Gold
            // with category "gold"; any other currency leaves the balance at 0.
            if (Goods == 100001)
            {
                tempHs = SingletonGO<UserAccount>.Instance.UserInfo.Seed;
                tempString = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 57);
                Intent.Add("category", "gem");
            }
            else if (Goods == 100002)
            {
                tempHs = SingletonGO<UserAccount>.Instance.UserInfo.Gold;
                tempString = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 56);
                Intent.Add("category", "gold");
            }
            var tempPrice = BlackProduct.FinalItemCnt;
            // Currency 100004 skips the balance check; for any other currency with a balance below
            // the price, a common popup shows the currency string, and confirming opens the gold
            // shop panel with the category intent and closes this popup.
            if (tempHs < tempPrice && BlackProduct.UseItemIdx != 100004)
            {
                SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut(string.Empty, tempString, delegate
                {
                    SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(Global.AssetBundlePathes.Ui_Prefab_Lobby, "panel(lobby_ui_shop_menu_Gold)",
                                                        GameCommon.m_UiCenter, Intent);
                    BackButton();
                }, delegate () { }, null, null, null, string.Empty, string.Empty);
                // Re-applies the top menu depth after the common popup is created.
                LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(RootView.GetComponent<UIPanel>().depth - 2);
            }
            else
            {
                // All UI input and the back key are disabled before the request so the purchase
                // cannot be sent twice; this method does not turn them back on.
                UICamera.ignoreAllEvents = true;
                AllowBackKey = false;
                WebRequest.ShopBlackBuy(BlackProduct, delegate (WebResponse.ResponseData response)
                {
                    // The response and the currency index go to the shop item, and the popup
                    // closes after that call.
                    ShopGameItem.ResponseBuyBlack(response, Goods);
                    BackButton();
                });
            }
        }

        /// <summary>
        /// The back key closes the popup the same way as its close button.
        /// </summary>
        protected override void BackButton()
        {
            OnSelectCharacterDetailInfoPopupCloseClick();
        }
    }

}
