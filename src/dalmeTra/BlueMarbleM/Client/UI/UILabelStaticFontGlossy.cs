/*
 * Keeps a text label and an overlaid glossy label showing the same string. Text writes to both,
 * while the color, the gradient and the glossy toggle each act on one label. At Start, the glossy
 * label's depth is raised above the text label's depth if it isn't already higher.
 */
using UnityEngine;


namespace dalmeTra.BlueMarbleM.Client.UI
{
    public sealed class UILabelStaticFontGlossy : MonoBehaviour
    {
        #region 변수

        [Space(10f)]
        [SerializeField]
        private UILabel uiLabelForText = null;

        [SerializeField]
        private UILabel uiLabelForGlossy = null;

        #endregion

        #region 프로퍼티

        /// <summary>
        /// Both labels must be assigned, or nothing changes. For example, text depth 5 and glossy
        /// depth 5 give glossy depth 6 with the default step, while a glossy depth of 8 stays 8,
        /// since depth is only ever raised.
        /// </summary>
        public void ArrangeDepth(int addDepthValue = 1)
        {
            if (uiLabelForText == null)
                return;

            if (uiLabelForGlossy == null)
                return;

            //Glossy의 Depth는 무조건 Text보다 항상 커야 함
            //그렇지 않으면 Color에 기본 지정된 Depth로 그려질 수 있기 때문
            //따라서 Text의 Depth와 Glossy의 Depth를 동기화 시켜주는 코드
            if (uiLabelForGlossy.depth <= uiLabelForText.depth)
                uiLabelForGlossy.depth = uiLabelForText.depth + addDepthValue;
        }

        /// <summary>
        /// Only the text label gets the gradient, and it is shown only while ApplyGradient is on.
        /// </summary>
        public void SetGradientColors(Color32 colorFrom, Color32 colorTo)
        {
            if (uiLabelForText == null)
                return;

            uiLabelForText.gradientTop = colorFrom;
            uiLabelForText.gradientBottom = colorTo;
        }

        public string Text
        {
            // Reads from the text label only; if that label is missing, the result is empty.
            get { return uiLabelForText != null ? uiLabelForText.text : string.Empty; }

            set
            {
                if (uiLabelForText != null)
                    uiLabelForText.text = value;

                if (uiLabelForGlossy != null)
                    uiLabelForGlossy.text = value;
            }
        }

        public Color Color
        {
            // Color changes affect the text label alone, so the glossy label keeps its own color.
            get { return uiLabelForText != null ? uiLabelForText.color : new Color(); }
            set
            {
                if (uiLabelForText != null)
                    uiLabelForText.color = value;
            }
        }

        public bool Glossy
        {
            // Glossy reflects the glossy object's own active flag, not whether it is visible in
            // the hierarchy.
            get { return uiLabelForGlossy != null ? uiLabelForGlossy.gameObject.activeSelf : false; }

            set
            {
                if (uiLabelForGlossy != null)
                    uiLabelForGlossy.gameObject.SetActive(value);
            }
        }

        public bool ApplyGradient
        {
            get { return uiLabelForText != null ? uiLabelForText.applyGradient : false; }

            set
            {
                if (uiLabelForText != null)
                    uiLabelForText.applyGradient = value;
            }
        }

        #endregion

        #region 메서드

        #region MonoBehavior

        private void Awake()
        {

        }

        private void Start()
        {
            // Uses the default depth step of 1.
            ArrangeDepth();
        }

        #endregion

        #endregion
    }
}
