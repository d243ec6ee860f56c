/*
 * Confirmation popup with up to three buttons (ok, cancel and center), each tied to an optional
 * callback stored by InitDelegate. InitDelegate stores the callbacks and calls SetButtons, which
 * labels the buttons and has SetBtnPos show and place the buttons whose callbacks are set. A
 * click, or the back key, removes the popup through ViewControllerMGR when
 * EnableRemoveViewController is set, then runs the matching callback. Init fills the title and
 * body text, and SetSynthItemInfo fills the optional grade and icon display.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityHelper;

public sealed class UI_CommonPopup : ViewController
{
	public UISprite m_BG;

	public UISprite m_TitleBG;

	public UISprite m_TextBG;

	public UILabel m_Title;

	public UILabel m_Text;

	public List<UIButton> m_Buttons;

	public List<UIEventTrigger> m_EventTriggers;

	public UILabel m_CancelLabel;
	public UISprite m_CancelSprite;

	public UILabel m_GetInfo;

	public UISprite m_SpriteBG;

	public UISprite m_SpriteLineBG;

	public UITexture m_TextureIcon;

	public UILabel m_Level;

	public UISprite m_Grade;

	public UIPanel m_RootPanel;

	[SerializeField]
	private UIGrid grid;

	[SerializeField]
	private Transform window;

	private DelOk delOk;

	private DelCancel delCancel;

	private DelCenter delCenter;

	private bool IsRequestActive;

	public float m_ButtonPos = 170f;

	public bool EnableRemoveViewController { get; set; }

	public delegate void DelOk();

	public delegate void DelCancel();

	public delegate void DelCenter();

	public void InitDelegate(DelOk delegateOk, DelCancel delegateCancel = null, DelCenter delegateCenter = null, string okLabel = "", string cancelLabel = "", string centerLabel = "")
	{
		EnableRemoveViewController = true;
		delOk = delegateOk;
		delCancel = delegateCancel;
		delCenter = delegateCenter;
		SetButtons(okLabel, cancelLabel, centerLabel);

		// Records whether the shared request indicator was showing before this popup stops it.
		IsRequestActive = SingletonGO<ViewControllerMGR>.Instance.RequestIndicator.gameObject.activeSelf;
		SingletonGO<ViewControllerMGR>.Instance.StopRequestIndicator();
	}

	public void Init(string title, string text)
	{
		if (!m_Title.cachedGameObject.activeSelf)
		{
			m_Title.cachedGameObject.SetActive(true);
		}
		m_Title.text = title;
		m_Text.text = text;
		AllowBackKey = true;
	}

	public void SetButtons(string okLabel = "", string cancelLabel = "", string centerLabel = "")
	{
		// Without an ok callback no buttons are laid out, and the popup closes at once through the
		// cancel path, which also runs any cancel callback.
		if (delOk == null)
		{
			OnCancelClick();
			return;
		}

		List<UILabel> _listLabels = new List<UILabel>();
		for (int i = 0; i < m_EventTriggers.Count; i++)
		{
			// Each trigger's label is looked up under the child name Label, and all labels are
			// collected before the triggers are hidden.
			_listLabels.Add(ComUtils.GetComponentInChildren<UILabel>(m_EventTriggers[i].gameObject, "Label", false));
		}
		for (int i = 0; i < m_EventTriggers.Count; i++)
		{
			m_EventTriggers[i].gameObject.SetActive(false);
		}
		
		// Slots 0 and 1 are written whenever any trigger exists, so trigger 0 is ok and trigger 1
		// is cancel. An empty ok or cancel label falls back to the string table, while slot 2
		// keeps its old text unless a center label is given.
		if (_listLabels.Count > 0)
		{
			var _okLabel = (string.IsNullOrEmpty(okLabel)) ? SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 13) : okLabel;
			var _cancelLabel = (string.IsNullOrEmpty(cancelLabel)) ? SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 14) : cancelLabel;

			_listLabels[0].text = _okLabel;
			_listLabels[1].text = _cancelLabel;
			if (!string.IsNullOrEmpty(centerLabel))
			{
				_listLabels[2].text = centerLabel;
			}
		}

		SetBtnPos();
	}

	private void SetBtnPos()
	{
		if (m_EventTriggers != null && m_EventTriggers.Count > 0)
		{
			// Layouts are as follows. Ok alone sits at x 0. Ok and cancel sit at +m_ButtonPos and
			// -m_ButtonPos, which is 170 and -170 by default. With a center callback as well, the
			// third trigger takes x 0.
			if (delOk != null && delCancel == null && delCenter == null)
			{
				m_EventTriggers[0].gameObject.SetActive(true);
				m_EventTriggers[0].transform.localPosition = Vector3.zero;
			}
			else if (delOk != null && delCancel != null && delCenter == null)
			{
				m_EventTriggers[0].gameObject.SetActive(true);
				m_EventTriggers[1].gameObject.SetActive(true);
				m_EventTriggers[0].transform.localPosition = Vector3.right * m_ButtonPos;
				m_EventTriggers[1].transform.localPosition = Vector3.left * m_ButtonPos;
			}
			else if (delOk != null && delCancel != null && delCenter != null)
			{
				m_EventTriggers[0].gameObject.SetActive(true);
				m_EventTriggers[1].gameObject.SetActive(true);
				m_EventTriggers[2].gameObject.SetActive(true);
				m_EventTriggers[0].transform.localPosition = Vector3.right * m_ButtonPos;
				m_EventTriggers[1].transform.localPosition = Vector3.left * m_ButtonPos;
				m_EventTriggers[2].transform.localPosition = Vector3.zero;
			}
		}
		else
		{
			// Without event triggers, the fixed m_Buttons list is toggled instead, and the grid is
			// asked to reposition the visible buttons.
			if (delOk != null && delCancel == null && delCenter == null)
			{
				m_Buttons[0].gameObject.SetActive(true);
				m_Buttons[1].gameObject.SetActive(false);
				m_Buttons[2].gameObject.SetActive(false);
			}
			else if (delOk != null && delCancel != null && delCenter == null)
			{
				m_Buttons[0].gameObject.SetActive(true);
				m_Buttons[1].gameObject.SetActive(true);
				m_Buttons[2].gameObject.SetActive(false);
			}
			else if (delOk != null && delCancel != null && delCenter != null)
			{
				m_Buttons[0].gameObject.SetActive(true);
				m_Buttons[1].gameObject.SetActive(true);
				m_Buttons[2].gameObject.SetActive(true);
			}

			if (grid != null)
			{
				grid.repositionNow = true;
			}
		}
	}

	public void OnOkClick()
	{
		// The popup's removal is requested before its callback runs, so a callback that opens
		// another popup does so after this one is removed.
		if (EnableRemoveViewController)
		{
			RemovePopup();	
		}
		if (delOk != null)
		{
			delOk();
		}
	}

	public void OnCancelClick()
	{
		if (EnableRemoveViewController)
		{
			RemovePopup();
		}
		if (delCancel != null)
		{
			delCancel();
		}
	}

	public void OnCenterClick()
	{
		if (EnableRemoveViewController)
		{
			RemovePopup();
		}
		if (delCenter != null)
		{
			delCenter();
		}
	}

	protected override void BackButton()
	{
		// Back acts as cancel when both ok and cancel exist, and as ok when only ok exists. With
		// no ok callback it only removes the popup, whatever EnableRemoveViewController says.
		if (delOk != null && delCancel != null)
		{
			OnCancelClick();
		}
		else if (delOk !=null)
		{
			OnOkClick();
		}
		else
		{
			RemovePopup();
		}
	}

	private void RemovePopup()
	{
		SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this);
    }

    public void SetSynthItemInfo(int Grade, string LackTextureName)
    {
        m_GetInfo.text = string.Empty;
        // All three sprite names share the lower-cased grade string from CharacterGradeConverter,
        // each with its own prefix.
        m_Grade.spriteName = "grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(Grade).ToLower();
        m_SpriteBG.spriteName = "img_character_bg_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(Grade).ToLower();
        m_SpriteLineBG.spriteName = "img_character_frame_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(Grade).ToLower();
        m_TextureIcon.mainTexture = ComUtils.AssetBundles.GetItemIcon<Texture>(LackTextureName);
        m_Level.gameObject.SetActive(false);
    }
}
