/*
 * Shows one character card's details in a lobby popup: name, description, max-level label, grade
 * sprites, six animated stat bars, the two synthesis items with owned and required counts, a 3D
 * model rendered into a render texture, and two illustration viewers. CreateContents reads the
 * card from the Intent and fills everything through SettingCharInfo. DestroyContents removes the
 * model and texture and hands the caller an intent asking for the shop or an adventure jump. An
 * item click opens a detail popup, and its callback either records the adventure to jump to and
 * closes this popup, or refreshes the display. m_IsGoShop and m_IsAdventureDirect are read only in
 * DestroyContents, and the click handlers set them before calling BackButton.
 */
using DG.Tweening;
using static dalmeTra.BlueMarbleM.Client.Global;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public sealed class LobbyUI_Illustrated_Book_Popup : ViewController
{
    /// <summary>
    /// One row of the stat panel. SettingStat writes the string-table name, the card's max value as
    /// text, and an animated fill to the bar.
    /// </summary>
    [Serializable]
    public class StatBar
    {
        public UILabel StatNameLabel;
        public UILabel StatNumLabel;
        public UIProgressBar StatProgressBar;
    }

    #region 멤버 변수
    public UILabel m_NameLabel;
    public UILabel m_HeroDetail;
    public UILabel m_LevelLabel;
    public UILabel m_ComposeSynthTitle;

    public UISprite m_GradeSprite;
    public UISprite m_GradeBGSprite;
    public UISprite m_GradeLineSprite;

    /// <summary>
    /// Needs at least six entries, because SettingCharInfo fills rows 0 to 5 by index.
    /// </summary>
    public List<StatBar> m_StatBar;

    public UIItemDisplayInfo m_ComposeSynth1;
    public UIItemDisplayInfo m_ComposeSynth2;

    public RenderTexture m_RenderTexture;

    public UIIllustratorViewer illustratorViewerVertical;
    public UIIllustratorViewer illustratorViewerHorizontal;

    public UITexture m_SpriteCharacterTexture;



    /// <summary>
    /// Animation component of the instantiated model. It stays null when the card has no resource
    /// row, and OnDetailModelAnimation then does nothing.
    /// </summary>
    private Animation m_DetailModelAnimation;

    private CCharCardInfo m_CharInfo;

    /// <summary>
    /// Picks the next clip in OnDetailModelAnimation and cycles 0 to 4.
    /// </summary>
    int m_PlayClipCount = 0;

    /// <summary>
    /// Filled by CheckReturnCallBack and sent back from DestroyContents only when
    /// m_IsAdventureDirect is set.
    /// </summary>
    int m_AdventureIdx;
    int m_AdventureType;
    bool m_IsGoShop = false;
    bool m_IsAdventureDirect = false;

    /// <summary>
    /// Index and owned count of the first synthesis item. The count stays at its earlier value when
    /// no inventory slot holds the item.
    /// </summary>
    int m_Synth1Idx = 0;
    int m_Synth1Count = 0;

    /// <summary>
    /// True when the user's progress entry for the adventure that drops this item has State 1. It
    /// is passed as "GetReward" to the item detail popup.
    /// </summary>
    bool m_Synth1GetPossible = false;

    int m_Synth2Idx = 0;
    int m_Synth2Count = 0;

    bool m_Synth2GetPossible = false;

    /// <summary>
    /// Taken from the intent key "topmenudepth" and pushed to the top menu in Start and OnResume.
    /// It is 0 when the intent lacks the key.
    /// </summary>
    int m_TopmenuDepth = 0;

    /// <summary>
    /// Handle of the pending ReturnIdle coroutine, kept so a new clip can cancel the return to
    /// idle.
    /// </summary>
    Coroutine m_Animation = null;
    #endregion
    /// <summary>
    /// Applies the stored top menu depth to the lobby top menu.
    /// </summary>
    private void Start()
    {
        LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(m_TopmenuDepth);
    }

    #region 뷰어 오버라이드 함수
    /// <summary>
    /// Enables the back key, then reads the card and the top menu depth from the intent. Setting
    /// Intent to null afterwards means a later call does not read the same keys again.
    /// </summary>
    public override void CreateContents()
    {
        AllowBackKey = true;

        if (Intent != null)
        {
            if (Intent.ContainsKey("CharInfo"))
            {
                m_CharInfo = Intent["CharInfo"] as CCharCardInfo;
                SettingCharInfo(m_CharInfo);
            }

            if(Intent.ContainsKey("topmenudepth"))
            {
                // An unboxing cast, so the stored value must be a boxed int, or it throws
                // InvalidCastException.
                m_TopmenuDepth = (int)Intent["topmenudepth"];
            }

            Intent = null;
        }
    }

    public override void OnResume()
    {
        LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(m_TopmenuDepth);
    }

    /// <summary>
    /// Unloads the character texture, hides the model camera root and destroys the model instance,
    /// then builds the return intent. The shop request wins over the adventure jump. When neither
    /// flag is set, an empty dictionary is returned, not null.
    /// </summary>
    public override void DestroyContents()
    {
        Resources.UnloadAsset(m_SpriteCharacterTexture.mainTexture);

        LobbySceneController.Instance.m_DetailModelCameraRoot.SetActive(false);
        NGUITools.DestroyChildren(LobbySceneController.Instance.m_DetailModelRoot);

        Dictionary<string, object> intent = new Dictionary<string, object>();

        if (m_IsGoShop)
        {
            intent.Add("go_shop_charmenu", true);
        }
        else if (m_IsAdventureDirect)
        {
            intent.Add("ooparts_compose_popup", true);
            intent.Add("return_adventure_Go_StageIdx", m_AdventureIdx);
            intent.Add("return_adventure_Go_StageType", m_AdventureType);
            intent.Add("return_adventure_direct_oopartsCompose", true);

            m_IsAdventureDirect = false;
        }

        IntentReturn = intent;
    }

    protected override void BackButton()
    {
        if (AllowBackKey)
        {
            SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this, true);
        }
    }
    #endregion

    #region 캐릭터 상세 정보 세팅 함수
    /// <summary>
    /// Fills the whole popup from one card. Level is the grade's MaxLevel, not a current level, so
    /// every stat is shown at its ceiling. This method also runs again from CheckReturnCallBack to
    /// refresh counts and effects after the detail popup closes.
    /// </summary>
    void SettingCharInfo(CCharCardInfo CharInfo)
    {
        int Grade = CharInfo.Grade;
        int CharIdx = CharInfo.ResIdx;
        int CardIdx = CharInfo.CardIdx;
        CCharGrowupInfo CharGrowInfo =
            SingletonGO<TableMGR>.Instance.GetCharGrowupInfoByGrade(Grade);
        int Level = CharGrowInfo.MaxLevel;

        CCharInfo CharTableInfo =
            SingletonGO<TableMGR>.Instance.GetCharInfoByResIdx(CharIdx);

        m_NameLabel.text = SingletonGO<StrMGR>.Instance.GetString(CharTableInfo.CharNameStrIdx);
        m_HeroDetail.text = SingletonGO<StrMGR>.Instance.GetString(CharTableInfo.CharDetailStrIdx);
        // For a grade whose MaxLevel is 30, the label reads "Lv.30".
        m_LevelLabel.text = "Lv." + Level.ToString();

        // The converted grade name is lowercased and appended to three sprite prefixes, giving the
        // grade icon, background and frame. SetSynthItemInfo uses the same scheme for items.
        m_GradeSprite.spriteName =
            "grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(Grade).ToLower();
        m_GradeBGSprite.spriteName =
            "img_character_bg_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(Grade).ToLower();
        m_GradeLineSprite.spriteName =
            "img_character_frame_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(Grade).ToLower();

        CResCharCardInfo CharResInfo =
            SingletonGO<TableMGR>.Instance.GetResCharCardByIdx(CardIdx);
        if (CharResInfo != null)
        {
            string resKey = CharResInfo.ImagePrefab;
            string bundleKey = CharResInfo.ImagePrefab;

            // The asset path is "character2d" combined with ImagePrefab, and the bundle key is
            // ImagePrefab itself. The texture loads asynchronously, while its position is set at
            // once by ImagePrefab.
            string assetKeyPath = UnityHelper.Utility.CombinePath("character2d", bundleKey);

            ComUtils.AssetBundles.LoadAssetAsyncTexture(assetKeyPath, bundleKey, m_SpriteCharacterTexture, null);
            CharPosmanager.SetPosTexture(CharResInfo.ImagePrefab, m_SpriteCharacterTexture);
        }

        // 캐릭터 스탯 세팅하기
        if (CharInfo.StatDiceControlUP_Max == -1)
        {
            // A control stat of -1 hides only the progress bars of rows 0 and 1. Their name and
            // number labels are not touched.
            m_StatBar[0].StatProgressBar.gameObject.SetActive(false);
            m_StatBar[1].StatProgressBar.gameObject.SetActive(false);
        }
        else if(CharInfo.StatDiceLucky_Max == -1)
        {
            m_StatBar[1].StatProgressBar.gameObject.SetActive(false);

            // The lucky stat is absent, so only row 0 is filled, scaled by the control MaxPT.
            SettingStat(
                0,
                6,
                CharInfo.StatDiceControlUP_Max,
                CharInfo.StatDiceControlUP_Min,
                Level,
                SingletonGO<TableMGR>.Instance.CharStatPtData.GetStatDiceControlUPValue().MaxPT
                );
        }
        else
        {
            // Both dice stats exist. Row 0 uses string index 6 and row 1 uses string index 5, each
            // scaled by its own MaxPT.
            SettingStat(
                0,
                6,
                CharInfo.StatDiceControlUP_Max,
                CharInfo.StatDiceControlUP_Min,
                Level,
                SingletonGO<TableMGR>.Instance.CharStatPtData.GetStatDiceControlUPValue().MaxPT
                );

            SettingStat(
                1,
                5,
                 CharInfo.StatDiceLucky_Max,
                CharInfo.StatDiceLucky_Min,
                Level,
                SingletonGO<TableMGR>.Instance.CharStatPtData.GetStatDiceLuckyUPValue().MaxPT
                );
        }

        // Rows 2 to 5 are filled whatever the dice stats hold, with string indices 1 to 4 in that
        // order.
        SettingStat(
            2,
            1,
            CharInfo.StatStartMoneyUP_Max,
            CharInfo.StatStartMoneyUP_Min,
            Level,
            SingletonGO<TableMGR>.Instance.CharStatPtData.GetStatStartMoneyUPValue().MaxPT
            );

        SettingStat(
            3,
            2,
            CharInfo.StatBuildCostDC_Max,
            CharInfo.StatBuildCostDC_Min,
            Level,
            SingletonGO<TableMGR>.Instance.CharStatPtData.GetStatBuildCostDCValue().MaxPT
            );

        SettingStat(
            4,
            3,
            CharInfo.StatTollCostDC_Max,
            CharInfo.StatTollCostDC_Min,
            Level,
            SingletonGO<TableMGR>.Instance.CharStatPtData.GetStatTollCostDCValue().MaxPT
            );

        SettingStat(
            5,
            4,
            CharInfo.StatTakeOverDC_Max,
            CharInfo.StatTakeOverDC_Min,
            Level,
            SingletonGO<TableMGR>.Instance.CharStatPtData.GetStatTakeOverDCValue().MaxPT
            );

        // 천성품 관련 세팅하기
        if(CharInfo.SynthItemOne_Idx != -1 && CharInfo.Grade < SingletonGO<TableMGR>.Instance.SystemInfoData.GetCharGradeLimit.val)
        {
            // This branch is reached only when the first synthesis item index is not -1 and the
            // grade is below the system grade limit.
            m_Synth1Idx = CharInfo.SynthItemOne_Idx;
            m_Synth2Idx = CharInfo.SynthItemTwo_Idx;
            List<CUserAdventureInventory> AdventureInvenList = SingletonGO<UserAccount>.Instance.m_OwnAdventureInventory.Slot;
            // Linear search. The first slot with a matching ItemIdx gives the owned count.
            for (int i = 0; i < AdventureInvenList.Count; i++)
            {
                if (AdventureInvenList[i].ItemIdx == CharInfo.SynthItemOne_Idx)
                {
                    m_Synth1Count = AdventureInvenList[i].ItemCnt;
                    break;
                }
            }

            for (int i = 0; i < AdventureInvenList.Count; i++)
            {
                if (AdventureInvenList[i].ItemIdx == CharInfo.SynthItemTwo_Idx)
                {
                    m_Synth2Count = AdventureInvenList[i].ItemCnt;
                    break;
                }
            }

            // The effects are switched off first, so only a State 1 match below turns them back
            // on.
            m_ComposeSynth1.FXCollaboObj.SetActive(false);
            m_ComposeSynth2.FXCollaboObj.SetActive(false);

            // Maps the item to the area that drops it, then to that adventure's table row, then to
            // the user's progress entry for that adventure.
            int iAreaIdx = SingletonGO<TableMGR>.Instance.AdventureSpaceRewardInfoData.FindDropAreaFromIndex(CharInfo.SynthItemOne_Idx);
            CAdventureInfo AdventureInfo = SingletonGO<TableMGR>.Instance.GetAdventureInfoByIdx(iAreaIdx);
            List<AdventureDetail> DetailInfoList = SingletonGO<UserAccount>.Instance.m_AdventureDetailList;

            for (int i = 0; i < DetailInfoList.Count; i++)
            {
                if (DetailInfoList[i].AdventureIdx == AdventureInfo.Idx)
                {
                    if (DetailInfoList[i].State == 1)
                    {
                        m_Synth1GetPossible = true;
                        m_ComposeSynth1.FXCollaboObj.SetActive(true);
                    }
                    else
                    {
                        m_ComposeSynth1.FXCollaboObj.SetActive(false);
                    }
                    break;
                }
            }

            iAreaIdx = SingletonGO<TableMGR>.Instance.AdventureSpaceRewardInfoData.FindDropAreaFromIndex(CharInfo.SynthItemTwo_Idx);
            AdventureInfo = SingletonGO<TableMGR>.Instance.GetAdventureInfoByIdx(iAreaIdx);

            for (int i = 0; i < DetailInfoList.Count; i++)
            {
                if (DetailInfoList[i].AdventureIdx == AdventureInfo.Idx)
                {
                    if (DetailInfoList[i].State == 1)
                    {
                        m_Synth2GetPossible = true;
                        m_ComposeSynth2.FXCollaboObj.SetActive(true);
                    }
                    else
                    {
                        m_ComposeSynth2.FXCollaboObj.SetActive(false);
                    }
                    break;
                }
            }

            string Synth1Num = m_Synth1Count.ToString();
            string Synth2Num = m_Synth2Count.ToString();

            // Red when the user owns fewer than required, green otherwise. Text inside
            // [RRGGBBAA]…[-] is coloured, so owning 3 of 5 gives "[FF0000FF]3[-] / 5".
            if (m_Synth1Count < CharInfo.SynthItemOne_cnt)
            {
                Synth1Num = "[FF0000FF]" + Synth1Num + "[-]";
            }
            else
            {
                Synth1Num = "[00FF00FF]" + Synth1Num + "[-]";
            }

            if (m_Synth2Count < CharInfo.SynthItemTwo_cnt)
            {
                Synth2Num = "[FF0000FF]" + Synth2Num + "[-]";
            }
            else
            {
                Synth2Num = "[00FF00FF]" + Synth2Num + "[-]";
            }

            m_ComposeSynth1.gameObject.SetActive(true);
            m_ComposeSynth2.gameObject.SetActive(true);

            m_ComposeSynth1.levelLabel.text = string.Format("{0} / {1}", Synth1Num, CharInfo.SynthItemOne_cnt);
            m_ComposeSynth2.levelLabel.text = string.Format("{0} / {1}", Synth2Num, CharInfo.SynthItemTwo_cnt);

            m_ComposeSynthTitle.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 592);
            // The title sits 55 units up while the item icons are shown, and at zero in the else
            // branch when they are hidden.
            m_ComposeSynthTitle.transform.localPosition = Vector3.up * 55.0f;

            SetSynthItemInfo(m_ComposeSynth1, CharInfo.SynthItemOne_Idx);
            SetSynthItemInfo(m_ComposeSynth2, CharInfo.SynthItemTwo_Idx);

            // Each display keeps its item index alongside the icons set just above.
            m_ComposeSynth1.Index = CharInfo.SynthItemOne_Idx;
            m_ComposeSynth2.Index = CharInfo.SynthItemTwo_Idx;
        }
        else
        {
            m_ComposeSynth1.gameObject.SetActive(false);
            m_ComposeSynth2.gameObject.SetActive(false);

            // Grade 1 gets string 594 and any other grade gets 593.
            if (Grade == 1)
            {
                m_ComposeSynthTitle.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 594);
            }
            else
            {
                m_ComposeSynthTitle.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 593);
            }

            m_ComposeSynthTitle.transform.localPosition = Vector3.zero;
        }

        // The model and both illustration viewers are set in both branches.
        Setting3DModel(CharInfo);

        illustratorViewerVertical.SetChar(CharInfo);
        illustratorViewerHorizontal.SetChar(CharInfo);
    }

    /// <summary>
    /// Clears the model root first, so running it again replaces the old model instead of stacking
    /// a second one. Every transform of the new instance moves to the "UI" layer and the model
    /// turns 180 degrees about Y. The model camera renders into m_RenderTexture. The camera root is
    /// switched on even when the card has no resource row.
    /// </summary>
    void Setting3DModel(CCharCardInfo CharInfo)
    {
        CResCharCardInfo CharResInfo = SingletonGO<TableMGR>.Instance.GetResCharCardByIdx(CharInfo.CardIdx);
        NGUITools.DestroyChildren(LobbySceneController.Instance.m_DetailModelRoot);
        if (CharResInfo != null)
        {
            string assetName = CharResInfo.Model;
            GameObject model = UnityHelper.AssetBundles.AssetBundleManagerExtensions.LoadAndInstantiate(
                                UnityHelper.Utility.CombinePath("character", assetName),
                                assetName,
                                LobbySceneController.Instance.m_DetailModelRoot,
                                true);

            Transform[] models = model.GetComponentsInChildren<Transform>();
            m_DetailModelAnimation = model.GetComponent<Animation>();
            for (int i = 0; i < models.Length; ++i)
            {
                models[i].gameObject.layer = LayerMask.NameToLayer("UI");
            }

            model.transform.localEulerAngles = Vector3.up * 180.0f;
        }

        LobbySceneController.Instance.CharModelCamera.targetTexture = m_RenderTexture;

        LobbySceneController.Instance.m_DetailModelCameraRoot.SetActive(true);
    }


    /// <summary>
    /// Integer arithmetic. For MaxLevel above 1, the fill expression reduces to Max: with Min 2,
    /// Max 10 and MaxLevel 30 it is 2 + 29*8/29 = 10. The label shows Max, and the coroutine
    /// started below sets the bar's animated value from its first step.
    /// </summary>
    void SettingStat(int ListNum, int StrIndex, int Max, int Min, int MaxLevel, int MaxInnerValue)
    {
        m_StatBar[ListNum].StatNameLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, StrIndex);
        m_StatBar[ListNum].StatProgressBar.value = Mathf.FloorToInt(Min + ((MaxLevel - 1) * (Max - Min) / (MaxLevel - 1)));
        m_StatBar[ListNum].StatNumLabel.text = Max.ToString();

        // Animates the bar towards Max divided by the stat's MaxPT.
        StartCoroutine(coShowCharacterStatChange(m_StatBar[ListNum].StatProgressBar, Max, MaxInnerValue));
    }

    void SetSynthItemInfo(UIItemDisplayInfo SynthInfo, int Idx)
    {
        CAdventureItemInfo AdventureItemInfo = SingletonGO<TableMGR>.Instance.GetAdventureItemInfoByIdx(Idx, true);
        CResAdventureItemInfo AdventureResItemInfo = SingletonGO<TableMGR>.Instance.GetResAdventureItemInfoByResIdx(Idx);

        SynthInfo.iconTexture.mainTexture = ComUtils.AssetBundles.GetItemIcon<Texture>(AdventureResItemInfo.IconSpriteName);

        SynthInfo.gradeSprite.spriteName =
            "grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(AdventureItemInfo.Grade).ToLower();
        SynthInfo.gradeSpriteBg.spriteName =
            "img_character_bg_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(AdventureItemInfo.Grade).ToLower();
        SynthInfo.gradeSpriteLine.spriteName =
            "img_character_frame_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(AdventureItemInfo.Grade).ToLower();
    }

    /// <summary>
    /// The target fraction is targetValue divided by maxInnerValue, so 10 over 20 gives 0.5. Timer
    /// advances at 1.5 per second and Lerp clamps at 1, so the bar reaches the target after about
    /// 0.67 s. The loop ends when the bar equals the target or timer passes 2. The 2-unit limit
    /// stops the loop even if the equality check never holds. The last step writes the exact
    /// target.
    /// </summary>
    IEnumerator coShowCharacterStatChange(UIProgressBar slider, int targetValue, int maxInnerValue)
    {
        float loopTimeLimit = 2f;

        float speed = 1.5f;
        float timer = 0.0f;

        float sliderChangeValue = ((float)targetValue) / maxInnerValue;

        while (true)
        {
            float value = Mathf.Lerp(0f, sliderChangeValue, timer);
            timer += (Time.deltaTime * speed);

            slider.value = value;

            if ((slider.value == sliderChangeValue) || timer > loopTimeLimit)
            {
                slider.value = sliderChangeValue;
                break;
            }

            yield return new WaitForSeconds(0.01f);
        }

        yield return null;
    }

    #endregion
    #region UI 이벤트 함수
    /// <summary>
    /// Cancels any pending idle return, then cross-fades for 0.2 s to the next clip in the order
    /// walk, dice, skill, happy, sad. A clip that does not loop starts ReturnIdle, so the model
    /// goes back to idle when the clip ends.
    /// </summary>
    public void OnDetailModelAnimation()
    {
        if (m_Animation != null)
        {
            StopCoroutine(m_Animation);
        }
        m_Animation = null;

        string clipName = string.Empty;

        if (m_DetailModelAnimation != null)
        {
            switch (m_PlayClipCount)
            {
                case 0:
                    clipName = "walk";
                    break;
                case 1:
                    clipName = "dice";
                    break;
                case 2:
                    clipName = "skill";
                    break;
                case 3:
                    clipName = "happy";
                    break;
                case 4:
                    clipName = "sad";
                    break;
            }


            m_DetailModelAnimation.CrossFade(clipName, 0.2f);

            m_PlayClipCount++;

            if (!m_DetailModelAnimation.GetClip(clipName).isLooping)
            {
                m_Animation = StartCoroutine(ReturnIdle());
            }

            // Wraps after the fifth clip, so the next tap plays walk again.
            if (m_PlayClipCount >= 5)
                m_PlayClipCount = 0;
        }
    }

    /// <summary>
    /// Polls each frame until the clip stops playing, then plays idle.
    /// </summary>
    IEnumerator ReturnIdle()
    {
        yield return new WaitWhile(() => { return m_DetailModelAnimation.isPlaying; });
        m_DetailModelAnimation.Play("idle");
    }

    /// <summary>
    /// The flag must be set before BackButton, because DestroyContents reads it to ask for the shop
    /// character menu.
    /// </summary>
    public void OnClickShopMenu()
    {
        m_IsGoShop = true;

        BackButton();
    }

    /// <summary>
    /// Hides the synthesis effects while the vertical illustration viewer is open.
    /// </summary>
    public void OnClickShowIllustrate()
    {
        m_ComposeSynth1.FXCollaboObj.SetActive(false);
        m_ComposeSynth2.FXCollaboObj.SetActive(false);

        illustratorViewerVertical.Visible = true;
    }

    /// <summary>
    /// Closes both viewers and switches both synthesis effects back on.
    /// </summary>
    public void OnClickIllustrate()
    {
        m_ComposeSynth1.FXCollaboObj.SetActive(true);
        m_ComposeSynth2.FXCollaboObj.SetActive(true);

        illustratorViewerVertical.Visible = false;
        illustratorViewerHorizontal.Visible = false;
    }

    /// <summary>
    /// Toggles between the two orientations by the vertical viewer's current visibility, so exactly
    /// one viewer ends up visible.
    /// </summary>
    public void OnClickScreenRotate()
    {
        if (illustratorViewerVertical.Visible)
        {
            illustratorViewerVertical.Visible = false;
            illustratorViewerHorizontal.Visible = true;
        }
        else
        {
            illustratorViewerVertical.Visible = true;
            illustratorViewerHorizontal.Visible = false;
        }
    }

    /// <summary>
    /// Builds an inventory record for the clicked item with the owned count and reward flag worked
    /// out in SettingCharInfo. The first item is checked first, so if both indices are equal, its
    /// values are used. An index matching neither leaves the count at its default and GetItem
    /// false. The effects are hidden before the detail popup opens, and CheckReturnCallBack handles
    /// its result.
    /// </summary>
    public void OnClickItemInfo(int Idx)
    {
        CUserAdventureInventory AdventureItemInfo = new CUserAdventureInventory();

        AdventureItemInfo.ItemIdx = Idx;

        bool GetItem = false;
        if (m_Synth1Idx == Idx)
        {
            GetItem = m_Synth1GetPossible;
            AdventureItemInfo.ItemCnt = m_Synth1Count;
        }
        else if (m_Synth2Idx == Idx)
        {
            GetItem = m_Synth2GetPossible;
            AdventureItemInfo.ItemCnt = m_Synth2Count;
        }
        Dictionary<string, object> intent = new Dictionary<string, object>();

        intent.Add("data_adventureItem", AdventureItemInfo);
        intent.Add("GetReward", GetItem);
        intent.Add("parent", this);

        m_ComposeSynth1.FXCollaboObj.SetActive(false);
        m_ComposeSynth2.FXCollaboObj.SetActive(false);

        SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(
            AssetBundlePathes.Ui_Prefab_Lobby,
            "panel(lobby_ui_adventureItem_detail_info_popup)",
            GameCommon.m_UiCenter,
            intent,
            CheckReturnCallBack,
            null,
            false
            );
    }

    /// <summary>
    /// A null result does nothing. With "return_adventureItem_detail_popup" and
    /// "adventure_direct_detail_popup" both present, the adventure index and type are stored. If
    /// the popup flag is true, m_IsAdventureDirect is set and this popup closes, so DestroyContents
    /// returns the jump. With the first key present but the second absent, nothing happens. Without
    /// the first key, SettingCharInfo runs again to refresh counts and effects.
    /// </summary>
    void CheckReturnCallBack(Dictionary<string, object> dic)
    {
        if (dic != null)
        {
            if (dic.ContainsKey("return_adventureItem_detail_popup") == true)
            {
                if (dic.ContainsKey("adventure_direct_detail_popup") == true)
                {
                    bool isPopup = (bool)dic["adventure_direct_detail_popup"];

                    // The adventure type is looked up now, because DestroyContents sends it back
                    // together with the index.
                    m_AdventureIdx = (int)dic["return_adventureItem_detail_popup"];
                    CAdventureInfo adventureInfo = SingletonGO<TableMGR>.Instance.GetAdventureInfoByIdx(m_AdventureIdx);
                    m_AdventureType = adventureInfo.AdventureType;

                    if (isPopup)
                    {
                        m_IsAdventureDirect = true;

                        BackButton();
                    }
                }
            }
            else
            {
                SettingCharInfo(m_CharInfo);
            }
        }
    }
    #endregion
}
