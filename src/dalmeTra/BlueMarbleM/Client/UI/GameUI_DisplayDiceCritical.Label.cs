/*
 * Writes a dice critical rate into one label as a plus sign, the number and a percent sign, so 15
 * shows as "+15%"; nothing happens when no label is assigned.
 */
using DG.Tweening;
using UnityEngine;

namespace dalmeTra.BlueMarbleM.Client.UI {
    public class GameUI_DisplayDiceCritical : MonoBehaviour {
        [SerializeField]
        private GameObject guiContainer;

        [SerializeField]
        private GameObject badge;

        [SerializeField]
        private UILabel label;
        #region Public - interface

        public void SetCriticalRate(int criticalRate) {
            if (label != null) {
                label.text = string.Format("+{0}%", criticalRate);
            }
        }

        #endregion
    }
}
