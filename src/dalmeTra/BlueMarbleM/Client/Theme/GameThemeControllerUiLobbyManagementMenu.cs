/*
 * Swaps the lobby management menu to match the active game theme. Apply drops the current menu and
 * turns each item of the theme's LobbyManagementMenu entry into a load-asset argument parented to
 * this transform. Each load outcome comes back through ApplyResult, which keeps the loaded menu.
 * Default and every fallback path release the menu and load the built-in default prefab instead.
 * The held menu and gameTheme are the shared state, and Release runs before anything new is loaded
 * so at most one menu exists.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityHelper;
using dalmeTra.MellaTia.Client.UI;


namespace dalmeTra.BlueMarbleM.Client.Theme
{
    /// <summary>
    /// Lobby management menu controller: the menu prefab is put under this object's transform, from
    /// the themed bundle or from the default "uilobbymanagementmenu-default".
    /// </summary>
    public sealed class GameThemeControllerUiLobbyManagementMenu : GameThemeController
    {
        #region private properties
        /// <summary>
        /// The one menu instance this controller holds; Release destroys it and clears the field,
        /// while Default and ApplyResult refill it.
        /// </summary>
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
            // Release runs before base teardown so the menu object does not outlive the
            // controller.
            this.Release();

            base.OnDestroy();
        }

        /// <summary>
        /// Polls once per frame until the lobby scene reports itself initialized.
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
        /// Releases first so the old menu is gone, then loads the default prefab from the lobby UI
        /// bundle directory and parents it here.
        /// </summary>
        public override void Default()
        {
            Debug.Log("GameThemeControllerUiLobbyManagementMenu.Default() : Apply default theme.");

            this.Release();

            this.uiManagementMenu = this.LoadUi(global::dalmeTra.BlueMarbleM.Client.Global.AssetBundlePathes.Ui_Prefab_Lobby, "uilobbymanagementmenu-default");
        }
        /// <summary>
        /// Returns true with null arguments when the theme is already applied, or true with load
        /// arguments for a themed menu. It returns false after falling back to the default menu
        /// when the theme is null, is a default theme, or lacks the item. For example, a
        /// LobbyManagementMenu entry holding two items, one of them null, yields one argument
        /// parenting its asset under this transform.
        /// </summary>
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
                    // gameTheme is cleared after Default so a later Apply with this same theme is
                    // not taken as already applied.
                    this.gameTheme = null;

                    return false;
                }

                List<GameThemeAction.Argument> arguments = new List<GameThemeAction.Argument>();

                foreach (GameThemeItem themeItem in themeItems)
                {
                    // Null items are skipped, so the array can be shorter than themeItems or even
                    // empty while true is still returned.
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
        /// <summary>
        /// Takes the outcome of one load; a failed load reverts to the default menu and clears
        /// gameTheme, and a result of another action type is ignored.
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

            // Keeps the newest loaded menu so Release can destroy it later.
            this.uiManagementMenu = loadResult.loadedGameObject.GetComponent<UILobbyManagementMenu>();
        }

        /// <summary>
        /// Does nothing once the field is null, so Default, Apply and OnDestroy can each call it in
        /// turn.
        /// </summary>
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
        /// <summary>
        /// Joins the bundle directory and name into a path, then loads the prefab whose asset name
        /// equals the bundle name from that bundle.
        /// </summary>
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
