using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace dalmeTra.BlueMarbleM.Client.Theme {
	/// <summary>
	/// Sets a UILabel's text to a localized string. The first theme value names a Category enum
	/// member and the second is the lookup key passed to StrMGR.
	/// </summary>
	internal sealed class GameThemeActionChangeUiLabelText : GameThemeAction {
		/// <summary>
		/// Parsed from values[0] and values[1] and kept on this shared action instance between
		/// calls.
		/// </summary>
		string textCategory = null;
		string textKey = null;

		internal GameThemeActionChangeUiLabelText() : base(GameThemeItem.eConfigurationType.ChangeUiLabelText) {
		}

		internal override GameThemeAction.Result Action(GameThemeAction.Argument argument) {
			if (argument == null) { return null; }
			if (argument.themeItem == null) { return null; }
			Argument changeTextArgument = argument as Argument;
			if (changeTextArgument == null) { return null; }
			bool success = true;

			string textMessage = string.Empty;

			// Fewer than two values means failure, and the label is left unchanged.
			if (ParseValues(changeTextArgument.themeItem.values) == false) {
				success = false;
			}

			if (success == true) {
				// Enum.Parse is case-sensitive here and throws when the name is not a Category
				// member, so a bad category is reported as a failed Result.
				Category category = default(Category);
				try {
					category = (Category)System.Enum.Parse(typeof(Category), textCategory);
				} catch (System.ArgumentException) {
					success = false;
				}
				if (success == true) {
					// The label is written only when the category parses. Whatever GetString
					// returns is assigned as is.
					textMessage = SingletonGO<StrMGR>.Instance.GetString(category, textKey);
					changeTextArgument.uiLabel.text = textMessage;
				}
			}

			// textMessage stays string.Empty on any failure, so an empty message together with
			// success false means nothing was written.
			return new Result(success, changeTextArgument, textMessage);
		}

		protected override bool ParseValues(List<string> values) {
			if (values == null) { return false; }
			if (values.Count < 2) { return false; }

			textCategory = values[0];
			textKey = values[1];
			return true;
		}

		internal class Argument : GameThemeAction.Argument {
			internal UILabel uiLabel;

			internal Argument(GameThemeItem themeItem, UILabel uiLabel) : this(themeItem, uiLabel, null) {
			}

			internal Argument(GameThemeItem themeItem, UILabel uiLabel, UnityAction<GameThemeAction.Result> callbakck) : base(themeItem, callbakck) {
				this.uiLabel = uiLabel;
			}
		}

		public class Result : GameThemeAction.Result {
			internal string textMessage;

			internal Result(bool success, Argument argument, string textMessage) : base(success, argument) {
				this.textMessage = textMessage;
			}
		}
	}
}
