/*
 * Lets an indebted player cover a shortfall by choosing cities to sell, auto-selling, taking a
 * loan or going bankrupt. Init fills the labels and opens the city-sell panel. The sell and
 * bankruptcy actions send PacketSend.LandSell with their own code, with or without chosen slot
 * ids, and most then return the popup to InGamePoolManager. Bankruptcy goes through a confirmation
 * popup. The loan button opens a separate description popup or shows a 3-second notice. If the
 * inherited countdown expires, OnPlayAuto takes the auto-sell path.
 */
using System.Collections;
using System.Collections.Generic;
using static dalmeTra.BlueMarbleM.Client.Global;
using System.Text;
using UnityEngine;


public sealed class GameUI_TollLackChoice : GameUIPopupWithAuto
{
	public GameObject GO_BankruptcyPanel;
	public GameObject GO_CitySelectPanel;
    public UILabel sellPrice;
    public UIButton SelectCompleteButton;
    public UIButton AutoSellButton;
    public UIButton LoanButton;
    public UILabel lackPrice;
    public UILabel BankruptLbl;
    public UILabel DescLbl;
    public UILabel AutoSelectLbl;
    public UILabel DisableGoldDescLbl;
    public GameObject DisableSelectObj;
    public UILabel LoadLbl;
    public UILabel GoldPriceLbl;
    public GameObject DisableGoldObj;
    public UILabel SellCompleLbl;
    public GameObject OverCountObj;
    public UILabel lbl_Bankrupcty_InfoCaption;
    private CPlayer m_Depter;
    private List<CBlock> m_Land;
    /// <summary>
    /// Amount shown in lackPrice and passed on to the loan popup.
    /// </summary>
    private long m_nPrice = 0;
    /// <summary>
    /// Running total shown in sellPrice. It starts at the lack amount plus the debtor's current
    /// money and grows with each SetSelectCityPrice call.
    /// </summary>
    private long m_nSelectPrice = 0;
    private long m_nGoldPrice = 0;
    private long m_nBonusPrice = 0;
    /// <summary>
    /// Loan state from Init. The values -1, -3 and -2 answer the loan button with a notice, and any
    /// other value opens the loan popup.
    /// </summary>
    private int m_nLoanState = 0;
    private string m_nGoldPriceStr;
    private bool bSelectCity = false;
    private List<CBlock> m_SelectLand;
    /// <summary>
    /// Bankruptcy confirmation popup, kept so the auto-sell path can remove it.
    /// </summary>
    private UI_CommonPopup popup;

    protected override void OnPlayAuto()
    {
        onClickSelectPanelAutoSell();
        InGamePoolManager.Recycle(this.gameObject, 0f);
    }
    public void Init(int _price, List<CBlock> _land, CPlayer _depter, CPlayer _creditor, int _sellInPvpState, int _loanInPvpState, long _needGold, long _chargeMoney)
    {

        AllowBackKey = true;
        OverCountObj.SetActive(false);

        if (m_SelectLand == null)
        {
            m_SelectLand = new List<CBlock>();
        }

        bSelectCity = false;

        m_Depter = _depter;
        m_Land = _land;
        m_nPrice = _price;
        // With _price 300 and 100 current money, sellPrice starts at 400.
        m_nSelectPrice = _price + _depter.CurrentMoney;
        m_nGoldPrice = _needGold;
        m_nBonusPrice = _chargeMoney;
        m_nLoanState = _loanInPvpState;

        // Selling is enabled only for state 1. The loan is disabled only for -1 and -3, so -2
        // leaves DisableGoldObj hidden and is handled in onClickSelectPanelLoan.
        bool sellEnable = _sellInPvpState == 1;
        bool loadEnable = _loanInPvpState != -1 && _loanInPvpState != -3;

        BankruptLbl.text = SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 65);
        AutoSelectLbl.text = SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 66);
        LoadLbl.text = SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 67);
        GoldPriceLbl.text = _needGold > 0 ? SingletonGO<GuiMGR>.Instance.NumberToStrComma(_needGold) : SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 165);
        m_nGoldPriceStr = GoldPriceLbl.text;
        SellCompleLbl.text = SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 68);

        sellPrice.text = SingletonGO<GuiMGR>.Instance.numberToStr(m_nSelectPrice, false);

        AutoSellButton.isEnabled = sellEnable;
        DisableSelectObj.SetActive(!sellEnable);

        if(sellEnable == false)
        { 
            DescLbl.text = SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 69);
        }
        else
        { 
            DescLbl.text = SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 64);
        }

        DisableGoldObj.SetActive(!loadEnable);
        // Init always ends on the city-sell panel, with the board marked for selection.
        onClickSelectPanelSellCity();
    }
	
	public void SetSelectCityPrice(int _price)
	{
		// Adds to the running total; for example, 400 plus 250 shows 650.
		m_nSelectPrice += _price;

        sellPrice.text = SingletonGO<GuiMGR>.Instance.numberToStr(m_nSelectPrice, false);
	}
	
	public void onClickSelectPanelSellCity()
	{
        GO_BankruptcyPanel.SetActive(false);
        GO_CitySelectPanel.SetActive(true);
        bSelectCity = true;

        lackPrice.text = SingletonGO<GuiMGR>.Instance.numberToStr(m_nPrice, false);

        // LandMGR marks the debtor's board for the sell choice. The auto-sell path undoes this
        // with SetForTollLackEnd.
        SingletonGO<LandMGR>.Instance.SetForTollLack(m_Depter);
	}

	public void onClickSelectPanelAutoSell()
	{
        if (popup != null)
        {
            // Closes a pending bankruptcy confirmation so it cannot act after the automatic sale.
            SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(popup, true);
            popup = null;
        }

        PacketSend.LandSell(8, null);
        SingletonGO<LandMGR>.Instance.SetForTollLackEnd(m_Depter);

        InGamePoolManager.Recycle(this.gameObject, 0f);
    }

	public void onClickSelectPanelBankruptcy()
	{
        UI_CommonPopup.DelOk delOk = () =>
        {
            PacketSend.LandSell(2, null);
            InGamePoolManager.Recycle(this.gameObject, 0f);
        };
        UI_CommonPopup.DelCancel delCancel = () =>
        {
            this.gameObject.SetActive(true);
        };

        // Hiding this object runs OnDisable, which pauses the countdown and removes the timer
        // popup. Cancel reactivates the object, so OnEnable starts a fresh countdown.
        this.gameObject.SetActive(false);

        string title = SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 65);
        string content = SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 71);
        popup = SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopup2(title, content, delOk, delCancel, null);
    }
	
	public void onClickSelectPanelLoan()
	{
        switch(m_nLoanState)
        {
            case -1:
            case -3:
                DisableGoldDescLbl.text = SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 255);
                DisableSelectObj.SetActive(false);
                // WaitObjActive shows the notice for three seconds.
                StopCoroutine(WaitObjActive(OverCountObj));
                StartCoroutine(WaitObjActive(OverCountObj));
                break;
            case -2:
                DisableGoldDescLbl.text = SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 254);
                DisableSelectObj.SetActive(false);
                StopCoroutine(WaitObjActive(OverCountObj));
                StartCoroutine(WaitObjActive(OverCountObj));
                break;
            default:
                GameUI_LoanDescPopup ui = InGamePoolManager.SpawnUI<GameUI_LoanDescPopup>(AssetBundlePathes.Ui_Prefab_Game,"GameUI_LoanDesc", true);
                // The loan popup gets the lack amount, the bonus, the gold price and its text,
                // plus this popup's panel depth and object.
                ui.Init(m_nPrice, m_nBonusPrice, m_nGoldPrice, m_nGoldPriceStr, RootPanel.depth, this.gameObject);
                break;
        }
	}

    IEnumerator WaitObjActive(GameObject gameObject)
    {
        // The parameter hides the component's own gameObject, so only the passed object is
        // toggled.
        gameObject.SetActive(true);

        yield return new WaitForSeconds(3.0f);

        gameObject.SetActive(false);
    }
	// 파산하기(포기하기)
	public void onClickBankrupctyPanelBankruptcy()
	{
        // Sends the bankruptcy code but, unlike the confirmed path, leaves this popup open.
        PacketSend.LandSell(2, null);
	}
	
	public void onClickBankruptcyPanelSellCity()
	{
        GO_BankruptcyPanel.SetActive(false);
        GO_CitySelectPanel.SetActive(false);
	}
	
	// @ 선택 창 닫기
	public void onClickSelectCityPanelCancel()
	{
        GO_BankruptcyPanel.SetActive(false);
        GO_CitySelectPanel.SetActive(false);
		bSelectCity = false;
	}
	
	public void onClickSelectCityPanelComplete()
	{
		// Nothing is sent until at least one city is chosen.
		if(m_SelectLand != null && m_SelectLand.Count == 0)
		{
			return;
		}

        int[] slotIds = new int[m_SelectLand != null ? m_SelectLand.Count : 0];
        for (int i = 0; i < m_SelectLand.Count; i++)
        {
            slotIds[i] = m_SelectLand[i].GetSlotId();
        }

        // Sends the chosen slot ids, then removes the warning balloon from every block in the land
        // list given to Init.
        PacketSend.LandSell(4, slotIds);
        foreach (CBlock lbs in m_Land)
		{
            GameObject go = ComUtils.GetGameObjectInChildren(lbs.gameObject, "Warning_balloon");
            if (go != null)
            {
                Destroy(go);
            }
        }

        InGamePoolManager.Recycle(this.gameObject, 0f);
    }

    protected override void BackButton()
    {
        // The back key leads to the bankruptcy confirmation, not to a plain close.
        onClickSelectPanelBankruptcy();
    }

    public override void ForceClose()
    {
        // Closes without sending anything to the server.
        InGamePoolManager.Recycle(this.gameObject, 0);
    }
}
