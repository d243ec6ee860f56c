using UnityEngine;

namespace UnityHelper.AssetBundles
{
    /// <summary>
    /// Manifest <see cref="AssetBundle"/> '을' 로딩하기 위한 <see cref="AssetBundleLoadOperation"/> 을 하위 '에서' 상속
    /// </summary>
    public class AssetBundleLoadManifestOperation : AssetBundleLoadAssetOperationFull
    {
        /// <summary>
        /// <see cref="AssetBundle"/> 로딩을 위한 <see cref="AssetBundleLoadOperation"/> 과 manifest <see cref="AssetBundle"/> 을 등록
        /// </summary>
        /// <param name="bundleName"><see cref="AssetBundle"/> 이름</param>
        /// <param name="assetName">Asset 이름</param>
        public AssetBundleLoadManifestOperation(string bundleName, string assetName)
            : base(bundleName, assetName, typeof(AssetBundleManifest))
        {
        }

        /// <summary>
        /// This stays null if the manifest asset was missing or not an AssetBundleManifest.
        /// </summary>
        public AssetBundleManifest AssetBundleManifest { get; private set; }

        /// <summary>
        /// 매 프레임 실행되는 업데이트 로직
        /// </summary>
        /// <returns>진행 중 여부</returns>
        public override bool Update()
        {
            // The base call only starts the asset request once the platform bundle is loaded. Its
            // return value is ignored because completion is decided here from the request itself.
            base.Update();

            // AssetBundleRequest 가 만들어지고
            if (assetBundleRequest != null && assetBundleRequest.isDone)
            {
                // 가져올 수 있으면
                AssetBundleManifest = GetAsset<AssetBundleManifest>();
                // The manifest is read before returning false, so ProcessFinishedOperationManifest
                // sees it already set.
                return false;
            }

            return true;
        }
    }
}
