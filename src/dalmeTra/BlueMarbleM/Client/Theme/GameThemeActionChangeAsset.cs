using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityHelper;
using UnityHelper.AssetBundles;

namespace dalmeTra.BlueMarbleM.Client.Theme {
	/// <summary>
	/// Loads a prefab from an asset bundle and instantiates it under a given target GameObject. The
	/// theme item's first two values name the asset directory and the asset.
	/// </summary>
	internal sealed class GameThemeActionChangeAsset : GameThemeAction {
		/// <summary>
		/// Parsed state shared across calls to this instance; it is overwritten on each successful
		/// ParseValues.
		/// </summary>
		string assetDirectory = null;
		string assetName = null;

		internal GameThemeActionChangeAsset() : base(GameThemeItem.eConfigurationType.ChangeAsset) {
		}

		internal override GameThemeAction.Result Action(GameThemeAction.Argument argument) {
			if (argument == null) { return null; }
			if (argument.themeItem == null) { return null; }
			Argument changeAssetArgument = argument as Argument;
			if (changeAssetArgument == null) { return null; }
			bool success = true;

			GameObject loadedGameObject = null;

			// Fewer than two values marks the result failed, but a Result is still returned.
			if (ParseValues(changeAssetArgument.themeItem.values) == false) {
				success = false;
			}

			if (success == true) {
				// A null target also counts as failure, and nothing is loaded in that case.
				if (changeAssetArgument.targetGameObject != null) {
					string assetBundlePath = Utility.CombinePath(assetDirectory, assetName);
					// The asset name is used twice: once with the directory to build the bundle
					// path, and again as the name inside that bundle. For example, values "dir",
					// "Board" load "Board" from the bundle path built from "dir" and "Board",
					// parented to the target's transform.
					loadedGameObject = AssetBundleManagerExtensions.LoadAndInstantiate(assetBundlePath, assetName, changeAssetArgument.targetGameObject.transform, true);
					if (loadedGameObject == null) {
						success = false;
					}
				} else {
					success = false;
				}
			}

			// loadedGameObject stays null whenever success is false.
			return new Result(success, changeAssetArgument, loadedGameObject);
		}

		protected override bool ParseValues(List<string> values) {
			if (values == null) { return false; }
			if (values.Count < 2) { return false; }

			assetDirectory = values[0];
			assetName = values[1];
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
			internal GameObject loadedGameObject;

			internal Result(bool success, Argument argument, GameObject loadedGameObject) : base(success, argument) {
				this.loadedGameObject = loadedGameObject;
			}
		}
	}
}
