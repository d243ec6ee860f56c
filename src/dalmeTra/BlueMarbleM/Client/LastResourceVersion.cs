using System;
using System.Collections.Generic;
using System.Linq;

#if UNITY_EDITOR
using UnityEditor;
#endif

namespace dalmeTra.BlueMarbleM.Client
{
    [Serializable]
    public sealed class LastResourceVersion
    {
        public const int VersionNumberNone = 0;

        public List<ServiceTargetInfo> versionInfos = new List<ServiceTargetInfo>();

        public void Clear()
        {
            foreach (ServiceTargetInfo versionInfo in this.versionInfos)
            {
                if (versionInfo == null)
                    continue;

                versionInfo.Clear();
            }
        }

        /// <summary>
        /// 지정한 조건에 해당하는 애플리케이션 리소스 설정을 가져옵니다.
        /// </summary>
        public ServiceModeInfo Get(AppSettings.eServiceTarget serviceTarget, AppSettings.eServiceMode serviceMode)
        {
            ServiceTargetInfo targetInfo = this.GetVersionInfo(serviceTarget);
            if (targetInfo == null) return null;

            ServiceModeInfo targetModeInfo = targetInfo.Get(serviceMode);
            if (targetModeInfo == null) return null;

            return targetModeInfo;
        }

        /// <summary>
        /// 지정한 조건에 해당하는 애플리케이션 리소스 설정을 업데이트합니다.
        /// </summary>
        public void Set(AppSettings.eServiceTarget serviceTarget, AppSettings.eServiceMode serviceMode, int lastResourceVersion, string savedApplicationVersion)
        {
            ServiceTargetInfo targetInfo = this.GetVersionInfo(serviceTarget);
            if (targetInfo == null)
                targetInfo = this.AddVersionInfo(serviceTarget);

            if (targetInfo == null)
                return;

            ServiceModeInfo targetModeInfo = targetInfo.Get(serviceMode);
            if (targetModeInfo == null)
                targetModeInfo = targetInfo.Add(serviceMode);

            if (targetModeInfo == null)
                return;

            targetModeInfo.lastResourceVersion = lastResourceVersion;
            targetModeInfo.savedApplicationVersion = savedApplicationVersion;
        }

        /// <summary>
        /// 지정한 ServiceTarget 타입에 대응되는 버전 정보를 추가합니다.
        /// </summary>
        private ServiceTargetInfo AddVersionInfo(AppSettings.eServiceTarget serviceTarget)
        {
            ServiceTargetInfo targetInfo = GetVersionInfo(serviceTarget);
            if (targetInfo != null)
            {
                return targetInfo;
            }

            targetInfo = new ServiceTargetInfo(serviceTarget);
            this.versionInfos.Add(targetInfo);
            return targetInfo;
        }
        
        /// <summary>
        /// 지정한 ServiceTarget 타입에 대응되는 버전 정보를 제거합니다.
        /// </summary>
        private bool RemoveVersionInfo(AppSettings.eServiceTarget serviceTarget)
        {
            ServiceTargetInfo targetInfo = GetVersionInfo(serviceTarget);
            if (targetInfo == null) return true; // 이미 삭제된 상태라 생각함

            return this.versionInfos.Remove(targetInfo);
        }

        /// <summary>
        /// 지정한 ServiceTarget 타입에 대응되는 버전 정보를 반환합니다.
        /// </summary>
        private ServiceTargetInfo GetVersionInfo(AppSettings.eServiceTarget serviceTarget)
        {
            if (serviceTarget == AppSettings.eServiceTarget.Invalid)
                return null;

            return this.versionInfos.FirstOrDefault((target) => { return target.serviceTarget == serviceTarget; });
        }

        [Serializable]
        public sealed class ServiceModeInfo
        {
            public AppSettings.eServiceMode serviceMode;

            /// <summary>
            /// 마지막 리소스 버전 정보.
            /// </summary>
            public int lastResourceVersion;

            /// <summary>
            /// 해당 리소스를 저장한 애플리케이션 버전 정보
            /// </summary>
            public string savedApplicationVersion;

            public ServiceModeInfo() { }

            public ServiceModeInfo(AppSettings.eServiceMode serviceMode, int lastResourceVersion = VersionNumberNone)
            {
                this.serviceMode = serviceMode;
                this.lastResourceVersion = lastResourceVersion;
            }

            public void Clear()
            {
                this.lastResourceVersion = VersionNumberNone;
            }
        }

        [Serializable]
        public sealed class ServiceTargetInfo
        {
            /// <summary>
            /// 서비스 대상국가
            /// </summary>
            public AppSettings.eServiceTarget serviceTarget;

            /// <summary>
            /// 각 Resource의 서버 모드별 정보
            /// </summary>
            public List<ServiceModeInfo> versionInfos = new List<ServiceModeInfo>();

            public ServiceTargetInfo() { }

            public ServiceTargetInfo(AppSettings.eServiceTarget serviceTarget)
            {
                this.serviceTarget = serviceTarget;
            }

            public void Clear()
            {
                foreach (ServiceModeInfo versionInfo in this.versionInfos)
                {
                    if (versionInfo == null)
                        continue;

                    versionInfo.Clear();
                }
            }

            public ServiceModeInfo Add(AppSettings.eServiceMode serviceMode)
            {
                ServiceModeInfo targetModeInfo = Get(serviceMode);
                if (targetModeInfo != null)
                {
                    return targetModeInfo;
                }

                targetModeInfo = new ServiceModeInfo(serviceMode, VersionNumberNone);
                this.versionInfos.Add(targetModeInfo);
                return targetModeInfo;
            }

            public bool Remove(AppSettings.eServiceMode serviceMode)
            {
                ServiceModeInfo targetModeInfo = Get(serviceMode);
                if (targetModeInfo == null) return true; // 이미 삭제된 상태라 생각함

                return this.versionInfos.Remove(targetModeInfo);
            }

            /// <summary>
            /// 지정한 ServiceMode 타입에 대응되는 버전 정보를 반환합니다.
            /// </summary>
            public ServiceModeInfo Get(AppSettings.eServiceMode serviceMode)
            {
                if (serviceMode == AppSettings.eServiceMode.Invalid)
                    return null;

                return this.versionInfos.FirstOrDefault((target) => { return target.serviceMode == serviceMode; });
            }
        }
    }
}
