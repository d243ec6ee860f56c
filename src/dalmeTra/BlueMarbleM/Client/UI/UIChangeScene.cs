using System;
using System.Text;
using System.Linq;
using UnityEngine;
using UnityHelper;
using UnityHelper.AssetBundles;

namespace dalmeTra.BlueMarbleM.Client.UI
{
	/// <summary>
	/// 씬 전환 UI.
	/// </summary>
	public sealed class UIChangeScene : MonoBehaviour
	{
		/// <summary>
		/// 씬 전환 UI 인스턴스
		/// </summary>
		private static UIChangeScene instance;

		/// <summary>
		/// Ui 패널.
		/// </summary>
		[SerializeField] private UIPanel panel;

		/// <summary>
		/// 텍스트 Ui.
		/// </summary>
		[SerializeField] private UILabel content;

		/// <summary>
		/// This shows one random tip each time Open is called; it may be left unassigned.
		/// </summary>
		[SerializeField] private UILabel tipLabel;

		/// <summary>
		/// 프로그래스바 Ui.
		/// </summary>
		[SerializeField] private UIProgressBar progressBar;

		/// <summary>
		/// 배경 텍스쳐 Ui.
		/// </summary>
		[SerializeField] private UITexture uiTextureBackground;

		/// <summary>
		/// 텍스쳐 배경정보.
		/// </summary>
		[Space][SerializeField] private BackgroundInfo[] backgroundInfos;

		/// <summary>
		/// 현재 인덱스.
		/// </summary>
		private int index;
	
		/// <summary>
		/// 경과시간.
		/// </summary>
		private float elapsedTime;

		/// <summary>
		/// 플레이 중인지 여부.
		/// </summary>
		private bool isPlaying;

		/// <summary>
		/// 출력할 텍스트.
		/// </summary>
		private string originText = string.Empty;

		/// <summary>
		/// 씬 전환 UI 인스턴스 참조.
		/// </summary>
		public static UIChangeScene Instance
		{
			get
			{
				// The screen is lazily loaded only while the "InGame" scene is active; in any
				// other scene this returns null unless an instance already exists.
				if (instance == null)
				{
					if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.Equals("InGame"))
					{
						const string assetName = "uichangescene";
						string assetDirectory = Utility.CombinePath(Global.AssetBundlePathes.Ui_Prefab_Etc, assetName);
						// It is created under the persistent UI root and moved to its layer so it
						// survives scene changes.
						var obj = AssetBundleManagerExtensions.LoadAndInstantiate(assetDirectory, assetName, MonoSingleton<PersistentUI>.Instance.transform);
						GameObjectExtensions.SetLayer(obj, LayerMask.NameToLayer("PersistentUI"));
						GameObjectExtensions.SetLocalPosition(obj, Vector3.zero);
						GameObjectExtensions.SetLocalScale(obj, Vector3.one);
						
						// instance is also set by Awake during the instantiate call; this
						// assignment makes the same reference.
						instance = obj.GetComponent<UIChangeScene>();
					}
				}
				return instance;
			}
		}

		/// <summary>
		/// 개방.
		/// </summary>
		public void Open()
		{
			// The persistent frame is shown along with this screen, and Close hides it again.
			MonoSingleton<PersistentUI>.Instance.VisibleFrame = true;

            gameObject.SetActive(true);
			// Alpha is reset to full, because Close leaves the panel at 0.
			panel.alpha = 1f;

            if (tipLabel != null)
                tipLabel.text = SingletonGO<StrMGR>.Instance.GetRandomText(Category.TIP);
        }

		/// <summary>
		/// 닫기.
		/// </summary>
		public void Close()
		{
			MonoSingleton<PersistentUI>.Instance.VisibleFrame = false;

            panel.alpha = 0f;
			gameObject.SetActive(false);
		}

		/// <summary>
		/// 플레이.
		/// </summary>
		public void Play(string text)
		{
			isPlaying = true;
			// Animation starts at one dot, so "Loading" first shows "Loading.".
			index = 1;
			elapsedTime = 0f;
			originText = text;
			content.text = text;
			UpdateText();
		}

		/// <summary>
		/// 텍스쳐 설정.
		/// </summary>
		/// <param name="serviceTarget"></param>
		public void SetBackgroundTexture(AppSettings.eServiceTarget serviceTarget)
		{
			// If no entry matches the target or the asset does not load, the current background
			// stays as it is.
			var asset = LoadBackgroundAsset<Texture>(serviceTarget);
			if (asset == null)
				return;

			TextureBackground.mainTexture = asset;
		}

		/// <summary>
		/// 텍스쳐.
		/// </summary>
		public UITexture TextureBackground
		{
			get { return uiTextureBackground; }
			set { uiTextureBackground = value; }
		}
		
		/// <summary>
		/// 진행률.
		/// </summary>
		public float Progress
		{
			get	{ return progressBar.value;	}
			set	{ progressBar.value =  value; }
		}

		/// <summary>
		/// 초기화.
		/// </summary>
		private void Awake()
		{
			// The most recently awakened copy becomes the static instance.
			instance = this;
		}

		/// <summary>
		/// 종료.
		/// </summary>
		private void OnDestroy()
		{
			// This clears the static reference so the getter can reload the screen after the
			// object is destroyed.
			instance = null;
		}

		/// <summary>
		/// 갱신.
		/// </summary>
		private void Update()
		{
			if (!isPlaying) 
				return;

			elapsedTime += Time.deltaTime;

			// Every 0.5 seconds the dot count cycles 1, 2, 3, 1, and so on, a full cycle taking
			// 1.5 seconds.
			if (0.5f <= elapsedTime)
			{
				// The leftover time is dropped rather than carried over, so a long frame does not
				// speed up the cycle.
				elapsedTime = 0f;
				++index;

				if (3 < index) 
					index = 1;

				UpdateText();
			}
		}

		/// <summary>
		/// 텍스쳐 배경 에셋 가져오기. 
		/// </summary>
		/// <param name="serviceTarget"></param>
		/// <returns></returns>
		private ClassType LoadBackgroundAsset<ClassType>(AppSettings.eServiceTarget serviceTarget) where ClassType : UnityEngine.Object
		{
			var backgroundInfo = GetBackgroundInfo(serviceTarget);
			if (backgroundInfo == null)
				return null;

			string assetDirectory = Utility.CombinePath(backgroundInfo.backgroundAssetDirectory, backgroundInfo.backgroundAssetName);
			// The bundle path is the directory combined with the asset name, and the asset name is
			// used again to load from inside it.
			var asset = AssetBundleManagerExtensions.LoadAsset<ClassType>(assetDirectory, backgroundInfo.backgroundAssetName);
			return asset;
		}
		
		/// <summary>
		/// 텍스쳐 배경정보 가져오기
		/// </summary>
		/// <param name="serviceTarget"></param>
		/// <returns></returns>
		private BackgroundInfo GetBackgroundInfo(AppSettings.eServiceTarget serviceTarget)
		{
			if (backgroundInfos == null || backgroundInfos.Length <= 0)
				return null;

			// When several entries share a service target, the first one wins.
			return backgroundInfos.FirstOrDefault(target => target.serviceTarget == serviceTarget);
		}
		
		/// <summary>
		/// 텍스트 갱신.
		/// </summary>
		private void UpdateText()
		{
			// Empty text leaves the content label untouched, so no dots are drawn.
			if (!string.IsNullOrEmpty(originText))
			{
				var stringBuilder = new StringBuilder();
				stringBuilder.Append(originText);
						
				// index sets the number of dots; for example with index 3 "Loading" becomes
				// "Loading...".
				for (int i = 0; i < index; ++i)
					stringBuilder.Append(Dot);

                content.text = stringBuilder.ToString();
            }
		}

		/// <summary>
		/// 마침표.
		/// </summary>
		private static string Dot = ".";

		/// <summary>
		/// [ 텍스쳐 배경정보 ]
		/// </summary>
		[Serializable]
		public sealed class BackgroundInfo
		{
			/// <summary>
			/// 서비스 대상.
			/// </summary>
			public AppSettings.eServiceTarget serviceTarget;

			/// <summary>
			/// 텍스쳐 에셋 디렉토리.
			/// </summary>
			public string backgroundAssetDirectory;
			
			/// <summary>
			/// 텍스쳐 이름.
			/// </summary>
			public string backgroundAssetName;
		}
	}
} // namespace
