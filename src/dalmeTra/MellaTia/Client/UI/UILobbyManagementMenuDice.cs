/*
 * Dice button of the management menu, with a reference to the parent menu, its sprite and a sale
 * label; a click calls LobbySceneController.OnDiceMenuClick.
 */
using UnityEngine;

namespace dalmeTra.MellaTia.Client.UI
{
	using UI;
	
	/// <summary> 매니저 메뉴 : 주사위 </summary>
	public sealed class UILobbyManagementMenuDice : MonoBehaviour
	{
		[Space]
		public UILobbyManagementMenu menu;

		[Space]
		public UISprite uiSpriteButton;

		public UILabel uiLabelSale;

		void Awake () {}

		public void OnClickButton()
		{
			LobbySceneController.Instance.OnDiceMenuClick();
		}
	}
}
