using System.Collections;
using UnityEngine;
using UnityHelper.AssetBundles;

namespace dalmeTra.BlueMarbleM.Client.UI
{
	/// <summary>
	/// UI로딩팁 가이드 콘트롤러.
	/// </summary>
	public sealed class UILoadingTipGuideController : MonoBehaviour
	{
		/// <summary>
		/// 재생상태.
		/// </summary>
		public enum ePlayState
		{
			/// <summary>
			/// 정지.
			/// </summary>
			Stopped = 0,

			/// <summary>
			/// 재생 중.
			/// </summary>
			Playing,

			/// <summary>
			/// 일시정지.
			/// </summary>
			Paused,
		}

		/// <summary>
		/// 변경모드.
		/// </summary>
		public enum eChangeMode
		{
			/// <summary>
			/// 오름차순으로 출력.
			/// </summary>
			Ascending = 0,

			/// <summary>
			/// 내림차순으로 출력.
			/// </summary>
			Descending,

			/// <summary>
			/// 무작위로 출력.
			/// </summary>
			Randomize,

			/// <summary>
			/// 기본값.
			/// </summary>
			Default = Ascending,
		}

		/// <summary>
		/// 로딩팁 가이드.
		/// </summary>
		[Space]
		[SerializeField]
		private UILoadingTipGuide[] loadingTipGuides = null;

		/// <summary>
		/// 대기시간.
		/// </summary>
		[SerializeField]
		private float waitingTimeSeconds = 0f;

		/// <summary>
		/// 사용중인 AB 이름
		/// </summary>
		[HideInInspector]
		public string assetBundleName;

		/// <summary>
		/// 현재 인덱스.
		/// </summary>
		private int currentIndex = 0;

		/// <summary>
		/// 마지막으로 변경된 시간.
		/// </summary>
		private float lastChangedLoadingTipTime = 0f;

		/// <summary>
		/// 재생상태.
		/// </summary>
		private ePlayState playState = ePlayState.Stopped;

		/// <summary>
		/// 변경모드.
		/// </summary>
		private eChangeMode changeMode = eChangeMode.Default;

		/// <summary>
		/// 해제.
		/// </summary>
		public void Unload()
		{
			if (!string.IsNullOrEmpty(this.assetBundleName))
			{
				// The unload passes true, which also unloads objects loaded from that bundle.
				UnityHelper.MonoSingleton<AssetBundleManager>.Instance.UnloadAssetBundleInternal(assetBundleName, true);
			}
		}

		/// <summary>
		/// 정지.
		/// </summary>
		public void Stop()
		{
			this.playState = ePlayState.Stopped;

			this.Hide();

			// With no guides, currentIndex becomes -1, so Current returns null.
			if (null != loadingTipGuides)
				currentIndex = (loadingTipGuides.Length > 0) ? 0 : -1;
			else
				currentIndex = -1;

			this.Show();

			// Unlike the null check above, this loop throws if loadingTipGuides is null.
			foreach (var loadingTipGuide in loadingTipGuides)
			{
				if (null == loadingTipGuide)
					continue;

				loadingTipGuide.Stop();
			}
		}

		/// <summary>
		/// 재생.
		/// </summary>
		public void Play()
		{
			this.playState = ePlayState.Playing;

			foreach (var loadingTipGuide in loadingTipGuides)
			{
				if (null == loadingTipGuide)
					continue;

				loadingTipGuide.Play();
			}
		}

		/// <summary>
		/// 일시정지.
		/// </summary>
		public void Pause()
		{
			this.playState = ePlayState.Paused;

			foreach (var loadingTipGuide in loadingTipGuides)
			{
				if (null == loadingTipGuide)
					continue;

				loadingTipGuide.Pause();
			}
		}

		/// <summary>
		/// 보여주기.
		/// </summary>
		public void Show()
		{
			if (null == Current)
				return;

			if (!Current.gameObject.activeSelf)
				Current.gameObject.SetActive(true);
		}

		/// <summary>
		/// 숨기기.
		/// </summary>
		public void Hide()
		{
			if (null == Current)
				return;

			if (Current.gameObject.activeSelf)
				Current.gameObject.SetActive(false);
		}

		/// <summary>
		/// 이전 로딩팁 가이드.
		/// </summary>
		public UILoadingTipGuide Previous()
		{
			UILoadingTipGuide value = null;

			switch (this.changeMode)
			{
				// Previous moves in the opposite direction to the current mode.
				case eChangeMode.Ascending: value = this.Descending(); break;
				case eChangeMode.Descending: value = this.Ascending(); break;
				case eChangeMode.Randomize: value = this.Randomize(); break;
				default: value = this.Descending(); break;
			}

			return value;
		}

		/// <summary>
		/// 다음 로딩팁 가이드.
		/// </summary>
		public UILoadingTipGuide Next()
		{
			UILoadingTipGuide value = null;

			switch (this.changeMode)
			{
				case eChangeMode.Ascending: value = this.Ascending(); break;
				case eChangeMode.Descending: value = this.Descending(); break;
				case eChangeMode.Randomize: value = this.Randomize(); break;
				default: value = this.Ascending(); break;
			}

			return value;
		}

		/// <summary>
		/// 로딩팁 가이드 출력.
		/// </summary>
		/// <param name="index">출력을 원하는 로딩팁 가이드의 인덱스.</param>
		public UILoadingTipGuide Display(int index)
		{
			if (null == loadingTipGuides)
				return null;

			// With zero or one guide, nothing is switched and the first guide is returned as it
			// is.
			if (loadingTipGuides.Length <= 1)
				return First;

			// The old guide is hidden before the new one is shown, so at most one is active.
			var previousLoadingTipGuide = Get(currentIndex);
			if (null != previousLoadingTipGuide)
				previousLoadingTipGuide.gameObject.SetActive(false);

			var targetLoadingTipGuide = Get(index);
			if (null != targetLoadingTipGuide)
				targetLoadingTipGuide.gameObject.SetActive(true);

			// currentIndex is stored even when Get(index) was out of range and returned null.
			currentIndex = index;
			return targetLoadingTipGuide;
		}

		/// <summary>
		/// 로딩팁 가이드 가져오기.
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		public UILoadingTipGuide Get(int index)
		{
			if (null == loadingTipGuides)
				return null;

			if (loadingTipGuides.Length <= 0)
				return null;

			if (index < 0 || index >= this.loadingTipGuides.Length)
				return null;

			return this.loadingTipGuides[index];
		}
		
		/// <summary>
		/// 현재 로딩팁 가이드 참조.
		/// </summary>
		public UILoadingTipGuide Current
		{
			get
			{
				if (null == loadingTipGuides)
					return null;

				if (loadingTipGuides.Length <= 0)
					return null;

				if (currentIndex < 0 || currentIndex >= this.loadingTipGuides.Length)
					return null;

				return this.loadingTipGuides[currentIndex];
			}
		}

		/// <summary>
		/// 첫번째 로딩팁 가이드 참조.
		/// </summary>
		public UILoadingTipGuide First
		{
			// This gives null when the array is null or empty.
			get { return (null != loadingTipGuides && loadingTipGuides.Length > 0) ? this.Get(0) : null; }
		}

		/// <summary>
		/// 마지막 로딩팁 가이드 참조.
		/// </summary>
		public UILoadingTipGuide Last
		{
			get
			{
				if (null == loadingTipGuides)
					return null;

				if (loadingTipGuides.Length <= 0)
					return null;

				int index = this.loadingTipGuides.Length - 1;
				return this.Get(index);
			}
		}

		/// <summary>
		/// 로딩팁 가이드 개수.
		/// </summary>
		public int LoadingTipGuideCount
		{
			get { return null != loadingTipGuides ? this.loadingTipGuides.Length : 0; }
		}

		/// <summary>
		/// 출력 여부.
		/// </summary>
		public bool IsShow
		{
			get { return null != this.Current ? this.Current.gameObject.activeSelf : false; }
		}

		/// <summary>
		/// 변경모드.
		/// </summary>
		public eChangeMode ChangeMode
		{
			get { return this.changeMode; }
			set { this.changeMode = value; }
		}

		/// <summary>
		/// 시작.
		/// </summary>
		private void Start()
		{
			// 무작위 모드라면 시작 인덱스는 무작위로.
			if (this.changeMode == eChangeMode.Randomize)
				currentIndex = Random.Range(0, this.loadingTipGuides.Length);

			// Each prefab entry is replaced by its own instance, so calling Start again would
			// clone the clones.
			for (int index = 0; index < loadingTipGuides.Length; ++index)
			{
				// 오브젝트 배치.
				this.loadingTipGuides[index] = Instantiate<UILoadingTipGuide>(this.loadingTipGuides[index], this.transform);
				// Only the guide at currentIndex starts active; currentIndex starts at 0 unless
				// the mode is Randomize.
				bool active = (currentIndex == index) ? true : false;
				this.loadingTipGuides[index].gameObject.SetActive(active);
			}

			this.lastChangedLoadingTipTime = Time.time;

			StartCoroutine(this.UpdateDisplay());
		}

		/// <summary>
		/// 갱신.
		/// </summary>
		/// <returns></returns>
		private IEnumerator UpdateDisplay()
		{
			// Rotation does not begin until Play sets the Playing state; Pause and Stop do not end
			// the loop afterwards.
			while (this.playState != ePlayState.Playing)
				yield return null;

			while (null != loadingTipGuides && loadingTipGuides.Length > 0)
			{
				// Each cycle waits waitingTimeSeconds, then switches, then waits for the new
				// guide's displayTimeSeconds.
				yield return new WaitForSeconds(waitingTimeSeconds);

				while (this.playState != ePlayState.Playing)
					yield return null;

				float currentTime = Time.time;
				// Time.time never goes backwards and only the current time is stored, so this
				// condition is always true and Next runs on every pass.
				if ((currentTime + waitingTimeSeconds) >= this.lastChangedLoadingTipTime)
				{
					this.Next();
					this.lastChangedLoadingTipTime = currentTime;
				}
				
				// 로딩팁의 유지 시간 만큼 대기한다.
				if (null != this.Current)
					yield return new WaitForSeconds(this.Current.displayTimeSeconds);
			}
		}

		/// <summary>
		/// 오름차순(높은 인덱스 순)으로 로딩팁 가이드를 출력한다.
		/// </summary>
		/// <returns></returns>
		private UILoadingTipGuide Ascending()
		{
			if (null == loadingTipGuides)
				return null;

			if (loadingTipGuides.Length <= 1)
				return First;

			// For example, with 3 guides the order is 0, 1, 2, 0; a currentIndex of -1 gives 0.
			int nextIndex = currentIndex + 1;
			int lastIndex = this.loadingTipGuides.Length - 1;

			// 현재 인덱스가 음수인 경우 마지막 인덱스로 하자.
			if (nextIndex < 0)
				return Display(lastIndex);

			// 다음으로 출력할 인덱스가 마지막 인덱스 범위를 초과했다면 무조건 첫번째 인덱스로 하자.
			if (nextIndex > lastIndex)
				return Display(0);

			return Display(nextIndex);
		}

		/// <summary>
		/// 내림차순(낮은 인덱스 순)으로 로딩팁 가이드를 출력한다.
		/// </summary>
		/// <returns></returns>
		private UILoadingTipGuide Descending()
		{
			if (null == loadingTipGuides)
				return null;

			if (loadingTipGuides.Length <= 1)
				return First;

			// For example, with 3 guides and currentIndex 0, the next index is -1, which wraps to
			// the last index 2.
			int nextIndex = currentIndex - 1;
			int lastIndex = this.loadingTipGuides.Length - 1;

			// 현재 인덱스가 음수인 경우 마지막 인덱스로 하자.
			if (nextIndex < 0)
				return Display(lastIndex);

			// 다음으로 출력할 인덱스가 마지막 인덱스 범위를 초과했다면 무조건 첫번째 인덱스로 하자.
			if (nextIndex >= lastIndex)
				return Display(0);

			return Display(nextIndex);
		}

		/// <summary>
		/// 무작위 모드.
		/// </summary>
		/// <returns></returns>
		private UILoadingTipGuide Randomize()
		{
			if (null == loadingTipGuides || loadingTipGuides.Length <= 0)
				return null;

			// The same guide can be chosen twice in a row; Display then hides and shows the same
			// object.
			int nextIndex = UnityEngine.Random.Range(0, this.loadingTipGuides.Length);
			return Display(nextIndex);
		}
	}
} // namespace
