/*
 * Shows a dice critical rate as a number and a percent sign that share one color gradient. The
 * inspector supplies bands (DisplayInfo), each a rate range with a gradient and a glossy flag.
 * SetCriticalRate clamps the rate to the span all bands cover, finds the band that holds it and
 * styles both labels the same way. With no bands set up, the rate is shown as given, in plain
 * white without gloss.
 */
using System.Linq;
using UnityEngine;

namespace dalmeTra.BlueMarbleM.Client.UI
{
    /// <summary>
    /// 주사위 치명타 확률 표현
    /// </summary>
    public class GameUI_DisplayDiceCritical : MonoBehaviour
    {
        /// <summary>
        /// One band. It matches rates from rateMinimum up to rateMaximum, not including
        /// rateMaximum.
        /// </summary>
        [System.Serializable]
        public sealed class DisplayInfo
        {
            public int rateMinimum;
            public int rateMaximum;

            [Space]
            public Color32 colorFrom;
            public Color32 colorTo;
            public bool applyGlossy;
        }

        #region Fields

        [Space]
        [SerializeField]
        private UISprite uiSpriteBackground;

        [SerializeField]
        private UISprite uiSpriteDisplayCritical;


        [Space]
        [SerializeField]
        private GameObject criticalRateObject;

        [SerializeField]
        private UILabelStaticFontGlossy uiLabelNumber;

        [SerializeField]
        private UILabelStaticFontGlossy uiLabelPercent;

        [SerializeField]
        private DisplayInfo[] displayInfos;
        #endregion

        #region Properties
        public UISprite UiSpriteBackground
        {
            get { return uiSpriteBackground; }
        }
        public UISprite UiSpriteDisplayCritical
        {
            get { return uiSpriteDisplayCritical; }
        }
        public GameObject CriticalRateObject
        {
            get { return this.criticalRateObject; }
        }
        private UILabelStaticFontGlossy UiLabelNumber
        {
            get { return this.uiLabelNumber; }
        }
        public UILabelStaticFontGlossy UiLabelPercent
        {
            get { return this.uiLabelPercent; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// With bands [0, 30) and [30, 60), a rate of 35 takes the second band's colors, and -5 is
        /// clamped to 0 and takes the first band's. The number label shows the clamped value. A
        /// label that is not assigned is skipped.
        /// </summary>
        public void SetCriticalRate(int percentNumber)
        {
            int valueRate = percentNumber;
            Color32 colorFrom = Color.white;
            Color32 colorTo = Color.white;
            bool applyGlossy = false;

            int rateMinimum;
            int rateMaximum;


            if (GetValueBandwith(out rateMinimum, out rateMaximum) == true)
            {
                valueRate = Mathf.Clamp(percentNumber, rateMinimum, rateMaximum);


                var info = GetDisplayInfo(valueRate);


                if (info != null)
                {
                    colorFrom = info.colorFrom;
                    colorTo = info.colorTo;
                    applyGlossy = info.applyGlossy;
                }
            }


            if (uiLabelNumber != null)
            {
                uiLabelNumber.ApplyGradient = true;
                uiLabelNumber.SetGradientColors(colorFrom, colorTo);
                uiLabelNumber.Glossy = applyGlossy;
                uiLabelNumber.Text = valueRate.ToString();
            }



            if (uiLabelPercent != null)
            {
                uiLabelPercent.ApplyGradient = true;
                uiLabelPercent.SetGradientColors(colorFrom, colorTo);
                uiLabelPercent.Glossy = applyGlossy;
                uiLabelPercent.Text = "%";
            }
        }


        private void Awake()
        {

        }

        /// <summary>
        /// Scans the bands for the lowest rateMinimum and the highest rateMaximum and skips null
        /// entries; int.MinValue marks a value not yet set. When there are no bands it returns
        /// false, with both outputs left at int.MinValue.
        /// </summary>
        private bool GetValueBandwith(out int minimum, out int maximum)
        {
            minimum = int.MinValue;
            maximum = int.MinValue;


            if (displayInfos == null || displayInfos.Length <= 0)
            {
                return false;
            }


            foreach (var info in displayInfos)
            {
                if (info == null)
                {
                    continue;
                }

                if (minimum <= int.MinValue || minimum > info.rateMinimum)
                {
                    minimum = info.rateMinimum;
                }

                if (maximum <= int.MinValue || maximum < info.rateMaximum)
                {
                    maximum = info.rateMaximum;
                }
            }
            return true;
        }

        private DisplayInfo GetDisplayInfo(int rateValue)
        {
            // Returns the first band whose half-open range holds the value, or null, in which case
            // the caller keeps white.
            return this.displayInfos.FirstOrDefault(target => rateValue >= target.rateMinimum && rateValue < target.rateMaximum);
        }
        #endregion
    }
}
