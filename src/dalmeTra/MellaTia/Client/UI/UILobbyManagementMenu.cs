/*
 * Parent of the lobby management menu buttons and holds a reference to each one. Every time it is
 * enabled, it shows or hides the collaboration button to match AppMGR.UseCollaborationSystem.
 */
using UnityEngine;

namespace dalmeTra.MellaTia.Client.UI
{
	using UI;
	
	/// <summary> 매니저 메뉴 : 부모 </summary>
	public sealed class UILobbyManagementMenu : MonoBehaviour
	{
		[Space]
		public UILobbyManagementMenuDice menuDice;

		public UILobbyManagementMenuCharacter menuCharacter;
		public UILobbyManagementMenuCostume menuCostume;

		public UILobbyManagementMenuShop menuShop;

        public UILobbyManagementMenuHero menuHero;

        public UILobbyManagementMenuCollaboration menuCollaboration;

        void Awake ()
		{
		}

		void Start()
		{
		}

		void OnEnable()
		{
			SetupDefault();
		}

		void SetupDefault()
		{
			//협업 기능을 켜 놨는데 메뉴가 비활성화 되면 활성화 한다.
			if (menuCollaboration.gameObject.activeSelf != SingletonGO<AppMGR>.Instance.UseCollaborationSystem)
			{
				menuCollaboration.gameObject.SetActive(SingletonGO<AppMGR>.Instance.UseCollaborationSystem);
			}
		}
	}
}
