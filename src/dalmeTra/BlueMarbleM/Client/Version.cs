using UnityEngine;

namespace dalmeTra.BlueMarbleM.Client
{
    public static class Version
    {
        /// <summary>
        /// 새로운 버전 관리에 의하면
        /// Major 버전은     (큰기능)      / 변경될 시 GENERAL CHANGE PACKAGE 설치 및 스토어 업데이트, 기존 설치한 Application AppVersion 과 관계가 없이 업데이트 패키지 다운로드 후 패키지 설치
        /// Minor 버전은     (작은기능)    / 변경될 시 GENERAL CHANGE PACKAGE 설치 및 스토어 업데이트, 기존 설치한 Application AppVersion 과 같을 시 업데이트 패키지 다운로드 없으며 바로 실행
        /// Patch 버전은 (자원풀 변경) / 변경될 시 자원만 업데이트 다운로드 및 파일 변경, 3.0.1, 3.0.2, 3.0.3 등
        /// </summary>
        public const int Major = 3, Minor = 0, Patch = 0, Fix = 0;
        public static string Text
        {
            get
            {
                // Example: 3.0.0.0. Fix has no rule in the summary above.
                string v = string.Format("{0}.{1}.{2}.{3}", Major, Minor, Patch, Fix);
                return v;
            }
        }
    }
}
