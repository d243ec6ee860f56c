/*
 * In-game button that, only while a game is playing, spawns the story tip popup from the pool and
 * keeps a reference to it.
 */
using UnityEngine;
using static dalmeTra.BlueMarbleM.Client.Global;

public sealed class UI_StoryTipButton : MonoBehaviour
{
	[HideInInspector] public ViewController tipPopup = null;

	public void OnClickShowStoryTip()
	{
		if (!GameController.Instance.IsGamePlaying) return;

		tipPopup = InGamePoolManager.SpawnUI(AssetBundlePathes.Ui_Prefab_Game, "ui_story_tip_popup", true);
	}
}
