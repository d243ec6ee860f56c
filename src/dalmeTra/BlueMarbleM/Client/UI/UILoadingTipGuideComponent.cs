using UnityEngine;

namespace dalmeTra.BlueMarbleM.Client.UI
{
	/// <summary>
	/// UI로딩팁 가이드 컴포넌트.
	/// </summary>
	public abstract class UILoadingTipGuideComponent : MonoBehaviour
	{
		/// <summary>
		/// 콘트롤러.
		/// </summary>
		[SerializeField] protected UILoadingTipGuide owner;

		/// <summary>
		/// 정지.
		/// </summary>
		public virtual void Stop()
		{
		}

		/// <summary>
		/// 재생.
		/// </summary>
		public virtual void Play()
		{
		}

		/// <summary>
		/// 일시정지.
		/// </summary>
		public virtual void Pause()
		{
		}

		/// <summary>
		/// 콘트롤러 참조.
		/// </summary>
		public UILoadingTipGuide Owner
		{
			// This is the serialized owner reference; nothing shown here assigns it at runtime.
			get { return this.owner; }
		}
	}
} // namespace
