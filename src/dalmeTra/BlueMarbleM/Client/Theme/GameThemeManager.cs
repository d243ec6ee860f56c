/*
 * Keeps the registered themes and the currently selected one, and owns the controller and action
 * managers that carry a theme out. It is reached through RootManager rather than a static field,
 * and it creates itself under RootManager when no instance is found. Themes are registered from
 * the theme table or added directly, then selected with Change. Change only selects, except that
 * an unknown index resets every controller to default at once. Apply pushes the current theme
 * through the controller manager, and Apply(controller) themes a single controller that registers
 * later.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityHelper; // MonoSingleton<T>
using dalmeTra.BlueMarbleM.Client; // RootManager, AppSettings
using dalmeTra.BlueMarbleM.Client.Data;
using dalmeTra.BlueMarbleM.Client.Sound;
using dalmeTra.BlueMarbleM.Client.UI;


namespace dalmeTra.BlueMarbleM.Client.Theme
{
    public sealed class GameThemeManager : MonoBehaviour
    {
        #region Singleton
        /// <summary>
        /// Returns null without a RootManager. When a new component is added, Unity runs its Awake
        /// right away, and Awake registers it on RootManager, so the final read returns the new
        /// instance.
        /// </summary>
        internal static GameThemeManager Instance
        {
            get
            {
                if (MonoSingleton<RootManager>.Instance == null) return null;

                if (MonoSingleton<RootManager>.Instance.GameThemeManager == null)
                {
                    GameThemeManager instance = GameThemeManager.FindObjectOfType<GameThemeManager>();

                    if (instance == null)
                    {
                        GameObject newObject = new GameObject(typeof(GameThemeManager).Name);
                        newObject.transform.parent = MonoSingleton<RootManager>.Instance.transform;
                        newObject.transform.position = Vector3.zero;

                        instance = newObject.AddComponent<GameThemeManager>();
                    }
                }

                return MonoSingleton<RootManager>.Instance.GameThemeManager;
            }
        }
        #endregion


        #region private properties
        private GameTheme currentTheme;
        private GameThemeControllerManager themeControllerManager;
        private GameThemeActionManager themeActionManager;
        private List<GameTheme> themes = new List<GameTheme>();
        #endregion


        #region MonoBehaviour
        private void Awake()
        {
            // The most recently woken instance becomes the one RootManager exposes.
            MonoSingleton<RootManager>.Instance.GameThemeManager = this;

            // Both sub-managers must exist before any controller registers, since registration
            // goes through ThemeControllerManager.
            if (this.themeActionManager == null) this.themeActionManager = new GameThemeActionManager(this);
            if (this.themeControllerManager == null) this.themeControllerManager = new GameThemeControllerManager(this);
        }
        private void Start()
        {
        }
        private void OnDestroy()
        {
            // Clears the RootManager reference so Instance looks for or creates a manager again;
            // the null check covers RootManager being gone first.
            if (MonoSingleton<RootManager>.Instance != null) MonoSingleton<RootManager>.Instance.GameThemeManager = null;
        }
        #endregion


        #region internal methods
        /// <summary>
        /// Selecting an unknown index leaves currentTheme null and resets every controller to
        /// default immediately.
        /// </summary>
        internal void Change(int themeIndex)
        {
            this.currentTheme = this.GetTheme(themeIndex);

            if (this.currentTheme == null)
            {
                Debug.LogWarning(string.Format("GameThemeManager.Change() : Game theme data not found! {0}", themeIndex));
                this.themeControllerManager.Default();
            }
        }

        /// <summary>
        /// Apply current game theme to logic and ui.
        /// </summary>
        internal void Apply()
        {
            if (this.currentTheme == null) Debug.LogWarning("GameThemeManager.Apply() : Game theme data not found! Use default theme instead.");

            // With a null current theme the controller manager returns without touching any
            // controller, so only the warning is emitted.
            this.themeControllerManager.Apply(this.currentTheme);
        }
        internal void Apply(IGameThemeController controller)
        {
            if (controller == null) return;

            // A late-joining controller gets the current theme, or its own default when none is
            // selected.
            if (this.currentTheme != null)
            {
                this.themeControllerManager.Apply(this.currentTheme, controller);
            }
            else
            {
                controller.Default();
            }
        }

        /// <summary>
        /// Use for server data configuration.
        /// </summary>
        internal bool Register(int themeIndex)
        {
            // An index already registered counts as success without reading the table again;
            // otherwise the row is fetched from TableMGR's ThemeDataTable.
            GameTheme theme = this.GetTheme(themeIndex);
            if (theme != null) return true;

            ThemeDataTable.Data data = SingletonGO<TableMGR>.Instance.ThemeDataTable.Get(themeIndex);
            if (data == null) return false;

            return this.Register(data);
        }
        /// <summary>
        /// Adds unconditionally, so registering the same row twice stores two themes and GetTheme
        /// returns the earlier one.
        /// </summary>
        internal bool Register(ThemeDataTable.Data data)
        {
            if (data == null) return false;

            GameTheme theme = GameTheme.Create(data);
            if (theme == null) return false;

            this.Add(theme);
            return true;
        }
        internal void Add(GameTheme theme)
        {
            if (theme == null) return;

            this.themes.Add(theme);
        }
        internal GameTheme GetTheme(int themeIndex)
        {
            // First registered theme whose Index matches, or null when none does.
            GameTheme theTheme = this.themes.FirstOrDefault((GameTheme target) => { return target.Index == themeIndex; });
            return theTheme;
        }
        #endregion


        #region internal accessors
        internal GameTheme CurrentTheme
        {
            get { return this.currentTheme; }
        }
        internal GameThemeControllerManager ThemeControllerManager
        {
            get { return this.themeControllerManager; }
        }
        internal GameThemeActionManager ThemeActionManager
        {
            get { return this.themeActionManager; }
        }
        #endregion
    }
}
