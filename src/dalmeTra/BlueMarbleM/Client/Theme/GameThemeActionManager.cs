/*
 * Holds one instance of each theme action, keyed by configuration type, and sends an argument to
 * the action that matches its theme item's configureType. Setup fills the table once during
 * construction. Each action is a single shared instance, so the fields it parses from one call
 * remain on it until the next call. The static Instance is reached through GameThemeManager and is
 * null when that manager does not exist.
 */
using System.Collections.Generic;
using System.Linq;

namespace dalmeTra.BlueMarbleM.Client.Theme {
	internal sealed class GameThemeActionManager {
		readonly GameThemeManager themeManager;
		/// <summary>
		/// Keyed by configuration type, with one entry per type that Setup registers.
		/// </summary>
		Dictionary<GameThemeItem.eConfigurationType, GameThemeAction> actions = new Dictionary<GameThemeItem.eConfigurationType, GameThemeAction>();

		internal GameThemeActionManager(GameThemeManager themeManager) {
			this.themeManager = themeManager;

			Setup();
		}

		/// <summary>
		/// Gives null when GameThemeManager.Instance is null, so callers must check for it.
		/// </summary>
		internal static GameThemeActionManager Instance { get { return GameThemeManager.Instance != null ? GameThemeManager.Instance.ThemeActionManager : null; } }

		/// <summary>
		/// Null comes back for a null argument, a null themeItem, or a type with no registered
		/// action. Otherwise the action's own result, which may also be null, is passed through
		/// unchanged.
		/// </summary>
		internal GameThemeAction.Result Action(GameThemeAction.Argument argument) {
			if (argument == null) { return null; }
			if (argument.themeItem == null) { return null; }

			GameThemeAction action = Get(argument.themeItem.configureType);
			if (action == null) { return null; }

			return action.Action(argument);
		}

		GameThemeAction Get(GameThemeItem.eConfigurationType configurationType) {
			GameThemeAction action;
			return actions.TryGetValue(configurationType, out action) ? action : null;
		}

		/// <summary>
		/// Returns null rather than an empty array when the dictionary is empty.
		/// </summary>
		GameThemeAction[] Actions { get { return actions.Count > 0 ? actions.Values.ToArray() : null; } }

		/// <summary>
		/// Registers ten types. Dictionary.Add throws on a duplicate key, so a type must appear
		/// only once. Clear runs first, so calling this again rebuilds the table instead of
		/// throwing.
		/// </summary>
		void Setup() {
			actions.Clear();

			GameThemeAction action;
			action = GameThemeAction.Create(GameThemeItem.eConfigurationType.LoadAsset);
			actions.Add(GameThemeItem.eConfigurationType.LoadAsset, action);

			action = GameThemeAction.Create(GameThemeItem.eConfigurationType.ChangeAsset);
			actions.Add(GameThemeItem.eConfigurationType.ChangeAsset, action);

			action = GameThemeAction.Create(GameThemeItem.eConfigurationType.ChangeGameObject);
			actions.Add(GameThemeItem.eConfigurationType.ChangeGameObject, action);

			action = GameThemeAction.Create(GameThemeItem.eConfigurationType.ShowGameObject);
			actions.Add(GameThemeItem.eConfigurationType.ShowGameObject, action);

			action = GameThemeAction.Create(GameThemeItem.eConfigurationType.HideGameObject);
			actions.Add(GameThemeItem.eConfigurationType.HideGameObject, action);

			action = GameThemeAction.Create(GameThemeItem.eConfigurationType.ChangeTexture);
			actions.Add(GameThemeItem.eConfigurationType.ChangeTexture, action);

			action = GameThemeAction.Create(GameThemeItem.eConfigurationType.ChangeAudio);
			actions.Add(GameThemeItem.eConfigurationType.ChangeAudio, action);

			action = GameThemeAction.Create(GameThemeItem.eConfigurationType.ChangeUiLabelText);
			actions.Add(GameThemeItem.eConfigurationType.ChangeUiLabelText, action);

			action = GameThemeAction.Create(GameThemeItem.eConfigurationType.ChangeUiSprite);
			actions.Add(GameThemeItem.eConfigurationType.ChangeUiSprite, action);

			action = GameThemeAction.Create(GameThemeItem.eConfigurationType.ChangeUiTexture);
			actions.Add(GameThemeItem.eConfigurationType.ChangeUiTexture, action);
		}
	}
}
