using dalmeTra.BlueMarbleM.Client;
using dalmeTra.BlueMarbleM.Client.UI;
using UnityEngine;
using static dalmeTra.BlueMarbleM.Client.Global;

/// <summary>
/// Item shop screen (panel(lobby_ui_shop_menu_Item), opened with a "category" intent). Its black
/// market products open the detail popups, which hand themselves this screen ("data_Shop") and
/// give the purchase reply back to ResponseBuyBlack.
/// </summary>
public sealed class LobbyUI_ShopMenu_GameItem : ViewController
{
	/// <summary>
	/// The reply to a black market purchase paid with the goods item goodsIdx: on success the top
	/// bar shows the new balances and a toast says the purchase went through.
	/// </summary>
	public void ResponseBuyBlack(WebResponse.ResponseData response, int goodsIdx)
	{
		// A failed response changes nothing.
		if (response.Success)
		{
			SingletonGO<ViewControllerMGR>.Instance.LobbyUITopMenu.CreateContents();
			SingletonGO<ViewControllerMGR>.Instance.ShowToast((SingletonGO<StrMGR>.Instance.GetString(15, 579)), 0, ToastType.toast_default, 1f);
		}
	}
}
