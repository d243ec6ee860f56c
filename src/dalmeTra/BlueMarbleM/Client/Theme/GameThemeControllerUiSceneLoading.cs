/*
 * Applies game themes to the scene-loading screen's background texture. Apply turns each item
 * under a theme's UISceneLoading key into a texture-change argument for the caller to run, and
 * ApplyResult falls back to the default background if that run fails. The theme in use is kept in
 * gameTheme, so applying the same theme again does nothing.
 */
using System.Collections.Generic;
using UnityEngine;
using dalmeTra.BlueMarbleM.Client.UI;


namespace dalmeTra.BlueMarbleM.Client.Theme
{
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
        /// <summary>
        /// Shows the background picked by AppSettings' ServiceTarget; with no loading screen
        /// assigned it only calls Release.
        /// </summary>
        public override void Default()
        {
            Debug.Log("GameThemeControllerUiSceneLoading.Default() : Apply default theme.");

            this.Release();

            if (this.uiSceneLoading == null) return;
            this.uiSceneLoading.SetBackgroundTexture(AppSettings.Instance.ServiceTarget);
        }
        public override bool Apply(GameTheme theme, out GameThemeAction.Argument[] outArguments)
        {
            outArguments = null;
            if (this.uiSceneLoading == null) return false;
            // The same theme is already in use: report success with no new arguments.
            if (this.gameTheme == theme) return true;

            // A null or default theme takes the else branch, which restores the default background
            // and returns false.
            if (theme != null && theme.isDefaultTheme == false)
            {
                this.gameTheme = theme;

                GameThemeItem[] themeItems = theme.Get("UISceneLoading");
                if (themeItems == null) return false;

                List<GameThemeAction.Argument> arguments = new List<GameThemeAction.Argument>();

                foreach (GameThemeItem themeItem in themeItems)
                {
                    if (themeItem == null) continue;

                    // One argument per non-null item, each aimed at the loading screen's
                    // TextureBackground.
                    GameThemeActionChangeUiTexture.Argument argument = new GameThemeActionChangeUiTexture.Argument(themeItem, this.uiSceneLoading.TextureBackground);
                    arguments.Add(argument);
                }

                outArguments = arguments.ToArray();

                return true;
            }
            else
            {
                this.Default();
                // Cleared after Default so no theme counts as applied.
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
                // Clearing gameTheme lets a later Apply of the same theme try again instead of
                // returning true at the equality check.
                this.gameTheme = null;

                return;
            }
        }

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
