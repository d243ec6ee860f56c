/*
 * Fills a tooltip popup from table data for either a hero or an oopart; which one depends on the
 * Init overload called. Each Init sets the UIPanel depth and looks up the skill record through
 * TableMGR. It then finds child widgets by name (SkillIcon, Title, Name, text, Star, Grade) and
 * fills or hides each one it finds, skipping any that are absent. Start, which Unity runs before
 * the object's first frame, moves the tooltip to local z -400 without touching its text. Tapping
 * the screen calls onClickScreen, which destroys the whole object.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainUI_CharToolTip : MonoBehaviour
{
	void Start ()
    {
        ZpositionChange();
	}

    /// <summary>
    /// Hero version: only the first skill index, Skill[0], is looked up. The icon and Name widgets
    /// are left as they are, the text shows the condition string and the action string formatted
    /// with Aparam[0] and Aparam[1], and the Grade label is hidden.
    /// </summary>
    public void Init(CCharHeroInfo heroInfo, int slotNum, int depth) // depth추가
    {
        // An NGUI panel with a higher depth draws over panels with a lower one, so the caller's
        // depth decides whether the tooltip sits above the UI that opened it.
        UIPanel panel = this.gameObject.GetComponent<UIPanel>();
        if (panel != null)
        {
              panel.depth = depth;
        }
       
        // 헤로 스킬을 구함.
        CCharHeroSkillInfo skillInfo = SingletonGO<TableMGR>.Instance.GetCharHeroSkillInfoBySkillIdx(heroInfo.Skill[0]);
        
        // 스킬 아이콘 이미지를 구함
        UITexture skillIcon = ComUtils.GetComponentInChildren<UITexture>(this.gameObject, "SkillIcon");
        if (skillIcon != null)
        {
        }

        // 주력 타이틀은 비워줌
        UILabel tooltipTitle = ComUtils.GetComponentInChildren<UILabel>(this.gameObject, "Title");
        if (tooltipTitle != null)
            tooltipTitle.text = string.Empty;

        // 스킬 이름은 입력하지 않음.
        UILabel tooltipName = ComUtils.GetComponentInChildren<UILabel>(this.gameObject, "Name");
        if (tooltipName != null)
        {
        }

        // 로드 할 아이디는 ConditionStrIdx. 음 변환된 문장은 long 그리고 변수 둘.
        // action까지 포함해야 스킬의 타이틀.
        UILabel tooltipText = ComUtils.GetComponentInChildren<UILabel>(this.gameObject, "text");
        if (tooltipText != null)
        {
                // The condition line comes first, then a line break, then the action line wrapped
                // in an NGUI colour tag that [-] closes, so only the action line is tinted. An
                // action string with a placeholder above {1} would make string.Format throw
                // FormatException.
                tooltipText.text = SingletonGO<StrMGR>.Instance.GetString(skillInfo.ConditionStrIdx) +
                                       "\r\n" + "[00FFFFFF]" + string.Format(SingletonGO<StrMGR>.Instance.GetString(skillInfo.ActionStrIdx), skillInfo.Aparam[0], skillInfo.Aparam[1]) + "[-]";
        }

        // 아이콘 위에는 별모양을.
        UISprite tooltipStar = ComUtils.GetComponentInChildren<UISprite>(this.gameObject, "Star");
        if (tooltipStar != null)
        {
            // The sprite name is built from the star count, e.g. 3 stars gives icon_grade_star3.
            // MakePixelPerfect then sizes the widget to that sprite.
            tooltipStar.spriteName = "icon_grade_star" + heroInfo.Stars.ToString();
            tooltipStar.MakePixelPerfect();
        }

        // 마지막으로 렙이 있으니. 렙 정보를 삭제 시켜 줌.
        UILabel tooltipGrade = ComUtils.GetComponentInChildren<UILabel>(this.gameObject, "Grade", false);
        if (tooltipGrade != null)
            tooltipGrade.gameObject.SetActive(false);        
    }

    /// <summary>
    /// Oopart version: the icon comes from the resource record's sprite name and Name shows the
    /// oopart's own name. The action string gets only Aparam[0], the star widget is hidden and
    /// Grade shows the converted grade instead.
    /// </summary>
    public void Init(CCharOopartsInfo oopartsInfo, int slotNum, int depth) // depth추가
    {
        UIPanel panel = this.gameObject.GetComponent<UIPanel>();
        if (panel != null)
        {
            panel.depth = depth;
        }

        // 오파츠 스킬을 구함.
        CCharOopartsResourceInfo charOopartsRes = SingletonGO<TableMGR>.Instance.GetOopartsResourceInfoByResIdx(oopartsInfo.ResIdx);
        CCharOopartsSkillInfo skillInfo = SingletonGO<TableMGR>.Instance.GetOopartsSkillInfoByIdx(oopartsInfo.Skill[0]);

        // 스킬 아이콘 이미지를 구함
        UITexture skillIcon = ComUtils.GetComponentInChildren<UITexture>(this.gameObject, "SkillIcon");
        if (skillIcon != null)
        {
            skillIcon.mainTexture = ComUtils.AssetBundles.GetOpartsIcon<Texture>(charOopartsRes.IconSpriteName);
        }

        // 주력 타이틀은 비워줌
        UILabel tooltipTitle = ComUtils.GetComponentInChildren<UILabel>(this.gameObject, "Title");
        if (tooltipTitle != null)
        {
            tooltipTitle.text = string.Empty;
        }

        // 스킬 이름은 오파츠 이름으로 채움.
        UILabel tooltipName = ComUtils.GetComponentInChildren<UILabel>(this.gameObject, "Name");
        if (tooltipName != null)
        {
            tooltipName.text = SingletonGO<StrMGR>.Instance.GetString(oopartsInfo.NameStrIdx);
        }

        // 로드 할 아이디는 ConditionStrIdx. 음 변환된 문장은 long 그리고 변수 둘.
        // action까지 포함해야 스킬의 타이틀.
        UILabel tooltipText = ComUtils.GetComponentInChildren<UILabel>(this.gameObject, "text");
        if (tooltipText != null)
        {
            tooltipText.text = SingletonGO<StrMGR>.Instance.GetString(skillInfo.ConditionStrIdx) +
                                   "\r\n" + "[00FFFFFF]" + string.Format(SingletonGO<StrMGR>.Instance.GetString(skillInfo.ActionStrIdx), skillInfo.Aparam[0]) + "[-]";
        }
        // A Skill[1] of -1 skips this step; any other value is formatted into string 811 and
        // appended in its own colour tag, directly after the action line with no line break.
        if (oopartsInfo.Skill[1] != -1)
        {
            tooltipText.text = tooltipText.text + "[E18E1BFF]" + string.Format(SingletonGO<StrMGR>.Instance.GetString(811), oopartsInfo.Skill[1]) + "[-]";
        }
        // 아이콘 위에는 별모양을. 오파츠는 등급만 표시.
        UISprite tooltipStar = ComUtils.GetComponentInChildren<UISprite>(this.gameObject, "Star");
        if (tooltipStar != null)
        {
            tooltipStar.gameObject.SetActive(false);
        }

        // 마지막으로 렙이 있으니 등급 정보를 표시.
        UILabel tooltipGrade = ComUtils.GetComponentInChildren<UILabel>(this.gameObject, "Grade", false);
        if (tooltipGrade != null)
        {
            tooltipGrade.text = SingletonGO<TableMGR>.Instance.CharacterGradeConverter(oopartsInfo.grade);
        }
    }

    /// <summary>
    /// 툴팁정보일때 Z축을 -400f로 변경
    /// </summary>
    void ZpositionChange()
    {
        // Vector3 is a value type, so the copy is edited and assigned back; x and y stay where
        // they were.
        Vector3 post = transform.localPosition;
        post.z = -400f;
        transform.localPosition = post;
    }

    /// <summary>
    /// The tooltip object itself is destroyed, so the next display needs a fresh instance and a new
    /// Init call.
    /// </summary>
    public void onClickScreen()
    {
        Destroy(this.gameObject);
    }
}
