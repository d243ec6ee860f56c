/*
 * Maps window id constants to prefab asset names for NGUIWindowManager.CreateWindow; ids with no
 * case, such as OUT_WINDOW_TOP_MENU and OUT_WINDOW_SHOP, return the initial string.Empty.
 */
using UnityEngine;

public static class NGUIWindowDefine 
{
	public const int OUT_WINDOW_LOBBY = 1;
	public const int OUT_WINDOW_TOP_MENU = 2;
	public const int OUT_WINDOW_SHOP = 3;
	public const int OUT_WINDOW_ATTENCE = 4;
	public const int OUT_WINDOW_TRANSITION_SCREEN = 5;
	public const int OUT_WINDOW_STORY = 6;

	public static string GetAssetName(int id)
	{
		string assetName = string.Empty;

		switch(id)
		{
		case OUT_WINDOW_LOBBY:
			assetName = "panel(lobby)";
			break;

		case OUT_WINDOW_ATTENCE:
			assetName = "panel(lobby_ui_Attence)";
			break;

		case OUT_WINDOW_TRANSITION_SCREEN:
			assetName = "panel(ui_transition_screen)";
			break;

		case OUT_WINDOW_STORY:
			assetName = "panel(story_chapter)";
			break;
		}

		return assetName;
	}
}
