/*
 * Lets the player pick equipment items from their inventory and sell them to the server. It shows
 * the full candidate list and the chosen list in two recycling scroll views. CreateContents builds
 * DataUI_Ooparts entries from the user's inventory slots, sorts them by the sort type kept on
 * LobbySceneController, and binds them to m_UIListScroll. Tapping an entry, or a grade button in
 * the batch panel, moves entries into m_Data_OopartsSellList, after which SetOopartsSellInfo
 * rebuilds the chosen grid and totals the price. Both lists hold the same object references, and
 * each entry's isSelected flag tracks whether it is in the sell list. Confirming sends the user
 * item indexes to WebRequest.UserOpartsSell; a successful response clears the selection and reruns
 * CreateContents, and DestroyContents reports through IntentReturn whether anything was sold.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnUse;
using static dalmeTra.BlueMarbleM.Client.Global;
using UnityEngine.Events;

public sealed class LobbyUI_CharacterMenu_Ooparts_Sell_Popup : ViewController
{
    public UILabel m_SortLabel; //정렬텍스트
    public GameObject m_SortObj; //정렬 표시!
    public UILabel m_SellTitle;                        // 판매 정보

    public UIRecycleListScroll m_UIListScrollSelect;        // 선택된 장비 Grid
    public UIPanel m_OopartsScrollViewSelect;                      // 선택된 장비 - ScrollView
    public UIGrid m_OopartsGridSelect;                             // 선택된 장비 - Grid
    public UILabel m_SellOopartsEmptyLabel;                    // 장비 선택 비었을 경우

    public UILabel m_SellOopartsInfoText;                      // N개의 장비 획득 가능 Text
    public UILabel m_SellOopartsPrice;                         // 판매 골드 Text
    public UISprite m_GoldIcon;                                // 판매 Gold Sprite
    public UISprite m_CashIcon;                                // 판매 Cash  Sprite
    public UIButton m_SellButton;                              // 장비 판매 Button
    public UISprite m_SellCoin;                                // 판매 coin Sprite

    public UIRecycleListScroll m_UIListScroll;              // ScrollView 위한 Scroll
    public UILabel m_OopartsListEmptyLabel;                    // 강화안된 장비가 없을 경우 라벨

    /// <summary>
    /// Candidates for sale, rebuilt from inventory by InitDataOopartsList; the sell list and the
    /// batch counts are computed against these same objects, so replacing this list drops every
    /// earlier isSelected flag.
    /// </summary>
    private List<DataUI_Ooparts> m_Data_OopartsList = new List<DataUI_Ooparts>();        // 장비 전체 리스트 - round
    /// <summary>
    /// Entries chosen for sale; each is one of the objects in m_Data_OopartsList, added only
    /// through CopyToOpartSellList, which skips duplicates by m_UserOpartIdx, and removed by
    /// reference.
    /// </summary>
    private List<DataUI_Ooparts> m_Data_OopartsSellList = new List<DataUI_Ooparts>();        // 장비 판매 리스트 - round
    /// <summary>
    /// Snapshot copy of the inventory slot list, taken on each rebuild.
    /// </summary>
    private List<Oopart> m_UserOopartsList;
    private bool m_IsCreatContent = true;

    /// <summary>
    /// Gates the full rebuild in CreateContents; true for the first call, set false afterwards and
    /// set back to true only by a successful sale response.
    /// </summary>
    private bool refresh = true;
    private bool m_IsSold = false;                           // 한 번이라도 판매했는지 (메뉴의 "ooparts_sell")

    /// <summary>
    /// Sort dropdown: rootObj is toggled by OnClickOopartsListUp, and the four labels are both the
    /// options and the anchors whose y position m_SortObj moves to.
    /// </summary>
    [System.Serializable]
    public struct OopartsListUp
    {
        public GameObject rootObj;
        public UILabel gradeUp;
        public UILabel gradeDown;
        public UILabel levelUp;
        public UILabel levelDown;
    }
    public OopartsListUp m_OopartsListUp;


    /// <summary>
    /// Batch selection panel; the lists are parallel and indexed by grade minus one, so button i
    /// selects grade i + 1 and isChecked[i] records whether that grade is currently batch selected.
    /// </summary>
    [System.Serializable]
    public struct OopartBatchSelect
    {
        public GameObject rootObj;
        public List<UIButton> gradeBtnList;
        public List<GameObject> SelectList;
        public List<UILabel> gradeLabelList;
        public List<bool> isChecked;
    }
    public OopartBatchSelect m_OopartBatchSelect;

    /// <summary>
    /// Resets the shared sort type each time the popup is created, so the first list is sorted
    /// GradeUp.
    /// </summary>
    private void Awake()
    {
        LobbySceneController.Instance.m_OopartsSortType = LobbySceneController.OopartsSortType.GradeUp;
    }

    private void Start()
    {
        // Keeps the lobby top menu two depth steps below this popup's panel; OnResume and every
        // confirmation popup reapply it. Example: a panel depth of 20 gives a top menu depth of
        // 18.
        LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(RootView.GetComponent<UIPanel>().depth - 2);
    }

    #region Button Callback

    //==============================================================
    // Button Callback
    //==============================================================

    public void OnOopartsSellPopupCloseClick()
    {
        // Removes this popup through the view controller manager; BackButton routes the device
        // back key here as well.
        SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this, true);
    }

    public override void DestroyContents()
    {
        // Drops the selection; the entries themselves stay in m_Data_OopartsList.
        m_Data_OopartsSellList.Clear();
        // The caller always receives "ooparts_sell_popup", plus "ooparts_sell" only when at least
        // one sale succeeded while the popup was open.
        var intentData = new Dictionary<string, object>();
        intentData.Add("ooparts_sell_popup", true);
        if (m_IsSold)
            intentData.Add("ooparts_sell", true);
        this.IntentReturn = intentData;
    }
    public override void OnResume()
    {
        LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(RootView.GetComponent<UIPanel>().depth - 2);
    }
	#endregion

    //==============================================================
    // Common Function
    //==============================================================
    public override void CreateContents()
    {
        // The full rebuild runs only on the first call and after a successful sale; other calls
        // only re-enable the back key and report analytics.
        if (refresh)
        {
            if (Intent != null)
            {
                // Any incoming intent is discarded; nothing is read from it.
                Intent = null;
            }
            SetUI_Text_OnStart();
            SetUI_Active_OnStart();

            // Order matters: ResetOopartSell rebuilds m_Data_OopartsList from inventory,
            // SetOopartsSellInfo then shows the empty selected grid for the empty sell list, and
            // the sort step both sorts and binds the candidate list.
            ResetOopartSell();
            ResetSellSelectList();
            SetOopartsSellInfo();
            SetOopartsSellSortList(LobbySceneController.Instance.m_OopartsSortType);


            refresh = false;
        }
        this.AllowBackKey = true;
        // Reported on every call, including calls that skip the rebuild.
        UnityHelper.MonoSingleton<AnalyticsManager>.Instance.OpartsSellPopUp();
    }

    private void SetUI_Active_OnStart()
    {
        // Closes the sort dropdown and the batch panel and shows the empty-selection label, the
        // state that matches an empty sell list.
        if (m_OopartsListUp.rootObj.activeSelf)
        {
            m_OopartsListUp.rootObj.SetActive(false);
        }

        m_OopartBatchSelect.rootObj.SetActive(false);
        m_SellOopartsEmptyLabel.gameObject.SetActive(true);      // "판매정보 표시하기 위한 장비가 없습니다."     
        m_OopartsListEmptyLabel.gameObject.SetActive(false);     // "판매정보 표시하기 위한 장비가 없습니다."  
        m_CashIcon.gameObject.SetActive(false);
    }

    //==============================================================     
    //                    Text 노출
    //==============================================================

    private void SetUI_Text_OnStart()
    {
        m_SellOopartsInfoText.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 299);  // 장비를 선택하세요.

        //--------------------------------------------------------------
        // Refine : Sell_Ooparts Text 초기화
        //--------------------------------------------------------------
        m_SellTitle.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 178) + SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 26);  // 장비 판매 

        //--------------------------------------------------------------
        // 장비 등급 텍스트
        //--------------------------------------------------------------
        if (m_OopartBatchSelect.gradeBtnList.Count > 0)
        {
            // Each grade button is labelled with the grade name for i + 1, the same grade
            // InitBatchSelect passes; gradeLabelList must be at least as long as gradeBtnList.
            for (int i = 0; i < m_OopartBatchSelect.gradeBtnList.Count; i++)
            {
                var label = m_OopartBatchSelect.gradeLabelList[i];
                label.text = SingletonGO<TableMGR>.Instance.OopartsGradeConverter(i + 1);

            }
        }
    }

    /// <summary>
    /// Puts the price area in its empty state, then rebuilds the candidate data and rewires the
    /// batch buttons. It does not clear m_Data_OopartsSellList, which is expected to be empty
    /// already when CreateContents reruns.
    /// </summary>
    private void ResetOopartSell()
    {
        m_SellOopartsEmptyLabel.gameObject.SetActive(true);      // "판매정보 표시하기 위한 장비가 없습니다."     
        m_GoldIcon.gameObject.SetActive(true);      // Gold 아이콘 
        m_CashIcon.gameObject.SetActive(false);     // Cash 아이콘

        m_SellButton.isEnabled = false;      // 판매버튼 비활성화
        m_SellOopartsInfoText.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 299);  // 장비를 선택하세요.
        m_SellOopartsPrice.text = ComUtils.GetComma(0); // 판매금액 0G

        InitDataOopartsList();
        InitBatchSelect();
    }

    /// <summary>
    /// Empty state of the price area only: disabled sell button, gold icon, prompt text and a price
    /// of 0; SetOopartsSellInfo uses it whenever the sell list is empty.
    /// </summary>
    private void ResetSellSelectList()
    {
        m_SellButton.isEnabled = false;      // 판매버튼 비활성화
        m_SellOopartsEmptyLabel.gameObject.SetActive(true);      // "판매정보 표시하기 위한 장비가 없습니다."     
        m_GoldIcon.gameObject.SetActive(true);      // Gold 아이콘 
        m_CashIcon.gameObject.SetActive(false);     // Cash 아이콘
        m_SellOopartsInfoText.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 299);  // 장비를 선택하세요.
        m_SellOopartsPrice.text = ComUtils.GetComma(0); // 판매금액 0G
    }

    public void OnSellClick()
    {
        // Nothing happens with an empty selection; the sell button is disabled in that state.
        if (m_Data_OopartsSellList.Count > 0)
        {
            UI_CommonPopup.DelOk Ok = delegate
            {
                // Indexes are collected when Ok is pressed, so the request uses the selection as
                // it stands at confirmation; null entries are skipped and no request is sent if
                // none remain.
                List<int> userOopartIdxList = new List<int>();
                for (int i = 0; i < m_Data_OopartsSellList.Count; i++)
                {
                    var data_OopartsList = m_Data_OopartsSellList[i];
                    if (data_OopartsList == null)
                    {
                        continue;
                    }
                    userOopartIdxList.Add(data_OopartsList.m_UserOpartIdx);
                }

                if (userOopartIdxList.Count > 0)
                {
                    // One request carries every chosen item; the result arrives in
                    // ResponseUserOpartsSell.
                    WebRequest.UserOpartsSell(userOopartIdxList, ResponseUserOpartsSell);
                }
            };

            UI_CommonPopup.DelCancel Cancel = delegate
            {
            };

            // The message formats the number of chosen entries; for example, three entries give
            // the format argument "3".
            SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 178) + SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 26),
            string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 305), m_Data_OopartsSellList.Count.ToString()), Ok, Cancel, null, null, null, string.Empty, string.Empty);
            // Reapplied after creating the confirmation popup so the top menu stays two below this
            // panel.
            LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(RootView.GetComponent<UIPanel>().depth - 2);
        }
    }

    // 장비 판매 요청 응답 받기
    private void ResponseUserOpartsSell(WebResponse.ResponseData response)
    {
        // A failed response leaves the selection and both lists unchanged.
        if (response.Success)
        {
            // Setting refresh before CreateContents forces a full rebuild from inventory, so sold
            // items leave the candidate list; m_IsSold is later reported by DestroyContents.
            refresh = true;
            m_IsSold = true;
            m_Data_OopartsSellList.Clear();
            SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 134), 0, ToastType.toast_default, 1f);
            // Passes the coin sprite's transform to the lobby's gold effect.
            LobbySceneController.Instance.performanceAddGold(m_SellCoin.transform);
            CreateContents();
        }
    }

    // 선택된 장비 정보 세팅
    private void SetOopartsSellInfo()
    {
        // The item callback closes over this local reference to the sell list, so each item
        // initialization reads the list's current contents.
        var local_DataOopartsSellList = m_Data_OopartsSellList;
        if (local_DataOopartsSellList.Count > 0)  // 판매리스트에 추가된게 있을 경우
        {
            m_SellOopartsEmptyLabel.gameObject.SetActive(false);  // "판매정보 표시하기 위한 장비가 없습니다."   

            //------------------------------ Refine
            m_UIListScrollSelect.onInitializeItem = null;
            // Builds one selected-grid item from the entry at seq: hides the selection, new and
            // wear markers, applies grade sprites, name, icon and level, then attaches the click
            // handler that removes the entry.
            UIRecycleListScroll.OnInitializeItem cb = delegate (UIItemDisplayInfo go, int seq)
            {
                var data = local_DataOopartsSellList[seq];
                if (data == null)
                {
                    return;
                }

                go.Index = seq;
                int _OpartIdx = data.m_OpartIdx;
                int _Level = data.m_Level;
                go.spriteSelect.gameObject.SetActive(false);
                go.spriteNew.gameObject.SetActive(false);      // NEW 표시 
                go.wearSprite.gameObject.SetActive(false);       // 장착 체크 
                if (go.TypeObject != null)
                {
                    go.TypeObject.SetActive(false);
                }

                // When the table has no entry, sprites, name, icon and level are left as they were
                // on the recycled item.
                var oparts_info = SingletonGO<TableMGR>.Instance.GetOopartsInfoByIdx(_OpartIdx, true);
                if (oparts_info != null)
                {
                    // The three sprite names share the lower-cased grade name as their suffix, so
                    // the atlas needs all three variants for each grade.
                    go.gradeSpriteBg.spriteName = "img_ooparts_back_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(oparts_info.grade).ToLower();
                    go.gradeSprite.spriteName = "oopart_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(oparts_info.grade).ToLower();
                    go.gradeSpriteLine.spriteName = "img_ooparts_frame_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(oparts_info.grade).ToLower();
                    go.nameLabel.text = "[659FFFFF]" + SingletonGO<StrMGR>.Instance.GetString(oparts_info.NameStrIdx) + "[-]";

                    CCharOopartsResourceInfo characterResoureInfo = SingletonGO<TableMGR>.Instance.GetOopartsResourceInfoByResIdx(oparts_info.ResIdx);
                    if (characterResoureInfo != null)
                    {
                        go.iconTexture.mainTexture = ComUtils.AssetBundles.GetOpartsIcon<Texture>(characterResoureInfo.IconSpriteName);
                    }

                    var cCharOopartsGrowupInfo = SingletonGO<TableMGR>.Instance.GetCharOopartsGrowupInfoByGrade(oparts_info.grade);
                    if ( cCharOopartsGrowupInfo != null)
                    {
                        // A level that reaches MaxEnhance colours the label with the grade colour,
                        // otherwise white; for example, MaxEnhance 10 with level 10 gives the
                        // grade colour, and level 3 gives white.
                        if (cCharOopartsGrowupInfo.MaxEnhance <= _Level)
                        {
                        go.levelLabel.color = ComUtils.OopartsGradeColorConverter(oparts_info.grade);
                    }
                        else
                        { 
                            go.levelLabel.color = Color.white;
                        }
                    }

                    // Level 0 shows no text, and any higher level shows with a plus sign, as in
                    // +3.
                    if (_Level > 0)
                    {
                        go.levelLabel.text = "+" + _Level.ToString();
                    }
                    else
                    {
                        go.levelLabel.text = string.Empty;
                    }

                    // The TypeObject marker is shown only for Type 2 entries.
                    if (go.TypeObject != null && oparts_info.Type == 2)
                    {
                        go.TypeObject.SetActive(true);
                    }
                }
                // The entry is stored on the item so OnClickSelectSellListObj can read it back
                // from the clicked item.
                var scriptData = ComUtils.AddComponent<UIUserData>(go.gameObject);
                scriptData.SetValue("data_ooparts", data);
                EventDelegate onClick = new EventDelegate(this, "OnClickSelectSellListObj");
                // Set replaces any earlier handler on the recycled item, and oneShot limits it to
                // a single firing.
                onClick.oneShot = true;

                EventDelegate.Parameter EVbtn;
                EVbtn = setParamater(go, typeof(UIItemDisplayInfo));
                // The parameter is the item itself, matching the
                // OnClickSelectSellListObj(UIItemDisplayInfo) signature.
                onClick.parameters[0] = EVbtn;
                EventDelegate.Set(go.uiEventTrigger.onClick, onClick);
            };

            // The handler was cleared above, so the callback for the current list is installed
            // before Init lays out the items.
            if (m_UIListScrollSelect.onInitializeItem == null)
            {
                m_UIListScrollSelect.onInitializeItem = cb;
            }

            m_UIListScrollSelect.Init(local_DataOopartsSellList.Count, true);
            // Adds 1 for each Type 4 or 5 entry and the grade's SalePrice for each other entry,
            // skipping entries with no table data. Example: two entries whose grade has SalePrice
            // 100 plus one Type 4 entry total 201.
            int sellPrice = 0;

            for (int i = 0; i < local_DataOopartsSellList.Count; i++)
            {
                var data = local_DataOopartsSellList[i];
                int oopartIdx = data.m_OpartIdx;
                var oopartsInfo = SingletonGO<TableMGR>.Instance.GetOopartsInfoByIdx(oopartIdx, true);
                if (oopartsInfo != null)
                {
                    if (oopartsInfo.Type == 4 || oopartsInfo.Type == 5)
                    {
                        sellPrice += 1;  // 골드 아니고 캐쉬로 반환되는 거는 1 붙여서
                    }
                    else
                    {
                        var oopartsGrowupInfo = SingletonGO<TableMGR>.Instance.GetCharOopartsGrowupInfoByGrade(oopartsInfo.grade);

                        if (oopartsGrowupInfo != null) // 이곳이 null일 수도있음.
                        {
                            sellPrice += oopartsGrowupInfo.SalePrice;

                        }
                    }
                }
            }
            m_SellOopartsInfoText.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 305), m_Data_OopartsSellList.Count.ToString());    // {0}개의 장비 획득 가능
            m_SellOopartsPrice.text = ComUtils.GetComma(sellPrice);
            // The sell button is enabled only here, when at least one entry is chosen.
            m_SellButton.isEnabled = true;
        }
        else  // 0
        {
            // UI 리셋
            ResetSellSelectList();
            // Init still runs with the current count of 0, so the grid reflects the empty list.
            m_UIListScrollSelect.Init(local_DataOopartsSellList.Count, true);
        }
    }

    // 장비 리스트 정렬
    private void SetOopartsSellSortList(LobbySceneController.OopartsSortType oopartsSortType = LobbySceneController.OopartsSortType.GradeDown)
    {
        // Stored on the shared controller first, because OopartsListUpTextColor reads the type
        // from there.
        LobbySceneController.Instance.m_OopartsSortType = oopartsSortType;
        OopartsListUpTextColor();

        if (m_Data_OopartsList.Count > 0)
        {
            // Sorting reorders m_Data_OopartsList in place; sell list entries are the same
            // objects, so their selection survives a re-sort.
            m_Data_OopartsList.Sort(ComUtils.DataOopartsSortCallBack);
        }

        SetOopartsSellList(m_Data_OopartsList);
    }

    private void InitDataOopartsList()
    {
        // Copies the inventory slot list, so later changes to that list do not alter this
        // snapshot.
        m_UserOopartsList = new List<Oopart>(SingletonGO<UserAccount>.Instance.OopartsInven.Slot);
        // A fresh list replaces the old one, so every candidate starts with isSelected false.
        m_Data_OopartsList = new List<DataUI_Ooparts>();
        // 등급, 강화수치, 골드 가격 데이터 리스트 만들기
        if (m_UserOopartsList.Count > 0)
        {
            for (int i = 0; i < m_UserOopartsList.Count; i++)
            {
                Oopart userOopart = m_UserOopartsList[i];
                if (userOopart == null)
                {
                    continue;
                }

                int slotIdx = userOopart.SlotIdx;
                int userOopartIdx = userOopart.UserOpartIdx;
                int opartIdx = userOopart.OpartIdx;
                int used = userOopart.Used;
                int level = userOopart.Level;

                // Entries whose Used value is 1 are never offered for sale; every other non-null
                // slot is included.
                if (used != 1)  // 0 or 2, 해금 and 착용중 아닌 것만 담기
                {
                    Debug.Log("Current Oopart Index = " + userOopart.OpartIdx);
                    var oopartsInfo = SingletonGO<TableMGR>.Instance.GetOopartsInfoByIdx(userOopart.OpartIdx, true);
                    DataUI_Ooparts dataUI_Ooparts_obj = new DataUI_Ooparts();
                    dataUI_Ooparts_obj.m_SlotIdx = slotIdx;
                    dataUI_Ooparts_obj.m_UserOpartIdx = userOopartIdx;
                    dataUI_Ooparts_obj.m_Used = used;
                    dataUI_Ooparts_obj.m_OpartIdx = opartIdx;
                    dataUI_Ooparts_obj.m_Level = level;
                    // Grade and Type come from the item table; the batch grouping, the
                    // confirmation checks and the price logic all read them.
                    dataUI_Ooparts_obj.m_Grade = oopartsInfo.grade;
                    dataUI_Ooparts_obj.m_LimitPeriod = userOopart.LimitPeriod;
                    dataUI_Ooparts_obj.m_Type = oopartsInfo.Type;
                    dataUI_Ooparts_obj.m_UsageLimitTime = userOopart.UsageLimitTime;
                    dataUI_Ooparts_obj.isSelected = false;
                    m_Data_OopartsList.Add(dataUI_Ooparts_obj);
                }
            }
        }
    }


    /// <summary>
    /// Binds the given candidate list to m_UIListScroll. Each item gets grade visuals, its
    /// selection state from isSelected, rental and period labels, and a click handler for
    /// OnOopartsListSellObjClick. An empty list shows m_OopartsListEmptyLabel instead, and Init
    /// runs in both cases with the list's count.
    /// </summary>
    private void SetOopartsSellList(List<DataUI_Ooparts> userOopartsList)
    {
        if (userOopartsList.Count > 0)
        {
            m_OopartsListEmptyLabel.gameObject.SetActive(false);
            //------------------------------ Refine
            m_UIListScroll.onInitializeItem = null;
            // The callback closes over userOopartsList, which every caller passes as
            // m_Data_OopartsList.
            UIRecycleListScroll.OnInitializeItem cb = delegate (UIItemDisplayInfo go, int seq)
            {
                go.Index = seq;
                int _OpartIdx = userOopartsList[seq].m_OpartIdx;
                int _Level = userOopartsList[seq].m_Level;
                bool _isSelected = userOopartsList[seq].isSelected;

                // Items of this scroll are expected to be UIOopartsDisplayInfo, which carries the
                // rental label and OverObj.
                var info = go as UIOopartsDisplayInfo;
                info.OverObj.SetActive(false);
                // Type 5 entries show a rental label; with m_UsageLimitTime above 0 it uses one
                // string, otherwise another string plus OverObj.
                if (userOopartsList[seq].m_Type == 5)
                {
                    info.RentalLabel.gameObject.SetActive(true);
                    if (userOopartsList[seq].m_UsageLimitTime > 0)
                    {
                        info.RentalLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 191);
                    }
                    else
                    {
                        info.RentalLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 195);
                        info.OverObj.SetActive(true);
                    }
                }
                else
                {
                    info.RentalLabel.gameObject.SetActive(false);
                }

                // Recycled items keep the state of their previous entry, so every marker and the
                // icon tint are reset before this entry's state is applied.
                go.spriteSelect.gameObject.SetActive(false);  // 선택 이미지 
                go.iconTexture.color = new Color(1f, 1f, 1f, 1f);
                go.spriteNew.gameObject.SetActive(false);      // NEW 표시 
                go.wearSprite.gameObject.SetActive(false);       // 장착 체크 
                if (go.TypeObject != null)
                {
                    go.TypeObject.SetActive(false);
                }

                go.wearLabel.text = string.Empty;

                // A selected entry gets the select sprite and a gray icon, the same look
                // ChangeUIState_OpartListObj gives on click.
                if (_isSelected)
                {
                    go.spriteSelect.gameObject.SetActive(true);
                    if (go.iconTexture != null)
                    {
                        go.iconTexture.color = Color.gray;
                    }
                }

                var oparts_info = SingletonGO<TableMGR>.Instance.GetOopartsInfoByIdx(_OpartIdx, true);
                if (oparts_info != null)
                {
                    go.gradeSpriteBg.spriteName = "img_ooparts_back_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(oparts_info.grade).ToLower();
                    go.gradeSprite.spriteName = "oopart_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(oparts_info.grade).ToLower();
                    go.gradeSpriteLine.spriteName = "img_ooparts_frame_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(oparts_info.grade).ToLower();

                    CCharOopartsResourceInfo characterResoureInfo = SingletonGO<TableMGR>.Instance.GetOopartsResourceInfoByResIdx(oparts_info.ResIdx);
                    if (characterResoureInfo != null)
                    {
                        go.iconTexture.mainTexture = ComUtils.AssetBundles.GetOpartsIcon<Texture>(characterResoureInfo.IconSpriteName);
                    }

                    var cCharOopartsGrowupInfo = SingletonGO<TableMGR>.Instance.GetCharOopartsGrowupInfoByGrade(oparts_info.grade);
                    if (cCharOopartsGrowupInfo != null)
                    {
                        if (cCharOopartsGrowupInfo.MaxEnhance <= _Level)
                        {
                        go.levelLabel.color = ComUtils.OopartsGradeColorConverter(oparts_info.grade);
                    }
                        else
                        {
                            go.levelLabel.color = Color.white;
                        }
                    }
                    if (go.TypeObject != null && oparts_info.Type == 2 )
                    {
                        go.TypeObject.SetActive(true);
                    }
                }

                // Type 4 entries show the Adventure marker and use the name label for time: a
                // formatted remaining period when m_LimitPeriod is above 0, otherwise a gray fixed
                // string.
                if (oparts_info.Type == 4)
                {
                    go.Adventure.gameObject.SetActive(true);
                    go.nameLabel.gameObject.SetActive(true);
                    if (userOopartsList[seq].m_LimitPeriod > 0)
                    {
                        go.nameLabel.text = ComUtils.GetFormatTimeEventLimit(userOopartsList[seq].m_LimitPeriod);
                    }
                    else
                    {
                        go.nameLabel.text = string.Format("[969696FF]{0}[-]", SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 133));
                    }

                }
                else
                {
                    go.Adventure.gameObject.SetActive(false);
                    go.nameLabel.gameObject.SetActive(false);
                }

                go.levelLabel.text = string.Empty;
                if (_Level > 0)
                {
                    go.levelLabel.text = "+" + _Level.ToString();
                }
                else
                {
                    go.levelLabel.text = string.Empty;
                }

                EventDelegate ed = new EventDelegate(this, "OnOopartsListSellObjClick");
                EventDelegate.Parameter parameter;
                parameter = setParamater(go, typeof(UIItemDisplayInfo));
                ed.parameters[0] = parameter;
                // Clearing before adding leaves the recycled item with exactly one handler.
                go.uiEventTrigger.onClick.Clear();
                go.uiEventTrigger.onClick.Add(ed);

                // Binds the entry so OnOopartsListSellObjClick can read it back.
                go.uIUserData.SetValue("data_ooparts", userOopartsList[seq]);
            };


            if (m_UIListScroll.onInitializeItem == null)
            {
                m_UIListScroll.onInitializeItem = cb;
            }
        }

        else
        {
            m_OopartsListEmptyLabel.gameObject.SetActive(true);
        }

        m_UIListScroll.Init(userOopartsList.Count, true);
    }

    /// <summary>
    /// Toggles one candidate. An unselected entry is added at once unless CheckPopupCondition shows
    /// a confirmation, in which case the popup's Ok adds it; a selected entry is removed. The
    /// selected grid and the batch flag for its grade are refreshed in both cases.
    /// </summary>
    public void OnOopartsListSellObjClick(UIItemDisplayInfo obj)
    {
        var uiUserData = obj.uIUserData;

        DataUI_Ooparts data = uiUserData.GetValue("data_ooparts") as DataUI_Ooparts;

        if (data == null)
        {
            Debugger.LogError("OnOpartListSellObjClick :: data == null");
            return;
        }

        if (data.isSelected == false)  // 아직 선택안되어 잇는 경우
        {
            // False means no confirmation is needed, so the entry is selected immediately.
            if (CheckPopupCondition(data, obj) == false)
            {
                m_IsCreatContent = false;
                ChangeUIState_OpartListObj(obj, true);
                CopyToOpartSellList(data);
            }
        }
        else  // 선택 되어 있는 경우
        {
            // RemoveFromOpartSellList does not clear the flag itself, so it is cleared here first.
            data.isSelected = false;
            ChangeUIState_OpartListObj(obj, false);
            RemoveFromOpartSellList(data);
        }
 
        // Also runs while a confirmation popup is pending, showing the selection as it stands
        // before Ok is pressed.
        SetOopartsSellInfo();
        CheckBatchSelectBtnState(data);
    }  

    /// <summary>
    /// Deselects an entry clicked in the selected grid, then rebinds the candidate list so its
    /// marker clears; the selected grid itself is rebuilt at the end of the frame through Wait.
    /// </summary>
    public void OnClickSelectSellListObj(UIItemDisplayInfo obj)
    {
        var uiUserData = obj.uIUserData;

        DataUI_Ooparts dataUI_Ooparts_obj = uiUserData.GetValue("data_ooparts") as DataUI_Ooparts;
        if(dataUI_Ooparts_obj.isSelected == true)
        {
            // Update Data
            dataUI_Ooparts_obj.isSelected = false;
            RemoveFromOpartSellList(dataUI_Ooparts_obj);
        }

        CheckBatchSelectBtnState(dataUI_Ooparts_obj);

        //--------------------------------------Refine
        SetOopartsSellList(m_Data_OopartsList);
        // Rebuilding the grid whose item raised this click is deferred until the end of the frame.
        StartCoroutine(Wait());
    }

    private IEnumerator Wait()
    {
        yield return new WaitForEndOfFrame();
        SetOopartsSellInfo();
    }
    /// <summary>
    /// Returns true when a confirmation popup was shown instead of selecting. Grade 4 and above
    /// takes priority, and otherwise any level above 0 also asks. Example: grade 5 at level 3 shows
    /// only the grade popup, while grade 2 at level 0 returns false.
    /// </summary>
    private bool CheckPopupCondition(DataUI_Ooparts dataUI_Ooparts_obj, UIItemDisplayInfo obj)
    {
        //희귀장비 이상
        if (dataUI_Ooparts_obj.m_Grade >= 4)
        {
            IsDontCreateContents = true;
            m_IsCreatContent = false;
            // 팝업 생성
            UI_CommonPopup.DelOk Ok = delegate ()
            {
                // On Ok the entry is selected and the selected grid rebuilt; Cancel leaves the
                // selection unchanged.
                ChangeUIState_OpartListObj(obj, true);
                CopyToOpartSellList(dataUI_Ooparts_obj);
                SetOopartsSellInfo();
            };

            UI_CommonPopup.DelCancel Cancel = delegate ()
            {
            };

            // The message formats the grade's display name.
            string grade = SingletonGO<TableMGR>.Instance.OopartsGradeConverter(dataUI_Ooparts_obj.m_Grade);
            SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 129), // 판매
            string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 173), grade), Ok, Cancel, null, null, null, //{0} 등급 장비는 진행하시겠습니까?     
            string.Empty, string.Empty);
            LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(RootView.GetComponent<UIPanel>().depth - 2);

            return true;
        }

        // Reached only for grades below 4.
        if (dataUI_Ooparts_obj.m_Level > 0)
        {
            IsDontCreateContents = true;
            UI_CommonPopup.DelOk Ok = delegate ()
            {
                m_IsCreatContent = false;
                ChangeUIState_OpartListObj(obj, true);
                CopyToOpartSellList(dataUI_Ooparts_obj);
                SetOopartsSellInfo();
            };

            UI_CommonPopup.DelCancel Cancel = delegate ()
            {
                m_IsCreatContent = false;
            };


            SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 129), // 판매
            SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 175), Ok, Cancel, null, null, null, string.Empty, string.Empty);
            LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(RootView.GetComponent<UIPanel>().depth - 2);

            return true;
        }

        return false;
    }

    /// <summary>
    /// Adds the entry only when no chosen entry has the same m_UserOpartIdx, and only then sets
    /// isSelected; a duplicate call changes nothing.
    /// </summary>
    private void CopyToOpartSellList(DataUI_Ooparts dataUI_Ooparts_obj)
    {
        DataUI_Ooparts foundItem = m_Data_OopartsSellList.Find(delegate (DataUI_Ooparts item)
        {
            return item.m_UserOpartIdx == dataUI_Ooparts_obj.m_UserOpartIdx;
        });

        if (foundItem == null)
        {
            dataUI_Ooparts_obj.isSelected = true;
            m_Data_OopartsSellList.Add(dataUI_Ooparts_obj);
        }
    }

    /// <summary>
    /// Removes by reference; isSelected is left for the caller to clear.
    /// </summary>
    private void RemoveFromOpartSellList(DataUI_Ooparts dataUI_Ooparts_obj)
    {
        m_Data_OopartsSellList.Remove(dataUI_Ooparts_obj);
    }

    /// <summary>
    /// Applies the selected look to a visible item without rebinding: gray icon and select sprite
    /// when true, white icon and hidden sprite when false.
    /// </summary>
    private void ChangeUIState_OpartListObj(UIItemDisplayInfo obj, bool IsSelected)
    {
        if (IsSelected == true)
        {
            var spSelected = obj.spriteSelect;
            var texture = obj.iconTexture;
            if (texture != null)
            {
                texture.color = Color.gray;  // 텍스쳐 바꿔주기
            }
          
            spSelected.gameObject.SetActive(true);
        }
        else
        {
            var spSelected = obj.spriteSelect;
            var texture = obj.iconTexture;
            if (texture != null)
            {
                texture.color = Color.white;  // 텍스쳐 바꿔주기
            }

            spSelected.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Resets all four options to white, then highlights the active sort type, sets the header text
    /// and moves m_SortObj to that option's y while keeping its x; an unknown type falls back to
    /// the GradeUp look.
    /// </summary>
    private void OopartsListUpTextColor()
    {
        m_OopartsListUp.gradeUp.gradientBottom = Color.white;
        m_OopartsListUp.gradeDown.gradientBottom = Color.white;
        m_OopartsListUp.levelUp.gradientBottom = Color.white;
        m_OopartsListUp.levelDown.gradientBottom = Color.white;

        var oopartsSortType = LobbySceneController.Instance.m_OopartsSortType;
        if (oopartsSortType == LobbySceneController.OopartsSortType.GradeUp)
        {
            m_OopartsListUp.gradeUp.gradientBottom = ComUtils.SelectedSortType_LabelColor();
            m_SortLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 60);
            m_SortObj.transform.localPosition = new Vector2(m_SortObj.transform.localPosition.x, m_OopartsListUp.gradeUp.transform.localPosition.y);
        }
        else if (oopartsSortType == LobbySceneController.OopartsSortType.GradeDown)
        {
            m_OopartsListUp.gradeDown.gradientBottom = ComUtils.SelectedSortType_LabelColor();
            m_SortLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 61);
            m_SortObj.transform.localPosition = new Vector2(m_SortObj.transform.localPosition.x, m_OopartsListUp.gradeDown.transform.localPosition.y);
        }
        else if (oopartsSortType == LobbySceneController.OopartsSortType.LevelUp)
        {
            m_OopartsListUp.levelUp.gradientBottom = ComUtils.SelectedSortType_LabelColor();
            m_SortLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 64);
            m_SortObj.transform.localPosition = new Vector2(m_SortObj.transform.localPosition.x, m_OopartsListUp.levelUp.transform.localPosition.y);
        }
        else if (oopartsSortType == LobbySceneController.OopartsSortType.LevelDown)
        {
            m_OopartsListUp.levelDown.gradientBottom = ComUtils.SelectedSortType_LabelColor();
            m_SortLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 65);
            m_SortObj.transform.localPosition = new Vector2(m_SortObj.transform.localPosition.x, m_OopartsListUp.levelDown.transform.localPosition.y);
        }
        else
        {
            m_OopartsListUp.gradeUp.gradientBottom = ComUtils.SelectedSortType_LabelColor();
            m_SortLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 60);
            m_SortObj.transform.localPosition = new Vector2(m_SortObj.transform.localPosition.x, m_OopartsListUp.gradeUp.transform.localPosition.y);
        }
    }

    /// <summary>
    /// Toggles the sort dropdown; each option handler below resorts the list and closes the
    /// dropdown.
    /// </summary>
    public void OnClickOopartsListUp()
    {
        if (m_OopartsListUp.rootObj.activeSelf)
        {
            m_OopartsListUp.rootObj.SetActive(false);
        }
        else
        {
            m_OopartsListUp.rootObj.SetActive(true);
        }
    }

    public void OnClickOopartsListUpGradeUp()
    {
        SetOopartsSellSortList(LobbySceneController.OopartsSortType.GradeUp);
        m_OopartsListUp.rootObj.SetActive(false);
    }
    public void OnClickOopartsListUpGradeDown()
    {
        SetOopartsSellSortList(LobbySceneController.OopartsSortType.GradeDown);
        m_OopartsListUp.rootObj.SetActive(false);
    }
    public void OnClickOopartsListUpLevelUp()
    {
        SetOopartsSellSortList(LobbySceneController.OopartsSortType.LevelUp);
        m_OopartsListUp.rootObj.SetActive(false);
    }
    public void OnClickOopartsListUpLevelDown()
    {
        SetOopartsSellSortList(LobbySceneController.OopartsSortType.LevelDown);
        m_OopartsListUp.rootObj.SetActive(false);
    }
    #region BatchSelect

    /// <summary>
    /// 사용하지 않는 장비를 일괄적으로 선택합니다.
    /// </summary>
    private void InitBatchSelect()
    {
        // isChecked is rebuilt, filled with false, only when it is shorter than gradeBtnList; a
        // list that is long enough keeps its flags across rebuilds.
        if (m_OopartBatchSelect.isChecked.Count < m_OopartBatchSelect.gradeBtnList.Count)
        {
            m_OopartBatchSelect.isChecked.Clear();
            for (int i = 0; i < m_OopartBatchSelect.gradeBtnList.Count; i++)
            {
                m_OopartBatchSelect.isChecked.Add(false);
            }
        }

        // Each button passes its grade, index plus one, to OnClickBatchSelectListObj; onClick is
        // cleared first so repeated calls do not stack handlers.
        for (int i = 0; i < m_OopartBatchSelect.gradeBtnList.Count; i++)
        {
            int grade = i + 1;
            m_OopartBatchSelect.gradeBtnList[i].onClick.Clear();
            EventDelegate.Parameter EPbtn;
            EPbtn = setParamater(grade, typeof(int));
            AddOnClickEvent(this, m_OopartBatchSelect.gradeBtnList[i], "OnClickBatchSelectListObj", EPbtn);
        }
    }

    /// <summary>
    /// Toggles the batch panel and refreshes the button states each time it opens.
    /// </summary>
    public void OnClickBatchSelect()
    {
        if (m_OopartBatchSelect.rootObj.activeSelf)
        {
            m_OopartBatchSelect.rootObj.SetActive(false);
        }
        else
        {
            m_OopartBatchSelect.rootObj.SetActive(true);
            SetBatchSelectList();
        }
    }
    /// <summary>
    /// For each grade, counts unenhanced candidates and how many of them are chosen; equal counts
    /// mark the grade checked. Grades with no unenhanced candidates get a disabled button and a
    /// gray label. Example: three level 0 grade 2 entries, all chosen, check grade 2, while two of
    /// three chosen leave the flag as it was.
    /// </summary>
    private void SetBatchSelectList()
    {
        for (int i = 0; i < m_OopartBatchSelect.gradeBtnList.Count; i++)
        {
            var label = m_OopartBatchSelect.gradeLabelList[i];
            var listCount = m_Data_OopartsList.FindAll((item) => { return ((item.m_Grade == (i + 1)) && item.m_Level < 1); }).Count;
            var sellCount = m_Data_OopartsSellList.FindAll((item) => { return ((item.m_Grade == (i + 1)) && item.m_Level < 1); }).Count;
            // This only ever sets the flag; clearing is left to CheckBatchSelectBtnState and
            // BatchSelect.
            if (sellCount == listCount)
            {
                m_OopartBatchSelect.isChecked[i] = true;
            }

            if (listCount > 0)
            {
                m_OopartBatchSelect.gradeBtnList[i].isEnabled = true;
                if (m_OopartBatchSelect.isChecked[i])
                {
                    m_OopartBatchSelect.SelectList[i].SetActive(true);
                }
                else
                {
                    label.color = Color.white;
                    m_OopartBatchSelect.SelectList[i].SetActive(false);
                }
            }
            else
            {
                m_OopartBatchSelect.gradeBtnList[i].isEnabled = false;
                label.color = Color.gray;
                m_OopartBatchSelect.SelectList[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Clears the batch flag of the entry's grade when fewer of that grade's unenhanced candidates
    /// are chosen than exist; m_Grade must be at least 1 and within the batch lists.
    /// </summary>
    private void CheckBatchSelectBtnState(DataUI_Ooparts dataUI_Ooparts_obj)
    {
        int grade = dataUI_Ooparts_obj.m_Grade;
        int sellCount = m_Data_OopartsSellList.FindAll((item) => { return item.m_Grade == grade && item.m_Level < 1; }).Count;
        int listCount = m_Data_OopartsList.FindAll((item) => { return item.m_Grade == grade && item.m_Level < 1; }).Count;
        if (sellCount < listCount)
        {
            var index = dataUI_Ooparts_obj.m_Grade - 1;
            UILabel label = m_OopartBatchSelect.gradeLabelList[index];
            m_OopartBatchSelect.isChecked[index] = false;
            label.color = Color.white;
        }
    }

    /// <summary>
    /// A checked grade is deselected without confirmation because the || skips CheckPopupCondition.
    /// An unchecked grade below 4 is selected directly, and grade 4 or above only through the
    /// popup's Ok.
    /// </summary>
    public void OnClickBatchSelectListObj(int grade)
    {
        var gradeIndex = grade - 1;


        if (m_OopartBatchSelect.isChecked[gradeIndex] || !CheckPopupCondition(grade))
        {
            BatchSelect(grade);
        }
        // Toggles the batch panel after handling the choice.
        OnClickBatchSelect();
    }

    /// <summary>
    /// Grade-only variant for batch selection: shows the confirmation for grade 4 and above and
    /// returns true, otherwise returns false.
    /// </summary>
    private bool CheckPopupCondition(int grade)
    {
        //희귀장비 이상
        if (grade >= 4)
        {
            // 팝업 생성
            UI_CommonPopup.DelOk Ok = delegate ()
            {
                m_IsCreatContent = false;
                BatchSelect(grade);
            };

            UI_CommonPopup.DelCancel Cancel = delegate ()
            {
                m_IsCreatContent = false;
            };


            string gradeString = SingletonGO<TableMGR>.Instance.OopartsGradeConverter(grade);
            SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 129), // 판매
            string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 173), gradeString), Ok, Cancel, null, null, null, //{0} 등급 장비는 진행하시겠습니까?     
            string.Empty, string.Empty);
            LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(RootView.GetComponent<UIPanel>().depth - 2);

            return true;
        }
        return false;
    }

    /// <summary>
    /// Toggles a whole grade. If the grade is checked, every candidate of that grade, enhanced ones
    /// included, is removed from the sell list. If unchecked, only level 0 candidates are added,
    /// skipping Type 3 entries and Type 4 entries with m_LimitPeriod above 0. The flag is flipped
    /// at the end.
    /// </summary>
    private void BatchSelect(int grade)
    {
        var gradeIndex = grade - 1; //그  등급의 인덱스
        List<DataUI_Ooparts> datas = new List<DataUI_Ooparts>();
        if (m_OopartBatchSelect.isChecked[gradeIndex])
        {
            datas = m_Data_OopartsList.FindAll((item) => { return item.m_Grade == grade; });
        }
        else
        {
            datas = m_Data_OopartsList.FindAll((item) => { return item.m_Grade == grade && item.m_Level < 1; });
        }     

        // An empty set returns before the flag is flipped, so the grade keeps its state.
        if (datas.Count == 0)
        {
            Debugger.Log("해당 등급에는 강화되어있는 캐릭터 밖에 없음", Debugger.DebugLevel.All);
            return;
        }

        m_IsCreatContent = false;

        for (int i = 0; i < datas.Count; i++)        //리스트의 갯수만
        {
            // Membership is checked by m_UserOpartIdx, matching CopyToOpartSellList.
            DataUI_Ooparts sellItem = m_Data_OopartsSellList.Find((item) => { return item.m_UserOpartIdx == datas[i].m_UserOpartIdx; });
            if (m_OopartBatchSelect.isChecked[gradeIndex])    //이미 선택되어있음
            {
                if (sellItem != null)
                {
                    datas[i].isSelected = false;
                    RemoveFromOpartSellList(datas[i]);
                }
            }
            else   // 미선택으로 판매에 들어감
            {
                if (sellItem == null)
                {
                    if (datas[i].m_Type == 3 || (datas[i].m_Type == 4 && datas[i].m_LimitPeriod > 0) )
                    {
                        continue;
                    }
                    datas[i].isSelected = true;
                    CopyToOpartSellList(datas[i]);
                }
            }
        }

        // Both views are refreshed after the loop, the selected grid first and then the candidate
        // list, so its markers follow isSelected.
        SetOopartsSellInfo();
        SetOopartsSellList(m_Data_OopartsList);
        // Flipped only after the loop, because the loop reads the old value to choose between
        // removing and adding.
        m_OopartBatchSelect.isChecked[gradeIndex] = !m_OopartBatchSelect.isChecked[gradeIndex];
    }
    #endregion
    /// <summary>
    /// The back key, enabled by AllowBackKey in CreateContents, closes the popup like the close
    /// button.
    /// </summary>
    protected override void BackButton()
    {
        OnOopartsSellPopupCloseClick();
    }
}
