/*
 * Lets the player combine a base oopart with a second oopart of the same grade that is already at
 * its maximum enhancement. CreateContents copies the base oopart from the intent. It then runs a
 * fixed refresh sequence, which OnResume repeats: ResetOopartsCompose,
 * SetSelectOopartsComposeInfo, SetComposeMaterial and SetOopartsComposeSortList fill the two
 * slots, the merged material board and the candidate list. Clicking a list row goes through
 * OnOopartsListComposeObjClick into SetSelectComposeOoparts or SetSelectCancel, and both rebuild
 * the board and store its result in m_IsCheckCompose. OnOopartsComposeClick checks that flag, then
 * missing materials, then gold, and only then sends the compose request. On success the base data
 * is overwritten, a result popup opens and this view closes, with DestroyContents reporting the
 * outcome through IntentReturn.
 */
namespace dalmeTra.BlueMarbleM.Client.UI
{
    using System.Collections;
    using System.Collections.Generic;
    using static Global;
    using UnityEngine;
    using UnityEngine.Events;

    /// <summary>
    /// Popup view controller holding the compose screen. Most fields are scene references, and the
    /// private fields carry the state shared by the refresh methods and the web callbacks.
    /// </summary>
    public sealed class LobbyUI_CharacterMenu_Ooparts_Compose_Popup : ViewController
    {
        /// <summary>
        /// The base oopart. CreateContents replaces it with a field-by-field copy of the intent's
        /// data, and a successful compose overwrites that copy with the created oopart.
        /// </summary>
        public DataUI_Ooparts m_DataUI_Ooparts;
        /// <summary>
        /// The second oopart picked from the list. It is null until a row is chosen and is reset to
        /// null by ResetOopartsCompose, and SetComposeMaterial reports "not composable" while it is
        /// null.
        /// </summary>
        private DataUI_Ooparts m_DataUI_Ooparts_Select;
        
        public UILabel m_SelectOopartsLevel;
        public UISprite m_SelectOopartsGrade;
        public UISprite m_SelectOopartsType;
        public UITexture m_SelectOopartsIcon;
        public UISprite m_SelectOopartsSpriteBg;
        public UISprite m_SelectOopartsSpriteLine;

        /// <summary>
        /// Root of the second slot's display. It stays hidden, with m_SelectComposeText shown in
        /// its place, while nothing is picked.
        /// </summary>
        public GameObject m_SelectComposeOoparts;
        public UILabel m_SelectComposeText;
        public UILabel m_SelectComposeOopartsLevel;
        public UISprite m_SelectComposeOopartsGrade;
        public UISprite m_SelectComposeOopartsType;
        public UITexture m_SelectComposeOopartsIcon;
        public UISprite m_SelectComposeOopartsSpriteBg;
        public UISprite m_SelectComposeOopartsSpriteLine;

        /// <summary>
        /// ResetOopartsCompose shows the gold sprite and hides the cash sprite, so the price is
        /// shown in gold after every reset.
        /// </summary>
        public UISprite m_ComposeGold;
        public UISprite m_ComposeCash;
        /// <summary>
        /// Set once in CreateContents from the growth entry one grade above the base, the same
        /// entry OnOopartsComposeClick compares gold against.
        /// </summary>
        public UILabel m_ComposePrice;
        public UIButton m_ComposeButton;

        /// <summary>
        /// Pooled material slots. SetComposeMaterial fills the first N slots for N distinct board
        /// materials and hides the rest, and it indexes them by board position, so the list needs
        /// at least as many entries as the board can hold.
        /// </summary>
        public List<UIItemDisplayListInfo> m_ComposeMaterialList;

        public UIGrid m_MaterialGrid;

        /// <summary>
        /// m_EffectCoinTrans is where DelayCoinEffect plays the gold effect. m_ComposeCol is
        /// enabled there and disabled again by a successful compose response.
        /// </summary>
        public Transform m_EffectCoinTrans;
        public Collider m_ComposeCol;

        /// <summary>
        /// Intent passed to the result popup. It holds the original base under
        /// "data_UI_Ooparts_Targetmain", the pick under "data_UI_Ooparts_Target" and the created
        /// oopart under "data_UI_Ooparts_Result". The last two are removed before being re-added,
        /// so repeated attempts do not make Dictionary.Add throw.
        /// </summary>
        private Dictionary<string, object> dicData = new Dictionary<string, object>();
        /// <summary>
        /// Parallel lists: entry i of an index list pairs with entry i of the count list that
        /// follows it. Each oopart contributes exactly two pairs, one per synth item, including
        /// zero indices.
        /// </summary>
        private List<int> m_SelectOopartsMaterialIdx = new List<int>();
        private List<int> m_SelectOopartsMaterialCount = new List<int>();
        private List<int> m_SelectComposeOopartsMaterialIdx = new List<int>();
        private List<int> m_SelectComposeOopartsMaterialCount = new List<int>();
        /// <summary>
        /// Effect objects of material slots whose dropping adventure is in the Ready state. An
        /// object is added only once, hidden by OffFx when another view opens, and re-shown by
        /// CheckReturnCallBack.
        /// </summary>
        private List<GameObject> FXLineList = new List<GameObject>();
        /// <summary>
        /// Set true only by a successful compose response. DestroyContents turns it into the
        /// "ooparts_compose" return flag and clears it, and ResetOopartsCompose also clears it.
        /// </summary>
        private bool isCheckComposting;

        public UIRecycleListScroll m_UIListScroll;
        public UIPanel m_OopartsScrollView;
        public UIGrid m_OopartsGrid;
        public UILabel m_OopartsListEmptyLabel;

        /// <summary>
        /// Name and icon of the short material found last in board order. They are cleared only
        /// while no earlier slot on the same pass was short.
        /// </summary>
        string m_LackTextureName = string.Empty;
        string m_LackName = string.Empty;

        /// <summary>
        /// Unused inventory ooparts, rebuilt as fresh objects by SetOopartsComposeSortList, so
        /// rebuilding drops all isSelected marks.
        /// </summary>
        List<DataUI_Ooparts> m_UserOopartsList;

        /// <summary>
        /// The highlighted list row, or null when nothing is picked. OnOopartsListComposeObjClick
        /// compares it with the newly clicked row.
        /// </summary>
        UIItemDisplayInfo m_OopartsComposeListSelectGameObject;

        /// <summary>
        /// Parallel lists of short material slots and the counts they need, rebuilt by
        /// SetComposeMaterial. LackMaterialList is handed to the purchase popup.
        /// </summary>
        List<UIItemDisplayListInfo> LackMaterialList = new List<UIItemDisplayListInfo>();
        List<int> LackMaterialNeedCntList = new List<int>();

        /// <summary>
        /// Set by CheckReturnCallBack when the detail popup asks to jump to a stage.
        /// DestroyContents forwards it together with AdvIdx and AdvType, then clears it.
        /// </summary>
        bool m_IsAdventureDirect = false;
        /// <summary>
        /// Cached result of SetComposeMaterial. It is true only when an oopart is picked and the
        /// inventory covers every board material.
        /// </summary>
        bool m_IsCheckCompose;

        CAdventureItemInfo m_LackAdventureItemInfo;
        int AdvIdx;
        int AdvType;
        /// <summary>
        /// True when at least one board material is short on the last pass that had slots.
        /// OnOopartsComposeClick checks it before checking gold.
        /// </summary>
        bool m_IsLack;

        /// <summary>
        /// Puts the lobby top menu two depth steps below this popup's panel. OnResume and the
        /// not-enough-gold branch repeat this.
        /// </summary>
        private void Start()
        {
            LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(RootView.GetComponent<UIPanel>().depth - 2);
        }

        /// <summary>
        /// Return callback shared by the material detail popup and the result popup. A null
        /// dictionary does nothing. With "return_adventureItem_detail_popup" present and
        /// "adventure_direct_detail_popup" true, the stage index and its adventure type are stored
        /// and the popup closes. Any other non-null return only re-shows the effects.
        /// </summary>
        private void CheckReturnCallBack(Dictionary<string, object> dic)
        {
            if (dic != null)
            {
                if (dic.ContainsKey("return_adventureItem_detail_popup"))
                {
                    if (dic.ContainsKey("adventure_direct_detail_popup"))
                    {
                        bool directStage = (bool)dic["adventure_direct_detail_popup"];
                        if (directStage)
                        {
                            // The value under "return_adventureItem_detail_popup" is cast to int
                            // as the stage index, so the caller must store an int there.
                            AdvIdx = (int)dic["return_adventureItem_detail_popup"];

                            CAdventureInfo adventurInfo = SingletonGO<TableMGR>.Instance.GetAdventureInfoByIdx(AdvIdx);

                            AdvType = adventurInfo.AdventureType;
                            m_IsAdventureDirect = true;

                            // The flag and the two stage values set above are what DestroyContents
                            // forwards when this popup is removed.
                            OnOopartsComposePopupCloseClick();
                        }
                    }
                }
                else
                {
                    // Re-shows the effects OffFx hid when the detail popup opened. Destroyed Unity
                    // objects compare equal to null, which is why null entries are skipped.
                    for (int i = 0; i < FXLineList.Count; i++)
                    {
                        if (FXLineList[i] != null)
                            FXLineList[i].SetActive(true);
                    }
                }
            }
        }

        /// <summary>
        /// Removes this controller through ViewControllerMGR. The back key, the direct-adventure
        /// return and a successful compose all close the popup through this method.
        /// </summary>
        public void OnOopartsComposePopupCloseClick()
        {
            SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this, true);
        }

        /// <summary>
        /// Builds the return intent. "ooparts_compose_popup" is always true, "ooparts_compose" is
        /// added only after a successful compose, and the three adventure keys are added only on a
        /// direct-stage request. Both flags are reset, so a second call does not repeat them.
        /// </summary>
        public override void DestroyContents()
        {
            Dictionary<string, object> dicIntent = new Dictionary<string, object>();
            dicIntent.Add("ooparts_compose_popup", true);

            if (isCheckComposting)
            {
                isCheckComposting = false;
                dicIntent.Add("ooparts_compose", true);
            }
            if (m_IsAdventureDirect)
            {
                dicIntent.Add("return_adventure_direct_oopartsCompose", true);
                dicIntent.Add("return_adventure_Go_StageIdx", AdvIdx);
                dicIntent.Add("return_adventure_Go_StageType", AdvType);

                m_IsAdventureDirect = false;
            }

            IntentReturn = dicIntent;
        }

        /// <summary>
        /// Rebuilds the whole screen from current data when this view returns to the top. Because
        /// ResetOopartsCompose runs first, any previous pick is dropped and the board shows only
        /// the base materials.
        /// </summary>
        public override void OnResume()
        {
            LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(RootView.GetComponent<UIPanel>().depth - 2);
            ResetOopartsCompose();
            SetSelectOopartsComposeInfo();
            m_IsCheckCompose = SetComposeMaterial();
            // The order matters. Reset must null the pick before SetComposeMaterial reads it, and
            // SetOopartsComposeSortList needs m_DataUI_Ooparts for the grade filter.
            SetOopartsComposeSortList();

            // 마지막 사용 컨트롤러 인스턴스와 자신의 인스턴스가 다를 경우
            if (SingletonGO<ViewControllerMGR>.Instance.m_ActiveList[SingletonGO<ViewControllerMGR>.Instance.m_ActiveList.Count - 1] != this)
                OffFx();
        }

        /// <summary>
        /// Reads the base oopart from "data_ui_ooparts_compose". Five fields are copied into a new
        /// object, so the compose response can overwrite the copy while dicData keeps the caller's
        /// original. m_Grade is not copied and is set only after a compose. The intent is nulled
        /// afterwards, so it is consumed once.
        /// </summary>
        public override void CreateContents()
        {
            if (Intent != null)
            {
                if (Intent.ContainsKey("data_ui_ooparts_compose"))
                {
                    DataUI_Ooparts uiOoparts = (DataUI_Ooparts)Intent["data_ui_ooparts_compose"];
                    if (uiOoparts != null)
                    {
                        m_DataUI_Ooparts = new DataUI_Ooparts();

                        m_DataUI_Ooparts.m_SlotIdx = uiOoparts.m_SlotIdx;
                        m_DataUI_Ooparts.m_UserOpartIdx = uiOoparts.m_UserOpartIdx;
                        m_DataUI_Ooparts.m_OpartIdx = uiOoparts.m_OpartIdx;
                        m_DataUI_Ooparts.m_Used = uiOoparts.m_Used;
                        m_DataUI_Ooparts.m_Level = uiOoparts.m_Level;

                        ResetOopartsCompose();
                        SetSelectOopartsComposeInfo();
                        m_IsCheckCompose = SetComposeMaterial();
                        SetOopartsComposeSortList();

                        dicData.Add("data_UI_Ooparts_Targetmain", uiOoparts);
                    }

                    CCharOopartsInfo oopartsInfo = SingletonGO<TableMGR>.Instance.GetOopartsInfoByIdx(uiOoparts.m_OpartIdx, true);

                    // The price comes from the growth entry for the base grade plus one. For
                    // example, a grade 3 base shows the SynthReqMoney stored for grade 4,
                    // formatted with thousands separators.
                    CCharOopartsGrowupInfo charOopartsGrowUpInfo = SingletonGO<TableMGR>.Instance.GetCharOopartsGrowupInfoByGrade(oopartsInfo.grade + 1);
                    if (charOopartsGrowUpInfo != null)
                    {
                        m_ComposePrice.text = ComUtils.GetComma(charOopartsGrowUpInfo.SynthReqMoney);
                    }

                    Intent = null;
                }
            }

            // The back key is enabled only after setup. OnClickLackMaterial turns it off while a
            // request is pending.
            AllowBackKey = true;

            UnityHelper.MonoSingleton<AnalyticsManager>.Instance.OpartsComposePopUp();
        }

        /// <summary>
        /// Returns the second slot to its empty state and clears the pick and the compose flag. The
        /// list highlight field is left as it is.
        /// </summary>
        private void ResetOopartsCompose()
        {
            m_SelectComposeOoparts.SetActive(false);
            m_SelectComposeText.gameObject.SetActive(true);
            m_ComposeGold.gameObject.SetActive(true);
            m_ComposeCash.gameObject.SetActive(false);
            isCheckComposting = false;
            m_DataUI_Ooparts_Select = null;
        }

        /// <summary>
        /// Fills the base slot. A level of 0 or less shows an empty label and level 5 shows "+5".
        /// The level label is tinted with the grade colour once the level reaches the grade's
        /// MaxEnhance; below that its colour is left unchanged.
        /// </summary>
        private void SetSelectOopartsComposeInfo()
        {
            if (m_DataUI_Ooparts != null)
            {
                int oopartsIdx = m_DataUI_Ooparts.m_OpartIdx;
                int level = m_DataUI_Ooparts.m_Level;

                if (level <= 0)
                {
                    m_SelectOopartsLevel.text = string.Empty;
                }
                else
                {
                    m_SelectOopartsLevel.text = "+" + level.ToString();
                }

                CCharOopartsInfo oopartsInfo = SingletonGO<TableMGR>.Instance.GetOopartsInfoByIdx(oopartsIdx, true);

                if (oopartsInfo != null)
                {
                    // TYPE_LIMIT ooparts show an extra type marker, and other types hide it.
                    if (oopartsInfo.Type == H_OOPARTS_TYPE.TYPE_LIMIT)
                        m_SelectOopartsType.gameObject.SetActive(true);
                    else
                        m_SelectOopartsType.gameObject.SetActive(false);

                    // The three sprite names share one suffix: the converted grade name in lower
                    // case, appended to each prefix.
                    m_SelectOopartsGrade.spriteName = "oopart_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(oopartsInfo.grade).ToLower();
                    m_SelectOopartsSpriteBg.spriteName = "img_ooparts_back_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(oopartsInfo.grade).ToLower();
                    m_SelectOopartsSpriteLine.spriteName = "img_ooparts_frame_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(oopartsInfo.grade).ToLower();

                    CCharOopartsResourceInfo oopartsResInfo = SingletonGO<TableMGR>.Instance.GetOopartsResourceInfoByResIdx(oopartsInfo.ResIdx);
                    if (oopartsResInfo != null)
                    {
                        m_SelectOopartsIcon.mainTexture = ComUtils.AssetBundles.GetOpartsIcon<Texture>(oopartsResInfo.IconSpriteName);
                    }

                    CCharOopartsGrowupInfo charOopartsGrowupInfo = SingletonGO<TableMGR>.Instance.GetCharOopartsGrowupInfoByGrade(oopartsInfo.grade);
                    if (charOopartsGrowupInfo != null)
                    {
                        // For example, with MaxEnhance 10, levels 10 and above get the grade
                        // colour and level 9 does not.
                        if (charOopartsGrowupInfo.MaxEnhance <= level)
                        {
                            m_SelectOopartsLevel.color = ComUtils.OopartsGradeColorConverter(oopartsInfo.grade);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 하단 재료 리스트 셋팅
        /// </summary>
        /// <returns></returns>
        private bool SetComposeMaterial()
        {
            // Rebuilds the material board from the base's two synth items plus the pick's two,
            // then fills the slots, owned counts, shortage markers, effects and click handlers. It
            // returns whether composing is allowed. All four parallel lists are cleared first, so
            // nothing carries over between calls.
            m_SelectOopartsMaterialIdx.Clear();
            m_SelectOopartsMaterialCount.Clear();
            m_SelectComposeOopartsMaterialIdx.Clear();
            m_SelectComposeOopartsMaterialCount.Clear();

            // isMaterialCheck drops to false at the first short material and never goes back to
            // true within this call.
            bool isCompose = false;
            bool isMaterialCheck = true;

            if (m_DataUI_Ooparts != null)
            {
                int oopartsIdx = m_DataUI_Ooparts.m_OpartIdx;
                CCharOopartsInfo oopart1Info = SingletonGO<TableMGR>.Instance.GetOopartsInfoByIdx(oopartsIdx, true);

                if (oopart1Info != null)
                {
                    // 1번 재료의 인덱스, 필요 개수
                    int idx1 = oopart1Info.SynthItemOne_Idx;
                    int idx2 = oopart1Info.SynthItemTwo_Idx;

                    int count1 = oopart1Info.SynthItemOne_cnt;
                    int count2 = oopart1Info.SynthItemTwo_cnt;

                    // Both items are added even when an index is zero. The board loop below drops
                    // indices of zero or less, so an oopart needing one material contributes one
                    // slot.
                    m_SelectOopartsMaterialIdx.Add(idx1);
                    m_SelectOopartsMaterialIdx.Add(idx2);
                    m_SelectOopartsMaterialCount.Add(count1);
                    m_SelectOopartsMaterialCount.Add(count2);
                }
            }

            if (m_DataUI_Ooparts_Select != null)
            {
                int oopartsIdx = m_DataUI_Ooparts_Select.m_OpartIdx;
                CCharOopartsInfo oopart1Info = SingletonGO<TableMGR>.Instance.GetOopartsInfoByIdx(oopartsIdx, true);

                if (oopart1Info != null)
                {
                    // 1번 재료의 인덱스, 필요 개수
                    int idx1 = oopart1Info.SynthItemOne_Idx;
                    int idx2 = oopart1Info.SynthItemTwo_Idx;

                    int count1 = oopart1Info.SynthItemOne_cnt;
                    int count2 = oopart1Info.SynthItemTwo_cnt;

                    m_SelectComposeOopartsMaterialIdx.Add(idx1);
                    m_SelectComposeOopartsMaterialIdx.Add(idx2);
                    m_SelectComposeOopartsMaterialCount.Add(count1);
                    m_SelectComposeOopartsMaterialCount.Add(count2);
                }
            }

            // The board lists start with the base's valid materials in table order. These are
            // added without a duplicate check, and only the pick's materials are merged into
            // existing entries.
            List<int> selectBoardMaterial = new List<int>();
            List<int> selectBoardMaterialCount = new List<int>();

            for (int i = 0; i < m_SelectOopartsMaterialIdx.Count; i++)
            {
                int itemIdx = m_SelectOopartsMaterialIdx[i];
                int needCount = m_SelectOopartsMaterialCount[i];

                if (itemIdx > 0)
                {
                    selectBoardMaterial.Add(itemIdx);
                    selectBoardMaterialCount.Add(needCount);
                }
            }

            // Merges the picked relic's materials into the board. When an item is already on the
            // board, the counts are added, for example 3 + 5 gives one slot needing 8. Any other
            // item gets a new slot.
            for (int j = 0; j < m_SelectComposeOopartsMaterialIdx.Count; j++)
            {
                int selectItemIdx = m_SelectComposeOopartsMaterialIdx[j];
                int selectNeedCount = m_SelectComposeOopartsMaterialCount[j];

                if (selectItemIdx > 0)
                {
                    int boardPos = selectBoardMaterial.IndexOf(selectItemIdx);
                    if (boardPos >= 0)
                    {
                        selectBoardMaterialCount[boardPos] = selectBoardMaterialCount[boardPos] + selectNeedCount;
                    }
                    else
                    {
                        selectBoardMaterial.Add(selectItemIdx);
                        selectBoardMaterialCount.Add(selectNeedCount);
                    }
                }
            }

            // 아이템 그리드 프리팹의 아이템 리스트
            List<UIItemDisplayListInfo> itemInfoList = new List<UIItemDisplayListInfo>();
            // itemInfoList refers to the same list object as m_ComposeMaterialList, so slot
            // changes below act on the scene slots.
            itemInfoList = m_ComposeMaterialList;

            for (int k = 0; k < itemInfoList.Count; k++)
            {
                if (k < selectBoardMaterial.Count)
                {
                    itemInfoList[k].gameObject.SetActive(true);
                }
                else
                {
                    itemInfoList[k].gameObject.SetActive(false);
                }
            }

            // Cell width by material count: 1 gives 0, 2 or 3 give 127, and 4 gives 100. Any other
            // count keeps the previous width, and Reposition then re-lays out the grid.
            switch (selectBoardMaterial.Count)
            {
                case 1:
                    m_MaterialGrid.cellWidth = 0f;
                    break;

                case 2:
                case 3:
                    m_MaterialGrid.cellWidth = 127f;
                    break;

                case 4:
                    m_MaterialGrid.cellWidth = 100f;
                    break;
            }
            m_MaterialGrid.Reposition();

            // All known effects are hidden before the pass, and the loop below re-shows those
            // whose adventure is still Ready.
            for (int i = 0; i < FXLineList.Count; i++)
            {
                FXLineList[i].SetActive(false);
            }

            // The shortage state is reset only when slots exist. With an empty slot list, m_IsLack
            // and the lack lists keep their previous values.
            if (itemInfoList.Count > 0)
            {
                m_IsLack = false;
                LackMaterialList.Clear();
                LackMaterialNeedCntList.Clear();

                for (int itemIdx = 0; itemIdx < selectBoardMaterial.Count; itemIdx++)
                {
                    int itemKeyIdx = selectBoardMaterial[itemIdx];
                    int itemNeedCnt = selectBoardMaterialCount[itemIdx];

                    // Slot layout contract: LabelList holds name, owned and needed counts.
                    // SpriteList holds frame line, background, grade and shortage marker.
                    // TextureList[0] is the icon and EventTriggerList[0] is the click trigger.
                    UILabel itemName = itemInfoList[itemIdx].LabelList[0];
                    UITexture itemTexture = itemInfoList[itemIdx].TextureList[0];
                    UILabel itemCount = itemInfoList[itemIdx].LabelList[1];
                    UILabel itemNeedCount = itemInfoList[itemIdx].LabelList[2];

                    UISprite itemGradeLine = itemInfoList[itemIdx].SpriteList[0];
                    UISprite itemGradeBg = itemInfoList[itemIdx].SpriteList[1];
                    UISprite itemGradeSprite = itemInfoList[itemIdx].SpriteList[2];
                    UISprite itemLack = itemInfoList[itemIdx].SpriteList[3];
                    GameObject itemFX = itemInfoList[itemIdx].FXHaveObj;

                    CAdventureItemInfo tempInfo = SingletonGO<TableMGR>.Instance.GetAdventureItemInfoByIdx(itemKeyIdx, true);
                    if (tempInfo != null)
                    {
                        itemName.text = SingletonGO<StrMGR>.Instance.GetString(tempInfo.NameStrIdx);
                    }

                    // The icon is looked up by using the item index itself as the resource index.
                    CResAdventureItemInfo oopartsInfo = SingletonGO<TableMGR>.Instance.GetResAdventureItemInfoByResIdx(itemKeyIdx);
                    if (oopartsInfo != null)
                    {
                        itemTexture.mainTexture = ComUtils.AssetBundles.GetItemIcon<Texture>(oopartsInfo.IconSpriteName);
                    }

                    // The owned count comes from the first inventory slot with a matching ItemIdx,
                    // which also supplies InvenIdx. With no match the count is 0, and the new
                    // inventory object is still passed to the detail popup.
                    OwnAdventureInven ownInven = SingletonGO<UserAccount>.Instance.m_OwnAdventureInventory;
                    List<CUserAdventureInventory> slotList = ownInven.Slot.ConvertAll<CUserAdventureInventory>((item) => item);

                    itemGradeSprite.spriteName = "oopart_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(tempInfo.Grade).ToLower();
                    itemGradeBg.spriteName = "img_ooparts_back_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(tempInfo.Grade).ToLower();
                    itemGradeLine.spriteName = "img_ooparts_frame_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(tempInfo.Grade).ToLower();

                    CUserAdventureInventory userAdvInven = new CUserAdventureInventory();
                    userAdvInven.ItemIdx = itemKeyIdx;

                    int userCount = 0;

                    for (int i = 0; i < slotList.Count; i++)
                    {
                        int itemIdxKey = slotList[i].ItemIdx;
                        int itemCntValue = slotList[i].ItemCnt;

                        if (itemKeyIdx == itemIdxKey)
                        {
                            userCount = itemCntValue;
                            userAdvInven.InvenIdx = slotList[i].InvenIdx;
                            break;
                        }
                    }

                    userAdvInven.ItemCnt = userCount;

                    // Finds the adventure that drops this item and its entry in the user's
                    // adventure details. A Ready state turns the slot effect on and records it
                    // once. Any other state turns it off, and no matching entry leaves it
                    // unchanged.
                    int idx = SingletonGO<TableMGR>.Instance.AdventureHistoricRewardInfoData.FindDropAreaFromIndex(itemKeyIdx);
                    CAdventureInfo info = SingletonGO<TableMGR>.Instance.GetAdventureInfoByIdx(idx);

                    List<AdventureDetail> detailList = SingletonGO<UserAccount>.Instance.m_AdventureDetailList;
                    for (int i = 0; i < detailList.Count; i++)
                    {
                        if (detailList[i].AdventureIdx == info.Idx)
                        {
                            if (detailList[i].State == (int)AdventureState.State.Ready)
                            {
                                itemFX.SetActive(true);

                                if (!FXLineList.Contains(itemFX))
                                    FXLineList.Add(itemFX);
                                break;
                            }
                            else
                            {
                                itemFX.SetActive(false);
                                break;
                            }
                        }
                    }

                    // For example, owning 3 of a needed 8 shows "3" and "/ 8", both in red by the
                    // branch below.
                    itemNeedCount.text = "/ " + itemNeedCnt.ToString();
                    itemCount.text = userCount.ToString();

                    if (isMaterialCheck && userCount < itemNeedCnt)
                    {
                        isMaterialCheck = false;
                    }

                    // A short slot records the lack info and joins the lack lists. Later short
                    // slots overwrite the name, icon and item info, so they end up describing the
                    // last short material.
                    if (userCount < itemNeedCnt)
                    {
                        itemNeedCount.color = Color.red;
                        itemCount.color = Color.red;

                        m_IsLack = true;
                        m_LackName = itemName.text;
                        m_LackTextureName = oopartsInfo.IconSpriteName;
                        m_LackAdventureItemInfo = tempInfo;

                        LackMaterialList.Add(itemInfoList[itemIdx]);
                        LackMaterialNeedCntList.Add(itemNeedCnt);

                        itemLack.gameObject.SetActive(true);
                    }
                    else
                    {
                        itemNeedCount.color = Color.white;
                        itemCount.color = Color.white;

                        // The lack info is cleared only when no earlier slot on this pass was
                        // short, so a covered slot cannot erase an earlier shortage.
                        if (!m_IsLack)
                        {
                            m_LackName = string.Empty;
                            m_LackTextureName = string.Empty;
                            m_LackAdventureItemInfo = null;
                        }

                        itemLack.gameObject.SetActive(false);
                    }

                    // onClick is cleared first, so repeated rebuilds do not stack handlers. NGUI
                    // EventDelegate binds by method name, so renaming OnClickLackMaterial,
                    // OnClickAdventureItem or ButtonTweenScale silently breaks the binding.
                    UIEventTrigger itemEventTrigger = itemInfoList[itemIdx].EventTriggerList[0];
                    UIUserData itemUserData = itemInfoList[itemIdx].UserData;
                    itemUserData.SetValue("data_adventure_item", userAdvInven);

                    itemEventTrigger.onClick.Clear();

                    if (itemLack.gameObject.activeSelf)
                    {
                        EventDelegate evDele = new EventDelegate(this, "OnClickLackMaterial");
                        itemEventTrigger.onClick.Add(evDele);
                    }
                    else
                    {
                        EventDelegate evDele = new EventDelegate(this, "OnClickAdventureItem");
                        // A covered slot passes its own UIUserData, which carries the inventory
                        // object set above, as the handler's first parameter.
                        EventDelegate.Parameter evDeleParam = setParamater(itemInfoList[itemIdx].UserData, typeof(UIUserData));
                        evDele.parameters[0] = evDeleParam;
                        itemEventTrigger.onClick.Add(evDele);
                    }

                    // Every slot also gets the scale tween on its own transform, whichever handler
                    // was chosen above.
                    EventDelegate tweenScaleEvent = new EventDelegate(this, "ButtonTweenScale");
                    EventDelegate.Parameter param = new EventDelegate.Parameter();
                    param.obj = itemInfoList[itemIdx].transform;
                    param.expectedType = typeof(Transform);
                    tweenScaleEvent.parameters[0] = param;

                    itemEventTrigger.onClick.Add(tweenScaleEvent);
                }
            }

            // Composing needs a picked oopart and every board material covered. The base materials
            // alone never make the result true.
            if (m_DataUI_Ooparts_Select == null || !isMaterialCheck)
            {
                isCompose = false;
            }
            else
            {
                isCompose = true;
            }

            return isCompose;
        }

        /// <summary>
        /// Collects the nonzero table indices of the base and the pick and asks the server which
        /// items are needed. Input and the back key stay blocked until the response; if both
        /// indices are zero, nothing is sent.
        /// </summary>
        public void OnClickLackMaterial()
        {
            List<int> temp = new List<int>();
            if (m_DataUI_Ooparts.m_OpartIdx != 0)
                temp.Add(m_DataUI_Ooparts.m_OpartIdx);
                
            if (m_DataUI_Ooparts_Select != null)
            {
                if(m_DataUI_Ooparts_Select.m_OpartIdx != 0)
                    temp.Add(m_DataUI_Ooparts_Select.m_OpartIdx);
            }

            if (temp.Count > 0)
            {
                UICamera.ignoreAllEvents = true;
                AllowBackKey = false;

                WebRequest.SearchNeedSynthItem(temp, 201, ResponseSearchNeedSynthItem);
            }
        }

        /// <summary>
        /// Input is unblocked first. On success it opens the purchase popup with the short slots,
        /// the server's needed items and the same index list, and that popup's return rebuilds the
        /// board. On failure it blocks input again and reloads the inventory.
        /// </summary>
        void ResponseSearchNeedSynthItem(WebResponse.ResponseData response)
        {
            UICamera.ignoreAllEvents = false;
            AllowBackKey = true;

            if (response.Success)
            {
                WebResponseSearchNeedSynthItem responseSearch = WebResponseSearchNeedSynthItem.Create(response);

                List<int> checkOpartIdxs = new List<int>();

                if (m_DataUI_Ooparts.m_OpartIdx != 0)
                    checkOpartIdxs.Add(m_DataUI_Ooparts.m_OpartIdx);

                if (m_DataUI_Ooparts_Select != null)
                {
                    if (m_DataUI_Ooparts_Select.m_OpartIdx != 0)
                        checkOpartIdxs.Add(m_DataUI_Ooparts_Select.m_OpartIdx);
                }

                UIPopupLackMaterialPurchase uiPopup = SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(AssetBundlePathes.Ui_Prefab_Popup, "UI_LackMaterialPurchase_Popup", SingletonGO<CamMGR>.Instance.GetDepth100(), null, CheckReturnLackMaterialPopupCallBack) as UIPopupLackMaterialPurchase;

                uiPopup.Init(LackMaterialList, responseSearch.AdvNeedItem, checkOpartIdxs);
            }
            else
            {
                UICamera.ignoreAllEvents = true;
                AllowBackKey = false;
                WebRequest.InventoryList(ResponseInventoryList);
            }
        }

        /// <summary>
        /// Unblocks input, and rebuilds the board only when the inventory reload succeeded.
        /// </summary>
        void ResponseInventoryList(WebResponse.ResponseData response)
        {
            UICamera.ignoreAllEvents = false;
            AllowBackKey = true;

            if (response.Success == true)
            {
                m_IsCheckCompose = SetComposeMaterial();
            }
        }

        /// <summary>
        /// Rebuilds the board when the purchase popup returns, since materials may have been
        /// bought; the returned dictionary is ignored.
        /// </summary>
        private void CheckReturnLackMaterialPopupCallBack(Dictionary<string, object> dic)
        {
            m_IsCheckCompose = SetComposeMaterial();
        }

        /// <summary>
        /// Hides the effects and opens the material detail popup, passing this controller as
        /// "parent" and the slot's inventory object. A null userData sends an empty object, and
        /// CheckReturnCallBack handles the popup's return.
        /// </summary>
        public void OnClickAdventureItem(UIUserData userData)
        {
            OffFx();

            CUserAdventureInventory advInven = new CUserAdventureInventory();
            if (userData != null)
            {
                advInven = userData.GetValue("data_adventure_item") as CUserAdventureInventory;
            }

            Dictionary<string, object> dic = new Dictionary<string, object>();
            dic.Add("parent", this);
            dic.Add("data_adventureItem", advInven);

            SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(AssetBundlePathes.Ui_Prefab_Lobby, "panel(lobby_ui_adventureItem_detail_info_popup)", transform, dic, CheckReturnCallBack);
        }

        /// <summary>
        /// Hides every recorded effect without removing it from the list, so CheckReturnCallBack
        /// can show it again.
        /// </summary>
        void OffFx()
        {
            for (int i = 0; i < FXLineList.Count; i++)
            {
                FXLineList[i].SetActive(false);
            }
        }

        /// <summary>
        /// 선택한 오파츠 해재
        /// </summary>
        public void SetSelectCancel()
        {
            // Drops the pick and rebuilds both slots and the board. The candidate list is not
            // rebuilt, so its rows stay as they are.
            ResetOopartsCompose();
            SetSelectOopartsComposeInfo();
            m_IsCheckCompose = SetComposeMaterial();
        }

        /// <summary>
        /// 선택한 오파츠 조합정보 세팅
        /// </summary>
        public void SetSelectComposeOoparts(DataUI_Ooparts dataUIOoparts)
        {
            // With a null argument only the field is cleared. The slot display and
            // m_IsCheckCompose keep their previous state.
            m_DataUI_Ooparts_Select = dataUIOoparts;

            if (m_DataUI_Ooparts_Select != null)
            {
                m_SelectComposeOoparts.SetActive(true);
                m_SelectComposeText.gameObject.SetActive(false);

                int oopartsIdx = m_DataUI_Ooparts_Select.m_OpartIdx;
                int level = m_DataUI_Ooparts_Select.m_Level;

                // Level 0 shows nothing and level 7 shows "+7", the same rule as the base slot.
                m_SelectComposeOopartsLevel.text = level > 0 ? string.Format("+{0}", level) : string.Empty;

                CCharOopartsInfo oopartsInfo = SingletonGO<TableMGR>.Instance.GetOopartsInfoByIdx(oopartsIdx, true);

                if (oopartsInfo != null)
                {
                    int grade = oopartsInfo.grade;

                    if (oopartsInfo.Type == H_OOPARTS_TYPE.TYPE_LIMIT)
                        m_SelectComposeOopartsType.gameObject.SetActive(true);
                    else
                        m_SelectComposeOopartsType.gameObject.SetActive(false);

                    m_SelectComposeOopartsGrade.spriteName = "oopart_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(grade).ToLower();
                    m_SelectComposeOopartsSpriteBg.spriteName = "img_ooparts_back_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(grade).ToLower();
                    m_SelectComposeOopartsSpriteLine.spriteName = "img_ooparts_frame_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(grade).ToLower();

                    CCharOopartsResourceInfo oopartsResInfo = SingletonGO<TableMGR>.Instance.GetOopartsResourceInfoByResIdx(oopartsInfo.ResIdx);
                    if (oopartsResInfo != null)
                    {
                        m_SelectComposeOopartsIcon.mainTexture = ComUtils.AssetBundles.GetOpartsIcon<Texture>(oopartsResInfo.IconSpriteName);
                    }

                    CCharOopartsGrowupInfo charOopartsGrowupInfo = SingletonGO<TableMGR>.Instance.GetCharOopartsGrowupInfoByGrade(grade);
                    if (charOopartsGrowupInfo != null)
                    {
                        if (charOopartsGrowupInfo.MaxEnhance <= level)
                        {
                            m_SelectComposeOopartsLevel.color = ComUtils.OopartsGradeColorConverter(grade);
                        }
                    }
                }
                // Rebuilds the board so the pick's materials are merged with the base's and the
                // compose flag is updated.
                m_IsCheckCompose = SetComposeMaterial();
            }
        }
        /// <summary>
        /// Needs both a base and a pick, otherwise it shows a toast. It then checks, in order, the
        /// cached compose flag, missing materials and gold before sending the request.
        /// </summary>
        public void OnOopartsComposeClick()
        {
            if (m_DataUI_Ooparts != null && m_DataUI_Ooparts_Select != null)
            {
                if (m_IsCheckCompose == true)
                {
                    List<int> userOopartsIdxList = new List<int>();
                    userOopartsIdxList.Add(m_DataUI_Ooparts.m_UserOpartIdx);
                    userOopartsIdxList.Add(m_DataUI_Ooparts_Select.m_UserOpartIdx);

                    // Replaces any earlier pick under this key, so dicData holds the pick actually
                    // being composed.
                    if (dicData.ContainsKey("data_UI_Ooparts_Target"))
                    {
                        dicData.Remove("data_UI_Ooparts_Target");
                    }
                    dicData.Add("data_UI_Ooparts_Target", m_DataUI_Ooparts_Select);

                    CCharOopartsInfo currentOopartsInfo = SingletonGO<TableMGR>.Instance.GetOopartsInfoByIdx(m_DataUI_Ooparts.m_OpartIdx, true);
                    // Uses the same grade-plus-one entry as the price shown in CreateContents, so
                    // the gold check matches the displayed cost.
                    CCharOopartsGrowupInfo charOopartsGrowUpInfo = SingletonGO<TableMGR>.Instance.GetCharOopartsGrowupInfoByGrade(currentOopartsInfo.grade + 1);

                    if (m_IsLack)
                    {
                        OnClickLackMaterial();
                    }
                    else if (SingletonGO<UserAccount>.Instance.UserInfo.Gold < charOopartsGrowUpInfo.SynthReqMoney)
                    {
                        // Opens the gold shop category, unless the gold shop is already the top
                        // view.
                        System.Action goshop = () =>
                        {
                            if (SingletonGO<ViewControllerMGR>.Instance.GetTopViewController().GetType() != typeof(LobbyUI_ShopMenu_GoldItem))
                            {
                                Dictionary<string, object> dic = new Dictionary<string, object>();

                                dic.Add("category", "gold");

                                SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(AssetBundlePathes.Ui_Prefab_Lobby, "panel(lobby_ui_shop_menu_Gold)", GameCommon.m_UiCenter,
                                 dic);

                            }
                        };

                        UI_CommonPopup.DelOk ok = () =>
                        {
                            goshop();
                        };

                        // Cancel only dismisses the popup.
                        UI_CommonPopup.DelCancel cancel = () =>
                        {
                            return;
                        };

                        // Asks whether to go to the shop. OK runs goshop, and the top menu depth
                        // is then reset beneath this popup.
                        SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut(string.Empty, SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 56),
                              ok, cancel);

                        LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(RootView.GetComponent<UIPanel>().depth - 2);
                    }
                    else if (userOopartsIdxList.Count > 1)
                    {
                        // userOopartsIdxList holds two entries by this point, so the request goes
                        // whenever gold is enough. User indices and table indices are both sent in
                        // base-then-pick order.
                        List<int> oopartsIdx = new List<int>();
                        oopartsIdx.Add(m_DataUI_Ooparts.m_OpartIdx);
                        oopartsIdx.Add(m_DataUI_Ooparts_Select.m_OpartIdx);

                        WebRequest.UserOpartsCompose(userOopartsIdxList, oopartsIdx, ResponseUserOpartsCompose);
                    }
                }
                else
                {
                    // With both ooparts set, a false compose flag means materials are short, so
                    // the purchase flow is started.
                    OnClickLackMaterial();
                }
            }
            else
            {
                SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 162), 0, Global.ToastType.toast_default);
            }
        }

        /// <summary>
        /// Enables the collider, plays the gold effect from m_EffectCoinTrans and waits one second.
        /// It then sends the same compose request as OnOopartsComposeClick, in base-then-pick
        /// order.
        /// </summary>
        IEnumerator DelayCoinEffect(List<int> userCharIdxList)
        {
            m_ComposeCol.enabled = true;
            LobbySceneController.Instance.performanceSubtractGold(m_EffectCoinTrans, 1.5f, true);

            yield return new WaitForSeconds(1);

            WebRequest.UserOpartsCompose(userCharIdxList, new List<int> { m_DataUI_Ooparts.m_OpartIdx, m_DataUI_Ooparts_Select.m_OpartIdx }, ResponseUserOpartsCompose);
        }

        /// <summary>
        /// A failed response does nothing. On success it disables the collider, marks the compose
        /// for DestroyContents and copies the first created oopart into the base copy. It then
        /// opens the result popup with dicData and closes this view.
        /// </summary>
        void ResponseUserOpartsCompose(WebResponse.ResponseData response)
        {
            if (response.Success)
            {
                m_ComposeCol.enabled = false;
                isCheckComposting = true;

                WebResponseUserOpartsCompose responseUserOoparts = WebResponseUserOpartsCompose.Create(response);

                List<Oopart> createOopartList = responseUserOoparts.oparts.created;
                Oopart createOopart = createOopartList[0];

                if (createOopart != null)
                {
                    // The copy made in CreateContents is overwritten here, while
                    // "data_UI_Ooparts_Targetmain" still holds the original, so the result popup
                    // receives both the old and the new oopart.
                    m_DataUI_Ooparts.m_UserOpartIdx = createOopart.UserOpartIdx;
                    m_DataUI_Ooparts.m_OpartIdx = createOopart.OpartIdx;
                    m_DataUI_Ooparts.m_Used = createOopart.Used;
                    m_DataUI_Ooparts.m_Level = createOopart.Level;

                    CCharOopartsInfo oopartsInfo = SingletonGO<TableMGR>.Instance.GetOopartsInfoByIdx(m_DataUI_Ooparts.m_OpartIdx, true);

                    // The grade is looked up from the new table index, since the response fields
                    // copied above do not include it.
                    m_DataUI_Ooparts.m_Grade = oopartsInfo.grade;

                    if (dicData.ContainsKey("data_UI_Ooparts_Result"))
                    {
                        dicData.Remove("data_UI_Ooparts_Result");
                    }

                    dicData.Add("data_UI_Ooparts_Result", m_DataUI_Ooparts);
                }

                string composeCompletePopup = "UI_ComposeFullPopup";

                SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(AssetBundlePathes.Ui_Prefab_Popup, composeCompletePopup, GameCommon.m_UiCenter, dicData, CheckReturnCallBack);

                OnOopartsComposePopupCloseClick();
            }
        }

        /// <summary>
        /// Converts every inventory oopart whose Used value is not 1 into a fresh display object
        /// with isSelected false. It then filters the list by the base's grade and user index.
        /// </summary>
        private void SetOopartsComposeSortList()
        {
            List<Oopart> serverOopartsList = SingletonGO<UserAccount>.Instance.OopartsInven.Slot;
            m_UserOopartsList = new List<DataUI_Ooparts>();

            if (serverOopartsList.Count > 0)
            {
                for (int i = 0; i < serverOopartsList.Count; i++)
                {
                    int slotIdx = serverOopartsList[i].SlotIdx;
                    int userOopartIdx = serverOopartsList[i].UserOpartIdx;
                    int oopartIdx = serverOopartsList[i].OpartIdx;
                    int used = serverOopartsList[i].Used;
                    int charLv = serverOopartsList[i].Level;

                    if (used != 1)
                    {
                        CCharOopartsInfo oopartsInfo = SingletonGO<TableMGR>.Instance.GetOopartsInfoByIdx(serverOopartsList[i].OpartIdx, true);

                        DataUI_Ooparts uiOoparts = new DataUI_Ooparts();
                        uiOoparts.m_SlotIdx = slotIdx;
                        uiOoparts.m_UserOpartIdx = userOopartIdx;
                        uiOoparts.m_Used = used;
                        uiOoparts.m_OpartIdx = oopartIdx;
                        uiOoparts.m_Level = charLv;
                        uiOoparts.m_Grade = oopartsInfo.grade;
                        uiOoparts.isSelected = false;

                        m_UserOopartsList.Add(uiOoparts);
                    }
                }
            }

            CCharOopartsInfo oopartsInfom = SingletonGO<TableMGR>.Instance.GetOopartsInfoByIdx(m_DataUI_Ooparts.m_OpartIdx, true);

            if (oopartsInfom != null)
            {
                SetOopartsComposeList(m_DataUI_Ooparts.m_UserOpartIdx, oopartsInfom.grade);
            }
        }

        /// <summary>
        /// A row is shown only when it has the base's grade, its level is at or above that grade's
        /// MaxEnhance, it is not in any deck and it is not the base itself. For example, with a
        /// grade 2 base and MaxEnhance 10, a free grade 2 level 10 oopart is shown, but level 9 or
        /// one in a deck is not.
        /// </summary>
        private void SetOopartsComposeList(int selectUserOopartsIdx, int grade)
        {
            List<CUserDeck> cardDeckList = SingletonGO<UserAccount>.Instance.m_DeckInventory.Slot.ConvertAll<CUserDeck>((item) => (CUserDeck)item);

            List<DataUI_Ooparts> showUserOopartsList = new List<DataUI_Ooparts>();

            for (int i = 0; i < m_UserOopartsList.Count; i++)
            {
                int userOoIdx = m_UserOopartsList[i].m_UserOpartIdx;
                int opIndex = m_UserOopartsList[i].m_OpartIdx;
                int charLv = m_UserOopartsList[i].m_Level;

                CCharOopartsInfo ooInfo = SingletonGO<TableMGR>.Instance.GetOopartsInfoByIdx(opIndex, true);

                if (ooInfo != null)
                {
                    if (ooInfo.grade == grade)
                    {
                        CCharOopartsGrowupInfo growupInfo = SingletonGO<TableMGR>.Instance.GetCharOopartsGrowupInfoByGrade(ooInfo.grade);

                        if (growupInfo != null)
                        {
                            if (growupInfo.MaxEnhance <= charLv)
                            {
                                bool isValid = true;

                                // Scans every deck's oopart slots for this user index, and stops
                                // at the first hit.
                                for (int j = 0; j < cardDeckList.Count; j++)
                                {
                                    Oopart[] deckOparts = cardDeckList[j].UserOparts;

                                    for (int k = 0; k < deckOparts.Length; k++)
                                    {
                                        int deckOopartIdx = deckOparts[k].UserOpartIdx;

                                        if (deckOopartIdx == userOoIdx)
                                        {
                                            isValid = false;
                                            break;
                                        }
                                    }

                                    if (isValid == false)
                                    {
                                        break;
                                    }
                                }

                                if (isValid == true && userOoIdx == selectUserOopartsIdx)
                                {
                                    isValid = false;
                                }

                                if (isValid == true)
                                {
                                    showUserOopartsList.Add(m_UserOopartsList[i]);
                                }
                            }
                        }
                    }
                }
            }

            // With no candidates, the scroll is initialised empty and the empty label is shown.
            if (showUserOopartsList.Count == 0)
            {
                m_UIListScroll.Init(0, true);
                m_OopartsListEmptyLabel.gameObject.SetActive(true);
            }
            else
            {
                // Called by the recycling scroll with a row object and its data position. All
                // markers are reset before isSelected is applied, so a reused row never keeps
                // another oopart's highlight.
                UIRecycleListScroll.OnInitializeItem OnSetOopartsComposeList = (go, seq) =>
                {
                    go.Index = seq;

                    int opIndex = showUserOopartsList[seq].m_OpartIdx;
                    int charLv = showUserOopartsList[seq].m_Level;

                    bool isSelected = showUserOopartsList[seq].isSelected;

                    // 데이터 초기화
                    go.spriteSelect.gameObject.SetActive(false);
                    go.spriteNew.gameObject.SetActive(false);
                    go.wearSprite.gameObject.SetActive(false);

                    if (isSelected)
                    {
                        go.spriteSelect.gameObject.SetActive(true);
                    }

                    // 오파츠 레벨
                    go.levelLabel.text = string.Empty;

                    if (charLv > 0)
                    {
                        go.levelLabel.text = "+" + charLv.ToString();
                    }

                    CCharOopartsInfo ooInfo = SingletonGO<TableMGR>.Instance.GetOopartsInfoByIdx(opIndex, true);

                    if (ooInfo != null)
                    {
                        if (ooInfo.Type == H_OOPARTS_TYPE.TYPE_LIMIT)
                            go.CollaboSprite.gameObject.SetActive(true);
                        else
                            go.CollaboSprite.gameObject.SetActive(false);

                        go.gradeSprite.spriteName = "oopart_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(ooInfo.grade).ToLower();
                        go.gradeSpriteBg.spriteName = "img_ooparts_back_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(ooInfo.grade).ToLower();
                        go.gradeSpriteLine.spriteName = "img_ooparts_frame_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(ooInfo.grade).ToLower();

                        CCharOopartsResourceInfo ooResInfo = SingletonGO<TableMGR>.Instance.GetOopartsResourceInfoByResIdx(ooInfo.ResIdx);
                        if (ooResInfo != null)
                        {
                            go.iconTexture.mainTexture = ComUtils.AssetBundles.GetOpartsIcon<Texture>(ooResInfo.IconSpriteName);
                        }

                        CCharOopartsGrowupInfo charOopartsGrowupInfo = SingletonGO<TableMGR>.Instance.GetCharOopartsGrowupInfoByGrade(ooInfo.grade);
                        if (charOopartsGrowupInfo != null)
                        {
                            if (charOopartsGrowupInfo.MaxEnhance <= charLv)
                            {
                                // Below MaxEnhance the colour is reset to white, because recycled
                                // rows may still carry a grade colour.
                                go.levelLabel.color = ComUtils.OopartsGradeColorConverter(ooInfo.grade);
                            }
                            else
                            {
                                go.levelLabel.color = Color.white;
                            }
                        }
                    }

                    // The row's data object is stored under "data_ooparts" for the click handler.
                    // onClick is cleared before the name-bound handler is added, so reused rows do
                    // not stack handlers.
                    UIUserData userData = ComUtils.AddComponent<UIUserData>(go.gameObject);
                    userData.SetValue("data_ooparts", showUserOopartsList[seq]);

                    EventDelegate evDele = new EventDelegate(this, "OnOopartsListComposeObjClick");
                    EventDelegate.Parameter evDeleParam = new EventDelegate.Parameter();
                    evDeleParam.obj = go;
                    evDeleParam.expectedType = typeof(UIItemDisplayInfo);
                    evDele.parameters[0] = evDeleParam;

                    go.uiEventTrigger.onClick.Clear();
                    go.uiEventTrigger.onClick.Add(evDele);
                };

                // The delegate is set on every build so the rows read the current list.
                m_UIListScroll.onInitializeItem = OnSetOopartsComposeList;

                m_UIListScroll.Init(showUserOopartsList.Count, true);
            }
        }

        /// <summary>
        /// With no highlighted row, it highlights the clicked row and picks it. Otherwise it
        /// unhighlights the previous row; clicking the same user index deselects and cancels, and a
        /// different one highlights the new row and picks it. Nothing changes unless both rows
        /// carry data.
        /// </summary>
        public void OnOopartsListComposeObjClick(UIItemDisplayInfo obj)
        {
            if (m_OopartsComposeListSelectGameObject != null)
            {
                if (obj != null)
                {
                    UIUserData smallUserData = m_OopartsComposeListSelectGameObject.uIUserData;
                    UIUserData largeUserData = obj.uIUserData;

                    DataUI_Ooparts preDataUIOoparts = smallUserData.GetValue("data_ooparts") as DataUI_Ooparts;
                    DataUI_Ooparts newDataUIOoparts = largeUserData.GetValue("data_ooparts") as DataUI_Ooparts;

                    if (preDataUIOoparts != null && newDataUIOoparts != null)
                    {
                        UISprite preSpriteSelect = m_OopartsComposeListSelectGameObject.spriteSelect;
                        preSpriteSelect.gameObject.SetActive(false);
                        preDataUIOoparts.isSelected = false;

                        // Rows are compared by user index rather than by row object, so a recycled
                        // row showing the same oopart still counts as the same pick.
                        if (preDataUIOoparts.m_UserOpartIdx == newDataUIOoparts.m_UserOpartIdx)
                        {
                            m_OopartsComposeListSelectGameObject = null;
                            SetSelectCancel();
                        }
                        else
                        {
                            m_OopartsComposeListSelectGameObject = obj;
                            UISprite spriteSelect = m_OopartsComposeListSelectGameObject.spriteSelect;
                            spriteSelect.gameObject.SetActive(true);
                            newDataUIOoparts.isSelected = true;

                            if (newDataUIOoparts != null)
                            {
                                SetSelectComposeOoparts(newDataUIOoparts);
                            }
                        }
                    }
                }
            }
            else
            {
                if (obj != null)
                {
                    m_OopartsComposeListSelectGameObject = obj;
                    UISprite spriteSelect = m_OopartsComposeListSelectGameObject.spriteSelect;
                    spriteSelect.gameObject.SetActive(true);

                    UIUserData userData = m_OopartsComposeListSelectGameObject.uIUserData;
                    DataUI_Ooparts uiOoparts = userData.GetValue("data_ooparts") as DataUI_Ooparts;
                    uiOoparts.isSelected = true;

                    if (uiOoparts != null)
                    {
                        SetSelectComposeOoparts(uiOoparts);
                    }
                }
            }
        }

        /// <summary>
        /// The back key closes the popup the same way the close button does.
        /// </summary>
        protected override void BackButton()
        {
            OnOopartsComposePopupCloseClick();
        }
    }
}
