using System.Collections.Generic;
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
	public UIRecycleListScroll m_ShopListScroll;
	public UILabel m_RefreshCountLabel;

	private BlackShopInfo m_BlackShop;
	private List<BlackShopProduct> m_BlackList;

	public override void CreateContents()
	{
		SingletonGO<ViewControllerMGR>.Instance.LobbyUITopMenu.UpdateToggleTopMenu(true, false);
		SingletonGO<ViewControllerMGR>.Instance.LobbyUITopMenu.gameObject.SetActive(true);

		// The caller's list is used once; coming back from a popup asks for the list again.
		if (Intent != null && Intent.ContainsKey("Response"))
		{
			WebResponse.ResponseData resData = Intent["Response"] as WebResponse.ResponseData;
			Intent.Remove("Response");
			BlackListCallBack(resData, false);
		}
		else
		{
			AllowBackKey = false;
			UICamera.ignoreAllEvents = true;
			WebRequest.ShopUserList(2, response => BlackListCallBack(response, false));
		}
	}

	// The list's answer shows the black market's current products; a reload's answer, the ones it updated.
	private void BlackListCallBack(WebResponse.ResponseData response, bool reloaded)
	{
		AllowBackKey = true;
		UICamera.ignoreAllEvents = false;

		if (response.Success)
		{
			var responseData = WebResponseShopList.Create(response);
			m_BlackShop = reloaded ? responseData.blackshop.updated : responseData.blackshop.current;
			m_BlackList = reloaded ? responseData.blackshopproduct.updated : responseData.blackshopproduct.current;
			SetBlackList();
		}
	}

	private void SetBlackList()
	{
		m_RefreshCountLabel.text = string.Format("{0} / {1}", m_BlackShop.TryCnt, SingletonGO<TableMGR>.Instance.SystemInfoData.GetBlackShopRefreshCount.val);

		UIRecycleListScroll.OnInitializeItem onInitializeItem = (go, seq) =>
		{
			UIShopDisplayInfo uiInfo = go as UIShopDisplayInfo;
			uiInfo.Index = seq;
			BlackShopProduct product = m_BlackList[seq];

			CAdventureItemInfo advItem = SingletonGO<TableMGR>.Instance.GetAdventureItemInfoByIdx(product.ItemIdx, true);
			uiInfo.NameLabel.text = advItem != null ? SingletonGO<StrMGR>.Instance.GetString(advItem.NameStrIdx) : string.Empty;
			uiInfo.ItemCount.text = string.Format("x {0}", ComUtils.GetComma(product.ItemCnt));
			uiInfo.Price.text = ComUtils.GetComma(product.FinalItemCnt);
			// A product bought from this list is sold out.
			uiInfo.BottomBg.gameObject.SetActive(product.BuyCnt > 0);

			uiInfo.uiEventTrigger.onClick.Clear();
			if (product.BuyCnt == 0)
			{
				EventDelegate ed = new EventDelegate(this, "OnBlackItemClick");
				EventDelegate.Parameter parameter = new EventDelegate.Parameter();
				parameter.value = product;
				parameter.expectedType = typeof(BlackShopProduct);
				ed.parameters[0] = parameter;
				uiInfo.uiEventTrigger.onClick.Add(ed);
			}
		};
		m_ShopListScroll.onInitializeItem = onInitializeItem;
		m_ShopListScroll.Init(m_BlackList.Count, true);
	}

	/// <summary>
	/// Opens the product's detail popup: a character's, an oopart's, or an adventure item's.
	/// </summary>
	void OnBlackItemClick(BlackShopProduct product)
	{
		Dictionary<string, object> intent = new Dictionary<string, object>();
		intent.Add("data_BlackProduct", product);
		intent.Add("data_Shop", this);

		string popup = "panel(lobby_ui_adventureItem_detail_info_popup)";
		if (product.ItemType == H_ITEM_TYPE.CHAR)
		{
			popup = "panel(lobby_ui_blackshop_character_detail_info_popup)";
		}
		else if (product.ItemType == H_ITEM_TYPE.OOPARTS)
		{
			popup = "panel(lobby_ui_character_menu_ooparts_detail_info_popup)";
		}
		SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(AssetBundlePathes.Ui_Prefab_Lobby, popup, GameCommon.m_UiCenter, intent);
	}

	/// <summary>
	/// 블랙마켓 새로고침 버튼
	/// </summary>
	public void OnClickBlackRefresh()
	{
		AllowBackKey = false;
		UICamera.ignoreAllEvents = true;
		WebRequest.ShopBlackRefreash(m_BlackShop.ShopIdx, response => BlackListCallBack(response, true));
	}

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
			SingletonGO<ViewControllerMGR>.Instance.ShowToast((SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 579)), 0, ToastType.toast_default, 1f);
		}
	}

	public void OnClickShopClose()
	{
		SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this, false);
	}

	#region Override
	protected override void BackButton()
	{
		OnClickShopClose();
	}
	#endregion
}
