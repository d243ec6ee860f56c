using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityHelper;
using UnityHelper.AssetBundles;

namespace dalmeTra.BlueMarbleM.Client.Theme {
	/// <summary>
	/// Loads an AudioClip from an asset bundle named by the theme item's first two values and
	/// places it on an optional AudioSource. The Result carries the clip that was loaded.
	/// </summary>
	internal sealed class GameThemeActionChangeAudio : GameThemeAction {
		string assetDirectory = null;
		string assetName = null;

		internal GameThemeActionChangeAudio() : base(GameThemeItem.eConfigurationType.ChangeAudio) {
		}

		internal override GameThemeAction.Result Action(GameThemeAction.Argument argument) {
			if (argument == null) { return null; }
			if (argument.themeItem == null) { return null; }
			Argument changeAudioArgument = argument as Argument;
			if (changeAudioArgument == null) { return null; }
			bool success = true;

			AudioClip loadedAudioClip = null;

			// This action returns null rather than a failed Result when the values cannot be
			// parsed, so callers see the same outcome as for a bad argument.
			if (ParseValues(argument.themeItem.values) == false) {
				return null;
			}

			if (success == true) {
				string assetBundlePath = Utility.CombinePath(assetDirectory, assetName);
				// The bundle path comes from directory plus name, and the name is also the asset
				// looked up inside that bundle.
				loadedAudioClip = AssetBundleManagerExtensions.LoadAudioClip(assetBundlePath, assetName);
				if (loadedAudioClip == null) {
					success = false;
				}

				// Whatever the load returned, including null, is assigned. A null audioSource does
				// not affect success.
				if (changeAudioArgument.audioSource != null) {
					changeAudioArgument.audioSource.clip = loadedAudioClip;
				}
			}

			return new Result(success, changeAudioArgument, loadedAudioClip);
		}

		protected override bool ParseValues(List<string> values) {
			if (values == null) { return false; }
			if (values.Count < 2) { return false; }

			assetDirectory = values[0];
			assetName = values[1];
			return true;
		}

		internal class Argument : GameThemeAction.Argument {
			internal AudioSource audioSource;

			internal Argument(GameThemeItem themeItem, AudioSource audioSource) : this(themeItem, audioSource, null) {
			}

			internal Argument(GameThemeItem themeItem, AudioSource audioSource, UnityAction<GameThemeAction.Result> callback) : base(themeItem, callback) {
				this.audioSource = audioSource;
			}
		}

		public class Result : GameThemeAction.Result {
			internal AudioClip loadedAudioClip;

			internal Result(bool success, Argument argument, AudioClip loadedAudioClip) : base(success, argument) {
				this.loadedAudioClip = loadedAudioClip;
			}
		}
	}
}
