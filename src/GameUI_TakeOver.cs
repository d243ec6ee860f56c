/*
 * Shows a popup offering to take over a land, with the price, any discount and the money left
 * afterwards. Init computes the price, fills the labels and closes at once when the new owner is
 * bankrupt or cannot pay the discounted price. OnClickTakeOver sets bTaken only when the owner can
 * pay. Every close goes through OnClickClose, which sends the choice for the land when one is set
 * (false under auto-play) and recycles the popup.
 */
using dalmeTra.BlueMarbleM.Client;

public sealed class GameUI_TakeOver : GameUIPopupWithAuto
{
	/// <summary>
	/// Cleared in Init after the inputs pass the null check, and set true on every close.
	/// </summary>
	public bool isDone { get; private set; }

	/// <summary>
	/// Reset in Init and set only after the affordability check passes.
	/// </summary>
	bool bTaken = false;


	public UILabel Title;
	public UISprite Flag;
	public UILabel Text;

	public UILabel PriceTitle;
	public UILabel Price;

	public UILabel DCPrice;

	public UILabel LeftMoneyTitle;
	public UILabel LeftMoney;

	public UILabel TakeOver;
	public UILabel TakeOverPrice;
	public UISprite TakeGold;
	public UISprite TakeSoldier;

	public UILabel NotTakeOver;

	CPlayer NewOwner = null;
	CBlock LandToBeTaken = null;

	/// <summary>
	/// The full price and the discount; the player pays m_nPrice minus m_nDcPrice.
	/// </summary>
	int m_nPrice;
	int m_nDcPrice;
	protected override void OnPlayAuto()
	{
		OnClickClose();
	}

	public void OnClickTakeOver()
	{
		if (IsTakeOverAvailable() == false)
		{
			return;
		}

		SoundManager.Instance.PlaySound("City_Takeover", SoundInfoData.SoundType.VOICE);

		bTaken = true;

		OnClickClose();
	}

	bool IsTakeOverAvailable()
	{
		if (NewOwner == null || LandToBeTaken == null)
		{
			return false;
		}

		// With price 1000 and discount 200 the owner needs at least 800, or a toast is shown and
		// the take-over is refused.
		if (NewOwner.CurrentMoney < m_nPrice - m_nDcPrice)
		{
			string _str = SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 44);
			SingletonGO<ViewControllerMGR>.Instance.ShowToast(_str);
			return false;
		}


		return true;
	}

	public void OnClickClose()
	{
		GameController gameCtrl = GameController.Instance;
		if (gameCtrl != null && LandToBeTaken != null)
		{
			// Under auto-play the popup always declines, whatever bTaken holds.
			if (SingletonGO<AppMGR>.Instance.IsAutoPlay())
			{
				PacketSend.TakeOverAction(LandToBeTaken.GetSlotId(), false);
			}
			else
			{
				PacketSend.TakeOverAction(LandToBeTaken.GetSlotId(), bTaken);
			}
		}

		isDone = true;
		InGamePoolManager.Recycle(this.gameObject, 0.0f);

	}

	/// <summary>
	/// With a null land or owner it returns before isDone is cleared, so state from an earlier use
	/// remains.
	/// </summary>
	public void Init(CBlock _land, CPlayer _newOwner, int _price = 0, int _DcPrice = 0)
	{
		bTaken = false;

		if (_land == null || _newOwner == null)
		{
			return;
		}

		isDone = false;

		// A bankrupt owner closes at once for this land, and setup below is skipped.
		if (_newOwner.IsBankrupted)
		{
			LandToBeTaken = _land;
			OnClickClose();
			return;
		}

		LandToBeTaken = _land;
		NewOwner = _newOwner;

		// The default price is twice GetAllBuildingCost(100); a positive _price replaces it.
		m_nPrice = LandToBeTaken.GetAllBuildingCost(100) * 2;

		if( _price > 0)
		{
			m_nPrice = _price;
		}

		if( _DcPrice > 0 )
		{
			m_nDcPrice = _DcPrice;
			DCPrice.text = "-" + SingletonGO<GuiMGR>.Instance.numberToStr( m_nDcPrice );
			DCPrice.gameObject.SetActive( true );
		}
		else
		{
			m_nDcPrice = 0;
			DCPrice.gameObject.SetActive( false );
		}

		Title.text = _land.Name;
		Flag.spriteName = SingletonGO<TableMGR>.Instance.GetResBlockByIdx(_land.GetBaseInfo().Idx).FlagName;
		Text.text = SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 41);
		PriceTitle.text = SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 3);
		Price.text = SingletonGO<GuiMGR>.Instance.numberToStr(m_nPrice);

		TakeOverPrice.text = SingletonGO<GuiMGR>.Instance.numberToStr(m_nPrice - m_nDcPrice);
		TakeGold.gameObject.SetActive(false);
		TakeSoldier.gameObject.SetActive(false);
		// A CapitalType of 1 shows the gold icon; any other value shows the soldier icon.
		if (SingletonGO<AppMGR>.Instance.SettingInfo.CapitalType == 1)   //돈
		{
			TakeGold.gameObject.SetActive(true);
		}
		else //용병
		{
			TakeSoldier.gameObject.SetActive(true);
		}

		LeftMoneyTitle.text = SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 42);
		// Money left is current money minus the discounted price, so 1500 money, price 1000 and
		// discount 200 gives 700.
		LeftMoney.text = SingletonGO<GuiMGR>.Instance.numberToStr(_newOwner.CurrentMoney - m_nPrice + m_nDcPrice);

		TakeOver.text = SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 94);
		NotTakeOver.text = SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 96);

		// Auto-close compares money with the discounted price.
		if (NewOwner.CurrentMoney < m_nPrice - m_nDcPrice)
		{
			OnClickClose();
		}

		AllowBackKey = true;
	}
    /// <summary>
    /// Back closes the popup and sends the current bTaken choice.
    /// </summary>
    protected override void BackButton()
    {
        OnClickClose();
    }
}
