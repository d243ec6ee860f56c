/*
 * Stores color tables for player colors and item grades, which are filled in through Unity's
 * inspector because both element classes are serializable public arrays. Each lookup returns the
 * first entry that matches, or null when the array is unassigned or holds no match.
 */
namespace dalmeTra.BlueMarbleM.Client
{
    using System.Linq;
    using UnityEngine;
    using UnityHelper;

    /// <summary>
    /// 색상 정보 관리자 Class
    /// </summary>
    [UnityHelper.Persistent(true)]
    public sealed class ColorInfoManager : UnityHelper.MonoSingleton<ColorInfoManager>
    {
        /// <summary>
        /// 플레이어 색상 정보 Structure
        /// </summary>
        [System.Serializable]
        public sealed class PlayerColorInfo
        {
            [Tooltip("색상 코드")]
            public Global.ePlayerColorCode colorCode;

            [Tooltip("플레이어 바에서 랭킹 배경 색상")]
            public Color32 colorRanking;
            
            [Tooltip("랜드마크 색상")]
            public Color32 colorLandMark;

            [Tooltip("관광지 버프 효과 색상")]
            public Color32 colorTourBuff;

            [Tooltip("도전모드 선택창에서 영웅, 오파츠 이름의 색상")]
            public Color32 colorChallengeModeItemName;

            [Tooltip("도전모드 선택창에서 영웅, 오파츠 정보의 색상")]
            public Color32 colorChallengeModeItemDesc;
        }

        [Space]
        public PlayerColorInfo[] playerColorInfos;

        #region 등급 색상
        /// <summary>
        /// 등급 색상 정보 Structure
        /// </summary>
        [System.Serializable]
        public sealed class GradeColorInfo
        {
            public int gradeIndex;
            public string gradeName;
            public Color32 color;

            /// <summary>
            /// Converted from color each time it is read, so editing color takes effect
            /// immediately.
            /// </summary>
            public string NguiLabelColorCode { get { return color.ToNguiLabelColorCode(); } }
        }

        public GradeColorInfo[] gradeColorInfos;

        #endregion

        public PlayerColorInfo GetPlayerColorInfo(Global.ePlayerColorCode colorCode)
        {
            // With duplicate color codes, only the first entry is ever returned.
            return playerColorInfos != null ? playerColorInfos.FirstOrDefault(target => target.colorCode == colorCode) : null;
        }

        public GradeColorInfo GetGradeColorInfo(int gradeIndex)
        {
            // If two grades share an index, the one earlier in the array wins.
            return gradeColorInfos != null ? gradeColorInfos.FirstOrDefault(target => target.gradeIndex == gradeIndex) : null;
        }

        public GradeColorInfo GetGradeColorInfo(string gradeName)
        {
            // Uses an ordinal comparison that ignores case, so "rare" finds an entry named "Rare".
            return gradeColorInfos != null ? gradeColorInfos.FirstOrDefault(target => target.gradeName.Equals(gradeName, System.StringComparison.OrdinalIgnoreCase)) : null;
        }
    }
}
