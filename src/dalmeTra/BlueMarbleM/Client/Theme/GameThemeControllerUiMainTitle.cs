/*
 * Switches the title screen between its built-in art and a themed background. Apply hides the
 * default art and turns each item of the theme's MainTitleBackgroundTexture entry into a
 * load-asset argument under the title object's transform. Each load outcome reaches ApplyResult,
 * which records the loaded component as ThemeEvent and shortens the title's start wait. Default
 * and every fallback path destroy ThemeEvent and show the default art again. The title object and
 * gameTheme are the state shared between these calls.
 */
using System.Collections.Generic;
using UnityEngine;
using dalmeTra.BlueMarbleM.Client.UI;


namespace dalmeTra.BlueMarbleM.Client.Theme
{
    /// <summary>
    /// Title screen controller: the default title art is hidden and the themed background prefab
    /// becomes ThemeEvent.
    /// </summary>
    public sealed class GameThemeControllerUiMainTitle : GameThemeController
    {
        #region public properties
        /// <summary>
        /// Every theme change goes through this title object; without it Apply returns false and
        /// leaves gameTheme untouched, while Default only releases.
        /// </summary>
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
        /// <summary>
        /// Restores the built-in look: the themed background is destroyed through Release and
        /// themeDefault is shown again.
        /// </summary>
        public override void Default()
        {
            Debug.Log("GameThemeControllerUiMainTitle.Default() : Apply default theme.");
            this.Release();

            // This check comes after Release, and Release already tolerates a missing title
            // object.
            if (this.uiMainTitleTheme == null) return;

            // Undoes the hiding that Apply performs before it looks up the theme item.
            this.uiMainTitleTheme.themeDefault.gameObject.SetActive(true);

            if (this.uiMainTitleTheme.ThemeEvent != null)
            {
                this.uiMainTitleTheme.ThemeEvent.gameObject.SetActive(false);
            }
        }
        /// <summary>
        /// Returns false without a title object or when falling back to default. Returns true when
        /// the theme is already applied, or when load arguments are built, each parenting its asset
        /// under the title object's transform.
        /// </summary>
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
                    // gameTheme is cleared after Default so a later Apply with this same theme is
                    // not taken as already applied.
                    this.gameTheme = null;

                    return false;
                }

                List<GameThemeAction.Argument> arguments = new List<GameThemeAction.Argument>();

                foreach (GameThemeItem themeItem in themeItems)
                {
                    // Null items are skipped, so the array can be shorter than themeItems or empty
                    // while true is still returned.
                    if (themeItem == null) continue;

                    // Parented under the title object rather than this controller, so the
                    // background sits inside the title UI.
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
        /// <summary>
        /// Takes the outcome of one load; a failed load restores the default art and clears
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

            // ThemeEvent becomes whatever IMainUI_TitleTheme component the loaded object carries;
            // if it has none, ThemeEvent is null and Release has nothing to destroy.
            this.uiMainTitleTheme.ThemeEvent = loadResult.loadedGameObject.GetComponent<IMainUI_TitleTheme>();
            // A themed title shortens the start wait to 0.25 seconds.
            if (MainUI_Title.Instance != null) MainUI_Title.Instance.waitingSecondsToStart = 0.25f;
        }

        /// <summary>
        /// Destroys the themed background's GameObject and clears ThemeEvent; showing the default
        /// art again is left to Default.
        /// </summary>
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
