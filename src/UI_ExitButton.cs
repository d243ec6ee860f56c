/*
 * Handles the in-game exit button by opening the exit flow that fits the current mode, and keeps
 * the opened UI in exitUI; the remaining methods end a stage by exiting.
 */
using UnityEngine;
using dalmeTra.BlueMarbleM.Client;
using static dalmeTra.BlueMarbleM.Client.Global;
using UnityEngine.Events;

public sealed class UI_ExitButton : MonoBehaviour
{
	[HideInInspector]
	public GameObject exitUI = null;

	public void onClickExit()
	{
		// Ignored unless a game is in progress.
		if (GameController.Instance.IsGamePlaying == false)
		{
			return;
		}

		// Spectators get a confirm popup whose yes exits the game; cancel does nothing.
		if (GameClient.Instance.SpectorMode)
        {
			UI_CommonPopup.DelOk delYes = () =>
			{
				GameClient.Instance.ExitGame();
			};
			UI_CommonPopup.DelCancel delCancel = () =>
			{
			};

			SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopup2(
				SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 626),
				SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 243),
				delYes,
				delCancel,
				null);

			return;
		}

		// PvP and friendly matches open the decide-lose screen and call its Init.
		if (SingletonGO<AppMGR>.Instance.GameMode == GameController.GameMode.Pvp || SingletonGO<AppMGR>.Instance.GameMode == GameController.GameMode.Friendly)	/// pvp에서 중간 종료 시
		{
			var ui = SingletonGO<ViewControllerMGR>.Instance.CreateUIOverInGameUIGroup(AssetBundlePathes.Ui_Prefab_Game, "GameUI_Decide_Lose").GetComponent<GameUI_DecideLose>();
			exitUI = ui.gameObject;
			ui.Init();
		}
		else if (SingletonGO<AppMGR>.Instance.GameMode == GameController.GameMode.Story)
		{
			// Story mode reuses the exit screen from an earlier press while it still exists.
			if (exitUI != null)
				exitUI.gameObject.SetActive(true);
			else
				exitUI = SingletonGO<ViewControllerMGR>.Instance.CreateUIOverInGameUIGroup(AssetBundlePathes.Ui_Prefab_Game, "GameUI_StoryExit");
		}
		else
		{
			UI_CommonPopup.DelOk delYes = () =>
			{
				// A Challenge exit is recorded as a loss and sets the next load action to the
				// challenge scene before exiting.
				if(SingletonGO<AppMGR>.Instance.GameMode == GameController.GameMode.Challenge)
				{
					SingletonGO<UserAccount>.Instance.ThisResultGame.IsWin = false;
					SingletonGO<AppMGR>.Instance.OnLoadAction = new UnityAction(AppMGR.Instance.OnLoadChallengeScene);
				}
				GameClient.Instance.ExitGame();
			};
			UI_CommonPopup.DelCancel delCancel = () => { };

			exitUI = SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopup(
				SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 114),
				SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 673),
				delYes,
				delCancel).gameObject;
		}
	}

	void RequestStageEnd()
	{
		// Relies on enum order: every mode from FriendlyObserver upward exits directly.
		if (GameController.Instance.Mode >= GameController.GameMode.FriendlyObserver)
		{
			SingletonGO<AppMGR>.Instance.ExitGame();

			return;
		}

		switch (GameController.Instance.Mode)
		{
			case GameController.GameMode.Story:
				{
					CGameModeInfoBase gameModeInfoCG = AppMGR.Instance.ModeInfo;
				}
				break;
		}
	}

	void ResponseStageEnd(WebResponse.ResponseData response)
	{
		// Exits only on a successful response; a failed one is ignored.
		if (response.Success == true)
		{
			SingletonGO<AppMGR>.Instance.ExitGame();
		}
	}
}
