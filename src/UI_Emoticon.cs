/*
 * Drives the in-game emoticon and quick-chat panel. Start fills the chat labels from the user
 * account and tags each button with either an emoticon type or a chat message. ShowEmoticon and
 * HideEmoticon slide the Select panel in and out. A button press (SelecEmoticon) or the typed text
 * from ModifyTextCor goes to SendEmoMessage, which sends the packet and starts a cooldown. The
 * cooldown sets coolTimeRun, and while it is set the panel cannot be opened and nothing can be
 * selected. OnClickBlock toggles a block state that disables the buttons and colliders and
 * animates the chat on/off controls.
 */
using DG.Tweening;
using dalmeTra.BlueMarbleM.Client;
using static dalmeTra.BlueMarbleM.Client.Global;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityHelper;


public sealed class UI_Emoticon : MonoBehaviour
{
	const string ICON_DEFAULT = "btn_right_emoticon";
	const string ICON_BLOCKED = "btn_right_emoticon_block";
	const string ICON_BLOCK_ON = "img_emoticon_block_none";
	const string ICON_BLOCK_ON_EN = "img_emoticon_block_none_en";
	const string ICON_BLOCK_OFF = "img_emoticon_block";

	public GameObject Select;
	public UIButton icon;
	public List<UIButton> emotionList;
	public List<UILabel> ChatTextList;

	Vector3 showpos = new Vector3(-91f, 269f, 0f);
	Vector3 hidepos = new Vector3(280f, 269f, 0f);

	[Header("ChatOnOff")]
	public Transform[] ChatOnOff;
	public UILabel ChatOnOffLabel;
	public UISprite ChatOnOffBGSprite;
	public BoxCollider ChatOnOffCollider;

	[Header("Team")]
	public BoxCollider TeamCollider;
	public UISprite CheckBG;
	public UISprite CheckSprite;
	public UILabel TeamOnlyLabel;

	[Space]
	public BoxCollider CustomChatCol;
	public UISprite CustomChatBG;
	/// <summary>
	/// Local offsets the ChatOnOff transforms slide to: OnOffshowpos when emoticons are unblocked,
	/// OnOffhidepos when they are blocked.
	/// </summary>
	Vector3 OnOffshowpos = new Vector3(-23, 0);
	Vector3 OnOffhidepos = new Vector3(23, 0);

    public GameObject[] TeamOrSolo;
    bool bShow;
	bool isBlock;
	/// <summary>
	/// True while the send cooldown runs; ShowEmoticon and SelecEmoticon return early while it is
	/// set.
	/// </summary>
	bool coolTimeRun;

	bool isTeam;

	[SerializeField] GameObject disableObject;		// 쿨타임동안 보이는 disable_img 오브젝트
	[SerializeField] UISprite disableSprite;		// fillAmount 제어하기 위한 스프라이트

	/// <summary>
	/// Team value of the local player. Start sets it to -1 and replaces it when the user is found
	/// among the players. SendEmoMessage sends -1 unless team-only is checked and this value is
	/// nonzero.
	/// </summary>
	int teamIdx = 0;

	void Start()
	{
		bShow = false;
		isBlock = false;

		icon.normalSprite = ICON_DEFAULT;

		// Assumes the account's ChatTextList has at least as many entries as there are labels.
		for (int i = 0; i < ChatTextList.Count; i++)
		{
			ChatTextList[i].text = SingletonGO<UserAccount>.Instance.ChatTextList[i];
		}

		Select.SetActive(false);

		if (emotionList != null && emotionList.Count > 0)
		{
			// Buttons before this index are emoticons and the rest are chat buttons. Example: 12
			// buttons and 4 labels give types 0 to 7 on buttons 0 to 7, while buttons 8 to 11 get
			// type -1 and the texts of labels 0 to 3.
			int emoticontypeCount = emotionList.Count - ChatTextList.Count;
			teamIdx = -1;
			for (int n = 0; n < GameController.Instance.m_Players.Count; n++)
			{
				if (SingletonGO<UserAccount>.Instance.UserInfo.UserId == GameController.Instance.m_Players[n].UID)
				{
					teamIdx = GameController.Instance.m_Players[n].TeamValue;
					break;
				}
			}

			for (int i = 0; i < emotionList.Count; i++)
			{
				UIUserData cUIuser = NGUITools.AddMissingComponent<UIUserData>(emotionList[i].gameObject);
				if (cUIuser != null)
                {
					if (i < emoticontypeCount)
					{
						cUIuser.SetValue("emoticon_type", i);
						cUIuser.SetValue("chatmessage", string.Empty);
					}
					else
					{
						cUIuser.SetValue("emoticon_type", -1);
						cUIuser.SetValue("chatmessage", ChatTextList[i - emoticontypeCount].text);
					}
				}
					
			}

		}

        // A four-player match is treated as a team game and shows the first TeamOrSolo object; any
        // other player count shows the second.
        var isTeamGame = GameController.Instance.m_Players.Count == 4;
        TeamOrSolo[0].SetActive(isTeamGame);
        TeamOrSolo[1].SetActive(!isTeamGame);
    }

	public void ShowEmoticon()
	{
		if (coolTimeRun)
			return;

		bShow = !bShow;

		if (bShow)
		{
			// Snaps to hidepos first so the slide starts from the offscreen position.
			Select.transform.localPosition = hidepos;
			Select.SetActive(true);
			StartCoroutine(moveui(hidepos, showpos, 0.5f));
		}
		else
		{
			HideEmoticon();
		}
	}

	IEnumerator moveui(Vector3 startpos, Vector3 destpos, float time)
	{
		// The per-frame step is fixed from the first frame's deltaTime: t starts at dt/time, the
		// same fraction of the distance is added each frame while t grows by dt, and the last line
		// snaps to destpos whatever the accumulated movement.
		float dt = Time.deltaTime;
		float t = dt / time;
		Vector3 seconddist = (destpos - startpos) * t;
		while (t < time)
		{
			Select.transform.localPosition += seconddist;

			t += dt;
			yield return null;
		}

		Select.transform.localPosition = destpos;
	}


	public void HideEmoticon()
	{
		Select.transform.localPosition = showpos;
		bShow = false;
		StartCoroutine(moveui(showpos, hidepos, 0.5f));
	}

	public void SelecEmoticon(GameObject go)
	{
		if (coolTimeRun)
			return;

		// The panel closes even when the clicked button carries no UIUserData.
		HideEmoticon();

		var cUIUserData = go.GetComponent<UIUserData>();
		if (cUIUserData != null)
		{
			if (GameController.Instance == null)
				return;
			// Unboxes the int stored in Start; type -1 marks a chat-text button.
			int emoticon_type = (int)cUIUserData.GetValue("emoticon_type");

			string chatmessage = cUIUserData.GetValue("chatmessage") as string;
			SendEmoMessage(emoticon_type, chatmessage);
		}
	}

	public void OnClickBlock()
	{
		isBlock = !isBlock;
		GameController.Instance.IsEmoticonBlocked = isBlock;

		if (isBlock)
		{
			if (emotionList != null && emotionList.Count > 0)
			{
				for (int i = 0; i < emotionList.Count; ++i)
					emotionList[i].isEnabled = false;
			}

			// coBlockTeamDisplay turns ChatOnOffCollider back on once the slide finishes; the team
			// and custom chat colliders stay off until CancelBlock.
			ChatOnOffCollider.enabled = false;
			TeamCollider.enabled = false;
			CustomChatCol.enabled = false;

			StartCoroutine(coBlockTeamDisplay(new Color32(128, 128, 128, 255), OnOffhidepos));
			icon.normalSprite = ICON_BLOCKED;
		}
		else
		{
            CancelBlock();
        }
	}

	/// <summary> 이모티콘 잠금 해제 </summary>
	void CancelBlock()
    {
        isBlock = false;
        // Disabled here too, so the on/off control cannot be pressed mid-animation; the coroutine
        // re-enables it at the end.
        ChatOnOffCollider.enabled = false;
        StartCoroutine(coBlockTeamDisplay(Color.white, OnOffshowpos));
        TeamCollider.enabled = true;
        CustomChatCol.enabled = true;

        for (int i = 0; i < emotionList.Count; ++i)
            emotionList[i].isEnabled = true;

        icon.normalSprite = ICON_DEFAULT;
    }

	/// <summary> 이모티콘설정, 팀챗 on off 통합버튼 설정시 밀고 나오는 연출</summary>
	IEnumerator coBlockTeamDisplay(Color32 goalcolor, Vector3 goalpos)
	{
		float dt = Time.deltaTime;
		float t = dt / 0.2f;

		// Both steps are computed once, the colour from CheckBG and the position from
		// ChatOnOff[0], and applied to all five sprites and labels and all three transforms. t is
		// then reset so the loop runs about 0.2 s of frames, and the final assignments snap every
		// element to the goal.
		Color interpolcolor = (goalcolor - CheckBG.color) * t;
		Vector3 dist = (goalpos - ChatOnOff[0].localPosition) * t;
		t = 0f;
		while (t < 0.2f)
		{
			ChatOnOff[0].localPosition += dist;
			ChatOnOff[1].localPosition += dist;
			ChatOnOff[2].localPosition += dist;

			CheckBG.color += interpolcolor;
			TeamOnlyLabel.color += interpolcolor;
			CustomChatBG.color += interpolcolor;
			ChatOnOffLabel.color += interpolcolor;
			ChatOnOffBGSprite.color += interpolcolor;

			t += dt;
			yield return null;
		}

		CheckBG.color = goalcolor;
		TeamOnlyLabel.color = goalcolor;
		CustomChatBG.color = goalcolor;
		ChatOnOffLabel.color = goalcolor;
		ChatOnOffBGSprite.color = goalcolor;

		ChatOnOff[0].localPosition = goalpos;
		ChatOnOff[1].localPosition = goalpos;
		ChatOnOff[2].localPosition = goalpos;

		ChatOnOffCollider.enabled = true;
	}

	/// <summary> 이모티콘 사용 쿨타임. 2초간 다른 이모티콘 사용 불가능하도록 제어함.</summary>
	IEnumerator coEmoticonCoolTime()
	{
		// With disableSprite, DOTween drains the fill from 1 to 0 over 2 s and OnComplete clears
		// the flag, so the coroutine itself ends at once. Without disableSprite the flag clears
		// after 1.5 s.
		coolTimeRun = true;

		if (disableObject != null)
			disableObject.SetActive(true);


		// coolTime animation
		if (disableSprite != null)
		{
			disableSprite.fillAmount = 1f;
			DOTween.To(() => disableSprite.fillAmount, (fillAmount) => disableSprite.fillAmount = fillAmount, 0f, 2f)
				.SetEase(Ease.Linear)
				.OnComplete(() =>
				{
					coolTimeRun = false;
					if (disableObject != null)
						disableObject.SetActive(false);
				});
		}
		else
		{
			yield return new WaitForSeconds(1.5f);

			coolTimeRun = false;
			if (disableObject != null)
				disableObject.SetActive(false);
		}
	}

	public void OnClickTeam()
	{
		isTeam = !isTeam;

		CheckSprite.gameObject.SetActive(isTeam);
	}

	public void OnClickChat()
	{
		HideEmoticon();
		CommunicationManager.Instance.CanLoad = false;

		StartCoroutine(ModifyTextCor());
	}

	IEnumerator ModifyTextCor()
	{
        TouchScreenKeyboard keyboard = TouchScreenKeyboard.Open(string.Empty
            , TouchScreenKeyboardType.Default
            , true, false, false, false
            , SingletonGO<StrMGR>.Instance.GetString(Category.CHAT, 44));

		yield return new WaitUntil(() => keyboard.done);

		TouchScreenKeyboard.Status status;
		status = keyboard.status;

		if (status == TouchScreenKeyboard.Status.Done)
		{
			if (string.IsNullOrEmpty(keyboard.text))
			{
				yield return null;
			}

			// Sends only when FindFromBanWord returns true and the text has at most 24 characters.
			// Longer text shows the length toast formatted with 24, and a false result shows toast
			// 39.
			if (SingletonGO<TableMGR>.Instance.BannedWordsData.FindFromBanWord(keyboard.text))
			{
				if (keyboard.text.Length > 24)
				{
					SingletonGO<ViewControllerMGR>.Instance.ShowToast(string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.CHAT, 2), 24),
						type: ToastType.toast_default);
				}
				else
				{
					SendEmoMessage(-1, keyboard.text);
				}
			}
			else
			{
				SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString(Category.CHAT, 39),
					type: ToastType.toast_default);
			}
		}
		// Reached on every keyboard outcome, including a cancelled keyboard, so loading is
		// re-enabled either way.
		CommunicationManager.Instance.CanLoad = true;
	}

	void SendEmoMessage(int emoticonidx, string message)
	{
		int team_idx = teamIdx;
		// Team-only sends carry the player's team value, all others -1. Example: teamIdx 2 with
		// the check set sends 2; unchecked it sends -1.
		if(!isTeam || team_idx == 0)
		{
			team_idx = -1;
		}

		PacketSend.Emoticon(emoticonidx, message, team_idx);

		StartCoroutine(coEmoticonCoolTime());

		// Failures here are only logged, so they cannot undo the send or the cooldown, which
		// already ran.
		try
		{
			IGAWorksManager.Instance.Emoticon(-1);
		}
		catch (System.Exception e)
		{
			Debug.LogWarning(e.Message);
		}
	}

	/// <summary>
	/// Returns true when the back press was used to close the shown panel, false when the panel was
	/// not shown.
	/// </summary>
	public bool OnClickBackButton()
    {
		if (bShow)
        {
			HideEmoticon();
			return true;
        }

		return false;
    }
}
