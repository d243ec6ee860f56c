/*
 * A loan popup showing the needed and bonus amounts, a gold price and the user's current gold.
 * Loan sends a LandSell request with 1 and then closes both this popup and the parent passed to
 * Init. Cancel and the back key close only this popup.
 */
using UnityEngine;
using dalmeTra.BlueMarbleM.Client;

public class GameUI_LoanDescPopup : ViewController {
	
	public UILabel DescLabel;	
	public UILabel NeedPriceLabel;	
	public UILabel BonusLabel;	
	public UILabel GoldPriceLabel;	
	public UILabel CurGoldLabel;

	private long NeedGoldPrice;
	private GameObject ParentObj;

	/// <summary>
	/// The last parameter is the parent popup; its name hides the component's own gameObject inside
	/// this method.
	/// </summary>
	public void Init(long needprice, long bonusprice, long needgoldprice, string goldPriceStr,int depth,GameObject gameObject)
	{
		ParentObj = gameObject;
		
		// Depth plus 10 keeps this panel drawn above the parent's.
		RootPanel.depth = depth + 10;		
		AllowBackKey = true;
		NeedGoldPrice = needgoldprice;
		NeedPriceLabel.text = SingletonGO<GuiMGR>.Instance.numberToStr(needprice, false);
		BonusLabel.text = SingletonGO<GuiMGR>.Instance.numberToStr(bonusprice, false);
		GoldPriceLabel.text = goldPriceStr;
		CurGoldLabel.text = SingletonGO<GuiMGR>.Instance.NumberToStrComma(SingletonGO<UserAccount>.Instance.UserInfo.Gold);			
	}
	
	public void OnClickCancel()
	{
		BackButton();
	}

	public void OnClickLoan()
	{		
		// Recycles itself through BackButton first, then the parent.
		PacketSend.LandSell(1 , null);
		BackButton();
		InGamePoolManager.Recycle(ParentObj, 0);
	}
	
	protected override void BackButton()
	{
		if(AllowBackKey)
		{			
			base.StopAllCoroutines();
			InGamePoolManager.Recycle(gameObject, 0);
		}
	}
}
