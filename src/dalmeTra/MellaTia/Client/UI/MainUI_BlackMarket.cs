/*
 * Shows a black market notice in one of two forms and can jump to the shop. SetOpen(0) shows the
 * open panel; SetOpen(1) shows the appearance panel and closes the view after five seconds.
 * OnClickGoShop stops that timer, removes view controllers above the bottom of the active list,
 * then requests shop list 2. On success it opens the shop item menu unless that menu is already on
 * top, and it closes this view.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using dalmeTra.BlueMarbleM.Client;

namespace dalmeTra.MellaTia.Client.UI
{
    public class MainUI_BlackMarket : ViewController
    {
        public GameObject BlackMarketOpen;
        public GameObject BlackMarketEmergence;
	    #region UI
	    public void SetOpen(int Open)
        {
            AllowBackKey = true;

            // Any other value shows neither panel but still turns on the back key.
            switch (Open)
            {
                case 0:
                    BlackMarketOpen.SetActive(true);
                    break;
                case 1:
                    BlackMarketEmergence.SetActive(true);
                    StartCoroutine(coClosePopup());
                    break;
            }
        }

        IEnumerator coClosePopup()
        {
            yield return new WaitForSeconds(5f);
            BackButton();
        }

        /// <summary>
        /// 상점가기 버튼
        /// </summary>
        public void OnClickGoShop()
        {
            StopAllCoroutines();
            // Walks down from the top to index 1, so index 0 is never removed, and removes only
            // while the lobby is not on top. Each controller removed above index 1 first flags the
            // one below it with IsDontCreateContents. Example with 4 active: i=3 flags [2] and
            // removes [3], i=2 flags [1] and removes [2], and i=1 removes [1] with no flag.
            for (int i = SingletonGO<ViewControllerMGR>.Instance.m_ActiveList.Count - 1; i > 0; i--)
            {
                if (ViewControllerMGR.TopViewController != LobbySceneController.Instance)
                {
                    if (i != 1)
                    {
                        SingletonGO<ViewControllerMGR>.Instance.m_ActiveList[i - 1].IsDontCreateContents = true;
                    }
                    SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(SingletonGO<ViewControllerMGR>.Instance.m_ActiveList[i]);
                }
            }

            WebRequest.ShopUserList(2, ResponseShopList);
        }

        private void ResponseShopList(WebResponse.ResponseData response)
        {
            if (response.Success)
            {
                Dictionary<string, object> param = new Dictionary<string, object>();
                param.Add("Response", response);
                param.Add("category", "black");

                // Prevents opening a second item menu when one is already on top.
                if (SingletonGO<ViewControllerMGR>.Instance.GetTopViewController().GetType() != typeof(LobbyUI_ShopMenu_GameItem))
                {
                    LobbySceneController.Instance.m_LobbyUITopMenu.OnMoveAlertPopup();
                    SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(Global.AssetBundlePathes.Ui_Prefab_Lobby, "panel(lobby_ui_shop_menu_Item)", GameCommon.m_UiCenter, param);
                }

                // Closes this view even when the menu was already on top; a failed response leaves
                // the view open.
                BackButton();

            }
        }

        protected override void BackButton()
        {
            if(AllowBackKey)
            SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this);
        }
        #endregion
    }
}
