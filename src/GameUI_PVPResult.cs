/*
 * Shows the end-of-match PVP result screen. Init takes a PVPResultInfo, fills the rank rows, picks
 * a team or single rank layout, and shows either the win panel (box, gold, key, win streak) or the
 * lose panel with the defense effect. Effects run as coroutines on CoroutineManager and as DOTween
 * tweens with the id "PVPResult". coShowUsersBattlePtChange sets isFxDone once every user's rank
 * row reports its animation done. onClickOKButton first skips any running effects through
 * coSkipFx, and after that it exits the game. Rematch is offered only when the result has exactly
 * two players.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using dalmeTra.BlueMarbleM.Client;
using dalmeTra.BlueMarbleM.Client.UI;
using UnityEngine;
using UnityHelper;

public sealed class GameUI_PVPResult : ViewController
{
	/// <summary>
	/// Switches between the single-player rank rows and the team win/lose banners.
	/// </summary>
	[Serializable]
	public class RankUI
	{
		public GameObject rootSingle;

		public List<UISprite> rankUIList;

		public GameObject rootTeam;

		public UISprite m_WinTeam;

		public UISprite m_LoseTeam;

		public void SetRankUI(int winerTeam)
		{
			// The team layout needs both a nonzero winning team and team PVP mode, so a winerTeam
			// of 0 always falls back to the single-player rows.
			bool isTeamResult = winerTeam != 0 && SingletonGO<TeamMGR>.Instance.isTeamPVP;
			rootSingle.SetActive(!isTeamResult);
			rootTeam.SetActive(isTeamResult);
			if (isTeamResult)
			{
				// Any nonzero team other than 1 counts as the marble team. For example, winerTeam
				// 2 puts the marble banner on the win side and the blue banner on the lose side.
				m_WinTeam.spriteName = ((winerTeam == 1) ? "deco_result_blueteam" : "deco_result_marbleteam");
				m_LoseTeam.spriteName = ((winerTeam == 1) ? "deco_result_marbleteam" : "deco_result_blueteam");
				return;
			}
			int playerCount = GameController.Instance.PlayerCount;
			// Rows past the player count are hidden. With 3 players and 4 rows, rows 0 to 2 are
			// shown and row 3 is hidden.
			for (int i = 0; i < rankUIList.Count; i++)
			{
				rankUIList[i].gameObject.SetActive(i < playerCount);
			}
		}
	}

	/// <summary>
	/// Win-side reward panel. ShowUI must run first so that mineidx points at the local player
	/// before the Set methods read it.
	/// </summary>
	[Serializable]
	public class WinReward
	{
		public GameObject root;

		public UIGrid grid;

		public GameObject rootBox;

		public UITexture boxIcon;

		public UILabel boxName;

		public UILabel arenaName;

		public UISprite limitboxIcon;

		public UILabel limitboxlabel;

		public UISprite rootGoldSprite;

		public UILabel basicGold;

		public UILabel winGold;

		public GameObject rootKey;

		public UISprite KeySprite;

		public UISprite LimitKeySprite;

		public UILabel LimitKeyLabel;

		public GameObject winStreakObj;

		public UILabel winStreakCnt;

		public UILabel MysteryKey;

		public GameObject winStreakKeyObj;

		public GameObject winningStreak;

		private Coroutine showWinStreak;

		private int mineidx;

		public bool isRewardBoxExist { get; private set; }

		public bool isWinStreak { get; private set; }

		public void ShowUI(PVPResultInfo resultInfo)
		{
			if (resultInfo == null)
			{
				return;
			}
			// If the local user id is not in the list, mineidx keeps its earlier value, which
			// starts at 0.
			for (int i = 0; i < resultInfo.userInfoList.Count; i++)
			{
				if (resultInfo.userInfoList[i].UserId == SingletonGO<UserAccount>.Instance.UserInfo.UserId)
				{
					mineidx = i;
					break;
				}
			}
			SetBox(resultInfo);
			SetGold(resultInfo);
			SetKey(resultInfo);
		}

		/// <summary>
		/// Chooses one of three box states: over the daily chest limit, box slots full at 5 or
		/// more, or showing the first reward box. The limit branches leave isRewardBoxExist
		/// unchanged.
		/// </summary>
		private void SetBox(PVPResultInfo resultInfo)
		{
			// The comparison is strict. With a limit of 10, a GetChestToday of 10 still shows the
			// normal box, and 11 shows the limit text.
			if (SingletonGO<TableMGR>.Instance.SystemInfoData.GetPvpRewardLimitBox.val < resultInfo.userInfoList[mineidx].GetChestToday)
			{
				rootBox.SetActive(true);
				boxIcon.gameObject.SetActive(false);
				arenaName.text = string.Empty;
				limitboxIcon.gameObject.SetActive(true);
				limitboxlabel.text = SingletonGO<StrMGR>.Instance.GetString(StrMGR.MessageBagType.UI_TEXT, 155);
			}
			else if (SingletonGO<UserAccount>.Instance.BoxSlotCount >= 5)
			{
				rootBox.SetActive(true);
				boxIcon.gameObject.SetActive(false);
				arenaName.text = string.Empty;
				limitboxIcon.gameObject.SetActive(true);
				limitboxlabel.text = SingletonGO<StrMGR>.Instance.GetString(StrMGR.MessageBagType.UI_TEXT, 156);
			}
			else
			{
				boxIcon.gameObject.SetActive(true);
				limitboxIcon.gameObject.SetActive(false);
				isRewardBoxExist = resultInfo.rewardInfoList.Count > 0;
				rootBox.SetActive(isRewardBoxExist);
				if (isRewardBoxExist)
				{
					// Only the first reward is shown. Its ItemIdx serves as the key for both the
					// item table and the resource table.
					int itemIdx = resultInfo.rewardInfoList[0].ItemIdx;
					CItemNewInfo itemNewInfoByIdx = SingletonGO<TableMGR>.Instance.GetItemNewInfoByIdx(itemIdx);
					CResItemInfo resItemInfoByResIdx = SingletonGO<TableMGR>.Instance.GetResItemInfoByResIdx(itemIdx);
					if (itemNewInfoByIdx != null)
					{
						boxName.text = SingletonGO<StrMGR>.Instance.GetString(itemNewInfoByIdx.NameStrIdx);
					}
					// The arena label formats the current StageNum from the app settings.
					arenaName.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(StrMGR.MessageBagType.MESSAGE_TEXT, 107), SingletonGO<AppMGR>.Instance.SettingInfo.StageNum);
					if (resItemInfoByResIdx != null)
					{
						boxIcon.mainTexture = ComUtils.AssetBundles.GetItemIcon<Texture>(resItemInfoByResIdx.IconSpriteName);
					}
				}
			}
		}

		/// <summary>
		/// Over the daily gold limit, this hides the win gold, moves basicGold to the origin and
		/// shows the limit text instead of amounts.
		/// </summary>
		private void SetGold(PVPResultInfo resultInfo)
		{
			if (SingletonGO<TableMGR>.Instance.SystemInfoData.GetPvpRewardLimitGold.val < resultInfo.userInfoList[mineidx].GetGoldToday)
			{
				winGold.gameObject.SetActive(false);
				rootGoldSprite.spriteName = "icon_reward_coin_silhouette";
				basicGold.transform.localPosition = Vector2.zero;
				basicGold.text = SingletonGO<StrMGR>.Instance.GetString(StrMGR.MessageBagType.UI_TEXT, 155);
				return;
			}
			winGold.gameObject.SetActive(true);
			rootGoldSprite.spriteName = "result_coin_01";
			basicGold.transform.localPosition = new Vector2(0f, -90f);
			basicGold.text = "+" + resultInfo.BasicGold;
			rootGoldSprite.spriteName = "result_coin_01";
			// On a win streak, basicGold is disabled and blank here. OnWinningStreakComplete
			// enables it again later and counts it up.
			if (resultInfo.IsWinningStreak)
			{
				winningStreak.SetActive(true);
				basicGold.enabled = false;
				basicGold.text = string.Empty;
			}
			else
			{
				basicGold.text = $"+{resultInfo.BasicGold}";
			}
			winGold.text = $"+{resultInfo.WinGold}";
		}

		/// <summary>
		/// Key panel, with the same limit checks as the lose side plus the win-streak display.
		/// </summary>
		private void SetKey(PVPResultInfo resultInfo)
		{
			// The streak object starts hidden, so only coShowWinStreak or Skip reveals it.
			winStreakObj.SetActive(false);
			// A streak here means more than one win. WinCount 2 gives true and WinCount 1 gives
			// false.
			isWinStreak = resultInfo.WinCount > 1;
			int val = SingletonGO<TableMGR>.Instance.SystemInfoData.GetKeyMaxLimit.val;
			// The first branch is the daily key limit. The second fires when the current key count
			// is above GetKeyMaxLimit, and it shows text 158 formatted with that maximum.
			if (SingletonGO<TableMGR>.Instance.SystemInfoData.GetPvpRewardLimitKey.val < resultInfo.userInfoList[mineidx].GetMysteryKeyToday)
			{
				KeySprite.gameObject.SetActive(false);
				LimitKeySprite.gameObject.SetActive(true);
				LimitKeyLabel.text = SingletonGO<StrMGR>.Instance.GetString(StrMGR.MessageBagType.UI_TEXT, 155);
			}
			else if (val < resultInfo.userInfoList[mineidx].CurMysteryKey)
			{
				KeySprite.gameObject.SetActive(false);
				LimitKeySprite.gameObject.SetActive(true);
				LimitKeyLabel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(StrMGR.MessageBagType.UI_TEXT, 158), val);
			}
			else
			{
				KeySprite.gameObject.SetActive(true);
				LimitKeySprite.gameObject.SetActive(false);
				MysteryKey.text = $"x{resultInfo.userInfoList[mineidx].GetMysteryKey}";
				if (isWinStreak)
				{
					int mysteryKeyBonus = 0;
					List<CSuccessiveWinGoldInfo> winGoldInfos = SingletonGO<TableMGR>.Instance.SuccessiveWinGoldInfoData.Value;
					// The loop stops at the first table entry whose WinCnt exceeds WinCount and
					// keeps the bonus of the entry before it. With WinCnt values 2, 3, 5 and
					// WinCount 4, it keeps the bonus of the 3 entry.
					for (int i = 0; i < winGoldInfos.Count && winGoldInfos[i].WinCnt <= resultInfo.WinCount; i++)
					{
						mysteryKeyBonus = winGoldInfos[i].MysteryKeyBonus;
					}
					if (mysteryKeyBonus > 0)
					{
						winStreakKeyObj.SetActive(true);
					}
					winStreakCnt.text = resultInfo.WinCount.ToString();
					// The coroutine runs on CoroutineManager because this serializable class is
					// not a MonoBehaviour. The handle is kept so that Skip can stop it.
					showWinStreak = MonoSingleton<CoroutineManager>.Instance.StartCoroutine(coShowWinStreak());
				}
			}
		}

		/// <summary>
		/// Reveals the streak object after half a second.
		/// </summary>
		private IEnumerator coShowWinStreak()
		{
			yield return new WaitForSeconds(0.5f);
			winStreakObj.SetActive(true);
		}

		/// <summary>
		/// Stops a pending reveal and, when there is a streak, shows the streak object at once. The
		/// handle is cleared, so repeated calls do no more than set the object active again.
		/// </summary>
		public void Skip()
		{
			if (showWinStreak != null)
			{
				MonoSingleton<CoroutineManager>.Instance.StopCoroutine(showWinStreak);
			}
			showWinStreak = null;
			if (isWinStreak)
			{
				winStreakObj.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Lose-side reward panel. It has the same gold and key rules as the win side but no box and no
	/// streak.
	/// </summary>
	[Serializable]
	public class LoseReward
	{
		public GameObject root;

		public UIGrid grid;

		public UISprite rootGoldSprite;

		public UILabel basicGold;

		public UISprite KeySprite;

		public UILabel MysteryKey;

		public UISprite LimitKeySprite;

		public UILabel LimitKeyLabel;

		/// <summary>
		/// Set by ShowUI before SetGold and SetKey read it. It stays unchanged if the local user is
		/// missing from the list.
		/// </summary>
		private int mineidx;

		public bool isRewardBoxExist { get; private set; }

		public void ShowUI(PVPResultInfo resultInfo)
		{
			if (resultInfo == null)
			{
				return;
			}
			for (int i = 0; i < resultInfo.userInfoList.Count; i++)
			{
				if (resultInfo.userInfoList[i].UserId == SingletonGO<UserAccount>.Instance.UserInfo.UserId)
				{
					mineidx = i;
					break;
				}
			}
			SetGold(resultInfo);
			SetKey(resultInfo);
		}

		private void SetKey(PVPResultInfo resultInfo)
		{
			int val = SingletonGO<TableMGR>.Instance.SystemInfoData.GetKeyMaxLimit.val;
			if (SingletonGO<TableMGR>.Instance.SystemInfoData.GetPvpRewardLimitKey.val < resultInfo.userInfoList[mineidx].GetMysteryKeyToday)
			{
				KeySprite.gameObject.SetActive(false);
				LimitKeySprite.gameObject.SetActive(true);
				LimitKeyLabel.text = SingletonGO<StrMGR>.Instance.GetString(StrMGR.MessageBagType.UI_TEXT, 155);
			}
			else if (val < resultInfo.userInfoList[mineidx].CurMysteryKey)
			{
				KeySprite.gameObject.SetActive(false);
				LimitKeySprite.gameObject.SetActive(true);
				LimitKeyLabel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(StrMGR.MessageBagType.UI_TEXT, 158), val);
			}
			else
			{
				KeySprite.gameObject.SetActive(true);
				LimitKeySprite.gameObject.SetActive(false);
				MysteryKey.text = $"x{resultInfo.userInfoList[mineidx].GetMysteryKey}";
			}
		}

		private void SetGold(PVPResultInfo resultInfo)
		{
			// Uses the same strict daily gold limit check as WinReward.SetGold.
			if (SingletonGO<TableMGR>.Instance.SystemInfoData.GetPvpRewardLimitGold.val < resultInfo.userInfoList[mineidx].GetGoldToday)
			{
				rootGoldSprite.spriteName = "icon_reward_coin_silhouette";
				basicGold.transform.localPosition = Vector2.zero;
				basicGold.text = SingletonGO<StrMGR>.Instance.GetString(StrMGR.MessageBagType.UI_TEXT, 155);
			}
			else
			{
				rootGoldSprite.spriteName = "result_coin_01";
				basicGold.transform.localPosition = new Vector2(0f, -90f);
				basicGold.text = "+" + resultInfo.BasicGold;
			}
		}
	}

	/// <summary>
	/// Shows the defense-point use count on a loss and fades out the "used" marker.
	/// </summary>
	[Serializable]
	public class DefUI
	{
		public GameObject root;

		public UILabel leftUseCnt;

		public UILabel usedCnt;

		private Tween usePtAlphaTween;

		private Coroutine coDefUseFxRoutine;

		public void ShowFx(bool isDefUse, int ptDefCnt)
		{
			root.SetActive(isDefUse);
			if (!isDefUse)
			{
				return;
			}
			// StartCoroutine runs the body up to its first yield right away, so coShowDefUseFx
			// replaces this text with ptDefCnt within the same call.
			leftUseCnt.text = (ptDefCnt + 1).ToString();
			coDefUseFxRoutine = MonoSingleton<CoroutineManager>.Instance.StartCoroutine(coShowDefUseFx(ptDefCnt));
		}

		private IEnumerator coShowDefUseFx(int ptDefCnt)
		{
			float startAlpha = 1f;
			float endAlpha = 0f;
			leftUseCnt.text = ptDefCnt.ToString();
			usedCnt.gameObject.SetActive(true);
			// Fades usedCnt from alpha 1 to 0 over 0.5 s after a 1 s delay. The "PVPResult" id
			// lets coSkipFx complete it early, and OnComplete then sets the final alpha.
			usePtAlphaTween = DOTween.To(() => startAlpha, delegate(float value)
			{
				startAlpha = value;
			}, endAlpha, 0.5f).SetDelay(1f).SetId("PVPResult")
				.OnUpdate(delegate
				{
					usedCnt.alpha = startAlpha;
				})
				.OnComplete(delegate
				{
					usedCnt.alpha = endAlpha;
				});
			yield return null;
		}

		/// <summary>
		/// Only stops the coroutine. The fade tween is finished by the DOTween.Complete call in
		/// coSkipFx.
		/// </summary>
		public void Skip()
		{
			if (coDefUseFxRoutine != null)
			{
				MonoSingleton<CoroutineManager>.Instance.StopCoroutine(coDefUseFxRoutine);
			}
			coDefUseFxRoutine = null;
		}
	}

	private const string ICON_TEAM_BLUE = "deco_result_blueteam";

	private const string ICON_TEAM_MARBLE = "deco_result_marbleteam";

	public UILabel touchGuide;

	[SerializeField]
	private RankUI rankUI;

	[SerializeField]
	private WinReward winReward;

	[SerializeField]
	private LoseReward loseReward;

	[SerializeField]
	private DefUI defIcon;

	[HideInInspector]
	public UIRematchResponseDisplayInfo ResponseObj;

	private PVPResultInfo resultInfo;

	[SerializeField]
	private GameObject rewardRootObject;

	[SerializeField]
	private GameObject RematchRootObject;

	public List<ItemUI_PvpResultRank> rankList = new List<ItemUI_PvpResultRank>();

	private bool isFxDone;

	/// <summary>
	/// Item index of the first reward box, or -1 when the result has no reward.
	/// </summary>
	private int m_RewardBoxIdx = -1;

	private Action onDisable;

	/// <summary>
	/// Index 0 holds the local player and index 1 the opponent. Both are sent with the rematch
	/// request.
	/// </summary>
	private CNetPlayerInfo[] RematchInfo = new CNetPlayerInfo[2];

	private Coroutine battlePtChangeRoutine;

	private Coroutine skipRoutine;

	/// <summary>
	/// Set once exit starts, so later OK taps do nothing.
	/// </summary>
	private bool isOpenBox;

	/// <summary>
	/// Counts the win gold label up from 0 to BasicGold over 0.5 s. With BasicGold 300 it ends on
	/// "+300". The tween has no "PVPResult" id, so coSkipFx does not complete it.
	/// </summary>
	public void OnWinningStreakComplete()
	{
		if (resultInfo == null)
		{
			return;
		}
		if (resultInfo.IsWinningStreak)
		{
			winReward.basicGold.enabled = true;
			int startValue = 0;
			int endValue = resultInfo.BasicGold;
			Tween tween = DOTween.To(() => startValue, delegate(int value)
			{
				startValue = value;
			}, endValue, 0.5f);
			tween.OnUpdate(delegate
			{
				winReward.basicGold.text = $"+{startValue}";
			});
			tween.OnComplete(delegate
			{
				winReward.basicGold.text = $"+{endValue}";
			});
		}
	}

	/// <summary>
	/// onDisable is stored even when resultInfo is null, and in that case Init does nothing else.
	/// </summary>
	public void Init(PVPResultInfo resultInfo, Action onDisable = null)
	{
		this.onDisable = onDisable;
		if (resultInfo == null)
		{
			return;
		}
		isFxDone = false;
		this.resultInfo = resultInfo;
		// Takes the first reward's ItemIdx, or -1 when there is no reward.
		m_RewardBoxIdx = ((resultInfo.rewardInfoList.Count > 0) ? resultInfo.rewardInfoList[0].ItemIdx : (-1));
		SingletonGO<UserAccount>.Instance.ThisResultGame.Guide = 0;
		int count = resultInfo.userInfoList.Count;
		int resultType = resultInfo.ResultType;
		int lastTurn = resultInfo.LastTurn;
		int playTime = resultInfo.PlayTime;
		bool isWin = resultInfo.IsWin;
		MonoSingleton<AnalyticsManager>.Instance.ResultVersus();
		MonoSingleton<AnalyticsManager>.Instance.VersusResult(SingletonGO<TeamMGR>.Instance.isTeamPVP, SingletonGO<AppMGR>.Instance.SettingInfo, count, isWin, resultType, lastTurn, playTime);
		MonoSingleton<IGAWorksManager>.Instance.ShowPopUp(IGAWorksManager.LiveOperation.LinkVersusResult);
		touchGuide.gameObject.SetActive(false);
		// Sets IsWinningStreak on the shared result object when the local player won and another
		// player has ConstWin above 4, for example 5.
		for (int i = 0; i < this.resultInfo.userInfoList.Count; i++)
		{
			CNetPlayerInfo netPlayerInfoById = SingletonGO<AppMGR>.Instance.GetNetPlayerInfoById(this.resultInfo.userInfoList[i].UserId);
			if (isWin && this.resultInfo.userInfoList[i].UserId != SingletonGO<UserAccount>.Instance.UserInfo.UserId && netPlayerInfoById.ConstWin > 4)
			{
				resultInfo.IsWinningStreak = true;
				this.resultInfo.userInfoList[i].IsWinningStreak = true;
			}
		}
		// Every row is deactivated first. Only rows that have a matching user entry get Init.
		for (int j = 0; j < rankList.Count; j++)
		{
			rankList[j].rootObj.SetActive(false);
			if (j < this.resultInfo.userInfoList.Count)
			{
				CNetPlayerInfo netPlayerInfoById2 = SingletonGO<AppMGR>.Instance.GetNetPlayerInfoById(this.resultInfo.userInfoList[j].UserId);
				rankList[j].Init(this.resultInfo.userInfoList[j], netPlayerInfoById2);
				// With more than two players, index 1 ends up holding the last non-local player in
				// list order.
				if (this.resultInfo.userInfoList[j].UserId != SingletonGO<UserAccount>.Instance.UserInfo.UserId)
				{
					RematchInfo[1] = netPlayerInfoById2;
				}
				else
				{
					RematchInfo[0] = netPlayerInfoById2;
				}
			}
		}
		if (this.resultInfo.userInfoList.Count == 2)
		{
			// The rematch button shows when no rematch is stored or the stored opponent differs
			// from this match's opponent.
			RematchRootObject.SetActive(SingletonGO<AppMGR>.Instance.RematchInfo == null || SingletonGO<AppMGR>.Instance.RematchInfo[1].UserId != RematchInfo[1].UserId);
		}
		// The first user entry's team is passed as the winning team.
		rankUI.SetRankUI(this.resultInfo.userInfoList[0].Team);
		winReward.root.SetActive(resultInfo.IsWin);
		loseReward.root.SetActive(!resultInfo.IsWin);
		bool isDefUse = resultInfo.DefType == 1;
		if (resultInfo.IsWin)
		{
			// In the streak case the reward panel waits 1 s in WaitWinningStreak before it is
			// filled.
			if (resultInfo.IsWinningStreak)
			{
				MonoSingleton<CoroutineManager>.Instance.StartCoroutine(WaitWinningStreak());
			}
			else
			{
				rewardRootObject.SetActive(true);
				winReward.ShowUI(resultInfo);
				winReward.grid.Reposition();
			}
		}
		else
		{
			rewardRootObject.SetActive(true);
			// Clears the win-panel arena text so that it does not show on a loss.
			winReward.arenaName.text = string.Empty;
			loseReward.ShowUI(resultInfo);
			defIcon.ShowFx(isDefUse, resultInfo.PtDefCnt);
			loseReward.grid.Reposition();
		}
		// When defense points were used, the rank animation starts 0.5 s late.
		battlePtChangeRoutine = MonoSingleton<CoroutineManager>.Instance.StartCoroutine(coShowUsersBattlePtChange(isDefUse));
		GameController instance = GameController.Instance;
		// On a reconnected session the game exits right away, even while the result is showing.
		if (instance != null && MonoSingleton<GameClient>.Instance.IsReconnect)
		{
			SingletonGO<AppMGR>.Instance.ExitGame();
		}
	}

	public void OnClickRematch()
	{
		// A rematch costs at least one Clover. Without one, toast 249 is shown and no popup opens.
		if (SingletonGO<UserAccount>.Instance.UserInfo.Clover < 1)
		{
			SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString(StrMGR.MessageBagType.UI_TEXT, 249));
			return;
		}
		UI_CommonPopup.DelOk obj = delegate
		{
			// When the reward box icon is visible, the local slot count is raised before the
			// rematch request.
			if (winReward.boxIcon.gameObject.activeSelf)
			{
				SingletonGO<UserAccount>.Instance.BoxSlotCount++;
			}
			SingletonGO<AppMGR>.Instance.RequestRematchCheck(SingletonGO<UserAccount>.Instance.UserInfo.UserId, RematchInfo, RematchRootObject);
		};
		UI_CommonPopup.DelCancel bwc = delegate
		{
		};
		// The confirm popup names the opponent from RematchInfo[1] and is moved to layer 17.
		ViewController viewController = SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopup(SingletonGO<StrMGR>.Instance.GetString(StrMGR.MessageBagType.TITLE, 626), string.Format(SingletonGO<StrMGR>.Instance.GetString(StrMGR.MessageBagType.UI_TEXT, 244), RematchInfo[1].Nickname), obj, bwc);
		viewController.gameObject.SetLayer(17);
	}

	/// <summary>
	/// Delayed reward display used in the win-streak case.
	/// </summary>
	private IEnumerator WaitWinningStreak()
	{
		yield return new WaitForSeconds(1f);
		rewardRootObject.SetActive(true);
		winReward.ShowUI(resultInfo);
		winReward.grid.Reposition();
	}

	private IEnumerator coShowUsersBattlePtChange(bool isDefUse)
	{
		if (isDefUse)
		{
			yield return new WaitForSeconds(0.5f);
		}
		int fxDoneCnt = 0;
		for (int i = 0; i < rankList.Count; i++)
		{
			rankList[i].ShowBattlePtAni(delegate
			{
				fxDoneCnt++;
			});
		}
		// Waits until one callback per user entry has arrived, not one per rank row.
		yield return new WaitUntil(() => fxDoneCnt == resultInfo.userInfoList.Count);
		isFxDone = true;
		touchGuide.gameObject.SetActive(true);
	}

	/// <summary>
	/// Stops the rank animation, skips the defense and streak effects, and completes all
	/// "PVPResult" tweens with their callbacks. It then waits 0.5 s before allowing exit.
	/// </summary>
	private IEnumerator coSkipFx()
	{
		if (battlePtChangeRoutine != null)
		{
			MonoSingleton<CoroutineManager>.Instance.StopCoroutine(battlePtChangeRoutine);
			battlePtChangeRoutine = null;
		}
		defIcon.Skip();
		winReward.Skip();
		DOTween.Complete("PVPResult", withCallbacks: true);
		for (int i = 0; i < rankList.Count; i++)
		{
			rankList[i].SkipFx();
		}
		yield return new WaitForSeconds(0.5f);
		isFxDone = true;
		touchGuide.gameObject.SetActive(true);
	}

	/// <summary>
	/// A tap during the effects starts the skip once, because skipRoutine is never cleared. The
	/// first tap after the effects are done exits the game.
	/// </summary>
	public void onClickOKButton()
	{
		if (!isOpenBox)
		{
			if (isFxDone)
			{
				isOpenBox = true;
				SingletonGO<AppMGR>.Instance.ExitGame();
			}
			else if (skipRoutine == null)
			{
				skipRoutine = MonoSingleton<CoroutineManager>.Instance.StartCoroutine(coSkipFx());
			}
		}
	}

	/// <summary>
	/// Calls onDisable first. On success it plays the chest sound, opens the chest UI and recycles
	/// this view only when a GameUI_ResultChest is found.
	/// </summary>
	private void ResponseIngameResultOpenBox(WebResponse.ResponseData response)
	{
		if (onDisable != null)
		{
			onDisable();
		}
		if (response.Success)
		{
			MonoSingleton<SoundManager>.Instance.PlaySound("IN_CHEST_GET", SoundInfoData.SoundType.FX);
			GameObject gameObject = ComUtils.AssetBundles.InstantiateGameUI("gameui_result_chest", GameCommon.Anchor_Center);
			if (gameObject != null && gameObject.GetComponent<GameUI_ResultChest>() != null && base.gameObject != null)
			{
				InGamePoolManager.Recycle(base.gameObject, 0f);
			}
			return;
		}
		// On failure, the message box's OK resets the box index to 0, clears isOpenBox and exits
		// the game.
		UI_CommonPopup.DelOk bok = delegate
		{
			m_RewardBoxIdx = 0;
			isOpenBox = false;
			SingletonGO<AppMGR>.Instance.ExitGame();
		};
		string responseMessage = response.ResponseMessage;
		SingletonGO<ViewControllerMGR>.Instance.NotifyMessageBox(responseMessage, bok);
	}
}
