using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityHelper;
using UnityHelper.AssetBundles;

namespace dalmeTra.BlueMarbleM.Client.Theme {
	/// <summary>
	/// Loads a Texture from an asset bundle named by the theme item's first two values and assigns
	/// it to a UITexture. This uses LoadTexture, which returns a general Texture, where the
	/// renderer action uses LoadTexture2D.
	/// </summary>
	internal sealed class GameThemeActionChangeUiTexture : GameThemeAction {
		string assetDirectory = null;
		string assetName = null;

		internal GameThemeActionChangeUiTexture() : base(GameThemeItem.eConfigurationType.ChangeUiTexture) {
		}

		internal override GameThemeAction.Result Action(GameThemeAction.Argument argument) {
			if (argument == null) { return null; }
			if (argument.themeItem == null) { return null; }
			Argument changeUiTextureArgument = argument as Argument;
			if (changeUiTextureArgument == null) { return null; }
			bool success = true;

			Texture loadedTexture = null;

			// Fewer than two values marks failure and skips both the load and the assignment.
			if (ParseValues(changeUiTextureArgument.themeItem.values) == false) {
				success = false;
			}

			if (success == true) {
				// The bundle path is built from directory and name, and that same name is used to
				// look up the asset inside the bundle.
				string assetBundlePath = Utility.CombinePath(assetDirectory, assetName);
				loadedTexture = AssetBundleManagerExtensions.LoadTexture(assetBundlePath, assetName);
				// A null load means failure, yet the next step still assigns the null texture.
				if (loadedTexture == null) {
					success = false;
				}

				// A null uiTexture is skipped without affecting success.
				if (changeUiTextureArgument.uiTexture != null) {
					changeUiTextureArgument.uiTexture.mainTexture = loadedTexture;
				}
			}

			return new Result(success, changeUiTextureArgument, loadedTexture);
		}

		protected override bool ParseValues(List<string> values) {
			if (values == null) { return false; }
			if (values.Count < 2) { return false; }

			assetDirectory = values[0];
			assetName = values[1];
			return true;
		}

		internal class Argument : GameThemeAction.Argument {
			internal UITexture uiTexture;

			internal Argument(GameThemeItem themeItem, UITexture uiTexture) : this(themeItem, uiTexture, null) {
			}

			internal Argument(GameThemeItem themeItem, UITexture uiTexture, UnityAction<GameThemeAction.Result> callback) : base(themeItem, callback) {
				this.uiTexture = uiTexture;
			}
		}

		public class Result : GameThemeAction.Result {
			internal Texture loadedTexture;

			internal Result(bool success, Argument argument, Texture loadedTexture) : base(success, argument) {
				this.loadedTexture = loadedTexture;
			}
		}
	}
}
