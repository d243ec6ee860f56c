/*
 * Runs a lobby costume shop with two tabs, character cards and costume products, that share one
 * recycling scroll list. OnCreate saves the camera pose and costume background state, then moves
 * the camera. CreateContents requests the product list, and its response builds both card lists
 * and the product list and selects the first tab. The check object works as an owned-only filter
 * that swaps which lists the Cur fields point to, and SetRefreashList redraws whichever tab
 * CurToggleIdx names. DestroyContents puts back the camera and background values that OnCreate
 * saved.
 */
using System.Collections.Generic;
using dalmeTra.BlueMarbleM.Client;
using dalmeTra.BlueMarbleM.Client.UI;
using UnityEngine;
using System;

public sealed class LobbyUI_CostumeShopMenu : ViewController
{
    public UIItemDisplayInfo CostumeGoodsDisplayInfo;
    public UIItemDisplayInfo CharCardDisplayInfo;
    public UIRecycleListScroll RecycleListScroll;
    public GameObject CheckObj;
    public GameObject NewCostumeObj;
    public UIToggle[] TabToggleArray;
    /// <summary>
    /// 0 selects the character tab and any other value selects the product tab. SetRefreashList
    /// reads it, and it starts at 0.
    /// </summary>
    private int CurToggleIdx;
    /// <summary>
    /// The values on this line and the next two are captured in OnCreate before the camera is moved
    /// and written back in DestroyContents.
    /// </summary>
    private bool PreBGActive = false;
    private Vector3 PreCameraPos = Vector3.zero;
    private Quaternion PreCameraRotation = Quaternion.identity;
    /// <summary>
    /// The card whose costume list request is in flight. The delegate built in ResponseCostumeList
    /// reads its ResIdx to gather every grade of that character.
    /// </summary>
    private CCharCardInfo SelectCharCardInfo;
    /// <summary>
    /// Holds group 0 followed by group 1 of the table's card lists. SetList relies on this order to
    /// color the first HaveUserCharCardList.Count entries.
    /// </summary>
    private List<UserCharCard> AllUserCharCardList;
    private List<UserCharCard> HaveUserCharCardList;
    /// <summary>
    /// Points at AllUserCharCardList or HaveUserCharCardList itself, not a copy.
    /// </summary>
    private List<UserCharCard> CurUserCharCardList;
    /// <summary>
    /// Sorted by descending OrderIdx. HaveProductsDataList is the subset whose costume belongs to a
    /// character in HaveUserCharCardList, and CurProductsDataList points at one of the two.
    /// </summary>
    private List<Product> ProductsDataList;
    private List<Product> HaveProductsDataList;
    private List<Product> CurProductsDataList;

    public override void OnCreate(string assetName)
    {
        base.OnCreate(assetName);
        UICamera.ignoreAllEvents = false;
        AllowBackKey = true;
        CheckObj.SetActive(false);
        // The pose is captured before the fixed shop pose below overwrites it, so DestroyContents
        // can restore it.
        PreCameraPos = LobbySceneController.Instance.m_MainCameraRoot.transform.localPosition;
        PreCameraRotation = LobbySceneController.Instance.m_MainCameraRoot.transform.localRotation;
        PreBGActive = LobbySceneController.Instance.m_CostumeTransform.gameObject.activeSelf;
        LobbySceneController.Instance.m_CostumeTransform.gameObject.SetActive(false);
        LobbySceneController.Instance.m_MainCameraRoot.transform.localPosition = new Vector3(-3.33f, -53.33f, -5.07f);
        LobbySceneController.Instance.m_MainCameraRoot.transform.localEulerAngles = Vector3.zero;
    }

    public void init(List<Product> productsDatas)
    {
        // The card lists must be built first because RefreashProductList filters products against
        // HaveUserCharCardList.
        RefreashCharList();
        RefreashProductList(productsDatas);
        TabToggleArray[0].Set(true, true);
    }

    public override void CreateContents()
    {
        // Input and the back key stay blocked until ResponseProductList re-enables them.
        if (SingletonGO<ViewControllerMGR>.Instance.IsCallCreateContent)
        {
            UICamera.ignoreAllEvents = true;
            AllowBackKey = false;
            WebRequest.CostumeProductList(ResponseProductList);
        }
    }

    private void ResponseProductList(WebResponse.ResponseData response)
    {
        if (response.Success)
        {
            WebResponseCostumeProductList data = WebResponseCostumeProductList.Create(response);
            init(data.products);
            SetRefreashList();
        }
        // Input is unblocked whether or not the request succeeded.
        UICamera.ignoreAllEvents = false;
        AllowBackKey = true;
    }

    private void RefreashCharList()
    {
        // The returned array holds two groups. Group 0 alone becomes the Have list, and both
        // groups together form the All list.
        List<UserCharCard>[] userCharCardList = SingletonGO<TableMGR>.Instance.GetOneByTypeofUserCharCardList(false);
        // Flags on group 0 are cleared before being recomputed from NewCostumeList.
        for (int i = 0; i < userCharCardList[0].Count; i++)
        {
            userCharCardList[0][i].NewCostume = false;
        }
        // The scene controller's NewCostumeList drives both the badge object and the per-card
        // NewCostume flags.
        if (LobbySceneController.Instance.NewCostumeList.Count > 0)
        {
            NewCostumeObj.SetActive(true);
            List<int> showCostumeCardIdx = new List<int>();
            for (int i = 0; i < LobbySceneController.Instance.NewCostumeList.Count; i++)
            {
                CostumeDataInfo costumeDataInfo = SingletonGO<TableMGR>.Instance.CostumeData.FindFromCostumeIdx(LobbySceneController.Instance.NewCostumeList[i]);
                if (costumeDataInfo == null)
                {
                    continue;
                }
                List<CCharCardInfo> charCardInfoList = SingletonGO<TableMGR>.Instance.CharCardInfoData.FindFromResIdx(costumeDataInfo.EquipChar, true);
                for (int j = 0; j < charCardInfoList.Count; j++)
                {
                    int cardIdx = charCardInfoList[j].CardIdx;
                    // An EquipGrade of -1 adds every card of the character. Otherwise only the
                    // card whose Grade matches is added, and the loop stops there. For example,
                    // with cards at grades 1, 2 and 3 and EquipGrade 2, only the grade-2 card
                    // index is added.
                    if (costumeDataInfo.EquipGrade == -1)
                    {
                        if (!showCostumeCardIdx.Contains(cardIdx))
                        {
                            showCostumeCardIdx.Add(cardIdx);
                        }
                    }
                    else if (charCardInfoList[j].Grade == costumeDataInfo.EquipGrade)
                    {
                        if (!showCostumeCardIdx.Contains(cardIdx))
                        {
                            showCostumeCardIdx.Add(cardIdx);
                        }
                        break;
                    }
                }
            }
            // Collected card indices are matched against CharIdx in both groups, so duplicate
            // CharIdx entries are all flagged.
            for (int i = 0; i < showCostumeCardIdx.Count; i++)
            {
                for (int j = 0; j < userCharCardList[0].Count; j++)
                {
                    if (showCostumeCardIdx[i] == userCharCardList[0][j].CharIdx)
                    {
                        userCharCardList[0][j].NewCostume = true;
                    }
                }
                for (int j = 0; j < userCharCardList[1].Count; j++)
                {
                    if (showCostumeCardIdx[i] == userCharCardList[1][j].CharIdx)
                    {
                        userCharCardList[1][j].NewCostume = true;
                    }
                }
            }
        }
        else
        {
            NewCostumeObj.SetActive(false);
        }
        {
            // The lists are rebuilt fresh, and Cur is reset to All whatever the check state.
            // Callers that need the filter call SetCurList afterwards.
            AllUserCharCardList = new List<UserCharCard>();
            AllUserCharCardList.AddRange(userCharCardList[0]);
            AllUserCharCardList.AddRange(userCharCardList[1]);
            HaveUserCharCardList = new List<UserCharCard>();
            HaveUserCharCardList.AddRange(userCharCardList[0]);
            CurUserCharCardList = AllUserCharCardList;
        }
    }

    private void RefreashProductList(List<Product> productsDatas)
    {
        // Sorts the caller's list in place, and ProductsDataList then refers to that same list.
        productsDatas.Sort(SortProduct);
        ProductsDataList = productsDatas;
        HaveProductsDataList = new List<Product>();
        for (int i = 0; i < ProductsDataList.Count; i++)
        {
            CItemNewInfo itemNewInfo = SingletonGO<TableMGR>.Instance.ItemNewInfoData.FindFromItemIndex(ProductsDataList[i].ItemIdx);
            // The item's ItemVal is used as the costume index. Products whose costume is not found
            // never enter the Have subset.
            CostumeDataInfo costumeDataInfo = SingletonGO<TableMGR>.Instance.CostumeData.FindFromCostumeIdx(itemNewInfo.ItemVal);
            if (costumeDataInfo == null)
            {
                continue;
            }
            List<CCharCardInfo> charCardInfoList = SingletonGO<TableMGR>.Instance.CharCardInfoData.FindFromResIdx(costumeDataInfo.EquipChar, true);
            // A product counts as owned if any card of its costume's character is in
            // HaveUserCharCardList. EquipGrade is not checked here. The inner break follows the
            // add, and the Contains check below ends the outer loop.
            for (int j = 0; j < charCardInfoList.Count; j++)
            {
                for (int k = 0; k < HaveUserCharCardList.Count; k++)
                {
                    if (charCardInfoList[j].CardIdx == HaveUserCharCardList[k].CharIdx)
                    {
                        if (!HaveProductsDataList.Contains(ProductsDataList[i]))
                        {
                            HaveProductsDataList.Add(ProductsDataList[i]);
                            break;
                        }
                    }
                }
                if (HaveProductsDataList.Contains(ProductsDataList[i]))
                {
                    break;
                }
            }
        }
        // Like the card lists, Cur is reset to the unfiltered list.
        CurProductsDataList = ProductsDataList;
    }

    /// <summary>
    /// Orders products by descending OrderIdx. With 5 and 3, A &gt; B returns -1, so 5 comes first.
    /// </summary>
    private int SortProduct(Product productA, Product productB)
    {
        if (productA.OrderIdx < productB.OrderIdx)
        {
            return 1;
        }
        else if (productA.OrderIdx > productB.OrderIdx)
        {
            return -1;
        }
        return 0;
    }

    public void SetCostumeList(List<Product> productsDatas)
    {
        // The delegate captures productsDatas and fills each recycled slot from its seq index.
        // Slot layout is forced to a centered purchase background 240 wide.
        RecycleListScroll.onInitializeItem = delegate (UIItemDisplayInfo go, int seq)
        {
            UICostumePackDisplayInfo info = go as UICostumePackDisplayInfo;
            info.Index = seq;
            info.SetProduct(productsDatas[seq], true);
            info.SetMethod(null, PurchaseItem, false);
            info.ShowObj.SetActive(false);
            info.PurchaseBGSprite.transform.localPosition = new Vector3(0, info.PurchaseBGSprite.transform.localPosition.y, 0);
            info.PurchaseBGSprite.width = 240;
        };
        RecycleListScroll.Init(productsDatas.Count, false);
    }

    private void ShowCharacterCostume(int itemIdx, int actLitmitTime)
    {
        // The item's ItemVal resolves to a costume, and returning early on a missing costume
        // avoids indexing the card list.
        CostumeDataInfo costumeDataInfo = SingletonGO<TableMGR>.Instance.CostumeData.FindFromCostumeIdx(SingletonGO<TableMGR>.Instance.ItemNewInfoData.FindFromItemIndex(itemIdx).ItemVal);
        if(costumeDataInfo == null)
        {
            return;
        }
        List<CCharCardInfo> charCardInfoList = SingletonGO<TableMGR>.Instance.CharCardInfoData.FindFromResIdx(costumeDataInfo.EquipChar, true);
        // A grade of -1 takes the last card in the list. Otherwise it indexes grade minus 1, which
        // assumes grade 1 sits at index 0. For example, EquipGrade 3 takes index 2.
        OnClickCharacterCard(costumeDataInfo.EquipGrade == -1 ? charCardInfoList[charCardInfoList.Count - 1] : charCardInfoList[costumeDataInfo.EquipGrade - 1], 0);
    }

    private void PurchaseItem(Product product)
    {
        Dictionary<string, object> intent = new Dictionary<string, object>();
        // The popup receives the product under the "PakageItemList" key. It is placed three depth
        // steps below this panel, and a purchase attempt is reported to analytics.
        intent.Add("PakageItemList", product);
        UI_CostumePackagePopup popup = SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(Global.AssetBundlePathes.Ui_Prefab_Popup, Global.UI_COSTUMEPACKAGEPOPUP, transform, intent, PakageCallBack, null, false) as UI_CostumePackagePopup;
        popup.SettingDepth(RootView.GetComponent<UIPanel>().depth - 3);
        UnityHelper.MonoSingleton<AnalyticsManager>.Instance.ShopBuyProductTry(product);
    }

    private void PakageCallBack(Dictionary<string, object> dic)
    {
        // Only a result carrying "RemovePakage" triggers a product refetch. A null result or any
        // other result does nothing.
        if (dic != null && dic.ContainsKey("RemovePakage"))
        {
            OnClickCostumeList();
        }
    }

    public void OnClickCostumeList()
    {
        UICamera.ignoreAllEvents = true;
        AllowBackKey = false;
        WebRequest.CostumeProductList(ResponseCostumeProductList);
    }

    /// <summary>
    /// On success, only the product lists are rebuilt. The owned-only filter is reapplied, and the
    /// product list is drawn regardless of the current tab.
    /// </summary>
    private void ResponseCostumeProductList(WebResponse.ResponseData response)
    {
        if (response.Success)
        {
            WebResponseCostumeProductList data = WebResponseCostumeProductList.Create(response);
            RefreashProductList(data.products);
            SetCurList();
            SetCostumeList(CurProductsDataList);
        }
        UICamera.ignoreAllEvents = false;
        AllowBackKey = true;
    }

    public void SetList(List<UserCharCard> characterDisplayInfoList)
    {
        // Captured when SetList runs. The first havecount entries get SetColor(true), which
        // matches the Have prefix of the All list. For example, with havecount 4, seq 0 to 3 are
        // true and later entries are false.
        int havecount = HaveUserCharCardList.Count;
        RecycleListScroll.onInitializeItem = delegate (UIItemDisplayInfo go, int seq)
        {
            UICharacterDisplayInfo info = go as UICharacterDisplayInfo;
            info.Index = seq;
            info.SetDisplay(characterDisplayInfoList[seq].CharIdx, -1, characterDisplayInfoList[seq].CostumeIdx);
            info.SetColor(havecount > seq);
            info.SetCostumeNew(characterDisplayInfoList[seq].NewCostume);
            info.OnInfoMethod = OnClickCharacterCard;
        };
        RecycleListScroll.Init(characterDisplayInfoList.Count, true);
    }

    private void OnClickCharacterCard(CCharCardInfo cCharCardInfo, int level)
    {
        UICamera.ignoreAllEvents = true;
        AllowBackKey = false;
        // Stored because the response handler needs the selected card after the request returns.
        SelectCharCardInfo = cCharCardInfo;
        WebRequest.CostumeList(cCharCardInfo.ResIdx, ResponseCostumeList);
    }

    private void ResponseCostumeList(WebResponse.ResponseData response)
    {
        if (response.Success)
        {
            WebResponseCostumeList data = WebResponseCostumeList.Create(response);
            // Opening the character costume menu is deferred into the scene controller's
            // m_VoidMethod before ChangeWindow is called.
            LobbySceneController.Instance.m_VoidMethod = delegate
            {
                LobbyUI_CharacterCostumeMenu info = SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(Global.AssetBundlePathes.Ui_Prefab_Lobby, Global.LOBBY_UI_CHARACTERCOSTUME_MENU, GameCommon.m_UiCenter, null, CharacterCostumeMenuCallBack, null, false) as LobbyUI_CharacterCostumeMenu;
                List<UserCharCard>[] userCharCardList = SingletonGO<TableMGR>.Instance.GetOneByTypeofUserCharCardList(false);
                // AllUserCharCardList is rebuilt here as a new list. The delegate then collects
                // the user's cards for every grade sharing the selected ResIdx.
                AllUserCharCardList = new List<UserCharCard>();
                AllUserCharCardList.AddRange(userCharCardList[0]);
                AllUserCharCardList.AddRange(userCharCardList[1]);
                List<UserCharCard> infoList = new List<UserCharCard>();
                List<CCharCardInfo> charCardInfoList = SingletonGO<TableMGR>.Instance.GetCharCardInfoByResIdx(SelectCharCardInfo.ResIdx, true);
                for (int i = 0; i < charCardInfoList.Count; i++)
                {
                    for (int j = 0; j < AllUserCharCardList.Count; j++)
                    {
                        if(charCardInfoList[i].CardIdx == AllUserCharCardList[j].CharIdx)
                        {
                            infoList.Add(AllUserCharCardList[j]);
                        }
                    }
                }
                info.Init(infoList, SelectCharCardInfo, data.costumes.current, data.products, null);
            };
            LobbySceneController.Instance.ChangeWindow();
        }
        UICamera.ignoreAllEvents = false;
        AllowBackKey = true;
    }

    private void CharacterCostumeMenuCallBack(Dictionary<string, object> dic)
    {
        // Rebuilds the card lists and their new-costume flags, reapplies the filter, and redraws
        // the current tab. Product lists are left unchanged.
        RefreashCharList();
        SetCurList();
        SetRefreashList();
    }

    public void OnToggleTab(int idx)
    {
        // Both tab toggles call this, so only the toggle being switched on is handled.
        if (UIToggle.current != null && UIToggle.current.value)
        {
            if (idx == 0)
            {
                // The list is emptied with a count of 0 before the prefab and layout are swapped.
                // The character tab uses 2 rows by 10 columns of 190x220 cells with 20 vertical
                // padding.
                RecycleListScroll.Init(0, true);
                RecycleListScroll.SetPrefab(CharCardDisplayInfo);
                RecycleListScroll.m_MaxCreateRow = 2;
                RecycleListScroll.m_MaxCreateCol = 10;
                RecycleListScroll.m_PrefabsHeight = 220;
                RecycleListScroll.m_PrefabsWidth = 190;
                RecycleListScroll.m_PaddingX = 0;
                RecycleListScroll.m_PaddingY = 20;
                RecycleListScroll.m_ScrollView.movement = UIScrollView.Movement.Horizontal;
                RecycleListScroll.m_ScrollView.ResetPosition();
                SetList(CurUserCharCardList);
                // Returns the panel and its clipping to the start of the list after the reset.
                RecycleListScroll.m_Panel.transform.localPosition = Vector3.zero;
                RecycleListScroll.m_Panel.clipOffset = Vector3.zero;
            }
            else
            {
                RecycleListScroll.Init(0, true);
                RecycleListScroll.SetPrefab(CostumeGoodsDisplayInfo);
                // The product tab uses a single row of 310x490 cells.
                RecycleListScroll.m_MaxCreateRow = 1;
                RecycleListScroll.m_MaxCreateCol = 10;
                RecycleListScroll.m_PrefabsHeight = 490;
                RecycleListScroll.m_PrefabsWidth = 310;
                RecycleListScroll.m_PaddingX = 0;
                RecycleListScroll.m_PaddingY = 0;
                RecycleListScroll.m_ScrollView.movement = UIScrollView.Movement.Horizontal;
                RecycleListScroll.m_ScrollView.ResetPosition();
                SetCostumeList(CurProductsDataList);
                RecycleListScroll.OnAllItem();
            }
            CurToggleIdx = idx;
        }
    }

    public void OnClickHaveList()
    {
        // The check object's active state is the owned-only filter flag that SetCurList reads.
        CheckObj.SetActive(!CheckObj.activeSelf);
        SetCurList();
        SetRefreashList();
    }

    private void SetCurList()
    {
        if (CheckObj.activeSelf)
        {
            CurUserCharCardList = HaveUserCharCardList;
            CurProductsDataList = HaveProductsDataList;
        }
        else
        {
            CurUserCharCardList = AllUserCharCardList;
            CurProductsDataList = ProductsDataList;
        }
    }

    private void SetRefreashList()
    {
        if (CurToggleIdx == 0)
        {
            SetList(CurUserCharCardList);
        }
        else
        {
            SetCostumeList(CurProductsDataList);
        }
    }

    protected override void BackButton()
    {
        // Ignored while a request is pending. Any queued window delegate is cleared before
        // ChangeWindow, and then this view is torn down.
        if (AllowBackKey)
        {
            LobbySceneController.Instance.m_VoidMethod = null;
            LobbySceneController.Instance.ChangeWindow();
            DestroyWindow();
        }
    }

    private void DestroyWindow()
    {
        DestroyContents();
        SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this, true);
    }

    public override void DestroyContents()
    {
        // Restores the camera pose and background state saved in OnCreate.
        LobbySceneController.Instance.m_MainCameraRoot.transform.localPosition = PreCameraPos;
        LobbySceneController.Instance.m_MainCameraRoot.transform.localRotation = PreCameraRotation;
        LobbySceneController.Instance.m_CostumeTransform.gameObject.SetActive(PreBGActive);
    }
}
