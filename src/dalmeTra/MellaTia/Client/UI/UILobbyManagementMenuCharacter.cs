/*
 * Character button of the management menu; it holds a reference back to the parent menu and its
 * sprites, and a click calls LobbySceneController.OnCharacterMenuClick.
 */
using UnityEngine;

namespace dalmeTra.MellaTia.Client.UI
{
	using UI;
	
	/// <summary> 매니저 메뉴 : 캐릭터 </summary>
	public sealed class UILobbyManagementMenuCharacter : MonoBehaviour
	{
		[Space]
		public UILobbyManagementMenu menu;

		[Space]
		public UISprite uiSpriteButton;

		public UISprite uiSpriteNoticeNew;

		void Awake () {}

		public void OnClickButton()
		{
			LobbySceneController.Instance.OnCharacterMenuClick();
		}
	}
}
