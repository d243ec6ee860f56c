/*
 * A loading screen whose background is chosen by the current arena number and which hosts a
 * loading-tip guide controller. Instance lazily instantiates its prefab under the lobby popup
 * transform. Start sets the background, loads the tip guide prefab for the service target, sets it
 * to random order and starts it; a coroutine then moves the guide to the PopupUI layer one frame
 * later. Play and Stop forward to the controller, and Play also starts the one-to-three dot
 * animation that Update advances. OnDestroy unloads the controller and clears the static
 * reference.
 */
using System.Collections;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityHelper;
using UnityHelper.AssetBundles;

namespace dalmeTra.BlueMarbleM.Client.UI
{
	/// <summary>
	/// 로비 씬 로딩
	/// </summary>
    public sealed class UISceneLoadingTodaysMap : MonoBehaviour
    {
        /// <summary>
        /// 텍스트에 넣을 점
        /// </summary>
        private const string Dot = ".";


        /// <summary>
        /// 로딩 배경 텍스처가 있는 서비스 타겟 정보
        /// </summary>
        [System.Serializable]
        public sealed class BackgroundInfo
        {
            /// <summary>
            /// 맵키
            /// </summary>
            public int mapKey;

            /// <summary>
            /// 텍스쳐
            /// </summary>
            public Texture texture;
        }


        /// <summary>
        /// 패널
        /// </summary>
        [SerializeField]
        [Space(10.0f)]
        private UIPanel panel;

        /// <summary>
        /// 컨텐츠
        /// </summary>
        [SerializeField]
        private UILabel content;

        /// <summary>
        /// 프로그래스바
        /// </summary>
        [SerializeField]
        private UIProgressBar progressBar;

        /// <summary>
        /// 배경 이미지의 텍스처
        /// </summary>
        [SerializeField]
        private UITexture uiTextureBackground;


        /// <summary>
        /// 배경 화면
        /// </summary>
        [SerializeField()]
        [Space(10.0f)]
        private BackgroundInfo[] backgroundInfos;


        /// <summary>
        /// Stays null until LoadTipGuides runs in Start. Every use checks for null, so calls made
        /// before Start affect only the label.
        /// </summary>
        private UILoadingTipGuideController loadingTipGuideController;


        /// <summary>
        /// 인덱스
        /// </summary>
        private int index;

        /// <summary>
        /// 경과 시간
        /// </summary>
        private float elapsedTime;

        /// <summary>
        /// 실행 중 여부
        /// </summary>
        private bool isPlaying;

        /// <summary>
        /// 입력 텍스트
        /// </summary>
        private string originText = string.Empty;



		/// <summary>
		/// 인스턴스
		/// </summary>
		private static UISceneLoadingTodaysMap instance = null;
        /// <summary>
        /// 인스턴스
        /// </summary>
        public static UISceneLoadingTodaysMap Instance
        {
            get
            {
                // Same lazy creation as the lobby loading screen, using the
                // "uisceneloadingtodaysmap" prefab. It needs LobbySceneController.Instance to
                // exist.
                if (instance == null)
                {
                    UnityEngine.SceneManagement.Scene scene = UnityEngine.SceneManagement.SceneManager.GetActiveScene();
                    string path1 = "uisceneloadingtodaysmap";
                    string path2 = Utility.CombinePath(Global.AssetBundlePathes.Ui_Prefab_Etc, path1);
                    GameObject go = UnityHelper.AssetBundles.AssetBundleManagerExtensions.LoadAndInstantiate(path2, path1, LobbySceneController.Instance.PopupTransform, true);
                    go.SetLayer(LayerMask.NameToLayer("PopupUI"));
                    go.SetLocalPosition(Vector3.zero);
                    go.SetLocalScale(Vector3.one);

                    instance = go.GetComponent<UISceneLoadingTodaysMap>();
                }
                return instance;
            }
        }

        public void Open()
        {
            this.panel.alpha = 1.0f;
        }

        /// <summary>
        /// If this is called before Start, the controller is not loaded yet, so only the dot
        /// animation begins and Start starts the tip guide later.
        /// </summary>
        public void Play(string text)
        {
            if (loadingTipGuideController != null)
                loadingTipGuideController.Play();

            this.isPlaying = true;
            this.index = 1;
            this.elapsedTime = 0.0f;
            this.originText = text;
            if (this.content != null)
            {
                this.content.text = text;
            }

            this.UpdateText();
        }
        
        /// <summary>
        /// Only stops the tip guide; isPlaying stays true, so the dot animation keeps running.
        /// </summary>
        public void Stop()
        {
            if (loadingTipGuideController != null)
                loadingTipGuideController.Stop();
        }

        /// <summary>
        /// Keeps the current background when there is no UITexture, no entry for mapKey, or an
        /// entry without a texture. Example: with entries keyed 1, 3, 3 and mapKey 3, the first
        /// key-3 texture is used.
        /// </summary>
        public void SetBackgroundTexture(int mapKey)
        {
            if (this.TextureBackground == null)
            {
                return;
            }

            UISceneLoadingTodaysMap.BackgroundInfo backgroundInfo = this.GetBackgroundInfo(mapKey);
			if (null == backgroundInfo)
            {
                return;
            }

            if (backgroundInfo.texture == null)
            {
                return;
            }

            this.TextureBackground.mainTexture = backgroundInfo.texture;
        }
        
        public UITexture TextureBackground
        {
            get { return this.uiTextureBackground; }
            set { this.uiTextureBackground = value; }
        }

        public float Progress
        {
            get { return this.progressBar.value; }
            set { this.progressBar.value = value; }
        }


        void Awake()
        {
            instance = this;
        }
        void Start()
        {
            // The arena number from the current versus info serves as the map key for the
            // background lookup.
            int currentTodaysMap = SingletonGO<UserAccount>.Instance.CurrentVersusInfo.ArenaNumber;
            this.SetBackgroundTexture(currentTodaysMap);

            this.LoadTipGuides();
            if (this.loadingTipGuideController != null)
            {
                // The mode is set before Play is called, so Play starts in Randomize mode.
                this.loadingTipGuideController.ChangeMode = UILoadingTipGuideController.eChangeMode.Randomize;
                this.loadingTipGuideController.Play();
            }

            StartCoroutine(DelayedStart());
        }
        void OnDestroy()
        {
            // The tip guide was instantiated as a child of this object, so it goes away with it;
            // Unload is called on it before the static reference is cleared.
            if (loadingTipGuideController != null)
                loadingTipGuideController.Unload();

            instance = null;
        }

        /// <summary>
        /// Resumes on the next frame, then moves the tip guide's object onto the PopupUI layer, the
        /// same layer Instance gives this screen.
        /// </summary>
        IEnumerator DelayedStart()
        {
            yield return null;
            if (this.loadingTipGuideController != null)
                this.loadingTipGuideController.gameObject.SetLayer(LayerMask.NameToLayer("PopupUI"));
        }

        void Update()
        {
            if (!this.isPlaying)
            {
                return;
            }

            this.elapsedTime += Time.deltaTime;
            // Same half-second cycle as Play sets up: index goes 1, 2, 3 and back to 1, and each
            // step rewrites the label through UpdateText.
            if (elapsedTime >= 0.5f)
            {
                this.elapsedTime = 0.0f;

                if (++this.index > 3)
                {
                    this.index = 1;
                }

                this.UpdateText();
            }
        }


        /// <summary>
        /// Loads the tip guide prefab at most once; later calls return as soon as a controller
        /// exists.
        /// </summary>
        private void LoadTipGuides()
        {
            if (this.loadingTipGuideController != null)
            {
                return;
            }

            string prefabName;
            string path;

            switch (AppSettings.Instance.ServiceTarget)
            {
                // Global uses the Korea prefab from the shared "loadingtip" directory, while Korea
                // loads the same prefab name from its own bundle path. Both China targets share
                // one prefab, and any other target falls back to the Korea prefab.
                case AppSettings.eServiceTarget.Global:
                    prefabName = "LoadingTipGuides-Korea";
                    path = Utility.CombinePath("loadingtip", prefabName);
                    break;
                case AppSettings.eServiceTarget.Korea:
                    prefabName = "LoadingTipGuides-Korea";
                    path = Utility.CombinePath(Global.AssetBundlePathes.ServiceTarget_Korea_Loading, prefabName);
                    break;
                case AppSettings.eServiceTarget.Thailand:
                    prefabName = "LoadingTipGuides-Thailand";
                    path = Utility.CombinePath("loadingtip", prefabName);
                    break;
                case AppSettings.eServiceTarget.China_Licensed:
                case AppSettings.eServiceTarget.China_NoLicensed:
                    prefabName = "LoadingTipGuides-China";
                    path = Utility.CombinePath("loadingtip", prefabName);
                    break;
                default:
                    prefabName = "LoadingTipGuides-Korea";
                    path = Utility.CombinePath("loadingtip", prefabName);
                    break;
            }

            // The prefab is instantiated as a child of this object. If it fails to load or lacks
            // the component, the controller stays null and all later tip guide calls are skipped.
            GameObject prefab = AssetBundleManagerExtensions.LoadAndInstantiate(path, prefabName, this.transform);
            if (prefab != null)
            {
                this.loadingTipGuideController = prefab.GetComponent<UILoadingTipGuideController>();
            }
            if (this.loadingTipGuideController != null)
            {
                // Records on the controller the bundle path it was loaded from.
                this.loadingTipGuideController.assetBundleName = path;
            }
        }

        private UISceneLoadingTodaysMap.BackgroundInfo GetBackgroundInfo(int mapKey)
        {
            if (this.backgroundInfos == null || this.backgroundInfos.Length <= 0)
            {
                return null;
            }
            // The first entry with a matching mapKey wins. A null or empty array, or no match,
            // gives null.
            return this.backgroundInfos.FirstOrDefault<UISceneLoadingTodaysMap.BackgroundInfo>((UISceneLoadingTodaysMap.BackgroundInfo target) => { return target.mapKey == mapKey; });
        }
		
        /// <summary>
        /// Writes originText followed by index dots; for example, "Loading" with index 3 gives
        /// "Loading...". An empty originText leaves the label untouched.
        /// </summary>
        private void UpdateText()
        {
            if (!string.IsNullOrEmpty(this.originText))
            {
                StringBuilder stringBuilder = new StringBuilder();
                stringBuilder.Append(this.originText);
                for (int i = 0; i < this.index; ++i)
                {
                    stringBuilder.Append(Dot);
                }

                this.content.text = stringBuilder.ToString();
            }
        }
    }
}
