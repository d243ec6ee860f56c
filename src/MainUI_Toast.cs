/*
 * Shows one toast at a time. SetToast hides the default, hero skill and emergency panels, picks
 * the one matching the ToastType and fills its text. It then activates that panel, moves it to
 * local z -1000 and remembers it in activeToast. SetToastPosition acts on that remembered panel,
 * and ColliderEnable acts on the serialized box collider. Hero skill toasts pull the hero,
 * character, icon and skill records through TableMGR and build their detail text with
 * SetHeroSkillText, which picks a format by how many leading Aparam values are not -1.
 */
using static dalmeTra.BlueMarbleM.Client.Global;
using UnityEngine;
using UnityEngine.UI;
using UnUse;

// UI 이벤트 토스트
public sealed class MainUI_Toast : ViewController
{
	[Space]
	[SerializeField]
	BoxCollider boxCollider; //토스트 창 출력시 박스 콜라이더 활성화해서 클릭하면 닫히도록 유도 하기

	[Space]
	public GameObject m_ToastDefault; //토스트 창 ( 기본 출력 창)
	public UILabel m_UiDefaultMessage;

	[Space]
	[SerializeField]
	private UIToastInfo emergencyToast;

	[Space]
	public GameObject m_ToastHeroSkill;	// 영웅 스킬
	public UITexture m_HeroIcon;
	public UILabel m_HeroName;
	public UILabel m_HeroInfo;
	public UILabel m_HeroInfoDetail;
	public UISprite m_HeroGrade;

	[Space]
	public GameUI_ToastMarbleShock uiToastMarbleShock;		// 마블쇼크 토스트 팝업 출력

	private ToastType m_ToastType; //토스트 타입
	private GameObject activeToast;//토스트 창 Z(-1000) 위치 하기

	/// <summary>
	/// Read-only access to the emergency toast, so callers can reach its component directly.
	/// </summary>
	public UIToastInfo Emergency { get { return emergencyToast; } }

	//콜라이더 On&Off 
	public bool ColliderEnable
	{
		set { if (boxCollider != null) boxCollider.enabled = value; }
	}

	//Z 축 이동 (-1000f)
	public Vector3 SetToastPosition
	{
		// Moves only the toast last shown by SetToast. Before the first SetToast call activeToast
		// is null and the value is ignored.
		set { if (activeToast != null) { activeToast.transform.SetLocalPosition(value); } }
	}

	//토스트 타입 지정 , 마블 토스트창 출력
	public void SetToast(string message, ToastType toastType, int heroIdx)
	{
		// The three panels are hidden first so that only the one chosen below is visible. The
		// marble shock popup is not touched here and keeps whatever state it had.
		m_ToastDefault.SetActive(false);
		m_ToastHeroSkill.SetActive(false);

		emergencyToast.gameObject.SetActive(false);

		m_ToastType = toastType;

		GameObject uiToast = null;
		// A type not listed in the switch leaves uiToast null, so nothing is shown and the else
		// branch logs it.
		switch (m_ToastType)
		{
			case ToastType.toast_default: //1. 기본 출력 할때
				uiToast = m_ToastDefault;
				SetToastDefault(message);
				break;
			case ToastType.toast_hero_skill: //2. 영웅 스킬
				uiToast = m_ToastHeroSkill;	 
				SetToastHeroSkill(heroIdx);
				break;
			case ToastType.Emergency: //3. 다잉 메세지
				emergencyToast.gameObject.SetActive(true);
				emergencyToast.Text = message;
				uiToast = emergencyToast.gameObject;
				break;
			// Marble shock reuses the default panel for its message and also turns on the separate
			// marble shock popup.
			case ToastType.MarbleShock: //4. 마블 쇼크 이벤트 출력 전용
				uiToast = m_ToastDefault;
				SetToastDefault(message);
				uiToastMarbleShock.gameObject.SetActive(true);
				break;
		}

		if (uiToast != null)
		{
			uiToast.SetActive(true);
			// Every toast type is placed at local z -1000; SetToastPosition can move it
			// afterwards.
			Vector3 pos = new Vector3(0, 0, -1000);
			uiToast.transform.localPosition = pos;

			activeToast = uiToast;
		}
		else
		{
			Debugger.Log("Toast GameObject = null", Debugger.DebugLevel.Ui);
		}
	}

	private void SetToastDefault(string message)
	{
		if (m_UiDefaultMessage != null)
		{
			m_UiDefaultMessage.text = message;
		}
	}

	private void SetToastHeroSkill(int heroIdx)
	{
		// Both strings start empty, so a missing hero or an empty skill list clears the info
		// labels instead of leaving the previous toast's text.
		string _toastString = string.Empty;
		string _toastStringDetail = string.Empty;
	
		CCharHeroInfo _heroInfo = SingletonGO<TableMGR>.Instance.GetCharHeroInfoByIdx(heroIdx, true);
		if (_heroInfo != null)
		{
			m_HeroGrade.spriteName = "icon_grade_star" + _heroInfo.Stars.ToString();
			m_HeroGrade.MakePixelPerfect();
			// Scale is set after MakePixelPerfect, so the star's fitted size is drawn at 70% in x
			// and y.
			m_HeroGrade.gameObject.transform.localScale = new Vector3(0.7f, 0.7f, 1);
		
			CCharInfo _charInfo = SingletonGO<TableMGR>.Instance.GetCharInfoByResIdx(_heroInfo.charResIdx);
			if (_charInfo != null)
				m_HeroName.text = SingletonGO<StrMGR>.Instance.GetString(_charInfo.CharNameStrIdx);

			// The icon loads the skill icon name with _n appended, e.g. a sprite name of abc loads
			// abc_n.
			CResCharHeroInfo _heroIcon = SingletonGO<TableMGR>.Instance.GetResCharHeroByIdx(_heroInfo.charResIdx);
			if (_heroIcon != null)
				m_HeroIcon.mainTexture = ComUtils.AssetBundles.GetSkillIcon<Texture>(_heroIcon.SkillIconSpriteName + "_n");

			if (_heroInfo.Skill != null && _heroInfo.Skill.Length > 0)
			{
				int skillIdx = _heroInfo.Skill[0];
				CCharHeroSkillInfo _charHeroSkill = SingletonGO<TableMGR>.Instance.GetCharHeroSkillInfoBySkillIdx(skillIdx);
				if (_charHeroSkill != null)
				{
					_toastString = SingletonGO<StrMGR>.Instance.GetString(_charHeroSkill.ConditionStrIdx);
					_toastStringDetail = SetHeroSkillText(_charHeroSkill);
				}
				else
				{
					// With no skill record the info line is blank and the detail shows a fallback
					// string from OUTGAMEUI2 inside a colour tag.
					_toastString = string.Empty;
					_toastStringDetail = string.Format("[FF0000FF]{0}[-]", SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 176));
				}
			}
		}

		m_HeroInfo.text = _toastString;
		m_HeroInfoDetail.text = _toastStringDetail;
	}

	/// <summary>
	/// The first -1 in Aparam ends the argument list: [5, -1, 7] formats with one value, [5, 10,
	/// -1] with two and [5, 10, 20] with three. Aparam needs at least three entries or the indexing
	/// below throws.
	/// </summary>
	string SetHeroSkillText(CCharHeroSkillInfo charHeroSkillInfo)
	{
		string _actionSkill = string.Empty;

		int _val1 = charHeroSkillInfo.Aparam[0];
		int _val2 = charHeroSkillInfo.Aparam[1];
		int _val3= charHeroSkillInfo.Aparam[2];

		if (_val1 == -1)
		{
			_actionSkill = SingletonGO<StrMGR>.Instance.GetString(charHeroSkillInfo.ActionStrIdx);
		}
		else if(_val1 != -1 && _val2 == -1)
		{
			_actionSkill = string.Format(SingletonGO<StrMGR>.Instance.GetString(charHeroSkillInfo.ActionStrIdx), _val1);
		}
		else if(_val2 != -1 && _val3 == -1)
		{
			_actionSkill = string.Format(SingletonGO<StrMGR>.Instance.GetString(charHeroSkillInfo.ActionStrIdx), _val1, _val2);
		}
		else if(_val3 != -1)
		{
			_actionSkill = string.Format(SingletonGO<StrMGR>.Instance.GetString(charHeroSkillInfo.ActionStrIdx), _val1, _val2, _val3);
		}

		return _actionSkill;
	}
}
