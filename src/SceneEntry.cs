/*
 * Boots the app from the entry scene. It creates and initializes the root manager, waits a frame,
 * then waits until the root manager reports IsEnd. After that it starts analytics outside the
 * editor, loads the asset bundle manifest once and loads the Title scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityHelper;
using UnityHelper.AssetBundles;

public sealed class SceneEntry : MonoBehaviour {
	// Use this for initialization
	void Start () {
		RootManager.Create ();
		RootManager.Instance.Initialize();

		StartCoroutine(WaitFrame());
	}

	IEnumerator WaitFrame() {
		// Yields one frame so RootManager.WaitFrame runs after the frame in which Initialize was
		// called.
		yield return null;

		RootManager.Instance.WaitFrame ();

		yield return StartCoroutine(WaitReady());
	}

	IEnumerator WaitReady() {
		yield return new WaitUntil(() => { return RootManager.Instance.IsEnd; });

		if (!Application.isEditor) {
			AnalyticsManager.Instance.StartApplication ();
		}

		if (AssetBundleManager.IsInitialized == false)
		{
			AssetBundleLoadManifestOperation request = AssetBundleManager.Instance.Initialize();
			// The manifest request is awaited only when one was returned and a manifest exists;
			// otherwise Title loads without waiting.
			if (request != null && AssetBundleManager.Instance.ExistManifest)
			{
				yield return StartCoroutine(request);
			}

			Debug.Log("<color=green>SceneEntry.WaitReady() : AssetBundleManager initialized.</color>");
		}
		else
		{
			Debug.LogWarning("<color=green>SceneEntry.WaitReady() : AssetBundleManager initialized already!</color>");
		}

		UnityEngine.SceneManagement.SceneManager.LoadScene ("Title");
	}
}
