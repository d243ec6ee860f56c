/*
 * Persistent singleton that wraps Unity scene loading with an enum-to-name map and two one-shot
 * events. OnAwake fills the map and subscribes SceneLoaded to Unity's sceneLoaded. The enum
 * overloads look up a name and return silently for unmapped types such as Unknown. LoadSceneAsync
 * runs a coroutine that reports progress every frame. When any scene finishes loading, SceneLoaded
 * sends progress 1, fires OnSceneLoaded and then clears both events, so listeners must be added
 * again before each load.
 */
using System.Collections;
using System.Collections.Generic;
using dalmeTra.BlueMarbleM.Client;
using UnityEngine;
using UnityEngine.Events;

namespace UnityHelper
{
	[Persistent(true)]
	public sealed class SceneManager : MonoSingleton<SceneManager>
	{
		private class SceneLoadProgressEvent : UnityEvent<float> { }

		#region Enums & Constant / Readonly Memeber Variables

		/// <summary>
		/// Names handed to Unity's scene loader, which must match scenes in the build.
		/// </summary>
		public static class SceneNames
		{
			public const string Logo	= "Logo";
			public const string Title	= "Title";
			public const string Loading	= "Loading";
			public const string Lobby	= "Lobby";
			public const string CharacterSelect	= "CharacterSelect";
			public const string InGame			= "InGame";
			public const string Tutorial		= "InGameTutorial_origin";
            public const string Entry           = "Entry";
		}

		/// <summary>
		/// Lookups go through SetupSceneNames' name map, not through these numeric values; Unknown
		/// has no entry.
		/// </summary>
		public enum eSceneType
		{
			Unknown		= 0,
			Logo		= 1,
			Title 		= 2,
			Lobby		= 3,
			Loading		= 4,
			CharacterSelect		= 5,
			InGame		= 6,
			Tutorial	= 7,
            Entry       = 8,
		}

        #endregion

        #region Member Variables

        private UnityEvent OnSceneLoaded = new UnityEvent();
		private SceneLoadProgressEvent OnSceneLoadProgress = new SceneLoadProgressEvent();

		/// <summary>
		/// Filled in OnAwake; before that, GetSceneName returns string.Empty for every type.
		/// </summary>
		private Dictionary<eSceneType, string> sceneNames = new Dictionary<eSceneType, string>();

		#endregion

		#region Public Functions

		public string GetSceneName(eSceneType sceneType)
		{
			string sceneName;

			return this.sceneNames.TryGetValue(sceneType, out sceneName) ? sceneName : string.Empty;
		}

		/// <summary>
		/// Compares names exactly and case-sensitively; an unnamed scene never matches.
		/// </summary>
		public bool IsSameScene(UnityEngine.SceneManagement.Scene scene, eSceneType sceneType)
		{
			if(string.IsNullOrEmpty(scene.name))
			{
				return false;
			}

			string sceneName = this.GetSceneName(sceneType);

			return scene.name.Equals(sceneName);
		}

		/// <summary>
		/// Checks only the active scene; with additive loading, other loaded scenes never match.
		/// </summary>
		public bool IsActiveScene(eSceneType sceneType)
		{
			string sceneName = this.GetSceneName(sceneType);
			if(string.IsNullOrEmpty(sceneName))
			{
				return false;
			}

			return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.Equals(sceneName);
		}

		/// <summary>
		/// The listener runs once, on the next scene load of any kind, including loads started
		/// outside this class.
		/// </summary>
		public void AddListenerSceneLoaded(UnityAction callback)
		{
			if(callback != null)
			{
				this.OnSceneLoaded.AddListener(callback);
			}
		}

		/// <summary>
		/// Listeners receive values from 0 to 1 and are removed after the next scene load, whatever
		/// started it.
		/// </summary>
		public void AddListenerSceneLoadProgress(UnityAction<float> callback)
		{
			if(callback != null)
			{
				this.OnSceneLoadProgress.AddListener(callback);
			}
		}

		public void LoadScene(eSceneType sceneType, UnityEngine.SceneManagement.LoadSceneMode mode = UnityEngine.SceneManagement.LoadSceneMode.Single)
		{
			string sceneName = this.GetSceneName(sceneType);
			if(string.IsNullOrEmpty(sceneName))
			{
				return;
			}

			this.LoadScene(sceneName, mode);
		}

		/// <summary>
		/// Build-index overloads skip the name map and call Unity directly.
		/// </summary>
		public void LoadScene(int sceneBuildIndex, UnityEngine.SceneManagement.LoadSceneMode mode = UnityEngine.SceneManagement.LoadSceneMode.Single)
		{
			UnityEngine.SceneManagement.SceneManager.LoadScene(sceneBuildIndex, mode);
		}

		public void LoadScene(string sceneName, UnityEngine.SceneManagement.LoadSceneMode mode = UnityEngine.SceneManagement.LoadSceneMode.Single)
		{
			UnityEngine.SceneManagement.SceneManager.LoadScene(sceneName, mode);
		}

		public void LoadSceneAsync(eSceneType sceneType, UnityEngine.SceneManagement.LoadSceneMode mode = UnityEngine.SceneManagement.LoadSceneMode.Single)
		{
			string sceneName = this.GetSceneName(sceneType);
			if(string.IsNullOrEmpty(sceneName))
			{
				return;
			}

			this.LoadSceneAsync(sceneName, mode);
		}

		public void LoadSceneAsync(int sceneBuildIndex, UnityEngine.SceneManagement.LoadSceneMode mode = UnityEngine.SceneManagement.LoadSceneMode.Single)
		{
			AsyncOperation operation = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(sceneBuildIndex, mode);

			StartCoroutine(LoadSceneAsync(operation));
		}

		public void LoadSceneAsync(string sceneName, UnityEngine.SceneManagement.LoadSceneMode mode = UnityEngine.SceneManagement.LoadSceneMode.Single)
		{
			AsyncOperation operation = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(sceneName, mode);

			StartCoroutine(LoadSceneAsync(operation));
		}

		/// <summary>
		/// Returns the operation without starting the progress coroutine, so progress listeners
		/// only hear the final 1 from SceneLoaded. With allowSceneActivation false, Unity holds the
		/// load at progress 0.9 until the caller sets it to true.
		/// </summary>
		public AsyncOperation LoadSceneAsyncOperation(eSceneType sceneType, UnityEngine.SceneManagement.LoadSceneMode mode = UnityEngine.SceneManagement.LoadSceneMode.Single, bool allowSceneActivation = true)
		{
			string sceneName = this.GetSceneName(sceneType);
			if(string.IsNullOrEmpty(sceneName))
			{
				return null;
			}

			return this.LoadSceneAsyncOperation(sceneName, mode, allowSceneActivation);
		}

		public AsyncOperation LoadSceneAsyncOperation(int sceneBuildIndex, UnityEngine.SceneManagement.LoadSceneMode mode = UnityEngine.SceneManagement.LoadSceneMode.Single, bool allowSceneActivation = true)
		{
			AsyncOperation operation = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(sceneBuildIndex, mode);
			operation.allowSceneActivation = allowSceneActivation;

			return operation;
		}

		public AsyncOperation LoadSceneAsyncOperation(string sceneName, UnityEngine.SceneManagement.LoadSceneMode mode = UnityEngine.SceneManagement.LoadSceneMode.Single, bool allowSceneActivation = true)
		{
			AsyncOperation operation = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(sceneName, mode);
			operation.allowSceneActivation = allowSceneActivation;

			return operation;
		}
		#endregion

		#region Override Functions
		protected override void OnAwake()
		{
			UnityEngine.SceneManagement.SceneManager.sceneLoaded += this.SceneLoaded;

			this.SetupSceneNames();

			Debug.Log($"[System Language] = {Application.systemLanguage.ToString()}    [Default Language] = {AppSettings.Instance.DefaultLanguage}    [Current Language] = {AppSettings.Instance.CurrentLanguage}");
		}

		protected override void OnDestroy()
		{
			// Unsubscribing keeps Unity's static sceneLoaded event from calling into a destroyed
			// singleton.
			UnityEngine.SceneManagement.SceneManager.sceneLoaded -= this.SceneLoaded;

			base.OnDestroy();
		}
		#endregion

		#region Private

		/// <summary>
		/// Sends the starting progress once, then again every frame until the operation completes;
		/// the final 1 comes from SceneLoaded.
		/// </summary>
		private IEnumerator LoadSceneAsync(AsyncOperation operation)
		{
			if(this.OnSceneLoadProgress != null)
			{
				this.OnSceneLoadProgress.Invoke(operation.progress);
			}

			while(!operation.isDone)
			{
				if(this.OnSceneLoadProgress != null)
				{
					this.OnSceneLoadProgress.Invoke(operation.progress);
				}

				yield return null;
			}
		}

		private void SceneLoaded(UnityEngine.SceneManagement.Scene scene, UnityEngine.SceneManagement.LoadSceneMode mode)
		{
			if(this.OnSceneLoadProgress != null)
			{
				this.OnSceneLoadProgress.Invoke(1f);

				// Clearing right after the invoke makes every listener one-shot per scene load.
				this.OnSceneLoadProgress.RemoveAllListeners();
			}

			if(this.OnSceneLoaded != null)
			{
				this.OnSceneLoaded.Invoke();

				this.OnSceneLoaded.RemoveAllListeners();
			}
		}

		/// <summary>
		/// Clearing first means a second call cannot hit Dictionary.Add's duplicate-key exception.
		/// </summary>
		private void SetupSceneNames()
		{
			this.sceneNames.Clear();

			this.sceneNames.Add(eSceneType.Logo, SceneNames.Logo);
			this.sceneNames.Add(eSceneType.Title, SceneNames.Title);
			this.sceneNames.Add(eSceneType.Lobby, SceneNames.Lobby);
			this.sceneNames.Add(eSceneType.Loading, SceneNames.Loading);
			this.sceneNames.Add(eSceneType.CharacterSelect, SceneNames.CharacterSelect);
			this.sceneNames.Add(eSceneType.InGame, SceneNames.InGame);
			this.sceneNames.Add(eSceneType.Tutorial, SceneNames.Tutorial);
            this.sceneNames.Add(eSceneType.Entry, SceneNames.Entry);
        }
		#endregion
	}
}
