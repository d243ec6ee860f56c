using System.Collections;

namespace UnityHelper.AssetBundles
{
    /// <summary>
    /// <para><see cref="AssetBundle"/> Request 처리를 담당하는 코루틴 클래스.</para>
    /// <para>코루틴 '을' 이용한 진행 처리</para>
    /// </summary>
    public abstract class AssetBundleLoadOperation : IEnumerator
    {
        /// <summary>
        /// A null Current makes a Unity coroutine wait one frame between IsDone checks.
        /// </summary>
        public object Current { get { return null; } }

        /// <summary>
        /// Only IsDone is checked here. Progress comes from AssetBundleManager.Update, so the
        /// operation must be in progressOperations for its own Update to run.
        /// </summary>
        public bool MoveNext()
        {
            return !IsDone();
        }

        /// <summary>
        /// IEnumerator 초기화 기능. 사용 안함.
        /// </summary>
        public void Reset()
        {
            
        }

        /// <summary>
        /// <see cref="AssetBundle"/> Request 진행 상태
        /// </summary>
        /// <returns>작업이 완료된 상태</returns>
        public abstract bool IsDone();

        /// <summary>
        /// <see cref="AssetBundle"/> 다운로드 처리
        /// </summary>
        /// <returns>완료 여부. 다음 단계로 넘어가기전 true</returns>
        public abstract bool Update();
    }
}
