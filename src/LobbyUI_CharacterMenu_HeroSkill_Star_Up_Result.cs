/*
 * Shows the result screen after a hero's star grade or level goes up, with the hero's model,
 * labels and a row of grade icons. CreateContents reads the passed Intent once, copies the hero
 * data into a field the view keeps, and hands off to SkillInfo for a grade-up or LevelInfo for a
 * level-up. Both of these load the model and start PopupSkillInfo, which chains sounds and
 * animations and finally reveals the detail panel. The close handler uses that panel's visibility
 * to decide between closing the view and skipping ahead with SkipSkillInfo.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityHelper;
using UnityHelper.AssetBundles;
using dalmeTra.BlueMarbleM.Client;

public sealed class LobbyUI_CharacterMenu_HeroSkill_Star_Up_Result : ViewController
{
    public Transform m_ModelRoot;

    public GameObject    m_HeroSkilDetail;

    public Animation          m_Animation;
    public UISprite           m_title;
    public UILabel            m_starLbl;
    public UILabel            m_conditionLbl;
    public UILabel            m_actionLbl;
    public UILabel            m_HeroName;
    public UITexture          m_HeropieceTexture;
    public List<GameObject>   m_GradeList;
    public List<GameObject>   m_GradeBGList;
    public GameObject   m_HeroPieceObj;
    public Transform          m_LevelTransform;
    public Transform          m_UpTransform;

    private Animation m_CharacterAnimation;
    /// <summary>
    /// Holds this view's own copy of the hero data; CreateContents fills it field by field from the
    /// Intent, and the two info methods read from it.
    /// </summary>
    private DataUI_HeroSkill             m_DataUI_HeroSkill = new DataUI_HeroSkill();

    void Start()
    {
        // Puts the lobby top menu two depth steps below this view's panel.
        SingletonGO<ViewControllerMGR>.Instance.LobbyUITopMenu.SetLobbyTopMenuDepth(RootView.GetComponent<UIPanel>().depth - 2);
    }

    public override void CreateContents()
    {
        // Without an Intent nothing is set up, and the title is not made pixel-perfect either.
        if (Intent == null)
            return;

        if (Intent.ContainsKey("data_UI_HeroSkillup_Result"))
        {
            // The grade limit decides how many grade icons show and how they are laid out; any
            // icon at an index of gradeCount or more is hidden.
            int gradeCount = SingletonGO<TableMGR>.Instance.SystemInfoData.GetHeroGradeLimit.val;
            for (int i = 0; i < m_GradeBGList.Count; i++)
            {
                if (i > (gradeCount - 1))
                {
                    m_GradeBGList[i].SetActive(false);
                }
            }
            // An odd count lays the icons out around a centre icon at x 0, 44 units apart. With 5
            // icons, GradeValueCount starts at 2, the height at 190 and the width at 176, so x
            // runs -88, -44, 0, 44, 88 and y runs 190, 200, 210, 200, 190. The step flips to -10
            // once the height reaches 210.
            if (gradeCount % 2 != 0)
            {
                float GradeValue       = (gradeCount * 0.5f);
                int   GradeHeightWeith = 10;
                int   GradeValueCount  = Mathf.FloorToInt(GradeValue);
                int   GradeHeightCount = 210 - (GradeValueCount * GradeHeightWeith);
                float GradeWidth       = 44 * GradeValueCount * 2;

                // m_GradeBGList and m_GradeList must both hold at least gradeCount entries,
                // because each index up to gradeCount - 1 is written.
                for (int i = 0; i < gradeCount; i++)
                {
                    // The foreground icon is placed on the same spot as its background.
                    m_GradeBGList[i].transform.localPosition = new Vector3((44 * GradeValueCount) - GradeWidth, GradeHeightCount);
                    m_GradeList[i].transform.localPosition   = m_GradeBGList[i].transform.localPosition;
                    GradeValueCount++;

                    if (GradeHeightCount == 210)
                        GradeHeightWeith *= -1;
            
                    GradeHeightCount += GradeHeightWeith;
                }
            }
            else
            {
                // An even count offsets x by half a slot so no icon sits at 0. With 4 icons the
                // width is 132 and x runs -66, -22, 22, 66.
                int   gradeValue       = (int)(gradeCount * 0.5f);
                int   gradeHeightWeith = 10;
                int   gradeValueCount  = gradeValue;
                int   gradeHeightCount = (210 - ((gradeValue - 1) * gradeHeightWeith));
                float gradeWidth       = (44 * (gradeValueCount - 0.5f) * 2);

                for (int i = 0; i < gradeCount; i++)
                {
                    m_GradeBGList[i].transform.localPosition = new Vector3((44 * (gradeValueCount - 0.5f)) - gradeWidth, gradeHeightCount);
                    m_GradeList[i].transform.localPosition   = m_GradeBGList[i].transform.localPosition;
                    gradeValueCount++;

                    if (gradeHeightCount == 210 && i > gradeValue)
                        gradeHeightWeith *= -1;

                    // The height does not step after the two middle indices, gradeValue - 1 and
                    // gradeValue.
                    if (i != gradeValue && i != (gradeValue - 1))
                        gradeHeightCount += gradeHeightWeith;
                }
            }

            SingletonGO<ViewControllerMGR>.Instance.LobbyUITopMenu.UpdateToggleTopMenu(true, false);

            // The cast fails at runtime if the stored value is not a DataUI_HeroSkill. A null
            // value leaves the field at its defaults.
            DataUI_HeroSkill dataUI_HeroSkill = (DataUI_HeroSkill)Intent["data_UI_HeroSkillup_Result"];

            if (dataUI_HeroSkill != null)
            {
                m_DataUI_HeroSkill.m_SlotIdx            = dataUI_HeroSkill.m_SlotIdx;
                m_DataUI_HeroSkill.m_UserHeroIdx        = dataUI_HeroSkill.m_UserHeroIdx;
                m_DataUI_HeroSkill.m_ResIdx             = dataUI_HeroSkill.m_ResIdx;
                m_DataUI_HeroSkill.m_Used               = dataUI_HeroSkill.m_Used;
                m_DataUI_HeroSkill.m_HeroIdx            = dataUI_HeroSkill.m_HeroIdx;
                m_DataUI_HeroSkill.m_PieceCnt           = dataUI_HeroSkill.m_PieceCnt;
            }

            SkillInfo();
        }
        else if (Intent.ContainsKey("data_UI_HeroLevelup_Result") == true)
        {
            SingletonGO<ViewControllerMGR>.Instance.LobbyUITopMenu.UpdateToggleTopMenu(true, false);

            DataUI_HeroSkill dataUI_HeroSkill = (DataUI_HeroSkill)Intent["data_UI_HeroLevelup_Result"];

            if (dataUI_HeroSkill != null)
            {
                m_DataUI_HeroSkill.m_SlotIdx            = dataUI_HeroSkill.m_SlotIdx;
                m_DataUI_HeroSkill.m_UserHeroIdx        = dataUI_HeroSkill.m_UserHeroIdx;
                m_DataUI_HeroSkill.m_ResIdx             = dataUI_HeroSkill.m_ResIdx;
                m_DataUI_HeroSkill.m_Used               = dataUI_HeroSkill.m_Used;
                m_DataUI_HeroSkill.m_HeroIdx            = dataUI_HeroSkill.m_HeroIdx;
                m_DataUI_HeroSkill.m_PieceCnt           = dataUI_HeroSkill.m_PieceCnt;
            }

            // The condition label is built from two string-table entries set side by side.
            m_conditionLbl.text = string.Format("{0}{1}", SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 165), SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 16));

            // This branch requires "prevLevel" and "curLevel" to be present in the Intent as boxed
            // ints.
            LevelInfo((int)Intent["prevLevel"], (int)Intent["curLevel"]);
        }

        // Intent is cleared so its data is used only this one time.
        Intent = null;
        m_title.MakePixelPerfect();
    }

    public void OnClickCloseViewController()
    {
        // The detail panel is active only after the popup or skip sequence has run. At that point
        // the click closes the view and starts the gold-subtract effect at the gold icon.
        if (m_HeroSkilDetail.activeSelf == true)
        {
            SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this, true);

            LobbySceneController.Instance.performanceSubtractGold(LobbySceneController.Instance.m_GoldIconTransForm, 1.5f, true);
        }
        else if (m_HeroPieceObj != null)
        {
            // Before that point the click skips the rest of the result animation.
            StartCoroutine(SkipSkillInfo());
        }
    }

    private void LevelInfo(int prevLevel, int curLevel)
    {
        CResCharHeroInfo   chero  = SingletonGO<TableMGR>.Instance.GetResCharHeroByIdx(m_DataUI_HeroSkill.m_ResIdx);
        // A non-negative m_HeroIdx selects that hero's table row. Otherwise the star-up lookup by
        // resource index is used.
        CCharHeroInfo      hero   = m_DataUI_HeroSkill.m_HeroIdx > -1 ? SingletonGO<TableMGR>.Instance.GetCharHeroInfoByIdx(m_DataUI_HeroSkill.m_HeroIdx, true) : SingletonGO<TableMGR>.Instance.GetCharHeroNextStarUpInfoByIdx(m_DataUI_HeroSkill.m_ResIdx, 1, true);
        CCharHeroSkillInfo hskill = SingletonGO<TableMGR>.Instance.GetCharHeroSkillInfoBySkillIdx(hero.BasicSkill);

        CResItemInfo       item   = SingletonGO<TableMGR>.Instance.GetResItemInfoByResIdx(hero.UpgradeReqIdx);

        // Any previously shown model is removed before the new one is added under m_ModelRoot.
        NGUITools.DestroyChildren(m_ModelRoot);

        GameObject model = AssetBundleManagerExtensions.LoadAndInstantiate(Utility.CombinePath("character", chero.Model), chero.Model, m_ModelRoot, true);
        model.layer = LayerMask.NameToLayer("UI");
        
        m_CharacterAnimation = model.GetComponent<Animation>();
        
        // Every child transform is moved to the UI layer as well, since setting the root's layer
        // does not change its children.
        Transform[] objects       = model.GetComponentsInChildren<Transform>();

        for (int i = 0; i < objects.Length; i++)
        {
            objects[i].gameObject.layer = LayerMask.NameToLayer("UI");
        }

        m_HeropieceTexture.mainTexture = ComUtils.AssetBundles.GetItemIcon<Texture>(item);

        // In the level-up view, m_starLbl shows the old level and m_HeroName shows the new one.
        m_starLbl.text      = string.Format("Lv.{0}", prevLevel);
        m_HeroName.text = string.Format("Lv.{0}", curLevel);
        // The summon money is worked out from the skill, the hero's max level and the new level.
        // It is inserted into the action string and wrapped in a colour tag.
        string SummonMoneyStr = string.Format(" [FFE670]{0}[-]", string.Format(SingletonGO<StrMGR>.Instance.GetString(hskill.ActionStrIdx), ComUtils.GetHeroSkillSummonMoney(hskill, hero.MaxLv, curLevel)));
        m_actionLbl.text    = string.Format("{0}{1}", SingletonGO<StrMGR>.Instance.GetString(hskill.ConditionStrIdx), SummonMoneyStr);
        StartCoroutine(PopupSkillInfo());
    }

    private void SkillInfo()
    {
        CCharInfo          cinfo = SingletonGO<TableMGR>.Instance.GetCharInfoByResIdx(m_DataUI_HeroSkill.m_ResIdx);
        CResCharHeroInfo   chero = SingletonGO<TableMGR>.Instance.GetResCharHeroByIdx(m_DataUI_HeroSkill.m_ResIdx);
        CCharHeroInfo      hero  = m_DataUI_HeroSkill.m_HeroIdx > -1 ? SingletonGO<TableMGR>.Instance.GetCharHeroInfoByIdx(m_DataUI_HeroSkill.m_HeroIdx, true) : SingletonGO<TableMGR>.Instance.GetCharHeroNextStarUpInfoByIdx(m_DataUI_HeroSkill.m_ResIdx, 1, true);
        // Unlike LevelInfo, the skill shown here comes from the first entry of hero.Skill, not
        // from BasicSkill.
        CCharHeroSkillInfo hskill = SingletonGO<TableMGR>.Instance.GetCharHeroSkillInfoBySkillIdx(hero.Skill[0]);


        CResItemInfo       item   = SingletonGO<TableMGR>.Instance.GetResItemInfoByResIdx(hero.UpgradeReqIdx);

        NGUITools.DestroyChildren(m_ModelRoot);

        GameObject model = AssetBundleManagerExtensions.LoadAndInstantiate(Utility.CombinePath("character", chero.Model), chero.Model, m_ModelRoot, true);
        model.layer = LayerMask.NameToLayer("UI");
        
        m_CharacterAnimation = model.GetComponent<Animation>();
        
        Transform[] objects = model.GetComponentsInChildren<Transform>();

        for (int i = 0; i < objects.Length; i++)
        {
            objects[i].gameObject.layer = LayerMask.NameToLayer("UI");
        }
        
        m_Animation.gameObject.SetActive(true);
        // The clip name is the star count appended to a fixed prefix, so a clip must exist for
        // every star value.
        m_Animation.Play("hero_upgrade_ani" + hero.Stars.ToString());
        m_starLbl.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 249), hero.Stars.ToString());
        m_conditionLbl.text = SingletonGO<StrMGR>.Instance.GetString(hskill.ConditionStrIdx);
        // The action string is formatted with the first three Aparam values, so Aparam needs at
        // least three entries.
        m_actionLbl.text    = string.Format(SingletonGO<StrMGR>.Instance.GetString(hskill.ActionStrIdx), hskill.Aparam[0], hskill.Aparam[1], hskill.Aparam[2]);
        m_HeroName.text = SingletonGO<StrMGR>.Instance.GetString(cinfo.CharNameStrIdx);
        m_title.spriteName = "img_gradeup_result";

        m_HeropieceTexture.mainTexture = ComUtils.AssetBundles.GetItemIcon<Texture>(item);
        StartCoroutine(PopupSkillInfo());
    }

    IEnumerator PopupSkillInfo()
    {
        SoundManager.Instance.PlaySound("HERO_UPGRADE", SoundInfoData.SoundType.FX);

        // The coroutine waits for the result animation to finish before the success sound and the
        // hero's "happy" clip play.
        yield return new WaitWhile(() => { return m_Animation.isPlaying; });
        
        SoundManager.Instance.PlaySound("HERO_UPGRADE_SUCCES", SoundInfoData.SoundType.FX);

        m_CharacterAnimation.Play("happy");

        Config.GetVibrate();

        // The detail panel is shown here, which turns the close button's next click into a real
        // close.
        m_HeroSkilDetail.SetActive(true);
        
        // Once "happy" finishes, the model returns to "idle".
        yield return new WaitWhile(() => { return m_CharacterAnimation.isPlaying; });
        
        m_CharacterAnimation.Play("idle");
    }

    IEnumerator SkipSkillInfo()
    {
        SoundManager.Instance.PlaySound("HERO_UPGRADE_SUCCES", SoundInfoData.SoundType.FX);

        // The result animation is stopped. The piece object is hidden, and the level and up
        // transforms are set to scale one, so they appear at full size without waiting for the
        // animation.
        m_Animation.Stop();
        m_HeroPieceObj.SetActive(false);
        m_LevelTransform.localScale = Vector3.one;
        m_UpTransform.localScale    = Vector3.one;

        m_CharacterAnimation.Play("happy");

        Config.GetVibrate();

        m_HeroSkilDetail.SetActive(true);
        
        yield return new WaitWhile(() => { return m_CharacterAnimation.isPlaying; });
        
        m_CharacterAnimation.Play("idle");
    }
}
