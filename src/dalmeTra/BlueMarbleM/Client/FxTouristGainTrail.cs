/*
 * Tints the trail particles with a player's colors; EffectTouristGain calls SetupColor on its
 * trails before showing them.
 */
using UnityEngine;

namespace dalmeTra.BlueMarbleM.Client
{
    /// <summary>
    /// 관광 효과 트레일 FX.
    /// </summary>
    public sealed class FxTouristGainTrail : MonoBehaviour
    {
        [Space]
        [SerializeField] private ParticleSystem particleTrailDot = null;

        private Global.ePlayerColorCode playerColorCode;

        /// <summary>
        /// 플레이어 컬러 적용.
        /// </summary>
        public void SetupColor(Global.ePlayerColorCode playerColorCode)
        {
            this.playerColorCode = playerColorCode;

            var colorStart = ColorInfoManager.Instance.GetPlayerColorInfo(playerColorCode).colorRanking;
            var colorEnd = ColorInfoManager.Instance.GetPlayerColorInfo(playerColorCode).colorTourBuff;
            // The start color becomes a two-color gradient, so each particle starts between that
            // player's ranking and tour buff colors. Setting it through the main module applies it
            // to particleTrailDot, which must be assigned in the inspector.
            var startMinMaxGradient = new ParticleSystem.MinMaxGradient(colorStart, colorEnd);

            var particleTrailDotMain = particleTrailDot.main;
            particleTrailDotMain.startColor = startMinMaxGradient;
        }

        private void Awake()
        {
        }
    }
}
