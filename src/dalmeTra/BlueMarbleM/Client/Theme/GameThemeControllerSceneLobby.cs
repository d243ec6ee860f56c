using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityHelper;
using dalmeTra.BlueMarbleM.Client;
using dalmeTra.BlueMarbleM.Client.UI;
using dalmeTra.MellaTia.Client.UI;


namespace dalmeTra.BlueMarbleM.Client.Theme
{
    /// <summary>
    /// Lobby scenery controller: a LobbyTheme prefab is placed under themeObjectsParent and its
    /// skybox material is copied onto the scene's main camera.
    /// </summary>
    public sealed class GameThemeControllerSceneLobby : GameThemeController
    {
        #region public properties
        public Transform themeObjectsParent;
        #endregion


        #region private properties
        private LobbyTheme lobbyTheme;
        #endregion


        #region MonoBehaviour
        protected override void Awake()
        {
            base.Awake();
        }
        protected override void Start()
        {
            base.Start();
        }
        protected override void OnDestroy()
        {
            this.Release();

            base.OnDestroy();
        }

        protected override IEnumerator DelayedStart()
        {
            while (LobbySceneController.Instance.IsInitialized == false) yield return null;

            // This calls the base iterator without enumerating it, so none of the base
            // DelayedStart body runs from here.
            base.DelayedStart();
        }
        #endregion


        #region public methods
        public override void Register()
        {
            base.Register();
        }
        public override void Unregister()
        {
            base.Unregister();
        }
        public override void Default()
        {
            Debug.Log("GameThemeControllerSceneLobby.Default() : Apply default theme.");

            // The old scenery is destroyed first so two lobby objects never exist at once.
            this.Release();

            string assetBundleName = "lobbytheme-default";
            string assetBundlePathName = Utility.CombinePath(global::dalmeTra.BlueMarbleM.Client.Global.AssetBundlePathes.Lobby_Theme, assetBundleName);
            GameObject lobbyThemeObject = UnityHelper.AssetBundles.AssetBundleManagerExtensions.LoadAndInstantiate(assetBundlePathName, assetBundleName, this.themeObjectsParent, true);
            // A failed load leaves lobbyThemeObject null, and GetComponent then throws.
            this.lobbyTheme = lobbyThemeObject.GetComponent<LobbyTheme>();

            if (this.lobbyTheme != null)
            {
                Skybox skybox = this.lobbyTheme.MainCamera.GetComponent<Skybox>();

                if (skybox != null)
                {
                    skybox.material = this.lobbyTheme.MaterialSkyBox;
                }
            }
        }
        public override bool Apply(GameTheme theme, out GameThemeAction.Argument[] outArguments)
        {
            outArguments = null;

            // The same theme again does nothing and counts as success, which keeps the loaded
            // scenery from being torn down and loaded again.
            if (this.gameTheme == theme) return true;

            // Scenery is released before the theme check, so both the theme path and the default
            // path begin with no lobby object.
            this.Release();

            if (theme != null && theme.isDefaultTheme == false)
            {
                this.gameTheme = theme;

                GameThemeItem[] themeItems = theme.Get("LobbyTheme");
                if (themeItems == null)
                {
                    this.Default();
                    this.gameTheme = null;

                    return false;
                }

                List<GameThemeAction.Argument> arguments = new List<GameThemeAction.Argument>();

                foreach (GameThemeItem themeItem in themeItems)
                {
                    if (themeItem == null) continue;

                    GameThemeActionLoadAsset.Argument argument = new GameThemeActionLoadAsset.Argument(themeItem, this.themeObjectsParent);
                    arguments.Add(argument);
                }

                outArguments = arguments.ToArray();

                return true;
            }
            else
            {
                this.Default();
                this.gameTheme = null;

                return false;
            }
        }
        public override void ApplyResult(GameThemeAction.Result result)
        {
            if (result == null) return;
            if (result.success == false)
            {
                this.Default();
                this.gameTheme = null;

                return;
            }

            GameThemeActionLoadAsset.Result loadResult = result as GameThemeActionLoadAsset.Result;
            if (loadResult == null) return;

            // Each successful load replaces the reference, so with several LobbyTheme items only
            // the last one is kept and later released.
            this.lobbyTheme = loadResult.loadedGameObject.GetComponent<LobbyTheme>();

            if (this.lobbyTheme == null)
            {
                return;
            }
            else
            {
                if (this.lobbyTheme != null)
                {
                    // Here the skybox comes from the scene camera, while Default takes it from the
                    // prefab's own MainCamera.
                    Skybox skybox = LobbySceneController.Instance.MainCamera.GetComponent<Skybox>();

                    if (skybox != null)
                    {
                        skybox.material = this.lobbyTheme.MaterialSkyBox;
                    }
                }
            }
        }

        /// <summary>
        /// Destroys only the one tracked instance; an object reached by an earlier result that was
        /// later replaced stays in the scene.
        /// </summary>
        public void Release()
        {
            if (this.lobbyTheme != null)
            {
                GameObject.Destroy(this.lobbyTheme.gameObject);
                this.lobbyTheme = null;
            }
        }
        #endregion


        #region public accessors
        public LobbyTheme Theme
        {
            get { return this.lobbyTheme; }
        }
        #endregion
    }
}


namespace dalmeTra.BlueMarbleM.Client.Theme
{
    /// <summary>
    /// Lobby management menu controller: the menu prefab is put under this object's transform, from
    /// the themed bundle or from the default "uilobbymanagementmenu-default".
    /// </summary>
    public sealed class GameThemeControllerUiLobbyManagementMenu : GameThemeController
    {
        #region private properties
        private UILobbyManagementMenu uiManagementMenu;
        #endregion


        #region MonoBehaviour
        protected override void Awake()
        {
            base.Awake();
        }
        protected override void Start()
        {
            base.Start();
        }
        protected override void OnDestroy()
        {
            this.Release();

            base.OnDestroy();
        }

        protected override IEnumerator DelayedStart()
        {
            while (LobbySceneController.Instance.IsInitialized == false) yield return null;

            base.DelayedStart();
        }
        #endregion


        #region public methods
        public override void Register()
        {
            base.Register();
        }
        public override void Unregister()
        {
            base.Unregister();
        }
        public override void Default()
        {
            Debug.Log("GameThemeControllerUiLobbyManagementMenu.Default() : Apply default theme.");

            this.Release();

            this.uiManagementMenu = this.LoadUi(global::dalmeTra.BlueMarbleM.Client.Global.AssetBundlePathes.Ui_Prefab_Lobby, "uilobbymanagementmenu-default");
        }
        public override bool Apply(GameTheme theme, out GameThemeAction.Argument[] outArguments)
        {
            outArguments = null;

            if (this.gameTheme == theme) return true;

            // The current menu is destroyed even when the theme has no "LobbyManagementMenu" item;
            // the default menu is then loaded in its place.
            this.Release();

            if (theme != null && theme.isDefaultTheme == false)
            {
                this.gameTheme = theme;

                GameThemeItem[] themeItems = theme.Get("LobbyManagementMenu");
                if (themeItems == null)
                {
                    this.Default();
                    this.gameTheme = null;

                    return false;
                }

                List<GameThemeAction.Argument> arguments = new List<GameThemeAction.Argument>();

                foreach (GameThemeItem themeItem in themeItems)
                {
                    if (themeItem == null) continue;

                    GameThemeActionLoadAsset.Argument argument = new GameThemeActionLoadAsset.Argument(themeItem, this.transform);
                    arguments.Add(argument);
                }

                outArguments = arguments.ToArray();

                return true;
            }
            else
            {
                this.Default();
                this.gameTheme = null;

                return false;
            }
        }
        public override void ApplyResult(GameThemeAction.Result result)
        {
            if (result == null) return;
            if (result.success == false)
            {
                this.Default();
                this.gameTheme = null;

                return;
            }

            GameThemeActionLoadAsset.Result loadResult = result as GameThemeActionLoadAsset.Result;
            if (loadResult == null) return;

            // Keeps the newest loaded menu so Release can destroy it later.
            this.uiManagementMenu = loadResult.loadedGameObject.GetComponent<UILobbyManagementMenu>();
        }

        public void Release()
        {
            if (this.uiManagementMenu != null)
            {
                GameObject.Destroy(this.uiManagementMenu.gameObject);
                this.uiManagementMenu = null;
            }
        }


        public UILobbyManagementMenu UiManagementMenu
        {
            get { return this.uiManagementMenu; }
        }
        #endregion


        #region private methods
        private UILobbyManagementMenu LoadUi(string assetBundleDirectory, string assetBundleName)
        {
            string assetBundlePathName = Utility.CombinePath(assetBundleDirectory, assetBundleName);
            var uiObject = UnityHelper.AssetBundles.AssetBundleManagerExtensions.LoadPrefab<UILobbyManagementMenu>(assetBundlePathName, assetBundleName);
            // Local position zero and scale one are set after parenting so the menu sits on this
            // transform with the size it was authored at.
            uiObject.transform.parent = this.transform;
            uiObject.transform.localPosition = Vector3.zero;
            uiObject.transform.localScale = Vector3.one;

            return uiObject;
        }
        #endregion
    }
}


namespace dalmeTra.BlueMarbleM.Client.Theme
{
    /// <summary>
    /// Title screen controller: the default title art is hidden and the themed background prefab
    /// becomes ThemeEvent.
    /// </summary>
    public sealed class GameThemeControllerUiMainTitle : GameThemeController
    {
        #region public properties
        public MainUI_TitleTheme uiMainTitleTheme;
        #endregion


        #region MonoBehaviour
        protected override void Awake()
        {
            base.Awake();
        }
        protected override void Start()
        {
            base.Start();
        }
        protected override void OnDestroy()
        {
            this.Release();

            base.OnDestroy();
        }
        #endregion


        #region public methods
        public override void Register()
        {
            base.Register();
        }
        public override void Unregister()
        {
            base.Unregister();
        }
        public override void Default()
        {
            Debug.Log("GameThemeControllerUiMainTitle.Default() : Apply default theme.");
            this.Release();

            // This check comes after Release, and Release already tolerates a missing title
            // object.
            if (this.uiMainTitleTheme == null) return;

            this.uiMainTitleTheme.themeDefault.gameObject.SetActive(true);

            if (this.uiMainTitleTheme.ThemeEvent != null)
            {
                this.uiMainTitleTheme.ThemeEvent.gameObject.SetActive(false);
            }
        }
        public override bool Apply(GameTheme theme, out GameThemeAction.Argument[] outArguments)
        {
            outArguments = null;
            // With no title object to change, nothing is released or recorded.
            if (this.uiMainTitleTheme == null) return false;
            if (this.gameTheme == theme) return true;

            this.Release();

            if (theme != null && theme.isDefaultTheme == false)
            {
                this.gameTheme = theme;
                // The default art is hidden before the item lookup, so a theme with no title item
                // falls back to Default to show it again.
                this.uiMainTitleTheme.themeDefault.gameObject.SetActive(false);

                GameThemeItem[] themeItems = theme.Get("MainTitleBackgroundTexture");
                if (themeItems == null)
                {
                    this.Default();
                    this.gameTheme = null;

                    return false;
                }

                List<GameThemeAction.Argument> arguments = new List<GameThemeAction.Argument>();

                foreach (GameThemeItem themeItem in themeItems)
                {
                    if (themeItem == null) continue;

                    GameThemeActionLoadAsset.Argument argument = new GameThemeActionLoadAsset.Argument(themeItem, this.uiMainTitleTheme.transform);
                    arguments.Add(argument);
                }

                outArguments = arguments.ToArray();

                return true;
            }
            else
            {
                this.Default();
                this.gameTheme = null;

                return false;
            }
        }
        public override void ApplyResult(GameThemeAction.Result result)
        {
            if (result == null) return;
            if (result.success == false)
            {
                this.Default();
                this.gameTheme = null;

                return;
            }

            GameThemeActionLoadAsset.Result loadResult = result as GameThemeActionLoadAsset.Result;
            if (loadResult == null) return;

            this.uiMainTitleTheme.ThemeEvent = loadResult.loadedGameObject.GetComponent<IMainUI_TitleTheme>();
            // A themed title shortens the start wait to 0.25 seconds.
            if (MainUI_Title.Instance != null) MainUI_Title.Instance.waitingSecondsToStart = 0.25f;
        }

        public void Release()
        {
            if (this.uiMainTitleTheme != null && this.uiMainTitleTheme.ThemeEvent != null)
            {
                GameObject.Destroy(this.uiMainTitleTheme.ThemeEvent.gameObject);
                this.uiMainTitleTheme.ThemeEvent = null;
            }
        }


        public MainUI_TitleTheme UiMainTitleTheme
        {
            get { return this.uiMainTitleTheme; }
        }
        #endregion
    }
}


namespace dalmeTra.BlueMarbleM.Client.Theme
{
    /// <summary>
    /// Loading picture controller: the theme's texture is written into the loading screen's
    /// TextureBackground by a change-texture action.
    /// </summary>
    public sealed class GameThemeControllerUiSceneLoading : GameThemeController
    {
        #region public properties
        public UISceneLoading uiSceneLoading;
        #endregion


        #region MonoBehaviour
        protected override void Awake()
        {
            base.Awake();
        }
        protected override void Start()
        {
            base.Start();
        }
        protected override void OnDestroy()
        {
            this.Release();

            base.OnDestroy();
        }
        #endregion


        #region public methods
        public override void Register()
        {
            base.Register();
        }
        public override void Unregister()
        {
            base.Unregister();
        }
        public override void Default()
        {
            Debug.Log("GameThemeControllerUiSceneLoading.Default() : Apply default theme.");

            this.Release();

            if (this.uiSceneLoading == null) return;
            // The default background is chosen by the service target in AppSettings.
            this.uiSceneLoading.SetBackgroundTexture(AppSettings.Instance.ServiceTarget);
        }
        public override bool Apply(GameTheme theme, out GameThemeAction.Argument[] outArguments)
        {
            outArguments = null;
            if (this.uiSceneLoading == null) return false;
            // This controller does not release before switching, because a texture swap leaves no
            // object to destroy.
            if (this.gameTheme == theme) return true;

            if (theme != null && theme.isDefaultTheme == false)
            {
                this.gameTheme = theme;

                GameThemeItem[] themeItems = theme.Get("UISceneLoading");
                if (themeItems == null) return false;

                List<GameThemeAction.Argument> arguments = new List<GameThemeAction.Argument>();

                foreach (GameThemeItem themeItem in themeItems)
                {
                    if (themeItem == null) continue;

                    GameThemeActionChangeUiTexture.Argument argument = new GameThemeActionChangeUiTexture.Argument(themeItem, this.uiSceneLoading.TextureBackground);
                    arguments.Add(argument);
                }

                outArguments = arguments.ToArray();

                return true;
            }
            else
            {
                this.Default();
                this.gameTheme = null;

                return false;
            }
        }
        public override void ApplyResult(GameThemeAction.Result result)
        {
            if (result == null) return;
            // Only failure is handled; a successful texture change needs no follow-up here.
            if (result.success == false)
            {
                this.Default();
                this.gameTheme = null;

                return;
            }
        }

        /// <summary>
        /// Empty on purpose in effect: there is no created object to clean up.
        /// </summary>
        public void Release()
        {
        }


        public UISceneLoading UiManagementMenu
        {
            get { return this.uiSceneLoading; }
        }
        #endregion
    }
}
