/*
 * Drives the in-game dice button for the local player and the row of hero skill buttons beside it.
 * Server data comes in through Init and then RecvProgress and WaitRecvProgress, or through
 * Refresh, UpdateHeroInfo or ReplayStartTurn; each rebuilds the skill buttons, and
 * SetDiceBtnActive slides them in or out and scales the dice button. Holding the button (OnPress)
 * runs a looping gauge tween. Releasing it (OnRelease, ProcOnRelease) turns the frozen gauge into
 * a 0-999 value for DiceMGR and then calls PassTurn. A skill needs two taps, one to select it
 * (READY) and one to send the use packet; the useActiveSkill and deactiveState flags make later
 * steps wait for those animations.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;

namespace dalmeTra.BlueMarbleM.Client.UI {
	using SKILLSTATE = ItemUI_HeroSkillBtn.SKILLSTATE;

	public sealed class GameUI_DiceButton : GameUIPopupWithAuto {
		#region  Member - Serialize

		[Space]
		[SerializeField]
		private InputController inputController;

		[Space]
		[SerializeField]
		private GameObject tipObject;

		[SerializeField]
		private UILabel tipLabel;

		[SerializeField]
		private GameObject criticalTipObject;

		[SerializeField]
		private GameObject guideCriticalTipObject;
		[SerializeField]
		private UILabel guideCriticalCountLabel;

		[SerializeField]
		private DOTweenAnimation tipAnimation;
		#endregion

		#region Constant
		/// <summary>
		/// Bit masks over the dice state. CONTROL matches bit 0, which Init also reads as dice
		/// control mode, and IsControlMode tests it.
		/// </summary>
		public const int CONTROL = 0x1;
		public const int DOUBLE = 0x2;

		private const float DiceBtn_ScaleAni_Duration = 0.4f;
		private const float SkillBtn_MoveAni_Duration = 0.3f;

		/// <summary>
		/// Together with waitingSeconds this sets the pulse interval of UpdateDiceCritical. With
		/// the defaults a pulse fires once more than 1.5 s has built up.
		/// </summary>
		[SerializeField]
		private float easeSeconds 		= 0.5f;
		[SerializeField]
		private float waitingSeconds 	= 1.0f;

		/// <summary>
		/// True from the second skill tap until the used button has shrunk away, about 1.5 s later.
		/// WaitRecvProgress, ActivateDiceBtn and ReviveHeroes poll it for at most 2 s before going
		/// on.
		/// </summary>
		private bool useActiveSkill;
		/// <summary>
		/// Set while DeactivateDiceBtn resolves skill states and schedules the slide-out.
		/// WaitReviveHero waits on it so that a revived hero is not laid out in the middle of that
		/// change.
		/// </summary>
		private bool deactiveState;

		/// <summary>
		/// Once true, StartAction skips its one-time setup. ReplayStartTurn, WaitRecvProgress and
		/// StartAction itself set it.
		/// </summary>
		private bool firstInitialize;

		/// <summary>
		/// Guards InitSetting so the button positions are captured only once, whether from Awake or
		/// from StartAction.
		/// </summary>
		private bool initSetting;

		private Vector3 npcSkillBtnMovePos = new Vector3(0, -185, 0);
		private Vector3 skillBtnMovePos = Vector3.right * 300f;

		/// <summary>
		/// Sprite names resolved in Init_OnFirst. StartTurn uses godDiceName when the current
		/// player is in an NPC event and diceIconName otherwise.
		/// </summary>
		private string diceIconName = string.Empty;
		private string godDiceName = string.Empty;
		#endregion

		private int m_SelectedSkill = -1;
		private int progress = 1;
		/// <summary>
		/// Set from the turn-start packet; it scales the gauge period through CalculateSpeed, where
		/// 1000 means a factor of 1.
		/// </summary>
		private int diceSpeed = 1000;
		private int heroGuideMessageCode = -1;
		/// <summary>
		/// Edges of the gauge's safe band, in fill amount. ShowDangerEffect treats a value at or
		/// below the first, or at or above the second, as danger. VAL_MAX_NOR is the full gauge and
		/// the divisor that turns a fill amount into a 0-1 ratio.
		/// </summary>
		private const float VAL_MIN_DANGER = 0.09517717f;
		private const float VAL_MAX_DANGER = 0.5958919f;
		private const float VAL_MIN_NOR = 0.0f;
		private const float VAL_MAX_NOR = 0.689f;

		//크리티컬 할때 나오는 영어단어
		[SerializeField]
		private Animation criticalWordAnimation;
		public bool bTimeProcess;

		/// <summary>
		/// Last fill amount written by the gauge tween. ProcOnRelease snaps it and converts it into
		/// the dice value.
		/// </summary>
		private float GaugeValue;
		private bool IsDubbleMode;
		/// <summary>
		/// Read from bits 0 and 2 of the dice state passed to Init.
		/// </summary>
		private bool IsDiceControlMode;
		private bool IsLuckyMode;
		/// <summary>
		/// Set when Init gets diceType 1. The gauge then runs the full range from 0 to VAL_MAX_NOR
		/// with the danger cover hidden; otherwise the gauge stays just inside the safe band.
		/// </summary>
		private bool IsDanger;

		public GameObject Btn_Dice;
		public UISprite m_UIGauge;
		public UISprite m_UIBackNum;
		public BoxCollider btnDice;
		public Animation DiceBtnAni;
		private CPlayer m_UserPlayer;
		public UIGrid_HeroSkillBtn hereSkillBtnGrid;
		public List<ItemUI_HeroSkillBtn> uiSkillList;
		/// <summary>
		/// Buttons that currently hold a hero, kept sorted by slot number. Their list index picks
		/// positions from skillIconStartPos and skillIconDestPos, so the list cannot hold more
		/// entries than uiSkillList.
		/// </summary>
		private List<ItemUI_HeroSkillBtn> ownedSkillList;
		/// <summary>
		/// The skill picked with the first tap. While it is null the shared critical-rate display
		/// is hidden.
		/// </summary>
		public ItemUI_HeroSkillBtn uiSelectedHeroSkill;

		/// <summary>
		/// Seconds built up since the last pulse of the critical effect on the skill buttons.
		/// </summary>
		private float elapsedTimeUpdateDiceCritical;

		/// <summary>
		/// Calls SetActive only when the visibility really changes.
		/// </summary>
		public bool ShowGuideCriticalTip {
			set {
				if(guideCriticalTipObject.activeSelf != value){
					guideCriticalTipObject.SetActive(value);
				}
			}
		}

		/// <summary>
		/// Fills the guide label from a localized format string, with the value as its first
		/// argument.
		/// </summary>
		public int GuideCriticalCount {
			set {
				var message = SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 225);
				guideCriticalCountLabel.text = string.Format(message, value);

			}
		}

		private bool IsControlMode(int _value) { return ((_value & CONTROL) != 0x0); }
		/// <summary>
		/// False while the critical effect is hidden or no word animation is assigned, so callers
		/// can poll it without null checks.
		/// </summary>
		public bool IsPlayingCriticalWord { get {
				if (!fx_Critical.activeSelf || criticalWordAnimation == null) {
					return false;
				}

				return criticalWordAnimation.isPlaying;
			}
		}

		public bool IsBtnActive { get; set; }

		public bool IsInitialized {
			get { return initialize; }
		}

		/// <summary>
		/// Does not call the base OnEnable; Init calls that explicitly outside story mode. This
		/// hooks RemoveTooltip to the back button so a back press closes the tooltip.
		/// </summary>
		protected override void OnEnable() {
			BackButtonManager.Instance.OnClickE += RemoveTooltip;
		}

		/// <summary>
		/// The back button manager may already be gone during scene teardown, hence the null check.
		/// </summary>
		private void OnDisable() {

			if (BackButtonManager.Instance != null)
			{
				BackButtonManager.Instance.OnClickE -= RemoveTooltip;
			}
		}

		/// <summary>
		/// InitSetting reads uiSkillList, so the serialized list must be assigned before this
		/// object wakes.
		/// </summary>
		private void Awake()
		{
			InitSetting();

			if(inputController == null){
				inputController = new InputController();
			}
		}

		private void Start()
		{
			if(inputController != null){
				inputController.SetActiveDisplayDiceCritical(false);
			}
		}

		protected override void Update()
		{
			UpdateDiceCritical();

			base.Update();
		}

		public UISprite diceIcon;

		public GameObject m_DangerCover, m_fxDanger_B, m_fxDanger_T;

		public GameObject fx_Critical;
		public GameObject fx_Lucky;
		public GameObject fx_Control;
		public GameObject fx_Danger;
		public GameObject fx_GetNPCHero;

		public UI_ToWorldPos HeroDiceCritialToWorldPos;

		#region _State.Nas
		/// <summary>
		/// Per-slot local positions captured in InitSetting. Start is where each button sits while
		/// the dice button is shown; dest is 300 units to the right, where buttons are parked
		/// between turns.
		/// </summary>
		[SerializeField]
		private List<Vector3> skillIconStartPos;
		[SerializeField]
		private List<Vector3> skillIconDestPos;

		/// <summary>
		/// Gauge range for the current turn, set by Init. It is 0 to 0.689 in danger mode, and
		/// otherwise 0.09617717 to 0.5948919, the safe band shrunk by 0.001 at each end.
		/// </summary>
		private float m_fMinDiceStartFillAmount;
		private float m_fMaxDiceEndFillAmount;
		private float m_fMinDanger;
		private float m_fMaxDanger;

		/// <summary>
		/// The looping gauge tween created in OnPress. It is killed on release, at turn start and
		/// on deactivation, and created again only when it is null.
		/// </summary>
		private Tween Gaugetween;
		private IEnumerator m_CoroutinePvpTimer = null;

		private UIToolTip_HeroSkill tooltip_Skill = null;
		private GameUI_SummonHero summonHero = null;
		#endregion

		private GameObject overlapPlayerbar = null;

		private bool initialize = false;
		/// <summary>
		/// Set by WaitRecvProgress and cleared by PassTurn and DiceResult. While it is true,
		/// OnPressSkill shows no tooltip.
		/// </summary>
		private bool isPlayer = false;

		private UI_ExitButton ExitBtn;

		/// <summary>
		/// Runs each frame. With the dice button inactive, every critical effect is hidden.
		/// Otherwise, while no skill is READY, a timer builds up and every waitingSeconds +
		/// easeSeconds (1.5 s with the defaults) it replays the critical effect on each skill
		/// button. Once a skill is READY the effects are hidden and the timer keeps its value.
		/// </summary>
		private void UpdateDiceCritical()
		{
			if (IsBtnActive == false)
			{
				HideDiceCriticalEffect();
				return;
			}

			// The shared critical-rate display belongs to the selected skill, so it is hidden
			// whenever none is selected.
			if (uiSelectedHeroSkill == null) {
				if (inputController != null) {
					inputController.HideDiceCriticalEffect();
				}
			}

			bool criticalIsZero = true;

			if(uiSkillList != null){
				// Any button in READY state, that is one selected by a first tap, stops the idle
				// pulse.
				var nonZero = uiSkillList.FirstOrDefault(target => target.State == SKILLSTATE.READY);
				if(nonZero != null){
					criticalIsZero = false;
				}
			}

			if(criticalIsZero == true){
				var currentCoolOn = waitingSeconds + easeSeconds;
				if(elapsedTimeUpdateDiceCritical > currentCoolOn)
				{
					if(uiSkillList != null){
						foreach(var one in uiSkillList) {
							if(one == null) { continue; }
							one.ShowDiceCriticalEffect();
						}
					}

					elapsedTimeUpdateDiceCritical = 0.0f;
				}
				else {
					elapsedTimeUpdateDiceCritical += Time.deltaTime;
				}
			}
			else {
				HideDiceCriticalEffect();
			}
		}

		private void HideDiceCriticalEffect()
		{
			if (uiSelectedHeroSkill == null) {
				if (inputController != null) {
					inputController.HideDiceCriticalEffect();
				}
			}

			if (uiSkillList != null) {
				foreach(var one in uiSkillList) {
					if(one == null) { continue; }

					one.HideDiceCriticalEffect();
				}
			}
		}

		/// <summary>
		/// Builds the per-slot position tables from the buttons' current positions and hides every
		/// button. It runs once; later calls return at once.
		/// </summary>
		private void InitSetting() {
			if (initSetting)
				return;

			npcSkillBtnMovePos = new Vector3(0, -185, 0);
			skillBtnMovePos = Vector3.right * 300f;
			skillIconStartPos = new List<Vector3>();
			skillIconDestPos = new List<Vector3>();

			ownedSkillList = new List<ItemUI_HeroSkillBtn>();
			for (int i = 0; i < uiSkillList.Count; i++)
			{
				uiSkillList[i].gameObject.SetActive(false);
				Vector3 tempStart = uiSkillList[i].transform.localPosition;
				skillIconStartPos.Add(tempStart);

				// Dest is start + (300, 0, 0); for example a button at (-120, 0, 0) is parked at
				// (180, 0, 0).
				skillIconDestPos.Add(tempStart = tempStart + skillBtnMovePos);
			}

			initSetting = true;
		}

		/// <summary>
		/// One-time setup. It marks the button active, takes the player's dice sprite and the
		/// NPC-event dice name from the dice tables, and creates the hidden skill tooltip under
		/// this object. A lookup that returns null leaves its name empty.
		/// </summary>
		public void Init_OnFirst(){
			if (initialize)
				return;

			IsBtnActive = true;

			CDiceInfo curDiceInfo = SingletonGO<TableMGR>.Instance.GetDiceInfoByIndex(SingletonGO<UserAccount>.Instance.UserInfo.CurDice.DiceIdx);
			if(curDiceInfo != null){
				CResDIceInfo curResDiceInfo = SingletonGO<TableMGR>.Instance.GetResDiceInfoByIndex(curDiceInfo.ResIdx);
				if(curResDiceInfo != null){
					diceIconName = curResDiceInfo.DiceImageFile;
				}
			}

			CDiceInfo godDiceInfo = SingletonGO<TableMGR>.Instance.GetDiceInfoByIndex(99900);
			if(godDiceInfo != null){
				CResDIceInfo godResDiceInfo = SingletonGO<TableMGR>.Instance.GetResDiceInfoByIndex(godDiceInfo.ResIdx);
				if(godResDiceInfo != null){
					godDiceName = godResDiceInfo.DiceModelPrefab;
				}
			}

			if(tooltip_Skill == null) {
				tooltip_Skill = ComUtils.AssetBundles.InstantiateGameUI("TooltipUI_HeroSkillNew", this.transform).GetComponent<UIToolTip_HeroSkill>();
				tooltip_Skill.gameObject.SetActive(false);
			}

			fx_GetNPCHero.SetActive(false);
			initialize = true;
		}

		/// <summary>
		/// Rebuilds the skill row from room data, only for the local user and only while this
		/// object is active. Heroes in USABLE, ACTIVE or TEMPDISABLE state are packed into buttons
		/// from the left and other states are skipped; for example states USABLE, USED, TEMPDISABLE
		/// fill slots 1 and 2 with the first and third hero. The first NPC hero then takes the
		/// first empty button.
		/// </summary>
		public void Refresh(ResponseGameRoomInfo.UserData userData) {
			if (userData.Id == SingletonGO<UserAccount>.Instance.UserInfo.UserId) {
				if (!base.gameObject.activeSelf)
					return;

				if(tooltip_Skill != null && tooltip_Skill.gameObject.activeSelf) {
					tooltip_Skill.gameObject.SetActive(false);
				}

				ResetHeroButton();
				ownedSkillList = new List<ItemUI_HeroSkillBtn>();

				if (userData.Heros != null && userData.Heros.Count > 0) {
					var userOwnedSkillIndex = 0;
					for (int i=0; i<userData.Heros.Count; ++i) {
						var heroData = userData.Heros[i];
						if(heroData == null) { continue; }
						var heroSkill = uiSkillList[userOwnedSkillIndex];
						var state = (SKILLSTATE)heroData.State;
						if(state == SKILLSTATE.USABLE || state == SKILLSTATE.ACTIVE || state == SKILLSTATE.TEMPDISABLE) {
							UpdateSkillButton(heroSkill, heroData.Idx, heroData.Level, state, heroData.DiceCriRate, userOwnedSkillIndex + 1, false);
							++userOwnedSkillIndex;
						}
					}
				}

				if (userData.NpcHeros != null && userData.NpcHeros.Count > 0) {
					for (int i=0; i<uiSkillList.Count; ++i) {
						var heroSkill = uiSkillList[i];
						if(heroSkill == null) { continue; }
						if (heroSkill.IsEmpty()) {
							var heroData = userData.NpcHeros[0];
							var state = (SKILLSTATE)heroData.State;
							UpdateSkillButton(heroSkill, heroData.Idx, heroData.Level, state, heroData.DiceCriRate, i+1, true);
							break;
						}
					}
				}

				// Normalizes the new buttons. ACTIVE becomes USED and leaves the owned list;
				// TEMPDISABLE, READY and USABLE become a tappable USABLE; anything else loses its
				// click handler. Each button is parked at its dest position off to the right.
				for (int i=0; i<ownedSkillList.Count; i++) {
					var heroSkill = ownedSkillList[i];

					if(heroSkill.State == SKILLSTATE.ACTIVE) {
						heroSkill.Init(heroSkill.data, null, null, null, SKILLSTATE.USED);
						ownedSkillList.Remove(heroSkill);
					}

					else if (heroSkill.State == SKILLSTATE.TEMPDISABLE || heroSkill.State == SKILLSTATE.READY || heroSkill.State == SKILLSTATE.USABLE) {
						heroSkill.Init(heroSkill.data, null, OnClickSkill, null, SKILLSTATE.USABLE);
					}

					else {
						heroSkill.SetEvent(null);
					}

					uiSkillList[i].transform.localPosition = skillIconDestPos[i];
				}

				uiSelectedHeroSkill = null;
			}
		}

		/// <summary>
		/// Same rebuild as Refresh, driven by a hero-info response for the local user. If the
		/// response carries neither heroes nor NPC heroes, the current buttons stay as they are.
		/// Buttons that turn USED are collected and leave the owned list only after the loop.
		/// </summary>
		public void UpdateHeroInfo(ResponseHeroesInfo response) {
			if (response.UserId != SingletonGO<UserAccount>.Instance.UserInfo.UserId)
				return;

			bool isResponseHeroInfo = false;

			if (response.Heros != null && response.Heros.Count > 0) {
				isResponseHeroInfo = true;
			}

			if (response.NpcHeros != null && response.NpcHeros.Count > 0) {
				isResponseHeroInfo = true;
			}

			if (!isResponseHeroInfo)
				return;

			ResetHeroButton();
			ownedSkillList = new List<ItemUI_HeroSkillBtn>();

			if (response.Heros != null && response.Heros.Count > 0) {
				var userOwnedSkillIndex = 0;
				for (int i = 0; i < response.Heros.Count; ++i) {
					ResponseTurnStartAction.HeroData heroData = response.Heros[i];
					if (heroData == null)
						continue;
					SKILLSTATE state = (SKILLSTATE)heroData.State;
					if (state == SKILLSTATE.USABLE || state == SKILLSTATE.ACTIVE || state == SKILLSTATE.TEMPDISABLE) {
						ItemUI_HeroSkillBtn heroSkill = uiSkillList[userOwnedSkillIndex];
						UpdateSkillButton(heroSkill, heroData.Idx, heroData.Level, state, heroData.DiceCriRate, userOwnedSkillIndex + 1, false);
						++userOwnedSkillIndex;
					}
				}
			}

			if (response.NpcHeros != null && response.NpcHeros.Count > 0) {
				for (int i = 0; i < uiSkillList.Count; ++i) {
					ItemUI_HeroSkillBtn heroSkill = uiSkillList[i];
					if (heroSkill == null)
						continue;
					if (heroSkill.IsEmpty()) {
						var heroData = response.NpcHeros[0];
						SKILLSTATE state = (SKILLSTATE)heroData.State;
						UpdateSkillButton(heroSkill, heroData.Idx, heroData.Level, state, heroData.DiceCriRate, i + 1, true);
						
						break;
					}
				}
			}

			// Drops any selection and tooltip before the buttons are set up again.
			OnReleaseSkill();

			List<ItemUI_HeroSkillBtn> heroSkillList = null;
			for (int i = 0; i < ownedSkillList.Count; i++)
			{
				ItemUI_HeroSkillBtn heroSkill = ownedSkillList[i];
				if(heroSkill.State == SKILLSTATE.ACTIVE) {
					heroSkill.Init(heroSkill.data, null, null, null, SKILLSTATE.USED);

					if(heroSkillList == null) {
						heroSkillList = new List<ItemUI_HeroSkillBtn>();
					}
					
					heroSkillList.Add(heroSkill);
				}

				else if (heroSkill.State == SKILLSTATE.TEMPDISABLE || heroSkill.State == SKILLSTATE.READY || heroSkill.State == SKILLSTATE.USABLE) {
					heroSkill.Init(heroSkill.data, null, OnClickSkill, null, SKILLSTATE.USABLE);
				}

				else {
					heroSkill.SetEvent(null);
				}

				uiSkillList[i].transform.localPosition = skillIconDestPos[i];
			}

			if(heroSkillList != null && heroSkillList.Count > 0) {
				for(int i=0; i<heroSkillList.Count; ++i) {
					var heroSkill = heroSkillList[i];
					if(heroSkill == null) { continue; }
					ownedSkillList.Remove(heroSkill);
				}
			}
		}

		/// <summary>
		/// Replay version of the rebuild. The dice button stays inactive and hidden, and the given
		/// player becomes the one that OnClickSkill and RemoveTooltip require to be set.
		/// </summary>
		public void ReplayStartTurn(CPlayer player, ResponseTurnStartAction response) {

			if (response.UserId == SingletonGO<UserAccount>.Instance.UserInfo.UserId) {
				IsBtnActive = false;

				m_UserPlayer = player;
				firstInitialize = true;
				ResetHeroButton();
				ownedSkillList = new List<ItemUI_HeroSkillBtn>();
				if (response.Heros != null && response.Heros.Count > 0) {
					var userOwnedSkillIndex = 0;
					for (int i=0; i<response.Heros.Count; ++i) {
						ResponseTurnStartAction.HeroData heroData = response.Heros[i];
						if(heroData == null) { continue; }
						var state = (SKILLSTATE)heroData.State;
						if(state == SKILLSTATE.USABLE || state == SKILLSTATE.ACTIVE || state == SKILLSTATE.TEMPDISABLE) {
							UpdateSkillButton(uiSkillList[userOwnedSkillIndex], heroData.Idx, heroData.Level, state, heroData.DiceCriRate, userOwnedSkillIndex + 1, false);
							++userOwnedSkillIndex;
						}
					}
				}

				if (response.NpcHeros != null && response.NpcHeros.Count > 0) {
					for (int i=0; i<uiSkillList.Count; ++i) {
						ItemUI_HeroSkillBtn heroSkill = uiSkillList[i];
						if(heroSkill == null) { continue; }
						if (heroSkill.IsEmpty()) {
							ResponseTurnStartAction.HeroData heroData = response.NpcHeros[0];
							SKILLSTATE state = (SKILLSTATE)heroData.State;
							UpdateSkillButton(uiSkillList[i], heroData.Idx, heroData.Level, state, heroData.DiceCriRate, i + 1, true);
							break;
						}
					}
				}

				OnReleaseSkill();

				if (Btn_Dice.activeSelf)
					Btn_Dice.SetActive(false);

				for (int i=0; i<ownedSkillList.Count; i++) {
					ItemUI_HeroSkillBtn heroSkill = ownedSkillList[i];

					if(heroSkill.State == SKILLSTATE.ACTIVE) {
						heroSkill.Init(heroSkill.data, null, null, null, SKILLSTATE.USED);
						ownedSkillList.Remove(heroSkill);
					}

					else if (heroSkill.State == SKILLSTATE.TEMPDISABLE || heroSkill.State == SKILLSTATE.READY || heroSkill.State == SKILLSTATE.USABLE) {
						heroSkill.Init(heroSkill.data, null, OnClickSkill, null, SKILLSTATE.USABLE);
					}

					else {
						heroSkill.SetEvent(null);
					}
					uiSkillList[i].transform.localPosition = skillIconDestPos[i];
				}
			}
		}
		
		// 팀전 방 입장후 한사람이 턴을 넘겨받았을때 초기화
		public void StartAction(CNetPlayer player) {

			// In a team game where the turn went to someone else, this client's skill buttons are
			// hidden. The HUD background of the first player whose HUD reports IsPlayer4 is also
			// shown.
			if(SingletonGO<TeamMGR>.Instance.isTeamPVP && player.UID != SingletonGO<UserAccount>.Instance.UserInfo.UserId) {
				for(int i=0; i<uiSkillList.Count; ++i) {
					var skill =  uiSkillList[i];
					if(skill == null) { continue; }

					skill.gameObject.SetActive(false);
				}

				var players = GameController.Instance.Players;
				for(int i=0; i<players.Count; ++i) {
					CPlayer _player = players[i];
					if(_player == null) { continue; }

					//	아군 HP바 불투명처리
					if(_player.HudInstance.IsPlayer4){
						_player.HudInstance.m_MainBG.gameObject.SetActive(true);
						break;
					}
				}

			}


			// The rest is one-time setup for games that are not team games; it is skipped once any
			// turn-start path has run.
			if (firstInitialize || SingletonGO<TeamMGR>.Instance.isTeamPVP)
				return;

			if(tooltip_Skill == null) {
				var objTooltip = ComUtils.AssetBundles.InstantiateGameUI("TooltipUI_HeroSkillNew", this.transform);
				tooltip_Skill = objTooltip.GetComponent<UIToolTip_HeroSkill>();
				tooltip_Skill.gameObject.SetActive(false);
			}

			InitSetting();
			IsBtnActive = false;
			firstInitialize = true;
			isPlayer = false;

			if (!base.gameObject.activeSelf)
				base.gameObject.SetActive(true);

			ResetHeroButton();
			// Scale zero here is the starting point for the scale-up in ActivateDiceBtn.
			Btn_Dice.transform.localScale = Vector3.zero;
			Btn_Dice.SetActive(false);
			btnDice.enabled = false;

			// Finds the local user's CPlayer. Without it, OnClickSkill, OnPressSkill and
			// RemoveTooltip do nothing.
			for (int i=0; i<GameController.Instance.Players.Count; i++) {
				if (GameController.Instance.Players[i].UID == SingletonGO<UserAccount>.Instance.UserInfo.UserId) {
					m_UserPlayer = GameController.Instance.Players[i];
					break;
				}
			}

			for (int i=0; i<SingletonGO<AppMGR>.Instance.PlayerInfos.Count; i++) {
				CNetPlayerInfo playerInfo = SingletonGO<AppMGR>.Instance.PlayerInfos[i];
				if(playerInfo == null) { continue; }
				if (playerInfo.UserId == SingletonGO<UserAccount>.Instance.UserInfo.UserId) {
					var userOwnedSkillCount = 0;
					// Owned hero j goes to button j with slot number j + 1. The NPC hero, if any,
					// takes the next button; for example, with two owned heroes the NPC hero lands
					// in button 2 with slot 3.
					if (playerInfo.HeroIdx != null && playerInfo.HeroIdx.Length > 0) {
						for (int j=0; j<playerInfo.HeroIdx.Length; j++) {
							var skillData = new DataUI_HeroSkill();
							skillData.m_HeroIdx = playerInfo.HeroIdx[j];
							skillData.m_SlotIdx = j + 1;
							skillData.AcquireHero = false;
							var skillbtn = uiSkillList[j];
							skillbtn.Init(skillData, null, OnClickSkill, null, SKILLSTATE.USABLE);

							skillbtn.transform.localPosition = skillIconDestPos[j];

							skillbtn.SetEvent(null, OnClickSkill);
							skillbtn.gameObject.SetActive(true);
							ownedSkillList.Add(skillbtn);

							++userOwnedSkillCount;
						}
					}

					if (playerInfo.NpcHeroIdx != null && playerInfo.NpcHeroIdx.Length > 0) {
						var skillData = new DataUI_HeroSkill();
						skillData.m_HeroIdx = playerInfo.NpcHeroIdx[0];
						skillData.m_SlotIdx = userOwnedSkillCount + 1;
						skillData.AcquireHero = true;
						var skillbtn = uiSkillList[userOwnedSkillCount];
						skillbtn.Init(skillData, null, OnClickSkill, null, SKILLSTATE.USABLE);
						skillbtn.transform.localPosition = skillIconDestPos[userOwnedSkillCount];
						skillbtn.SetEvent(null, OnClickSkill);
						skillbtn.gameObject.SetActive(true);
						ownedSkillList.Add(skillbtn);
					}

					break;
				}
			}

			// Keeps the owned list in slot order; an entry without data compares as smaller.
			ownedSkillList.Sort(delegate(ItemUI_HeroSkillBtn item1, ItemUI_HeroSkillBtn item2)
			                    {
				if(item1.data == null || item2.data == null) return -1;
				int item1Idx = item1.data.m_SlotIdx;
				int item2Idx = item2.data.m_SlotIdx;
				if(item1Idx > item2Idx) return 1;
				if(item1Idx < item2Idx) return -1;
				return 0;
			});
		}

		/// <summary>
		/// Prepares a turn from the dice state. Bit 0 selects control (critical) mode, which is
		/// also copied to DiceMGR, bit 2 selects lucky mode, and diceType 1 selects the full-range
		/// gauge. It then shows the board UI for the dice event and registers RecvProgress, which
		/// unregisters itself, so each Init handles one progress packet.
		/// </summary>
		public void Init(int _diceState, int diceType, int diceEventState, CPlayer userPlayer = null) {
			// In story mode the popup is made the top view controller with the back key allowed,
			// instead of going through the base OnEnable.
			if (GameController.Instance.Mode != GameController.GameMode.Story) {
				base.OnEnable();
			} else {
				AllowBackKey = true;
				ViewControllerMGR.SetTopViewController(this);
			}

			IsDiceControlMode = ComUtils.GetABit(_diceState, 0) == 1;
			IsLuckyMode = ComUtils.GetABit(_diceState, 2) == 1;

			SingletonGO<DiceMGR>.Instance.m_bDiceCritical = IsDiceControlMode;

			IsDanger = (diceType == 1) ? true : false;
			m_fMinDanger = VAL_MIN_DANGER;
			m_fMaxDanger = VAL_MAX_DANGER;

			if (IsDanger) {
				m_DangerCover.SetActive(false);
				m_fMinDiceStartFillAmount = 0.0f;
				m_fMaxDiceEndFillAmount = VAL_MAX_NOR;
			} else {
				m_DangerCover.SetActive(true);
				m_fMinDiceStartFillAmount = m_fMinDanger + 0.001f;
				m_fMaxDiceEndFillAmount = m_fMaxDanger - 0.001f;
            }

            m_UserPlayer = userPlayer;

			List<CBlock> listBlock = null;
			SingletonGO<LandMGR>.Instance.ShowUI(diceEventState, out listBlock);

			GameClient.Instance.AddGlobalPacketEventListener(H_SERVERPACKET.TSA_RES_PROGRESS_S2AC, RecvProgress);

		}

		/// <summary>
		/// Resets the gauge and effects for a new turn and sets the dice icon. The icon is sized
		/// pixel-perfect and then locked to 130 wide, with its height following the aspect ratio.
		/// In control mode the awaken animation plays once and the loop is queued after it.
		/// </summary>
		private void StartTurn() {
			if (Gaugetween != null) {
				Gaugetween.Kill(false);
				Gaugetween = null;
				SetGauge(0.0f);
			}

			m_UIGauge.fillAmount = 0.0f;
			m_UIBackNum.gameObject.SetActive(false);

			fx_Critical.SetActive(false);
			fx_Lucky.SetActive(false);
			fx_Danger.SetActive(false);

			m_fxDanger_T.SetActive(true);
			CPlayer currentPlayer = GameController.Instance.CurrentPlayer;

			if (currentPlayer != null) {
				var netPlayer = (CNetPlayer)currentPlayer;
				var diceFileName = (netPlayer.IsNPCEvent == true) ? godDiceName : diceIconName;
				diceIcon.spriteName = diceFileName;

				diceIcon.keepAspectRatio = UIWidget.AspectRatioSource.Free;
				diceIcon.MakePixelPerfect();
				diceIcon.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnWidth;
				diceIcon.width = 130;
			}

			if (IsDiceControlMode) {
				DiceBtnAni.Play("dice_button_awaken");
				DiceBtnAni.PlayQueued("dice_button_loop");
				fx_Critical.SetActive(true);

				SoundManager.Instance.PlaySound("DICE_BTN_CRITICAL", SoundInfoData.SoundType.FX);
			}
		}

		/// <summary>
		/// Coroutine for the hero critical marker. It runs only when dicecrit is true and the
		/// player is in an NPC event; it follows the player's transform, shows the marker for 3 s,
		/// then hides it.
		/// </summary>
		public IEnumerator DiceCriticalOnOff(CNetPlayer player, bool dicecrit) {
			if(dicecrit == false || player.IsNPCEvent == false){yield break;}
			HeroDiceCritialToWorldPos.Set(player.transform);
			HeroDiceCritialToWorldPos.gameObject.SetActive(dicecrit);
			yield return new WaitForSeconds(3f);
			HeroDiceCritialToWorldPos.gameObject.SetActive(!(dicecrit));
		}

		/// <summary>
		/// Ends local input for the turn: it clears the request flag and the timer, then starts the
		/// dice button's deactivation.
		/// </summary>
		public void PassTurn() {
			isPlayer = false;
			bRequest = false;

			hideTimer();

			SetDiceBtnActive(false);
		}

		/// <summary>
		/// Swaps the gauge sprite only on transitions, because each branch also checks the current
		/// sprite. Leaving the band between m_fMinDanger and m_fMaxDanger shows the danger sprite,
		/// and going past the top also hides m_fxDanger_T. Coming back inside restores the normal
		/// sprite and m_fxDanger_T.
		/// </summary>
		private void ShowDangerEffect(float gaugeValue) {
			if(gaugeValue <= m_fMinDanger && m_UIGauge.spriteName == "dice_gauge") {
				m_UIGauge.spriteName = "dice_gauge_danger";
			} else if (gaugeValue >= m_fMaxDanger && m_UIGauge.spriteName == "dice_gauge") {
				m_UIGauge.spriteName = "dice_gauge_danger";
				m_fxDanger_T.SetActive(false);
			} else if (gaugeValue > m_fMinDanger && gaugeValue < m_fMaxDanger && m_UIGauge.spriteName == "dice_gauge_danger") {
				m_UIGauge.spriteName = "dice_gauge";
				m_fxDanger_T.SetActive(true);
			}
		}

		/// <summary>
		/// Waits 0.1 s after the release, snaps the gauge value, and converts it to an integer from
		/// 0 to 999 for DiceMGR.
		/// </summary>
		private IEnumerator ProcOnRelease() {
			yield return new WaitForSeconds(0.1f);

			// Danger mode: values at or beyond the band edges snap to the gauge ends. A release at
			// 0.62 becomes 0.689 and yields 999; one at 0.05 becomes 0 and yields 0.
			if(IsDanger) {
				if (GaugeValue <= m_fMinDanger) {
					GaugeValue = m_fMinDiceStartFillAmount;
				} else if (GaugeValue >= m_fMaxDanger) {
					GaugeValue = m_fMaxDiceEndFillAmount;
				}
			} else {
				// Normal mode: values outside the band snap just inside it. GaugeValue is still 0
				// if no tween update ran since OnPress; it then becomes 0.09717717 and yields 140.
				if (GaugeValue < m_fMinDanger) {
					GaugeValue = m_fMinDiceStartFillAmount + 0.001f;
				} else if (GaugeValue > m_fMaxDanger) {
					GaugeValue = m_fMaxDiceEndFillAmount - 0.001f;
				}
			}

			// Normalizes to a 0-1 share of the full gauge and truncates. For example 0.3445 /
			// 0.689 = 0.5, and 0.5 × 999 gives 499.
			var resultGaugeValue = GaugeValue / VAL_MAX_NOR;
			var _percentToInt = (int)(resultGaugeValue * 999);
			SingletonGO<DiceMGR>.Instance.StartDiceProcess(_percentToInt);
			PassTurn();
		}

		/// <summary>
		/// Auto play starts the dice process without a gauge value, then passes the turn as a
		/// manual release would.
		/// </summary>
		protected override void OnPlayAuto() {
			SingletonGO<AppMGR>.Instance.SetAutoPlayInVersusMode(true, false);

			SingletonGO<DiceMGR>.Instance.StartDiceProcess();
			PassTurn();
		}

		/// <summary>
		/// Freezes the gauge by killing the tween and picks the danger or lucky effect from the
		/// gauge sprite and the modes. It then disables the button so it cannot be pressed again,
		/// and finishes in ProcOnRelease.
		/// </summary>
		public void OnRelease() {
			if(Gaugetween != null) {
				Gaugetween.Kill(false);
				Gaugetween = null;
			}

			if (m_UIGauge.spriteName == "dice_gauge_danger") {
				fx_Danger.SetActive(true);
				SoundManager.Instance.PlaySound("DICE_BTN_DANGER", SoundInfoData.SoundType.FX);
			} else if (IsDiceControlMode == false && IsLuckyMode) {
				fx_Lucky.SetActive(true);
			}

			btnDice.enabled = false;

			StartCoroutine(ProcOnRelease());
		}

		/// <summary>
		/// Starts the gauge. A linear tween sweeps the captured startValue back and forth forever
		/// between the turn's start and end fill amounts. Each update copies the value into
		/// GaugeValue, the sprite fill and the danger check. SetUpdate(true) makes the tween ignore
		/// Time.timeScale. Skill buttons lose their handlers while the button is held.
		/// </summary>
		public void OnPress() {
			SetGauge(0.0f);

			if (m_CoroutinePvpTimer != null) {
				StopCoroutine(m_CoroutinePvpTimer);
			}
			m_CoroutinePvpTimer = null;

			GaugeValue = 0.0f;
			var startValue = m_fMinDiceStartFillAmount;
			var toValue = m_fMaxDiceEndFillAmount;
			var duration = GetGaugeDuration();

			// Only one gauge tween may exist; a second press without a release reuses the running
			// one.
			if (Gaugetween == null) {
				Gaugetween = DOTween.To(
					()=> { return startValue; },
					(float value)=> { startValue = value; },
					toValue,
					duration).SetLoops(-1, LoopType.Yoyo).
				SetEase(Ease.Linear);

				Gaugetween.SetUpdate(true);

				Gaugetween.OnUpdate(()=>
				                    {
					GaugeValue = startValue;
					SetGauge(GaugeValue);
					ShowDangerEffect(GaugeValue);
				});
			}

			for (int i=0; i<ownedSkillList.Count; i++) {
				ownedSkillList[i].SetEvent(null);
			}
		}

		/// <summary>
		/// Seconds for one sweep of the gauge: 1 in danger mode, otherwise the band's share of the
		/// full gauge, times the speed factor. For example (0.5948919 - 0.09617717) / 0.689 ≈ 0.724
		/// s at diceSpeed 1000, and about 0.362 s at 500.
		/// </summary>
		public float GetGaugeDuration() {
			float duration = 1.0f;

			if (IsDanger == false)
				duration = (m_fMaxDiceEndFillAmount - m_fMinDiceStartFillAmount) / VAL_MAX_NOR;

			return duration * CalculateSpeed();
		}

		/// <summary>
		/// The speed factor is diceSpeed / 1000. Values of 200 or less are replaced by 1000 and
		/// stored back, so they act as 1.0.
		/// </summary>
		private float CalculateSpeed() {
			float percentage = 1.0f;
			diceSpeed = diceSpeed > 200 ? diceSpeed : 1000;
			percentage = diceSpeed * 0.001f;
			return percentage;
		}

		private void SetGauge(float _gauge) {
			if (m_UIGauge == null)
				return;

			m_UIGauge.fillAmount = _gauge;
		}

		private void ResetHeroButton() {
			for (int i=0; i<uiSkillList.Count; i++)
				uiSkillList[i].Reset();
		}

		/// <summary>
		/// Handles the turn-start progress packet once. It hides the critical tip when bit 0 of the
		/// dice state is clear. For the local user it goes on in WaitRecvProgress on the shared
		/// CoroutineManager, so the step does not depend on this object's own coroutines.
		/// </summary>
		private void RecvProgress(PacketEvent packetEvent) {
			Debug.LogWarningFormat("<color=green>GameUI_DiceButton.RecvProgress() : ResponseTurnStartAction</color>");
			GameClient.Instance.RemoveGlobalPacketEventListener(H_SERVERPACKET.TSA_RES_PROGRESS_S2AC, RecvProgress);

			ResponseTurnStartAction response = ResponseGame.Create<ResponseTurnStartAction>(packetEvent);

			var isDiceCriticalMode = ComUtils.GetABit(response.ActionParam.DiceState, 0) == 1;
			if(isDiceCriticalMode == false)
				ShowCriticalTip(false);

			if (response.UserId == SingletonGO<UserAccount>.Instance.UserInfo.UserId) {
				UnityHelper.MonoSingleton<UnityHelper.CoroutineManager>.Instance.StartCoroutine(WaitRecvProgress(response));
			}
		}

		/// <summary>
		/// Gives a running skill activation up to 2 s to finish, then rebuilds the skill row from
		/// the packet; here HERO_STATE_LIMITED_AT_THIS_TURN heroes also get a button. It stores the
		/// progress and dice speed, shows the dice button and starts the turn visuals.
		/// </summary>
		private IEnumerator WaitRecvProgress(ResponseTurnStartAction response) {
			float elapsedTime = Time.time + 2f;
			while (useActiveSkill) {
				if (Time.time > elapsedTime)
					break;

				yield return null;
			}

			firstInitialize = true;
			ResetHeroButton();
			isPlayer = true;
			ownedSkillList = new List<ItemUI_HeroSkillBtn>();
			progress = response.Progress;
			diceSpeed = response.DiceSpeed;

			if (response.Heros != null && response.Heros.Count > 0) {
				var userOwnedSkillIndex = 0;
				for (int i = 0; i < response.Heros.Count; ++i) {
					ResponseTurnStartAction.HeroData heroData = response.Heros[i];
					if(heroData == null) { continue; }
					var state = (SKILLSTATE)heroData.State;

					switch(state){
					case SKILLSTATE.USABLE:
					case SKILLSTATE.ACTIVE:
					case SKILLSTATE.TEMPDISABLE:
					case SKILLSTATE.HERO_STATE_LIMITED_AT_THIS_TURN:
						var heroSkill = uiSkillList[userOwnedSkillIndex];
						UpdateSkillButton(heroSkill, heroData.Idx, heroData.Level, state, heroData.DiceCriRate, userOwnedSkillIndex + 1, false);
						++userOwnedSkillIndex;
						break;
					}
				}
			}

			if (response.NpcHeros != null && response.NpcHeros.Count > 0) {
				for (int i = 0; i < uiSkillList.Count; ++i) {
					var heroSkill = uiSkillList[i];
					if(heroSkill == null) { continue; }
					if (heroSkill.IsEmpty()) {
						var heroData = response.NpcHeros[0];
						SKILLSTATE state = (SKILLSTATE)heroData.State;
						UpdateSkillButton(heroSkill, heroData.Idx, heroData.Level, state, heroData.DiceCriRate, i + 1, true);
						break;
					}
				}
			}

			SetDiceBtnActive(true);
			StartTurn();

			// Stored after SetDiceBtnActive has started ActivateDiceBtn, but that coroutine reads
			// it only in the scale-up callback, at least 0.7 s later.
			heroGuideMessageCode = response.HeroGuide.MsgCd;
		}

		/// <summary>
		/// Builds the hero data for one button; only USABLE buttons get the click handler. Any
		/// state other than EMPTY adds the button to the owned list once and sorts the list again
		/// by slot.
		/// </summary>
		private void UpdateSkillButton(ItemUI_HeroSkillBtn item, int heroIdx, int heroLevel, SKILLSTATE skillState, int diceCriticalRate, int skillSlotNum, bool acquireHero = false) {
			var skillData = new DataUI_HeroSkill();
			skillData.m_HeroIdx = heroIdx;
			skillData.m_HeroLevel = heroLevel;
			skillData.m_SlotIdx = skillSlotNum;

			skillData.AcquireHero = acquireHero;
			skillData.diceCriticalRate = diceCriticalRate;
			if (skillState == SKILLSTATE.USABLE) {
				item.Init(skillData, null, OnClickSkill, null, skillState);
			} else {
				item.Init(skillData, null, null, null, skillState);
			}

			if (skillState != SKILLSTATE.EMPTY) {
				if (ownedSkillList.Contains(item) == false) {
					ownedSkillList.Add(item);

					ownedSkillList.Sort(delegate(ItemUI_HeroSkillBtn item1, ItemUI_HeroSkillBtn item2)
					{
						if(item1.data == null || item2.data == null) return -1;
						int item1Idx = item1.data.m_SlotIdx;
						int item2Idx = item2.data.m_SlotIdx;
						if(item1Idx > item2Idx) return 1;
						if(item1Idx < item2Idx) return -1;
						return 0;
					});
				}
			}
		}

		/// <summary>
		/// Unity cannot start a coroutine on an inactive object, so nothing happens while the panel
		/// is hidden.
		/// </summary>
		public void AddNPCSkill(int heroIdx, int heroLevel, SKILLSTATE skillState) {
			if (!base.gameObject.activeSelf)
				return;

			StartCoroutine(coAddNPCSkill(heroIdx, heroLevel, skillState));
		}

		/// <summary>
		/// Puts a revived hero back into the row. It waits until DeactivateDiceBtn has set up its
		/// layout and finds the hero's first position in the player's HeroIdx. It collects the
		/// USABLE owned heroes and the acquired NPC hero, inserts the revived hero, and rebuilds
		/// every button in the given state. The revived hero's button gets the acquire effect.
		/// </summary>
		private IEnumerator WaitReviveHero(int heroIndex, int heroLevel, SKILLSTATE skillState) {
			while (deactiveState)
				yield return null;

			CNetPlayerInfo playerInfo = null;
			int targetIndex = -1;
			if (SingletonGO<AppMGR>.Instance.PlayerInfos != null) {
				for (int i=0; i<SingletonGO<AppMGR>.Instance.PlayerInfos.Count; i++) {
					if (SingletonGO<AppMGR>.Instance.PlayerInfos[i].UserId == SingletonGO<UserAccount>.Instance.UserInfo.UserId) {
						playerInfo = SingletonGO<AppMGR>.Instance.PlayerInfos[i];
						break;
					}
				}
			}

			if (playerInfo != null) {
				if (playerInfo.HeroIdx != null && playerInfo.HeroIdx.Length > 0) {
					for (int i=0; i<playerInfo.HeroIdx.Length; i++) {
						if (playerInfo.HeroIdx[i] == heroIndex) {
							targetIndex = i;
							break;
						}
					}
				}
			}

			var possessionHerosIdx = new List<int>();
			var possessionHerosLevel = new List<int>();
			var acquireHeroIdx = -1;
			var acquireHeroLevel = -1;

			for (int i=0; i<uiSkillList.Count; ++i) {
				var skillItem = uiSkillList[i];
				if (skillItem.IsEmpty() == false && skillItem.State == SKILLSTATE.USABLE) {
					if (skillItem.data.AcquireHero) {
						acquireHeroIdx = skillItem.data.m_HeroIdx;
						acquireHeroLevel = skillItem.data.m_HeroLevel;

					} else {
						possessionHerosIdx.Add(skillItem.data.m_HeroIdx);
						possessionHerosLevel.Add(skillItem.data.m_HeroLevel);
					}
				}
			}

			// The insert index is clamped to the list size. For example, with HeroIdx [10, 20, 30]
			// and 10 and 30 usable, reviving 20 gives [10, 20, 30]; with only 10 usable it gives
			// [10, 20]. When the hero's first position is not known, the hero is appended.
			if (possessionHerosIdx.Count > 0 && targetIndex != -1) {
				targetIndex = Math.Min(targetIndex, possessionHerosIdx.Count);
				possessionHerosIdx.Insert(targetIndex, heroIndex);
				possessionHerosLevel.Insert(targetIndex, heroLevel);
			} else {
				possessionHerosIdx.Add(heroIndex);
				possessionHerosLevel.Add(heroLevel);
			}

			// The acquired NPC hero always goes last.
			if (acquireHeroIdx != -1) {
				possessionHerosIdx.Add(acquireHeroIdx);
				possessionHerosLevel.Add(acquireHeroLevel);
			}

			ResetHeroButton();

			var acquireIndex = 0;

			for (int i=0; i<possessionHerosIdx.Count; ++i) {
				var skillItem = uiSkillList[i];
				if(skillItem == null) { continue; }
				var heroIdxFromList = possessionHerosIdx[i];
				var heroLevelFromList = possessionHerosLevel[i];

				skillItem.transform.localPosition = skillIconDestPos[i];
				skillItem.transform.localScale = Vector3.one;

				// A button counts as acquired when its hero matches the NPC hero, except for the
				// revived hero itself, whose index also marks where the effect appears.
				bool acquire = heroIdxFromList == acquireHeroIdx ? true : false;
				if (heroIdxFromList == heroIndex) {
					acquireIndex = i;
					acquire = false;
				}

				UpdateSkillButton(skillItem, heroIdxFromList, heroLevelFromList, skillState, skillItem.data.diceCriticalRate, i + 1, acquire);
			}

			GameObjectExtensions.SetParent(fx_GetNPCHero, uiSkillList[acquireIndex].transform);
			GameObjectExtensions.ResetLocalTransform(fx_GetNPCHero);
			fx_GetNPCHero.SetActive(true);

			StartCoroutine(ReviveHeroes());
		}

		public void AddHeroSkill(int heroIndex, int heroLevel, SKILLSTATE skillState) {
			StartCoroutine(WaitReviveHero(heroIndex, heroLevel, skillState));
		}

		/// <summary>
		/// After 1.5 s of effect, and up to 2 s more for a skill activation, hides the effect and
		/// lays the buttons out again with UpdateButton.
		/// </summary>
		private IEnumerator ReviveHeroes() {
			yield return new WaitForSeconds(1.5f);

			float elapsedTime = Time.time + 2f;
			while (useActiveSkill) {
				if (Time.time > elapsedTime)
					break;

				yield return null;
			}

			fx_GetNPCHero.SetActive(false);
			UpdateButton();
		}

		/// <summary>
		/// Places an NPC hero. It replaces the current acquired-hero button if there is one, else
		/// takes the first inactive button; if neither exists, index stays 0 and the first button
		/// is used. The button keeps its earlier critical rate, or 0 if it had no data. The get
		/// effect shows for 1.5 s.
		/// </summary>
		private IEnumerator coAddNPCSkill(int heroIdx, int heroLevel, SKILLSTATE skillState) {
			ItemUI_HeroSkillBtn button = null;
			var index = 0;
			for (int i=0; i<uiSkillList.Count; i++) {
				ItemUI_HeroSkillBtn skill = uiSkillList[i];
				if (skill.IsEmpty() == false && skill.data.AcquireHero) {
					button = skill;
					index = i;
					break;
				}
			}

			if(button == null)
			{
				for (int i=0; i<uiSkillList.Count; i++) {
					if (uiSkillList[i].gameObject.activeSelf == false) {
						index = i;
						break;
					}
				}
			}

			var slotNum = index + 1;
			button = uiSkillList[index];
			button.transform.localPosition = skillIconDestPos[index];
			button.transform.localScale = Vector3.one;

			int diceCriticalRate = button.data != null ? button.data.diceCriticalRate : 0;
			UpdateSkillButton(button, heroIdx, heroLevel, skillState, diceCriticalRate, slotNum, true);
			button.SetEvent(null, OnClickSkill);

			GameObjectExtensions.SetParent(fx_GetNPCHero, button.transform);
			GameObjectExtensions.ResetLocalTransform(fx_GetNPCHero);
			fx_GetNPCHero.SetActive(true);

			SoundManager.Instance.PlaySound("IN_HERO_GET", SoundInfoData.SoundType.FX);

			yield return new WaitForSeconds(1.5f);
			fx_GetNPCHero.SetActive(false);
		}

		/// <summary>
		/// Clears any earlier selection. While isPlayer is false it then shows the tooltip beside
		/// the button: list index 0 opens to the right, 1 in the center, 2 and 3 to the left. Any
		/// other index, including -1 when the button is not in the list, is centered.
		/// </summary>
		public void OnPressSkill(ItemUI_HeroSkillBtn heroSkill) {
			if (m_UserPlayer == null)
				return;

			OnReleaseSkill();

			if (isPlayer)
				return;

			if(tooltip_Skill != null) {
				var index = ownedSkillList.FindIndex((item) =>
				                                     {
					if (item == heroSkill) {
						return true;
					} else {
						return false;
					}
				});

				var position = UIToolTip_HeroSkill.POSTYPE.CENTER;
				switch (index) {
				case 0:
					position = UIToolTip_HeroSkill.POSTYPE.RIGHT;
					break;
				case 1:
					position = UIToolTip_HeroSkill.POSTYPE.CENTER;
					break;
				case 2:
				case 3:
					position = UIToolTip_HeroSkill.POSTYPE.LEFT;
					break;
				}

				tooltip_Skill.Init(heroSkill, position);
			}
		}

		private void ShowSummonHeroInformation(int heroIndex, int heroLevel) {
			if (summonHero == null) {
				var spawnedViewController = InGamePoolManager.SpawnUI(Global.AssetBundlePathes.Ui_Prefab_Game, "gameui_summonhero");
				summonHero = spawnedViewController.GetComponent<GameUI_SummonHero>();
			}

			summonHero.Initialize(heroIndex, heroLevel, this);
		}

		private void HideSummonHeroInformation() {
			if (summonHero != null) {
				InGamePoolManager.Recycle(summonHero.gameObject);
				summonHero = null;
			}
		}

		/// <summary>
		/// Two-tap flow. Tapping a USABLE button goes through OnPressSkill; when the dice button is
		/// active, the skill also becomes READY, is selected, and shows its critical rate and
		/// summon info. Tapping the READY button uses the skill: the dice button and all skill
		/// handlers are disabled, and the activation animation starts on the shared
		/// CoroutineManager. The use packet is then sent, with HERO_QUEST for an acquired NPC hero
		/// and HERO otherwise.
		/// </summary>
		public void OnClickSkill(ItemUI_HeroSkillBtn heroSkill) {

			if (m_UserPlayer == null)
				return;

			switch (heroSkill.State) {

			case SKILLSTATE.USABLE:
				OnPressSkill(heroSkill);

				if (uiSelectedHeroSkill == heroSkill) {
					uiSelectedHeroSkill = null;
				}

				if (IsBtnActive) 
				{
					heroSkill.SetState(SKILLSTATE.READY);
					uiSelectedHeroSkill = heroSkill;

					if (inputController != null) {
						inputController.SetCriticalRate(heroSkill);
						inputController.ShowDiceCriticalEffect();
					}

					ShowSummonHeroInformation(heroSkill.data.m_HeroIdx, heroSkill.data.m_HeroLevel);
				}

				break;

			case SKILLSTATE.READY:
				btnDice.enabled = false;
				OnReleaseSkill();
				for (int i = 0; i < uiSkillList.Count; ++i) {
					var skill = uiSkillList[i];
					if(skill == null) { continue; }
					skill.SetEvent(null);
				}
				UnityHelper.MonoSingleton<UnityHelper.CoroutineManager>.Instance.StartCoroutine(coSetSkillBtnActive(heroSkill));
				if (heroSkill.data.AcquireHero) {
					PacketSend.UseSkill(NET_FuncItemKind.HERO_QUEST, heroSkill.data.m_HeroIdx);
				} else {
					PacketSend.UseSkill(NET_FuncItemKind.HERO, heroSkill.data.m_HeroIdx);
				}
				break;
			}
		}

		

		/// <summary>
		/// Undoes a first tap: it closes the tooltip and summon panel, clears the selection and
		/// hides the critical effects.
		/// </summary>
		public void OnReleaseSkill() {
			RemoveTooltip();

			uiSelectedHeroSkill = null;
			HideDiceCriticalEffect();
		}

		/// <summary>
		/// Does nothing until the local player is known. READY buttons fall back to USABLE, except
		/// the one that is UICamera's current selection.
		/// </summary>
		public void RemoveTooltip() {
			if (m_UserPlayer == null)
				return;

			for (int i=0; i<uiSkillList.Count; i++) {
				if (UICamera.selectedObject != uiSkillList[i].gameObject) {
					if (uiSkillList[i].State == SKILLSTATE.READY) {
						uiSkillList[i].SetState(SKILLSTATE.USABLE);
					}
				}
			}

			if(tooltip_Skill != null) {
				tooltip_Skill.gameObject.SetActive (false);
			}

			HideSummonHeroInformation();

			if (tipObject != null) {
				tipObject.SetActive(false);
				for (int i=0; i<ownedSkillList.Count; i++) {
					ownedSkillList[i].EnableTip = false;
				}
			}
		}

		/// <summary>
		/// Shows or hides the dice button through the matching coroutine; ignoreReset is set to the
		/// opposite of the value. In team games the skill grid is hidden here and shown again by
		/// ActivateDiceBtn.
		/// </summary>
		public void SetDiceBtnActive(bool value) {
			IsBtnActive = value;
			ignoreReset = !value;

			if(SingletonGO<TeamMGR>.Instance.isTeamPVP) {
				hereSkillBtnGrid.gameObject.SetActive(false);
			}

			if (value) {
				StartCoroutine(ActivateDiceBtn());
			}

			else if (!value) {
				StartCoroutine(DeactivateDiceBtn());
			}
		}

		private void SetActiveBtn(bool value) {
			if (overlapPlayerbar != null) {
				overlapPlayerbar.SetActive(!value);
			}
			OnReleaseSkill();
			DiceBtnAni.gameObject.SetActive(value);
			btnDice.enabled = value;
		}

		/// <summary>
		/// Config.ShowDiceCri set to 0 turns the tip off entirely.
		/// </summary>
		private void ShowCriticalTip(bool visible)
		{
			if(Config.ShowDiceCri == 0)
				return;
			
			if(criticalTipObject != null){
				criticalTipObject.SetActive(visible);
			}
		}

		/// <summary>
		/// Slides the owned buttons from their parked dest positions back to their start positions.
		/// The last one starts first, with 0.075 s between starts, so three buttons start at 0,
		/// 0.075 and 0.15 s. Each USABLE button gets clicks again as it lands.
		/// </summary>
		private IEnumerator ActivateDiceBtn() {
			for (int i=0; i<ownedSkillList.Count; i++) {
				ownedSkillList[i].EnableTip = false;
			}

			OnReleaseSkill();

			float elapsedTime = Time.time + 2f;
			while (useActiveSkill) {
				if (Time.time > elapsedTime)
					break;

				yield return null;
			}

			if(SingletonGO<TeamMGR>.Instance.isTeamPVP) {
				hereSkillBtnGrid.gameObject.SetActive(true);
			}

			float moveDelayT = 0.0f;
			for (int i=ownedSkillList.Count-1; i>=0; i--) {
				ItemUI_HeroSkillBtn item = ownedSkillList[i];
				item.SetEvent(null);
				// Start positions are taken by owned-list index, not by the button's own slot.
				item.transform.DOLocalMove(skillIconStartPos[i], SkillBtn_MoveAni_Duration, false).SetDelay(moveDelayT)
					.OnComplete(() =>
					{
						if (item.State == SKILLSTATE.USABLE) {
							item.SetEvent(null, OnClickSkill);	
						} else {
							item.SetEvent(null);
						}
					});
				
				moveDelayT += 0.075f;
			}
			// Waits only the move duration, not the staggered delays, so the dice button may start
			// scaling while the last buttons are still moving. The dice button can be pressed only
			// after its 0.4 s scale-up completes.
			yield return new WaitForSeconds(SkillBtn_MoveAni_Duration);

			Btn_Dice.SetActive(true);
			Btn_Dice.transform.DOScale(1f, DiceBtn_ScaleAni_Duration).SetEase(Ease.OutBack)
				.OnComplete(() => {
					btnDice.enabled = true;

					// Unless Config.IngameEffect is 1 the hero guide message is dropped; otherwise
					// it is shown once and the code is cleared.
					if (Config.IngameEffect != 1) {
						heroGuideMessageCode = -1;
					}


					// control mode.
					if(IsDiceControlMode) {
						ShowCriticalTip(true);
					}

					if (tipObject != null && heroGuideMessageCode != -1) {
						var message = SingletonGO<StrMGR>.Instance.GetString(heroGuideMessageCode);
						if (!string.IsNullOrEmpty(message)) {
							tipObject.SetActive(true);
							tipAnimation.DORestart();
							tipLabel.text = message;
							for (int i=0; i<ownedSkillList.Count; i++) {
								ownedSkillList[i].EnableTip = true;
							}
						}

						heroGuideMessageCode = -1;
					}
				});
		}

		/// <summary>
		/// Applies the skill states again after a revive. ACTIVE becomes USED and leaves the list,
		/// and TEMPDISABLE and READY become USABLE. The remaining buttons are then parked at their
		/// dest positions by list index and made clickable.
		/// </summary>
		private void UpdateButton() {
			var tempOwnedSkillList = ownedSkillList;

			for (int i = 0; i < tempOwnedSkillList.Count; i++)
			{
				ItemUI_HeroSkillBtn heroSkill = tempOwnedSkillList[i];
				if(heroSkill.State == SKILLSTATE.ACTIVE) {
					heroSkill.Init(heroSkill.data, null, null, null, SKILLSTATE.USED);
					ownedSkillList.Remove(heroSkill);
				}

				else if (heroSkill.State == SKILLSTATE.TEMPDISABLE || heroSkill.State == SKILLSTATE.READY) {
					heroSkill.Init(heroSkill.data, null, null, null, SKILLSTATE.USABLE);
				}

				else {
					heroSkill.SetEvent(null);
				}
			}

			for (int i = 0; i < ownedSkillList.Count; i++)
			{
				ItemUI_HeroSkillBtn heroSkill = ownedSkillList[i];
				if(heroSkill.State == SKILLSTATE.ACTIVE) {
					heroSkill.transform.localPosition = skillIconDestPos[i];
					heroSkill.transform.localScale = Vector3.zero;
					heroSkill.Init(heroSkill.data, null, null, null, SKILLSTATE.USED);
				}

				else {
					heroSkill.transform.localPosition = skillIconDestPos[i];
					heroSkill.SetEvent(null, OnClickSkill);
				}
			}
		}

		/// <summary>
		/// AutoSwitch is set even when the panel is hidden. The deactivation runs only if the dice
		/// button is still visible.
		/// </summary>
		public void DiceResult() {
			SingletonGO<AppMGR>.Instance.AutoSwitch = true;

			if (!base.gameObject.activeSelf) {
				return;
			}

			if (Btn_Dice.activeSelf) {
				isPlayer = false;

				bRequest = false;

				hideTimer();

				SetDiceBtnActive(false);
			}
		}

		public float EaseSeconds {
			get{ return easeSeconds; }
		}

		public float WaitingSeconds {
			get { return waitingSeconds; }
		}

		/// <summary>
		/// Hides the dice button. It closes guides and tips, stops the button animation and any
		/// gauge tween, scales the button to 0 over 0.4 s and then disables it. After 0.1 s it
		/// resolves skill states as UpdateButton does. It then slides each owned button to its dest
		/// position, staggered by 0.075 s from 0.075 s on. fx_Control is hidden once DiceBtnAni
		/// stops.
		/// </summary>
		private IEnumerator DeactivateDiceBtn() {
			if(GameController.Instance.GuideCritical != null)
				GameController.Instance.GuideCritical.Close();

			ShowGuideCriticalTip = false;

			ShowCriticalTip(false);

			// Holds WaitReviveHero back until the slide-out below has been scheduled.
			deactiveState = true;
			btnDice.enabled = false;
			DiceBtnAni.Stop();

			if (ownedSkillList != null) {
				for (int i=0; i<ownedSkillList.Count; i++) {
					ownedSkillList[i].EnableTip = false;
				}
			}

			if(Gaugetween != null) {
				Gaugetween.Kill(false);
				Gaugetween = null;
			}

			OnReleaseSkill();
			Btn_Dice.transform.DOScale(0f, DiceBtn_ScaleAni_Duration).SetEase(Ease.InBack)
				.OnComplete(() => {
					Btn_Dice.SetActive(false);
				});

			yield return new WaitForSeconds(0.1f);

			if (ownedSkillList != null) {
				var tempOwnedSkillList = ownedSkillList;

				for (int i = 0; i < tempOwnedSkillList.Count; i++)
				{
					ItemUI_HeroSkillBtn heroSkill = tempOwnedSkillList[i];
					if(heroSkill.State == SKILLSTATE.ACTIVE) {
						heroSkill.Init(heroSkill.data, null, null, null, SKILLSTATE.USED);
						ownedSkillList.Remove(heroSkill);
					}

					else if (heroSkill.State == SKILLSTATE.TEMPDISABLE || heroSkill.State == SKILLSTATE.READY) {
						heroSkill.Init(heroSkill.data, null, null, null, SKILLSTATE.USABLE);
					}

					else {
						heroSkill.SetEvent(null);
					}
				}

				int tweenActionCount = 0;
				float tweenWaitCount = 0;
				for (int i = 0; i < ownedSkillList.Count; i++)
				{
					tweenWaitCount += 0.075f;
					ItemUI_HeroSkillBtn item = ownedSkillList[i];

					tweenActionCount++;
					if(item.State == SKILLSTATE.ACTIVE) {
						item.transform.DOLocalMove(skillIconDestPos[i], SkillBtn_MoveAni_Duration, false).SetDelay(tweenWaitCount);
						item.transform.DOScale(0f, SkillBtn_MoveAni_Duration).SetDelay(tweenWaitCount).OnComplete(() => {
							tweenActionCount--;
							item.Init(item.data, null, null, null, SKILLSTATE.USED);
						});
					}

					else {
						item.transform.DOLocalMove(skillIconDestPos[i], SkillBtn_MoveAni_Duration, false).SetDelay(tweenWaitCount).OnComplete(() => {
							tweenActionCount--;
							item.SetEvent(null, OnClickSkill);
						});
					}
				}
			}

			deactiveState = false;


			yield return new WaitUntil(() => {return !DiceBtnAni.isPlaying;});

			fx_Control.SetActive(false);
		}

		/// <summary>
		/// Skill activation animation. The button shows ACTIVE for 1.2 s and leaves the owned list,
		/// then shrinks over 0.3 s and becomes USED. useActiveSkill stays set for that whole time,
		/// so the turn-start and revive steps wait for it, for at most 2 s.
		/// </summary>
		private IEnumerator coSetSkillBtnActive(ItemUI_HeroSkillBtn item) {
			useActiveSkill = true;
			item.SetState(SKILLSTATE.ACTIVE);

			if (item.ArrowObject != null) {
				item.ArrowObject.SetActive(false);
			}

			yield return new WaitForSeconds(1.2f);

			ownedSkillList.Remove(item);

			item.transform.DOScale(0f, SkillBtn_MoveAni_Duration).OnComplete(() => {
				item.Init(item.data, null, null, null, SKILLSTATE.USED);
				if(IsBtnActive)
					hereSkillBtnGrid.repositionNow = true;

				useActiveSkill = false;
			});


		}

		/// <summary>
		/// Back key: it starts the exit flow when the exit popup is not showing and closes the
		/// popup otherwise. The exit button is found once and cached.
		/// </summary>
		protected override void BackButton() {
			if (ExitBtn == null) {
				ExitBtn = FindObjectOfType<UI_ExitButton>();
			}

			if (ExitBtn.exitUI == null || !ExitBtn.exitUI.activeSelf) {
				ExitBtn.onClickExit();
			} else {
				ExitBtn.exitUI.SetActive(false);
			}
		}

		/// <summary>
		/// Holds the critical-rate display. Every show and hide goes through
		/// SetActiveDisplayDiceCritical, which does nothing when no display is assigned.
		/// </summary>
		[Serializable]
		public class InputController {
			[Space]
			[SerializeField]
			private GameUI_DiceButton uiDiceController;

			[Space]
			[SerializeField]
			private GameUI_DisplayDiceCritical uiDisplayDiceCritical;

			public InputController() : this(null) {
			}

			public InputController(GameUI_DiceButton uiDiceController) {
				this.uiDiceController = uiDiceController;
			}

			public bool Initialize() {
				HideDiceCriticalEffect();
				return true;
			}

			/// <summary>
			/// Copies the button's critical rate to the display. A null button is ignored, but the
			/// button's data must be set.
			/// </summary>
			public void SetCriticalRate(ItemUI_HeroSkillBtn uiHeroSkillButton) {
				if (uiHeroSkillButton == null)
					return;

				int criticalRate = uiHeroSkillButton.data.diceCriticalRate;
				if (uiDisplayDiceCritical != null) {
					uiDisplayDiceCritical.SetCriticalRate(criticalRate);
				}
			}

			public void ShowDiceCriticalEffect() {
				SetActiveDisplayDiceCritical(true);
			}

			public void HideDiceCriticalEffect() {
				SetActiveDisplayDiceCritical(false);
			}

			public void SetActiveAll(bool active) {
				SetActiveDisplayDiceCritical(active);
			}

			public void SetActiveDisplayDiceCritical(bool active) {
				if (uiDisplayDiceCritical != null) {
					uiDisplayDiceCritical.gameObject.SetActive(active);
				}
			}

			/// <summary>
			/// True only when a display is assigned.
			/// </summary>
			public bool Validate() {
				return uiDisplayDiceCritical != null ? true : false;
			}

			public GameUI_DisplayDiceCritical UiDisplayDiceCritical {
				get { return uiDisplayDiceCritical; }
			}

			public bool UiDisplayDiceCriticalActiveSelf {
				get { return uiDisplayDiceCritical != null ? uiDisplayDiceCritical.gameObject.activeSelf : false; }
			}

			public bool UiDisplayDiceCriticalActiveInHierachy {
				get { return uiDisplayDiceCritical != null ? uiDisplayDiceCritical.gameObject.activeInHierarchy : false; }
			}
		}
	}
}
