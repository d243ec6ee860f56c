using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace dalmeTra.BlueMarbleM.Client.Theme {
	/// <summary>
	/// Turns one GameObject on and a set of others off for a theme switch. The theme item's values
	/// are not read.
	/// </summary>
	internal sealed class GameThemeActionChangeGameObject : GameThemeAction {
		internal GameThemeActionChangeGameObject() : base(GameThemeItem.eConfigurationType.ChangeGameObject) {
		}

		internal override GameThemeAction.Result Action(GameThemeAction.Argument argument) {
			if (argument == null) { return null; }
			if (argument.themeItem == null) { return null; }
			Argument changeGameObjectArgument = argument as Argument;
			if (changeGameObjectArgument == null) { return null; }
			bool success = true;

			// ParseValues always returns true here, so this branch never marks failure.
			if (ParseValues(argument.themeItem.values) == false) {
				success = false;
			}

			if (success == true) {
				// Both parts are optional, so with a null show object and a null array the action
				// still succeeds.
				if (changeGameObjectArgument.showGameObject != null) {
					changeGameObjectArgument.showGameObject.SetActive(true);
				}

				// Hiding runs after showing. An object passed as showGameObject that also appears
				// in hideGameObjects therefore ends up inactive; for example, show A with hide [A,
				// B] leaves both A and B off. Null entries in the array are skipped.
				if (changeGameObjectArgument.hideGameObjects != null) {
					for (int i = 0; i < changeGameObjectArgument.hideGameObjects.Length; i++) {
						GameObject go = changeGameObjectArgument.hideGameObjects[i];
						if (go == null) { continue; }
						go.SetActive(false);
					}
				}
			}

			return new Result(success, changeGameObjectArgument);
		}

		protected override bool ParseValues(List<string> values) {
			return true;
		}

		internal class Argument : GameThemeAction.Argument {
			internal GameObject showGameObject;
			internal GameObject[] hideGameObjects;

			internal Argument(GameThemeItem themeItem, GameObject showGameObject, GameObject[] hideGameObjects) : this(themeItem, showGameObject, hideGameObjects, null) {
			}

			internal Argument(GameThemeItem themeItem, GameObject showGameObject, GameObject[] hideGameObjects, UnityAction<GameThemeAction.Result> callback) : base(themeItem, callback) {
				this.showGameObject = showGameObject;
				this.hideGameObjects = hideGameObjects;
			}
		}

		public class Result : GameThemeAction.Result {
			internal Result(bool success, Argument argument) : base(success, argument) {
			}
		}
	}
}
