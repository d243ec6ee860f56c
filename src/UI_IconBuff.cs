/*
 * Shows a debuff icon over a character. Init reads the buff type and value from buffInfo, picks
 * the sprite, writes the percentage and lights the life dots. Update then keeps the icon over the
 * target on every frame by projecting it from the game camera into the UI camera.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_IconBuff : MonoBehaviour {

	public UISprite m_BuffIcon;
	public UILabel m_BuffText;
        public List<GameObject> dotList;
        public GameObject m_Target;

        CBlockEventInfo m_EventInfo = null;
	private Camera _uiCam = null;

	int m_BuffType;

        Vector3 m_vRevision = Vector3.up * 2.0f;

	/// <summary>
	/// 버프 아이콘을 초기화 시킵니다.
	/// </summary>
	/// <param name="_target">캐릭터 오브젝트</param>
	public void Init(GameObject _target, int eventId, List<int> buffInfo, int life, float height, bool _set_destory_time = true)
	{
		if (_target != null) m_Target = _target;
        m_vRevision = Vector3.up * height;

		// -1 marks no value, and SetBuffText then leaves the text empty.
		int BuffValue = -1;
		DefineBuff(buffInfo, out BuffValue);
		SetBuffIcon();
		SetBuffText(BuffValue);
		SetLifeDot(life);
    }

	void SetBuffText(int buffValue)
	{
		if (m_BuffText == null)
			return;

		m_BuffText.text = string.Empty;
		if(buffValue != -1)
			m_BuffText.text = buffValue.ToString() + "%";
	}

	void SetBuffIcon()
	{
		if (m_BuffIcon == null)
			return;

		// Buff types not listed below keep this placeholder sprite name.
		m_BuffIcon.spriteName = ".";
		switch (m_BuffType)
		{
			case (int)BlockConst.BlockEventType.ShakeDice:
				m_BuffIcon.spriteName = "icon_debuff_broken_dice";
				break;
			case (int)BlockConst.BlockEventType.OutgoUp:
				m_BuffIcon.spriteName = "icon_debuff_tax";
				break;
			case (int)BlockConst.BlockEventType.SkillDis:
				m_BuffIcon.spriteName = "icon_debuff_hero_noskill";
				break;
		}
		m_BuffIcon.MakePixelPerfect();		
	}

       public void SetLifeDot(int life)
        {
            if (dotList == null || dotList.Count == 0)
                return;

            for (int i = 0; i < dotList.Count; ++i)
            {
                // Lights the last life dots. With 4 dots and life 1, only index 3 is on. Life at
                // or above the count lights all of them, and life 0 or below lights none.
                if (i >= dotList.Count - life)
                {
                    dotList[i].SetActive(true);
                }
                else
                {
                    dotList[i].SetActive(false);
                }
            }
        }

	/// <summary>
	/// buffInfo must hold at least two entries: index 0 is the buff type and index 1 the value.
	/// </summary>
	void DefineBuff(List<int> buffInfo, out int buffValue)
	{
		m_BuffType = buffInfo[0];
		buffValue = buffInfo[1];
	}

	void Update()
	{
		if (_uiCam == null)
		{
			_uiCam = SingletonGO<CamMGR>.Instance.GetCurrentUiCam();
		}
		// InGamePoolManager 오브젝트 풀에서는 OnStart가 호출되지 않아 param이 매번 입력되지 않음.
		// 따라서 Start에서 입력하는게 아니라 업데이트 상에서 매번 체크한다.
		if (_uiCam != null && m_Target != null)
		{
			// The Vector2 cast drops depth, so the UI camera unprojects the point at z 0.
			Vector3 vScreenPos = (Vector2)SingletonGO<CamMGR>.Instance.GetCurrentCam().WorldToScreenPoint(m_Target.transform.position + m_vRevision);
			Vector3 vPointWorld = _uiCam.ScreenToWorldPoint(vScreenPos);
			this.gameObject.transform.parent = _uiCam.transform;
			this.gameObject.transform.localScale = Vector3.one;
			this.gameObject.transform.position = vPointWorld;
		}
	}
}
