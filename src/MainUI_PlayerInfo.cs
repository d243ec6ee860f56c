/*
 * Fills a player-profile popup from one CNetPlayerInfo. Init shows the nation, nickname,
 * character, ooparts and hero slots, arena, dice, PvP record, gold keys, friend button and
 * costume, and stores the player in userInfo, which ArenaInfoSetting and the friend request read
 * later. Slot items get press and release callbacks that share one tooltip per kind, or show a
 * toast naming the grade that unlocks a locked slot. Closing or the back key returns the object to
 * InGamePoolManager, so one instance can be shown again with a new Init.
 */
using dalmeTra.BlueMarbleM.Client;
using static dalmeTra.BlueMarbleM.Client.Global;
using UnityEngine;
using UnityEngine.Events;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

public sealed class MainUI_PlayerInfo : ViewController
{
	/// <summary>
	/// Null until Init assigns it; ArenaInfoSetting, OnClickRequestFriend and RequestFriendCallBack
	/// all dereference it.
	/// </summary>
	CNetPlayerInfo userInfo;
	
	/// <summary>
	/// Inspector-grouped widgets for the arena section, filled by ArenaInfoSetting.
	/// </summary>
	[System.Serializable]
	public struct UI_ArenaInfo
	{
		public UITexture mapTexture;
		public UILabel arenaNum;
		public UILabel arenaName;
		public UISprite arenaIcon;
		public UILabel battlePt;
	}

	[System.Serializable]
	public struct UI_DiceInfo
	{
		public UILabel diceName;
		public UILabel level;
		public UISprite Img;
	}

	/// <summary>
	/// Inspector-grouped labels for the PvP record, filled by PvpRecordInfoSetting.
	/// </summary>
	[System.Serializable]
	public struct UI_RecordInfo
	{
		public UILabel totalRecord;
		public UILabel win_bankrupt;
		public UILabel win_mono;
		public UILabel win_decision;
		public UILabel winRate;
		public UILabel winStreak;
		public UILabel winStreakChallenge;
	}

	public UILabel UserNickName;
	public UIEventTrigger btnFriend;
	public GameObject btnMarbleObj;

	public ItemUI_Char uiChar;
	public List<ItemUI_HeroSkill> heroSkillList;
	public List<ItemUI_Ooparts> oopartsList;
	public UI_ArenaInfo uiArena;
	public UI_DiceInfo uiDice;
	public UI_RecordInfo uiRecord;

	/// <summary>
	/// Fixed set of widgets; SetGoldKeyList shows only as many as the player owns cards.
	/// </summary>
	public List<ItemUI_GoldKey> uiGoldkeyList;

	/// <summary>
	/// One tooltip of each kind is shared by every slot, so only one can be visible at a time.
	/// </summary>
	public ItemUI_HeroSkillDetail m_SkillTooltip;
	public ItemUI_OopartsDetail m_OopartTooltip;

	private void Start()
	{
		m_SkillTooltip.gameObject.SetActive(false);
		m_OopartTooltip.gameObject.SetActive(false);
	}

	/// <summary>
	/// Pushes the popup to z -400 in local space and hides both tooltips.
	/// </summary>
	private void ZpositionChange()
	{
		Vector3 tPos = transform.localPosition;
		tPos.z = -400;
		transform.localPosition = tPos;

		m_SkillTooltip.gameObject.SetActive(false);
		m_OopartTooltip.gameObject.SetActive(false);
	}
	
	public void OnClickPlayerInfoClose()
	{
		// The object goes back to the pool rather than being destroyed, which is why later setup
		// steps such as SetGoldKeyList hide all entries before showing any.
		InGamePoolManager.Recycle(gameObject);
	}

	/// <summary>
	/// The depth is applied only when the object has a UIPanel; without one the argument is
	/// ignored.
	/// </summary>
	public void Init(CNetPlayerInfo netPlayerInfo, int depth = 50)
	{
		SetupNation(netPlayerInfo);
		SetupNicknameTitle();
		// Must be set before ArenaInfoSetting below, which reads BattlePt from it.
		userInfo = netPlayerInfo;

		UIPanel panel = gameObject.GetComponent<UIPanel>();
		if(panel != null)
		{
			panel.depth = depth;
		}

		int[] userHeroIndex = netPlayerInfo.HeroIdx;
		int[] userOoPartsIdx = netPlayerInfo.OoPartsIdx;
		int[] userOoPartsLV = netPlayerInfo.OopartsLevel;

		UserNickName.text = netPlayerInfo.Nickname;

		if (uiChar != null)
		{
			Data_Character charData = new Data_Character();
			charData.m_CharIdx = netPlayerInfo.CharacterId;
			charData.m_Level = netPlayerInfo.CharLevel;
			charData.m_CostumeIdx = netPlayerInfo.CostumeIdx;
			uiChar.Init(charData);
		}

		// Empty defaults mean that when any table lookup below fails, every slot gets open type
		// -99.
		int[] oopartsSlotInfos = new int[] { };
		int[] heroSlotInfos = new int[] { };
		// Chain of lookups: the card gives the grade, and the grade gives per-slot open types; the
		// character info is only checked for presence.
		CCharCardInfo charCardInfo = TableMGR.Instance.GetCharCardInfoByIdx(netPlayerInfo.CharacterId);
		if (charCardInfo != null)
		{
			CCharInfo charInfo = TableMGR.Instance.GetCharInfoByResIdx(charCardInfo.ResIdx);
			if(charInfo != null)
			{
				CCharSlotInfo charSlot = TableMGR.Instance.GetCharSlotInfoByGrade(charCardInfo.Grade);
				if(charSlot != null)
				{
					oopartsSlotInfos = charSlot.OopartsSlot;
					heroSlotInfos = charSlot.HeroSlot;
				}
			}
		}

		// Hides the fourth ooparts slot and the third hero slot; both are still initialised by the
		// loops below.
		if(AppSettings.Instance.HideSlotSS)
		{
			oopartsList[3].gameObject.SetActive(false);//hide sloat SS
			heroSkillList[2].gameObject.SetActive(false);
		}

		// Slots are numbered from 1. Example: four ooparts slots and OoPartsIdx of length 2 give
		// slots 3 and 4 an item index of -1. When OopartsLevel is null, m_Level keeps its default.
		for (int i = 0; i < oopartsList.Count; ++i)
		{
			DataUI_Ooparts dataUI = new DataUI_Ooparts();
			dataUI.m_SlotIdx = i + 1;
			dataUI.m_SlotOpenType = i < oopartsSlotInfos.Length ? oopartsSlotInfos[i] : -99;
			dataUI.m_OpartIdx = i < userOoPartsIdx.Length ? userOoPartsIdx[i] : -1;
			if(userOoPartsLV != null) dataUI.m_Level  = i < userOoPartsLV.Length ? userOoPartsLV[i] : -1;

			// Callbacks are passed as press, a null middle handler, then release; the character
			// level goes along with them.
			oopartsList[i].Init(dataUI, OnPressOopartsItem, null, OnReleaseOopartsItem, netPlayerInfo.CharLevel);
		}
		for (int i = 0; i < heroSkillList.Count; ++i)
		{
			DataUI_HeroSkill dataUI = new DataUI_HeroSkill();
			dataUI.m_SlotIdx = i + 1;
			// Same fallback as the ooparts loop: -99 when the grade table has no entry for this
			// slot, -1 for a missing hero.
			dataUI.m_SlotOpenType = i < heroSlotInfos.Length ? heroSlotInfos[i] : -99;
			dataUI.m_HeroIdx = i < userHeroIndex.Length ? userHeroIndex[i] : -1;
			
			heroSkillList[i].Init(dataUI, OnPressHeroSkillItem, null, OnReleaseHeroSkillItem, netPlayerInfo.CharLevel);
		}

		ArenaInfoSetting();

		CDiceInfo diceInfo = TableMGR.Instance.GetDiceInfoByIndex(netPlayerInfo.PlayerDice);
		if(diceInfo != null)
		{
			uiDice.diceName.text = StrMGR.Instance.GetString(diceInfo.DiceNameStrIdx);
			uiDice.level.text = "Lv " + netPlayerInfo.DiceLevel.ToString();
			CResDIceInfo resInfo = TableMGR.Instance.GetResDiceInfoByIndex(diceInfo.ResIdx);
			if(resInfo != null)
			{
				// With a free aspect ratio, MakePixelPerfect sizes the sprite to its source.
				// Locking the ratio to the width and then setting the width to 130 scales the
				// height in proportion.
				uiDice.Img.spriteName = resInfo.DiceImageFile;
				uiDice.Img.keepAspectRatio = UIWidget.AspectRatioSource.Free;
				uiDice.Img.MakePixelPerfect();
				uiDice.Img.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnWidth;
				uiDice.Img.width = 130;
			}
		}

		PvpRecordInfoSetting(netPlayerInfo);

		SetGoldKeyList(netPlayerInfo);

		// Despite its name, true means the friend button is shown: the player is not already a
		// friend and the game is not in Friendly mode. Otherwise btnMarbleObj is shown instead.
		bool hideFriendButton = !netPlayerInfo.isMyFriend
								&& GameController.Instance.Mode != GameController.GameMode.Friendly;
		btnFriend.gameObject.SetActive(hideFriendButton);
		btnMarbleObj.SetActive(!hideFriendButton);

		SetCostume(netPlayerInfo.CostumeIdx, netPlayerInfo.CostumeActPRSkill);

		CalculateDepth();

		// Lets the back key reach the BackButton override.
		AllowBackKey = true;
	}

	/// <summary>
	/// When the nation is not found, the label is cleared but the sprite keeps whatever it showed
	/// before.
	/// </summary>
	private void SetupNation(CNetPlayerInfo netPlayerInfo)
	{
		if (netPlayerInfo == null)
			return;

		var info = TableMGR.Instance.CountryCodeData.FindFromNation(netPlayerInfo.Nation);
		if (info != null)
		{
			nationSprite.spriteName = info.IconName;
			nationLabel.text = StrMGR.Instance.GetString(info.StrIdx);
		}
		else
		{
			nationLabel.text = string.Empty;
		}
	}

	[SerializeField]
	private UISprite nationSprite = null;
	[SerializeField]
	private UILabel nationLabel = null;
	[SerializeField]
	private UILabel uiLabelNicknameTitle = null;
	private void SetupNicknameTitle()
	{
		if(uiLabelNicknameTitle != null)
		{
			// Fixed string-table entry; it does not depend on the player.
			string userIdStr = StrMGR.Instance.GetString(Category.OUTGAMEUI2, 358);
			uiLabelNicknameTitle.text = userIdStr;
		}
	}
	/// <summary>
	/// Combines the chapter of the local account's first PvP entry with the viewed player's battle
	/// points to pick the stage. Stages with StageLV above 0 show their number and keep the name at
	/// y 0. Others hide the number's parent and move the name to y 18.
	/// </summary>
	private void ArenaInfoSetting()
	{
		// The chapter comes from the local account, not from the viewed player.
		string chapter = SingletonGO<UserAccount>.Instance.UserPvpInfo[0].chapterId;
		int pt = userInfo.BattlePt;
		CPvpStageInfo stageInfo = TableMGR.Instance.GetPvpStageInfoByChapterId(chapter, pt);

		uiArena.battlePt.text = pt.ToString();
		uiArena.arenaNum.text = stageInfo.StageLV > 0 ? stageInfo.StageLV.ToString() : string.Empty;
		uiArena.arenaNum.transform.parent.gameObject.SetActive(stageInfo.StageLV > 0);
		Vector3 arenaNamePos = uiArena.arenaName.transform.localPosition;
		float arenaNameYpos = stageInfo.StageLV > 0 ? 0 : 18;
		uiArena.arenaName.text = StrMGR.Instance.GetString(stageInfo.NameStrIdx);
		uiArena.arenaName.transform.localPosition = new Vector3(arenaNamePos.x, arenaNameYpos, 0);

		string mapFileName = string.Empty;
		// The map file comes from one of two tables, depending on the service target. Thailand
		// looks it up by stage index; others go through the map info found by StageLV.
		if (AppSettings.Instance.ServiceTarget == AppSettings.eServiceTarget.Thailand)
		{
			CPvpStageResInfo stageRes = TableMGR.Instance.GetPvpStageResInfoByIdx(stageInfo.StageIDX);
			mapFileName = stageRes.ReplayMapFileName;
		}
		else
		{
			CPvpMapInfo mapInfo = TableMGR.Instance.PvpMapInfoData.FindFromIdx(stageInfo.StageLV);
			CPvpMapResInfo mapResInfo = TableMGR.Instance.PvpMapResInfoData.FindFromMapIdx(mapInfo.MapIdx);
			mapFileName = mapResInfo.ReplayMapFileName;
		}
		// An empty file name leaves the previous texture in place.
		if (!string.IsNullOrEmpty(mapFileName))
		{
			uiArena.mapTexture.mainTexture = ComUtils.AssetBundles.GetVersusMapIcon<Texture>(mapFileName);
		}
		// The arena icon is picked from the chapter alone.
		uiArena.arenaIcon.spriteName = ComUtils.GetPvpIconName(chapter);
	}

	/// <summary>
	/// Wins and losses are wrapped in two NGUI colour tags, each around a formatted string-table
	/// entry.
	/// </summary>
	private void PvpRecordInfoSetting(CNetPlayerInfo netPlayerInfo)
	{
		// 전적
		uiRecord.totalRecord.text = string.Format("[2665ACFF]{0}[-] [B00D10FF]{1}[-]",
							string.Format(StrMGR.Instance.GetString(Category.OUTGAMEUI2, 125), netPlayerInfo.WinS.ToString()),
							string.Format(StrMGR.Instance.GetString(Category.OUTGAMEUI2, 126), netPlayerInfo.LoseS));
		
		// 파산승리
		uiRecord.win_bankrupt.text = string.Format("{0} :\n{1}", StrMGR.Instance.GetString(Category.OUTGAMEUI, 476), 
			string.Format(StrMGR.Instance.GetString(Category.COMMON, 115), netPlayerInfo.WinBankS.ToString()));
		
		// 독점승리
		uiRecord.win_mono.text = string.Format("{0} :\n{1}", StrMGR.Instance.GetString(Category.OUTGAMEUI, 477), 
			string.Format(StrMGR.Instance.GetString(Category.COMMON, 115), netPlayerInfo.WinMonoS.ToString()));
		
		// 판정승리
		uiRecord.win_decision.text = string.Format("{0} :\n{1}", StrMGR.Instance.GetString(Category.OUTGAMEUI, 478), 
			string.Format(StrMGR.Instance.GetString(Category.COMMON, 115), netPlayerInfo.WinDecisionS.ToString()));


		// 승률
		int winrate = (int)((float)netPlayerInfo.WinS / (float)(netPlayerInfo.WinS + netPlayerInfo.LoseS) * 100f);
		// Truncates toward zero: 2 wins and 1 loss give 66.66… and show "66%". Whenever WinS is 0
		// the label shows "0%", whatever the division gave.
		uiRecord.winRate.text = netPlayerInfo.WinS > 0 ? winrate.ToString() + "%" : "0%";

		// 연승
		uiRecord.winStreak.text = string.Format(StrMGR.Instance.GetString(Category.COMMON, 115), netPlayerInfo.ConstWinS.ToString());
		// The challenge label appears only in non-simulation PvP with a streak above 4, and shows
		// the next count: ConstWin 5 shows "6".
		if(AppMGR.Instance.GameMode == GameController.GameMode.Pvp && AppMGR.Instance.IsSimulationMode == false)
		{
			if(netPlayerInfo.ConstWin > 4)
			{
				uiRecord.winStreakChallenge.text = (netPlayerInfo.ConstWin + 1).ToString();
				uiRecord.winStreakChallenge.gameObject.SetActive(true);
			}
			else
			{
				uiRecord.winStreakChallenge.gameObject.SetActive(false);
			}
		}
		else
		{
			uiRecord.winStreakChallenge.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Nothing to hide for this view.
	/// </summary>
	public override void HideContents()
	{
	}

	/// <summary>
	/// Null data or an item index of 0 or less means an empty slot. For slot type -1 it scans
	/// grades from the local account's character grade up to 6. The first grade whose table opens
	/// this slot (value 1 or more) names the unlocking grade in a toast.
	/// </summary>
	public void OnPressOopartsItem(ItemUI_Ooparts ooparts)
	{
		DataUI_Ooparts data = ooparts.data;

		if (data == null || data.m_OpartIdx <= 0) 
		{
			if(data != null && data.m_SlotOpenType == -1)
			{
				CCharCardInfo charCardInfo = TableMGR.Instance.GetCharCardInfoByIdx(SingletonGO<UserAccount>.Instance.UserInfo.CurDeck.UserChar.CharIdx);
				if(charCardInfo != null)
				{
					int playerGrade = charCardInfo.Grade;
					int gradeMax = 6;
					for (int i = playerGrade; i <= gradeMax; i++)
					{
						CCharSlotInfo charSlotInfo = TableMGR.Instance.GetCharSlotInfoByGrade(i);
						if(charSlotInfo != null)
						{
							int[] gradeSlotInfo = charSlotInfo.OopartsSlot;
							int needGradeIndex = data.m_SlotIdx - 1;
							if(needGradeIndex >= 0 && gradeSlotInfo.Length > needGradeIndex)
							{
								int lockSlotInfo = gradeSlotInfo[needGradeIndex];
								if(lockSlotInfo >= 1)
								{
									// When a toast is already flagged, none is shown, but the
									// break below still ends the scan.
									if(!LobbySceneController.Instance.m_IsToast)
									{
										// Level grows by 5 per slot: slot 2 needs 10. Slot 0 falls
										// back to level 1.
										int needLevel = data.m_SlotIdx * 5;
										if(data.m_SlotIdx == 0) needLevel = 1;
										//[ %s 등급 또는 복귀ID는 레벨 %d 달성시 개방됩니다 ]
										var toast = SingletonGO<ViewControllerMGR>.Instance.ShowToast(string.Format(StrMGR.Instance.GetString(Category.OUTGAMEUI, 1006), TableMGR.Instance.CharacterGradeConverter(i), needLevel), type : ToastType.toast_default, interval : 1.0f);
										// Moves the toast back 50 units in z.
										toast.transform.localPosition =  Vector3.back * 50.0f;
									}
									break;
								}
							}
						}
					}
				}
			}
			return;
		}

		// An occupied slot fills the shared tooltip and anchors it above the item's outline before
		// showing it.
		m_OopartTooltip.Init(data);
		m_OopartTooltip.SetPos(ooparts.bg_Outline, ItemUI_OopartsDetail.POSTYPE.TOP);
		m_OopartTooltip.gameObject.SetActive(true);
	}

	public void OnReleaseOopartsItem(ItemUI_Ooparts ooparts)
	{
		m_OopartTooltip.gameObject.SetActive(false);
		// Puts the tooltip back under this popup's transform after hiding it.
		m_OopartTooltip.transform.SetParent(transform);
	}

	/// <summary>
	/// Mirrors OnPressOopartsItem for hero slots. The upper grade comes from SystemInfoData instead
	/// of a fixed 6, and the needed level comes from a fixed table per slot.
	/// </summary>
	public void OnPressHeroSkillItem(ItemUI_HeroSkill heroSkill)
	{
		DataUI_HeroSkill data = heroSkill.data;
		if (data == null || data.m_HeroIdx <= 0) 
		{
			if(data != null && data.m_SlotOpenType == -1)
			{
				CCharCardInfo charCardInfo = TableMGR.Instance.GetCharCardInfoByIdx(SingletonGO<UserAccount>.Instance.UserInfo.CurDeck.UserChar.CharIdx);
				if(charCardInfo != null)
				{
					int playerGrade = charCardInfo.Grade;
					int gradeMax =  TableMGR.Instance.SystemInfoData.GetCharGradeLimit.val;
					for (int i = playerGrade; i <= gradeMax; i++)
					{
						CCharSlotInfo charSlotInfo = TableMGR.Instance.GetCharSlotInfoByGrade(i);
						if(charSlotInfo != null)
						{
							int[] gradeSlotInfo = charSlotInfo.HeroSlot;
							int needGradeIndex = data.m_SlotIdx - 1;
							if(needGradeIndex >= 0 && gradeSlotInfo.Length > needGradeIndex)
							{
								int lockSlotInfo = gradeSlotInfo[needGradeIndex];
								if(lockSlotInfo >= 1)
								{
									if(!LobbySceneController.Instance.m_IsToast)
									{
										// ex) [ SS 등급은 레벨 25 달성시 2번째 슬롯 플레이어를 활용하실 수 있습니다 ]
										int needLevel = 0;
										// Slot indexes 0, 1 and 2 need levels 1, 15 and 25; any
										// other index leaves 0.
										switch(needGradeIndex)
										{
											case 0: needLevel = 1; break;
											case 1: needLevel = 15; break;
											case 2: needLevel = 25; break;
										}
	
										var toast = SingletonGO<ViewControllerMGR>.Instance.ShowToast(string.Format(StrMGR.Instance.GetString(Category.OUTGAMEUI, 1006), TableMGR.Instance.CharacterGradeConverter(i), needLevel), type : ToastType.toast_default, interval : 1.0f);
										toast.transform.localPosition =  Vector3.back * 50.0f;
									}
									break;
								}
							}
						}
					}
				}
			}
			return;
		}

		m_SkillTooltip.Init(data);
		m_SkillTooltip.SetPos(heroSkill.bg, ItemUI_HeroSkillDetail.POSTYPE.TOP);
		m_SkillTooltip.gameObject.SetActive(true);
	}

	public void OnReleaseHeroSkillItem(ItemUI_HeroSkill heroSkill)
	{
		// Unlike the ooparts release, the tooltip is only hidden, not reparented.
		m_SkillTooltip.gameObject.SetActive(false);
	}

	void LoadCharacterIcon(string assetName, UITexture target)
	{
		// The texture arrives later in a callback, so the target is null-checked there rather than
		// before the call.
		ComUtils.AssetBundles.LoadAssetAsyncCharacterIcon<Texture>(assetName, (asset) => {
			if (target != null)
			{
				target.mainTexture = asset;
			}
        });
	}

	/// <summary>
	/// All entries are hidden first. Cards are listed only when the viewed player is the local
	/// user, taken from the in-game player object.
	/// </summary>
	void SetGoldKeyList(CNetPlayerInfo netPlayerInfo)
	{
		for(int i = 0; i < uiGoldkeyList.Count; ++i)
		{
			uiGoldkeyList[i].rootObj.SetActive(false);
		}

		if(netPlayerInfo.UserId != SingletonGO<UserAccount>.Instance.UserInfo.UserId)
			return;

		// Index is 1-based while GetPlayerByIndex takes a 0-based position: Index 1 maps to player
		// 0.
		CPlayer player = GameController.Instance.GetPlayerByIndex(netPlayerInfo.Index-1);
		List<int> cardIdList = player.UI3d.GetOwnedCardIdList();
		if(cardIdList.Count == 0)
			return;

		for(int i = 0; i < uiGoldkeyList.Count; ++i)
		{
			if(i < cardIdList.Count)
			{
				uiGoldkeyList[i].Init(cardIdList[i], null, OnClickGoldKeyUI);
			}
			// With 3 cards and 5 widgets, entries 0–2 are filled and shown and entries 3–4 stay
			// hidden.
			uiGoldkeyList[i].rootObj.SetActive(i < cardIdList.Count);
		}
	}

	public void OnClickGoldKeyUI(ItemUI_GoldKey goldkey)
	{
		// Spawns the gold-key view from the pool and shows the clicked card in it.
		ViewController uiObj = InGamePoolManager.SpawnUI(AssetBundlePathes.Ui_Prefab_Game, "GameUI_GoldKey");
		GameUI_GoldKey goldKeyUI = uiObj.GetComponent<GameUI_GoldKey>();
		if(goldKeyUI != null)
		{
			goldKeyUI.ShowUI(goldkey.cardId);
		}
	}

	public void OnClickRequestFriend()
	{
		// Sends an invite for the player stored by Init; the result arrives in
		// RequestFriendCallBack.
		WebRequest.FriendInvite(userInfo.UserId, RequestFriendCallBack);
	}

	/// <summary>
	/// The buttons are swapped and the cached player is marked as a friend before the response is
	/// checked, so this happens on failure as well. Only the toast text differs: the nickname
	/// message on success, the server message otherwise.
	/// </summary>
	void RequestFriendCallBack(WebResponse.ResponseData response)
	{
		btnFriend.gameObject.SetActive(false);
		btnMarbleObj.SetActive(true);
		SingletonGO<AppMGR>.Instance.GetNetPlayerInfoById(userInfo.UserId).isMyFriend = true;

		if (response.Success)
		{
			//%s님에게 친구 신청하였습니다.
			SingletonGO<ViewControllerMGR>.Instance.ShowToast(string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 498), userInfo.Nickname), type : ToastType.toast_default, interval : 1.0f);
		}
		else {
			SingletonGO<ViewControllerMGR>.Instance.ShowToast(response.ResponseMessage, type : ToastType.toast_default, interval : 1.0f);
		}
	}


	#region For costume
	//코스튬
	[Header("Costume")]
	public UITexture m_CostumeTexture;
	public UILabel m_CostumeNameLabel;
	public UILabel m_CostumePRSkillLabel;
	public UILabel m_CostumeStatLabel;
	public GameObject m_CostumeInfoObj;
	public UISprite m_CostumeBGSprite;

	/// <summary>
	/// Costumes that are not found, or whose Type is 1, hide the icon. Otherwise the code builds a
	/// stat list and an optional PR skill line. It then stacks name, skill and stats upward with
	/// 18-unit gaps and sizes the background to fit.
	/// </summary>
	void SetCostume(int costumeIdx, int activetime)
	{
		CostumeDataInfo info = TableMGR.Instance.CostumeData.FindFromCostumeIdx(costumeIdx);
		if(info == null || info.Type == 1)
		{
			m_CostumeTexture.gameObject.SetActive(false);
		}
		else
		{
			m_CostumeTexture.gameObject.SetActive(true);

			ResCostumeDataInfo res = TableMGR.Instance.ResCostumeData.FindFromResCostumeIdx(info.CostumeResIdx);
			m_CostumeTexture.mainTexture = ComUtils.AssetBundles.GetCostumeIcon<Texture>(res.IconFileName);
			m_CostumeNameLabel.text = StrMGR.Instance.GetString(info.NameStrIdx);

			// Names pair with statArray by position, so the two arrays must keep the same order
			// and length.
			string[] statStrArray = { StrMGR.Instance.GetString(Category.OUTGAMEUI, 6), StrMGR.Instance.GetString(Category.OUTGAMEUI, 5),
							  StrMGR.Instance.GetString(Category.OUTGAMEUI, 1), StrMGR.Instance.GetString(Category.OUTGAMEUI, 2),
							  StrMGR.Instance.GetString(Category.OUTGAMEUI, 3), StrMGR.Instance.GetString(Category.OUTGAMEUI, 4) };

			int[] statArray = {info.AddStatDiceControlUP_Max,
							   info.AddStatDiceLucky_Max,
							   info.AddStatStartMoneyUP_Max,
							   info.AddStatBuildCostDC_Max,
							   info.AddStatTollCostDC_Max,
							   info.AddStatTakeOverDC_Max};

			string statText = string.Empty;
			for (int i = 0; i < statArray.Length; i++)
			{
				// -1 marks a stat the costume does not add; the rest are joined with newlines,
				// with no leading newline.
				if(statArray[i] != -1)
				{
					if (statText.Length > 0)
					{
						statText += string.Format("\n{0} +{1}", statStrArray[i], statArray[i]);
					}
					else
					{
						statText += string.Format("{0} +{1}", statStrArray[i], statArray[i]);
					}
				}
			}

			// The PR skill counts only when the costume has one and activetime is positive.
			if ((info.PRSkill != -1 && activetime > 0) || statText.Length > 0)
			{
				if (info.PRSkill != -1 && activetime > 0)
				{
					var skillInfo = TableMGR.Instance.CostumePRSkillData.FindFromPRSkillIdx(info.PRSkill);
					m_CostumePRSkillLabel.text = StrMGR.Instance.GetString(skillInfo.ConditionStrIdx) + " " + ComUtils.GetCostumeSkillText(skillInfo, 0);
					m_CostumePRSkillLabel.gameObject.SetActive(true);
				}
				else
				{
					m_CostumePRSkillLabel.gameObject.SetActive(false);
				}

				if (statText.Length > 0)
				{
					m_CostumeStatLabel.text = statText;
					m_CostumeStatLabel.gameObject.SetActive(true);
				}
				else
				{
					m_CostumeStatLabel.gameObject.SetActive(false);
				}

				if (m_CostumePRSkillLabel.gameObject.activeSelf && m_CostumeStatLabel.gameObject.activeSelf)
				{
					m_CostumePRSkillLabel.transform.localPosition = new Vector3(m_CostumeStatLabel.transform.localPosition.x, m_CostumeStatLabel.transform.localPosition.y + m_CostumeStatLabel.height + 18, m_CostumeStatLabel.transform.localPosition.z);
					m_CostumeNameLabel.transform.localPosition = new Vector3(m_CostumePRSkillLabel.transform.localPosition.x, m_CostumePRSkillLabel.transform.localPosition.y + m_CostumePRSkillLabel.height + 18, m_CostumePRSkillLabel.transform.localPosition.z);
					// Height adds the stat, skill and name heights, with the name height counted
					// twice, plus 40.
					m_CostumeBGSprite.height = m_CostumeStatLabel.height + m_CostumePRSkillLabel.height + m_CostumeNameLabel.height + m_CostumeNameLabel.height + 40;
				}
				else if (m_CostumePRSkillLabel.gameObject.activeSelf)
				{
					m_CostumePRSkillLabel.transform.localPosition = m_CostumeStatLabel.transform.localPosition;
					m_CostumeNameLabel.transform.localPosition = new Vector3(m_CostumePRSkillLabel.transform.localPosition.x, m_CostumePRSkillLabel.transform.localPosition.y + m_CostumePRSkillLabel.height + 18, m_CostumePRSkillLabel.transform.localPosition.z);
					m_CostumeBGSprite.height = m_CostumePRSkillLabel.height + m_CostumeNameLabel.height + m_CostumeNameLabel.height + 40;
				}
				else
				{
					m_CostumeNameLabel.transform.localPosition = new Vector3(m_CostumeStatLabel.transform.localPosition.x, m_CostumeStatLabel.transform.localPosition.y + m_CostumeStatLabel.height + 18, m_CostumeStatLabel.transform.localPosition.z);
					m_CostumeBGSprite.height = m_CostumeStatLabel.height + m_CostumeNameLabel.height + m_CostumeNameLabel.height + 40;
				}

				// The width follows the widest of the three labels, including any that are
				// inactive.
				int[] widthArray = { m_CostumeNameLabel.width, m_CostumeStatLabel.width, m_CostumePRSkillLabel.width };
				int maxWidth = 0;
				for (int i = 0; i < widthArray.Length; i++)
				{
					if (maxWidth < widthArray[i])
					{
						maxWidth = widthArray[i];
					}
				}
				// Example: a widest label of 200 gives a background width of 257.
				m_CostumeBGSprite.width = maxWidth + 22 + 35;
			}
			else
			{
				// With neither a skill nor stats, the costume description is shown in the skill
				// label at the stat label's position.
				m_CostumePRSkillLabel.text = StrMGR.Instance.GetString(info.DescStrIdx);
				m_CostumePRSkillLabel.transform.localPosition = m_CostumeStatLabel.transform.localPosition;
				m_CostumeNameLabel.transform.localPosition = new Vector3(m_CostumePRSkillLabel.transform.localPosition.x, m_CostumePRSkillLabel.transform.localPosition.y + m_CostumePRSkillLabel.height + 18, m_CostumePRSkillLabel.transform.localPosition.z);

				m_CostumeBGSprite.height = m_CostumePRSkillLabel.height + m_CostumeNameLabel.height + m_CostumeNameLabel.height + 40;
				m_CostumePRSkillLabel.gameObject.SetActive(true);
			}
		}
	}

	public void OnPressCostumeIcon()
	{
		// Visible only while the costume icon is held.
		m_CostumeInfoObj.SetActive(true);
	}

	public void OnReleaseCostumeIcon()
	{
		m_CostumeInfoObj.SetActive(false);
	}
	#endregion

	protected override void BackButton()
	{
		// The back key closes the popup the same way as the close button.
		OnClickPlayerInfoClose();
	}
}
