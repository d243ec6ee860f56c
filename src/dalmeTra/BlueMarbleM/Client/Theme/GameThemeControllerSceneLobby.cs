/*
 * Themes the lobby scene by instantiating a lobby theme prefab under a chosen parent and copying
 * its skybox material onto a camera. Default loads the "lobbytheme-default" bundle synchronously
 * and instantiates it at once. Apply instead emits one LoadAsset argument per "LobbyTheme" item
 * for the action manager to run. ApplyResult then reads the LobbyTheme component from each loaded
 * object. Release destroys the tracked theme object before every new load and when the controller
 * is destroyed, and DelayedStart waits for the lobby scene to report it is initialized.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityHelper;


namespace dalmeTra.BlueMarbleM.Client.Theme
{
    public sealed class GameThemeControllerSceneLobby : GameThemeController
    {
        #region public properties
        /// <summary>
        /// Parent under which both the default and the loaded lobby theme objects are instantiated.
        /// </summary>
        public Transform themeObjectsParent;
        #endregion


        #region private properties
        /// <summary>
        /// Component on the currently tracked theme object; Release destroys its GameObject and
        /// clears this reference.
        /// </summary>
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
        /// <summary>
        /// Release runs before the base teardown so the instantiated theme object is destroyed
        /// together with this controller.
        /// </summary>
        protected override void OnDestroy()
        {
            this.Release();

            base.OnDestroy();
        }

        /// <summary>
        /// Polls once per frame until LobbySceneController reports it is initialized, because
        /// ApplyResult reads that controller's MainCamera.
        /// </summary>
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
        /// <summary>
        /// The skybox here comes from the theme prefab's own MainCamera, while ApplyResult uses
        /// LobbySceneController's MainCamera.
        /// </summary>
        public override void Default()
        {
            Debug.Log("GameThemeControllerSceneLobby.Default() : Apply default theme.");

            this.Release();

            string assetBundleName = "lobbytheme-default";
            string assetBundlePathName = Utility.CombinePath(global::dalmeTra.BlueMarbleM.Client.Global.AssetBundlePathes.Lobby_Theme, assetBundleName);
            GameObject lobbyThemeObject = UnityHelper.AssetBundles.AssetBundleManagerExtensions.LoadAndInstantiate(assetBundlePathName, assetBundleName, this.themeObjectsParent, true);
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

            // Reference comparison: re-applying the same GameTheme object returns true with null
            // arguments, so the manager runs no actions and the existing lobby object stays.
            if (this.gameTheme == theme) return true;

            // Releasing first means the previous lobby object is gone on every path below,
            // including the fallback to default.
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

                    // Each item becomes a load request whose instantiated object is parented under
                    // themeObjectsParent.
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
        /// <summary>
        /// A failure reloads the default lobby and forgets the theme; a result that is not a
        /// LoadAsset result is ignored.
        /// </summary>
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

            // Each successful load replaces the tracked reference, so with several LobbyTheme
            // items the last result processed is the one Release will destroy.
            this.lobbyTheme = loadResult.loadedGameObject.GetComponent<LobbyTheme>();

            if (this.lobbyTheme == null)
            {
                return;
            }
            else
            {
                if (this.lobbyTheme != null)
                {
                    Skybox skybox = LobbySceneController.Instance.MainCamera.GetComponent<Skybox>();

                    if (skybox != null)
                    {
                        skybox.material = this.lobbyTheme.MaterialSkyBox;
                    }
                }
            }
        }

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
