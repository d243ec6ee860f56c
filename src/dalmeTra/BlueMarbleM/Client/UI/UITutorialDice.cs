/*
 * View controller whose OnClick forwards to NextAction, and whose Finished removes this view from
 * ViewControllerMGR before telling TutorialManager the tutorial finished with true.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityHelper;
using UnityHelper.AssetBundles;

using dalmeTra.BlueMarbleM.Client;

namespace dalmeTra.BlueMarbleM.Client.UI
{
    public sealed class UITutorialDice : ViewController
    {
        [SerializeField]
        private UIPanel panel;

        [SerializeField]
        private string[] images;

        [SerializeField]
        private UITexture background;

        int index;

        void Start()
        {

        }

        void NextAction()
        {
        }

        void Finished()
        {
            // Removal comes first, so the manager's Finished runs with this view already gone.
            SingletonGO<ViewControllerMGR>.Instance.RemoveViewControllerManual(this);

            MonoSingleton<TutorialManager>.Instance.Finished(true);
        }

        public void OnClick()
        {
            NextAction();
        }
    }
}
