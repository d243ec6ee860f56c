using UnityEngine;

namespace UnityHelper.AssetBundles
{ 
    /// <summary>
    /// <para><see cref="AssetBundle"/> 에셋 불러오기를 가상으로 수행하는 클래스.</para>
    /// </summary>
    public class AssetBundleLoadAssetOperationSimulation : AssetBundleLoadAssetOperation
    {
        private Object asset;

        /// <summary>
        /// 에셋불러오기 가상클래스의 생성자
        /// </summary>
        /// <param name="asset">대상 에셋</param>
        public AssetBundleLoadAssetOperationSimulation(Object asset)
        {
            this.asset = asset;
        }

        /// <summary>
        /// 저장된 가상 에셋을 가져옴
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public override T GetAsset<T>()
        {
            // This is null when the stored asset is not a T.
            return asset as T;
        }

        // 아래 함수들은 의미가 없음. 코루틴 대기를 위해 정의만 해두는것
        // 항상 false를 리턴하는 이유 또한 처리해야 할 것이 없이 항상 작업완료상태이기 때문.

        public override bool Update()
        {
            return false;
        }

        public override bool IsDone()
        {
            // Always done, so a coroutine yielding this operation resumes on its first check.
            return true;
        }
    }
}
