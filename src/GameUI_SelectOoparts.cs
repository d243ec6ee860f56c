/*
 * Runs the ooparts pick phase, where each round offers the user two cards and a 15-second
 * countdown picks one at random if the user does not. All picks are sent to the server, and then
 * both players' resulting cards are shown side by side. Init registers the reply listener, parses
 * the rounds into oopartsGroupList, resets the UI and starts coStart. In coStart, each round waits
 * on userSelected, which OnClickCard sets; the click in the last round sends the request.
 * RecvSelectCharSkillConfirm fills the left and right card lists and sets finishDataRecv. That
 * flag lets coShowSelectedCards reveal the pairs and finally set Finished.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityHelper;

public sealed class GameUI_SelectOoparts : ViewController
{
    /// <summary>
    /// In the result view LEFT always draws with the user's colours and RIGHT with the enemy's; in
    /// the pick view they name slot 0 and slot 1.
    /// </summary>
    public enum CARD_SIDE
    {
        LEFT = 0,
        RIGHT
    }

    /// <summary>
    /// One pick round; coStart reads only ooparts[0] and ooparts[1], so each group needs at least
    /// two entries.
    /// </summary>
    public struct OopartsGroup
    {
        public int groupIdx;
        public List<int> ooparts;
    }

	/// <summary>
	/// Stays -1 until ParseParam runs; each parsed group overwrites it, so the last group's Level
	/// applies to every card shown.
	/// </summary>
	private int oopartsLevel = -1;
	
    /// <summary>
    /// Index of the round in progress, set by coStart; OnClickCard compares it with the last index
    /// to decide when to send the picks.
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

    /// <summary>
    /// Filled by index from cardInfoList_Left, so it needs at least as many entries as cards the
    /// server returns for the user.
    /// </summary>
    public List<UIItemDisplayInfo> oopartsSkillList_Left;
	
    public List<UIItemDisplayInfo> oopartsSkillList_Right;

	
	public GameObject rootObj_oopartsSelectList;
	
    /// <summary>
    /// Slot 0 shows the left card and slot 1 the right; Init_UI tags them 1 and 2 for OnClickCard.
    /// </summary>
    public List<UIItemDisplayInfo> oopartsSelectList;

	
	public GameObject rootObj_TimeCountDown;
	
	private CPlayer player_user;
	
	private CPlayer player_enemy;
	
	/// <summary>
	/// Card shown in the current round's left slot, stored by SetUIDataToOopartsSelect even when
	/// the lookup returns null; OnClickCard reads its Idx.
	/// </summary>
	private CCharOopartsInfo cardInfo_Left;
	
	private CCharOopartsInfo cardInfo_Right;
	
	private CCharOopartsInfo nextCardInfo_Left;
	
	private CCharOopartsInfo nextCardInfo_Right;
	
	/// <summary>
	/// Cards from the server reply in reply order, the user's on the left list and every other
	/// user's on the right; coShowHeroSkillInfo pairs them by index.
	/// </summary>
	private List<CCharOopartsInfo> cardInfoList_Left;
	
	private List<CCharOopartsInfo> cardInfoList_Right;
	
	private List<OopartsGroup> oopartsGroupList;
	
	/// <summary>
	/// Gate for the WaitUntil in coStart and guard against a second pick in the same round.
	/// </summary>
	private bool userSelected;
	
	/// <summary>
	/// Set only after a reply with at least one user; coShowSelectedCards waits on it before
	/// revealing anything.
	/// </summary>
	private bool finishDataRecv;
	
	/// <summary>
	/// One card index per round, in round order; sent as one array after the last round.
	/// </summary>
	private List<int> sendOopartsIdx;

	
	/// <summary>
	/// Kept so RecvSelectCharSkillConfirm can stop the pick loop before starting the reveal itself.
	/// </summary>
	private IEnumerator coStartSelectCard;
	
	/// <summary>
	/// Non-null once the reveal has started, from either coStart or the reply handler; both check
	/// it, so only one reveal runs.
	/// </summary>
	private IEnumerator coShowCardInfoList;
	
	/// <summary>
	/// Kept so OnClickCard can stop the countdown before it makes a random pick.
	/// </summary>
	private IEnumerator coTimeCountDown;
	
	private Tween timeCntDownTween;

	/// <summary>
	/// Reset by Init and set by End after the last pair is revealed; outside code can poll it to
	/// tell when the phase is over.
	/// </summary>
	public bool Finished
	{
		get;
		private set;
	}

	/// <summary>
	/// The reply handler also removes this listener once it runs, so this covers a panel disabled
	/// before any reply.
	/// </summary>
	private void OnDisable()
	{
		MonoSingleton<GameClient>.Instance.RemovePacketEventListener(ResponsePacketDefine.SELECT_CHAR_SKILL_CONFIRM, new UnityAction<PacketEvent>(RecvSelectCharSkillConfirm));
	}

	/// <summary>
	/// Assumes exactly two players: after removing the user, otherPlayers[0] is taken as the enemy.
	/// </summary>
	public void Init(IDictionary<string, JToken> param)
	{
		Finished = false;
		List<CPlayer> otherPlayers = new List<CPlayer>();
		otherPlayers.AddRange(GameController.Instance.Players);
		long userId = SingletonGO<UserAccount>.Instance.UserInfo.UserId;
		otherPlayers.Remove(GameController.Instance.GetPlayerByTurn(userId));
		player_user = GameController.Instance.GetPlayerByTurn(userId);
		player_enemy = otherPlayers[0];
		userSelected = false;
		nextCardInfo_Left = null;
		nextCardInfo_Right = null;
		// Fresh lists on each Init, so a reused panel does not carry earlier picks or results.
		cardInfoList_Left = new List<CCharOopartsInfo>();
		cardInfoList_Right = new List<CCharOopartsInfo>();
		sendOopartsIdx = new List<int>();
		oopartsGroupList = new List<OopartsGroup>();
		MonoSingleton<GameClient>.Instance.AddPacketEventListener(ResponsePacketDefine.SELECT_CHAR_SKILL_CONFIRM, new UnityAction<PacketEvent>(RecvSelectCharSkillConfirm));
		ParseParam(param);
		Init_UI();
	}

	/// <summary>
	/// With no "Oparts" key or an empty list, no groups are added, coStart ends at once, no request
	/// is sent and Finished stays false.
	/// </summary>
	private void ParseParam(IDictionary<string, JToken> param)
	{
		if (!param.ContainsKey("Oparts"))
		{
			return;
		}
		IList groups = (IList)param["Oparts"];
		if (groups.Count <= 0)
		{
			return;
		}
		for (int i = 0; i < groups.Count; i++)
		{
			IDictionary<string, JToken> groupEntry = (IDictionary<string, JToken>)groups[i];
			oopartsLevel = Convert.ToInt32(groupEntry["Level"]);
			OopartsGroup oopartsGroup;
			oopartsGroup.groupIdx = Convert.ToInt32(groupEntry["GrpIdx"]);
			oopartsGroup.ooparts = new List<int>();
			IList groupOoparts = (IList)groupEntry["Oparts"];
			// A group with no ooparts is still added with an empty list.
			if (groupOoparts.Count > 0)
			{
				for (int j = 0; j < groupOoparts.Count; j++)
				{
					IDictionary<string, JToken> oopartsEntry = (IDictionary<string, JToken>)groupOoparts[j];
					int oopartsIdx = Convert.ToInt32(oopartsEntry["OpartsIdx"]);
					oopartsGroup.ooparts.Add(oopartsIdx);
				}
			}
			oopartsGroupList.Add(oopartsGroup);
		}
	}

	private void Init_UI()
	{
		background.SetActive(true);
		common.SetActive(true);
		Title.text = SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 127);
		whatToDoTxt.text = SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 129);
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
			// The tag is the slot number plus one, so OnClickCard reads tag 1 as the left card.
			UIUserData userData = ComUtils.AddComponent<UIUserData>(oopartsSelectList[k].gameObject);
			userData.m_Tag = k + 1;
			oopartsSelectList[k].spriteSelect.gameObject.SetActive(false);
		}
		// Started on the shared CoroutineManager rather than on this component.
		coStartSelectCard = coStart();
		MonoSingleton<UnityHelper.CoroutineManager>.Instance.StartCoroutine(coStartSelectCard);
	}

	/// <summary>
	/// For example, with two groups there are two rounds with groupCnt 0 and then 1, and the click
	/// made while groupCnt is 1 sends the request. Each round waits for a pick and then 0.5 s
	/// before the next.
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
			yield return new WaitUntil(() => userSelected);
			yield return new WaitForSeconds(0.5f);
			i++;
		}
		// Skipped if the reply arrived first and its handler already started the reveal. Yielding
		// on the started coroutine makes coStart wait until the reveal finishes.
		if (coShowCardInfoList == null)
		{
			coShowCardInfoList = coShowSelectedCards();
			yield return MonoSingleton<UnityHelper.CoroutineManager>.Instance.StartCoroutine(coShowCardInfoList);
		}
		yield return null;
	}

	/// <summary>
	/// The pick list stays visible for 0.25 s after the result root appears, then hides. The loop
	/// is counted by the left list, so the right list must hold at least as many entries.
	/// </summary>
	private IEnumerator coShowSelectedCards()
	{
		progressbar.gameObject.SetActive(false);
		rootObj_OopartsSkillList.SetActive(true);
		yield return new WaitForSeconds(0.25f);
		rootObj_oopartsSelectList.SetActive(false);
		yield return new WaitUntil(() => finishDataRecv);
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
		// Clears the markers and re-enables the button that the previous round's click disabled.
		uiOopartsSelect.spriteSelect.gameObject.SetActive(false);
		uiOopartsSelect.spriteNew.gameObject.SetActive(false);
		uiOopartsSelect.GetComponent<UIToggle>().startsActive = false;
		uiOopartsSelect.GetComponent<UIButton>().isEnabled = true;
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
			// The converted grade name, lowercased, selects the grade, background and frame
			// sprites.
			uiOopartsSelect.gradeSprite.spriteName = "oopart_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(oopartsInfoByIdx.grade).ToLower();
			uiOopartsSelect.gradeSpriteBg.spriteName = "img_ooparts_back_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(oopartsInfoByIdx.grade).ToLower();
			uiOopartsSelect.gradeSpriteLine.spriteName = "img_ooparts_frame_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(oopartsInfoByIdx.grade).ToLower();
			CCharOopartsResourceInfo oopartsResourceInfoByResIdx = SingletonGO<TableMGR>.Instance.GetOopartsResourceInfoByResIdx(oopartsInfoByIdx.ResIdx);
			if (oopartsResourceInfoByResIdx != null)
			{
				uiOopartsSelect.iconTexture.mainTexture = ComUtils.AssetBundles.GetOpartsIcon<Texture>(oopartsResourceInfoByResIdx.IconSpriteName);
			}
			uiOopartsSelect.nameLabel.text = SingletonGO<StrMGR>.Instance.GetString(oopartsInfoByIdx.NameStrIdx);
			// Only the first entry of Skill is shown.
			CCharOopartsSkillInfo oopartsSkillInfoByIdx = SingletonGO<TableMGR>.Instance.GetOopartsSkillInfoByIdx(oopartsInfoByIdx.Skill[0]);
			CCharOopartsGrowupInfo charOopartsGrowupInfoByGrade = SingletonGO<TableMGR>.Instance.GetCharOopartsGrowupInfoByGrade(oopartsInfoByIdx.grade);
			if (oopartsSkillInfoByIdx != null && charOopartsGrowupInfoByGrade != null)
			{
				// For example, level 3 shows "+3", while level 0 or -1 leaves the label empty. The
				// label takes the grade colour once the level reaches the grade's MaxEnhance.
				uiOopartsSelect.levelLabel.text = string.Empty;
				if (oopartsLevel > 0)
				{
					uiOopartsSelect.levelLabel.text = "+" + oopartsLevel;
				}
				if (charOopartsGrowupInfoByGrade.MaxEnhance <= oopartsLevel)
				{
					uiOopartsSelect.levelLabel.color = ComUtils.OopartsGradeColorConverter(oopartsInfoByIdx.grade);
				}
				// The gap passed is MaxEnhance minus level; for example, MaxEnhance 10 and level 7
				// give a gap of 3.
				uiOopartsSelect.wearLabel.text = SingletonGO<StrMGR>.Instance.GetString(oopartsSkillInfoByIdx.ConditionStrIdx) + "\n[00CBFEFF]" + SetOopartsSkillText(oopartsSkillInfoByIdx, charOopartsGrowupInfoByGrade.MaxEnhance - oopartsLevel) + "[-]";
				// With a per-level step the probability is reduced by gap times step; for example,
				// Sprob 80, SProbANum 5 and gap 3 show 65. Without a step it is shown only when
				// below 100.
				if (oopartsSkillInfoByIdx.SProbANum > 0)
				{
					int prob = oopartsSkillInfoByIdx.Sprob - (charOopartsGrowupInfoByGrade.MaxEnhance - oopartsLevel) * oopartsSkillInfoByIdx.SProbANum;
					UILabel wearLabel = uiOopartsSelect.wearLabel;
					wearLabel.text = wearLabel.text + "[E18E1BFF]" + string.Format(SingletonGO<StrMGR>.Instance.GetString(811), prob) + "[-]";
				}
				else if (oopartsSkillInfoByIdx.Sprob < 100)
				{
					UILabel wearLabel = uiOopartsSelect.wearLabel;
					wearLabel.text = wearLabel.text + "[E18E1BFF]" + string.Format(SingletonGO<StrMGR>.Instance.GetString(811), oopartsSkillInfoByIdx.Sprob) + "[-]";
				}
			}
		}
	}

	private IEnumerator coShowHeroSkillInfo(int order)
	{
		yield return new WaitForSeconds(0.25f);
		// Both sides use the same order index, so the user's nth card lines up with the enemy's
		// nth card.
		SetUIDataToSkillInfo(cardInfoList_Left[order], oopartsSkillList_Left[order], CARD_SIDE.LEFT);
		SetUIDataToSkillInfo(cardInfoList_Right[order], oopartsSkillList_Right[order], CARD_SIDE.RIGHT);
		yield return null;
	}

	private void SetUIDataToSkillInfo(CCharOopartsInfo oopartsInfo, UIItemDisplayInfo uiOopartsSkillInfo, CARD_SIDE side)
	{
		// The slot is shown even when the card info is null, in which case it keeps whatever it
		// last displayed.
		uiOopartsSkillInfo.gameObject.SetActive(true);
		if (!(oopartsInfo == null))
		{
			CPlayer player = ((side == CARD_SIDE.LEFT) ? player_user : player_enemy);
			Color challengeModeItemNameColorByPlayer = ComUtils.GetChallengeModeItemNameColorByPlayer(player);
			string nameColorCode = UnityHelper.Utility.ToNguiLabelColorCode(challengeModeItemNameColorByPlayer);
			Color challengeModeItemDescColorByPlayer = ComUtils.GetChallengeModeItemDescColorByPlayer(player);
			string descColorCode = UnityHelper.Utility.ToNguiLabelColorCode(challengeModeItemDescColorByPlayer);
			uiOopartsSkillInfo.gradeSprite.spriteName = "oopart_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(oopartsInfo.grade).ToLower();
			uiOopartsSkillInfo.gradeSpriteBg.spriteName = "img_ooparts_back_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(oopartsInfo.grade).ToLower();
			uiOopartsSkillInfo.gradeSpriteLine.spriteName = "img_ooparts_frame_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(oopartsInfo.grade).ToLower();
			CCharOopartsResourceInfo oopartsResourceInfoByResIdx = SingletonGO<TableMGR>.Instance.GetOopartsResourceInfoByResIdx(oopartsInfo.ResIdx);
			if (oopartsResourceInfoByResIdx != null)
			{
				uiOopartsSkillInfo.iconTexture.mainTexture = ComUtils.AssetBundles.GetOpartsIcon<Texture>(oopartsResourceInfoByResIdx.IconSpriteName);
			}
			// The NGUI colour code prefixes the name and "[-]" ends it.
			uiOopartsSkillInfo.nameLabel.text = nameColorCode + SingletonGO<StrMGR>.Instance.GetString(oopartsInfo.NameStrIdx) + "[-]";
			CCharOopartsSkillInfo oopartsSkillInfoByIdx = SingletonGO<TableMGR>.Instance.GetOopartsSkillInfoByIdx(oopartsInfo.Skill[0]);
			CCharOopartsGrowupInfo charOopartsGrowupInfoByGrade = SingletonGO<TableMGR>.Instance.GetCharOopartsGrowupInfoByGrade(oopartsInfo.grade);
			if (oopartsSkillInfoByIdx != null)
			{
				string conditionText = SingletonGO<StrMGR>.Instance.GetString(oopartsSkillInfoByIdx.ConditionStrIdx);
				string skillText = SetOopartsSkillText(oopartsSkillInfoByIdx, charOopartsGrowupInfoByGrade.MaxEnhance - oopartsLevel);
				// Uses the same level gap as the pick view, with the skill text in the player's
				// description colour.
				string wearText = $"{conditionText}\n + {descColorCode}{skillText}[-]";
				uiOopartsSkillInfo.wearLabel.text = wearText;
				if (oopartsSkillInfoByIdx.SProbANum > 0)
				{
					int prob = oopartsSkillInfoByIdx.Sprob - (charOopartsGrowupInfoByGrade.MaxEnhance - oopartsLevel) * oopartsSkillInfoByIdx.SProbANum;
					UILabel wearLabel = uiOopartsSkillInfo.wearLabel;
					wearLabel.text = wearLabel.text + "[E18E1BFF]" + string.Format(SingletonGO<StrMGR>.Instance.GetString(811), prob) + "[-]";
				}
				else if (oopartsSkillInfoByIdx.Sprob < 100)
				{
					UILabel wearLabel = uiOopartsSkillInfo.wearLabel;
					wearLabel.text = wearLabel.text + "[E18E1BFF]" + string.Format(SingletonGO<StrMGR>.Instance.GetString(811), oopartsSkillInfoByIdx.Sprob) + "[-]";
				}
			}
		}
	}

	/// <summary>
	/// Called from the card buttons and from the countdown's timeout. A null object or a second
	/// pick in the same round is ignored.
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
		UIUserData userData = obj.GetComponent<UIUserData>();
		obj.GetComponent<UIButton>().isEnabled = false;
		int leftIdx = cardInfo_Left.Idx;
		int rightIdx = cardInfo_Right.Idx;
		sendOopartsIdx.Add((userData.m_Tag == 1) ? leftIdx : rightIdx);
		// The clicked slot gets spriteNew and the other slot gets spriteSelect; tag 1, for
		// example, puts spriteNew on slot 0 and spriteSelect on slot 1.
		int selectSlot = ((userData.m_Tag == 1) ? 1 : 0);
		int newSlot = ((userData.m_Tag == 1) ? 0 : 1);
		oopartsSelectList[selectSlot].spriteSelect.gameObject.SetActive(true);
		oopartsSelectList[newSlot].spriteNew.gameObject.SetActive(true);
		userSelected = true;
		// Only the pick in the last round sends every recorded pick. It also copies them by
		// position into the challenge info's SelectOopartsIndices.
		if (groupCnt == oopartsGroupList.Count - 1)
		{
			whatToDoTxt.text = SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 131);
			int[] skillIdx = sendOopartsIdx.ToArray();
			PacketSend.ReqSelectCharSkill(4, -1, -1, -1, -1, skillIdx);
			for (int i = 0; i < skillIdx.Length; i++)
			{
				SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.SelectOopartsIndices[i] = skillIdx[i];
			}
		}
	}

	/// <summary>
	/// The listener is removed first, so the reply is handled once. A reply with no users returns
	/// before finishDataRecv is set, which leaves the reveal waiting.
	/// </summary>
	private void RecvSelectCharSkillConfirm(PacketEvent packetEvent)
	{
		MonoSingleton<GameClient>.Instance.RemovePacketEventListener(ResponsePacketDefine.SELECT_CHAR_SKILL_CONFIRM, new UnityAction<PacketEvent>(RecvSelectCharSkillConfirm));
		whatToDoTxt.text = SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 132);
		IDictionary<string, JToken> param = packetEvent.Param;
		IList users = (IList)param["Users"];
		if (users.Count == 0)
		{
			return;
		}
		int userOopartsIdx = -1;
		int enemyOopartsIdx = -1;
		long userId = SingletonGO<UserAccount>.Instance.UserInfo.UserId;
		for (int i = 0; i < users.Count; i++)
		{
			IDictionary<string, JToken> userEntry = (IDictionary<string, JToken>)users[i];
			long entryUserId = (long)userEntry["UserId"];
			IList oopartsList = (IList)userEntry["Oparts"];
			if (oopartsList.Count <= 0)
			{
				continue;
			}
			for (int j = 0; j < oopartsList.Count; j++)
			{
				IDictionary<string, JToken> oopartsEntry = (IDictionary<string, JToken>)oopartsList[j];
				int oopartsIdx = Convert.ToInt32(oopartsEntry["Idx"]);
				// Entries whose UserId matches the local user go to the left list; every other
				// entry goes to the right.
				if (entryUserId == userId)
				{
					userOopartsIdx = oopartsIdx;
					nextCardInfo_Left = SingletonGO<TableMGR>.Instance.GetOopartsInfoByIdx(userOopartsIdx, true);
					cardInfoList_Left.Add(nextCardInfo_Left);
				}
				else
				{
					enemyOopartsIdx = oopartsIdx;
					nextCardInfo_Right = SingletonGO<TableMGR>.Instance.GetOopartsInfoByIdx(enemyOopartsIdx, true);
					cardInfoList_Right.Add(nextCardInfo_Right);
				}
			}
		}
		// If the reveal has not started, coStart is stopped so it cannot start a second one. The
		// reveal's first step is a timed wait, so it reads finishDataRecv only after the flag
		// below is set.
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
		finishDataRecv = true;
	}

	private void End()
	{
		Finished = true;
	}

	/// <summary>
	/// The bar tweens linearly from 1 to 0 over 15 s while the label counts 15 down to 1, one step
	/// per second. Any earlier tween still playing is killed first.
	/// </summary>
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
			timeCountDown.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 130), 15 - i);
			yield return new WaitForSeconds(1f);
		}
		// The timeout is reached only if no click stopped this coroutine. A roll above 500 out of
		// 0–999 picks the left slot and any other roll the right.
		int rand = UnityEngine.Random.Range(0, 1000);
		GameObject selectedCard = ((rand > 500) ? oopartsSelectList[0].gameObject : oopartsSelectList[1].gameObject);
		OnClickCard(selectedCard);
		yield return null;
	}

	/// <summary>
	/// Aparam entries of -1 mark unused parameters, and the first -1 decides how many values go to
	/// the format string. Each used value drops by levelGab times its aNumP step unless that step
	/// is -1. For example, Aparam 20 with step 2 and gap 3 formats 14.
	/// </summary>
	private string SetOopartsSkillText(CCharOopartsSkillInfo oopartsSkillInfo, int levelGab)
	{
		string result = string.Empty;
		int param0 = oopartsSkillInfo.Aparam[0];
		int param1 = oopartsSkillInfo.Aparam[1];
		int param2 = oopartsSkillInfo.Aparam[2];
		int param0Step = oopartsSkillInfo.aNumP[0];
		int param1Step = oopartsSkillInfo.aNumP[1];
		int param2Step = oopartsSkillInfo.aNumP[2];
		int addParam0 = param0;
		int addParam1 = param1;
		int addParam2 = param2;
		if (param0Step != -1)
		{
			addParam0 = param0 - levelGab * param0Step;
		}
		if (param1Step != -1)
		{
			addParam1 = param1 - levelGab * param1Step;
		}
		if (param2Step != -1)
		{
			addParam2 = param2 - levelGab * param2Step;
		}
		if (param0 == -1)
		{
			result = SingletonGO<StrMGR>.Instance.GetString(oopartsSkillInfo.ActionStrIdx);
		}
		else if (param0 != -1 && param1 == -1)
		{
			result = string.Format(SingletonGO<StrMGR>.Instance.GetString(oopartsSkillInfo.ActionStrIdx), addParam0);
		}
		else if (param1 != -1 && param2 == -1)
		{
			result = string.Format(SingletonGO<StrMGR>.Instance.GetString(oopartsSkillInfo.ActionStrIdx), addParam0, addParam1);
		}
		else if (param2 != -1)
		{
			result = string.Format(SingletonGO<StrMGR>.Instance.GetString(oopartsSkillInfo.ActionStrIdx), addParam0, addParam1, addParam2);
		}
		return result;
	}
}
