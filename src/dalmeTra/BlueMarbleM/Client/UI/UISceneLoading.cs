/*
 * Drives the lobby loading screen: a label that cycles one to three trailing dots, a progress bar,
 * a random tip and a background chosen by service target. Instance loads and instantiates the
 * prefab from an asset bundle on first use, and Awake and OnDestroy keep the static reference in
 * step with the live object. Open shows the panel and draws a tip. Play starts the dot animation
 * that Update advances, and Start sets the background once.
 */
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
    public sealed class UISceneLoading : MonoBehaviour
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
            /// 서비스 타겟
            /// </summary>
            public AppSettings.eServiceTarget serviceTarget;

            /// <summary>
            /// 에셋 디렉토리
            /// </summary>
            public string backgroundAssetDirectory;

            /// <summary>
            /// 에셋 번들명
            /// </summary>
            public string backgroundAssetName;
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
        /// 팁 텍스트
        /// </summary>
        [SerializeField]
        private UILabel tipLabel;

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
        /// 배경화면
        /// </summary>
        [SerializeField()]
        [Space(10.0f)]
        private BackgroundInfo[] backgroundInfos;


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
		private static UISceneLoading instance = null;
        /// <summary>
        /// 인스턴스
        /// </summary>
        public static UISceneLoading Instance
        {
            // Lazy creation: when there is no live instance, this loads the "uisceneloading"
            // prefab under the lobby's popup transform, puts it on the PopupUI layer and resets
            // its local position and scale. It depends on LobbySceneController.Instance being
            // available.
            get
            {
                if (instance == null)
                {
                    UnityEngine.SceneManagement.Scene scene = UnityEngine.SceneManagement.SceneManager.GetActiveScene();
                    string path1 = "uisceneloading";
                    string path2 = Utility.CombinePath(Global.AssetBundlePathes.Ui_Prefab_Etc, path1);
                    GameObject go = UnityHelper.AssetBundles.AssetBundleManagerExtensions.LoadAndInstantiate(path2, path1, LobbySceneController.Instance.PopupTransform, true);
                    go.SetLayer(LayerMask.NameToLayer("PopupUI"));
                    go.SetLocalPosition(Vector3.zero);
                    go.SetLocalScale(Vector3.one);

                    instance = go.GetComponent<UISceneLoading>();
                }
                return instance;
            }
        }


        public void Open()
        {
            this.panel.alpha = 1.0f;

            if (this.tipLabel != null)
            {
                this.tipLabel.text = SingletonGO<StrMGR>.Instance.GetRandomText(Category.TIP);
            }
        }

        /// <summary>
        /// Resets the animation to one dot and shows it at once through UpdateText, so "Loading"
        /// appears as "Loading." in the same frame instead of after half a second.
        /// </summary>
        public void Play(string text)
        {
            this.isPlaying = true;
            this.index = 1;
            this.elapsedTime = 0.0f;
            this.originText = text;
            this.content.text = text;

            this.UpdateText();
        }
        public void SetBackgroundTexture(AppSettings.eServiceTarget serviceTarget)
        {
            // If there is no matching entry or the load returns null, the current background
            // texture is kept.
            Texture texture = LoadBackgroundAsset<Texture>(serviceTarget);
			if (texture == null)
			{
				return;
			}
            this.TextureBackground.mainTexture = texture;            
        }
        private ClassType LoadBackgroundAsset<ClassType>(AppSettings.eServiceTarget serviceTarget) where ClassType : UnityEngine.Object
        {
            UISceneLoading.BackgroundInfo backgroundInfo = this.GetBackgroundInfo(serviceTarget);
			if (null == backgroundInfo)
			{
				return default(ClassType);
			}

			// The asset name is used twice: appended to the directory to form the bundle path, and
			// again as the asset to load from that bundle.
			string path = Utility.CombinePath(backgroundInfo.backgroundAssetDirectory, backgroundInfo.backgroundAssetName);
            ClassType classType = AssetBundleManagerExtensions.LoadAsset<ClassType>(path, backgroundInfo.backgroundAssetName);
            return classType;
        }
        private UISceneLoading.BackgroundInfo GetBackgroundInfo(AppSettings.eServiceTarget serviceTarget)
        {
            if (this.backgroundInfos == null || this.backgroundInfos.Length <= 0)
            {
                return null;
            }
            // Returns the first entry whose serviceTarget matches, so later entries with the same
            // target are never used. No match gives null.
            return this.backgroundInfos.FirstOrDefault<UISceneLoading.BackgroundInfo>((UISceneLoading.BackgroundInfo target) => { return target.serviceTarget == serviceTarget; });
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
            // Registers itself whether it was created by Instance or placed in a scene, so
            // Instance does not load a second copy while this one lives.
            instance = this;
        }
        private void Start()
        {
            this.SetBackgroundTexture(AppSettings.Instance.ServiceTarget);
        }
        void OnDestroy()
        {
            // Clearing the reference makes the next Instance access load a fresh prefab instead of
            // returning a destroyed object.
            instance = null;
        }

        void Update()
        {
            if (!this.isPlaying)
            {
                return;
            }

            this.elapsedTime += Time.deltaTime;
            // Every 0.5 s, index steps 1→2→3→1. The timer is reset to zero rather than reduced, so
            // time past 0.5 is dropped: with 0.2 s frames it ticks at 0.6 s and restarts from 0.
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
        /// Rebuilds the label from originText plus index dots each time, so the dots never pile up.
        /// When originText is empty the label is left unchanged.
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
