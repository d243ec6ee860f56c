/// <summary>
/// Names the saved state of the downloaded resources: the PlayerPrefs keys of the last resource
/// version (read by MainUI_Title, written by UIPatchWindow) and of the game theme (read by
/// LogoSceneController, written by LobbySceneController).
/// </summary>
public static class ResourceAssethelper
{
    public static class PlayerPrefsKey
    {
        public const string LastResourceVersion = "LastResourceVersion";
        public const string GameTheme = "GameTheme";
        public const string GameThemeData = "GameThemeData";
    }
}
