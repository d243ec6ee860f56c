using System.Linq;
using UnityEngine;

namespace dalmeTra.BlueMarbleM.Client.UI
{
	/// <summary>
	/// UI로딩팁 가이드.
	/// 
	/// 이 스크립트를 사용하려면 UILoadingTipGuideComponent 스크립트가
	/// 반드시 붙어있어야 합니다.
	/// </summary>
	public class UILoadingTipGuide : MonoBehaviour
	{
		/// <summary>
		/// 이름.
		/// </summary>
		public string loadingTipName;

		/// <summary>
		/// 대상 언어.
		/// </summary>
		public AppSettings.eSupportLanguage targetLanguage;

		/// <summary>
		/// 게임오브젝트들.
		/// </summary>
		public GameObject[] uiGameObjects;

		/// <summary>
		/// 표시시간.
		/// 
		/// 10초 이상은 테스트 되지않음.
		/// </summary>
		[Space]
		[Header("[ 재생관련 ]")]
		public float displayTimeSeconds = 0f;

		/// <summary>
		/// 컴포넌트들.
		/// 
		/// 스타트가 처리될때마다 갱신해야함.
		/// </summary>
		private System.Collections.Generic.List<UILoadingTipGuideComponent> components = new System.Collections.Generic.List<UILoadingTipGuideComponent>();

		/// <summary>
		/// 정지.
		/// </summary>
		public void Stop()
		{
			// Stop, Play and Pause are forwarded to every registered component, skipping any that
			// were destroyed.
			foreach (var component in this.components)
			{
				if (null == component)
					continue;

				component.Stop();
			}
		}

		/// <summary>
		/// 재생.
		/// </summary>
		public void Play()
		{
			foreach (var component in this.components)
			{
				if (null == component)
					continue;

				component.Play();
			}
		}

		/// <summary>
		/// 일시정지.
		/// </summary>
		public void Pause()
		{
			foreach (var component in this.components)
			{
				if (null == component)
					continue;

				component.Pause();
			}
		}

		/// <summary>
		/// UI컴포넌트 추가.
		/// </summary>
		/// <param name="component"></param>
		/// <returns></returns>
		public ClassType AddUiComponent<ClassType>(ClassType component) where ClassType : UILoadingTipGuideComponent
		{
			if (null == component)
				return null;

			// Duplicates are not checked, so adding the same component twice makes it receive
			// every call twice.
			this.components.Add(component);
			return component;
		}

		/// <summary>
		/// UI컴포넌트 삭제.
		/// </summary>
		/// <param name="component"></param>
		public void RemoveUiComponent(UILoadingTipGuideComponent component)
		{
			if (null == component)
				return;

			// The component is destroyed only when it was actually in the list.
			if (this.components.Remove(component))
				MonoBehaviour.Destroy(component);
		}

		/// <summary>
		/// UI컴포넌트 제거.
		/// </summary>
		public void ClearUiComponents()
		{
			if (null == components)
				return;

			// The components are destroyed before the list is cleared; Destroy takes effect at the
			// end of the frame.
			foreach (var component in this.components)
			{
				if (null == component)
					continue;

				MonoBehaviour.Destroy(component);
			}
			
			this.components.Clear();
		}

		/// <summary>
		/// UI컴포넌트 가져오기.
		/// </summary>
		/// <typeparam name="ClassType"></typeparam>
		/// <returns></returns>
		public ClassType GetUiComponent<ClassType>() where ClassType : UILoadingTipGuideComponent
		{
			if (this.ComponentCount <= 0)
				return null;

			// Only an exact type match counts, so subclasses of ClassType are not returned.
			return this.components.FirstOrDefault(target => target.GetType() == typeof(ClassType)) as ClassType;
		}

		/// <summary>
		/// UI컴포넌트들 가져오기.
		/// </summary>
		/// <typeparam name="ClassType"></typeparam>
		/// <returns></returns>
		public UILoadingTipGuideComponent[] GetUiComponents<ClassType>() where ClassType : UILoadingTipGuideComponent
		{
			// An empty list gives null rather than an empty array.
			if (this.ComponentCount <= 0)
				return null;

			return this.components.Where(target => target.GetType() == typeof(ClassType)).ToArray();
		}

		/// <summary>
		/// 컴포넌트 수.
		/// </summary>
		public int ComponentCount
		{
			get
			{
				return null != this.components ? this.components.Count : 0;
			}
		}

		/// <summary>
		/// 시작.
		/// </summary>
		private void Start()
		{
			// The components attached to this object are collected into the list every time Start
			// runs.
			this.RefreshComponents();
		}

		/// <summary>
		/// 컴포넌트 갱신.
		/// </summary>
		private void RefreshComponents()
		{
			// RefreshComponents drops entries that were destroyed and keeps the registered
			// components; anything added through AddUiComponent before Start stays in the list.
			this.components.RemoveAll(target => null == target);

			var targetComponents = this.GetComponents<UILoadingTipGuideComponent>();
			if (null == targetComponents)
				return;

			foreach (var component in targetComponents)
			{
				if (null == component)
					continue;

				// This skips a component that is already in the list.
				var findTarget = this.components.FirstOrDefault(target => target == component);
				if (null == findTarget)
					this.components.Add(component);
			}
		}
	}
} // namespace
