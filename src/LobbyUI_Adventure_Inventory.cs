/*
 * Shows the adventure item inventory as a recycled scroll list, with category tabs, a
 * show-owned-only toggle and four sort orders. CreateContents requests the inventory.
 * ResponseInventoryList then merges every item that appears in the three adventure reward tables
 * with the player's owned records, so unowned items still get a row, and splits them by type 101,
 * 201 and 301. m_UserAdventurepreviousItemList points at the selected category list, and
 * m_UserAdventureNotZeroItemList holds that category's entries with a nonzero count; m_IsZero
 * picks which of the two the sort handlers sort and pass to SetItem. Tapping a row opens the
 * detail popup, whose return can pick an adventure that DestroyContents passes back to the opener.
 */
using System.Collections.Generic;
using UnityEngine;

using dalmeTra.BlueMarbleM.Client;
using static dalmeTra.BlueMarbleM.Client.Global;

/// <summary>
/// script for adventure inventory UX
/// </summary>
public class LobbyUI_Adventure_Inventory : ViewController
{
    private const int       LOBBY_STR_TABLE = 15;       /// 로비 문자열 테이블

    public GameObject       m_BatchObject;              /// 일괄 정렬 그룹
    public GameObject       m_BatchSelectObject;        /// 직선 핸들
    public GameObject       m_ListUpGradeUp;
    public GameObject       m_ListUpGradeDown;
    public GameObject       m_ListUpCountUp;
    public GameObject       m_ListUpCountDown;
    public UILabel          m_BatchSelectLabel;         /// 정렬 시 텍스트 표출
    public UIRecycleListScroll m_RecycleScroll;

    private List<CUserAdventureInventory> m_UserAdventureAllItemList = new List<CUserAdventureInventory>();
    private List<CUserAdventureInventory> m_UserAdventureCharItemList = new List<CUserAdventureInventory>();
    private List<CUserAdventureInventory> m_UserAdventureOopartItemList = new List<CUserAdventureInventory>();
    private List<CUserAdventureInventory> m_UserAdventureHeroItemList = new List<CUserAdventureInventory>();
    /// <summary>
    /// Entries of the selected category whose ItemCnt is not zero; rebuilt on each category change
    /// and on each inventory response.
    /// </summary>
    private List<CUserAdventureInventory> m_UserAdventureNotZeroItemList = new List<CUserAdventureInventory>();

    /// <summary>
    /// Refers to one of the four category lists rather than a copy, so sorting it reorders that
    /// category list itself.
    /// </summary>
    private List<CUserAdventureInventory> m_UserAdventurepreviousItemList;

    /// <summary>
    /// Read by SortList: 0 sorts grade high to low, 1 grade low to high, 2 count high to low, and
    /// any other value count low to high.
    /// </summary>
    private int SortType;
    /// <summary>
    /// Nonzero only after the detail popup has returned an adventure idx; DestroyContents checks
    /// this.
    /// </summary>
    private int m_AdventureIdx;
    private int m_AdventureType;
    /// <summary>
    /// Category tag last chosen in SetToggleItem; ResponseInventoryList uses it to rebuild the same
    /// category.
    /// </summary>
    private int CurrentType;

    /// <summary>
    /// True while the owned-only toggle is on; the sort handlers then show
    /// m_UserAdventureNotZeroItemList.
    /// </summary>
    private bool m_IsZero;

    private LobbyUI_TopMenu m_LobbyUITopMenu;
    private delegate void Delegate();
    /// <summary>
    /// The sort handler that OnToggleHaveItem runs again; it is null until some sort handler has
    /// run.
    /// </summary>
    private Delegate BatchCategory;

    #region Initialize ,Update
    void Start()
    {
        // Needs m_LobbyUITopMenu, which CreateContents assigns.
        m_LobbyUITopMenu.SetLobbyTopMenuDepth(RootView.GetComponent<UIPanel>().depth - 2);
    }

    public override void CreateContents()
    {
        m_LobbyUITopMenu = ViewControllerMGR.Instance.LobbyUITopMenu;
        // No list is shown until ResponseInventoryList runs with a successful response.
        WebRequest.InventoryList(ResponseInventoryList);
    }

    /// <summary>
    /// 인벤토리 응답에 따른 값 세팅
    /// </summary>
    /// <param name="response"></param>
    private void ResponseInventoryList(WebResponse.ResponseData response)
    {
        if (response.Success == true)
        {
            m_UserAdventureCharItemList.Clear();
            m_UserAdventureOopartItemList.Clear();
            m_UserAdventureHeroItemList.Clear();
            m_UserAdventureAllItemList.Clear();

            // The rewards of the three tables together form the full set of items that can be
            // listed, owned or not.
            List<CAdventureRewardInfo> TotalRewardList = new List<CAdventureRewardInfo>();
            TotalRewardList.AddRange(TableMGR.Instance.AdventureSpaceRewardInfoData.Value);
            TotalRewardList.AddRange(TableMGR.Instance.AdventureHistoricRewardInfoData.Value);
            TotalRewardList.AddRange(TableMGR.Instance.AdventureTimeRewardInfoData.Value);
            List<CAdventureItemInfo> TotalItemList = TableMGR.Instance.AdventureItemInfoData.Value;

            for (int i = 0; i < TotalRewardList.Count; i++)
            {
                CAdventureRewardInfo RewardInfo = TotalRewardList[i];
                if (RewardInfo == null)
                    continue;

                for (int j = 0; j < TotalItemList.Count; j++)
                {
                    CAdventureItemInfo ItemInfo = TotalItemList[j];
                    if (ItemInfo == null)
                        continue;

                    //해당 레퍼런스 & 아이템 테스트아이템이면 제거시킴
                    if (RewardInfo.RewardOneIdx == ItemInfo.Idx && ItemInfo.GetOnOff(AppSettings.Instance.ServiceTarget) == false)
                    {
                        // A reward whose item is switched off for the current service target is
                        // dropped. i-- makes the outer i++ revisit the same index, which after the
                        // removal holds the next reward.
                        TotalRewardList.Remove(RewardInfo);
                        i--;
                    }
                }
            }

            // The player's owned records, each with its real ItemCnt.
            List<CUserAdventureInventory> m_OwnAdventureInventory = UserAccount.Instance.m_OwnAdventureInventory.Slot;

            for (int i = 0; i < TotalRewardList.Count; i++)
            {
                // A placeholder carrying only the reward's item idx and type, so an item the
                // player does not own still gets a row.
                CUserAdventureInventory OwnAdvenItem = new CUserAdventureInventory();
                OwnAdvenItem.ItemIdx = TotalRewardList[i].RewardOneIdx;
                OwnAdvenItem.ItemType = TotalRewardList[i].RewardOneType;
                m_UserAdventureAllItemList.Add(OwnAdvenItem);

                // The same placeholder object is added to its type list; a type code other than
                // 101, 201 or 301 ends up only in the all list.
                switch (OwnAdvenItem.ItemType)
                {
                    case 101:
                        m_UserAdventureCharItemList.Add(OwnAdvenItem);
                        break;
                    case 201:
                        m_UserAdventureOopartItemList.Add(OwnAdvenItem);
                        break;
                    case 301:
                        m_UserAdventureHeroItemList.Add(OwnAdvenItem);
                        break;
                }
                for (int j = 0; j < m_OwnAdventureInventory.Count; j++)
                {
                    // In the all list the placeholder is replaced by the owned record with the
                    // same ItemIdx; the type lists keep the placeholder until the loop below runs.
                    if (m_UserAdventureAllItemList[i].ItemIdx == m_OwnAdventureInventory[j].ItemIdx)
                    {
                        m_UserAdventureAllItemList[i] = m_OwnAdventureInventory[j];
                    }
                }
            }
            // Swaps each owned record into its type list, replacing only the first entry with the
            // same ItemIdx because of the break.
            for (int i = 0; i < m_OwnAdventureInventory.Count; i++)
            {
                switch (m_OwnAdventureInventory[i].ItemType)
                {
                    case 101:
                        for (int j = 0; j < m_UserAdventureCharItemList.Count; j++)
                        {
                            if (m_OwnAdventureInventory[i].ItemIdx == m_UserAdventureCharItemList[j].ItemIdx)
                            {
                                m_UserAdventureCharItemList[j] = m_OwnAdventureInventory[i];
                                break;
                            }

                        }
                        break;
                    case 201:
                        for (int j = 0; j < m_UserAdventureOopartItemList.Count; j++)
                        {
                            if (m_OwnAdventureInventory[i].ItemIdx == m_UserAdventureOopartItemList[j].ItemIdx)
                            {
                                m_UserAdventureOopartItemList[j] = m_OwnAdventureInventory[i];
                                break;
                            }
                        }
                        break;
                    case 301:
                        for (int j = 0; j < m_UserAdventureHeroItemList.Count; j++)
                        {
                            if (m_OwnAdventureInventory[i].ItemIdx == m_UserAdventureHeroItemList[j].ItemIdx)
                            {
                                m_UserAdventureHeroItemList[j] = m_OwnAdventureInventory[i];
                                break;
                            }
                        }
                        break;
                }
            }

            m_UserAdventureNotZeroItemList.Clear();
            // Restores the category chosen before the reload. Tag 0 takes its nonzero entries from
            // the owned list, while tags 1 to 3 filter their type lists.
            switch (CurrentType)
            {
                case 0:
                    for (int i = 0; i < m_OwnAdventureInventory.Count; i++)
                    {
                        if (m_OwnAdventureInventory[i].ItemCnt != 0)
                        {
                            m_UserAdventureNotZeroItemList.Add(m_OwnAdventureInventory[i]);
                        }
                    }
                    m_UserAdventurepreviousItemList = m_UserAdventureAllItemList;
                    break;
                case 1:
                    for (int i = 0; i < m_UserAdventureCharItemList.Count; i++)
                    {
                        if (m_UserAdventureCharItemList[i].ItemCnt != 0)
                        {
                            m_UserAdventureNotZeroItemList.Add(m_UserAdventureCharItemList[i]);
                        }
                    }
                    m_UserAdventurepreviousItemList = m_UserAdventureCharItemList;
                    break;
                case 2:
                    for (int i = 0; i < m_UserAdventureOopartItemList.Count; i++)
                    {
                        if (m_UserAdventureOopartItemList[i].ItemCnt != 0)
                        {
                            m_UserAdventureNotZeroItemList.Add(m_UserAdventureOopartItemList[i]);
                        }
                    }
                    m_UserAdventurepreviousItemList = m_UserAdventureOopartItemList;
                    break;
                case 3:
                    for (int i = 0; i < m_UserAdventureHeroItemList.Count; i++)
                    {
                        if (m_UserAdventureHeroItemList[i].ItemCnt != 0)
                        {
                            m_UserAdventureNotZeroItemList.Add(m_UserAdventureHeroItemList[i]);
                        }
                    }
                    m_UserAdventurepreviousItemList = m_UserAdventureHeroItemList;
                    break;
            }
            // Shows the chosen list sorted grade high to low; this call also stores that sort in
            // BatchCategory.
            OnCharacterListUpGradeUpClick();
        }
        AllowBackKey = true;
    }

    /// <summary>
    /// 아이템 세팅
    /// </summary>
    /// <param name="UserAdventureItemList"></param>
    void SetItem(List<CUserAdventureInventory> UserAdventureItemList)
    {

        // The recycle scroll calls this for each row it fills, with seq as the index into the
        // captured list. The list is read at fill time, so rows show its current order.
        UIRecycleListScroll.OnInitializeItem listInit = (UIItemDisplayInfo go, int seq) =>
        {
            int AdventureItemType = UserAdventureItemList[seq].ItemType;
            int AdventureItemIdx = UserAdventureItemList[seq].ItemIdx;
            int AdventureItemCount = UserAdventureItemList[seq].ItemCnt;

            go.Index = seq;

            /// Get AdventureItemInfo
            CResAdventureItemInfo ResItemInfo = TableMGR.Instance.GetResAdventureItemInfoByResIdx(AdventureItemIdx);
            CAdventureItemInfo ItemInfo = TableMGR.Instance.GetAdventureItemInfoByIdx(AdventureItemIdx, true);

            /// Set ItemIcon texture
            go.iconTexture.mainTexture = ComUtils.AssetBundles.GetItemIcon<Texture>(ResItemInfo.IconSpriteName);
            go.levelLabel.text = "x" + AdventureItemCount.ToString();


            /// 스프라이트 초기화
            go.gradeSprite.gameObject.SetActive(false);
            go.spriteSelect.gameObject.SetActive(false);
            go.spriteNew.gameObject.SetActive(false);

            // A count of exactly 9999 is drawn in the colour (242,176,7); every other count is
            // drawn in white.
            if (AdventureItemCount == 9999)
            {
                go.levelLabel.color = new Color32(242, 176, 7, 255);
            }
            else
            {
                go.levelLabel.color = Color.white;
            }

            // Type 101 puts its grade badge in spriteNew and 201 puts it in gradeSprite. Type 301
            // shows a star sprite named by the numeric grade in spriteSelect. Sprite names use the
            // lowercased grade string.
            switch (AdventureItemType)
            {
                case 101:
                    go.spriteNew.gameObject.SetActive(true);
                    go.spriteNew.spriteName = "grade_" + TableMGR.Instance.CharacterGradeConverter(ItemInfo.Grade).ToLower();
                    go.gradeSpriteBg.spriteName = "img_character_bg_grade_" + TableMGR.Instance.CharacterGradeConverter(ItemInfo.Grade).ToLower();
                    go.gradeSpriteLine.spriteName = "img_character_frame_grade_" + TableMGR.Instance.CharacterGradeConverter(ItemInfo.Grade).ToLower();
                    break;
                case 201:
                    go.gradeSprite.gameObject.SetActive(true);
                    go.gradeSprite.spriteName = "oopart_grade_" + TableMGR.Instance.CharacterGradeConverter(ItemInfo.Grade).ToLower();
                    go.gradeSpriteBg.spriteName = "img_ooparts_back_" + TableMGR.Instance.CharacterGradeConverter(ItemInfo.Grade).ToLower();
                    go.gradeSpriteLine.spriteName = "img_ooparts_frame_grade_" + TableMGR.Instance.CharacterGradeConverter(ItemInfo.Grade).ToLower();
                    break;
                case 301:
                    go.spriteSelect.gameObject.SetActive(true);
                    go.spriteSelect.spriteName = "img_hero_star_" + ItemInfo.Grade.ToString();
                    go.gradeSpriteBg.spriteName = "img_item_bg";
                    go.gradeSpriteLine.spriteName = "img_item_frame";
                    break;
            }

            // wearSprite is shown only on rows whose count is 0.
            if (AdventureItemCount == 0)
            {
                go.wearSprite.gameObject.SetActive(true);
            }
            else
            {
                go.wearSprite.gameObject.SetActive(false);
            }

            // The click handler is bound by method name, with this row's item as its one
            // parameter, so OnClickItemInfo receives that inventory object.
            EventDelegate ed = new EventDelegate(this, "OnClickItemInfo");
            EventDelegate.Parameter param = new EventDelegate.Parameter();
            param.value = UserAdventureItemList[seq];
            param.expectedType = typeof(CUserAdventureInventory);
            ed.parameters[0] = param;

            // Clearing first removes the handler from the row's previous use; without it, a
            // recycled row would fire handlers for several items.
            go.uiEventTrigger.onClick.Clear();
            go.uiEventTrigger.onClick.Add(ed);
        };

        m_RecycleScroll.onInitializeItem = listInit;
        m_RecycleScroll.Init(UserAdventureItemList.Count, true);
        m_RecycleScroll.m_ScrollView.MoveRelative(Vector3.down * 3);

    }

    public override void DestroyContents()
    {
        // Returns the stage idx and type only when the detail popup picked an adventure; otherwise
        // IntentReturn is left unset.
        if(m_AdventureIdx != 0)
        {
            Dictionary<string, object> dic = new Dictionary<string, object>();
            dic.Add("return_adventure_Go_StageIdx", m_AdventureIdx);
            dic.Add("return_adventure_Go_StageType", m_AdventureType);
            IntentReturn = dic;
        }
        
    }
    #endregion

    #region Event
    /// <summary>
    /// 배치 정렬 올림 내림 버튼 이벤트
    /// </summary>
    public void OnClickBatchObject()
    {
        // UIEventTrigger.current is set only while an NGUI event trigger is dispatching. The sort
        // menu flips when a tap triggers this, and stays as it is when a sort handler is called
        // from code outside such a dispatch, such as after the inventory response.
        if (UIEventTrigger.current != null)
        {
            if (m_BatchObject.activeSelf == true)
            {
                m_BatchObject.SetActive(false);
            }
            else
            {
                m_BatchObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// 소유보유 카테고리 토글
    /// </summary>
    public void OnToggleHaveItem()
    {
        // On turns owned-only mode on; off clears it only once a category list exists. The stored
        // sort then runs again so the matching list is shown.
        bool istoggle = UIToggle.current.value;
        if (istoggle == true)
        {
            m_IsZero = true;
        }
        else
        {
            if (m_UserAdventurepreviousItemList != null)
                m_IsZero = false;
        }
        if (BatchCategory != null)
            BatchCategory();
    }

    /// <summary>
    /// 아이템 상세팝업 세팅
    /// </summary>
    /// <param name="Obj"></param>
    public void OnClickItemInfo(CUserAdventureInventory Obj)
    {
        // The detail popup receives this view, the item and a top menu depth two below this panel.
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("parent", this);
        dic.Add("data_adventureItem", Obj);
        dic.Add("topmenuDepth", RootView.GetComponent<UIPanel>().depth - 2);

        ViewControllerMGR.Instance.LoadAndInstantiate(
            AssetBundlePathes.Ui_Prefab_Lobby,
            "panel(lobby_ui_adventureItem_detail_info_popup)",
            transform, dic, CheckReturnCallBack, null, false);
    }

    private void CheckReturnCallBack(Dictionary<string, object> dic)
    {
        if (dic != null)
        {
            // Both keys must be present. The int is an adventure idx whose type is looked up, and
            // a true flag closes this view at once so that DestroyContents passes the stage back.
            if (dic.ContainsKey("return_adventureItem_detail_popup") && dic.ContainsKey("adventure_direct_detail_popup"))
            {
                bool _bGo = (bool)dic["adventure_direct_detail_popup"];
                m_AdventureIdx = (int)dic["return_adventureItem_detail_popup"];
                CAdventureInfo AdventureInfo = TableMGR.Instance.GetAdventureInfoByIdx(m_AdventureIdx);
                m_AdventureType = AdventureInfo.AdventureType;
                if (_bGo)
                    BackButton();
            }
        }
    }


    public override void OnResume()
    {
        // Sets the top menu depth back to this panel's value when this view becomes active again.
        m_LobbyUITopMenu.SetLobbyTopMenuDepth(RootView.GetComponent<UIPanel>().depth - 2);
    }

    /// <summary>
    /// 캐릭터 등급 내림 차순
    /// </summary>
    public void OnCharacterListUpGradeUpClick()
    {
        // Each sort handler sets SortType before sorting, because SortList reads it on every
        // comparison.
        SortType = 0;

        if (m_IsZero == true)
        {
            // List.Sort works in place, so the sorted list keeps this order after the call.
            m_UserAdventureNotZeroItemList.Sort(SortList);
            SetItem(m_UserAdventureNotZeroItemList);
        }
        else
        {
            m_UserAdventurepreviousItemList.Sort(SortList);
            SetItem(m_UserAdventurepreviousItemList);
        }


        BatchCategory = null;
        // OnToggleHaveItem calls the handler stored here, to run the sort again after owned-only
        // mode changes.
        BatchCategory = OnCharacterListUpGradeUpClick;
        m_BatchSelectObject.transform.localPosition = new Vector2(m_BatchSelectObject.transform.localPosition.x, m_ListUpGradeUp.transform.localPosition.y);
        m_BatchSelectLabel.text = SingletonGO<StrMGR>.Instance.GetString(LOBBY_STR_TABLE, 60);
        // Flips the sort menu when the call comes from a tap; see OnClickBatchObject.
        OnClickBatchObject();
    }

    /// <summary>
    /// 캐릭터 등급 오름 차순
    /// </summary>
    public void OnCharacterListUpGradeDownClick()
    {
        SortType = 1;
        if (m_IsZero == true)
        {
            m_UserAdventureNotZeroItemList.Sort(SortList);
            SetItem(m_UserAdventureNotZeroItemList);
        }
        else
        {
            m_UserAdventurepreviousItemList.Sort(SortList);
            SetItem(m_UserAdventurepreviousItemList);
        }

        BatchCategory = null;
        // This stores the grade high to low handler, so OnToggleHaveItem will later run that order
        // rather than this one; the same holds for the two count sorts.
        BatchCategory = OnCharacterListUpGradeUpClick;
        OnClickBatchObject();
        m_BatchSelectObject.transform.localPosition = new Vector2(m_BatchSelectObject.transform.localPosition.x, m_ListUpGradeDown.transform.localPosition.y);
        m_BatchSelectLabel.text = SingletonGO<StrMGR>.Instance.GetString(LOBBY_STR_TABLE, 61);
    }

    /// <summary>
    /// 캐릭터 보유 수 내림 차순
    /// </summary>
    public void OnCharacterListUpCountUpClick()
    {
        SortType = 2;
        if (m_IsZero == true)
        {
            m_UserAdventureNotZeroItemList.Sort(SortList);
            SetItem(m_UserAdventureNotZeroItemList);
        }
        else
        {
            m_UserAdventurepreviousItemList.Sort(SortList);
            SetItem(m_UserAdventurepreviousItemList);
        }

        BatchCategory = null;
        BatchCategory = OnCharacterListUpGradeUpClick;
        OnClickBatchObject();

        m_BatchSelectObject.transform.localPosition = new Vector2(m_BatchSelectObject.transform.localPosition.x, m_ListUpCountUp.transform.localPosition.y);
        m_BatchSelectLabel.text = SingletonGO<StrMGR>.Instance.GetString(LOBBY_STR_TABLE, 355);
    }

    /// <summary>
    /// 캐릭터 보유 수 오름 차순
    /// </summary>
    public void OnCharacterListUpCountDownClick()
    {
        SortType = 3;
        if (m_IsZero == true)
        {
            m_UserAdventureNotZeroItemList.Sort(SortList);
            SetItem(m_UserAdventureNotZeroItemList);
        }
        else
        {
            m_UserAdventurepreviousItemList.Sort(SortList);
            SetItem(m_UserAdventurepreviousItemList);
        }

        BatchCategory = null;
        BatchCategory = OnCharacterListUpGradeUpClick;
        OnClickBatchObject();

        m_BatchSelectObject.transform.localPosition = new Vector2(m_BatchSelectObject.transform.localPosition.x, m_ListUpCountDown.transform.localPosition.y);
        m_BatchSelectLabel.text = SingletonGO<StrMGR>.Instance.GetString(LOBBY_STR_TABLE, 356);
    }

    public void SetToggleItem(UIUserData UserData, UIToggle Toggle)
    {

        // Acts only on the tab that turns on; a toggle turning off changes nothing.
        if (Toggle.value == true)
        {
            
            // Tag 0 selects the merged all list and tags 1 to 3 the type lists; for each, the
            // nonzero entries are copied into m_UserAdventureNotZeroItemList.
            m_UserAdventureNotZeroItemList.Clear();

            switch (UserData.m_Tag)
            {
                case 0:
                    m_UserAdventurepreviousItemList = m_UserAdventureAllItemList;
                    for (int i = 0; i < m_UserAdventureAllItemList.Count; i++)
                    {
                        if (m_UserAdventureAllItemList[i].ItemCnt != 0)
                        {
                            m_UserAdventureNotZeroItemList.Add(m_UserAdventureAllItemList[i]);
                        }
                    }
                    break;
                case 1:
                    m_UserAdventurepreviousItemList = m_UserAdventureCharItemList;
                    for (int i = 0; i < m_UserAdventureCharItemList.Count; i++)
                    {
                        if (m_UserAdventureCharItemList[i].ItemCnt != 0)
                        {
                            m_UserAdventureNotZeroItemList.Add(m_UserAdventureCharItemList[i]);
                        }
                    }
                    break;
                case 2:
                    m_UserAdventurepreviousItemList = m_UserAdventureOopartItemList;
                    for (int i = 0; i < m_UserAdventureOopartItemList.Count; i++)
                    {
                        if (m_UserAdventureOopartItemList[i].ItemCnt != 0)
                        {
                            m_UserAdventureNotZeroItemList.Add(m_UserAdventureOopartItemList[i]);
                        }
                    }
                    break;
                case 3:
                    m_UserAdventurepreviousItemList = m_UserAdventureHeroItemList;
                    for (int i = 0; i < m_UserAdventureHeroItemList.Count; i++)
                    {
                        if (m_UserAdventureHeroItemList[i].ItemCnt != 0)
                        {
                            m_UserAdventureNotZeroItemList.Add(m_UserAdventureHeroItemList[i]);
                        }
                    }
                    break;
            }
            // The tag is remembered so an inventory reload rebuilds the same category, and the
            // list is then shown sorted grade high to low.
            CurrentType = UserData.m_Tag;
            OnCharacterListUpGradeUpClick();
            
        }
        
    }

    /// <summary>
    /// 리스트 정렬 비교구문
    /// </summary>
    /// <param name="AdventureInventoryA"></param>
    /// <param name="AdventureInventoryB"></param>
    /// <returns></returns>
    int SortList(CUserAdventureInventory AdventureInventoryA, CUserAdventureInventory AdventureInventoryB)
    {
        // Comparison for List.Sort: a negative result puts A first. The grade of each entry is
        // looked up in the item table on every call.
        int AAdventureItemIdx = AdventureInventoryA.ItemIdx;
        int AAdventureItemCount = AdventureInventoryA.ItemCnt;
        int BAdventureItemIdx = AdventureInventoryB.ItemIdx;
        int BAdventureItemCount = AdventureInventoryB.ItemCnt;

        CAdventureItemInfo AItemInfo = TableMGR.Instance.GetAdventureItemInfoByIdx(AAdventureItemIdx, true);
        CAdventureItemInfo BItemInfo = TableMGR.Instance.GetAdventureItemInfoByIdx(BAdventureItemIdx, true);

        int AItemGrade = AItemInfo.Grade;
        int BItemGrade = BItemInfo.Grade;

        // A higher grade comes first, and equal grades fall back to ItemIdx ascending. For
        // example, grade 5 comes before grade 3, and two grade 3 items with idx 12 and 7 put 7
        // first.
        if (SortType == 0)
        {
            if (AItemGrade > BItemGrade)
                return -1;

            if (AItemGrade < BItemGrade)
                return 1;

            if (AdventureInventoryA.ItemIdx < AdventureInventoryB.ItemIdx)
                return -1;

            if (AdventureInventoryA.ItemIdx > AdventureInventoryB.ItemIdx)
                return 1;
        }
        else if (SortType == 1)
        {
            // The reverse grade order; ties still fall back to ItemIdx ascending.
            if (AItemGrade > BItemGrade)
                return 1;

            if (AItemGrade < BItemGrade)
                return -1;

            if (AdventureInventoryA.ItemIdx < AdventureInventoryB.ItemIdx)
                return -1;

            if (AdventureInventoryA.ItemIdx > AdventureInventoryB.ItemIdx)
                return 1;
        }
        else if (SortType == 2)
        {
            // Sorts by count, higher first, then grade, higher first, then ItemIdx ascending;
            // counts of 4 and 4 with grades 2 and 5 put the grade 5 item first.
            if (AAdventureItemCount > BAdventureItemCount)
                return -1;

            if (AAdventureItemCount < BAdventureItemCount)
                return 1;

            if (AItemGrade > BItemGrade)
                return -1;

            if (AItemGrade < BItemGrade)
                return 1;

            if (AdventureInventoryA.ItemIdx < AdventureInventoryB.ItemIdx)
                return -1;
            
            if (AdventureInventoryA.ItemIdx > AdventureInventoryB.ItemIdx)
                return 1;
        }
        else
        {
            // Any other SortType sorts count low first, then grade low first, then ItemIdx
            // ascending.
            if (AAdventureItemCount > BAdventureItemCount)
                return 1;

            if (AAdventureItemCount < BAdventureItemCount)
                return -1;

            if (AItemGrade > BItemGrade)
                return 1;

            if (AItemGrade < BItemGrade)
                return -1;

            if (AdventureInventoryA.ItemIdx < AdventureInventoryB.ItemIdx)
                return -1;

            if (AdventureInventoryA.ItemIdx > AdventureInventoryB.ItemIdx)
                return 1;
        }
        // Reached only when no rule separates the two, for example two entries with the same
        // ItemIdx under a grade sort.
        return 0;
    }

    protected override void BackButton()
    {
        // Closes the view only while AllowBackKey is set, which ResponseInventoryList does once
        // the response arrives.
        if (AllowBackKey)
        {
            ViewControllerMGR.Instance.RemoveViewController(this, true);
        }
    }

    #endregion
}
