/*
 * Shows the result of an ooparts enchant attempt. CreateContents copies the before and after item
 * data, the success and max flags and two texts out of Intent, then SetInfo draws the item as it
 * was before, picks the title sprite and sound, and starts DelayShowResultInfo. That coroutine
 * waits for m_Animation to stop, reveals the result panel and either shows the new level with the
 * success effect or shows the fail effect. The popup can only be closed after that panel is
 * visible.
 */
using dalmeTra.BlueMarbleM.Client;
using UnityEngine;
using System.Collections;

public sealed class LobbyUI_CharacterMenu_Ooparts_Enchant_Result_Popup : ViewController
{
    [System.Serializable]
    public struct OopartsObjInfo
    {
        public UISprite BG;
        public UISprite LineBG;
        public UISprite Grade;
        public UILabel Enchant;
        public UITexture Icon;
    }

    public OopartsObjInfo OopartsInfo;

    public UISprite m_ResultTitle;
    public UILabel m_OopartsName;
    public UILabel m_SkillInfo;
    public UILabel m_FailInfo;
    public Animation m_Animation;
    public GameObject m_ResultInfoObj;
    public GameObject m_FXSuccess;
    public GameObject m_FXFaill;

    DataUI_Ooparts m_CurrentInfo;
    DataUI_Ooparts m_ResultInfo;
    bool m_IsResult;
    bool m_IsMax;

    // Use this for initialization
    void Start()
    {
        // Stays hidden until DelayShowResultInfo turns it on, so clicks to close during the
        // animation are ignored.
        m_ResultInfoObj.SetActive(false);
        // Puts the top menu two depths below this popup's panel; a panel depth of 50 gives the top
        // menu 48.
        SingletonGO<ViewControllerMGR>.Instance.LobbyUITopMenu.SetLobbyTopMenuDepth(RootView.GetComponent<UIPanel>().depth - 2);
    }

    public void OnClickCloseViewController()
    {
        // 강화 결과 스킬 내용이 표시된 상태에서 강화 결과 완료창을 클릭 가능하도록 보정
        if (m_ResultInfoObj.activeSelf == true)
        {
            // Runs the gold-subtract effect before the popup is removed.
            LobbySceneController.Instance.performanceSubtractGold(LobbySceneController.Instance.m_GoldIconTransForm, 1.5f, true);
            SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this, true);
        }
    }

    public override void CreateContents()
    {
        // With no Intent, nothing is read and SetInfo is not called.
        if (Intent != null)
        {
            // 결과 팝업에 전달 받은 데이터 확인.
            if (Intent.ContainsKey("ooparts_enchant_result_popup"))
            {
                // The casts need each value to have exactly the stored type, or they throw.
                m_CurrentInfo = (DataUI_Ooparts)Intent["currentinfo"];
                m_ResultInfo = (DataUI_Ooparts)Intent["resultinfo"];
                m_IsResult = (bool)Intent["isresult"];
                m_IsMax = (bool)Intent["ismax"];
                m_SkillInfo.text = (string)Intent["skillinfo"];
                m_FailInfo.text = (string)Intent["faillinfo"];

                // An empty fail text hides its label.
                if(m_FailInfo.text == string.Empty)
                {
                    m_FailInfo.gameObject.SetActive(false);
                }
            }
            SetInfo();
        }
    }

    public void SetInfo()
    {
        CCharOopartsInfo infoTable = SingletonGO<TableMGR>.Instance.GetOopartsInfoByIdx(m_CurrentInfo.m_OpartIdx, true);
        CCharOopartsResourceInfo resourceInfoTable = SingletonGO<TableMGR>.Instance.GetOopartsResourceInfoByResIdx(infoTable.ResIdx);

        // The same lower-cased grade string forms the suffix of all three sprite names.
        OopartsInfo.BG.spriteName = "img_ooparts_back_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(m_CurrentInfo.m_Grade).ToLower();
        OopartsInfo.LineBG.spriteName = "img_ooparts_frame_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(m_CurrentInfo.m_Grade).ToLower();
        OopartsInfo.Grade.spriteName = "oopart_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(m_CurrentInfo.m_Grade).ToLower();
        OopartsInfo.Icon.mainTexture = ComUtils.AssetBundles.GetOpartsIcon<Texture>(resourceInfoTable.IconSpriteName);
        // At level 3 the label reads "+3" and the name becomes "+3 " plus the name string; at
        // level 0 the label is hidden and the name has no prefix.
        OopartsInfo.Enchant.text = string.Format("+{0}", m_CurrentInfo.m_Level);

        if(m_CurrentInfo.m_Level == 0)
        {
            OopartsInfo.Enchant.gameObject.SetActive(false);
            m_OopartsName.text = SingletonGO<StrMGR>.Instance.GetString(infoTable.NameStrIdx);
        }
        else
        {
            m_OopartsName.text = string.Format("{0} {1}", OopartsInfo.Enchant.text, SingletonGO<StrMGR>.Instance.GetString(infoTable.NameStrIdx));
        }
       
        // Success with the max flag shows the full-success title, success alone shows the plain
        // success title, and failure shows the fail title. MakePixelPerfect resizes the sprite to
        // its new image.
        if (m_IsResult == true)
        {
            UnityHelper.MonoSingleton<SoundManager>.Instance.PlaySound("OOPARTS_ENCHACING_SUCCESS", SoundInfoData.SoundType.FX);
            if (m_IsMax == true)
            {
                m_ResultTitle.spriteName = "img_enhance_full_success";
                m_ResultTitle.MakePixelPerfect();
            }
            else
            {
                m_ResultTitle.spriteName = "img_enhance_success";
                m_ResultTitle.MakePixelPerfect();
            }
        }
        else
        {
            UnityHelper.MonoSingleton<SoundManager>.Instance.PlaySound("OOPARTS_ENCHACING_FAIL", SoundInfoData.SoundType.FX);
            m_ResultTitle.spriteName = "img_enhance_fail";
            m_ResultTitle.MakePixelPerfect();
        }

        // The looked-up table row is passed in so the coroutine can reuse its name string index.
        StartCoroutine(DelayShowResultInfo(infoTable));
    }

    IEnumerator DelayShowResultInfo(CCharOopartsInfo oopartsCurrentInfo)
    {
        // Checked every frame until the animation stops playing.
        yield return new WaitWhile(() => m_Animation.isPlaying);
        m_ResultInfoObj.SetActive(true);

        if (m_IsResult == true)
        {
            // Turned back on because a level of 0 hid it in SetInfo.
            OopartsInfo.Enchant.gameObject.SetActive(true);
            OopartsInfo.Enchant.text = string.Format("+{0}", m_ResultInfo.m_Level);

            CCharOopartsGrowupInfo growupInfo = SingletonGO<TableMGR>.Instance.GetCharOopartsGrowupInfoByGrade(m_ResultInfo.m_Grade);
            if (growupInfo != null)
            {
                // A level at or above the grade's MaxEnhance takes the grade colour, and any lower
                // level is white. If there is no growup row for the grade, the colour is left
                // unchanged.
                if (growupInfo.MaxEnhance <= m_ResultInfo.m_Level)
                {
                    OopartsInfo.Enchant.color = ComUtils.OopartsGradeColorConverter(m_ResultInfo.m_Grade);
                }
                else
                {
                    OopartsInfo.Enchant.color = Color.white;
                }
            }

            // The name is rebuilt with the new level prefix, but the name string still comes from
            // the pre-enchant table row.
            m_OopartsName.text = string.Format("{0} {1}", OopartsInfo.Enchant.text, SingletonGO<StrMGR>.Instance.GetString(oopartsCurrentInfo.NameStrIdx));
            m_FXSuccess.SetActive(true);
        }
        else
        {
            m_FXFaill.SetActive(true);
        }
    }
}
