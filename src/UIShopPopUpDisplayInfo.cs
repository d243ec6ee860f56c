/*
 * View for the shop purchase popup, holding its buttons, event triggers and gold shop labels. It
 * keeps the lobby top menu layered below its own panel and turns a collaboration effect object on
 * and off.
 */
using UnityEngine;

using UnityHelper;

using dalmeTra.BlueMarbleM.Client;

public class UIShopPopUpDisplayInfo : UIItemDisplayInfo
{
	public UILabel BuyLabel;
	public UIButton BuyButton;

	public UIButton OkButton;
	public UIButton CancelButton;
	public UIButton CenterButton;

	public UIEventTrigger BuyTrigger;
	
	public UIEventTrigger OkTrigger;
	public UIEventTrigger CancelTrigger;
	public UIEventTrigger CenterTrigger;

	public UILabel GoldShopName;
	public UILabel GoldShopBonus;
	public UILabel GoldShopGoodsName;
		
	private void Start()
	{
		// Puts the top menu two depths below this view's UIPanel, so RootView must carry a
		// UIPanel; OnResume repeats this when the view comes back.
		LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(RootView.GetComponent<UIPanel>().depth - 2);
	}

	public override void OnResume()
	{
		LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(RootView.GetComponent<UIPanel>().depth - 2);
	}

    public void OnClickOnRightOfDefense()
	{
		FXCollaboObj.SetActive(true);
	}

	public void OnClickOffRightOfDefense()
	{
		FXCollaboObj.SetActive(false);
	}
}
