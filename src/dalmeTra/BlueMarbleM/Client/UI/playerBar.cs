/*
 * Drives one player's HUD bar on the game screen: name, level, grade, nation, rank badge, team
 * tag, money and total-asset labels, a turn-time gauge, voice-chat controls, emoticons and short
 * pop-ups for ooparts, costumes and hero skills. setIndex must assign the player before Unity
 * calls Start, because Start reads the player's UID, name, grade and icon. After that, Update
 * polls the rank, drives the turn gauge while setOn has marked this bar active, and retires
 * expired pop-ups. Money changes flow from Set_Money into the coChangeMoney tween through the
 * shared Money, ChangeMoney, MoneyTweenValue and dirtyMoney fields.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityHelper;
using DG.Tweening;

namespace dalmeTra.BlueMarbleM.Client.UI
{
    public sealed class playerBar : MonoBehaviour
    {
        /// <summary>
        /// Backing field for M_CPlayer. Its setter also fills Player, so the two never drift apart.
        /// </summary>
        private CPlayer m_CPlayer;

        public CPlayer M_CPlayer
        {
            get
            {
                return m_CPlayer;
            }
            set
            {
                // The `as` cast leaves Player null when the assigned player is not a CNetPlayer.
                // Code that reads Player.UID (Start, setIndex, ShowPlayerInfoClick) needs a
                // network player here.
                Player = value as CNetPlayer;
                m_CPlayer = value;
            }
        }

        public CNetPlayer Player { get; set; }

        /// <summary>
        /// Holds the slot index given by setIndex. The backing field starts at -1, so -1 means no
        /// index has been assigned yet.
        /// </summary>
        public int PlayerIdx
        {
            get
            {
                return nPlayerIdx;
            }
            set
            {
                nPlayerIdx = value;
            }
        }

        public UISprite m_MainBG;

        public UISprite m_RankBG;
        public UISprite m_Rank;
        public UILabel m_RankTxt;
        public UISprite m_RankOut;

        public UISprite m_Team;
        public UISprite m_TeamLabel;

        public UISprite m_IconBG;
        public UILabel m_PlayerName;

        public GameObject m_Fx_HighLight;
        public GameObject m_Fx_SelectArrow;

        public GameObject fx_onFirst;
        public GameObject fx_onInstantiate;

        public UISprite m_OutAll;
        public UISprite m_sptMoney;       
        public GameObject m_GoMoney;
        public UILabel m_Money;     
        public UILabel m_TotalMoney;

        public GameObject m_GoMoneyChange;
        public UILabel m_MoneyChange;
        public UISprite m_MoneyUpDown;
        public UILabel m_MoneyChangeTotal;
        public UISprite m_LevelBG;
        public UILabel m_Level;
        public UISprite m_Grade;
        public UISprite m_Star;

        public UITexture m_Icon;
        public UISprite m_OUT;
        public UISprite m_TurnGauge;
        /// <summary>
        /// Seconds the turn gauge takes to drain. Update divides elapsed time by this value, and
        /// SetGageTime overwrites it.
        /// </summary>
        [SerializeField] private float fGaugeLimitTime; //한 캐릭터당 제한 시간
        /// <summary>
        /// Seconds elapsed in the current turn. Update resets it to 0 whenever the gauge is shown
        /// fresh, reset, or hidden.
        /// </summary>
        private float fGaugeTime;

        public GameObject Emoticon;
        private GameUI_EmoticonNew EmoticonControllerNew;
        private GameUI_Emoticon EmoticonControllerNomal;

        /// <summary>
        /// Direction of the last money change: +1 when it rose, -1 when it fell, 0 when idle.
        /// Set_Money writes it, UpdateMoneyUpDown reads it to choose the arrow and colour, and the
        /// tween's OnComplete clears it.
        /// </summary>
        private int dirtyMoney = 0;

        public GameObject m_CostumeRoot;
        public GameObject m_OopartRoot;
        /// <summary>
        /// Starts at -1 so PlayerIdx reports no slot until setIndex runs.
        /// </summary>
        private int nPlayerIdx = -1;
        /// <summary>
        /// Starts at -1 so the first valid rank passed to Set_Rank is never skipped by its
        /// same-rank check.
        /// </summary>
        private int m_nRank = -1;
        /// <summary>
        /// Pool of three oopart pop-ups that CreateOopartsList builds. The list below holds the
        /// ones currently on screen, in the order they were shown, and that order sets their
        /// stacking positions.
        /// </summary>
        private List<GameUI_Oopart_Pop> m_ActiveOoparts = new List<GameUI_Oopart_Pop>();
        private List<GameUI_Oopart_Pop> m_CurActiveLists = new List<GameUI_Oopart_Pop>();

        /// <summary>
        /// The costume pool and its on-screen list, handled the same way as the oopart lists.
        /// </summary>
        private List<GameUI_Costume_Pop> m_ActiveCostume = new List<GameUI_Costume_Pop>();
        private List<GameUI_Costume_Pop> m_CurCostumeActiveLists = new List<GameUI_Costume_Pop>();

        public GameObject m_HeroSkillInfo;
        public UITexture m_HeroSkillIcon;
        public UISprite m_HeroStar;
        public UILabel m_HeroNameLabel;
        public UILabel m_HeroSkillInfoLabel;

        private long Money;//스콥 보여주는 기준값
        private long TotalMoney;//토탈 머니 보여주는 기준값 
        private long MoneyTweenValue;//변화할 머니 보여줄떄 사용할 기준 값
        private long ChangeMoney;//변화할 머니 표시 기준값


        /// <summary>
        /// Set by setOn and cleared by setOff. While it is true, Update shows and advances the turn
        /// gauge.
        /// </summary>
        private bool isOn;
        /// <summary>
        /// Set by SetGageTime when given a negative time. Update clears it on its next pass and
        /// restarts the gauge at full.
        /// </summary>
        private bool bReset;

        /// <summary>
        /// Holds the running money tween so coChangeMoney can kill it before starting another one.
        /// </summary>
        private Tween moneyChangeTween;
        MainUI_PlayerInfo playerInfoController;

        [SerializeField]
        private GameObject specialRoot;

        [SerializeField]
        private UILabel specialLabel;

        [SerializeField]
        private GameObject specialActiveRoot;
        [SerializeField]
        private UILabel specialActiveNameLabel;
        [SerializeField]
        private UILabel specialActiveDescLabel;

        [SerializeField]
        private UISprite nationSprite;

        [Space]
        [Header("[ Voice Chat ]")]
        [SerializeField]
        private UISprite RootVoiceSprite;
        [SerializeField]
        private GameObject VoiceOffObj;
        [SerializeField]
        private GameObject VoiceOnObj;
        [SerializeField]
        private UISprite VoiceOnCircle;
        [SerializeField]
        private UISprite VoiceLoadingSprite;

        [SerializeField]
        private GameObject VoiceChangeChannelObj;

        [Space]
        public int TeamSet = 0;

        public UIWidget blocker;
        private bool isInputBlocked;

        /// <summary>
        /// Voice channel index. OnClickChangeVoiceChannel toggles it between 0 and 1.
        /// </summary>
        private int ChannelIdx = 0;
        /// <summary>
        /// Holds the spinner coroutine that SetIcon starts, so a later call can stop it first and
        /// only one runs at a time.
        /// </summary>
        private Coroutine LoadingCoroutine;

        /// <summary>
        /// True between OnPressVoice and OnReleaseVoice. SetIcon uses it to show the local player's
        /// speaking state only while the talk button is held.
        /// </summary>
        private bool IsPress = false;
        public bool IsPlayer4 { get; set; }

        /// <summary>
        /// Updates the voice icons from the voice client state. The spinner is visible exactly when
        /// the player is not logged in. When logged in, the icons show speaking or silent for other
        /// players, but for yourself only while the talk button is held. A logged-in self with the
        /// button up changes nothing here.
        /// </summary>
        public void SetIcon(bool IsSpeaking, bool IsLogin, bool IsSelf)
        {
            VoiceLoadingSprite.gameObject.SetActive(!IsLogin);
            // Worked cases: logged in, other player, speaking gives VoiceOn. Logged in, self, not
            // pressed leaves the icons as they are. Not logged in hides both icons and restarts
            // the spinner.
            if(IsLogin && ((IsPress && IsSelf) || !IsSelf))
            {
                VoiceOffObj.SetActive(!IsSpeaking);
                VoiceOnObj.SetActive(IsSpeaking);
            }
            else if(!IsLogin)
            {
                VoiceOffObj.SetActive(IsLogin);
                VoiceOnObj.SetActive(IsLogin);

                // Stop any earlier spinner first, so repeated logged-out updates do not stack
                // several ConnectVoice loops.
                if(LoadingCoroutine != null)
                {
                    StopCoroutine(LoadingCoroutine);
                    LoadingCoroutine = null;
                }

                // StartCoroutine cannot run on an inactive GameObject, so the spinner only starts
                // while this bar is active.
                if(this.gameObject.activeSelf == true)
                {
                    LoadingCoroutine = StartCoroutine(ConnectVoice());
                }
            }
        }

        public bool IsSelectable { get; set; }
        /// <summary>
        /// Talk-button press. It passes false to SetInputVolume, sets the live background volume to
        /// 0 through SoundManager while leaving Config.BackgroundVolume alone, and zeroes
        /// Config.FXVoiceVolume. OnReleaseVoice reads those stored values back.
        /// </summary>
        public void OnPressVoice()
        {
            if (CommunicationManager.Instance.CommunicationClient != null)
            {
                CommunicationManager.Instance.CommunicationClient.SetInputVolume(false);

                // Only touched when the user's saved background volume is above zero, so a muted
                // setting stays muted.
                if (Config.BackgroundVolume > 0)
                    SoundManager.Instance.SetBackgroundVolume(0);
                if (Config.FXVoiceVolume > 0)
                {
                    Config.FXVoiceVolume = 0;
                }

                IsPress = true;
            }
        }

        /// <summary>
        /// Talk-button release. It passes true to SetInputVolume and resets the icons to the silent
        /// state.
        /// </summary>
        public void OnReleaseVoice()
        {
            if (CommunicationManager.Instance.CommunicationClient != null)
            {
                CommunicationManager.Instance.CommunicationClient.SetInputVolume(true);

                // While GameController reports IsSpeak, the volumes stay lowered. Otherwise
                // background returns to the saved Config value and FX voice to the prefxvoice
                // level that GameController keeps.
                if (!GameController.Instance.IsSpeak)
                {
					if (Config.BackgroundVolume > 0)
						SoundManager.Instance.SetBackgroundVolume(Config.BackgroundVolume);
						
					if (GameController.Instance.prefxvoice > 0)
						Config.FXVoiceVolume = GameController.Instance.prefxvoice;
                }

                IsPress = false;
                VoiceOffObj.SetActive(true);
                VoiceOnObj.SetActive(false);
            }
        }

        /// <summary>
        /// Voice icon tap. When logged out, it starts a login and shows the spinner; this
        /// ConnectVoice is not stored in LoadingCoroutine. When logged in, it toggles mute for this
        /// bar's player, but only for a UID other than the local account's and only while audio is
        /// connected.
        /// </summary>
        public void OnClickMute()
        {
            if (CommunicationManager.Instance.IsEnabled == false)
            {
                return;
            }

            switch(CommunicationManager.Instance.CommunicationClient.LoginState)
            {
                case CommunicateLoginState.LoggedOut:
                    CommunicationManager.Instance.TryLogin();
                    StartCoroutine(ConnectVoice());
                    break;
                case CommunicateLoginState.LoggedIn:
                    if (m_CPlayer.UID != SingletonGO<UserAccount>.Instance.UserInfo.UserId && (CommunicationManager.Instance.CommunicationClient.AudioState == ChannelConnectionState.Connected))
                    {
                        // The icon's alpha is the mute flag. 1 means audible, and 0.005 leaves the
                        // sprite almost invisible but still present, marking it muted. Each tap
                        // flips between the two.
                        if (RootVoiceSprite.color.a == 1f)
                        {
                            RootVoiceSprite.color = new Color(1, 1, 1, 0.005f);
                        }
                        else
                        {
                            RootVoiceSprite.color = Color.white;
                        }

                        // For the user's own player the new state goes to SetInputVolume; for
                        // anyone else it goes to MuteOther with the UID as a string. In both calls
                        // the argument is read back from the alpha just set.
                        if ((M_CPlayer as CNetPlayer).IsUserPlayer)
                        {
                            CommunicationManager.Instance.CommunicationClient.SetInputVolume(RootVoiceSprite.color.a == 1f);
                        }
                        else
                        {
                            CommunicationManager.Instance.CommunicationClient.MuteOther(m_CPlayer.UID.ToString(), RootVoiceSprite.color.a != 1f);
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Cycles the channel 0 → 1 → 0. Channel 0 tints the circle white and channel 1 yellow. The
        /// change button stays hidden until coWaitChannel sees the audio connected again, which
        /// blocks a second switch mid-connect.
        /// </summary>
        public void OnClickChangeVoiceChannel()
        {
            ChannelIdx++;
            if (ChannelIdx > 1)
                ChannelIdx = 0;
            VoiceOnCircle.color = ChannelIdx == 0? Color.white: new Color(1, 1, 0);
            GameController.Instance.ChangeChannel(ChannelIdx);
            VoiceChangeChannelObj.SetActive(false);

            StartCoroutine(coWaitChannel());
        }

        /// <summary>
        /// Called from Start. Voice UI is shown only in Pvp or Friendly mode with UseVoiceChat on;
        /// in every other mode the root sprite is hidden.
        /// </summary>
        private void SetupVoiceChat()
        {
            bool isPVP = SingletonGO<AppMGR>.Instance.GameMode == GameController.GameMode.Pvp || SingletonGO<AppMGR>.Instance.GameMode == GameController.GameMode.Friendly ? true : false;
            bool useVoiceChat = SingletonGO<AppMGR>.Instance.UseVoiceChat && isPVP ? true : false;

            RootVoiceSprite.gameObject.SetActive(useVoiceChat);

            if (VoiceChangeChannelObj != null)
            {
                VoiceChangeChannelObj.SetActive(false);
            }

            // Puts the talk state and volumes back into the released state, so a bar never starts
            // out thinking the button is held.
            OnReleaseVoice();

            VoiceOffObj.SetActive(useVoiceChat);
            VoiceOnObj.SetActive(false);
            VoiceLoadingSprite.gameObject.SetActive(false);
        }
        /// <summary>
        /// Polls every frame until audio reports Connected, then shows the channel-change button
        /// again.
        /// </summary>
        private IEnumerator coWaitChannel()
        {
            yield return new WaitUntil(() => CommunicationManager.Instance.CommunicationClient.AudioState == ChannelConnectionState.Connected);

            VoiceChangeChannelObj.SetActive(true);
        }

        /// <summary>
        /// Spinner loop. Fill grows by Time.deltaTime each frame and wraps to 0 once past 0.99, so
        /// one sweep takes about a second. The frame it sees Connected, it still adds that frame's
        /// step, then exits and hides the spinner.
        /// </summary>
        private IEnumerator ConnectVoice()
        {
            VoiceLoadingSprite.gameObject.SetActive(true);

            bool loading = true;

            while (loading)
            {
                if (CommunicationManager.Instance.CommunicationClient.AudioState == ChannelConnectionState.Connected)
                {
                    loading = false;
                }

                if (VoiceLoadingSprite.fillAmount > 0.99f)
                {
                    VoiceLoadingSprite.fillAmount = 0;
                }
                VoiceLoadingSprite.fillAmount += Time.deltaTime;
                yield return null;
            }

            VoiceLoadingSprite.gameObject.SetActive(false);
        }

        /// <summary>
        /// Sets the circle colour from the flag: white when active, yellow when not. The same
        /// white/yellow pair marks channels 0 and 1 in OnClickChangeVoiceChannel.
        /// </summary>
        public void SetChannelChangeOnOff(bool active)
        {
            VoiceOnCircle.color = active ? Color.white : new Color(1, 1, 0);
            if(VoiceChangeChannelObj != null)
            {
                VoiceChangeChannelObj.SetActive(active);
            }
        }
        /// <summary>
        /// An index of -1 hides the special-skill area and any other value shows it. The label is
        /// cleared in both cases.
        /// </summary>
        public void SetSpecialSkill(int actionIndex)
        {
            if(specialRoot != null)
            {
                if(actionIndex != -1)
                {
                    specialRoot.SetActive(true);
                    specialLabel.text = string.Empty;
                }
                else
                {
                    specialRoot.SetActive(false);
                    specialLabel.text = string.Empty;
                }
            }
        }

        /// <summary>
        /// Needs M_CPlayer, and through it a CNetPlayer in Player, already assigned by setIndex. It
        /// reads the name, UID, grade, nation, bankruptcy flag, money and icon from it.
        /// </summary>
        void Start()
        {
            IsSelectable = false;
            SetupVoiceChat();

            // On maps of size 9 or more, raises the shared static character scale bounds. Every
            // bar's setOn and setOff then scale to these values, not just this one's.
            if (SingletonGO<AppMGR>.Instance.SettingInfo != null && SingletonGO<AppMGR>.Instance.SettingInfo.MapSize >= 9)
            {
                GameSettingsData.GameSettings.CHARICTER_SCALE_MIN = 1.2f;
                GameSettingsData.GameSettings.CHARICTER_SCALE_MAX = 1.4f;
            }

            // Fills in widgets the inspector left empty by searching children, inactive ones
            // included, by exact object name. The null checks keep the first match and leave
            // inspector-assigned references untouched.
            Transform[] transforms = gameObject.GetComponentsInChildren<Transform>(true);

            foreach (var t in transforms)
            {
                if (m_sptMoney == null && t.name.Equals("Sprite(MoneyBG)"))
                {
                    m_sptMoney = t.GetComponent<UISprite>();
                }
                else if (m_Level == null && t.name.Equals("Label(Level)"))
                {
                    m_Level = t.GetComponent<UILabel>();
                }
                else if (m_Grade == null && t.name.Equals("playerbar_grade"))
                {
                    m_Grade = t.GetComponent<UISprite>();
                }
            }

            m_PlayerName.text = M_CPlayer.name;
            if (m_sptMoney != null)
            {
                // CapitalType 1 shows the money icon; any other value shows the soldier icon.
                m_sptMoney.spriteName = SingletonGO<AppMGR>.Instance.SettingInfo.CapitalType == 1 ? "icon_money" : "icon_soldier";
            }

            m_Level.text = SingletonGO<AppMGR>.Instance.GetNetPlayerInfoById(Player.UID).CharLevel.ToString();

            if (m_Grade != null)
            {
                string charGrade = SingletonGO<TableMGR>.Instance.CharacterGradeConverter(m_CPlayer.m_Grade);
                // Lower-cases the converted grade into a sprite name; a grade that converts to "S"
                // would give "grade_s".
                m_Grade.spriteName = string.Format("grade_{0}", charGrade.ToLower());
            }


            var countryCodeInfo = SingletonGO<TableMGR>.Instance.CountryCodeData.FindFromNation(Player.NetPlayerInfo.Nation);
            if (countryCodeInfo != null)
            {
                nationSprite.spriteName = countryCodeInfo.IconName;
            }

            // Starting layout: plain money view shown, change view and rank hidden, and the OUT
            // mark shown only if the player is already bankrupt.
            m_OutAll.gameObject.SetActive(false);
            m_GoMoney.SetActive(true);
            m_GoMoneyChange.SetActive(false);

            m_RankOut.gameObject.SetActive(false);

            m_HeroSkillInfo.SetActive(false);

            m_OUT.gameObject.SetActive(m_CPlayer.IsBankrupted);
            m_Rank.gameObject.SetActive(false);

            // Money and total assets go through the setters, so a value that differs from the
            // stored field also updates its label. Set_Money also starts the change animation when
            // the bar is active.
            Set_TotalMoney(m_CPlayer.TotalAssets);
            Set_Money(m_CPlayer.CurrentMoney);

            m_Icon.mainTexture = ComUtils.AssetBundles.GetCharacterIcon(m_CPlayer.m_PlayerBarIconName);
            // Builds the hidden pools of three oopart and three costume pop-ups that the Show*Pop
            // coroutines reuse.
            CreateOopartsList();
            CreateCostumeList();
            SetInputBlocked(false);
        }

        /// <summary>
        /// Blocks taps on this bar while the dice button is showing and lifts the block once it is
        /// gone. Update runs this every frame only for bars with IsPlayer4 set.
        /// </summary>
        private void UpdatePlayer4()
        {
            if (SingletonGO<DiceMGR>.Instance.diceBtnUI.Btn_Dice.gameObject.activeInHierarchy)
            {
                SetInputBlocked(true);
            }
            else
            {
                SetInputBlocked(false);
            }
        }

        void Update()
        {
            if (IsPlayer4)
            {
                UpdatePlayer4();
            }

            // Polls the rank every frame. Set_Rank returns early on a negative or unchanged rank,
            // so this only redraws when the rank really changes.
            Set_Rank(SingletonGO<AppMGR>.Instance.GetPlayerRank(m_CPlayer));

            if (m_GoMoney.activeInHierarchy == true)
            {
                Set_Money(Money);
                Set_TotalMoney(TotalMoney);
            }


            if (isOn)
            {
                //Update Gauge
                if (SingletonGO<AppMGR>.Instance.AutoSwitch)
                {
                    // A gauge that was hidden, or that SetGageTime flagged for reset, restarts
                    // full with the timer at zero.
                    if (m_TurnGauge.gameObject.activeSelf == false || bReset)
                    {
                        m_TurnGauge.fillAmount = 1;
                        m_TurnGauge.gameObject.SetActive(true);
                        bReset = false;
                        fGaugeTime = 0;
                    }
                    
                    // Unscaled time keeps the countdown real-time even when Time.timeScale
                    // changes. With a limit of 10 s, after 2.5 s fill = 1 - 0.25 = 0.75.
                    fGaugeTime += Time.unscaledDeltaTime;
                    if (fGaugeTime <= fGaugeLimitTime)
                    {
                        m_TurnGauge.fillAmount = 1 - (fGaugeTime / fGaugeLimitTime);
                        // Values of 0.01 or less snap to 0 so the bar shows empty rather than a
                        // sliver.
                        if (m_TurnGauge.fillAmount <= 0.01f)
                        {
                            m_TurnGauge.fillAmount = 0;
                        }
                    }
                    else
                    {
                        // Past the limit, and always when the limit is negative (elapsed time
                        // above 0 is then greater than the limit), the gauge shows empty.
                        m_TurnGauge.fillAmount = 0;
                    }
                }
                else
                {
                    // Without AutoSwitch there is no countdown; the gauge is shown and held full.
                    if (m_TurnGauge.gameObject.activeSelf == false || bReset)
                    {
                        m_TurnGauge.gameObject.SetActive(true);
                        bReset = false;
                    }

                    m_TurnGauge.fillAmount = 1;
                }
            }
            else if (m_TurnGauge.gameObject.activeSelf)
            {
                m_TurnGauge.gameObject.SetActive(false);
                fGaugeTime = 0;
            }


            //위에서 부터 없애기 리스트
            for (int i = 0; i < m_CurActiveLists.Count; i++)
            {
                // Retires at most one expired oopart pop-up per frame, the earliest in the list.
                // The break also keeps the loop index valid after Remove shifts later entries
                // down.
                if (m_CurActiveLists[i].gameObject.activeSelf && m_CurActiveLists[i].IsDestroy())
                {
                    m_CurActiveLists[i].gameObject.SetActive(false);
                    m_CurActiveLists.Remove(m_CurActiveLists[i]);
                    break;
                }
            }

            // Same one-per-frame retirement for costume pop-ups.
            for (int x = 0; x < m_CurCostumeActiveLists.Count; x++)
            {
                if (m_CurCostumeActiveLists[x].gameObject.activeSelf && m_CurCostumeActiveLists[x].IsDestroy())
                {
                    m_CurCostumeActiveLists[x].gameObject.SetActive(false);
                    m_CurCostumeActiveLists.Remove(m_CurCostumeActiveLists[x]);
                    break;
                }
            }
        }

        /// <summary>
        /// Shows the rank badge with a pop: scale from 0 up to 2 over 0.3 s after a 0.01 s delay,
        /// then back to 1 over another 0.3 s, about 0.61 s in all.
        /// </summary>
        public void SetRankOn(int rank)
        {
            m_Rank.gameObject.SetActive(true);
            // Set_Rank skips the sprite update when the rank equals the cached one, but the badge
            // has already been switched on above.
            Set_Rank(rank);
            m_Rank.transform.localScale = Vector3.zero;
            float time = 0.3f;
            float delay = 0.01f;
            Tween rankTween = m_Rank.transform.DOScale(2f, time).SetEase(Ease.InOutQuart).SetDelay(delay);
            rankTween.OnComplete(() =>
            {
                m_Rank.transform.DOScale(1f, time).SetEase(Ease.InOutQuart);
            });
        }

        /// <summary>
        /// Marks this bar as the active turn. Every other player's HUD is switched off first, so
        /// only one bar is enlarged and running its gauge at a time. Then the bar background grows
        /// to 1.2 and the character and its pan grow to CHARICTER_SCALE_MAX.
        /// </summary>
        public void setOn()
        {
            List<CPlayer> Players = GameController.Instance.Players;

            for (int i = 0; i < Players.Count; ++i)
            {
                CPlayer ctrl = Players[i];

                if (null != ctrl.HudInstance && !ctrl.Equals(M_CPlayer))
                    ctrl.HudInstance.setOff();
            }

            m_MainBG.transform.DOScale(1.2f, 0.5f).SetEase(Ease.OutBack);
            M_CPlayer.transform.DOScale(GameSettingsData.GameSettings.CHARICTER_SCALE_MAX, 0.5f).SetEase(Ease.OutBack);
            M_CPlayer.m_CharPan.transform.DOScale(GameSettingsData.GameSettings.CHARICTER_SCALE_MAX, 0.5f).SetEase(Ease.OutBack);

            if (null != m_Fx_HighLight)
                m_Fx_HighLight.SetActive(true);

            isOn = true;
        }

        /// <summary>
        /// Binds a player to this bar. Assigning M_CPlayer also sets Player, which the level lookup
        /// just below needs. Background sprites are built from the team colour key; a key of k
        /// gives "k_character_rank_bg", "k_character_data_full", and so on.
        /// </summary>
        public void setIndex(int idx, CPlayer player)
        {
            M_CPlayer = player;
            string keyTag = player.TeamColorKey;

            m_RankBG.spriteName = string.Format("{0}_character_rank_bg", keyTag);
            m_MainBG.spriteName = string.Format("{0}_character_data_full", keyTag);
            m_IconBG.spriteName = string.Format("{0}_character_back", keyTag);
            m_LevelBG.spriteName = string.Format("{0}_character_levelbg", keyTag);

            m_PlayerName.text = player.name;
            m_Level.text = SingletonGO<AppMGR>.Instance.GetNetPlayerInfoById(Player.UID).CharLevel.ToString();

            if (m_Grade != null)
            {
                string charGrade = SingletonGO<TableMGR>.Instance.CharacterGradeConverter(m_CPlayer.m_Grade);
                m_Grade.spriteName = "grade_" + charGrade.ToLower();
            }

            PlayerIdx = idx;
            // Moves the bar to its parent's origin, so the slot object it is placed under decides
            // where it shows.
            this.transform.localPosition = Vector3.zero;

            SetTeam(SingletonGO<TeamMGR>.Instance.WhatTeam(m_CPlayer));
        }

        public void SetHudName(string name)
        {
            if (m_HeroNameLabel != null)
                m_HeroNameLabel.text = name;
        }

        /// <summary>
        /// A negative star count shows the grade sprite and hides the stars. Otherwise the stars
        /// show instead; 3 gives "icon_grade_star3".
        /// </summary>
        public void SetHudHeroStar(int star)
        {
            if (star < 0)
            {
                if (m_Grade != null)
                {
                    m_Grade.gameObject.SetActive(true);
                }
                if (m_Star != null)
                {
                    m_Star.gameObject.SetActive(false);
                }
            }
            else
            {
                if (m_Grade != null)
                {
                    m_Grade.gameObject.SetActive(false);
                }
                if (m_Star != null)
                {
                    m_Star.gameObject.SetActive(true);
                    m_Star.spriteName = "icon_grade_star" + star.ToString();
                }
            }
        }

        /// <summary>
        /// Spawns a warning pop-up with no parent. It is passed the player's own mission entry
        /// whose Index matches the given condition; List.Find gives null if no entry matches.
        /// </summary>
        public void EnermyClearMissionWarning(CPlayer _p, CClearConditionInfo _mission)
        {
            GameObject pop = ComUtils.AssetBundles.InstantiateGameUI("UI_EventWarning", null);
            if (pop != null)
            {
                UI_EventWarning evt_warning = pop.GetComponent<UI_EventWarning>();
                if (evt_warning != null)
                    evt_warning.Init(UI_EventWarning.eWarningType.Mission_Fail,
                                     _p,
                                     _p.MissionInfo.Find(_item => _item.Index == _mission.Index)
                                    );
            }
        }

        /// <summary>
        /// Reverses setOn: stops the gauge via isOn, shrinks the background to 1, and shrinks the
        /// character and its pan to CHARICTER_SCALE_MIN. Bankrupt players are left at their current
        /// scale.
        /// </summary>
        public void setOff()
        {
            isOn = false;
            if (this.gameObject == null) return;

            m_MainBG.transform.DOScale(1f, 0.5f).SetEase(Ease.OutBack);

            if (m_CPlayer != null
                && m_CPlayer.IsBankrupted == false)
            {
                M_CPlayer.transform.DOScale(GameSettingsData.GameSettings.CHARICTER_SCALE_MIN, 0.5f).SetEase(Ease.OutBack);
                if (m_CPlayer.m_CharPan != null)
                    M_CPlayer.m_CharPan.transform.DOScale(GameSettingsData.GameSettings.CHARICTER_SCALE_MIN, 0.5f).SetEase(Ease.OutBack);
            }

            if (null != m_Fx_HighLight)
                m_Fx_HighLight.SetActive(false);
        }

        /// <summary>
        /// Shows the OUT mark and sends money to 0. Set_Money then runs the usual decrease
        /// animation when the value differs and the bar is active.
        /// </summary>
        public void SetBankruptcy()
        {
            m_OUT.gameObject.SetActive(true);
            Set_Money(0);
        }

        /// <summary>
        /// Rank is 0-based: 0..3 map to the 1st..4th sprites and text strings. Any other value of 0
        /// or more is cached but leaves the sprite and text as they were. Example: rank 1 with team
        /// key k gives sprite "2nd_k".
        /// </summary>
        public void Set_Rank(int _Rank)
        {
            if (_Rank < 0) return;

            if (m_nRank == _Rank) return;

            string keyTag = m_CPlayer.TeamColorKey;

            m_nRank = _Rank;
            // The rank text label is looked up under the rank sprite on first use when the
            // inspector left it empty.
            if (m_RankTxt == null)
            {
                m_RankTxt = ComUtils.GetComponentInChildren<UILabel>(m_Rank.gameObject, "Label(Rank)");
            }

            switch (_Rank)
            {
                case 0:
                    m_Rank.spriteName = "1st_" + keyTag;
                    m_RankTxt.text = SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 109);
                    break;
                case 1:
                    m_Rank.spriteName = "2nd_" + keyTag;
                    m_RankTxt.text = SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 110);
                    break;
                case 2:
                    m_Rank.spriteName = "3rd_" + keyTag;
                    m_RankTxt.text = SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 111);
                    break;
                case 3:
                    m_Rank.spriteName = "4th_" + keyTag;
                    m_RankTxt.text = SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 112);
                    break;
            }

            if (m_Rank.gameObject.activeInHierarchy == false)
                m_Rank.gameObject.SetActive(true);

            // Resizes the widget to the native size of the newly chosen sprite.
            m_Rank.MakePixelPerfect();
        }

        public int GetRank()
        {
            return m_nRank;
        }
        /// <summary>
        /// Applies server room data directly: it updates the player's money, the stored values and
        /// both labels, without starting the change animation. Because Money is overwritten here, a
        /// later Set_Money with the same value does nothing. A null player is ignored.
        /// </summary>
        public void Refresh(CPlayer player, ResponseGameRoomInfo.UserData userData)
        {
            if (player == null)
            {
                return;
            }
            player.SetMoney(userData.Money);

            Money = userData.Money;

            m_Money.text = SingletonGO<GuiMGR>.Instance.numberToStr(Money);

            TotalMoney = player.TotalAssets;
            m_TotalMoney.text = SingletonGO<GuiMGR>.Instance.numberToStr(TotalMoney);
        }

        /// <summary>
        /// Records the direction of change, stores the new value, updates the label and, if the bar
        /// is active, starts the change animation on CoroutineManager. Example: Money 1000 →
        /// Set_Money(1500) gives dirtyMoney = +1. Passing the current value does nothing.
        /// </summary>
        public void Set_Money(long _money)
        {
            if (_money != Money)
            {
                if (_money > Money)
                {
                    dirtyMoney = 1;
                }
                else if (_money < Money)
                {
                    dirtyMoney = -1;
                }
                else
                {
                    dirtyMoney = 0;
                }

                Money = _money;

                m_Money.text = SingletonGO<GuiMGR>.Instance.numberToStr(Money);

                if (base.gameObject.activeSelf)
                {
                    CoroutineManager.Instance.StartCoroutine(coChangeMoney(_money));
                }
            }
        }

        /// <summary>
        /// Resets both current and total money to one value and writes the labels directly, with no
        /// direction flag and no animation.
        /// </summary>
        public void Set(long money)
        {
            Money = money;
            TotalMoney = money;

            m_Money.text = SingletonGO<GuiMGR>.Instance.numberToStr(Money);
            m_TotalMoney.text = SingletonGO<GuiMGR>.Instance.numberToStr(TotalMoney);

        }

        /// <summary>
        /// Updates total assets only when the value changes; there is no animation.
        /// </summary>
        public void Set_TotalMoney(long _money)
        {
            if (_money != TotalMoney)
            {
                TotalMoney = _money;
                m_TotalMoney.text = SingletonGO<GuiMGR>.Instance.numberToStr(TotalMoney);
            }
        }
        /// <summary>
        /// Here an increase pairs with the pinkish colour and the increase arrow. UpdateMoneyUpDown
        /// uses the same mapping for the same direction.
        /// </summary>
        private void Set_MoneyUpDown(long _money)
        {
            m_GoMoneyChange.SetActive(true);

            if (_money > Money)
            {
                m_MoneyChange.color = new Color(1, 58f / 255f, 176f / 255f);
                m_MoneyUpDown.spriteName = "arrow_increase";
            }
            else if (_money < Money)
            {
                m_MoneyChange.color = new Color(58f / 255f, 165f / 255f, 1);
                m_MoneyUpDown.spriteName = "arrow_decrease";
            }
            else
            {
                m_GoMoneyChange.SetActive(false);
                m_GoMoney.SetActive(true);
                dirtyMoney = 0;
            }
        }

        /// <summary>
        /// The coroutine does all its work before its single yield: it swaps the plain money view
        /// for the change view, sets the text, and hands the counting animation to a DOTween tween
        /// that runs on after the coroutine has ended.
        /// </summary>
        private IEnumerator coChangeMoney(long _money, bool bStart = false)
        {
            // Colours and arrow come from dirtyMoney, which Set_Money sets before starting this
            // coroutine. A value of +1 (money went up) picks the "arrow_increase" sprite and the
            // pinkish colour, and -1 picks the opposite. That matches the pairing in
            // Set_MoneyUpDown.
            UpdateMoneyUpDown();

            // Negative targets are clamped to 0 before display and before being stored as
            // ChangeMoney.
            if(_money < 0)
            {
                _money = 0;
            }

            m_MoneyChangeTotal.gameObject.SetActive(false);
            m_GoMoney.SetActive(false);
            m_GoMoneyChange.SetActive(true);



            // ChangeMoney holds the previous target, so this is the step size. Example: previous
            // 1000, new 1500 gives temp 500 and the label shows "500". A fall from 1500 to 1000
            // also shows 500, and the arrow carries the sign.
            long temp = (int)_money - (int)ChangeMoney;
            ChangeMoney = _money;
            m_MoneyChange.text = SingletonGO<GuiMGR>.Instance.numberToStr(Mathf.Abs((int)temp));

            m_MoneyChange.gameObject.SetActive(true);
            m_MoneyUpDown.gameObject.SetActive(true);

            // Kills a tween still running, so only one tween writes MoneyTweenValue and toggles
            // the views at a time.
            if (moneyChangeTween != null && moneyChangeTween.IsPlaying())
            {
                moneyChangeTween.Kill();
            }

            // Counts MoneyTweenValue from its current value toward the target over 1 s with
            // OutQuart easing. Each update rewrites the change label while it is visible,
            // replacing the step text set above with the running value.
            moneyChangeTween = (DOTween.To(() => { return MoneyTweenValue; },
                                          (long setMoney) =>
                                          {
                                              MoneyTweenValue = setMoney;
                                          },
                                          _money, 1.0f).SetEase(Ease.OutQuart).OnUpdate(() =>
                                          {
                                              if (m_GoMoneyChange.activeInHierarchy == true)
                                                  m_MoneyChange.text = SingletonGO<GuiMGR>.Instance.numberToStr(MoneyTweenValue);
                                          }).OnComplete(() =>
                                          {
                                              // On finish it shows the final target, returns to
                                              // the plain money view and clears the direction
                                              // flag, ready for the next change.
                                              m_MoneyChange.text = SingletonGO<GuiMGR>.Instance.numberToStr(_money);

                                              m_GoMoneyChange.SetActive(false);
                                              m_GoMoney.SetActive(true);

                                              dirtyMoney = 0;
                                          }));

            yield return null;
        }

        /// <summary>
        /// Maps dirtyMoney to the arrow and colour. 0 means no change to show, so the plain money
        /// view is restored.
        /// </summary>
        private void UpdateMoneyUpDown()
        {
            if (dirtyMoney == 1)
            {
                m_MoneyChange.color = new Color(1, 58f / 255f, 176f / 255f);
                m_MoneyUpDown.spriteName = "arrow_increase";
            }
            else if (dirtyMoney == -1)
            {
                m_MoneyChange.color = new Color(58f / 255f, 165f / 255f, 1);
                m_MoneyUpDown.spriteName = "arrow_decrease";
            }
            else
            {
                m_GoMoneyChange.SetActive(false);
                m_GoMoney.SetActive(true);
            }
        }

        /// <summary>
        /// Null or empty asset names are ignored, so the current icon stays.
        /// </summary>
        public void SetChangeIconHero(string assetName)
        {
            if (!string.IsNullOrEmpty(assetName) == true)
            {
                m_Icon.mainTexture = ComUtils.AssetBundles.GetCharacterIcon(assetName);
            }
        }

        /// <summary>
        /// Restores the player's normal bar icon after a hero icon was shown.
        /// </summary>
        public void SetChangeIconOrigin()
        {
            SetChangeIconHero(m_CPlayer.m_PlayerBarIconName);
        }

        /// <summary>
        /// Team 1 shows the blue tag, team 2 the marble tag, and any other value hides both. The
        /// value is also stored in TeamSet.
        /// </summary>
        public void SetTeam(int team)
        {
            TeamSet = team;
            if (team == 1)
            {
                m_Team.spriteName = "img_blue_bg";
                m_TeamLabel.spriteName = "img_blue";

                m_Team.gameObject.SetActive(true);
                m_TeamLabel.gameObject.SetActive(true);
            }
            else if (team == 2)
            {
                m_Team.spriteName = "img_marble_bg";
                m_TeamLabel.spriteName = "img_marble";

                m_Team.gameObject.SetActive(true);
                m_TeamLabel.gameObject.SetActive(true);
            }
            else
            {
                m_Team.gameObject.SetActive(false);
                m_TeamLabel.gameObject.SetActive(false);
            }

            m_TeamLabel.MakePixelPerfect();
        }

        /// <summary>
        /// Shows nothing when emoticons are blocked game-wide, when this bar is inactive, or when
        /// the player is bankrupt.
        /// </summary>
        public void ShowEmoticon(int emoticonIndex, string message)
        {
            if (GameController.Instance.IsEmoticonBlocked)
            {
                return;
            }
            if (this.gameObject.activeSelf == false || m_CPlayer.IsBankrupted == true)
            {
                return;
            }

            string emoticonname = "EmoticonNew";

            // The emoticon prefab is loaded and parented under Emoticon once, on first use, and
            // the controller is cached. If loading fails, every call returns silently until a load
            // succeeds.
            if (EmoticonControllerNew == null && Emoticon != null)
            {
                string path = Utility.CombinePath(Global.AssetBundlePathes.Ui_Prefab, emoticonname);

                GameObject obj = UnityHelper.AssetBundles.AssetBundleManagerExtensions.LoadAndInstantiate(path, emoticonname, Emoticon.transform, true);
                if (obj != null)
                {
                    EmoticonControllerNew = obj.GetComponent<GameUI_EmoticonNew>();
                }
            }

            if (EmoticonControllerNew == null)
            {
                return;
            }

            EmoticonControllerNew.Show(emoticonIndex, m_CPlayer.Index, message);
        }

        /// <summary>
        /// Restarts the turn timer with a new limit in seconds. A negative limit also requests a
        /// gauge reset, after which Update shows it empty.
        /// </summary>
        public void SetGageTime(int _time)
        {
            fGaugeLimitTime = _time;
            fGaugeTime = 0;

            if (_time < 0)
            {
                bReset = true;
            }
        }

        /// <summary>
        /// Arms this bar for selection and shows its arrow. A bar with no player stays
        /// unselectable.
        /// </summary>
        public void EnableTouch()
        {
            if (m_CPlayer != null)
            {
                IsSelectable = true;
                if (null != m_Fx_SelectArrow)
                    m_Fx_SelectArrow.SetActive(true);
            }
        }

        public void DisableTouchPlayerBars()
        {
            IsSelectable = false;

            if (null != m_Fx_SelectArrow)
                m_Fx_SelectArrow.SetActive(false);
        }

        public void SelectPlayer()
        {
        }


        /// <summary>
        /// Runs on CoroutineManager rather than this component. Nothing is shown when the bar is
        /// inactive.
        /// </summary>
        public void ShowOoPartPop(int grade, string iconName, string oopartsName, string condition, string action)
        {
            if (this.gameObject.activeSelf)
            {
                CoroutineManager.Instance.StartCoroutine(coShowOoparts(grade, iconName, oopartsName, condition, action));
            }
        }

        /// <summary>
        /// Takes the first hidden pop-up from the pool of three. When all three are busy, no new
        /// pop-up appears and the visible ones are just restacked.
        /// </summary>
        private IEnumerator coShowOoparts(int grade, string iconName, string oopartsName, string condition, string action)
        {
            GameUI_Oopart_Pop pool = null;

            if (m_ActiveOoparts != null && m_ActiveOoparts.Count > 0)
            {
                for (int i = 0; i < m_ActiveOoparts.Count; i++)
                {
                    if (m_ActiveOoparts[i].gameObject.activeSelf == false)
                    {
                        pool = m_ActiveOoparts[i];

                        pool.transform.localScale = Vector3.one;
                        m_CurActiveLists.Add(pool);
                        // Showing a pop-up hides the hero skill panel, if it is visible, for 1.5
                        // s, the same time this pop-up lives.
                        CoroutineManager.Instance.StartCoroutine(coHideHeroSkillInfo());

                        pool.gameObject.SetActive(true);
                        pool.Init(grade, iconName, oopartsName, condition, action, true);

                        // Update retires the pop-up once IsDestroy reports true; this sets its
                        // destroy time 1.5 s ahead.
                        pool.m_DestroyTime = Time.time + 1.5f;
                        if (Player.IsUserPlayer == true)
                            Config.GetVibrate();
                        break;
                    }
                }
            }

            // Restacks the visible pop-ups 115 units apart in list order, downward when
            // m_IsAniDown is set. The third visible one sits at y = -230 or +230.
            int count = 0;
            for (int i = 0; i < m_CurActiveLists.Count; i++)
            {
                GameUI_Oopart_Pop item = m_CurActiveLists[i];
                if (item != null && item.gameObject.activeSelf == true)
                {
                    if (item.m_IsAniDown)
                    {
                        m_CurActiveLists[i].transform.localPosition = new Vector3(0, -115 * count, 0);
                    }
                    else
                    {
                        m_CurActiveLists[i].transform.localPosition = new Vector3(0, 115 * count, 0);
                    }
                    
                    count++;
                }
            }

            yield return null;
        }



        public void ShowCostumePop(int grade, string iconName, string costumeName, string condition, string action)
        {
            if (this.gameObject.activeSelf)
            {
                CoroutineManager.Instance.StartCoroutine(coShowCostume(grade, iconName, costumeName, condition, action));
            }
        }
        /// <summary>
        /// Costume counterpart of coShowOoparts: same three-slot pool, 1.5 s lifetime, skill-panel
        /// hiding and 115-unit stacking, on the costume lists.
        /// </summary>
        private IEnumerator coShowCostume(int grade, string iconName, string costumeName, string condition, string action)
        {
            GameUI_Costume_Pop pool = null;

            if (m_ActiveCostume != null && m_ActiveCostume.Count > 0)
            {
                for (int i = 0; i < m_ActiveCostume.Count; i++)
                {
                    if (m_ActiveCostume[i].gameObject.activeSelf == false)
                    {
                        pool = m_ActiveCostume[i];

                        pool.transform.localScale = Vector3.one;
                        m_CurCostumeActiveLists.Add(pool);
                        CoroutineManager.Instance.StartCoroutine(coHideHeroSkillInfo());

                        pool.gameObject.SetActive(true);
                        pool.Init(grade, iconName, costumeName, condition, action, true);

                        pool.m_DestroyTime = Time.time + 1.5f;
                        if (Player.IsUserPlayer == true)
                            Config.GetVibrate();
                        break;
                    }
                }
            }

            int count = 0;
            for (int i = 0; i < m_CurCostumeActiveLists.Count; i++)
            {
                GameUI_Costume_Pop item = m_CurCostumeActiveLists[i];
                if (item != null && item.gameObject.activeSelf == true)
                {
                    if (item.m_IsAniDown)
                    {
                        m_CurCostumeActiveLists[i].transform.localPosition = new Vector3(0, -115 * count, 0);
                    }
                    else
                    {
                        m_CurCostumeActiveLists[i].transform.localPosition = new Vector3(0, 115 * count, 0);
                    }
                    count++;
                }
            }

            yield return null;
        }

        /// <summary>
        /// Does nothing if the skill panel is already hidden. Otherwise it hides the panel and
        /// shows it again after the delay, even if something else hid it in the meantime.
        /// </summary>
        private IEnumerator coHideHeroSkillInfo(float delay = 1.5f)
        {
            if (m_HeroSkillInfo.activeSelf == false)
                yield break;

            m_HeroSkillInfo.SetActive(false);

            yield return new WaitForSeconds(delay);

            m_HeroSkillInfo.SetActive(true);
        }


        /// <summary>
        /// Picks the pop-up side from digits in the parent object's name, checked in the order 1,
        /// 2, 3, 4, so a name holding both "1" and "2" counts as 1. Slots 1 and 3 get left-side
        /// pop-ups and 2 and 4 right-side ones, and three of them are made hidden under
        /// m_OopartRoot.
        /// </summary>
        private void CreateOopartsList()
        {
            int i = 0;
            string uiname = string.Empty;
            if (transform.parent != null)
            {
                if (transform.parent.gameObject.name.Contains("1"))
                {
                    i = 1;
                }
                else if (transform.parent.gameObject.name.Contains("2"))
                {
                    i = 2;
                }
                else if (transform.parent.gameObject.name.Contains("3"))
                {
                    i = 3;
                }
                else if (transform.parent.gameObject.name.Contains("4"))
                {
                    i = 4;
                }
            }

            if (i == 1)
            {
                uiname = "UI_Oopart_Left";
            }
            else if (i == 2)
            {
                uiname = "UI_Oopart_Right";
            }
            else if (i == 3)
            {
                uiname = "UI_Oopart_Left";
            }
            else if (i == 4)
            {
                uiname = "UI_Oopart_Right";
            }

            GameObject pop;
            for (int j = 0; j < 3; j++)
            {
                pop = ComUtils.AssetBundles.InstantiateGameUI(uiname, m_OopartRoot.transform);
                pop.SetActive(false);
                m_ActiveOoparts.Add(pop.GetComponent<GameUI_Oopart_Pop>());
            }
        }


        /// <summary>
        /// Same parent-name side rule as CreateOopartsList, building three hidden costume pop-ups
        /// under m_CostumeRoot.
        /// </summary>
        private void CreateCostumeList()
        {
            int i = 0;
            string uiname = string.Empty;
            if (transform.parent != null)
            {
                if (transform.parent.gameObject.name.Contains("1"))
                {
                    i = 1;
                }
                else if (transform.parent.gameObject.name.Contains("2"))
                {
                    i = 2;
                }
                else if (transform.parent.gameObject.name.Contains("3"))
                {
                    i = 3;
                }
                else if (transform.parent.gameObject.name.Contains("4"))
                {
                    i = 4;
                }
            }

            if (i == 1)
            {
                uiname = "UI_Costume_Left";
            }
            else if (i == 2)
            {
                uiname = "UI_Costume_Right";
            }
            else if (i == 3)
            {
                uiname = "UI_Costume_Left";
            }
            else if (i == 4)
            {
                uiname = "UI_Costume_Right";
            }

            GameObject pop;
            for (int j = 0; j < 3; j++)
            {
                pop = ComUtils.AssetBundles.InstantiateGameUI(uiname, m_CostumeRoot.transform);
                pop.SetActive(false);
                m_ActiveCostume.Add(pop.GetComponent<GameUI_Costume_Pop>());
            }
        }

        /// <summary>
        /// Fills the skill panel from the hero's first listed skill: the condition text plus the
        /// active-skill text, the second shown in a cyan NGUI colour tag. A skill index with no
        /// table entry shows a fallback string in red. The panel is shown even when the hero lookup
        /// fails, so its contents are then left as they were.
        /// </summary>
        public void ShowHeroSkillInfoPop(int heroIdx)
        {
            if(m_HeroSkillInfo == null)
            {
                return;
            }
            string skill_desc = string.Empty;
            string skill_text = string.Empty;

            CCharHeroInfo charheroinfo = SingletonGO<TableMGR>.Instance.GetCharHeroInfoByIdx(heroIdx, true);
            if (charheroinfo != null)
            {
                //skill
                if (charheroinfo.Skill != null && charheroinfo.Skill.Length > 0)
                {
                    int skill_idx = charheroinfo.Skill[0];
                    CCharHeroSkillInfo charheroskillinfo = SingletonGO<TableMGR>.Instance.GetCharHeroSkillInfoBySkillIdx(skill_idx);
                    if (charheroskillinfo != null)
                    {
                        skill_desc = SingletonGO<StrMGR>.Instance.GetString(charheroskillinfo.ConditionStrIdx);
                        skill_text = ComUtils.GetHeroSkillText_Active(charheroskillinfo);

                        m_HeroSkillInfoLabel.text = string.Format("{0}\n[4EF9E4FF]{1}[-]", skill_desc, skill_text);
                    }
                    else
                    {
                        string txt = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 176);
                        m_HeroSkillInfoLabel.text = string.Format("[FF0000FF]{0}[-]", txt);
                    }
                }



                CResCharHeroInfo resCharheroinfo = SingletonGO<TableMGR>.Instance.GetResCharHeroByIdx(charheroinfo.charResIdx);
                if (resCharheroinfo != null)
                {
                    // Skill icons are looked up by the resource's sprite name plus "_n".
                    string iconKey = string.Format("{0}_n", resCharheroinfo.SkillIconSpriteName);
                    
                    m_HeroSkillIcon.mainTexture = ComUtils.AssetBundles.GetSkillIcon<Texture>(iconKey);
                }

                m_HeroStar.spriteName = string.Format("img_heroskill_star_{0}", charheroinfo.Stars);
            }

            m_HeroSkillInfo.SetActive(true);
        }

        /// <summary>
        /// In Story mode the skill panel is never hidden here.
        /// </summary>
        public void HideHeroSkillInfoPop()
        {
            if(m_HeroSkillInfo != null && GameController.Instance.Mode != GameController.GameMode.Story)
            {
                m_HeroSkillInfo.SetActive(false);
            }
        }

        public void ShowPlayerInfoClick()
        {
            // Taps open the info pop-up only outside Story mode and only when the select arrow is
            // off, so a tap during target selection does not open it.
            if (m_Fx_SelectArrow.activeSelf
                || GameController.Instance.Mode == GameController.GameMode.Story)
                return;

            CNetPlayerInfo info = SingletonGO<AppMGR>.Instance.GetNetPlayerInfoById(Player.UID);
            playerInfoController = (MainUI_PlayerInfo)InGamePoolManager.SpawnUI(Global.AssetBundlePathes.Ui_Prefab_Game, "panel(main_ui_player_info_popup)", true);
            // Spawns the info panel from the in-game UI pool and fills it from the player's
            // network info.
            playerInfoController.Init(info, 50);
        }

        /// <summary>
        /// The blocker widget is toggled only when its state differs. IsInputBlocked is updated
        /// even when no blocker is assigned.
        /// </summary>
        public void SetInputBlocked(bool value)
        {
            if(blocker != null)
            {
                if(blocker.gameObject.activeSelf != value)
                    blocker.gameObject.SetActive(value);
            }

            IsInputBlocked = value;
        }

        public bool IsInputBlocked
        {
            get
            {
                return isInputBlocked;
            }

            private set
            {
                isInputBlocked = value;
            }
        }
    }
}
