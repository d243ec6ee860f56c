/*
 * Defines the common shape of every theme action. Each action has a configuration type, an Action
 * method that applies a theme item to something in the scene, and a ParseValues step that reads
 * that item's string values. Create maps a configuration type to a new action of the matching
 * concrete class. Callers pass in a subclass of the nested Argument, which holds the theme item
 * and an optional callback. They get back a subclass of the nested Result, which holds a success
 * flag and that same argument, so they downcast it to read the extra fields.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace dalmeTra.BlueMarbleM.Client.Theme {
	public abstract class GameThemeAction {
		protected GameThemeItem.eConfigurationType configurationType;

		/// <summary>
		/// Every override shown returns null when it cannot start: a null argument, a null
		/// themeItem, or an argument of the wrong Argument subclass. Once the argument is accepted,
		/// it returns a Result whose success flag reports the outcome.
		/// </summary>
		internal abstract Result Action(Argument argument);
		/// <summary>
		/// Overrides copy the values they need into instance fields, so Action must call this
		/// before it reads those fields.
		/// </summary>
		protected abstract bool ParseValues(List<string> values);

		internal GameThemeAction(GameThemeItem.eConfigurationType configurationType) {
			this.configurationType = configurationType;
		}

		GameThemeAction() : this(GameThemeItem.eConfigurationType.Invalid) {
		}

		internal static GameThemeAction Create(GameThemeItem.eConfigurationType configurationType) {
			switch (configurationType) {
				case GameThemeItem.eConfigurationType.LoadAsset:
					return new GameThemeActionLoadAsset();

				case GameThemeItem.eConfigurationType.ChangeAsset:
					return new GameThemeActionChangeAsset();

				case GameThemeItem.eConfigurationType.ChangeGameObject:
					return new GameThemeActionChangeGameObject();

				case GameThemeItem.eConfigurationType.ShowGameObject:
					return new GameThemeActionShowGameObject();

				case GameThemeItem.eConfigurationType.HideGameObject:
					return new GameThemeActionHideGameObject();

				case GameThemeItem.eConfigurationType.ChangeTexture:
					return new GameThemeActionChangeTexture();

				case GameThemeItem.eConfigurationType.ChangeAudio:
					return new GameThemeActionChangeAudio();

				case GameThemeItem.eConfigurationType.ChangeUiLabelText:
					return new GameThemeActionChangeUiLabelText();

				case GameThemeItem.eConfigurationType.ChangeUiSprite:
					return new GameThemeActionChangeUiSprite();

				case GameThemeItem.eConfigurationType.ChangeUiTexture:
					return new GameThemeActionChangeUiTexture();

				// Invalid and any type without a case here give null, so callers must check the
				// returned action for null.
				default:
					return null;
			}
		}

		internal GameThemeItem.eConfigurationType ConfigurationTyp { get { return configurationType; } }

		public abstract class Argument {
			internal GameThemeItem themeItem;
			/// <summary>
			/// Optional; none of the Action overrides shown invoke it.
			/// </summary>
			internal UnityAction<Result> callback;

			internal Argument(GameThemeItem themeItem, UnityAction<Result> callback) {
				this.themeItem = themeItem;
				this.callback = callback;
			}

			Argument() : this(null, null) {
			}
		}

		public abstract class Result {
			internal bool success;
			internal Argument argument;

			internal Result(bool success, Argument argument) {
				this.success = success;
				this.argument = argument;
			}

			Result() : this(false, null) {
			}
		}
	}
}
