using dalmeTra.BlueMarbleM.Client;
using UnityEngine;

/// <summary>
/// 게임내 스킬 아이템 툴팁 UI.
/// </summary>
public sealed class UIToolTip_HeroSkill : ViewController
{
    /// <summary>
    /// 툴팁 UI 컴포넌트들의 출력 위치.
    /// </summary>
    public enum POSTYPE
    {
        /// <summary>
        /// The value is passed to SetPosPerType, but the placement there is the same for every
        /// value.
        /// </summary>
        LEFT,
        CENTER,
        RIGHT
    }

	/// <summary>
    /// 기본 박스의 높이.
    /// </summary>
	private const float DEFAULT_BOX_HEIGHT = 127f;

    /// <summary>
    /// 기본 박스의 거리.
    /// </summary>
    private const float DEFAULT_BOX_DIST = 115f;
    
    /// <summary>
    /// 꼬리의 높이.
    /// </summary>
    private const float DEFAULT_TAIL_HEIGHT = 60f;

	[SerializeField] private UILabel tipLabel;

	/// <summary>
	/// 연동된 스킬 아이템.
	/// </summary>
	public ItemUI_HeroSkill itemInfo;

    /// <summary>
    /// 영웅 이름 텍스트.
    /// </summary>
    public UILabel heroName;

    /// <summary>
    /// 정보.
    /// </summary>
    public UILabel infoTxt;

    /// <summary>
    /// 꼬리의 위치.
    /// </summary>
    public Transform tailTr;

    /// <summary>
    /// 박스의 위치.
    /// </summary>
    public Transform boxTr;

    /// <summary>
    /// 스킬 아이템 툴팁에 접근하는 인스턴스.
    /// </summary>
    public UIToolTip_HeroSkill instance { get; set; }

    /// <summary>
    /// 초기화.
    /// </summary>
    /// <param name="idx"></param>
	public void Init(dalmeTra.BlueMarbleM.Client.UI.ItemUI_HeroSkillBtn item, POSTYPE posType)
	{
		if (item == null)
			return;
		
		// This assumes item.data is not null; only item itself is checked.
		itemInfo.Init(item.data, null, null, null);

        int heroIdx = item.data.m_HeroIdx;
        CCharHeroInfo info = SingletonGO<TableMGR>.Instance.GetCharHeroInfoByIdx(heroIdx);
        // Only the hero's first skill is shown in the description; info would throw here if the
        // hero lookup returned null.
        CCharHeroSkillInfo skillInfo = SingletonGO<TableMGR>.Instance.GetCharHeroSkillInfoBySkillIdx(info.Skill[0]);
        CCharInfo cCharInfo = SingletonGO<TableMGR>.Instance.GetCharInfoByHeroIdx(heroIdx);

        // cCharInfo is used without a null check.
        heroName.text = SingletonGO<StrMGR>.Instance.GetString(cCharInfo.CharNameStrIdx);

		if (skillInfo != null)
		{
            string actionStr = string.Format(" [FFE670]{0}[-]", ComUtils.StringFormat(SingletonGO<StrMGR>.Instance.GetString(skillInfo.ActionStrIdx), skillInfo.Aparam));
            // The condition text is followed by the action text in highlight color, with Aparam
            // filled into the action string.
            infoTxt.text = string.Format("{0}{1}", SingletonGO<StrMGR>.Instance.GetString(skillInfo.ConditionStrIdx), actionStr);
        }
        else
            infoTxt.text = string.Format("[FF0000FF]{0}[-]", SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 176));

        // The tooltip is parented to the button with unit scale and zero local offset.
        SetPosPerType(item.transform, posType);

        // 히어로 소환 비용
        if (tipLabel != null)
        {
            // skillInfo is reused here for the basic skill, so the value it held for the
            // description is replaced.
            skillInfo = SingletonGO<TableMGR>.Instance.GetCharHeroSkillInfoBySkillIdx(info.BasicSkill);
            tipLabel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 197), ComUtils.GetHeroSkillSummonMoney(skillInfo, info.MaxLv, item.data.m_HeroLevel));
        }

		// The object is activated only at the end, after all text and placement are set.
		gameObject.SetActive(true);
	}

    /// <summary>
    /// 표시 위치에 따른 툴팁 띄우기.
    /// </summary>
    /// <param name="tgtPos"></param>
    /// <param name="posType"></param>
    private void SetPosPerType(Transform tgtPos, POSTYPE posType)
    {
        transform.SetParent(tgtPos);
        transform.localScale = Vector3.one;
        transform.localPosition = Vector3.zero;
    }
}
