/*
 * Shop button of the management menu; it holds the button sprites, a limited-shop effect and black
 * market alert sprite and time label, and a click calls LobbySceneController.OnClickShop.
 */
using UnityEngine;

namespace dalmeTra.MellaTia.Client.UI
{
	using UI;
	
	/// <summary> 매니저 메뉴 : 상점 </summary>
	public sealed class UILobbyManagementMenuShop : MonoBehaviour
	{
		[Space]
		public UILobbyManagementMenu menu;

		[Space]
		public UISprite uiSpriteButton;

		public UISprite uiSpriteNoticeNew;

		public ParticleSystem fxShopLimited;

		public UISprite uiSpriteAlertBlackMarket;

		public UILabel uiLabelBlackMarketTime;

		void Awake () {}

		public void OnClickButton()
		{
			LobbySceneController.Instance.OnClickShop();
		}
	}
}
