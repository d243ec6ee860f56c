/*
 * Runs the lobby's illustrated book screen, which lists character cards and oopart items from the
 * game tables and marks which ones the player has registered or currently owns. CreateContents
 * reads the opening intent, loads and pre-sorts both tables, tags each character's strongest
 * stats, sets ownership marks and splits the entries into per-grade lists. It then switches a
 * category toggle, and OnClickToggle asks the server for adventure detail before the response
 * handlers reset the dropdowns and fill the recycled scroll. The dropdown handlers and the
 * owned-only toggle write shared selection indices and call FillterList, which picks the grade,
 * type, stat and sort order and hands the result to one of the two SetList overloads. Tapping a
 * cell opens a detail popup whose reply can close this view, and DestroyContents returns any shop
 * or adventure request to the opener.
 */
using dalmeTra.BlueMarbleM.Client;
using static dalmeTra.BlueMarbleM.Client.Global;
using System.Collections.Generic;
using UnityEngine;

public sealed class LobbyUI_Illustrated_Book : ViewController
{
    /// <summary>
    /// Shop tab a popup asked for. -1 means none, 0 comes from the character menu reply and 1 from
    /// the oopart menu reply. DestroyContents returns it only when it is not -1.
    /// </summary>
    private int m_ShopType = -1;
    /// <summary>
    /// Entries the player currently owns, filled in CreateContents from the inventory slots. Each
    /// table entry is added once, even when several slots hold the same card.
    /// </summary>
    private List<CCharCardInfo> m_CharInfoHavelist = new List<CCharCardInfo>();
    private List<CCharOopartsInfo> m_OopartInfoHavelist = new List<CCharOopartsInfo>();
    /// <summary>
    /// Selected sort row. FillterList raises any value below 1 to 1 for characters.
    /// </summary>
    private int m_SortIndex = 1;

    /// <summary>
    /// Category tabs. CreateContents turns on index 0 for Category 0 and index 1 for Category 1.
    /// </summary>
    public List<UIToggle> m_ToggleList;
    public UIRecycleListScroll m_RecycleScroll;
    public UILabel m_CountLabel;

    /// <summary>
    /// SettingType shows index 3 for characters and hides it for ooparts.
    /// </summary>
    public List<GameObject> m_ButtonList;
    /// <summary>
    /// Dropdown panels opened by OnClickBatch. Entry 4 is shown alongside whichever one opens and
    /// is hidden again by OnClickBatchBG.
    /// </summary>
    public List<GameObject> m_BatchList;
    /// <summary>
    /// Objects that SettingType hides for characters and shows for ooparts.
    /// </summary>
    public List<GameObject> m_SortTypeOnoff;

    /// <summary>
    /// Background whose height SettingType sets to 40 per visible sort row.
    /// </summary>
    public UISprite m_SortBG;
    /// <summary>
    /// Every dropdown label list has the same layout: slot 0 is the header that shows the current
    /// choice, and slot N + 1 is the row for choice N. This is why each highlight, marker and
    /// header lookup adds 1 to the stored index.
    /// </summary>
    public List<UILabel> m_BatchGradeLabelList;
    public List<UILabel> m_BatchGradeViewLabelList;
    public List<UILabel> m_BatchCharLabelList;
    public List<UILabel> m_BatchStatLabelList;
    public UILabel m_BatchHaveLabel;

    /// <summary>
    /// Markers moved to the y position of the selected row in each dropdown.
    /// </summary>
    public Transform m_BatchGradeTrans;
    public Transform m_BatchGradeViewTrans;
    public Transform m_BatchCharTrans;
    public Transform m_BatchStatTrans;

    /// <summary>
    /// Shown category. SettingType and FillterList compare it with the Constants.IllustratedBook
    /// values, and OnClickToggle compares it with the toggle Tag.
    /// </summary>
    private int m_Category;

    /// <summary>
    /// Full table lists and their per-grade buckets, built by SetInfo. FillterList picks between
    /// these and the Have buckets by m_IsHave.
    /// </summary>
    private List<CCharCardInfo> m_CharInfolist;
    private List<CCharCardInfo> m_CharGradeSSlist;
    private List<CCharCardInfo> m_CharGradeSlist;
    private List<CCharCardInfo> m_CharGradeAlist;
    private List<CCharCardInfo> m_CharGradeBlist;
    private List<CCharCardInfo> m_CharGradeClist;

    /// <summary>
    /// Per-grade buckets of the owned list only, built by SetInfo from m_CharInfoHavelist.
    /// </summary>
    private List<CCharCardInfo> m_CharGradeSSHavelist;
    private List<CCharCardInfo> m_CharGradeSHavelist;
    private List<CCharCardInfo> m_CharGradeAHavelist;
    private List<CCharCardInfo> m_CharGradeBHavelist;
    private List<CCharCardInfo> m_CharGradeCHavelist;

    /// <summary>
    /// Oopart buckets hold the grade one step below their name: SetInfo fills m_OopartGradeSSlist
    /// with OopartsGrade.SSS, m_OopartGradeSlist with SS, m_OopartGradeAlist with S, and so on
    /// down.
    /// </summary>
    private List<CCharOopartsInfo> m_OopartInfolist;
    private List<CCharOopartsInfo> m_OopartGradeSSlist;
    private List<CCharOopartsInfo> m_OopartGradeSlist;
    private List<CCharOopartsInfo> m_OopartGradeAlist;
    private List<CCharOopartsInfo> m_OopartGradeBlist;
    private List<CCharOopartsInfo> m_OopartGradeClist;

    private List<CCharOopartsInfo> m_OopartGradeSSHavelist;
    private List<CCharOopartsInfo> m_OopartGradeSHavelist;
    private List<CCharOopartsInfo> m_OopartGradeAHavelist;
    private List<CCharOopartsInfo> m_OopartGradeBHavelist;
    private List<CCharOopartsInfo> m_OopartGradeCHavelist;

    /// <summary>
    /// Dropdown panel last opened by OnClickBatch. OnClickBatchBG hides it, so an open has to come
    /// first.
    /// </summary>
    private GameObject m_CurrentBatch;
    /// <summary>
    /// Current grade-bucket, item-type and stat filter choices. A stat index of 0 means no stat
    /// filter.
    /// </summary>
    private int m_GradeIndex = 0;
    private int m_ItemIndex = 0;
    private int m_StatIndex = 0;

    /// <summary>
    /// Stage index and type handed back by a popup. An index of 0 means none, and DestroyContents
    /// then skips both values.
    /// </summary>
    private int m_AdventureIdx = 0;
    private int m_AdventureType = 0;

    /// <summary>
    /// When true, the lists are built from owned entries instead of the whole table.
    /// </summary>
    private bool m_IsHave = false;
    /// <summary>
    /// Sets a fixed label in the grade dropdown. It also places the lobby top menu two depth steps
    /// below this view's panel, the same offset that OnResume and both popup openers use.
    /// </summary>
    private void Start()
    {
        m_BatchGradeViewLabelList[1].text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 413);
        LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(RootView.GetComponent<UIPanel>().depth - 2);
    }

    /// <summary>
    /// Reads the opening intent. Category picks the first tab. Ownership marks, owned lists and
    /// buckets are built only when the intent also carries OopartList, and that branch reads
    /// CharList as well.
    /// </summary>
    public override void CreateContents()
    {
        AllowBackKey = true;

        if (Intent != null)
        {
            if (Intent.ContainsKey("Category"))
            {
                // The unboxing cast needs the intent value to be a boxed int.
                m_Category = (int)Intent["Category"];

                // Character cards whose Type is 3 are left out. The list is pre-sorted with the
                // same comparator the default GradeUp choice uses.
                m_CharInfolist = SingletonGO<TableMGR>.Instance.CharCardInfoData.GetValueAsInfoBase().FindAll(item => item.Type != 3);
                m_CharInfolist.Sort(CharGradeUp);

                // Oopart entries of the three Product types are left out; the rest are pre-sorted
                // with the default oopart comparator.
                m_OopartInfolist = SingletonGO<TableMGR>.Instance.CharOopartsInfoData.GetOopartInfo().FindAll(item => (item.Type != (int)Constants.OopartsType.ProductA && item.Type != (int)Constants.OopartsType.ProductB && item.Type != (int)Constants.OopartsType.ProductC));
                m_OopartInfolist.Sort(OopartGradeUp);

                // Stat tags must exist before CharStat can filter on them.
                SetStatType();

                if (Intent.ContainsKey("OopartList"))
                {
                    List<WebResponseIllustrateHaveList.bookcharsinfo> HaveCharList = Intent["CharList"] as List<WebResponseIllustrateHaveList.bookcharsinfo>;

                    // Marks each table card listed in the server's book reply with 1. The nested
                    // scans cost table size times reply size.
                    for (int i = 0; i < HaveCharList.Count; i++)
                    {
                        for (int j = 0; j < m_CharInfolist.Count; j++)
                        {
                            if (HaveCharList[i].CharIdx == m_CharInfolist[j].CardIdx)
                            {
                                m_CharInfolist[j].IllustrateUsed = 1;
                            }
                        }
                    }

                    OwnCharacterInven charInven = SingletonGO<UserAccount>.Instance.m_OwnCharacterInventory;
                    List<UserCharCard> HaveGetCardList = charInven.Slot;

                    // Cards found in the inventory get 2, which overwrites any 1 from the book
                    // reply. An owned card therefore ends with 2 whatever the reply said.
                    for (int i = 0; i < HaveGetCardList.Count; i++)
                    {
                        for (int j = 0; j < m_CharInfolist.Count; j++)
                        {
                            if (m_CharInfolist[j].CardIdx == HaveGetCardList[i].CharIdx)
                            {
                                m_CharInfolist[j].IllustrateUsed = 2;
                                // The Contains check stops duplicates when several inventory slots
                                // hold the same card.
                                if (!m_CharInfoHavelist.Contains(m_CharInfolist[j]))
                                {
                                    m_CharInfoHavelist.Add(m_CharInfolist[j]);
                                }
                            }
                        }
                    }

                    List<WebResponseIllustrateHaveList.bookopartsinfo> HaveOopartList = Intent["OopartList"] as List<WebResponseIllustrateHaveList.bookopartsinfo>;

                    for (int i = 0; i < HaveOopartList.Count; i++)
                    {
                        for (int j = 0; j < m_OopartInfolist.Count; j++)
                        {
                            if (HaveOopartList[i].OpartIdx == m_OopartInfolist[j].Idx)
                            {
                                m_OopartInfolist[j].IllustrateUsed = 1;
                            }
                        }
                    }

                    // Loops over a copy of the inventory slot list rather than the Slot list
                    // itself.
                    List<Oopart> havelist = new List<Oopart>(SingletonGO<UserAccount>.Instance.OopartsInven.Slot);

                    for (int i = 0; i < havelist.Count; i++)
                    {
                        for (int j = 0; j < m_OopartInfolist.Count; j++)
                        {
                            if (m_OopartInfolist[j].Idx == havelist[i].OpartIdx)
                            {
                                m_OopartInfolist[j].IllustrateUsed = 2;
                                if (!m_OopartInfoHavelist.Contains(m_OopartInfolist[j]))
                                {
                                    m_OopartInfoHavelist.Add(m_OopartInfolist[j]);
                                }
                            }
                        }
                    }

                    // Buckets are built only after the marks and owned lists are complete. They
                    // are FindAll snapshots, so later additions to the source lists would not
                    // reach them.
                    SetInfo();
                }

                // Sets m_Category to the other tab before turning a toggle on. OnClickToggle acts
                // only when m_Category differs from its Tag, so if the toggle's change event
                // reaches it, the requested tab loads through the normal request path. Category
                // values other than 0 and 1 change nothing here.
                switch (m_Category)
                {
                    case 0:
                        m_Category = 1;
                        m_SortIndex = 1;
                        m_ToggleList[0].value = true;
                        break;
                    case 1:
                        m_Category = 0;
                        m_SortIndex = 0;
                        m_ToggleList[0].value = false;
                        m_ToggleList[1].value = true;
                        break;
                }

                // Puts the sort marker on row m_SortIndex + 1, using the value set just above.
                m_BatchGradeTrans.localPosition = new Vector2(m_BatchGradeTrans.localPosition.x, m_BatchGradeLabelList[m_SortIndex + 1].transform.localPosition.y);
            }
            // Drops the intent once it has been read.
            Intent = null;
        }
    }

    /// <summary>
    /// Tags the strongest stats of each character. Max is the largest of the six *_Max values, and
    /// every stat equal to it gets a 1 in StatType, so ties tag several stats. Example: ControlUP
    /// 5, Lucky 5 and the rest 3 give Max 5 and tag both ControlUP and Lucky. Max starts at 0, so a
    /// card whose six values are all 0 gets all six tagged.
    /// </summary>
    private void SetStatType()
    {
        for (int i = 0; i < m_CharInfolist.Count; i++)
        {
            int Max = 0;
            if (m_CharInfolist[i].StatDiceControlUP_Max > Max)
            {
                Max = m_CharInfolist[i].StatDiceControlUP_Max;
            }
            if (m_CharInfolist[i].StatDiceLucky_Max > Max)
            {
                Max = m_CharInfolist[i].StatDiceLucky_Max;
            }
            if (m_CharInfolist[i].StatStartMoneyUP_Max > Max)
            {
                Max = m_CharInfolist[i].StatStartMoneyUP_Max;
            }
            if (m_CharInfolist[i].StatTollCostDC_Max > Max)
            {
                Max = m_CharInfolist[i].StatTollCostDC_Max;
            }
            if (m_CharInfolist[i].StatBuildCostDC_Max > Max)
            {
                Max = m_CharInfolist[i].StatBuildCostDC_Max;
            }
            if (m_CharInfolist[i].StatTakeOverDC_Max > Max)
            {
                Max = m_CharInfolist[i].StatTakeOverDC_Max;
            }

            // The seven-slot array is created only when missing. Existing tags are kept, and this
            // method only ever sets slots to 1.
            if (m_CharInfolist[i].StatType == null)
            {
                m_CharInfolist[i].StatType = new int[7];
            }

            if (m_CharInfolist[i].StatDiceControlUP_Max == Max)
            {
                m_CharInfolist[i].StatType[(int)Constants.StatType.StatDiceControlUP] = 1;
            }
            if (m_CharInfolist[i].StatDiceLucky_Max == Max)
            {
                m_CharInfolist[i].StatType[(int)Constants.StatType.StatDiceLucky] = 1;
            }
            if (m_CharInfolist[i].StatStartMoneyUP_Max == Max)
            {
                m_CharInfolist[i].StatType[(int)Constants.StatType.StatStartMoneyUP] = 1;
            }
            if (m_CharInfolist[i].StatTollCostDC_Max == Max)
            {
                m_CharInfolist[i].StatType[(int)Constants.StatType.StatTollCostDC] = 1;
            }
            if (m_CharInfolist[i].StatBuildCostDC_Max == Max)
            {
                m_CharInfolist[i].StatType[(int)Constants.StatType.StatBuildCostDC] = 1;
            }
            if (m_CharInfolist[i].StatTakeOverDC_Max == Max)
            {
                m_CharInfolist[i].StatType[(int)Constants.StatType.StatTakeOverDC] = 1;
            }
        }
    }

    /// <summary>
    /// Splits the full and owned lists into per-grade lists with FindAll. Each result is a new list
    /// holding the same entry objects, so sorting a bucket leaves the source order alone, while
    /// IllustrateUsed changes show everywhere. An entry whose grade matches none of the five values
    /// appears only in the Total view.
    /// </summary>
    private void SetInfo()
    {
        m_CharGradeSSlist = m_CharInfolist.FindAll(item => item.Grade == (int)Constants.CharGrade.SSS);
        m_CharGradeSlist = m_CharInfolist.FindAll(item => item.Grade == (int)Constants.CharGrade.S);
        m_CharGradeAlist = m_CharInfolist.FindAll(item => item.Grade == (int)Constants.CharGrade.A);
        m_CharGradeBlist = m_CharInfolist.FindAll(item => item.Grade == (int)Constants.CharGrade.B);
        m_CharGradeClist = m_CharInfolist.FindAll(item => item.Grade == (int)Constants.CharGrade.C);

        m_CharGradeSSHavelist = m_CharInfoHavelist.FindAll(item => item.Grade == (int)Constants.CharGrade.SSS);
        m_CharGradeSHavelist = m_CharInfoHavelist.FindAll(item => item.Grade == (int)Constants.CharGrade.S);
        m_CharGradeAHavelist = m_CharInfoHavelist.FindAll(item => item.Grade == (int)Constants.CharGrade.A);
        m_CharGradeBHavelist = m_CharInfoHavelist.FindAll(item => item.Grade == (int)Constants.CharGrade.B);
        m_CharGradeCHavelist = m_CharInfoHavelist.FindAll(item => item.Grade == (int)Constants.CharGrade.C);

        m_OopartGradeSSlist = m_OopartInfolist.FindAll(item => item.grade == (int)Constants.OopartsGrade.SSS);
        m_OopartGradeSlist = m_OopartInfolist.FindAll(item => item.grade == (int)Constants.OopartsGrade.SS);
        m_OopartGradeAlist = m_OopartInfolist.FindAll(item => item.grade == (int)Constants.OopartsGrade.S);
        m_OopartGradeBlist = m_OopartInfolist.FindAll(item => item.grade == (int)Constants.OopartsGrade.A);
        m_OopartGradeClist = m_OopartInfolist.FindAll(item => item.grade == (int)Constants.OopartsGrade.B);

        m_OopartGradeSSHavelist = m_OopartInfoHavelist.FindAll(item => item.grade == (int)Constants.OopartsGrade.SSS);
        m_OopartGradeSHavelist = m_OopartInfoHavelist.FindAll(item => item.grade == (int)Constants.OopartsGrade.SS);
        m_OopartGradeAHavelist = m_OopartInfoHavelist.FindAll(item => item.grade == (int)Constants.OopartsGrade.S);
        m_OopartGradeBHavelist = m_OopartInfoHavelist.FindAll(item => item.grade == (int)Constants.OopartsGrade.A);
        m_OopartGradeCHavelist = m_OopartInfoHavelist.FindAll(item => item.grade == (int)Constants.OopartsGrade.B);
    }

    /// <summary>
    /// Builds the reply the opener receives. It holds go_shop_Type when a popup asked for a shop,
    /// and AdventureIdx and AdventureType when it asked for a stage; otherwise the dictionary is
    /// empty.
    /// </summary>
    public override void DestroyContents()
    {
        Dictionary<string, object> IntentValues = new Dictionary<string, object>();

        if (m_ShopType != -1)
        {
            IntentValues.Add("go_shop_Type", m_ShopType);
        }

        if (m_AdventureIdx != 0)
        {
            IntentValues.Add("AdventureIdx", m_AdventureIdx);
            IntentValues.Add("AdventureType", m_AdventureType);
        }


        IntentReturn = IntentValues;
    }

    /// <summary>
    /// Re-applies the top menu depth when this view comes back to the front, because the popups
    /// opened from here also set it.
    /// </summary>
    public override void OnResume()
    {
        LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(RootView.GetComponent<UIPanel>().depth - 2);
    }

    /// <summary>
    /// AllowBackKey is false while a tab request is pending. Until a response handler sets it
    /// again, both back-key presses and the close requests from CallBackPopUp are ignored.
    /// </summary>
    protected override void BackButton()
    {
        if (AllowBackKey)
        {
            SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this);
        }
    }

    /// <summary>
    /// Rebinds the recycled scroll to ItemList. The delegate runs for each cell the scroll fills,
    /// with seq indexing ItemList, and it keeps a reference to the list, so the list must keep at
    /// least the Count passed to Init while shown.
    /// </summary>
    private void SetList(List<CCharCardInfo> ItemList)
    {
        UIRecycleListScroll.OnInitializeItem a = delegate (UIItemDisplayInfo go, int seq)
        {
            UIMailItemDisplayInfo Display = go as UIMailItemDisplayInfo;

            int Grade = ItemList[seq].Grade;
            int Have = ItemList[seq].IllustrateUsed;

            Display.Index = seq;

            // Cells are shared with the oopart layout, so every widget that layout toggles is set
            // back here.
            Display.gradeSprite.gameObject.SetActive(true);
            Display.levelLabel.gameObject.SetActive(true);
            Display.iconTexture.gameObject.SetActive(true);
            Display.SenderIcon.gameObject.SetActive(false);
            Display.MailInfo.gameObject.SetActive(false);
            Display.ItemGradeChar.gameObject.SetActive(false);
            Display.CollaboSprite.gameObject.SetActive(false);

            // Sprite names are a prefix plus the lowercased grade text. For example, a converter
            // result of "SS" gives "grade_ss".
            Display.gradeSprite.spriteName = "grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(Grade).ToLower();
            Display.gradeSpriteLine.spriteName = "img_character_frame_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(Grade).ToLower();
            Display.gradeSpriteBg.spriteName = "img_character_bg_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(Grade).ToLower();

            // The level label shows the grade's maximum level from the growth table.
            CCharGrowupInfo info = SingletonGO<TableMGR>.Instance.GetCharGrowupInfoByGrade(Grade);
            Display.levelLabel.text = "Lv." + info.MaxLevel.ToString();

            // If no CCharInfo matches ResIdx, the name stays as the recycled cell last showed it.
            CCharInfo jwdata = SingletonGO<TableMGR>.Instance.GetCharInfoByResIdx(ItemList[seq].ResIdx);
            if (jwdata != null)
            {
                Display.nameLabel.text = SingletonGO<StrMGR>.Instance.GetString(jwdata.CharNameStrIdx);
            }

            CostumeDataInfo mentocosdata = SingletonGO<TableMGR>.Instance.CostumeData.FindFromCostumeIdx(ItemList[seq].CostumeIdx);
            if (mentocosdata != null)
            {
                string name = SingletonGO<TableMGR>.Instance.ResCostumeData.FindCharIconStrFromResCostumeIdxnGrade(mentocosdata.CostumeResIdx, (GradeIdx)mentocosdata.EquipGrade, mentocosdata.EquipType, (GradeIdx)ItemList[seq].Grade);

                // The icon arrives asynchronously and is written to the Display captured by this
                // call. Without a costume row, the previous icon stays.
                ComUtils.AssetBundles.LoadAssetAsyncCharacterIcon(name, (Texture asset) =>
                {
                    Display.iconTexture.mainTexture = asset;
                });

            }

            // spriteSelect stays hidden for characters in every ownership state.
            Display.spriteSelect.gameObject.SetActive(false);

            // An IllustrateUsed value that matches no case leaves the colours and wear sprite as
            // the recycled cell last had them.
            switch (Have)
            {
                case (int)Constants.IllustratedBookHave.NoHave:
                    Display.iconTexture.color = Color.gray;
                    Display.gradeSprite.color = Color.gray;
                    Display.gradeSpriteBg.color = Color.gray;
                    Display.gradeSpriteLine.color = Color.gray;
                    Display.nameLabel.color = Color.gray;
                    // Colour multiplication is per channel. Gray (0.5, 0.5, 0.5, 1) times the gold
                    // (254, 192, 68)/255 gives about (0.50, 0.38, 0.13, 1), a dimmed gold.
                    Display.levelLabel.color = Color.gray * new Color(254f / 255f, 192f / 255f, 68f / 255f);
                    Display.wearSprite.gameObject.SetActive(false);
                    break;
                case (int)Constants.IllustratedBookHave.Have:
                    Display.iconTexture.color = Color.white;
                    Display.gradeSprite.color = Color.white;
                    Display.gradeSpriteBg.color = Color.white;
                    Display.gradeSpriteLine.color = Color.white;
                    Display.nameLabel.color = Color.white;
                    Display.levelLabel.color = new Color(254f / 255f, 192f / 255f, 68f / 255f);
                    Display.wearSprite.gameObject.SetActive(false);
                    break;
                case (int)Constants.IllustratedBookHave.Wearing:
                    Display.iconTexture.color = Color.white;
                    Display.gradeSprite.color = Color.white;
                    Display.gradeSpriteBg.color = Color.white;
                    Display.gradeSpriteLine.color = Color.white;
                    Display.nameLabel.color = Color.white;
                    Display.levelLabel.color = new Color(254f / 255f, 192f / 255f, 68f / 255f);
                    Display.wearSprite.gameObject.SetActive(true);
                    Display.wearLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 417);
                    break;
            }

            // NGUI binds this click by method name, so renaming OnClickCharacterDetailInfo breaks
            // it with no compile error. parameters[0] carries this cell's entry as the single
            // argument.
            EventDelegate eventDelegate = new EventDelegate(this, "OnClickCharacterDetailInfo");
            EventDelegate.Parameter param = new EventDelegate.Parameter();

            param.value = ItemList[seq];
            param.expectedType = typeof(CCharCardInfo);
            eventDelegate.parameters[0] = param;

            // Clearing first keeps a recycled cell from also firing the handler of an entry it
            // showed before.
            Display.uiEventTrigger.onClick.Clear();
            Display.uiEventTrigger.onClick.Add(eventDelegate);
        };
        m_RecycleScroll.onInitializeItem = a;
        m_RecycleScroll.Init(ItemList.Count, true);
    }

    /// <summary>
    /// Binds the recycled scroll to oopart entries in the same way, reusing the mail-style widgets:
    /// SenderIcon shows the icon, MailInfo the enhance label and ItemGradeChar the grade.
    /// </summary>
    private void SetList(List<CCharOopartsInfo> ItemList)
    {
        UIRecycleListScroll.OnInitializeItem a = delegate (UIItemDisplayInfo go, int seq)
        {
            UIMailItemDisplayInfo Display = go as UIMailItemDisplayInfo;

            int Idx = ItemList[seq].Idx;
            int Grade = ItemList[seq].grade;
            int Have = ItemList[seq].IllustrateUsed;

            Display.Index = seq;

            Display.gradeSprite.gameObject.SetActive(false);
            Display.levelLabel.gameObject.SetActive(false);
            Display.iconTexture.gameObject.SetActive(false);
            Display.SenderIcon.gameObject.SetActive(true);
            Display.MailInfo.gameObject.SetActive(true);
            Display.ItemGradeChar.gameObject.SetActive(true);

            Display.nameLabel.text = SingletonGO<StrMGR>.Instance.GetString(ItemList[seq].NameStrIdx);

            Display.ItemGradeChar.spriteName = "oopart_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(Grade).ToLower();
            Display.gradeSpriteBg.spriteName = "img_ooparts_back_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(Grade).ToLower();
            Display.gradeSpriteLine.spriteName = "img_ooparts_frame_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(Grade).ToLower();

            //Oopart Icon
            CCharOopartsResourceInfo data = SingletonGO<TableMGR>.Instance.GetOopartsResourceInfoByResIdx(ItemList[seq].ResIdx);
            if (data != null)
            {
                // Loaded synchronously, unlike the character icon. Without a resource row, the
                // previous icon stays.
                Display.SenderIcon.mainTexture = ComUtils.AssetBundles.GetOpartsIcon<Texture>(data.IconSpriteName);
            }

            // Only Collabo-type ooparts show the collabo sprite; every other type hides it, so
            // recycled cells never keep it by mistake.
            if (ItemList[seq].Type == (int)Constants.OopartsType.Collabo)
            {
                Display.CollaboSprite.gameObject.SetActive(true);
            }
            else
            {
                Display.CollaboSprite.gameObject.SetActive(false);
            }

            // Frame and name are reset to white first. Only the icon, the enhance label and the
            // overlays vary by ownership below.
            Display.gradeSprite.color = Color.white;
            Display.gradeSpriteBg.color = Color.white;
            Display.gradeSpriteLine.color = Color.white;
            Display.nameLabel.color = Color.white;

            switch (Have)
            {
                case (int)Constants.IllustratedBookHave.NoHave:
                    Display.SenderIcon.color = Color.gray;
                    // The enhance label takes its grade colour from ComUtils, and unowned entries
                    // multiply it by gray, halving each channel. spriteSelect appears only for
                    // unowned entries.
                    Display.MailInfo.color = Color.gray * ComUtils.OopartsGradeColorConverter(Grade);
                    Display.spriteSelect.gameObject.SetActive(true);
                    Display.wearSprite.gameObject.SetActive(false);
                    break;
                case (int)Constants.IllustratedBookHave.Have:
                    Display.SenderIcon.color = Color.white;
                    Display.MailInfo.color = ComUtils.OopartsGradeColorConverter(Grade);
                    Display.wearSprite.gameObject.SetActive(false);
                    Display.spriteSelect.gameObject.SetActive(false);
                    break;
                case (int)Constants.IllustratedBookHave.Wearing:
                    Display.SenderIcon.color = Color.white;
                    Display.MailInfo.color = ComUtils.OopartsGradeColorConverter(Grade);
                    Display.spriteSelect.gameObject.SetActive(false);
                    Display.wearSprite.gameObject.SetActive(true);
                    Display.wearLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 417);
                    break;
            }

            // Shows the grade's maximum enhancement; for example, MaxEnhance 10 gives "+10".
            CCharOopartsGrowupInfo info = SingletonGO<TableMGR>.Instance.GetCharOopartsGrowupInfoByGrade(Grade);
            Display.MailInfo.text = "+" + info.MaxEnhance.ToString();

            // Bound by name like the character cell, so renaming OnOopartObjectDetailListClick
            // breaks the click silently.
            EventDelegate eventDelegate = new EventDelegate(this, "OnOopartObjectDetailListClick");
            EventDelegate.Parameter param = new EventDelegate.Parameter();

            param.value = ItemList[seq];
            param.expectedType = typeof(CCharOopartsInfo);
            eventDelegate.parameters[0] = param;

            Display.uiEventTrigger.onClick.Clear();
            Display.uiEventTrigger.onClick.Add(eventDelegate);
        };
        m_RecycleScroll.onInitializeItem = a;
        m_RecycleScroll.Init(ItemList.Count, true);
    }

    /// <summary>
    /// Opens the character detail popup as a child of this view, passing the entry and the top menu
    /// depth. Its reply goes to CallBackPopUp.
    /// </summary>
    private void OnClickCharacterDetailInfo(CCharCardInfo CharInfo)
    {
        Dictionary<string, object> CharDetailInfoValues = new Dictionary<string, object>();
        CharDetailInfoValues.Add("CharInfo", CharInfo);
        CharDetailInfoValues.Add("topmenudepth", RootView.GetComponent<UIPanel>().depth - 2);
        SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(AssetBundlePathes.Ui_Prefab_Lobby, "panel(lobby_ui_illustrated_book_popup)", transform, CharDetailInfoValues, new OnIntentCallBack(CallBackPopUp));

        LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(RootView.GetComponent<UIPanel>().depth - 2);

    }

    /// <summary>
    /// Opens the oopart detail popup with the entry and the depth. Its reply also goes to
    /// CallBackPopUp.
    /// </summary>
    private void OnOopartObjectDetailListClick(CCharOopartsInfo OopartInfo)
    {
        Dictionary<string, object> OopartBaseInfoValues = new Dictionary<string, object>();

        OopartBaseInfoValues.Add("OopartInfo", OopartInfo);
        OopartBaseInfoValues.Add("topmenudepth", RootView.GetComponent<UIPanel>().depth - 2);
        SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(AssetBundlePathes.Ui_Prefab_Lobby, "panel(lobby_ui_character_menu_ooparts_detail_info_popup)", transform, OopartBaseInfoValues, new OnIntentCallBack(CallBackPopUp));

        LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(RootView.GetComponent<UIPanel>().depth - 2);
    }

    /// <summary>
    /// Handles a popup's reply. Only the first matching key is acted on, in the order character
    /// shop, oopart shop, adventure, and a shop flag of false does nothing. Each accepted request
    /// records what DestroyContents will return, then closes this view through BackButton.
    /// </summary>
    void CallBackPopUp(Dictionary<string, object> dic)
    {

        if (dic != null)
        {
            if (dic.ContainsKey("go_shop_charmenu"))
            {
                bool GoShop = (bool)dic["go_shop_charmenu"];

                if (GoShop)
                {
                    m_ShopType = 0;
                    BackButton();
                }
            }
            else if (dic.ContainsKey("go_shop_Oopartsmenu"))
            {
                bool GoShop = (bool)dic["go_shop_Oopartsmenu"];

                if (GoShop)
                {
                    m_ShopType = 1;
                    BackButton();
                }
            }
            else if (dic.ContainsKey("return_adventure_direct_oopartsCompose"))
            {
                // The adventure reply must also carry return_adventure_Go_StageIdx and
                // return_adventure_Go_StageType as ints, next to the key that is checked.
                m_AdventureIdx = (int)dic["return_adventure_Go_StageIdx"];
                m_AdventureType = (int)dic["return_adventure_Go_StageType"];

                BackButton();
            }
        }

    }

    /// <summary>
    /// Acts only when the tapped tab differs from the shown category and the firing toggle is now
    /// on, so the off event of the tab being left is ignored. Before the request it blocks all UI
    /// input and the back key and sets m_Category, so a second tap cannot start another request.
    /// </summary>
    public void OnClickToggle(int Tag)
    {
        if (m_Category != Tag)
        {
            if (UIToggle.current.value == true)
            {
                switch (Tag)
                {
                    case 0:
                        UICamera.ignoreAllEvents = true;
                        AllowBackKey = false;
                        m_Category = Tag;
                        // Character and oopart tabs request adventure detail with arguments 1 and
                        // 2; each routes to its own response handler.
                        WebRequest.UserAdventureDetail(1, ResponseUserCharAdventureDetail);
                        break;
                    case 1:
                        UICamera.ignoreAllEvents = true;
                        AllowBackKey = false;
                        m_Category = Tag;
                        WebRequest.UserAdventureDetail(2, ResponseUserOopartsAdventureDetail);
                        break;

                }
            }
        }
    }

    /// <summary>
    /// On success, resets every dropdown for the character tab and shows the full or owned list in
    /// its stored order, with no filters applied. The count label reads owned/total; for example,
    /// 12 owned of 80 gives "12/80".
    /// </summary>
    private void ResponseUserCharAdventureDetail(WebResponse.ResponseData response)
    {
        if (response.Success == true)
        {
            SettingType(m_Category);

            if (m_IsHave == true)
            {
                SetList(m_CharInfoHavelist);
            }
            else
            {
                SetList(m_CharInfolist);
            }

            m_BatchHaveLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 438);
            m_CountLabel.text = string.Format("{0}/{1}", m_CharInfoHavelist.Count, m_CharInfolist.Count);
            UnityHelper.MonoSingleton<AnalyticsManager>.Instance.EnterGuideBookCharacter();
        }

        // Runs whether or not the request succeeded, unlocking input and the back key.
        UICamera.ignoreAllEvents = false;
        AllowBackKey = true;
    }

    /// <summary>
    /// Oopart counterpart of the character response: resets the dropdowns, shows the full or owned
    /// oopart list and sets the owned/total count.
    /// </summary>
    private void ResponseUserOopartsAdventureDetail(WebResponse.ResponseData response)
    {
        if (response.Success == true)
        {
            SettingType(m_Category);

            if (m_IsHave == true)
            {
                SetList(m_OopartInfoHavelist);
            }
            else
            {
                SetList(m_OopartInfolist);
            }

            m_BatchHaveLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 439);
            m_CountLabel.text = string.Format("{0}/{1}", m_OopartInfoHavelist.Count, m_OopartInfolist.Count);
            UnityHelper.MonoSingleton<AnalyticsManager>.Instance.EnterGuideBookOparts();
        }

        // Unlocks input and the back key on failure as well.
        UICamera.ignoreAllEvents = false;
        AllowBackKey = true;
    }

    /// <summary>
    /// Resets the dropdowns to defaults for the given tab. Each default is highlighted by first
    /// clearing the old highlight at the stored index + 1, then highlighting the default row, then
    /// storing the default index. The clear has to come first because it reads the previous index.
    /// </summary>
    private void SettingType(int Tag)
    {
        switch (Tag)
        {
            case (int)Constants.IllustratedBook.Character:
                m_ButtonList[3].gameObject.SetActive(true);

                for (int i = 0; i < m_SortTypeOnoff.Count; i++)
                {
                    m_SortTypeOnoff[i].gameObject.SetActive(false);
                }

                // Height is 40 per row, and characters show one row fewer than ooparts, which have
                // the extra Kind row. Example: eight labels give 240 here and 280 for ooparts.
                m_SortBG.height = (m_BatchGradeLabelList.Count - 2) * 40;
                m_BatchGradeLabelList[0].text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 60);
                m_BatchGradeLabelList[(int)Constants.IllustratedBookSortChar.GradeUp + 1].text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 60);      //등급순
                m_BatchGradeLabelList[(int)Constants.IllustratedBookSortChar.GradeDown + 1].text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 61);    //등급순
                m_BatchGradeLabelList[(int)Constants.IllustratedBookSortChar.NameUp + 1].text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 414);     //이름순
                m_BatchGradeLabelList[(int)Constants.IllustratedBookSortChar.NameDown + 1].text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 415);   //이름순
                m_BatchGradeLabelList[m_SortIndex + 1].gradientBottom = Color.white;
                m_BatchGradeLabelList[(int)Constants.IllustratedBookSortChar.GradeUp + 1].gradientBottom = ComUtils.SelectedSortType_LabelColor();

                m_SortIndex = (int)Constants.IllustratedBookSortChar.GradeUp;
                #region Char Grade Type
                m_BatchGradeViewLabelList[(int)Constants.SortTypeChar.Total].text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 418);  //전체 등급

                // The letter shown for each character grade bucket comes from these format
                // arguments, not from the enum names.
                m_BatchGradeViewLabelList[(int)Constants.SortTypeChar.SSSGrade + 1].text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 420), "SS");
                m_BatchGradeViewLabelList[(int)Constants.SortTypeChar.SSGrade + 1].text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 420), "S");
                m_BatchGradeViewLabelList[(int)Constants.SortTypeChar.SGrade + 1].text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 420), "A");
                m_BatchGradeViewLabelList[(int)Constants.SortTypeChar.AGrade + 1].text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 420), "B");
                m_BatchGradeViewLabelList[(int)Constants.SortTypeChar.BGrade + 1].text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 420), "C");
                #endregion

                m_BatchCharLabelList[0].text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 421);
                m_BatchCharLabelList[(int)Constants.SortTypechar.Normal].text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 424);
                m_BatchCharLabelList[(int)Constants.SortTypechar.Raid].text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 423);
                m_BatchCharLabelList[3].text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 422);

                //Stat
                m_BatchStatLabelList[0].text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 433);
                m_BatchStatLabelList[1].text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 434);
                m_BatchStatLabelList[2].text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 6);
                m_BatchStatLabelList[3].text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 5);
                m_BatchStatLabelList[4].text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 1);
                m_BatchStatLabelList[5].text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 3);
                m_BatchStatLabelList[6].text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 2);
                m_BatchStatLabelList[7].text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 4);


                // Stat labels exist only for characters, so the stat selection is reset only in
                // this branch.
                m_BatchStatLabelList[m_StatIndex + 1].gradientBottom = Color.white;
                m_BatchStatLabelList[1].gradientBottom = ComUtils.SelectedSortType_LabelColor();
                m_StatIndex = 0;

                break;
            case (int)Constants.IllustratedBook.Oopart:
                m_ButtonList[3].gameObject.SetActive(false);

                for (int i = 0; i < m_SortTypeOnoff.Count; i++)
                {
                    m_SortTypeOnoff[i].gameObject.SetActive(true);
                }

                m_SortBG.height = (m_BatchGradeLabelList.Count - 1) * 40;
                m_BatchGradeLabelList[0].text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 60);     //등급순
                m_BatchGradeLabelList[(int)Constants.IllustratedBookSortOopart.GradeUp + 1].text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 60);     //등급순
                m_BatchGradeLabelList[(int)Constants.IllustratedBookSortOopart.GradeDown + 1].text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 61);    //등급순
                m_BatchGradeLabelList[(int)Constants.IllustratedBookSortOopart.NameUp + 1].text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 414);      //이름순
                m_BatchGradeLabelList[(int)Constants.IllustratedBookSortOopart.NameDown + 1].text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 415);    //이름순
                m_BatchGradeLabelList[(int)Constants.IllustratedBookSortOopart.Kind + 1].text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 416);         //종류순 (코스튬만)
                m_BatchGradeLabelList[m_SortIndex + 1].gradientBottom = Color.white;
                m_BatchGradeLabelList[(int)Constants.IllustratedBookSortOopart.GradeUp + 1].gradientBottom = ComUtils.SelectedSortType_LabelColor();

                m_SortIndex = (int)Constants.IllustratedBookSortOopart.GradeUp;
                #region Oopart Grade Type
                m_BatchGradeViewLabelList[(int)Constants.SortType.Total].text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 418);  //전체 등급

                m_BatchGradeViewLabelList[(int)Constants.SortType.SSSGrade + 1].text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 420), SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 46));
                m_BatchGradeViewLabelList[(int)Constants.SortType.SSGrade + 1].text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 420), SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 45));
                m_BatchGradeViewLabelList[(int)Constants.SortType.SGrade + 1].text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 420), SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 44));
                m_BatchGradeViewLabelList[(int)Constants.SortType.AGrade + 1].text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 420), SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 43));
                m_BatchGradeViewLabelList[(int)Constants.SortType.BGrade + 1].text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 420), SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 42));
                #endregion

                m_BatchCharLabelList[0].text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 427);
                m_BatchCharLabelList[1].text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 427);
                m_BatchCharLabelList[2].text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 429);
                m_BatchCharLabelList[3].text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 428);

                break;
        }
        // For both tabs, the markers return to the first row of each dropdown. The grade view uses
        // SortTypeChar.Total for ooparts too.
        m_BatchGradeTrans.localPosition = new Vector2(m_BatchGradeTrans.localPosition.x, m_BatchGradeLabelList[m_SortIndex + 1].transform.localPosition.y);
        m_BatchGradeViewTrans.localPosition = new Vector2(m_BatchGradeViewTrans.localPosition.x, m_BatchGradeViewLabelList[(int)Constants.SortTypeChar.Total + 1].transform.localPosition.y);
        m_BatchCharTrans.localPosition = new Vector2(m_BatchCharTrans.localPosition.x, m_BatchCharLabelList[1].transform.localPosition.y);
        m_BatchStatTrans.localPosition = new Vector2(m_BatchStatTrans.localPosition.x, m_BatchStatLabelList[1].transform.localPosition.y);

        // Same clear-then-highlight order for the grade and item filters, which go back to their
        // first values.
        m_BatchGradeViewLabelList[m_GradeIndex + 1].gradientBottom = Color.white;
        m_BatchGradeViewLabelList[(int)Constants.SortTypeChar.Total + 1].gradientBottom = ComUtils.SelectedSortType_LabelColor();
        m_GradeIndex = (int)Constants.SortTypeChar.Total;



        m_BatchCharLabelList[m_ItemIndex + 1].gradientBottom = Color.white;
        m_BatchCharLabelList[1].gradientBottom = ComUtils.SelectedSortType_LabelColor();
        m_ItemIndex = 0;


    }

    /// <summary>
    /// Switches between the owned and full lists, keeping the other choices, and rebuilds the view.
    /// </summary>
    public void OnClickToggleHaveItem()
    {
        if (UIToggle.current.value == true)
        {
            m_IsHave = true;
        }
        else
        {
            m_IsHave = false;
        }

        FillterList();
    }

    /// <summary>
    /// Opens one dropdown panel together with the shared panel at entry 4, and remembers it for
    /// closing.
    /// </summary>
    public void OnClickBatch(int Index)
    {
        m_CurrentBatch = m_BatchList[Index];

        m_BatchList[Index].SetActive(true);
        m_BatchList[4].SetActive(true);
    }

    /// <summary>
    /// Closes the dropdown OnClickBatch opened and its shared panel. Every selection handler ends
    /// here.
    /// </summary>
    public void OnClickBatchBG()
    {
        m_CurrentBatch.SetActive(false);
        m_BatchList[4].SetActive(false);
    }

    /// <summary>
    /// The four selection handlers share this pattern: clear the old row's highlight, store the new
    /// index, rebuild the list, copy the row's text into header slot 0, highlight the row and move
    /// the marker. Picking the current row skips all of that and only closes the dropdown.
    /// </summary>
    public void OnClickSortType(int Index)
    {
        if (m_SortIndex != Index)
        {
            m_BatchGradeLabelList[m_SortIndex + 1].gradientBottom = Color.white;
            m_SortIndex = Index;
            // For characters, FillterList raises an Index below 1 to 1, while the header and
            // highlight below still use the Index given.
            FillterList();
            m_BatchGradeLabelList[0].text = m_BatchGradeLabelList[Index + 1].text;
            m_BatchGradeLabelList[Index + 1].gradientBottom = ComUtils.SelectedSortType_LabelColor();
            m_BatchGradeTrans.localPosition = new Vector2(m_BatchGradeTrans.localPosition.x, m_BatchGradeLabelList[Index + 1].transform.localPosition.y);

        }

        OnClickBatchBG();
    }

    public void OnClickGradeType(int Index)
    {
        if (m_GradeIndex != Index)
        {
            m_BatchGradeViewLabelList[m_GradeIndex + 1].gradientBottom = Color.white;
            m_GradeIndex = Index;
            FillterList();
            // Only Korean adds a suffix string to the header text.
            if (AppSettings.Instance.CurrentLanguage == AppSettings.eSupportLanguage.kr)
            {
                m_BatchGradeViewLabelList[0].text = m_BatchGradeViewLabelList[Index + 1].text + SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 581);
            }
            else
            {
                m_BatchGradeViewLabelList[0].text = m_BatchGradeViewLabelList[Index + 1].text;
            }
            m_BatchGradeViewLabelList[Index + 1].gradientBottom = ComUtils.SelectedSortType_LabelColor();
            m_BatchGradeViewTrans.localPosition = new Vector2(m_BatchGradeViewTrans.localPosition.x, m_BatchGradeViewLabelList[Index + 1].transform.localPosition.y);
        }

        OnClickBatchBG();
    }

    /// <summary>
    /// Selects the item-type filter; FillterList maps the value to a card or oopart Type.
    /// </summary>
    public void OnClickItemViewType(int Index)
    {
        if (m_ItemIndex != Index)
        {
            m_BatchCharLabelList[m_ItemIndex + 1].gradientBottom = Color.white;
            m_ItemIndex = Index;
            FillterList();
            m_BatchCharLabelList[0].text = m_BatchCharLabelList[Index + 1].text;
            m_BatchCharLabelList[Index + 1].gradientBottom = ComUtils.SelectedSortType_LabelColor();

            m_BatchCharTrans.localPosition = new Vector2(m_BatchCharTrans.localPosition.x, m_BatchCharLabelList[Index + 1].transform.localPosition.y);
        }

        OnClickBatchBG();
    }

    /// <summary>
    /// Index is also the StatType slot that CharStat tests, with 0 meaning no stat filter.
    /// </summary>
    public void OnClickStatType(int Index)
    {
        if (m_StatIndex != Index)
        {
            m_BatchStatLabelList[m_StatIndex + 1].gradientBottom = Color.white;
            m_StatIndex = Index;
            FillterList();
            m_BatchStatLabelList[0].text = m_BatchStatLabelList[Index + 1].text;
            m_BatchStatLabelList[Index + 1].gradientBottom = ComUtils.SelectedSortType_LabelColor();

            m_BatchStatTrans.localPosition = new Vector2(m_BatchStatTrans.localPosition.x, m_BatchStatLabelList[Index + 1].transform.localPosition.y);
        }

        OnClickBatchBG();
    }

    /// <summary>
    /// Builds the visible list in stages. It takes the owned or full source by m_IsHave, then the
    /// grade bucket by m_GradeIndex and the type by m_ItemIndex, then for characters the stat
    /// filter, then sorts by m_SortIndex. It relies on SetInfo having built the buckets.
    /// </summary>
    private void FillterList()
    {
        switch (m_Category)
        {
            #region Character
            case (int)Constants.IllustratedBook.Character:

                if (m_SortIndex < 1)
                {
                    m_SortIndex = 1;
                }

                List<CCharCardInfo> charCurrentlist = null;
                List<CCharCardInfo> charSSlist = null;
                List<CCharCardInfo> charslist = null;
                List<CCharCardInfo> charAlist = null;
                List<CCharCardInfo> charBlist = null;
                List<CCharCardInfo> charClist = null;
                List<CCharCardInfo> charGradelist = null;
                if (m_IsHave == true)
                {
                    charCurrentlist = m_CharInfoHavelist;
                    charSSlist = m_CharGradeSSHavelist;
                    charslist = m_CharGradeSHavelist;
                    charAlist = m_CharGradeAHavelist;
                    charBlist = m_CharGradeBHavelist;
                    charClist = m_CharGradeCHavelist;
                }
                else
                {
                    charCurrentlist = m_CharInfolist;
                    charSSlist = m_CharGradeSSlist;
                    charslist = m_CharGradeSlist;
                    charAlist = m_CharGradeAlist;
                    charBlist = m_CharGradeBlist;
                    charClist = m_CharGradeClist;
                }

                // Only these six grade values select a list.
                switch (m_GradeIndex)
                {
                    case (int)Constants.SortTypeChar.Total:
                        charGradelist = charCurrentlist;
                        break;
                    case (int)Constants.SortTypeChar.SSSGrade:
                        charGradelist = charSSlist;
                        break;
                    case (int)Constants.SortTypeChar.SSGrade:
                        charGradelist = charslist;
                        break;
                    case (int)Constants.SortTypeChar.SGrade:
                        charGradelist = charAlist;
                        break;
                    case (int)Constants.SortTypeChar.AGrade:
                        charGradelist = charBlist;
                        break;
                    case (int)Constants.SortTypeChar.BGrade:
                        charGradelist = charClist;
                        break;
                }

                // Item values other than Normal and Raid keep every card type. Raid selects
                // CardType.Guest.
                switch (m_ItemIndex)
                {
                    case (int)Constants.SortTypechar.Normal:
                        charGradelist = GetCharType(charGradelist, (int)Constants.CardType.Normal);
                        break;
                    case (int)Constants.SortTypechar.Raid:
                        charGradelist = GetCharType(charGradelist, (int)Constants.CardType.Guest);
                        break;
                }

                // CharStat returns a new list, as GetCharType and the bucket FindAll calls do.
                if (m_StatIndex != 0)
                {
                    charGradelist = CharStat(charGradelist, m_StatIndex);
                }

                // With no type or stat filter, the list sorted here is a stored field list. Sort
                // then reorders it in place, and that order persists into later views such as the
                // tab response handlers.
                switch (m_SortIndex)
                {
                    case (int)Constants.IllustratedBookSortChar.GradeUp:
                        charGradelist.Sort(CharGradeUp);
                        break;
                    case (int)Constants.IllustratedBookSortChar.GradeDown:
                        charGradelist.Sort(CharGradeDown);
                        break;
                    case (int)Constants.IllustratedBookSortChar.NameUp:
                        charGradelist.Sort(CharNameUp);
                        break;
                    case (int)Constants.IllustratedBookSortChar.NameDown:
                        charGradelist.Sort(CharNameDown);
                        break;
                }

                SetList(charGradelist);
                break;
            #endregion
            #region Oopart
            case (int)Constants.IllustratedBook.Oopart:

                List<CCharOopartsInfo> OopartCurrentlist = null;
                List<CCharOopartsInfo> OopartSSSList = null;
                List<CCharOopartsInfo> OopartSSlist = null;
                List<CCharOopartsInfo> OopartSlist = null;
                List<CCharOopartsInfo> OopartAlist = null;
                List<CCharOopartsInfo> OopartBlist = null;
                List<CCharOopartsInfo> OopartGradelist = null;

                if (m_IsHave == true)
                {
                    OopartCurrentlist = m_OopartInfoHavelist;
                    OopartSSSList = m_OopartGradeSSHavelist;
                    OopartSSlist = m_OopartGradeSHavelist;
                    OopartSlist = m_OopartGradeAHavelist;
                    OopartAlist = m_OopartGradeBHavelist;
                    OopartBlist = m_OopartGradeCHavelist;
                }
                else
                {
                    OopartCurrentlist = m_OopartInfolist;
                    OopartSSSList = m_OopartGradeSSlist;
                    OopartSSlist = m_OopartGradeSlist;
                    OopartSlist = m_OopartGradeAlist;
                    OopartAlist = m_OopartGradeBlist;
                    OopartBlist = m_OopartGradeClist;
                }

                switch (m_GradeIndex)
                {
                    case (int)Constants.SortType.Total:
                        OopartGradelist = OopartCurrentlist;
                        break;
                    case (int)Constants.SortType.SSSGrade:
                        OopartGradelist = OopartSSSList;
                        break;
                    case (int)Constants.SortType.SSGrade:
                        OopartGradelist = OopartSSlist;
                        break;
                    case (int)Constants.SortType.SGrade:
                        OopartGradelist = OopartSlist;
                        break;
                    case (int)Constants.SortType.AGrade:
                        OopartGradelist = OopartAlist;
                        break;
                    case (int)Constants.SortType.BGrade:
                        OopartGradelist = OopartBlist;
                        break;
                }

                // PlayStyle keeps only Collabo ooparts and Costume keeps only Normal ones; other
                // values keep all.
                switch (m_ItemIndex)
                {
                    case (int)Constants.SortTypeOopart.PlayStyle:
                        OopartGradelist = GetOopartType(OopartGradelist, (int)Constants.OopartsType.Collabo);
                        break;
                    case (int)Constants.SortTypeOopart.Costume:
                        OopartGradelist = GetOopartType(OopartGradelist, (int)Constants.OopartsType.Normal);
                        break;
                }

                // No lower bound is applied to m_SortIndex for ooparts, and the Kind sort exists
                // only here.
                switch (m_SortIndex)
                {
                    case (int)Constants.IllustratedBookSortOopart.GradeUp:
                        OopartGradelist.Sort(OopartGradeUp);
                        break;
                    case (int)Constants.IllustratedBookSortOopart.GradeDown:
                        OopartGradelist.Sort(OopartGradeDown);
                        break;
                    case (int)Constants.IllustratedBookSortOopart.NameUp:
                        OopartGradelist.Sort(OopartNameUp);
                        break;
                    case (int)Constants.IllustratedBookSortOopart.NameDown:
                        OopartGradelist.Sort(OopartNameDown);
                        break;
                    case (int)Constants.IllustratedBookSortOopart.Kind:
                        OopartGradelist.Sort(OopartKind);
                        break;
                }

                SetList(OopartGradelist);
                break;
                #endregion
        }
    }

    /// <summary>
    /// Sorts by higher Grade value first, then lower CollaboIdx, then name ascending, then higher
    /// CardIdx. The last step gives a fixed order, since List.Sort is not stable. Example: equal
    /// grades with CollaboIdx 0 and 2 return -1, so the card with 0 comes first.
    /// </summary>
    private int CharGradeUp(CCharCardInfo CharA, CCharCardInfo CharB)
    {
        int gradeMethod = CharGradeUpMethod(CharA, CharB);
        if (gradeMethod != 0)
        {
            return gradeMethod;
        }
        int collaboMethod = CharCollaboIdxSortMethod(CharA, CharB);
        if (collaboMethod != 0)
        {
            return collaboMethod;
        }
        int nameMethod = CharNameUpMethod(CharA, CharB);
        if (nameMethod != 0)
        {
            return nameMethod;
        }

        return CharIdxSortMethod(CharA, CharB);
    }

    /// <summary>
    /// Sorts lower Grade first through CharGradeDownMethod. Its CardIdx tie-break orders distinct
    /// cards before the collabo and name steps are reached.
    /// </summary>
    private int CharGradeDown(CCharCardInfo CharA, CCharCardInfo CharB)
    {
        int gradeMethod = CharGradeDownMethod(CharA, CharB);
        if (gradeMethod != 0)
        {
            return gradeMethod;
        }
        int collaboMethod = CharCollaboIdxSortMethod(CharA, CharB);
        if (collaboMethod != 0)
        {
            return collaboMethod;
        }
        int nameMethod = CharNameUpMethod(CharA, CharB);
        if (nameMethod != 0)
        {
            return nameMethod;
        }
        return CharIdxSortMethod(CharA, CharB);
    }

    /// <summary>
    /// Sorts by name ascending, then higher grade, then higher CardIdx.
    /// </summary>
    private int CharNameUp(CCharCardInfo CharA, CCharCardInfo CharB)
    {
        int nameMethod = CharNameUpMethod(CharA, CharB);
        if (nameMethod != 0)
        {
            return nameMethod;
        }
        int gradeMethod = CharGradeUpMethod(CharA, CharB);
        if (gradeMethod != 0)
        {
            return gradeMethod;
        }

        return CharIdxSortMethod(CharA, CharB);
    }

    /// <summary>
    /// Sorts by name descending, then lower grade, with lower CardIdx breaking grade ties.
    /// </summary>
    private int CharNameDown(CCharCardInfo CharA, CCharCardInfo CharB)
    {
        int nameMethod = CharNameDownMethod(CharA, CharB);
        if (nameMethod != 0)
        {
            return nameMethod;
        }
        int gradeMethod = CharGradeDownMethod(CharA, CharB);
        if (gradeMethod != 0)
        {
            return gradeMethod;
        }
        return CharIdxSortMethod(CharA, CharB);
    }

    /// <summary>
    /// Keeps, in input order, the entries whose StatType slot Type holds 1. Entries without tags
    /// are skipped. Type indexes the array that SetStatType creates with 7 slots.
    /// </summary>
    private List<CCharCardInfo> CharStat(List<CCharCardInfo> CharA, int Type)
    {
        List<CCharCardInfo> result = new List<CCharCardInfo>();

        for (int i = 0; i < CharA.Count; i++)
        {
            if (CharA[i].StatType != null)
            {
                if (CharA[i].StatType[Type] == 1)
                {
                    if (result.Contains(CharA[i]) == false)
                    {
                        result.Add(CharA[i]);
                    }
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Returns -1 when A has the higher Grade value, so higher values come first.
    /// </summary>
    private int CharGradeUpMethod(CCharCardInfo CharA, CCharCardInfo CharB)
    {
        if (CharA.Grade > CharB.Grade)
        {
            return -1;
        }
        else if (CharA.Grade < CharB.Grade)
        {
            return 1;
        }

        return 0;
    }

    /// <summary>
    /// Lower grade comes first. On a grade tie the lower CardIdx comes first, so this method
    /// returns 0 only for the same CardIdx.
    /// </summary>
    private int CharGradeDownMethod(CCharCardInfo CharA, CCharCardInfo CharB)
    {
        if (CharA.Grade < CharB.Grade)
        {
            return -1;
        }
        else if (CharA.Grade > CharB.Grade)
        {
            return 1;
        }
        else
        {
            if (CharA.CardIdx < CharB.CardIdx)
            {
                return -1;
            }
            else if (CharA.CardIdx > CharB.CardIdx)
            {
                return 1;
            }
            return 0;
        }
    }

    /// <summary>
    /// Compares localized names with string.CompareTo, which uses the current culture. Each call
    /// looks both names up again and needs a CCharInfo row for each ResIdx.
    /// </summary>
    private int CharNameUpMethod(CCharCardInfo CharA, CCharCardInfo CharB)
    {
        CCharInfo jwdata1 = SingletonGO<TableMGR>.Instance.GetCharInfoByResIdx(CharA.ResIdx);
        string Name1 = SingletonGO<StrMGR>.Instance.GetString(jwdata1.CharNameStrIdx);

        CCharInfo jwdata2 = SingletonGO<TableMGR>.Instance.GetCharInfoByResIdx(CharB.ResIdx);
        string Name2 = SingletonGO<StrMGR>.Instance.GetString(jwdata2.CharNameStrIdx);

        return Name1.CompareTo(Name2);
    }

    /// <summary>
    /// Negates the ascending name comparison to give descending order.
    /// </summary>
    private int CharNameDownMethod(CCharCardInfo CharA, CCharCardInfo CharB)
    {
        CCharInfo jwdata1 = SingletonGO<TableMGR>.Instance.GetCharInfoByResIdx(CharA.ResIdx);
        string Name1 = SingletonGO<StrMGR>.Instance.GetString(jwdata1.CharNameStrIdx);

        CCharInfo jwdata2 = SingletonGO<TableMGR>.Instance.GetCharInfoByResIdx(CharB.ResIdx);
        string Name2 = SingletonGO<StrMGR>.Instance.GetString(jwdata2.CharNameStrIdx);

        return -Name1.CompareTo(Name2);
    }

    /// <summary>
    /// Higher CardIdx first; this ends each character chain so that distinct CardIdx values never
    /// compare equal.
    /// </summary>
    private int CharIdxSortMethod(CCharCardInfo CharA, CCharCardInfo CharB)
    {
        if (CharA.CardIdx > CharB.CardIdx)
        {
            return -1;
        }
        else if (CharA.CardIdx < CharB.CardIdx)
        {
            return 1;
        }

        return 0;
    }

    /// <summary>
    /// Lower CollaboIdx first.
    /// </summary>
    private int CharCollaboIdxSortMethod(CCharCardInfo CharA, CCharCardInfo CharB)
    {
        if (CharA.CollaboIdx > CharB.CollaboIdx)
        {
            return 1;
        }
        else if (CharA.CollaboIdx < CharB.CollaboIdx)
        {
            return -1;
        }
        return 0;
    }

    /// <summary>
    /// Returns a new list of entries whose Type equals the given value.
    /// </summary>
    private List<CCharCardInfo> GetCharType(List<CCharCardInfo> CardInfo, int Type)
    {
        return CardInfo.FindAll(item => item.Type == Type);
    }

    private List<CCharOopartsInfo> GetOopartType(List<CCharOopartsInfo> OopartInfo, int Type)
    {
        return OopartInfo.FindAll(item => item.Type == Type);
    }

    /// <summary>
    /// Sorts by higher grade first, then lower Type, lower Kind, name ascending and lower Idx.
    /// Example: two entries with equal grade and Type and with Kind 1 and 3 give -1, so Kind 1
    /// leads.
    /// </summary>
    private int OopartGradeUp(CCharOopartsInfo OopartA, CCharOopartsInfo OopartB)
    {
        int gradeUp = OopartGradeUpMethod(OopartA, OopartB);
        if (gradeUp != 0)
        {
            return gradeUp;
        }
        int typeMethod = OopartTypeDownMethod(OopartA, OopartB);
        if (typeMethod != 0)
        {
            return typeMethod;
        }
        int kindMethod = OopartKindDownMethod(OopartA, OopartB);
        if (kindMethod != 0)
        {
            return kindMethod;
        }
        int nameMethod = OopartNameUpMethod(OopartA, OopartB);
        if (nameMethod != 0)
        {
            return nameMethod;
        }
        return OopartIdxSortMethod(OopartA, OopartB);
    }

    /// <summary>
    /// Sorts lower grade first; ties fall to Type, then Kind, then name descending, then Idx.
    /// </summary>
    private int OopartGradeDown(CCharOopartsInfo OopartA, CCharOopartsInfo OopartB)
    {
        int gradeDown = OopartGradeDownMethod(OopartA, OopartB);
        if (gradeDown != 0)
        {
            return gradeDown;
        }
        int typeMethod = OopartTypeDownMethod(OopartA, OopartB);
        if (typeMethod != 0)
        {
            return typeMethod;
        }
        int kindMethod = OopartKindDownMethod(OopartA, OopartB);
        if (kindMethod != 0)
        {
            return kindMethod;
        }
        int nameMethod = OopartNameDownMethod(OopartA, OopartB);
        if (nameMethod != 0)
        {
            return nameMethod;
        }

        return OopartIdxSortMethod(OopartA, OopartB);
    }

    /// <summary>
    /// Sorts by name ascending, then Type, Kind, higher grade and Idx.
    /// </summary>
    private int OopartNameUp(CCharOopartsInfo OopartA, CCharOopartsInfo OopartB)
    {
        int nameUp = OopartNameUpMethod(OopartA, OopartB);
        if (nameUp != 0)
        {
            return nameUp;
        }

        int typeMethod = OopartTypeDownMethod(OopartA, OopartB);
        if (typeMethod != 0)
        {
            return typeMethod;
        }
        int kindMethod = OopartKindDownMethod(OopartA, OopartB);
        if (kindMethod != 0)
        {
            return kindMethod;
        }
        int gradeMethod = OopartGradeUpMethod(OopartA, OopartB);
        if (gradeMethod != 0)
        {
            return gradeMethod;
        }

        return OopartIdxSortMethod(OopartA, OopartB);
    }

    /// <summary>
    /// Sorts by name descending, then Type, Kind, lower grade and Idx.
    /// </summary>
    private int OopartNameDown(CCharOopartsInfo OopartA, CCharOopartsInfo OopartB)
    {
        int nameDown = OopartNameDownMethod(OopartA, OopartB);
        if (nameDown != 0)
        {
            return nameDown;
        }

        int typeMethod = OopartTypeDownMethod(OopartA, OopartB);
        if (typeMethod != 0)
        {
            return typeMethod;
        }
        int kindMethod = OopartKindDownMethod(OopartA, OopartB);
        if (kindMethod != 0)
        {
            return kindMethod;
        }
        int gradeMethod = OopartGradeDownMethod(OopartA, OopartB);
        if (gradeMethod != 0)
        {
            return gradeMethod;
        }

        return OopartIdxSortMethod(OopartA, OopartB);
    }

    /// <summary>
    /// Higher Kind first. Equal Kinds fall back to the full OopartGradeUp order, whose own Kind
    /// step then returns 0.
    /// </summary>
    private int OopartKind(CCharOopartsInfo OopartA, CCharOopartsInfo OopartB)
    {
        if (OopartA.Kind > OopartB.Kind)
        {
            return -1;
        }
        else if (OopartA.Kind < OopartB.Kind)
        {
            return 1;
        }
        return OopartGradeUp(OopartA, OopartB);
    }

    /// <summary>
    /// Higher grade value first.
    /// </summary>
    private int OopartGradeUpMethod(CCharOopartsInfo OopartA, CCharOopartsInfo OopartB)
    {
        if (OopartA.grade > OopartB.grade)
        {
            return -1;
        }
        else if (OopartA.grade < OopartB.grade)
        {
            return 1;
        }

        return 0;
    }

    /// <summary>
    /// Lower grade value first.
    /// </summary>
    private int OopartGradeDownMethod(CCharOopartsInfo OopartA, CCharOopartsInfo OopartB)
    {
        if (OopartA.grade < OopartB.grade)
        {
            return -1;
        }
        else if (OopartA.grade > OopartB.grade)
        {
            return 1;
        }

        return 0;
    }

    /// <summary>
    /// Culture-sensitive comparison of the localized names from each entry's NameStrIdx.
    /// </summary>
    private int OopartNameUpMethod(CCharOopartsInfo OopartA, CCharOopartsInfo OopartB)
    {
        string A = SingletonGO<StrMGR>.Instance.GetString(OopartA.NameStrIdx);
        string B = SingletonGO<StrMGR>.Instance.GetString(OopartB.NameStrIdx);

        return A.CompareTo(B);
    }

    private int OopartNameDownMethod(CCharOopartsInfo OopartA, CCharOopartsInfo OopartB)
    {
        string A = SingletonGO<StrMGR>.Instance.GetString(OopartA.NameStrIdx);
        string B = SingletonGO<StrMGR>.Instance.GetString(OopartB.NameStrIdx);

        return -A.CompareTo(B);
    }

    /// <summary>
    /// Lower Idx first. This ends every oopart chain, so entries with distinct Idx never compare
    /// equal.
    /// </summary>
    private int OopartIdxSortMethod(CCharOopartsInfo OopartA, CCharOopartsInfo OopartB)
    {
        if (OopartA.Idx < OopartB.Idx)
        {
            return -1;
        }
        else if (OopartA.Idx > OopartB.Idx)
        {
            return 1;
        }

        return 0;
    }

    /// <summary>
    /// Lower Type value first.
    /// </summary>
    private int OopartTypeDownMethod(CCharOopartsInfo OopartA, CCharOopartsInfo OopartB)
    {
        if (OopartA.Type < OopartB.Type)
        {
            return -1;
        }
        else if (OopartA.Type > OopartB.Type)
        {
            return 1;
        }

        return 0;
    }

    /// <summary>
    /// Lower Kind first, the reverse of the OopartKind order.
    /// </summary>
    private int OopartKindDownMethod(CCharOopartsInfo OopartA, CCharOopartsInfo OopartB)
    {
        if (OopartA.Kind < OopartB.Kind)
        {
            return -1;
        }
        else if (OopartA.Kind > OopartB.Kind)
        {
            return 1;
        }

        return 0;
    }
}
