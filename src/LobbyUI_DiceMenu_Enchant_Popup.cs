/*
 * Shows an enchant popup for one owned dice: its current level, the gold price of the next level,
 * and six stat bars for the current and next level. It then sends the enchant request and redraws
 * from the refreshed dice list. CreateContents copies the dice from the Intent and calls
 * SetDiceEnchantInfo, which sets icons, price and level text and starts slider coroutines through
 * SetDiceStat and SetCompareDiceStat. OnDiceEnchantClick checks gold, then ResponseUserDiceBuildUp
 * and ResponseUserDiceList run in turn, keeping input locked between them. After a successful
 * enchant, DestroyContents reports the new dice data to the opener and closes the popup once the
 * level reaches MaxEnhancing.
 */
using DG.Tweening;
using dalmeTra.BlueMarbleM.Client;
using static dalmeTra.BlueMarbleM.Client.Global;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LobbyUI_DiceMenu_Enchant_Popup : ViewController
{
    /// <summary>
    /// Private copy of the dice passed in the Intent; ResponseUserDiceList updates its m_Level
    /// after each enchant, and DestroyContents hands it back to the opener.
    /// </summary>
    private DataUI_Dice m_DataUI_Dice = null;

    public UISprite m_CurrentDiceIcon = null;
    public UISprite m_EnchantDiceIcon = null;
    public UISprite m_PriceIcon = null;
    public UILabel m_Price = null;
    public UILabel m_CurrentGrade = null;

    /// <summary>
    /// Bars and labels for the stat values at the dice's current level, filled by SetDiceStat.
    /// </summary>
    public UISlider m_CurrentDiceStat01 = null;
    public UILabel m_CurrentDiceStatValue01 = null;
    public UISlider m_CurrentDiceStat02 = null;
    public UILabel m_CurrentDiceStatValue02 = null;
    public UISlider m_CurrentDiceStat03 = null;
    public UILabel m_CurrentDiceStatValue03 = null;
    public UISlider m_CurrentDiceStat04 = null;
    public UILabel m_CurrentDiceStatValue04 = null;
    public UISlider m_CurrentDiceStat05 = null;
    public UILabel m_CurrentDiceStatValue05 = null;
    public UISlider m_CurrentDiceStat06 = null;
    public UILabel m_CurrentDiceStatValue06 = null;

    /// <summary>
    /// Filled by SetCompareDiceStatCal: each slider shows the current-level value, while its label
    /// shows the next-level value.
    /// </summary>
    public UISlider m_CompareDiceStat01 = null;
    public UILabel m_CompareDiceStatValue01 = null;
    public UISlider m_CompareDiceStat02 = null;
    public UILabel m_CompareDiceStatValue02 = null;
    public UISlider m_CompareDiceStat03 = null;
    public UILabel m_CompareDiceStatValue03 = null;
    public UISlider m_CompareDiceStat04 = null;
    public UILabel m_CompareDiceStatValue04 = null;
    public UISlider m_CompareDiceStat05 = null;
    public UILabel m_CompareDiceStatValue05 = null;
    public UISlider m_CompareDiceStat06 = null;
    public UILabel m_CompareDiceStatValue06 = null;

    /// <summary>
    /// Next-level stat bars paired with the compare bars; each arrow is turned on only when that
    /// stat rises at the next level.
    /// </summary>
    public UISlider m_EnchantDiceStat01 = null;
    public GameObject m_Arrow01 = null;
    public UISlider m_EnchantDiceStat02 = null;
    public GameObject m_Arrow02 = null;
    public UISlider m_EnchantDiceStat03 = null;
    public GameObject m_Arrow03 = null;
    public UISlider m_EnchantDiceStat04 = null;
    public GameObject m_Arrow04 = null;
    public UISlider m_EnchantDiceStat05 = null;
    public GameObject m_Arrow05 = null;
    public UISlider m_EnchantDiceStat06 = null;
    public GameObject m_Arrow06 = null;

    /// <summary>
    /// Enchant effect object, turned on after a successful enchant and off again by
    /// DelayDiceEnchant once m_PSDiceEnchant stops playing.
    /// </summary>
    public GameObject m_FXDiceEnchant = null;
    public ParticleSystem m_PSDiceEnchant = null;

    private int m_CurrentDiceStatMaxValue01 = 200;
    private int m_CurrentDiceStatMaxValue02 = 200;
    private int m_CurrentDiceStatMaxValue03 = 200;
    private int m_CurrentDiceStatMaxValue04 = 200;
    private int m_CurrentDiceStatMaxValue05 = 200;
    private int m_CurrentDiceStatMaxValue06 = 200;

    private int m_CompareDiceStatMaxValue01 = 200;
    private int m_CompareDiceStatMaxValue02 = 200;
    private int m_CompareDiceStatMaxValue03 = 200;
    private int m_CompareDiceStatMaxValue04 = 200;
    private int m_CompareDiceStatMaxValue05 = 200;
    private int m_CompareDiceStatMaxValue06 = 200;

    /// <summary>
    /// Set only after the refreshed dice list arrives, so that DestroyContents adds the enchant
    /// result and sends the callback just once per enchant.
    /// </summary>
    private bool m_IsDiceEnchant = false;
    /// <summary>
    /// Gold cost of the next level, computed in SetDiceEnchantInfo and checked against the balance
    /// in OnDiceEnchantClick.
    /// </summary>
    private int m_EnchantPrice = 0;

    void Start()
    {
        // Places the lobby top menu two depths below this popup's panel, so the popup draws above
        // it.
        LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(RootView.GetComponent<UIPanel>().depth - 2);
    }

    public void OnDiceEnchantPopupCloseClick()
    {
        SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this);
    }

    /// <summary>
    /// Builds the result dictionary for the opener. Without an enchant it holds only the popup key.
    /// After one it also carries the result flag and the updated dice, is sent at once through
    /// OnIntentResultCallBack, and closes the popup when the level has reached MaxEnhancing.
    /// </summary>
    public override void DestroyContents()
    {
        Dictionary<string, object> t_ReturnDic = new Dictionary<string, object>();
        t_ReturnDic.Add("lobby_ui_dice_enchant_popup", true);

        if (m_IsDiceEnchant)
        {
            // Cleared first, so if this method runs again while closing, only the base dictionary
            // is set and the callback is not sent a second time.
            m_IsDiceEnchant = false;

            t_ReturnDic.Add("return_dice_enchant", true);
            t_ReturnDic.Add("return_data_ui_dice", m_DataUI_Dice);

            if (OnIntentResultCallBack != null)
            {
                OnIntentResultCallBack(t_ReturnDic);
            }

            if (m_DataUI_Dice != null)
            {
                CDiceInfo t_DiceInfo = SingletonGO<TableMGR>.Instance.GetDiceInfoByIndex(m_DataUI_Dice.m_DiceIdx);

                // At MaxEnhancing there is nothing left to enchant: level 5 of MaxEnhancing 5
                // closes the popup, while level 4 keeps it open for another try.
                if (t_DiceInfo != null && m_DataUI_Dice.m_Level >= t_DiceInfo.MaxEnhancing)
                {
                    IntentReturn = t_ReturnDic;
                    OnDiceEnchantPopupCloseClick();
                }
            }
        }

        // Set on every path, so the opener receives at least the popup key.
        IntentReturn = t_ReturnDic;
    }

    public override void CreateContents()
    {
        if (null != Intent)
        {
            // Without a data_ui_dice entry nothing is reset or drawn, and only AllowBackKey is set
            // below.
            if (Intent.ContainsKey("data_ui_dice") == true)
            {
                // Zeroes the bars and hides the arrows before drawing, since the slider coroutines
                // start from each bar's present value.
                ResetDiceEnchantPopup();

                DataUI_Dice t_DataUI_Dice = (DataUI_Dice)Intent["data_ui_dice"];

                if (t_DataUI_Dice != null)
                {
                    // A new DataUI_Dice is filled field by field, so level changes made here do
                    // not alter the caller's object.
                    m_DataUI_Dice = new DataUI_Dice();
                    m_DataUI_Dice.m_UserDiceIdx = t_DataUI_Dice.m_UserDiceIdx;
                    m_DataUI_Dice.m_Used = t_DataUI_Dice.m_Used;
                    m_DataUI_Dice.m_Level = t_DataUI_Dice.m_Level;
                    m_DataUI_Dice.m_DiceIdx = t_DataUI_Dice.m_DiceIdx;
                    m_DataUI_Dice.m_IsCheckOwn = t_DataUI_Dice.m_IsCheckOwn;
                    m_DataUI_Dice.m_buyPriceGold = t_DataUI_Dice.m_buyPriceGold;
                }

                SetDiceEnchantInfo();
            }

            // Cleared so that a later CreateContents call does not rebuild from the same data.
            Intent = null;
        }

        AllowBackKey = true;
    }

    private void ResetDiceEnchantPopup()
    {
        ResetDiceStatSliderValue();
    }

    /// <summary>
    /// Puts every stat bar at zero and hides every arrow. SetCompareDiceStatCal only ever turns
    /// arrows on, so this reset is what hides them again before a redraw.
    /// </summary>
    private void ResetDiceStatSliderValue()
    {
        // Current
        m_CurrentDiceStat01.value = 0f;
        m_CurrentDiceStat02.value = 0f;
        m_CurrentDiceStat03.value = 0f;
        m_CurrentDiceStat04.value = 0f;
        m_CurrentDiceStat05.value = 0f;
        m_CurrentDiceStat06.value = 0f;
        // Compare
        m_CompareDiceStat01.value = 0f;
        m_CompareDiceStat02.value = 0f;
        m_CompareDiceStat03.value = 0f;
        m_CompareDiceStat04.value = 0f;
        m_CompareDiceStat05.value = 0f;
        m_CompareDiceStat06.value = 0f;
        // Enchant
        m_EnchantDiceStat01.value = 0f;
        m_EnchantDiceStat02.value = 0f;
        m_EnchantDiceStat03.value = 0f;
        m_EnchantDiceStat04.value = 0f;
        m_EnchantDiceStat05.value = 0f;
        m_EnchantDiceStat06.value = 0f;

        m_Arrow01.SetActive(false);
        m_Arrow02.SetActive(false);
        m_Arrow03.SetActive(false);
        m_Arrow04.SetActive(false);
        m_Arrow05.SetActive(false);
        m_Arrow06.SetActive(false);
    }

    /// <summary>
    /// Draws the whole popup from m_DataUI_Dice: icons from the resource table, the price, the
    /// level text, then both rows of stat bars.
    /// </summary>
    private void SetDiceEnchantInfo()
    {
        if (m_DataUI_Dice != null)
        {
            int diceIdx = m_DataUI_Dice.m_DiceIdx;
            int t_Level = m_DataUI_Dice.m_Level;

            CDiceInfo t_DiceInfo = SingletonGO<TableMGR>.Instance.GetDiceInfoByIndex(diceIdx);

            if (t_DiceInfo != null)
            {
                CResDIceInfo t_ResDiceInfo = SingletonGO<TableMGR>.Instance.GetResDiceInfoByIndex(t_DiceInfo.ResIdx);

                if (t_ResDiceInfo != null)
                {
                    // Both icons use the same image; only the level and stats differ between the
                    // two sides.
                    m_CurrentDiceIcon.spriteName = t_ResDiceInfo.DiceImageFile;
                    m_EnchantDiceIcon.spriteName = t_ResDiceInfo.DiceImageFile;
                }
            }

            DiceGrowupInfo t_EnhancingMoney = SingletonGO<TableMGR>.Instance.GetDiceEnhancingMoneyByGrade(t_DiceInfo.Grade);
            // Price grows linearly with level: with LvUpMoney_Min 1000, LvUpMoney_Dif 500 and
            // level 3, the price is 1000 + 500 * 2 = 2000, and level 1 costs exactly
            // LvUpMoney_Min.
            m_EnchantPrice = t_EnhancingMoney.LvUpMoney_Min + (t_EnhancingMoney.LvUpMoney_Dif * (t_Level - 1));
            m_Price.text = ComUtils.GetComma(m_EnchantPrice);

            // A waiting tutorial step receives the price once; the callback is cleared so later
            // redraws do not send it again.
            if (UnityHelper.MonoSingleton<TutorialManager>.Instance.ValueCallback != null)
            {
                UnityHelper.MonoSingleton<TutorialManager>.Instance.ValueCallback(m_EnchantPrice);
                UnityHelper.MonoSingleton<TutorialManager>.Instance.ValueCallback = null;
            }

            if (m_CurrentGrade != null)
            {
                // Shows the level against the cap, e.g. (Lv 3 / 5).
                m_CurrentGrade.text = "(Lv " + t_Level + " / " + t_DiceInfo.MaxEnhancing + ")";
            }

            // Current bars first, then the compare and next-level bars, each animated by its own
            // coroutine.
            SetDiceStat(diceIdx, t_Level);
            SetCompareDiceStat(diceIdx, t_Level);
        }
    }

    /// <summary>
    /// Runs SetDiceStatCal for the six table stats in a fixed order, pairing each with its own bar,
    /// its label and the table's MaxPT that scales that bar.
    /// </summary>
    private void SetDiceStat(int currentDiceIdx, int t_Level)
    {
        CDiceInfo t_DiceInfo = SingletonGO<TableMGR>.Instance.GetDiceInfoByIndex(currentDiceIdx);

        if (t_DiceInfo != null)
        {
            // 황금 손
            SetDiceStatCal(t_DiceInfo.StatGoldKeyLuck_Max, t_DiceInfo.StatGoldKeyLuck_Min, t_Level, t_DiceInfo.MaxEnhancing,
                m_CurrentDiceStatMaxValue01, m_CurrentDiceStatValue01, m_CurrentDiceStat01, SingletonGO<TableMGR>.Instance.DiceStatPtData.GetStatGoldKeyLuckValue().MaxPT);
            // 연봉 UP
            SetDiceStatCal(t_DiceInfo.StatSalaryUP_Max, t_DiceInfo.StatSalaryUP_Min, t_Level, t_DiceInfo.MaxEnhancing,
                m_CurrentDiceStatMaxValue02, m_CurrentDiceStatValue02, m_CurrentDiceStat02, SingletonGO<TableMGR>.Instance.DiceStatPtData.GetStatSalaryUPValue().MaxPT);
            // 이자 UP
            SetDiceStatCal(t_DiceInfo.StatGoldBonusUP_Max, t_DiceInfo.StatGoldBonusUP_Min, t_Level, t_DiceInfo.MaxEnhancing,
                m_CurrentDiceStatMaxValue03, m_CurrentDiceStatValue03, m_CurrentDiceStat03, SingletonGO<TableMGR>.Instance.DiceStatPtData.GetStatGoldBonusUPValue().MaxPT);
            // 대출 UP
            SetDiceStatCal(t_DiceInfo.StatLoanBonusUP_Max, t_DiceInfo.StatLoanBonusUP_Min, t_Level, t_DiceInfo.MaxEnhancing,
                m_CurrentDiceStatMaxValue04, m_CurrentDiceStatValue04, m_CurrentDiceStat04, SingletonGO<TableMGR>.Instance.DiceStatPtData.GetStatLoanBonusUPValue().MaxPT);
            // 통행료 UP
            SetDiceStatCal(t_DiceInfo.StatIslandEscapeDC_Max, t_DiceInfo.StatIslandEscapeDC_Min, t_Level, t_DiceInfo.MaxEnhancing,
                m_CurrentDiceStatMaxValue05, m_CurrentDiceStatValue05, m_CurrentDiceStat05, SingletonGO<TableMGR>.Instance.DiceStatPtData.GetStatIslandEscapeDCValue().MaxPT);
            // 더블 UP
            SetDiceStatCal(t_DiceInfo.StatDiceDoubleUP_Max, t_DiceInfo.StatDiceDoubleUP_Min, t_Level, t_DiceInfo.MaxEnhancing,
                m_CurrentDiceStatMaxValue06, m_CurrentDiceStatValue06, m_CurrentDiceStat06, SingletonGO<TableMGR>.Instance.DiceStatPtData.GetStatDiceDoubleUPValue().MaxPT);
        }
    }

    private void SetDiceStatCal(int t_Max, int t_Min, int t_Enchant, int t_MaxEnchant, int t_DiceStatMaxVal, UILabel t_DiceStatValue, UISlider t_DiceStat, int t_InnerVal)
    {
        // Linear step from t_Min at level 1 to t_Max at t_MaxEnchant in integer arithmetic, so the
        // division truncates before FloorToInt: min 10, max 20, level 2 and cap 4 give 10 + 1 * 10
        // / 3 = 13.
        int t_DiceStatResultVal = Mathf.FloorToInt(t_Min + ((t_Enchant - 1) * (t_Max - t_Min) / (t_MaxEnchant - 1)));

        t_DiceStatMaxVal = t_Max;
        t_DiceStatValue.text = t_DiceStatResultVal.ToString() + "pt";
        // The label shows the number at once, while the bar fills toward value / t_InnerVal over
        // time.
        StartCoroutine(coShowDiceStatChange(t_DiceStat, t_DiceStatResultVal, t_InnerVal));
    }

    /// <summary>
    /// The same six stats in the same order as SetDiceStat, but feeding the compare and next-level
    /// rows.
    /// </summary>
    private void SetCompareDiceStat(int diceIdx, int t_Level)
    {
        CDiceInfo t_DiceInfo = SingletonGO<TableMGR>.Instance.GetDiceInfoByIndex(diceIdx);

        if (t_DiceInfo != null)
        {
            // 황금 손
            SetCompareDiceStatCal(t_DiceInfo.StatGoldKeyLuck_Max, t_DiceInfo.StatGoldKeyLuck_Min, t_Level, t_DiceInfo.MaxEnhancing,
                m_CompareDiceStatMaxValue01, m_Arrow01, m_CompareDiceStatValue01, m_CompareDiceStat01, m_EnchantDiceStat01, SingletonGO<TableMGR>.Instance.DiceStatPtData.GetStatGoldKeyLuckValue().MaxPT);
            // 연봉 UP
            SetCompareDiceStatCal(t_DiceInfo.StatSalaryUP_Max, t_DiceInfo.StatSalaryUP_Min, t_Level, t_DiceInfo.MaxEnhancing,
                m_CompareDiceStatMaxValue02, m_Arrow02, m_CompareDiceStatValue02, m_CompareDiceStat02, m_EnchantDiceStat02, SingletonGO<TableMGR>.Instance.DiceStatPtData.GetStatSalaryUPValue().MaxPT);
            // 이자 UP
            SetCompareDiceStatCal(t_DiceInfo.StatGoldBonusUP_Max, t_DiceInfo.StatGoldBonusUP_Min, t_Level, t_DiceInfo.MaxEnhancing,
                m_CompareDiceStatMaxValue03, m_Arrow03, m_CompareDiceStatValue03, m_CompareDiceStat03, m_EnchantDiceStat03, SingletonGO<TableMGR>.Instance.DiceStatPtData.GetStatGoldBonusUPValue().MaxPT);
            // 대출 UP
            SetCompareDiceStatCal(t_DiceInfo.StatLoanBonusUP_Max, t_DiceInfo.StatLoanBonusUP_Min, t_Level, t_DiceInfo.MaxEnhancing,
                m_CompareDiceStatMaxValue04, m_Arrow04, m_CompareDiceStatValue04, m_CompareDiceStat04, m_EnchantDiceStat04, SingletonGO<TableMGR>.Instance.DiceStatPtData.GetStatLoanBonusUPValue().MaxPT);
            // 통행료 UP
            SetCompareDiceStatCal(t_DiceInfo.StatIslandEscapeDC_Max, t_DiceInfo.StatIslandEscapeDC_Min, t_Level, t_DiceInfo.MaxEnhancing,
                m_CompareDiceStatMaxValue05, m_Arrow05, m_CompareDiceStatValue05, m_CompareDiceStat05, m_EnchantDiceStat05, SingletonGO<TableMGR>.Instance.DiceStatPtData.GetStatIslandEscapeDCValue().MaxPT);
            // 더블 UP
            SetCompareDiceStatCal(t_DiceInfo.StatDiceDoubleUP_Max, t_DiceInfo.StatDiceDoubleUP_Min, t_Level, t_DiceInfo.MaxEnhancing,
                m_CompareDiceStatMaxValue06, m_Arrow06, m_CompareDiceStatValue06, m_CompareDiceStat06, m_EnchantDiceStat06, SingletonGO<TableMGR>.Instance.DiceStatPtData.GetStatDiceDoubleUPValue().MaxPT);
        }
    }

    /// <summary>
    /// Compares one stat at the current and next level. t_DiceStat receives the current-level value
    /// and t_DiceCompareStat the next-level value, while the label shows the next-level number.
    /// </summary>
    private void SetCompareDiceStatCal(int t_Max, int t_Min, int t_Enchant, int t_MaxEnchant, int t_DiceStatMaxVal, GameObject t_Arrow, UILabel t_DiceStatValue, UISlider t_DiceStat, UISlider t_DiceCompareStat, int t_InnerVal)
    {
        int t_DiceStatResultVal = Mathf.FloorToInt(t_Min + ((t_Enchant - 1) * (t_Max - t_Min) / (t_MaxEnchant - 1)));
        // The next level uses t_Enchant instead of t_Enchant - 1: min 10, max 50, level 3 and cap
        // 5 give 30 for the current level and 10 + 3 * 40 / 4 = 40 for the next.
        int t_DiceCompareStatResultVal = Mathf.FloorToInt(t_Min + (t_Enchant * (t_Max - t_Min) / (t_MaxEnchant - 1)));

        t_DiceStatMaxVal = t_Max;

        // With those numbers 30 < 40 turns the arrow on; a stat whose min equals its max gives
        // equal values and leaves its arrow hidden.
        if (t_DiceStatResultVal < t_DiceCompareStatResultVal)
        {
            t_Arrow.SetActive(true);
        }

        t_DiceStatValue.text = t_DiceCompareStatResultVal.ToString() + "pt";
        // Both bars animate at the same time, each from its own present value.
        StartCoroutine(coShowDiceStatChange(t_DiceCompareStat, t_DiceCompareStatResultVal, t_InnerVal));
        StartCoroutine(coShowDiceStatChange(t_DiceStat, t_DiceStatResultVal, t_InnerVal));
    }

    /// <summary>
    /// Moves a slider from its present value to targetValue / maxInnerValue, e.g. 30 / 200 = 0.15,
    /// and leaves it exactly there when done.
    /// </summary>
    private IEnumerator coShowDiceStatChange(UISlider slider, int targetValue, int maxInnerValue)
    {
        float loopTimeLimit = 2.0f;
        float speed = 1.5f;
        float timer = 0f;

        float sliderCurrentValue = slider.value;
        float sliderChangeValue = (float)targetValue / maxInnerValue;

        while (true)
        {
            // The Lerp uses the timer before it is advanced, so the first step writes the start
            // value; the timer grows by 1.5 per second, so t reaches 1 after about 0.67 seconds.
            float value = Mathf.Lerp(sliderCurrentValue, sliderChangeValue, timer);
            timer += Time.deltaTime * speed;

            slider.value = value;

            // Lerp clamps t at 1, so once the timer passes 1 the value equals the target and the
            // loop ends; the 2.0 limit is a fallback. The bar is snapped to the exact target
            // either way.
            if (slider.value == sliderChangeValue || timer > loopTimeLimit)
            {
                slider.value = sliderChangeValue;
                break;
            }

            // Waits at least 0.01 seconds, and at least one frame, between steps.
            yield return new WaitForSeconds(0.01f);
        }

        yield return null;
    }

    #region 주사위 강화 결과
    /// <summary>
    /// Button handler. It does nothing without dice data or a table row, and with too little gold
    /// CheckItemEnchantPossible shows the shop prompt instead of sending the request.
    /// </summary>
    public void OnDiceEnchantClick()
    {
        if (m_DataUI_Dice != null)
        {
            CDiceInfo t_DiceInfo = SingletonGO<TableMGR>.Instance.GetDiceInfoByIndex(m_DataUI_Dice.m_DiceIdx);

            if (t_DiceInfo != null)
            {
                bool t_IsEnough = CheckItemEnchantPossible(CurrencyType.gold, m_EnchantPrice);

                if (t_IsEnough)
                {
                    StopCoroutine(DelayDiceEnchant());
                    // Hides any effect still showing from an earlier enchant before the new
                    // request goes out.
                    m_FXDiceEnchant.SetActive(false);

                    // 주사위 강화 결과처리
                    UICamera.ignoreAllEvents = true;
                    // Touch and the back key stay locked until ResponseUserDiceBuildUp runs, so
                    // the request cannot be sent twice.
                    AllowBackKey = false;

                    WebRequest.UserDiceBuildUp(m_DataUI_Dice.m_UserDiceIdx, ResponseUserDiceBuildUp);
                }
            }
        }
    }

    /// <summary>
    /// Unlocks input first, so a failed reply leaves the popup usable. On success it locks again
    /// for the effect and the dice list refresh, which ResponseUserDiceList unlocks.
    /// </summary>
    private void ResponseUserDiceBuildUp(WebResponse.ResponseData response)
    {
        UICamera.ignoreAllEvents = false;
        AllowBackKey = true;

        if (response.Success == true)
        {
            UICamera.ignoreAllEvents = true;
            AllowBackKey = false;

            LobbySceneController.Instance.performanceSubtractGold(m_PriceIcon.transform, 1.5f);
            m_FXDiceEnchant.SetActive(true);

            // DelayDiceEnchant hides the effect object once its particle system stops.
            StartCoroutine(DelayDiceEnchant());

            CDiceInfo t_DiceInfo = SingletonGO<TableMGR>.Instance.GetDiceInfoByIndex(m_DataUI_Dice.m_DiceIdx);

            // The toast is skipped while the lobby's m_IsToast flag is set.
            if (LobbySceneController.Instance.m_IsToast == false)
            {
                SingletonGO<ViewControllerMGR>.Instance.ShowToast(string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 245), SingletonGO<StrMGR>.Instance.GetString(t_DiceInfo.DiceNameStrIdx)), 0, ToastType.toast_default, 1f);
            }

            // Bars go back to zero and arrows hide now, so the redraw after the list reply
            // animates from empty and relights only the arrows that still apply.
            ResetDiceEnchantPopup();
            // The new level is not taken from this reply; it is read from the refreshed dice list.
            WebRequest.UserDiceList(ResponseUserDiceList);
        }

        // A tutorial step waiting on this reply goes on (TutorialManager.ResponseCallback).
        if (UnityHelper.MonoSingleton<TutorialManager>.Instance.ResponseCallback != null)
        {
            UnityHelper.MonoSingleton<TutorialManager>.Instance.ResponseCallback(response, this);
            UnityHelper.MonoSingleton<TutorialManager>.Instance.ResponseCallback = null;
        }
    }

    /// <summary>
    /// Reads the enchanted dice's new level from the account's dice slots by m_UserDiceIdx, logs
    /// it, redraws, and reports the result to the opener through DestroyContents while the popup
    /// stays open below the cap.
    /// </summary>
    private void ResponseUserDiceList(WebResponse.ResponseData response)
    {
        if (response.Success == true)
        {
            OwnDiceInven t_OwnDiceInven = SingletonGO<UserAccount>.Instance.m_OwnDiceInventory;
            List<CUserDice> t_OwnDiceList = t_OwnDiceInven.Slot;
            int t_UserLevel = t_OwnDiceList.Find(item => item.UserDiceIdx == m_DataUI_Dice.m_UserDiceIdx).Level;

            m_DataUI_Dice.m_Level = t_UserLevel;
            UnityHelper.MonoSingleton<AnalyticsManager>.Instance.DiceEnchantResult(m_DataUI_Dice.m_DiceIdx, m_DataUI_Dice.m_Level);

            SetDiceEnchantInfo();

            m_IsDiceEnchant = true;

            // Called directly so the opener gets the new dice right away, rather than only when
            // the popup closes.
            DestroyContents();
        }

        // Runs on success and failure alike, ending the lock set in ResponseUserDiceBuildUp.
        UICamera.ignoreAllEvents = false;
        AllowBackKey = true;
    }

    private IEnumerator DelayDiceEnchant()
    {
        // Checked each frame until m_PSDiceEnchant finishes.
        yield return new WaitWhile(() => m_PSDiceEnchant.isPlaying);
        m_FXDiceEnchant.SetActive(false);
    }
    #endregion 주사위 강화 결과

    #region 재화 체크
    /// <summary>
    /// Returns whether the balance covers price. Gold reads UserInfo.Gold and cash reads
    /// UserInfo.Seed; when the balance is short, it shows a common popup and returns false.
    /// </summary>
    private bool CheckItemEnchantPossible(CurrencyType currencyType, long price)
    {
        string t_ItemName = string.Empty;
        long t_MyMoney = 0;
        string t_ItemShopString = string.Empty;

        Dictionary<string, object> t_Dic = new Dictionary<string, object>();

        if (currencyType == CurrencyType.gold)
        {
            t_MyMoney = SingletonGO<UserAccount>.Instance.UserInfo.Gold;
            t_ItemName = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 56);
            t_ItemShopString = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 56);
            // Passed to the shop panel if the player accepts the prompt.
            t_Dic.Add("category", "gold");
        }
        else if (currencyType == CurrencyType.cash)
        {
            t_MyMoney = SingletonGO<UserAccount>.Instance.UserInfo.Seed;
            t_ItemName = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 57);
        }

        // An equal balance passes: 2000 gold against a 2000 price returns true.
        if (t_MyMoney < price)
        {
            // Accepting opens the gold shop panel at the UI center with the category dictionary;
            // cancelling does nothing.
            UI_CommonPopup.DelOk okReq = new UI_CommonPopup.DelOk(delegate
            {
                SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(AssetBundlePathes.Ui_Prefab_Lobby, "panel(lobby_ui_shop_menu_Gold)", GameCommon.m_UiCenter, t_Dic);
            });
            UI_CommonPopup.DelCancel cfo = new UI_CommonPopup.DelCancel(delegate
            {
            });

            SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut(string.Empty, t_ItemShopString, okReq, cfo);
            // Re-applies the top menu depth after the common popup opens, keeping the menu two
            // depths below this panel.
            LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(RootView.GetComponent<UIPanel>().depth - 2);
            return false;
        }

        return true;
    }
    #endregion 재화 체크

    // 하드웨어 - 뒤로가기 버튼
    protected override void BackButton()
    {
        // The hardware back key closes the popup the same way as the close button.
        OnDiceEnchantPopupCloseClick();
    }
}
