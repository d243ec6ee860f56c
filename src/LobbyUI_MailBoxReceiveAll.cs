/*
 * Shows a popup of mails that were all received at once. MailDivision first reorders the caller's
 * list in place with SortMailList. It then gives a row initializer to a scroll list, and that
 * initializer fills each row from table lookups chosen by the mail's item type. For plain items it
 * can also start lobby reward animations, at most once per resource for the life of the
 * controller, tracked by four flags. Closing runs the callback set by SetDel, if any, and then
 * removes this controller through ViewControllerMGR.
 */
using UnityEngine;
using dalmeTra.BlueMarbleM.Client;
using System.Collections.Generic;

public sealed class LobbyUI_MailBoxReceiveAll : ViewController
{
    public delegate void DelOk();

    /// <summary>
    /// Callback stored by SetDel; when it is null, closing only removes the view.
    /// </summary>
    private DelOk delOk;

    public UILabel BtnLabel;

    public UIRecycleListScroll m_MailListScroll;

    /// <summary>
    /// SettingDepth gives these panels increasing depths in list order.
    /// </summary>
    public List<UIPanel> panelList;

    /// <summary>
    /// Overwritten with the icon transform of the first qualifying row when its reward animation
    /// starts, and passed as that animation's target.
    /// </summary>
    public Transform GoldListTrans;
    public Transform SeedListTrans;

    /// <summary>
    /// Each flag becomes true once its animation has played and is never cleared here, so a later
    /// MailDivision call on the same controller does not replay it.
    /// </summary>
    private bool IsGoldfirstEffect;
    private bool IsSeedfirstEffect;
    private bool IsBalloonfirstEffect;
    private bool IsKeyfirstEffect;

    public delegate void DelCancel();
    public delegate void DelCenter();

    public LobbyUI_MailBoxReceiveAll() { }

    public void SetDel(DelOk Delok)
    {
        delOk = Delok;
    }

    /// <summary>
    /// The callback runs before the controller is removed, so it still sees this view alive.
    /// </summary>
    public void OnClickPopUpClose()
    {
        if (delOk != null)
        {
            delOk();
        }
        SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this, true);
    }
    protected override void BackButton()
    {
        // MailDivision sets AllowBackKey to true, so the back key only closes the popup once the
        // list has been filled.
        if (!AllowBackKey)
            return;
        OnClickPopUpClose();
    }

    /// <summary>
    /// Stacks the panels just above the given depth: with Depth 10 and three panels, the depths
    /// become 11, 12 and 13.
    /// </summary>
    public void SettingDepth(int Depth)
    {
        for (int i = 0; i < panelList.Count; i++)
        {
            panelList[i].depth = Depth + (i + 1);
        }
    }

    /// <summary>
    /// Reorders the caller's list in place; passing false for isPerformance fills the rows without
    /// starting any lobby animations.
    /// </summary>
    public void MailDivision(List<UserMail> tMailList, bool isPerformance = true)
    {
        AllowBackKey = true;
        UnityHelper.MonoSingleton<SoundManager>.Instance.PlaySound("GET_REWARD", SoundInfoData.SoundType.FX);
        // Sorting must happen before the initializer runs, because the initializer reads
        // tMailList[seq] and seq is a position in the sorted list.
        SortMailList(tMailList);
        BtnLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 13);

        // The initializer captures tMailList and fills the row go from the mail at position seq.
        UIRecycleListScroll.OnInitializeItem onInitializeMailItem = (UIItemDisplayInfo go, int seq) =>
        {
            UIMailItemDisplayInfo str = go as UIMailItemDisplayInfo;
            string TempChar;
            string TempResCostumeIdx;
            
            str.Index = seq;

            // Only the default branch uses this lookup, for the item's name.
            CItemNewInfo ItemNewInfo = SingletonGO<TableMGR>.Instance.GetItemNewInfoByIdx(tMailList[seq].ItemIdx);

            str.nameLabel.fontSize = 35;
            str.LeftTime.fontSize = 35;

            // All optional visuals are hidden first, and each branch turns back on only the ones
            // its type uses, so a row shows nothing left over from another type.
            str.ItemIcon_Char.gameObject.SetActive(false);
            str.iconTexture.gameObject.SetActive(false);
            str.gradeSprite.gameObject.SetActive(false);
            str.ItemGradeChar.gameObject.SetActive(false);
            
            // A count of zero or less hides the count label; otherwise a count of 5 shows as " x
            // 5".
            if (tMailList[seq].ItemCount <= 0)
            {
                str.SenderName.gameObject.SetActive(false);
            }
            else
            {
                str.SenderName.text = " x " + tMailList[seq].ItemCount;
            }
            
          

            switch (tMailList[seq].ItemType)
            {
                // Adventure item types; the name and grade frames are set only when the info
                // lookup succeeds, and the icon only when the resource lookup succeeds.
                case 101:
                case 201:
                case 301:
                    str.iconTexture.gameObject.SetActive(true);
                    CAdventureItemInfo ItemAD_Info = SingletonGO<TableMGR>.Instance.GetAdventureItemInfoByIdx(tMailList[seq].ItemIdx, true);
                    if(ItemAD_Info != null){
                        str.nameLabel.text = SingletonGO<StrMGR>.Instance.GetString(ItemAD_Info.NameStrIdx);
                    }

                    CResAdventureItemInfo tAdventureInfo = SingletonGO<TableMGR>.Instance.GetResAdventureItemInfoByResIdx(tMailList[seq].ItemIdx);
			         if(tAdventureInfo != null){
			           str.iconTexture.mainTexture = ComUtils.AssetBundles.GetItemIcon<Texture>(tAdventureInfo.IconSpriteName);   
                           
                    }

                    if (ItemAD_Info != null)
                    {
                        // Sprite names join a fixed prefix with the grade converter's result in
                        // lower case.
                        str.gradeSpriteBg.spriteName = "img_ooparts_back_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(ItemAD_Info.Grade).ToLower();
                        str.gradeSpriteLine.spriteName = "img_ooparts_frame_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(ItemAD_Info.Grade).ToLower();
                    }
			         
		            break;
                case 1071 :
                    // 캐릭터 카드
                    str.ItemIcon_Char.gameObject.SetActive(true);
                    str.ItemGradeChar.gameObject.SetActive(true);

                    // A character card resolves to a character for the name and to a costume for
                    // the icon; with no costume data the icon texture is left unset, while the
                    // icon object stays visible.
                    CCharCardInfo tCharCardInfo = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(tMailList[seq].ItemIdx, true);
                    CCharInfo tCharInfo = SingletonGO<TableMGR>.Instance.GetCharInfoByResIdx(tCharCardInfo.ResIdx);
                    CostumeDataInfo tCostumeDataInfo = SingletonGO<TableMGR>.Instance.CostumeData.FindFromCostumeIdx(tCharCardInfo.CostumeIdx);
                
                    if (tCostumeDataInfo != null)
                    {
                        TempResCostumeIdx = SingletonGO<TableMGR>.Instance.ResCostumeData.FindCharIconStrFromResCostumeIdxnGrade(
                            tCostumeDataInfo.CostumeResIdx,
                            (Global.GradeIdx)tCostumeDataInfo.EquipGrade,
                            tCostumeDataInfo.EquipType,
                            (Global.GradeIdx)tCharCardInfo.Grade
                            );
                        TempChar = TempResCostumeIdx;
                        str.ItemIcon_Char.mainTexture = ComUtils.AssetBundles.GetCharacterIcon(TempChar);
                    }

                    str.nameLabel.text = SingletonGO<StrMGR>.Instance.GetString(tCharInfo.CharNameStrIdx);
                    str.gradeSpriteBg.spriteName = "img_character_bg_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(tCharCardInfo.Grade).ToLower();
                    str.gradeSpriteLine.spriteName = "img_character_frame_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(tCharCardInfo.Grade).ToLower();
                    str.ItemGradeChar.spriteName = "grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(tCharCardInfo.Grade).ToLower();
                    break;

                // Ooparts rows take their grade frame, grade badge, icon and name from the ooparts
                // table and its resource table.
                case 1081 :
                    //오파츠
                    str.gradeSprite.gameObject.SetActive(true);
                    str.iconTexture.gameObject.SetActive(true);

                    CCharOopartsInfo tCharOopartsInfo = SingletonGO<TableMGR>.Instance.GetOopartsInfoByIdx(tMailList[seq].ItemIdx, true);
                    CCharOopartsResourceInfo tCharOopartsResourceInfo = SingletonGO<TableMGR>.Instance.GetOopartsResourceInfoByResIdx(tCharOopartsInfo.ResIdx);

                    
                    str.gradeSpriteBg.spriteName = "img_ooparts_back_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(tCharOopartsInfo.grade).ToLower();
                    str.gradeSpriteLine.spriteName = "img_ooparts_frame_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(tCharOopartsInfo.grade).ToLower();
                    str.gradeSprite.spriteName = "oopart_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(tCharOopartsInfo.grade).ToLower();

                    str.iconTexture.mainTexture = ComUtils.AssetBundles.GetOpartsIcon<Texture>(tCharOopartsResourceInfo.IconSpriteName);
                    str.nameLabel.text = SingletonGO<StrMGR>.Instance.GetString(tCharOopartsInfo.NameStrIdx);
                    break;

                case 117: // 코스튬 카드
                    str.iconTexture.gameObject.SetActive(true);

                    CostumeDataInfo tCostumeDataInfo1 = SingletonGO<TableMGR>.Instance.CostumeData.FindFromCostumeIdx(tMailList[seq].ItemIdx);

                    // With no costume data the branch ends here, leaving the name label and grade
                    // sprites unchanged.
                    if (tCostumeDataInfo1 == null)
                        break;
                    
                    ResCostumeDataInfo tResCostumeDataInfo = SingletonGO<TableMGR>.Instance.ResCostumeData.FindFromResCostumeIdx(tCostumeDataInfo1.CostumeResIdx);

                    str.iconTexture.mainTexture = ComUtils.AssetBundles.GetCostumeIcon<Texture>(tResCostumeDataInfo.IconFileName);
                    str.nameLabel.text = SingletonGO<StrMGR>.Instance.GetString(tCostumeDataInfo1.NameStrIdx);

                    str.gradeSpriteBg.spriteName = "img_character_bg_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(tCostumeDataInfo1.Grade).ToLower();
                    str.gradeSpriteLine.spriteName = "img_character_frame_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(tCostumeDataInfo1.Grade).ToLower();
                    break;
                // Every other type gets the plain item frame, with its icon looked up by ItemIdx
                // as a resource index.
                default:
                    str.iconTexture.gameObject.SetActive(true);
                    str.gradeSpriteBg.spriteName = "img_item_bg";
                    str.gradeSpriteLine.spriteName = "img_item_frame";
                    CResItemInfo CRIIidx = SingletonGO<TableMGR>.Instance.GetResItemInfoByResIdx(tMailList[seq].ItemIdx);
                    str.iconTexture.mainTexture = ComUtils.AssetBundles.GetItemIcon<Texture>(CRIIidx);
                    str.nameLabel.text = SingletonGO<StrMGR>.Instance.GetString(ItemNewInfo.NameStrIdx);

                    // Each of the four resource indices starts its animation only for the first
                    // row initialized with it, gated by its flag.
                    if(isPerformance)
                    {
                        if (CRIIidx.ResIdx == 100002 && !IsGoldfirstEffect)
                        {
                            GoldListTrans = str.iconTexture.gameObject.transform;
                            LobbySceneController.Instance.performanceAddGold(GoldListTrans);
                            IsGoldfirstEffect = true;
                        }

                        if (CRIIidx.ResIdx == 100001 && !IsSeedfirstEffect)
                        {
                            SeedListTrans = str.iconTexture.gameObject.transform;
                            LobbySceneController.Instance.performanceAddSeed(SeedListTrans);
                            IsSeedfirstEffect = true;
                        }

                        if (CRIIidx.ResIdx == 100003 && !IsBalloonfirstEffect)
                        {
                            LobbySceneController.Instance.m_LobbyUITopMenu.PerformanceBalloon();
                            IsBalloonfirstEffect = true;
                        }

                        if (CRIIidx.ResIdx == 100005 && !IsKeyfirstEffect)
                        {
                            LobbySceneController.Instance.m_LobbyUITopMenu.PerformanceKey();
                            IsKeyfirstEffect = true;
                        }
                    }


                    break;
            }
        };

        // The initializer is assigned before Init, which receives the row count of the already
        // sorted list.
        m_MailListScroll.onInitializeItem = onInitializeMailItem;
        m_MailListScroll.Init(tMailList.Count, true);

        // Moves the scroll view down by 10 units right after it is set up.
        m_MailListScroll.m_ScrollView.MoveRelative(Vector3.down * 10f);
    }

    /// <summary>
    /// Regroups the list in place into buckets and keeps the original order inside each bucket,
    /// because mails are appended in the order they are read.
    /// </summary>
    void SortMailList(List<UserMail> tMailList)
    {
        List<UserMail> tGoldList = new List<UserMail>();
        List<UserMail> tSeedList = new List<UserMail>();
        List<UserMail> tKeyList = new List<UserMail>();
        List<UserMail> tBalloonList = new List<UserMail>();
        List<UserMail> tCharacterList = new List<UserMail>();
        List<UserMail> tCharacterOpartsList = new List<UserMail>();
        List<UserMail> tCharacterCostumeList = new List<UserMail>();
        List<UserMail> tAdventureItemList = new List<UserMail>();
        List<UserMail> tItemList = new List<UserMail>();

        for(int i = 0; i < tMailList.Count; i++)
        {
            switch (tMailList[i].ItemType)
            {
                // Type 1 mails are split by ItemIdx into 100001, 100002, 100003 and 100005
                // buckets, and any other index goes to the general bucket.
                case 1:

                    if (tMailList[i].ItemIdx == 100001)
                        tGoldList.Add(tMailList[i]);
                    else if(tMailList[i].ItemIdx == 100002)
                        tSeedList.Add(tMailList[i]);
                    else if(tMailList[i].ItemIdx == 100003)
                        tBalloonList.Add(tMailList[i]);
                    else if (tMailList[i].ItemIdx == 100005)
                        tKeyList.Add(tMailList[i]);
                    else
                        tItemList.Add(tMailList[i]);

                    break;

                // Adventure item types 101, 201 and 301 share one bucket, matching the shared
                // display branch.
                case 101 : case 201 : case 301 : // 모험가 아이템
                    tAdventureItemList.Add(tMailList[i]);
                    break;

                case 1071 : // 캐릭터 카드 
                    tCharacterList.Add(tMailList[i]);
                    break;

                case 1081 : // 오파츠
                    tCharacterOpartsList.Add(tMailList[i]);
                    break;

                // Type 31 mails get their own bucket, placed between the ooparts and the adventure
                // items.
                case 31 : // 코스튬
                    tCharacterCostumeList.Add(tMailList[i]);
                    break;

                // Types with no bucket of their own go last, together with the type 1 mails whose
                // ItemIdx has no bucket.
                default: // 일반 템
                    tItemList.Add(tMailList[i]);
                    break;
            }
        }

        // The same list object is cleared and refilled, so the caller and the row initializer both
        // see the new order, and the count does not change. For example, [1071, type 1 with
        // ItemIdx 100002, type 5, type 1 with ItemIdx 100001] becomes [100001, 100002, 1071, type
        // 5]. The full order is 100001, 100002, 100005, 100003, character cards, ooparts, type 31,
        // adventure items, then the rest.
        tMailList.Clear();
        tMailList.AddRange(tGoldList);
        tMailList.AddRange(tSeedList);
        tMailList.AddRange(tKeyList);
        tMailList.AddRange(tBalloonList);
        tMailList.AddRange(tCharacterList);
        tMailList.AddRange(tCharacterOpartsList);
        tMailList.AddRange(tCharacterCostumeList);
        tMailList.AddRange(tAdventureItemList);
        tMailList.AddRange(tItemList);
    }
}
