/*
 * Coupon entry popup. The OK click sends the typed code to the server. On success, a common popup
 * lets the player either close this popup and the settings view, or close both and open the
 * mailbox.
 */
using UnityEngine;

public class UI_CouponInputPopup : ViewController
{
	public UILabel m_InputLabel;
	public BoxCollider m_OKCol;

	LobbyUI_Setting m_LobbyUI_Setting;

	public void SetLobbyUI_Setting(LobbyUI_Setting tLobbyUI_Setting)
	{
		m_LobbyUI_Setting = tLobbyUI_Setting;
	}

	public override void CreateContents()
	{ 
		AllowBackKey = true; 
	}

	public override void DestroyContents()
	{ 
	}

	protected override void BackButton()
	{
		if (AllowBackKey)
		{
			SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this);
		}
	}

	public void OnClickCoupon()
	{
		// The OK collider stays off until CouponCallBack runs, on success or failure, so the code
		// cannot be sent twice in the meantime.
		m_OKCol.enabled = false;

		WebRequest.UseCoupon(m_InputLabel.text, CouponCallBack);
	}

	void CouponCallBack(WebResponse.ResponseData Response)
	{
		if (Response.Success)
		{
			UI_CommonPopup.DelOk delOk = delegate
			{
				SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this);

				SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(m_LobbyUI_Setting);
			};
			UI_CommonPopup.DelCancel delCancel = delegate
			{
				SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this);

				SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(m_LobbyUI_Setting);

				LobbySceneController.Instance.m_LobbyUITopMenu.OnClickMail();
			};
			var t1 = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 641);
			var t2 = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 638);
			var popup = SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut(t1, t2, delOk, delCancel);
			// Puts the lobby top menu two depth levels below this popup's panel.
			LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(RootView.GetComponent<UIPanel>().depth - 2);
			// Relabels both buttons. Calling SetButtons again lays the triggers out again for the
			// ok and cancel callbacks already stored.
			popup.SetButtons(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 13), SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 637));
			popup.m_CancelSprite.spriteName = "btn_common_11";
			popup.m_CancelLabel.effectColor = new Color32(161, 38, 81, 255);
		}
		m_OKCol.enabled = true;
	}
}
