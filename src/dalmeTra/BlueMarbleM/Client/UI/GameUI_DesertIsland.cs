/*
 * Drives the desert island escape popup shown at turn start. Init copies the escape fee, the free
 * pass count and the dice parameters from the server response, then enables or disables the free
 * pass and pay buttons. The player can roll dice, use a free pass, or pay after a confirmation
 * popup. Each choice sends an action or dice request and returns the popup to the in-game pool,
 * except that a free pass click for a player who isn't a CNetPlayer only closes the popup. Auto
 * play and the back key both take the dice path.
 */
using UnityEngine;
using UnityHelper.Network;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using UnityHelper;

namespace dalmeTra.BlueMarbleM.Client.UI
{
    public sealed class GameUI_DesertIsland : GameUIPopupWithAuto
    {
        public UISprite BG;
        public UIButton        m_btnDice;               // 주사위 거리기 버튼
        public UILabel         m_lblDice;               // 주사위 거리기 버튼 text

        public UIButton        m_btnRadio;              // 무료통행권
        public UILabel         m_lblRadio;              // 무료통행권
        public UISprite m_RadioDisable;


        public UIButton        m_btnMoney;              // 비용
        public UILabel         m_lblMoney;              // 비용
        public UILabel         m_lblPrice;              // 비용
        public UISprite m_MoneyDisable;

        public UILabel         radiosDisableLabel;
        public UILabel         escapeDisableLabel;

        public GameObject escapeDisableRoot;

        #region 변수

        #region 멤버 변수

        private CPlayer m_Player;
        private CBlock m_Land;
        private int m_PassCardCount;
        private bool m_bHaveFreeCard;
        /// <summary>
        /// A value of -1 marks the fee as unavailable: the price label shows 0, the pay button
        /// shows the disabled overlay, and OnPayClick returns at once.
        /// </summary>
        private long m_moneyPay = -1;
        /// <summary>
        /// This event comes from the caller and is re-dispatched through GameClient under its own
        /// command after a dice roll or after a click with no free pass.
        /// </summary>
        private PacketEvent m_PacketEvent;
        /// <summary>
        /// The dice state, danger type and event state are copied from the response and passed
        /// unchanged to the manual dice roll request.
        /// </summary>
        private int diceState;
        private int diceDangerType = 1;
        private int diceEventState;

        /// <summary>
        /// This holds the open fee confirmation popup, if any; OnDiceClick cancels it, and both
        /// popup callbacks reset the field to null.
        /// </summary>
        private UI_CommonPopup commonPopUp;

        #endregion

        #endregion


        void Start()
        {
            this.AllowBackKey = true;
        }

        public void Init(CPlayer player, ResponseTurnStartAction response, PacketEvent packetEvent)
        {
            if (escapeDisableRoot != null)
            {
                escapeDisableRoot.SetActive(false);
            }

            this.BG.gameObject.SetActive(true);

            this.m_PacketEvent = packetEvent;
            
            this.diceState = response.ActionParam.DiceState;
            this.diceDangerType = response.DiceType;
            this.diceEventState = response.DEState;


            // 받은 응답으로 능력치 가져오기
            this.m_Player = player;

            // SetMoneyPassUI enables the pay button only when this land is non-null.
            this.m_Land = SingletonGO<LandMGR>.Instance.GetLandByPlayerLocatedOn(this.m_Player);

            // 섬 통행료
            m_moneyPay = response.ActionParam.MoneyForPay;

            // 패스카드 보유량
            m_PassCardCount = response.ActionParam.CountOfFreepass;

            // A server flag of 1 blocks paying the fee; any other value allows it.
            bool isUnableMoneyPass = response.ActionParam.UnableEscapePay == 1;
            
            if (this.m_PassCardCount <= 0)
            {
                this.m_bHaveFreeCard = false;
            }
            else
            {
                this.m_bHaveFreeCard = true;
            }

            // 섬 통행료
            if (m_moneyPay >= 0)
            {
                // A negative fee other than -1 leaves the price label untouched, while -1 shows as
                // 0.
                this.m_lblPrice.text = SingletonGO<GuiMGR>.Instance.numberToStr(m_moneyPay);
            }
            else if (m_moneyPay == -1)
            {
                this.m_lblPrice.text = SingletonGO<GuiMGR>.Instance.numberToStr(0);                
            }

            // 무료통행권 보유 여부에 따른 처리
            if (!m_bHaveFreeCard)
            {
                if (radiosDisableLabel != null)
                {
                    string disableReasonText = SingletonGO<StrMGR>.Instance.GetString( Category.INGAMEUI, "INGAME_ESCAPE_RADIOS_NO" );
                    radiosDisableLabel.text = disableReasonText;
                }

                m_btnRadio.isEnabled = false;
                m_btnRadio.pressedSprite = null;
                m_RadioDisable.gameObject.SetActive( true );
            }
            else
            {
                if (radiosDisableLabel != null)
                {
                    radiosDisableLabel.text = string.Empty;
                }

                m_btnRadio.isEnabled = true;
                m_RadioDisable.gameObject.SetActive( false );
            }

            // This call runs last because it reads m_Land, m_moneyPay and m_Player, which are set
            // above.
            SetMoneyPassUI(isUnableMoneyPass, response.ActionParam.TxtCodeReason);
        }

        /// <summary>
        /// The cases are checked in order: the server block, an affordable fee, the -1 fee, and
        /// otherwise not enough money. For example, a fee of 500 with 300 in hand and no block
        /// falls to the last branch and shows the no-money reason.
        /// </summary>
        private void SetMoneyPassUI( bool isUnableMoneyPass, int escapeCodeReason)
        {
            if (isUnableMoneyPass)
            {
                if( escapeDisableLabel != null )
                {                    
                    if (escapeCodeReason != -1)
                    {
                        // A reason code of -1 clears the label; any other code is looked up as a
                        // string id.
                        escapeDisableLabel.text = SingletonGO<StrMGR>.Instance.GetString(escapeCodeReason);
                    }
                    else
                    {
                        escapeDisableLabel.text = string.Empty;
                    }
                }

                if (escapeDisableRoot != null)
                {
                    escapeDisableRoot.SetActive(true);
                }
                m_btnMoney.isEnabled = false;
                m_MoneyDisable.gameObject.SetActive(true);
            }
            else if (m_Land != null && this.m_moneyPay != -1 && this.m_moneyPay <= this.m_Player.CurrentMoney)
            {
                m_btnMoney.isEnabled = true;
                m_MoneyDisable.gameObject.SetActive(false);
            }
            else if (m_moneyPay == -1)
            {
                // With a -1 fee, the button stays clickable but shows the disabled overlay, and
                // OnPayClick ignores the click.
                m_btnMoney.isEnabled = true;
                m_btnMoney.pressedSprite = null;
                m_MoneyDisable.gameObject.SetActive(true);
            }
            else
            {
                if (escapeDisableRoot != null)
                {
                    escapeDisableRoot.SetActive(true);
                }

                if (escapeDisableLabel != null)
                {
                    string disableReasonText = SingletonGO<StrMGR>.Instance.GetString( Category.INGAMEUI, "INGAME_ESCAPE_COST_NO_MONEY" );
                    escapeDisableLabel.text = disableReasonText;
                }

                m_btnMoney.isEnabled = false;
                m_MoneyDisable.gameObject.SetActive( true );
            }
        }

        // 주사위 굴리기
        protected override void OnPlayAuto()
        {
            OnDiceClick();
        }

        protected override void Update()
        {
            base.Update();
        }

        public void OnDiceClick()
        {
            // A pending fee confirmation is cancelled and dropped before the roll is requested.
            if (commonPopUp != null)
            {
                commonPopUp.OnCancelClick();
                commonPopUp = null;
            }

            CPlayer currentTurnPlayer = GameController.Instance.CurrentPlayer;
            int gameTurnCount = GameController.Instance.TurnCurCount;
            int gamePhaseCount = GameController.Instance.PhaseCurCount;

            // Auto play skips the dice manager and requests a dice value action directly.
            // Random.Range with int arguments excludes the upper bound, so the value runs from 0
            // to 109.
            if (AppMGR.Instance.IsAutoPlay() == true)
            {
                // 0~110
                var diceValue = Random.Range(0, 110);
                SingletonGO<ActionMGR>.Instance.RequestAction(typeof(CActionGetDiceValue), new object[] { diceValue });
            }
            else
            {
                // A manual roll uses the current turn player, the turn and phase counts, and the
                // three dice values copied in Init.
                SingletonGO<DiceMGR>.Instance.RequestToRollDiceForPhaseProgress(currentTurnPlayer, gameTurnCount, gamePhaseCount, -1, true, diceState, diceDangerType, diceEventState);
            }

            if (m_PacketEvent != null)
            {
                GameClient.Instance.DispatchGlobalPacketEvent(m_PacketEvent.Command, m_PacketEvent);
            }

            // The popup returns to the pool at once, before the critical guide is shown.
            InGamePoolManager.Recycle(gameObject, 0f);

            GameController.Instance.ShowCriticalGuide();
        }

        public void OnPayClick()
        {
            // With an unavailable fee, the click does nothing and the popup stays as it is.
            if (m_moneyPay == -1)
            {
                return;
            }
            // The background is hidden while the confirmation is open and shown again if the
            // player cancels.
            this.BG.gameObject.SetActive(false);

            // On confirm, the guide is cleared, the pay action is sent and this popup returns to
            // the pool.
            UI_CommonPopup.DelOk delOk = () =>
            {
                GameController.Instance.ClearCriticalGuide();                

                PacketSend.PrisionAction(H_SERVERPACKET.START_ACTION_TYPE_PAY);
                InGamePoolManager.Recycle(this.gameObject, 0);

                commonPopUp = null;
            };

            UI_CommonPopup.DelCancel delCancel = () =>
            {
                this.BG.gameObject.SetActive(true);
                commonPopUp = null;
            };

            // 섬 통행료
            string header = SingletonGO<StrMGR>.Instance.GetString( Category.INGAMEUI, 154 );
            string price = SingletonGO<StrMGR>.Instance.GetString( Category.INGAMEUI, 54 );
            string moneyStr = SingletonGO<GuiMGR>.Instance.numberToStr( m_moneyPay );
            string desc = string.Format( price, moneyStr );
            commonPopUp = SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopup(header, desc, delOk, delCancel);
        }

        public void OnFreePassClick()
        {
            // Only a CNetPlayer sends anything; for any other player, the popup is just recycled.
            if (m_Player is CNetPlayer)
            {
                if (m_bHaveFreeCard)
                {
                    GameController.Instance.ShowCriticalGuide();
                    PacketSend.PrisionAction(H_SERVERPACKET.START_ACTION_TYPE_COUNT_OF_FREEPASS);
                }
                else
                {

                    // With no free pass, a toast is shown and a dice roll is requested instead,
                    // without the dice state values that OnDiceClick passes.
                    string descTxt = SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 251);
                    SingletonGO<ViewControllerMGR>.Instance.ShowToast(descTxt);

                    int curTurnCount = GameController.Instance.TurnCurCount;
                    int curPhaseCount = GameController.Instance.PhaseCurCount;
                    SingletonGO<DiceMGR>.Instance.RequestToRollDiceForPhaseProgress(this.m_Player, curTurnCount, curPhaseCount, -1, true);

                    if (m_PacketEvent != null)
                    {
                        GameClient.Instance.DispatchGlobalPacketEvent(m_PacketEvent.Command, m_PacketEvent);
                    }
                }
            }

            InGamePoolManager.Recycle(gameObject, 0f);
        }

        /// <summary>
        /// The back key counts as choosing to roll the dice.
        /// </summary>
        protected override void BackButton()
        {
            OnDiceClick();
        }
    }
}
