/*
 * Hero button of the management menu; it holds a parent reference, the button and new-notice
 * sprites, and a not-available-yet sprite and label, and a click calls
 * LobbySceneController.OnClickHeroManagement.
 */
using UnityEngine;

namespace dalmeTra.MellaTia.Client.UI
{
    using UI;

    public sealed class UILobbyManagementMenuHero : MonoBehaviour
    {
        [Space]
        public UILobbyManagementMenu menu;

        [Space]
        public UISprite uiSpriteButton;

        public UISprite uiSpriteNoticeNew;

        public UISprite uiSpriteNotAvailableYet;

        public UILabel uiLabelNotAvailableYet;

        void Awake() { }

        public void OnClickButton()
        {
            LobbySceneController.Instance.OnClickHeroManagement();
        }
    }
}
