using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityHelper;
using UnityHelper.AssetBundles;

namespace dalmeTra.BlueMarbleM.Client.Theme {
	/// <summary>
	/// Loads a prefab from an asset bundle and instantiates it under an optional parent transform.
	/// The theme item's first two values give the directory and the asset name, and the Result
	/// carries the new instance.
	/// </summary>
	internal sealed class GameThemeActionLoadAsset : GameThemeAction {
		string assetDirectory = null;
		string assetName = null;

		internal GameThemeActionLoadAsset() : base(GameThemeItem.eConfigurationType.LoadAsset) {
		}

		internal override GameThemeAction.Result Action(GameThemeAction.Argument argument) {
			if (argument == null) { return null; }
			if (argument.themeItem == null) { return null; }
			Argument LoadAssetArgument = argument as Argument;
			if (LoadAssetArgument == null) { return null; }
			bool success = true;

			GameObject loadedGameObject = null;

			// Fewer than two values fails before any loading happens.
			if (ParseValues(argument.themeItem.values) == false) {
				success = false;
			}

			if (success == true) {
				string assetBundlePath = Utility.CombinePath(assetDirectory, assetName);
				// The asset name is used both to build the bundle path and as the asset inside the
				// bundle.
				loadedGameObject = AssetBundleManagerExtensions.LoadAndInstantiate(assetBundlePath, assetName, LoadAssetArgument.parentTransform, true);
				if (loadedGameObject == null) {
					success = false;
				}
			}

			// loadedGameObject is null whenever instantiation failed.
			return new Result(success, LoadAssetArgument, loadedGameObject);
		}

		protected override bool ParseValues(List<string> values) {
			if (values == null) { return false; }
			if (values.Count < 2) { return false; }

			assetDirectory = values[0];
			assetName = values[1];
			return true;
		}

		internal class Argument : GameThemeAction.Argument {
			internal Transform parentTransform;

			internal Argument(GameThemeItem themeItem, Transform parentTransform) : this(themeItem, parentTransform, null) {
			}

			internal Argument(GameThemeItem themeItem, Transform parentTransform, UnityAction<GameThemeAction.Result> callback) : base(themeItem, callback) {
				this.parentTransform = parentTransform;
			}
		}

		public class Result : GameThemeAction.Result {
			internal GameObject loadedGameObject;

			internal Result(bool success, Argument argument, GameObject loadedGameObject) : base(success, argument) {
				this.loadedGameObject = loadedGameObject;
			}
		}
	}
}
