using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace dalmeTra.BlueMarbleM.Client.Theme {
	/// <summary>
	/// Activates one target GameObject. The theme item's values are not read.
	/// </summary>
	internal sealed class GameThemeActionShowGameObject : GameThemeAction {
		internal GameThemeActionShowGameObject() : base(GameThemeItem.eConfigurationType.ShowGameObject) {
		}

		internal override GameThemeAction.Result Action(GameThemeAction.Argument argument) {
			if (argument == null) { return null; }
			if (argument.themeItem == null) { return null; }
			Argument changeGameObjectArgument = argument as Argument;
			if (changeGameObjectArgument == null) { return null; }
			bool success = true;

			// ParseValues always returns true here, so parsing never causes failure.
			if (ParseValues(changeGameObjectArgument.themeItem.values) == false) {
				success = false;
			}

			if (success == true) {
				// A null target is the only failure case this action has.
				if (changeGameObjectArgument.targetGameObject != null) {
					changeGameObjectArgument.targetGameObject.SetActive(true);
				} else {
					success = false;
				}
			}

			return new Result(success, changeGameObjectArgument);
		}

		protected override bool ParseValues(List<string> values) {
			return true;
		}

		internal class Argument : GameThemeAction.Argument {
			internal GameObject targetGameObject;

			internal Argument(GameThemeItem themeItem, GameObject targetGameObject) : this(themeItem, targetGameObject, null) {
			}

			internal Argument(GameThemeItem themeItem, GameObject targetGameObject, UnityAction<GameThemeAction.Result> callback) : base(themeItem, callback) {
				this.targetGameObject = targetGameObject;
			}
		}

		public class Result : GameThemeAction.Result {
			internal Result(bool success, Argument argument) : base(success, argument) {
			}
		}
	}
}
