using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityHelper;

/// <summary>
/// Drives the per-round pick between two artifact cards, then reveals both players' chosen cards
/// once the server confirms; Finished turns true only after that reveal ends.
/// </summary>
public sealed class GameUI_SelectOoparts : ViewController
{
    public enum CARD_SIDE
    {
        LEFT = 0,
        RIGHT
    }

    public struct OopartsGroup
    {
        public int groupIdx;
        public List<int> ooparts;
    }

	/// <summary>
	/// Taken from the last group in the parameters; every card shown on this screen uses this one
	/// level.
	/// </summary>
	private int oopartsLevel = -1;
	
    /// <summary>
    /// Index of the round in progress; OnClickCard compares it to the last group to know when to
    /// send the picks.
    /// </summary>
    private int groupCnt = -1;
	
    [SerializeField]
    private GameObject background;

    [SerializeField]
    private GameObject common;

    public UILabel Title;

    public UILabel whatToDoTxt;

    public UILabel timeCountDown;

    public UIProgressBar progressbar;

    public GameObject rootObj_OopartsSkillList;

    public List<UIItemDisplayInfo> oopartsSkillList_Left;
	
    public List<UIItemDisplayInfo> oopartsSkillList_Right;

	
	public GameObject rootObj_oopartsSelectList;
	
    public List<UIItemDisplayInfo> oopartsSelectList;

	
	public GameObject rootObj_TimeCountDown;
	
	private CPlayer player_user;
	
	private CPlayer player_enemy;
	
	private CCharOopartsInfo cardInfo_Left;
	
	private CCharOopartsInfo cardInfo_Right;
	
	private CCharOopartsInfo nextCardInfo_Left;
	
	private CCharOopartsInfo nextCardInfo_Right;
	
	private List<CCharOopartsInfo> cardInfoList_Left;
	
	private List<CCharOopartsInfo> cardInfoList_Right;
	
	private List<OopartsGroup> oopartsGroupList;
	
	private bool userSelected;
	
	private bool finishDataRecv;
	
	private List<int> sendOopartsIdx;

	
	private IEnumerator coStartSelectCard;
	
	private IEnumerator coShowCardInfoList;
	
	private IEnumerator coTimeCountDown;
	
	private Tween timeCntDownTween;

	public bool Finished
	{
		get;
		private set;
	}

	/// <summary>
	/// Drops the confirm listener if the screen is turned off before the reply arrives;
	/// RecvSelectCharSkillConfirm also removes it once it runs.
	/// </summary>
	private void OnDisable()
	{
		MonoSingleton<GameClient>.Instance.RemovePacketEventListener(330011, new UnityAction<PacketEvent>(RecvSelectCharSkillConfirm));
	}

	/// <summary>
	/// Assumes exactly two players: after removing the user, list[0] is taken as the enemy.
	/// </summary>
	public void Init(IDictionary<string, JToken> param)
	{
		Finished = false;
		List<CPlayer> list = new List<CPlayer>();
		list.AddRange(GameController.Instance.Players);
		long userId = SingletonGO<UserAccount>.Instance.UserInfo.UserId;
		list.Remove(GameController.Instance.GetPlayerByTurn(userId));
		player_user = GameController.Instance.GetPlayerByTurn(userId);
		player_enemy = list[0];
		userSelected = false;
		nextCardInfo_Left = null;
		nextCardInfo_Right = null;
		cardInfoList_Left = new List<CCharOopartsInfo>();
		cardInfoList_Right = new List<CCharOopartsInfo>();
		sendOopartsIdx = new List<int>();
		oopartsGroupList = new List<OopartsGroup>();
		// Registered before the selection coroutine starts, so a confirm that comes early still
		// gets handled.
		MonoSingleton<GameClient>.Instance.AddPacketEventListener(330011, new UnityAction<PacketEvent>(RecvSelectCharSkillConfirm));
		ParseParam(param);
		Init_UI();
	}

	/// <summary>
	/// Missing or empty "Oparts" leaves the group list empty, and coStart then ends without showing
	/// anything.
	/// </summary>
	private void ParseParam(IDictionary<string, JToken> param)
	{
		if (!param.ContainsKey("Oparts"))
		{
			return;
		}
		IList list = (IList)param["Oparts"];
		if (list.Count <= 0)
		{
			return;
		}
		for (int i = 0; i < list.Count; i++)
		{
			IDictionary<string, JToken> dictionary = (IDictionary<string, JToken>)list[i];
			oopartsLevel = Convert.ToInt32(dictionary["Level"]);
			OopartsGroup oopartsGroup;
			oopartsGroup.groupIdx = Convert.ToInt32(dictionary["GrpIdx"]);
			oopartsGroup.ooparts = new List<int>();
			// Each group should hold at least two entries; coStart reads indices 0 and 1 without
			// checking.
			IList list2 = (IList)dictionary["Oparts"];
			if (list2.Count > 0)
			{
				for (int j = 0; j < list2.Count; j++)
				{
					IDictionary<string, JToken> dictionary2 = (IDictionary<string, JToken>)list2[j];
					int item = Convert.ToInt32(dictionary2["OpartsIdx"]);
					oopartsGroup.ooparts.Add(item);
				}
			}
			oopartsGroupList.Add(oopartsGroup);
		}
	}

	private void Init_UI()
	{
		background.SetActive(true);
		common.SetActive(true);
		Title.text = SingletonGO<StrMGR>.Instance.GetString(14, 127);
		whatToDoTxt.text = SingletonGO<StrMGR>.Instance.GetString(14, 129);
		rootObj_TimeCountDown.SetActive(false);
		rootObj_oopartsSelectList.SetActive(false);
		for (int i = 0; i < oopartsSkillList_Left.Count; i++)
		{
			oopartsSkillList_Left[i].gameObject.SetActive(false);
		}
		for (int j = 0; j < oopartsSkillList_Right.Count; j++)
		{
			oopartsSkillList_Right[j].gameObject.SetActive(false);
		}
		for (int k = 0; k < oopartsSelectList.Count; k++)
		{
			// The tag is 1 for the left card and 2 for the right; OnClickCard depends on this
			// mapping.
			UIUserData uIUserData = ComUtils.AddComponent<UIUserData>(oopartsSelectList[k].gameObject);
			uIUserData.m_Tag = k + 1;
			oopartsSelectList[k].spriteSelect.gameObject.SetActive(false);
		}
		coStartSelectCard = coStart();
		MonoSingleton<UnityHelper.CoroutineManager>.Instance.StartCoroutine(coStartSelectCard);
	}

	/// <summary>
	/// Runs one round per group and waits for a pick each time, by click or by timeout. The reveal
	/// starts here only if the confirm handler has not started it already.
	/// </summary>
	private IEnumerator coStart()
	{
		if (oopartsGroupList.Count == 0)
		{
			yield break;
		}
		finishDataRecv = false;
		int i = 0;
		while (i < oopartsGroupList.Count)
		{
			rootObj_oopartsSelectList.SetActive(true);
			userSelected = false;
			groupCnt = i;
			int oopartsIdx1 = oopartsGroupList[i].ooparts[0];
			int oopartsIdx2 = oopartsGroupList[i].ooparts[1];
			coTimeCountDown = coShowTimeCountDown();
			MonoSingleton<UnityHelper.CoroutineManager>.Instance.StartCoroutine(coTimeCountDown);
			SetUIDataToOopartsSelect(oopartsIdx1, CARD_SIDE.LEFT, oopartsSelectList[0]);
			SetUIDataToOopartsSelect(oopartsIdx2, CARD_SIDE.RIGHT, oopartsSelectList[1]);
			// userSelected is cleared at the start of each round and set in OnClickCard, so this
			// wait lasts exactly one pick.
			yield return new WaitUntil(() => userSelected);
			yield return new WaitForSeconds(0.5f);
			i++;
		}
		if (coShowCardInfoList == null)
		{
			coShowCardInfoList = coShowSelectedCards();
			// Skipped when the confirm packet came first, because that handler has already started
			// the reveal.
			yield return MonoSingleton<UnityHelper.CoroutineManager>.Instance.StartCoroutine(coShowCardInfoList);
		}
		yield return null;
	}

	private IEnumerator coShowSelectedCards()
	{
		progressbar.gameObject.SetActive(false);
		rootObj_OopartsSkillList.SetActive(true);
		yield return new WaitForSeconds(0.25f);
		rootObj_oopartsSelectList.SetActive(false);
		// The reveal waits for the server's list; cardInfoList_Left/Right stay empty until then.
		yield return new WaitUntil(() => finishDataRecv);
		// Goes by the left list's count and indexes the right list and both slot lists at the same
		// index, so they need at least as many entries.
		for (int i = 0; i < cardInfoList_Left.Count; i++)
		{
			yield return MonoSingleton<UnityHelper.CoroutineManager>.Instance.StartCoroutine(coShowHeroSkillInfo(i));
		}
		yield return new WaitForSeconds(0.5f);
		End();
		yield return null;
	}

	private void SetUIDataToOopartsSelect(int opartIdx, CARD_SIDE cardSide, UIItemDisplayInfo uiOopartsSelect)
	{
		uiOopartsSelect.spriteSelect.gameObject.SetActive(false);
		uiOopartsSelect.spriteNew.gameObject.SetActive(false);
		uiOopartsSelect.GetComponent<UIToggle>().startsActive = false;
		uiOopartsSelect.GetComponent<UIButton>().isEnabled = true;
		// Stored per side so that OnClickCard can read the Idx of whichever card was chosen.
		CCharOopartsInfo oopartsInfoByIdx = SingletonGO<TableMGR>.Instance.GetOopartsInfoByIdx(opartIdx, true);
		if (cardSide == CARD_SIDE.LEFT)
		{
			cardInfo_Left = oopartsInfoByIdx;
		}
		else
		{
			cardInfo_Right = oopartsInfoByIdx;
		}
		if (oopartsInfoByIdx != null)
		{
			uiOopartsSelect.gradeSprite.spriteName = "oopart_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(oopartsInfoByIdx.grade).ToLower();
			uiOopartsSelect.gradeSpriteBg.spriteName = "img_ooparts_back_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(oopartsInfoByIdx.grade).ToLower();
			uiOopartsSelect.gradeSpriteLine.spriteName = "img_ooparts_frame_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(oopartsInfoByIdx.grade).ToLower();
			CCharOopartsResourceInfo oopartsResourceInfoByResIdx = SingletonGO<TableMGR>.Instance.GetOopartsResourceInfoByResIdx(oopartsInfoByIdx.ResIdx);
			if (oopartsResourceInfoByResIdx != null)
			{
				uiOopartsSelect.iconTexture.mainTexture = ComUtils.AssetBundles.GetOpartsIcon<Texture>(oopartsResourceInfoByResIdx.IconSpriteName);
			}
			uiOopartsSelect.nameLabel.text = SingletonGO<StrMGR>.Instance.GetString(oopartsInfoByIdx.NameStrIdx);
			CCharOopartsSkillInfo oopartsSkillInfoByIdx = SingletonGO<TableMGR>.Instance.GetOopartsSkillInfoByIdx(oopartsInfoByIdx.Skill[0]);
			CCharOopartsGrowupInfo charOopartsGrowupInfoByGrade = SingletonGO<TableMGR>.Instance.GetCharOopartsGrowupInfoByGrade(oopartsInfoByIdx.grade);
			if (oopartsSkillInfoByIdx != null && charOopartsGrowupInfoByGrade != null)
			{
				uiOopartsSelect.levelLabel.text = string.Empty;
				// Level 0 or below shows no "+N" text.
				if (oopartsLevel > 0)
				{
					uiOopartsSelect.levelLabel.text = "+" + oopartsLevel;
				}
				if (charOopartsGrowupInfoByGrade.MaxEnhance <= oopartsLevel)
				{
					uiOopartsSelect.levelLabel.color = ComUtils.OopartsGradeColorConverter(oopartsInfoByIdx.grade);
				}
				// The distance from max enhance is used to scale the skill values down. Example:
				// MaxEnhance 10 at level 7 gives a gap of 3.
				uiOopartsSelect.wearLabel.text = SingletonGO<StrMGR>.Instance.GetString(oopartsSkillInfoByIdx.ConditionStrIdx) + "\n[00CBFEFF]" + SetOopartsSkillText(oopartsSkillInfoByIdx, charOopartsGrowupInfoByGrade.MaxEnhance - oopartsLevel) + "[-]";
				if (oopartsSkillInfoByIdx.SProbANum > 0)
				{
					// Probability drops by SProbANum for each missing level. Example: Sprob 80,
					// gap 3, SProbANum 5 gives 65.
					int num = oopartsSkillInfoByIdx.Sprob - (charOopartsGrowupInfoByGrade.MaxEnhance - oopartsLevel) * oopartsSkillInfoByIdx.SProbANum;
					UILabel wearLabel = uiOopartsSelect.wearLabel;
					wearLabel.text = wearLabel.text + "[E18E1BFF]" + string.Format(SingletonGO<StrMGR>.Instance.GetString(811), num) + "[-]";
				}
				else if (oopartsSkillInfoByIdx.Sprob < 100)
				{
					UILabel wearLabel2 = uiOopartsSelect.wearLabel;
					wearLabel2.text = wearLabel2.text + "[E18E1BFF]" + string.Format(SingletonGO<StrMGR>.Instance.GetString(811), oopartsSkillInfoByIdx.Sprob) + "[-]";
				}
			}
		}
	}

	private IEnumerator coShowHeroSkillInfo(int order)
	{
		yield return new WaitForSeconds(0.25f);
		SetUIDataToSkillInfo(cardInfoList_Left[order], oopartsSkillList_Left[order], CARD_SIDE.LEFT);
		SetUIDataToSkillInfo(cardInfoList_Right[order], oopartsSkillList_Right[order], CARD_SIDE.RIGHT);
		yield return null;
	}

	private void SetUIDataToSkillInfo(CCharOopartsInfo oopartsInfo, UIItemDisplayInfo uiOopartsSkillInfo, CARD_SIDE side)
	{
		uiOopartsSkillInfo.gameObject.SetActive(true);
		if (!(oopartsInfo == null))
		{
			CPlayer player = ((side == CARD_SIDE.LEFT) ? player_user : player_enemy);
			Color challengeModeItemNameColorByPlayer = ComUtils.GetChallengeModeItemNameColorByPlayer(player);
			string nguiLabelColorCode = UnityHelper.Utility.ToNguiLabelColorCode(challengeModeItemNameColorByPlayer);
			Color challengeModeItemDescColorByPlayer = ComUtils.GetChallengeModeItemDescColorByPlayer(player);
			string nguiLabelColorCode2 = UnityHelper.Utility.ToNguiLabelColorCode(challengeModeItemDescColorByPlayer);
			uiOopartsSkillInfo.gradeSprite.spriteName = "oopart_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(oopartsInfo.grade).ToLower();
			uiOopartsSkillInfo.gradeSpriteBg.spriteName = "img_ooparts_back_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(oopartsInfo.grade).ToLower();
			uiOopartsSkillInfo.gradeSpriteLine.spriteName = "img_ooparts_frame_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(oopartsInfo.grade).ToLower();
			CCharOopartsResourceInfo oopartsResourceInfoByResIdx = SingletonGO<TableMGR>.Instance.GetOopartsResourceInfoByResIdx(oopartsInfo.ResIdx);
			if (oopartsResourceInfoByResIdx != null)
			{
				uiOopartsSkillInfo.iconTexture.mainTexture = ComUtils.AssetBundles.GetOpartsIcon<Texture>(oopartsResourceInfoByResIdx.IconSpriteName);
			}
			uiOopartsSkillInfo.nameLabel.text = nguiLabelColorCode + SingletonGO<StrMGR>.Instance.GetString(oopartsInfo.NameStrIdx) + "[-]";
			CCharOopartsSkillInfo oopartsSkillInfoByIdx = SingletonGO<TableMGR>.Instance.GetOopartsSkillInfoByIdx(oopartsInfo.Skill[0]);
			// Unlike the select slot, the grow-up info is not null-checked here before MaxEnhance
			// is read.
			CCharOopartsGrowupInfo charOopartsGrowupInfoByGrade = SingletonGO<TableMGR>.Instance.GetCharOopartsGrowupInfoByGrade(oopartsInfo.grade);
			if (oopartsSkillInfoByIdx != null)
			{
				string @string = SingletonGO<StrMGR>.Instance.GetString(oopartsSkillInfoByIdx.ConditionStrIdx);
				string text = SetOopartsSkillText(oopartsSkillInfoByIdx, charOopartsGrowupInfoByGrade.MaxEnhance - oopartsLevel);
				string text2 = $"{@string}\n + {nguiLabelColorCode2}{text}[-]";
				uiOopartsSkillInfo.wearLabel.text = text2;
				if (oopartsSkillInfoByIdx.SProbANum > 0)
				{
					int num = oopartsSkillInfoByIdx.Sprob - (charOopartsGrowupInfoByGrade.MaxEnhance - oopartsLevel) * oopartsSkillInfoByIdx.SProbANum;
					UILabel wearLabel = uiOopartsSkillInfo.wearLabel;
					wearLabel.text = wearLabel.text + "[E18E1BFF]" + string.Format(SingletonGO<StrMGR>.Instance.GetString(811), num) + "[-]";
				}
				else if (oopartsSkillInfoByIdx.Sprob < 100)
				{
					UILabel wearLabel2 = uiOopartsSkillInfo.wearLabel;
					wearLabel2.text = wearLabel2.text + "[E18E1BFF]" + string.Format(SingletonGO<StrMGR>.Instance.GetString(811), oopartsSkillInfoByIdx.Sprob) + "[-]";
				}
			}
		}
	}

	/// <summary>
	/// Called by a click or by the timeout. It stops the countdown so the coroutine cannot make a
	/// second pick for the same round.
	/// </summary>
	public void OnClickCard(GameObject obj)
	{
		if (!(obj != null) || userSelected)
		{
			return;
		}
		if (coTimeCountDown != null)
		{
			MonoSingleton<UnityHelper.CoroutineManager>.Instance.StopCoroutine(coTimeCountDown);
			coTimeCountDown = null;
			rootObj_TimeCountDown.gameObject.SetActive(false);
		}
		UIUserData component = obj.GetComponent<UIUserData>();
		obj.GetComponent<UIButton>().isEnabled = false;
		int idx = cardInfo_Left.Idx;
		int idx2 = cardInfo_Right.Idx;
		sendOopartsIdx.Add((component.m_Tag == 1) ? idx : idx2);
		// The indices are oopartsSelectList positions: the "select" marker goes on index 1 when
		// tag 1 was clicked, and "new" goes on the other slot.
		int num = ((component.m_Tag == 1) ? 1 : 0);
		int num2 = ((component.m_Tag == 1) ? 0 : 1);
		oopartsSelectList[num].spriteSelect.gameObject.SetActive(true);
		oopartsSelectList[num2].spriteNew.gameObject.SetActive(true);
		userSelected = true;
		// The picks are sent only after the last round, with one index per round in round order.
		if (groupCnt == oopartsGroupList.Count - 1)
		{
			whatToDoTxt.text = SingletonGO<StrMGR>.Instance.GetString(14, 131);
			int[] skillIdx = sendOopartsIdx.ToArray();
			PacketSend.ReqSelectCharSkill(4, -1, -1, -1, -1, skillIdx);
			for (int i = 0; i < skillIdx.Length; i++)
			{
				// Writes into an array that already exists; more rounds than its length would
				// throw.
				SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.SelectOopartsIndices[i] = skillIdx[i];
			}
		}
	}

	private void RecvSelectCharSkillConfirm(PacketEvent packetEvent)
	{
		// Runs at most once per Init.
		MonoSingleton<GameClient>.Instance.RemovePacketEventListener(330011, new UnityAction<PacketEvent>(RecvSelectCharSkillConfirm));
		whatToDoTxt.text = SingletonGO<StrMGR>.Instance.GetString(14, 132);
		IDictionary<string, JToken> param = packetEvent.Param;
		IList list = (IList)param["Users"];
		if (list.Count == 0)
		{
			return;
		}
		int num = -1;
		int num2 = -1;
		long userId = SingletonGO<UserAccount>.Instance.UserInfo.UserId;
		for (int i = 0; i < list.Count; i++)
		{
			IDictionary<string, JToken> dictionary = (IDictionary<string, JToken>)list[i];
			// An entry whose UserId matches the local user fills the left list; every other entry
			// fills the right.
			long num3 = (long)dictionary["UserId"];
			IList list2 = (IList)dictionary["Oparts"];
			if (list2.Count <= 0)
			{
				continue;
			}
			for (int j = 0; j < list2.Count; j++)
			{
				IDictionary<string, JToken> dictionary2 = (IDictionary<string, JToken>)list2[j];
				int num4 = Convert.ToInt32(dictionary2["Idx"]);
				if (num3 == userId)
				{
					num = num4;
					nextCardInfo_Left = SingletonGO<TableMGR>.Instance.GetOopartsInfoByIdx(num, true);
					cardInfoList_Left.Add(nextCardInfo_Left);
				}
				else
				{
					num2 = num4;
					nextCardInfo_Right = SingletonGO<TableMGR>.Instance.GetOopartsInfoByIdx(num2, true);
					cardInfoList_Right.Add(nextCardInfo_Right);
				}
			}
		}
		// When the reply comes before the rounds have finished, the selection coroutine is stopped
		// and the reveal starts now.
		if (coShowCardInfoList == null)
		{
			if (coStartSelectCard != null)
			{
				MonoSingleton<UnityHelper.CoroutineManager>.Instance.StopCoroutine(coStartSelectCard);
				coStartSelectCard = null;
			}
			coShowCardInfoList = coShowSelectedCards();
			MonoSingleton<UnityHelper.CoroutineManager>.Instance.StartCoroutine(coShowCardInfoList);
		}
		// Set last, which releases the reveal's WaitUntil.
		finishDataRecv = true;
	}

	private void End()
	{
		Finished = true;
	}

	private IEnumerator coShowTimeCountDown()
	{
		rootObj_TimeCountDown.gameObject.SetActive(true);
		progressbar.value = 1f;
		if (timeCntDownTween != null && timeCntDownTween.IsPlaying())
		{
			timeCntDownTween.Kill(false);
		}
		timeCntDownTween = DOTween.To(() => progressbar.value, delegate(float setTime)
		{
			progressbar.value = setTime;
		}, 0f, 15f).SetEase(Ease.Linear);
		for (int i = 0; i < 15; i++)
		{
			timeCountDown.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(14, 130), 15 - i);
			yield return new WaitForSeconds(1f);
		}
		// Above 500 picks the left card, so the right card is chosen slightly more often (501 of
		// 1000).
		int rand = UnityEngine.Random.Range(0, 1000);
		GameObject selectedCard = ((rand > 500) ? oopartsSelectList[0].gameObject : oopartsSelectList[1].gameObject);
		OnClickCard(selectedCard);
		yield return null;
	}

	/// <summary>
	/// A param of -1 means unused, and the number of format arguments follows the first -1 found.
	/// An aNumP of -1 leaves that value unscaled; otherwise the value is param - levelGab*aNumP.
	/// Example: 50 - 3*4 = 38.
	/// </summary>
	private string SetOopartsSkillText(CCharOopartsSkillInfo oopartsSkillInfo, int levelGab)
	{
		string result = string.Empty;
		int num = oopartsSkillInfo.Aparam[0];
		int num2 = oopartsSkillInfo.Aparam[1];
		int num3 = oopartsSkillInfo.Aparam[2];
		int num4 = oopartsSkillInfo.aNumP[0];
		int num5 = oopartsSkillInfo.aNumP[1];
		int num6 = oopartsSkillInfo.aNumP[2];
		int num7 = num;
		int num8 = num2;
		int num9 = num3;
		if (num4 != -1)
		{
			num7 = num - levelGab * num4;
		}
		if (num5 != -1)
		{
			num8 = num2 - levelGab * num5;
		}
		if (num6 != -1)
		{
			num9 = num3 - levelGab * num6;
		}
		if (num == -1)
		{
			result = SingletonGO<StrMGR>.Instance.GetString(oopartsSkillInfo.ActionStrIdx);
		}
		else if (num != -1 && num2 == -1)
		{
			result = string.Format(SingletonGO<StrMGR>.Instance.GetString(oopartsSkillInfo.ActionStrIdx), num7);
		}
		else if (num2 != -1 && num3 == -1)
		{
			result = string.Format(SingletonGO<StrMGR>.Instance.GetString(oopartsSkillInfo.ActionStrIdx), num7, num8);
		}
		else if (num3 != -1)
		{
			result = string.Format(SingletonGO<StrMGR>.Instance.GetString(oopartsSkillInfo.ActionStrIdx), num7, num8, num9);
		}
		return result;
	}
}
