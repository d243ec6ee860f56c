using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityHelper;
using UnityHelper.AssetBundles;

namespace dalmeTra.BlueMarbleM.Client.Theme {
	/// <summary>
	/// Loads a Texture2D from an asset bundle named by the theme item's first two values and sets
	/// it as the main texture of a renderer's material.
	/// </summary>
	internal sealed class GameThemeActionChangeTexture : GameThemeAction {
		string assetDirectory = null;
		string assetName = null;

		internal GameThemeActionChangeTexture() : base(GameThemeItem.eConfigurationType.ChangeTexture) {
		}

		internal override GameThemeAction.Result Action(GameThemeAction.Argument argument) {
			if (argument == null) { return null; }
			if (argument.themeItem == null) { return null; }
			Argument changeTextureArgument = argument as Argument;
			if (changeTextureArgument == null) { return null; }
			bool success = true;

			Texture2D loadedTexture = null;

			// Too few values marks failure without touching the renderer.
			if (ParseValues(changeTextureArgument.themeItem.values) == false) {
				success = false;
			}

			if (success == true) {
				// The asset name serves both as part of the bundle path and as the asset's name
				// within that bundle.
				string assetBundlePath = Utility.CombinePath(assetDirectory, assetName);
				loadedTexture = AssetBundleManagerExtensions.LoadTexture2D(assetBundlePath, assetName);
				// A missing texture sets failure, but the assignment below still runs with null.
				if (loadedTexture == null) {
					success = false;
				}

				// In Unity, Renderer.material gives this renderer its own material instance, so
				// the change does not reach other renderers that share the original material. A
				// null renderer leaves success unchanged.
				if (changeTextureArgument.targetRenderer != null) {
					changeTextureArgument.targetRenderer.material.mainTexture = loadedTexture;
				}
			}

			return new Result(success, changeTextureArgument, loadedTexture);
		}

		protected override bool ParseValues(List<string> values) {
			if (values == null) { return false; }
			if (values.Count < 2) { return false; }

			assetDirectory = values[0];
			assetName = values[1];
			return true;
		}

		internal class Argument : GameThemeAction.Argument {
			internal Renderer targetRenderer;

			internal Argument(GameThemeItem themeItem, Renderer targetRenderer) : this(themeItem, targetRenderer, null) {
			}

			internal Argument(GameThemeItem themeItem, Renderer targetRenderer, UnityAction<GameThemeAction.Result> callback) : base(themeItem, callback) {
				this.targetRenderer = targetRenderer;
			}
		}

		public class Result : GameThemeAction.Result {
			internal Texture2D loadedTexture;

			/// <summary>
			/// loadedTexture may be null even when the result reports failure for another reason.
			/// </summary>
			internal Result(bool success, Argument argument, Texture2D loadedTexture) : base(success, argument) {
				this.loadedTexture = loadedTexture;
			}
		}
	}
}
