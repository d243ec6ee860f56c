/*
 * Collaboration button of the management menu; a click calls LobbySceneController.OnClickCollabo.
 * The parent menu shows or hides this object from AppMGR.UseCollaborationSystem each time the
 * parent is enabled.
 */
using UnityEngine;

namespace dalmeTra.MellaTia.Client.UI
{
    using UI;

    /// <summary> 매니저 메뉴 : 협업 </summary>
    public sealed class UILobbyManagementMenuCollaboration : MonoBehaviour
    {
        [Space]
        public UILobbyManagementMenu menu;

        [Space]
        public UISprite uiSpriteButton;

        public UISprite uiSpriteNoticeNew;

        public GameObject fxCollaborationAppearanceMark;

        public UISprite uiSpriteNotAvailableYet;

        public UILabel uiLabelNotAvailableYet;

        void Awake()
        {
        }

        public void OnClickButton()
        {
            LobbySceneController.Instance.OnClickCollabo();
        }
    }
}
