/*
 * Holds a theme as an indexed list of GameThemeItem entries, each pairing a key with a
 * configuration type and string values. In the items built here, the first value is an asset
 * bundle path and the second is an asset name. Create turns one ThemeDataTable row into five items
 * with fixed keys, two of which are looked up by the controllers: "BgmMain-Default" for music and
 * "LobbyTheme" for the lobby. Key lookups trim the search key and ignore case, and every
 * array-returning accessor hands out a fresh copy. TestConfigureGameTheme builds a fixed theme
 * with id 1 by hand and registers it with GameThemeManager.
 */
using System.Collections.Generic;
using System.Linq;
using dalmeTra.BlueMarbleM.Client;
using dalmeTra.BlueMarbleM.Client.Data;


namespace dalmeTra.BlueMarbleM.Client.Theme
{
    public class GameTheme
    {
        /// <summary>
        /// Theme id matched by GameThemeManager.GetTheme; Create fills it from ThemeIdx.
        /// </summary>
        private int index;
        public readonly bool isDefaultTheme;
        private List<GameThemeItem> items = new List<GameThemeItem>();


        /// <summary>
        /// The items list is kept by reference, so later changes the caller makes to that list show
        /// up in this theme; the field initializer is overwritten here.
        /// </summary>
        public GameTheme(int index, List<GameThemeItem> items = null, bool isDefaultTheme = false)
        {
            this.index = index;
            this.items = items;
            this.isDefaultTheme = isDefaultTheme;
        }


        #region Static Util Methods
        /// <summary>
        /// Returns null for null data; otherwise the five items are always added in the same order,
        /// whatever the row's values are.
        /// </summary>
        public static GameTheme Create(ThemeDataTable.Data data)
        {
            if (data == null) return null;

            List<GameThemeItem> items = new List<GameThemeItem>();

            List<string> themeBgmValues = new List<string>();
            themeBgmValues.Add(Global.AssetBundlePathes.Sound_Bgm);
            themeBgmValues.Add(data.BGM);
            // Values become [Sound_Bgm bundle path, data.BGM], under the key the BGM controller
            // looks up.
            GameThemeItem gameThemeItemBgmMainDefault = new GameThemeItem("BgmMain-Default", GameThemeItem.eConfigurationType.ChangeAudio, themeBgmValues);
            items.Add(gameThemeItemBgmMainDefault);


            List<string> themeTitleBgValues = new List<string>();
            themeTitleBgValues.Add(Global.AssetBundlePathes.Ui_Prefab_Title);
            themeTitleBgValues.Add(data.TitleImg);
            GameThemeItem gameThemeItemMainTitleBgTexture = new GameThemeItem("MainTitleBackgroundTexture", GameThemeItem.eConfigurationType.LoadAsset, themeTitleBgValues);
            items.Add(gameThemeItemMainTitleBgTexture);


            List<string> themeLobbyValues = new List<string>();
            themeLobbyValues.Add(Global.AssetBundlePathes.Lobby_Theme);
            // The lobby bundle name is built from the Lobby column, e.g. Lobby 3 gives
            // "LobbyTheme-3"; the menu below uses the same value, giving
            // "UILobbyManagementMenu-3".
            string themeLobbyAssetBundleName = string.Format("LobbyTheme-{0}", data.Lobby);
            themeLobbyValues.Add(themeLobbyAssetBundleName);
            GameThemeItem gameThemeItemLobby = new GameThemeItem("LobbyTheme", GameThemeItem.eConfigurationType.LoadAsset, themeLobbyValues);
            items.Add(gameThemeItemLobby);


            List<string> themeLobbyManagementMenuValues = new List<string>();
            themeLobbyManagementMenuValues.Add(Global.AssetBundlePathes.Ui_Prefab_Lobby);
            string themeLobbyManagementMenuAssetBundleName = string.Format("UILobbyManagementMenu-{0}", data.Lobby);
            themeLobbyManagementMenuValues.Add(themeLobbyManagementMenuAssetBundleName);
            GameThemeItem gameThemeItemLobbyManagementMenu = new GameThemeItem("LobbyManagementMenu", GameThemeItem.eConfigurationType.LoadAsset, themeLobbyManagementMenuValues);
            items.Add(gameThemeItemLobbyManagementMenu);


            List<string> themeLoadingValues = new List<string>();
            themeLoadingValues.Add(Global.AssetBundlePathes.Ui_Texture_Common);
            themeLoadingValues.Add(data.LoadingImg);
            // Unlike the title and lobby items, the loading screen image is tagged ChangeUiTexture
            // rather than LoadAsset.
            GameThemeItem gameThemeItemLoading = new GameThemeItem("UISceneLoading", GameThemeItem.eConfigurationType.ChangeUiTexture, themeLoadingValues);
            items.Add(gameThemeItemLoading);


            // IsDefaultTheme travels with the theme; the controllers shown treat a flagged theme
            // like a null one and fall back to their defaults.
            return new GameTheme(data.ThemeIdx, items, data.IsDefaultTheme);
        }
        #endregion


        #region public methods
        public void Clear()
        {
            this.items.Clear();
        }
        public void Add(GameThemeItem themeItem)
        {
            if (themeItem == null) return;

            this.items.Add(themeItem);
        }
        /// <summary>
        /// Removal goes by element equality, and GameThemeItem does not override Equals, so if the
        /// same instance sits earlier in the list, that earlier entry is the one removed.
        /// </summary>
        public void Remove(int index)
        {
            if (index < 0 || index >= this.items.Count) return;

            this.items.Remove(this.items.ElementAt(index));
        }
        /// <summary>
        /// Every matching item is removed. Only the search key is trimmed: " lobbytheme " matches a
        /// stored "LobbyTheme", but a stored "LobbyTheme " would not match.
        /// </summary>
        public void Remove(string key)
        {
            this.items.RemoveAll((GameThemeItem target) =>
            {
                return target.key.Equals(key.Trim(), System.StringComparison.OrdinalIgnoreCase);
            });
        }
        public GameThemeItem Get(int index)
        {
            if (index < 0 || index >= this.items.Count) return default(GameThemeItem);

            return this.items[index];
        }
        /// <summary>
        /// Returns all matches in list order as a new array, empty when none match.
        /// </summary>
        public GameThemeItem[] Get(string key)
        {
            return this.items.Where((GameThemeItem target) =>
            {
                return target.key.Equals(key.Trim(), System.StringComparison.OrdinalIgnoreCase);
            }).ToArray();
        }
        /// <summary>
        /// Yields null when no item has the key, which callers such as the BGM controller check
        /// for.
        /// </summary>
        public GameThemeItem GetFirst(string key)
        {
            GameThemeItem[] items = this.Get(key);
            if (items == null || items.Length <= 0) return default(GameThemeItem);

            return items[0];
        }
        #endregion


        #region public accessors
        public int Index
        {
            get { return this.index; }
        }


        /// <summary>
        /// A copy, so edits to the returned array do not reach the theme.
        /// </summary>
        public GameThemeItem[] Items
        {
            get { return this.items != null ? this.items.ToArray() : default(GameThemeItem[]); }
        }
        #endregion


        #region Test
        /// <summary>
        /// Adds the theme without checking for an existing id 1; because GetTheme takes the first
        /// match, an earlier theme with index 1 would still win.
        /// </summary>
        public static int TestConfigureGameTheme()
        {
            int themeId = 1;

            List<GameThemeItem> items = new List<GameThemeItem>(4);

            List<string> themeBgmValues = new List<string>();
            themeBgmValues.Add(Global.AssetBundlePathes.Sound_Bgm);
            themeBgmValues.Add("BGM_Lobby_Christmas");
            GameThemeItem gameThemeItemMainTitleBgmEvent = new GameThemeItem("BgmMain-Event", GameThemeItem.eConfigurationType.ChangeAudio, themeBgmValues);
            items.Add(gameThemeItemMainTitleBgmEvent);

            List<string> themeTitleBgValues = new List<string>();
            themeTitleBgValues.Add(Global.AssetBundlePathes.Ui_Prefab_Title);
            themeTitleBgValues.Add("uititlemaintheme-christmas");
            GameThemeItem gameThemeItemMainTitleBgTexture = new GameThemeItem("MainTitleBackgroundTexture", GameThemeItem.eConfigurationType.LoadAsset, themeTitleBgValues);
            items.Add(gameThemeItemMainTitleBgTexture);

            List<string> themeLobbyValues = new List<string>();
            themeLobbyValues.Add(Global.AssetBundlePathes.Lobby_Theme);
            themeLobbyValues.Add("lobbytheme-christmas");
            GameThemeItem gameThemeItemLobby = new GameThemeItem("LobbyTheme", GameThemeItem.eConfigurationType.LoadAsset, themeLobbyValues);
            items.Add(gameThemeItemLobby);

            List<string> themeLobbyManagementMenuValues = new List<string>();
            themeLobbyManagementMenuValues.Add(Global.AssetBundlePathes.Ui_Prefab_Title);
            themeLobbyManagementMenuValues.Add("uilobbymanagementmenu-christmas");
            GameThemeItem gameThemeItemLobbyManagementMenu = new GameThemeItem("LobbyManagementMenu", GameThemeItem.eConfigurationType.LoadAsset, themeLobbyManagementMenuValues);
            items.Add(gameThemeItemLobbyManagementMenu);

            List<string> themeLoadingValues = new List<string>();
            themeLoadingValues.Add(Global.AssetBundlePathes.Ui_Texture_Common);
            themeLoadingValues.Add("loading_bg_event");
            GameThemeItem gameThemeItemLoading = new GameThemeItem("UISceneLoading", GameThemeItem.eConfigurationType.ChangeUiTexture, themeLoadingValues);
            items.Add(gameThemeItemLoading);

            GameTheme gameTheme = new GameTheme(themeId, items);
            GameThemeManager.Instance.Add(gameTheme);

            return themeId;
        }
        #endregion
    }


    /// <summary>
    /// Plain data record; values is stored by reference and its initializer is replaced by the
    /// constructor argument.
    /// </summary>
    public class GameThemeItem
    {
        #region Classes/Structs
        /// <summary>
        /// Create in this code uses only LoadAsset, ChangeAudio and ChangeUiTexture.
        /// </summary>
        public enum eConfigurationType { Invalid, LoadAsset, ChangeAsset, ChangeGameObject, ShowGameObject, HideGameObject, ChangeTexture, ChangeAudio, ChangeUiLabelText, ChangeUiSprite, ChangeUiTexture }
        #endregion


        public string key;
        public eConfigurationType configureType;
        public List<string> values = new List<string>();


        public GameThemeItem(string key, eConfigurationType configureType, List<string> values = null)
        {
            this.key = key;
            this.configureType = configureType;
            this.values = values;
        }
    }
}
