/*
 * Handles server replies to shop purchases. When a reply succeeds, each handler first rebuilds the
 * lobby top menu. After that, a character purchase opens the character gacha scene, an ooparts
 * purchase opens the ooparts gacha scene, and any other purchase shows a toast. Failed replies
 * change nothing.
 */
using dalmeTra.BlueMarbleM.Client;
using dalmeTra.BlueMarbleM.Client.UI;
using UnityEngine;
using UnityHelper.AssetBundles;
using static dalmeTra.BlueMarbleM.Client.Global;

public sealed class LobbyUI_ShopMenu : ViewController
{
	public UIPanel m_ShopListScrollPanel;

	public UIGrid m_ShopListGrid;

	public GameObject m_ShopListPrefab;

	public override void DestroyContents()
	{
	}

	/// <summary>
	/// Hides the earth model only when the back-root controller is a LobbySceneController, before
	/// loading the character gacha prefab from the gacha bundle.
	/// </summary>
	private void ResponseBuyChar(WebResponse.ResponseData response)
	{
		if (response.Success)
		{
			SingletonGO<ViewControllerMGR>.Instance.LobbyUITopMenu.CreateContents();
			LobbySceneController lobbySceneController = SingletonGO<ViewControllerMGR>.Instance.GetBackRootViewController() as LobbySceneController;
			
			if (lobbySceneController != null)
			{
				lobbySceneController.SetEarthModelEnable(false, true);
			}
			
			GameObject gameObject = UnityHelper.AssetBundles.AssetBundleManagerExtensions.LoadAndInstantiate(AssetBundlePathes.Ui_Prefab_Gacha, "character_gacha_scene", null, true);
			if (gameObject != null)
			{
				MainUI_Character_Gacha component = gameObject.GetComponent<MainUI_Character_Gacha>();
				if (component != null)
				{
				}
			}
		}
	}

	private void ResponseBuyOparts(WebResponse.ResponseData response)
	{
		if (response.Success)
		{
			SingletonGO<ViewControllerMGR>.Instance.LobbyUITopMenu.CreateContents();
			// The direct cast throws InvalidCastException if the loaded controller is of another
			// type; a null result passes through.
			MainUI_Ooparts_Gacha mainUI_Ooparts_Gacha = (MainUI_Ooparts_Gacha)SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(AssetBundlePathes.Ui_Prefab_Gacha, "ooparts_gacha_scene", GameCommon.m_UiCenter, null, null, null, false);
			if (mainUI_Ooparts_Gacha != null)
			{
			}
		}
	}

	private void ResponseBuyCommon(WebResponse.ResponseData response)
	{
		if (response.Success)
		{
			SingletonGO<ViewControllerMGR>.Instance.LobbyUITopMenu.CreateContents();
			// The toast text is string 579 of the OUTGAMEUI category.
			SingletonGO<ViewControllerMGR>.Instance.ShowToast((SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 579)), 0, ToastType.toast_default, 1f);
		}
	}

	public void OnClickShopClose()
	{
		// DestroyContents is empty, so removing the controller has no shop-specific cleanup.
		SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this, true);
	}
}
