/*
 * Routes themes to the main background music and dispatches theme work to every registered
 * controller. GameThemeControllerBgm adds itself to the controller manager when it is built, so
 * GameThemeManager must already have created that manager in its Awake. On
 * GameThemeControllerManager.Apply, each controller turns the theme into action arguments. Each
 * argument is run at once through GameThemeActionManager.Instance.Action, and its result goes
 * straight back to that controller's ApplyResult. The controller list lives only in the manager,
 * and the BGM controller shares sound state with BgmManager through its clip keys.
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
    /// <summary>
    /// Plain object, not a MonoBehaviour, so it takes part in theming only once it is constructed
    /// with a BgmManager.
    /// </summary>
    internal sealed class GameThemeControllerBgm : IGameThemeController
    {
        private readonly BgmManager bgmManager;
        /// <summary>
        /// Last non-default theme passed to Apply; it is set before the item and clip checks, and
        /// cleared only on a failed result.
        /// </summary>
        private GameTheme gameTheme = null;

        internal GameThemeControllerBgm(BgmManager bgmManager) : base()
        {
            this.bgmManager = bgmManager;

            // Every instance joins the manager's list as it is built; Unregister is the only way
            // out of it.
            this.Register();
        }


        #region Interface of IGameThemeController
        public void Register()
        {
            GameThemeControllerManager.Instance.Add(this);
        }
        public void Unregister()
        {
            GameThemeControllerManager.Instance.Remove(this);
        }
        public void Default()
        {
            Debug.Log("GameThemeControllerBgm.Default() : Apply default theme.");
            // With no AudioSource playing, nothing changes; otherwise only the clip reference is
            // swapped to the one stored under "BgmMain-Default".
            if (this.bgmManager.PlayingAudio == null) return;

            this.bgmManager.PlayingAudio.clip = this.bgmManager.Get("BgmMain-Default");
        }
        /// <summary>
        /// Returns true with exactly one argument only when the theme is non-default, has a
        /// "BgmMain-Default" item and BgmManager already holds a clip under that key. A missing
        /// item or clip returns false without falling back to Default, while a null or default
        /// theme does fall back.
        /// </summary>
        public bool Apply(GameTheme theme, out GameThemeAction.Argument[] outArguments)
        {
            outArguments = null;

            if (theme != null && theme.isDefaultTheme == false)
            {
                this.gameTheme = theme;

                GameThemeItem themeItem = theme.GetFirst("BgmMain-Default");
                if (themeItem == null) return false;

                AudioClip clip = this.bgmManager.Get("BgmMain-Default");
                if (clip == null) return false;

                List<GameThemeAction.Argument> arguments = new List<GameThemeAction.Argument>();

                // Pairs the theme item (whose values are the bundle path and clip name built by
                // GameTheme.Create) with the AudioSource playing right now, so the action changes
                // whatever source is live at this moment.
                GameThemeActionChangeAudio.Argument argument = new GameThemeActionChangeAudio.Argument(themeItem, this.bgmManager.PlayingAudio);
                arguments.Add(argument);

                outArguments = arguments.ToArray();

                return true;
            }
            else
            {
                this.Default();

                return false;
            }
        }
        /// <summary>
        /// A null result is ignored, and a failure reverts to the default clip and forgets the
        /// theme. A successful ChangeAudio result with a clip stores it under "BgmMain-Event",
        /// leaving the "BgmMain-Default" entry in place.
        /// </summary>
        public void ApplyResult(GameThemeAction.Result result)
        {
            if (result == null) return;
            if (result.success == false)
            {
                this.Default();
                this.gameTheme = null;

                return;
            }

            GameThemeActionChangeAudio.Result changeAudioResult = result as GameThemeActionChangeAudio.Result;
            if (changeAudioResult == null) return;

            if (changeAudioResult.loadedAudioClip != null)
            {
                this.bgmManager.Add("BgmMain-Event", changeAudioResult.loadedAudioClip);
            }
        }


        public GameTheme CurrentTheme
        {
            get { return this.gameTheme; }
        }
        #endregion
    }
}


namespace dalmeTra.BlueMarbleM.Client.Theme
{
    /// <summary>
    /// Owned by GameThemeManager, which builds one in its Awake and exposes it as
    /// ThemeControllerManager.
    /// </summary>
    public sealed class GameThemeControllerManager
    {
        #region Singleton
        /// <summary>
        /// Not a standalone singleton: it is resolved through GameThemeManager.Instance, which may
        /// itself create the GameThemeManager object, and yields null when no RootManager exists.
        /// </summary>
        internal static GameThemeControllerManager Instance
        {
            get { return GameThemeManager.Instance != null ? GameThemeManager.Instance.ThemeControllerManager : null; }
        }
        #endregion

        #region private properties
        private readonly GameThemeManager themeManager;
        private List<IGameThemeController> controllers = new List<IGameThemeController>();
        #endregion


        internal GameThemeControllerManager(GameThemeManager themeManager)
        {
            this.themeManager = themeManager;
        }


        #region internal methods
        /// <summary>
        /// A null theme returns before touching any controller, so controllers are neither themed
        /// nor reset to default by this call.
        /// </summary>
        internal void Apply(GameTheme gameTheme)
        {
            if (gameTheme == null) return;

            foreach (IGameThemeController controller in this.controllers)
            {
                if (controller == null) continue;

                this.Apply(gameTheme, controller);
            }
        }
        /// <summary>
        /// The bool from controller.Apply is ignored; only the arguments matter. Each argument is
        /// run in array order and its result is handed back right away, so a controller that
        /// returns three arguments gets three ApplyResult calls.
        /// </summary>
        internal void Apply(GameTheme gameTheme, IGameThemeController controller)
        {
            if (gameTheme == null) return;
            if (controller == null) return;

            GameThemeAction.Argument[] arguments;
            controller.Apply(gameTheme, out arguments);
            if (arguments == null) return;

            foreach (GameThemeAction.Argument argument in arguments)
            {
                if (argument == null) continue;

                GameThemeAction.Result result = GameThemeActionManager.Instance.Action(argument);
                controller.ApplyResult(result);
            }
        }
        internal void Default()
        {
            foreach (IGameThemeController controller in this.controllers)
            {
                if (controller == null) continue;

                controller.Default();
            }
        }
        /// <summary>
        /// No duplicate check: a controller added twice is applied twice per Apply call.
        /// </summary>
        internal void Add(IGameThemeController controller)
        {
            if (controller == null) return;

            this.controllers.Add(controller);
        }
        /// <summary>
        /// List.Remove drops the first equal entry, so if index 2 holds the same controller as
        /// index 0, the entry at index 0 is the one removed.
        /// </summary>
        internal bool Remove(int index)
        {
            IGameThemeController controller = this.Get(index);
            if (controller == null) return false;

            return this.controllers.Remove(controller);
        }
        internal void Remove(IGameThemeController controller)
        {
            if (controller == null) return;

            this.controllers.Remove(controller);
        }
        /// <summary>
        /// Out-of-range indexes, including any index on an empty list, return null instead of
        /// throwing.
        /// </summary>
        internal IGameThemeController Get(int index)
        {
            if (index < 0 || index >= ControllerCount) return null;

            return this.controllers[index];
        }
        internal void Clear()
        {
            if (this.controllers == null) return;

            this.controllers.Clear();
        }
        #endregion


        #region internal accessor
        internal GameThemeManager ThemeManager
        {
            get { return this.themeManager; }
        }
        /// <summary>
        /// Returns a copy, so callers can change the array without affecting the registered list.
        /// </summary>
        internal IGameThemeController[] Controllers
        {
            get { return this.controllers != null ? this.controllers.ToArray() : null; }
        }
        internal int ControllerCount
        {
            get { return this.controllers != null ? this.controllers.Count : 0; }
        }
        #endregion
    }
}
