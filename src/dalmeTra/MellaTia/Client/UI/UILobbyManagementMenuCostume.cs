/*
 * Costume button of the management menu; it holds a reference back to the parent menu and its
 * sprites, and a click calls LobbySceneController.OnClickCostumeList.
 */
using UnityEngine;

namespace dalmeTra.MellaTia.Client.UI
{
	using UI;
	
	/// <summary> 매니저 메뉴 : 의상 </summary>
	public sealed class UILobbyManagementMenuCostume : MonoBehaviour
	{
		[Space]
		public UILobbyManagementMenu menu;

		[Space]
		public UISprite uiSpriteButton;

		public UISprite uiSpriteNoticeNew;

		void Awake () {}

		public void OnClickButton()
		{
			LobbySceneController.Instance.OnClickCostumeList();
		}
	}
}
