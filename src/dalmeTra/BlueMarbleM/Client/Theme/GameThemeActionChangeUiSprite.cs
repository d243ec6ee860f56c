using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace dalmeTra.BlueMarbleM.Client.Theme {
	/// <summary>
	/// Switches a UISprite to a sprite named by the theme item's first value. Success depends on
	/// whether the sprite then has a main texture.
	/// </summary>
	internal sealed class GameThemeActionChangeUiSprite : GameThemeAction {
		/// <summary>
		/// Only values[0] is read; any further values are ignored.
		/// </summary>
		string uiSpriteName = null;

		internal GameThemeActionChangeUiSprite() : base(GameThemeItem.eConfigurationType.ChangeUiSprite) {
		}

		internal override GameThemeAction.Result Action(GameThemeAction.Argument argument) {
			if (argument == null) { return null; }
			if (argument.themeItem == null) { return null; }
			Argument changeUiSpriteArgument = argument as Argument;
			if (changeUiSpriteArgument == null) { return null; }
			bool success = true;

			if (ParseValues(changeUiSpriteArgument.themeItem.values) == false) {
				success = false;
			}

			if (success == true) {
				// The name is assigned first and then checked through mainTexture. A name the
				// sprite cannot resolve is reported as failure, although the name stays assigned.
				changeUiSpriteArgument.uiSprite.spriteName = uiSpriteName;
				if (changeUiSpriteArgument.uiSprite.mainTexture == null) {
					success = false;
				}
			}

			return new Result(success, changeUiSpriteArgument);
		}

		protected override bool ParseValues(List<string> values) {
			if (values == null) { return false; }
			if (values.Count < 1) { return false; }

			uiSpriteName = values[0];
			return true;
		}

		internal class Argument : GameThemeAction.Argument {
			internal UISprite uiSprite;

			internal Argument(GameThemeItem themeItem, UISprite uiSprite) : this(themeItem, uiSprite, null) {
			}

			internal Argument(GameThemeItem themeItem, UISprite uiSprite, UnityAction<GameThemeAction.Result> callback) : base(themeItem, callback) {
				this.uiSprite = uiSprite;
			}
		}

		public class Result : GameThemeAction.Result {
			internal Result(bool success, Argument argument) : base(success, argument) {
			}
		}
	}
}
