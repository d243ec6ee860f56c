/*
 * Drives a hero skill button on the dice panel. Init loads the hero's icon, stars and level from
 * the tables and then applies a state. SetState switches the cogwheel, summon root, effects and
 * colors for that state. READY registers this button as the panel's selected hero skill, and the
 * usable and limited states clear that field only while it points at this button. A nested
 * DiceCritical helper shows the critical rate and fades it with an alpha tween whose direction is
 * reversed on each finish. Awake makes sure the helper exists, and Start initializes it with the
 * panel's ease time.
 */
using System;
using UnityEngine;
using DG.Tweening;

namespace dalmeTra.BlueMarbleM.Client.UI
{
    public sealed class ItemUI_HeroSkillBtn : MonoBehaviour
    {
        [Space(16)]
        [SerializeField]
        GameUI_DiceButton uiDicePanel;
        [Space(16)]
        [SerializeField]
        DiceCritical diceCritical;
        [Space(16)]
        [SerializeField]
        GameObject acquireHeroSprite;
        [SerializeField]
        DOTweenAnimation tweenAnimation;

        public DataUI_HeroSkill data;

        public GameObject rootObj_Hero;
        public UISprite icon_Hero;
        public UISprite stars;
        public UILabel level;

        public GameObject rootObj_Summon;

        #region Manages UI : Slot did not active at this turn
        public TweenAlpha readyTween;
        public Transform cogwheel;
        public DOTweenAnimation wheelAni;
        public GameObject fxActive;
        public GameObject ArrowObject = null;
        #endregion

        public UISprite blinkText;
        public UISprite text_highlight;

        public GameObject NotUseObj;

        /// <summary>
        /// The states hold 0 to 5 in order, and READY is fixed at 99. EMPTY has no case in SetState
        /// and only resets the colors.
        /// </summary>
        public enum SKILLSTATE
        {
            USED, USABLE, ACTIVE, TEMPDISABLE, HERO_STATE_LIMITED_AT_THIS_TURN, EMPTY, READY = 99
        }
        private SKILLSTATE state = SKILLSTATE.USABLE;


        public SKILLSTATE State { get { return state; } }


        /// <summary>
        /// This property is write-only. Pausing can stop the tween partway through a scale change,
        /// so the hero root is put back to unit scale.
        /// </summary>
        public bool EnableTip
        {
            set
            {
                if (tweenAnimation != null)
                {
                    if (value)
                        tweenAnimation.DORestart();
                    else
                    {
                        tweenAnimation.DOPause();
                        rootObj_Hero.transform.SetLocalScale(Vector3.one);
                    }
                }
            }
        }


        Action<ItemUI_HeroSkillBtn> onPressCallback;
        Action<ItemUI_HeroSkillBtn> onClickCallback;
        Action<ItemUI_HeroSkillBtn> onReleaseCallback;

        /// <summary>
        /// Hides the button and clears its data, so IsEmpty reports true until Init is given data
        /// again.
        /// </summary>
        public void Reset()
        {
            data                =   null;

            if (acquireHeroSprite != null)
                acquireHeroSprite.SetActive(false);

            gameObject.SetActive(false);
        }


        public bool IsEmpty()
        {
            return data == null;
        }

        public void Init(DataUI_HeroSkill data, Action<ItemUI_HeroSkillBtn> onPressCallback = null, Action<ItemUI_HeroSkillBtn> onClickCallback = null, Action<ItemUI_HeroSkillBtn> onReleaseCallback = null, SKILLSTATE state = SKILLSTATE.USABLE)
        {
            this.onPressCallback    =   onPressCallback;
            this.onClickCallback    =   onClickCallback;
            this.onReleaseCallback  =   onReleaseCallback;

            if (data != null)
            {
                // As in the slot item, the visuals redraw only when the hero index changes, while
                // callbacks and state are applied on every call.
                if (this.data == null || (this.data.m_HeroIdx != data.m_HeroIdx))
                {
                    this.data   =   data;

                    int         heroIdx         =   data.m_HeroIdx;

                    if(acquireHeroSprite != null)
                        acquireHeroSprite.SetActive(this.data.AcquireHero);

                    CCharHeroInfo       heroInfo        =   SingletonGO<TableMGR>.Instance.GetCharHeroInfoByIdx(heroIdx, true);
                    if (heroInfo != null)
                    {
                        CResCharHeroInfo    heroRes     =   SingletonGO<TableMGR>.Instance.GetResCharHeroByIdx(heroInfo.charResIdx);

                        // Unlike the slot item, this uses the icon as an atlas sprite name with no
                        // suffix.
                        icon_Hero.spriteName   =   heroRes != null ? heroRes.SkillIconSpriteName : string.Empty;
                        stars.spriteName       =   (stars != null) ? string.Format("img_heroskill_star_{0}", heroInfo.Stars) : string.Empty;
                        level.text             =   string.Format("Lv.{0}", data.m_HeroLevel);
                    }
                    else
                    {
                        icon_Hero.spriteName    =   string.Empty;
                        stars.spriteName        =   string.Empty;
                    }

                    rootObj_Hero.SetActive(heroInfo != null);
                }

                switch (AppSettings.Instance.CurrentLanguage)
                    {
                        case AppSettings.eSupportLanguage.kr:
                            break;
                        case AppSettings.eSupportLanguage.en :
                            break;
                        case AppSettings.eSupportLanguage.jp :
                            break;
                        case AppSettings.eSupportLanguage.cht :
                            break; 
                        case AppSettings.eSupportLanguage.chs :
                            break;
                        case AppSettings.eSupportLanguage.max :
                            break;
                        default :
                            break;
                    }

            }

            // The state is applied even for null data, and leaving the parameter out resets the
            // button to USABLE.
            SetState(state);
        }

        /// <summary>
        /// Replaces only the callbacks, leaving data and state untouched.
        /// </summary>
        public void SetEvent(Action<ItemUI_HeroSkillBtn> onPressCallback = null, Action<ItemUI_HeroSkillBtn> onClickCallback = null, Action<ItemUI_HeroSkillBtn> onReleaseCallback = null)
        {
            this.onPressCallback = onPressCallback;
            this.onClickCallback = onClickCallback;
            this.onReleaseCallback = onReleaseCallback;
        }

        public void SetState(SKILLSTATE state)
        {
            this.state = state;

            // USED hides the whole button and returns early; HERO_STATE_LIMITED_AT_THIS_TURN is
            // handled by the switch below.
            bool enable = state != SKILLSTATE.USED;

            // Checking activeSelf first avoids a needless SetActive call.
            if (gameObject.activeSelf != enable)
                gameObject.SetActive(enable);

            if (state == SKILLSTATE.USED)
                return;

            // Colors go back to white first so the gray set by the limited state does not carry
            // over into another state.
            icon_Hero.color = Color.white;
            stars.color = Color.white;
            level.color = Color.white;

            switch (state)
            {
                case SKILLSTATE.READY:
                    SetStateReady();
                    break;
                case SKILLSTATE.ACTIVE:
                    SetStateActive();
                    break;
                // TEMPDISABLE is drawn exactly like USABLE.
                case SKILLSTATE.USABLE:
                case SKILLSTATE.TEMPDISABLE:
                    SetStateUsable();
                    break;
                case SKILLSTATE.HERO_STATE_LIMITED_AT_THIS_TURN:
                    SetStateHeroStateLimitedAtThisTurn();
                    break;
            }
        }

        public void OnPressItem()
        {
            if (onPressCallback != null)
                onPressCallback(this);
        }

        public void OnClickItem()
        {
            if (onClickCallback != null)
                onClickCallback(this);
        }

        public void OnReleaseItem()
        {
            if (onReleaseCallback != null)
                onReleaseCallback(this);
        }



        [Serializable]
        public sealed class DiceCritical
        {
            [SerializeField]
            private ItemUI_HeroSkillBtn uiHeroSkillButton;

            [Space(16)]
            [SerializeField]
            private UIWidget uiWidgetDiceCritical;

            [SerializeField]
            private GameUI_DisplayDiceCritical uiDisplayDiceCritical;

            private ItemUI_HeroSkillBtn UiHeroSkillButton { get { return uiHeroSkillButton; } }

            public UIWidget UiWidgetDiceCritical { get { return uiWidgetDiceCritical; } }

            /// <summary>
            /// Fetches the component on each access and returns null when the widget is unassigned.
            /// The methods below that dereference it need the widget and its TweenAlpha in place.
            /// </summary>
            public TweenAlpha TweenAlpha { get { return uiWidgetDiceCritical == null ? null : uiWidgetDiceCritical.GetComponent<TweenAlpha>(); } }

            public float TweenAlphaDuration
            {
                get
                {
                    return (TweenAlpha == null) ? 0.0f : TweenAlpha.duration;
                }

                set
                {
                    if (TweenAlpha != null)
                        TweenAlpha.duration = value;
                }
            }

            public GameUI_DisplayDiceCritical UiDisplayDiceCritical { get { return uiDisplayDiceCritical; } }

            public bool UiDisplayDiceCriticalActiveSelf
            {
                get
                {
                    return uiDisplayDiceCritical == null ? false : uiDisplayDiceCritical.gameObject.activeSelf;
                }
            }

            public bool UiDisplayDiceCriticalActiveInHierachy
            {
                get
                {
                    return uiDisplayDiceCritical == null ? false : uiDisplayDiceCritical.gameObject.activeInHierarchy;
                }
            }



            /// <summary>
            /// The parameterless constructor leaves the owner button null. Awake uses the other
            /// constructor when nothing was serialized.
            /// </summary>
            public DiceCritical() : this(null) { }
            public DiceCritical(ItemUI_HeroSkillBtn uiHeroSkillButton)
            {
                this.uiHeroSkillButton = uiHeroSkillButton;
            }

            /// <summary>
            /// Starts with the critical display faded out, and the result is always true.
            /// </summary>
            public bool Initialize()
            {
                this.SetActiveDisplayDiceCritical(false);

                return true;
            }

            public void SetCiritcalRate(int value)
            {
                if (uiDisplayDiceCritical != null)
                    uiDisplayDiceCritical.SetCriticalRate(value);
            }

            public void SetActiveAll(bool active)
            {
                SetActiveDisplayDiceCritical(active);
            }

            /// <summary>
            /// Visibility is carried only by the widget alpha, 1 or 0. The display object is set
            /// active in both cases, and nothing changes when the display is unassigned.
            /// </summary>
            public void SetActiveDisplayDiceCritical(bool active)
            {
                if (uiDisplayDiceCritical != null)
                {
                    if (uiWidgetDiceCritical != null)
                        uiWidgetDiceCritical.alpha = active ? 1.0f : 0.0f;

                    uiDisplayDiceCritical.gameObject.SetActive(true);
                }
            }

            /// <summary>
            /// Puts the fade back to run from 0 to 1 from its start, with the widget hidden, ready
            /// for SwitchFrontIcon to play it forward.
            /// </summary>
            public void ResetTween()
            {
                SetActiveDisplayDiceCritical(false);
                UiWidgetDiceCritical.alpha = 0.0f;

                TweenAlpha.from = 0.0f;
                TweenAlpha.to = 1.0f;
                TweenAlpha.ResetToBeginning();
            }

            /// <summary>
            /// Swapping from and to before rewinding turns each finished fade around. A 0 to 1 run
            /// becomes 1 to 0, and the next call makes it 0 to 1 again.
            /// </summary>
            public void SwitchTween()
            {
                var from = TweenAlpha.from;
                var to = TweenAlpha.to;

                TweenAlpha.from = to;
                TweenAlpha.to = from;

                TweenAlpha.ResetToBeginning();
            }

            /// <summary>
            /// Only the display reference is checked, so the widget may still be null.
            /// </summary>
            public bool Validate()
            {
                if (uiDisplayDiceCritical == null)
                    return false;

                return true;
            }
        }

        void Awake()
        {
            // The helper is created here only when serialization left the field null, and it is
            // given this button as owner.
            if (diceCritical == null)
                diceCritical = new DiceCritical(this);
        }

        void Start()
        {
            rootObj_Hero.transform.SetLocalScale(Vector3.one);


            if (diceCritical != null)
            {
                diceCritical.Initialize();

                if (uiDicePanel != null)
                    diceCritical.TweenAlphaDuration = uiDicePanel.EaseSeconds;
            }


            if (NotUseObj != null)
                NotUseObj.SetActive(false);
        }

        public void ShowDiceCriticalEffect()
        {
            // The rate is pushed before the fade starts, and with no data the display keeps its
            // previous rate.
            if (diceCritical != null && data != null)
                diceCritical.SetCiritcalRate(data.diceCriticalRate);

            this.SwitchFrontIcon();
        }

        public void HideDiceCriticalEffect()
        {
            if (diceCritical != null)
                diceCritical.ResetTween();
        }

        /// <summary>
        /// Reverses the fade so the next play runs the other way, as described at SwitchTween.
        /// </summary>
        public void OnFinishedTweenForDiceCritical()
        {
            if (diceCritical != null)
                diceCritical.SwitchTween();
        }

        public void SwitchFrontIcon()
        {
            // This relies on diceCritical being set, which Awake ensures.
            TweenAlpha tweenAlpha = diceCritical.TweenAlpha;

            if (tweenAlpha != null)
                tweenAlpha.PlayForward();
        }

        #region
        void SetStateReady()
        {
            // The cogwheel starts at zero scale with any spin killed and its rotation reset. It
            // then grows to full size over 0.4 seconds with an OutBack overshoot.
            cogwheel.localScale = Vector3.zero;

            if (wheelAni.tween != null && wheelAni.tween.IsPlaying())
                wheelAni.tween.Kill();

            cogwheel.localRotation = Quaternion.Euler(Vector3.zero);

            rootObj_Summon.SetActive(true);

            if (ArrowObject != null)
                ArrowObject.SetActive(true);

            cogwheel.DOScale(Vector3.one, 0.4f).SetEase(Ease.OutBack);
            readyTween.gameObject.SetActive(true);
            readyTween.PlayForward();
            fxActive.SetActive(false);

            // Marks this button as the panel's selected hero skill. ACTIVE keeps that mark, while
            // USABLE, TEMPDISABLE or the limited state clear it.
            uiDicePanel.uiSelectedHeroSkill = this;
        }

        void SetStateActive()
        {
            // ACTIVE shows the cogwheel at full size at once, without the grow animation READY
            // uses.
            cogwheel.localScale = Vector3.one;

            rootObj_Summon.SetActive(true);

            if (wheelAni.tween != null && !wheelAni.tween.IsPlaying())
                wheelAni.tween.PlayForward();

            readyTween.gameObject.SetActive(false);
            fxActive.SetActive(true);
        }

        void SetStateUsable()
        {
            // Restores the button scale, which the limited state sets to zero.
            this.gameObject.transform.localScale = Vector3.one;
            cogwheel.localScale = Vector3.zero;

            if (wheelAni.tween != null && wheelAni.tween.IsPlaying())
                wheelAni.tween.Kill();

            cogwheel.localRotation = Quaternion.Euler(Vector3.zero);

            fxActive.SetActive(false);
            rootObj_Summon.SetActive(false);

            if (ArrowObject != null)
                ArrowObject.SetActive(false);

            if (uiDicePanel.uiSelectedHeroSkill == this)
                uiDicePanel.uiSelectedHeroSkill = null;
        }

        void SetStateHeroStateLimitedAtThisTurn()
        {
            icon_Hero.color = Color.gray;
            stars.color = Color.gray;
            level.color = Color.gray;

            // Zero scale hides the button while its GameObject stays active, unlike USED, which
            // deactivates it.
            this.gameObject.transform.localScale = Vector3.zero;
            cogwheel.localScale = Vector3.zero;

            if (wheelAni.tween != null && wheelAni.tween.IsPlaying())
                wheelAni.tween.Kill();

            cogwheel.localRotation = Quaternion.Euler(Vector3.zero);

            fxActive.SetActive(false);
            rootObj_Summon.SetActive(false);

            if (ArrowObject != null)
                ArrowObject.SetActive(false);

            if (uiDicePanel.uiSelectedHeroSkill == this)
                uiDicePanel.uiSelectedHeroSkill = null;
        }
        #endregion
    }
}
