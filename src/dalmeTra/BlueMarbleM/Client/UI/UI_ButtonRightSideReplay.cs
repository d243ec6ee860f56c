/*
 * Controls replay playback by changing Time.timeScale. It offers pause, ten speed steps, exit and
 * restart. Speed steps run from 0 to 9 and wrap at both ends. GetTimeScale and GetNotify map the
 * same step to a scale and a label, and step 5 uses the table's default game speed. Exit and
 * replay first pause and ask for confirmation. On confirm they stop the action queue, restore
 * normal time and wait at most two seconds for pending actions before handing over to AppMGR.
 * While a popup is open or after a confirmed exit or replay, every click handler returns at once.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using dalmeTra.BlueMarbleM.Client.UI;

namespace dalmeTra.BlueMarbleM.Client.UI
{
	public class UI_ButtonRightSideReplay : MonoBehaviour 
	{
        #region Serialized Field

        [SerializeField]
        private UIGrid grid;
        [SerializeField]
        private UIPanel panel;
        [SerializeField]
        private GameObject[] togglePlayObject;
        [SerializeField]
        private GameObject notifyObject;
        [SerializeField]
        private UILabel notifyLabel;
        [SerializeField]
        private UILabel speedLabel;
        [SerializeField]
        private UIToggle tollFeeToggle;

        #endregion        
        #region Property

        /// <summary>
        /// Only changes the panel alpha. The object stays active, so buttons keep their layout.
        /// </summary>
        public bool Visible
        {
            set
            {
                if(visible != value)
                {
                    visible = value;

                    panel.alpha = (value == true) ? 1f : 0f;
                }
            }
        }

        #endregion

        #region Private Field

        /// <summary>
        /// Filled in Start from the table's in-game speed.
        /// </summary>
        private float defaultTimeScale = 1f;    // Default timeScale(1.0f)

        private int speedStep = 5;              // Current replay speed level

        private float notifyStartTime = 0f;     // Unscaled

        private bool visible = true;

        /// <summary>
        /// Never reset, so after a confirmed exit or replay the buttons stay disabled.
        /// </summary>
        private bool skipClick = false;         // true, while replay or exit

        private UI_CommonPopup commonPopUp = null;

        #endregion

        #region UnityEvent

        private void Start()
        {
            // visible starts true, so this assignment does set the alpha to 0.
            Visible = false;   // The panel is closed in initial time.

            defaultTimeScale = SingletonGO<TableMGR>.Instance.SystemInfoData.InGameSpeed;

            grid.repositionNow = true;
        }

        #endregion

        #region Main Function

        // Wait until all actions are complete
        private IEnumerator WaitReplay()
        {
            // Time.time is scaled. The callers set timeScale to 1 first so that this two-second
            // limit actually runs out.
            float elapsedTime = Time.time;

            while(SingletonGO<ActionMGR>.Instance.IsActionComplete() == false)
            {
                if(Time.time - elapsedTime > 2f)
                {
                    break;
                }

                yield return null;
            }

            // Shows the scene-change screen at zero progress before the one-second wait and the
            // restart.
            if(UIChangeScene.Instance != null)
            {
                UIChangeScene.Instance.Progress = 0f;
                UIChangeScene.Instance.Open();
            }

            yield return new WaitForSeconds(1.0f);

            SingletonGO<AppMGR>.Instance.ReplayGame();  // Replay while using appMGR
        }

        // Wait until all actions are complete
        private IEnumerator WaitExit()
        {
            float elapsedTime = Time.time;

            while(SingletonGO<ActionMGR>.Instance.IsActionComplete() == false)
            {
                if(Time.time - elapsedTime > 2f)
                {
                    break;
                }

                yield return null;
            }

            SingletonGO<AppMGR>.Instance.ExitGame();    // Exit while using appMGR
        }

        /// <summary>
        /// Counts unscaled time so the notice still closes after one second at step 0 or while
        /// paused.
        /// </summary>
        private IEnumerator WaitNotify()
        {
            notifyObject.SetActive(true);

            notifyStartTime = 0f;

            while(notifyStartTime <= 1f)
            {
                notifyStartTime += Time.unscaledDeltaTime;

                yield return null;
            }

            notifyObject.SetActive(false);
        }

        #endregion

        #region Subroutine

        private void SetNotify()
        {
            // The speed label is always updated. The floating notice appears only in the editor.
            string speedString = GetNotify();

            speedLabel.text = speedString;

            if(Application.isEditor == true && string.IsNullOrEmpty(speedString) == false)
            {
                notifyLabel.text = speedString;

                if(notifyObject.activeSelf == false)
                {
                    StartCoroutine(WaitNotify());
                }
                else
                {
                    // When the notice is already showing, resetting the timer extends it by
                    // another second instead of starting a second coroutine.
                    notifyStartTime = 0f;
                }
            }
        }

        private string GetNotify()
        {
            string notify = string.Empty;

            switch(speedStep)
            {
                case 0:
                    notify = "x0";
                    break;
                case 1:
                    notify = "x0.1";
                    break;
                case 2:
                    notify = "x0.2";
                    break;
                case 3:
                    notify = "x0.5";
                    break;
                case 4:
                    notify = "x0.7";
                    break;
                case 5:
                    notify = string.Format("x{0}", 1);
                    break;
                case 6:
                    notify = string.Format("x{0}", 2);
                    break;
                case 7:
                    notify = string.Format("x{0}", 4);
                    break;
                case 8:
                    notify = string.Format("x{0}", 8);
                    break;
                case 9:
                    notify = string.Format("x{0}", 16);
                    break;
            }

            return notify;
        }

        private float GetTimeScale()
        {
            // Any step outside 0 to 9 falls back to the default scale.
            float timeScale = defaultTimeScale;

            switch (speedStep)
            {
                case 0:
                    timeScale = 0.0f;
                    break;
                case 1:
                    timeScale = 0.1f;
                    break;
                case 2:
                    timeScale = 0.2f;
                    break;
                case 3:
                    timeScale = 0.5f;
                    break;
                case 4:
                    timeScale = 0.7f;
                    break;
                case 5:
                    timeScale = defaultTimeScale;
                    break;
                case 6:
                    timeScale = 2f;
                    break;
                case 7:
                    timeScale = 3f;
                    break;
                case 8:
                    timeScale = 4f;
                    break;
                case 9:
                    timeScale = 5f;
                    break;
            }

            return timeScale;
        }

        // Using timeScale
        private void UpdateToggleButton()
        {
            // togglePlayObject needs two entries. Index 0 is shown while time runs and index 1
            // while paused, including at step 0.
            if(Time.timeScale > 0f)
            {
                togglePlayObject[0].SetActive(true);
                togglePlayObject[1].SetActive(false);
            }
            else
            {
                togglePlayObject[0].SetActive(false);
                togglePlayObject[1].SetActive(true);
            }
        }

        private void SetTimeScale(float timeScale)
        {
            Time.timeScale = timeScale;

            UpdateToggleButton();
        }

        private bool IsClickPossible()
        {
            // Clicks are allowed only when no confirm popup is open and no exit or replay has
            // started.
            return (skipClick == false) && (commonPopUp == null);
        }

        private void ShowPopUp(string title, string text, UnityAction<bool> callback)
        {
            // commonPopUp is cleared before the callback runs, so the callback's own SetTimeScale
            // and later clicks are not blocked.
            UI_CommonPopup.DelOk delOk = delegate
            {
                commonPopUp = null;
                callback(true);
            };
            UI_CommonPopup.DelCancel delCancel = delegate
            {
                commonPopUp = null;
                callback(false);
            };

            commonPopUp = SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopup2(title, text, delOk, delCancel);
        }

        #endregion

        #region Event Handling

        public void OnClickTogglePlay()
        {
            if(IsClickPossible() == false)
            {
                return;
            }

            if(Time.timeScale > 0f)
            {
                SetTimeScale(0f);
            }
            else
            {
                // Resuming always returns to the default step, not the step used before pausing.
                speedStep = 5; // Default

                SetTimeScale(this.GetTimeScale());
                SetNotify();
            }
        }
        
        // When clicking an exit button, pop-up a confirm popup
        public void OnClickExit()
        {
            if(IsClickPossible() == false)
            {
                return;
            }

            // Time is paused while the confirm popup is open.
            Time.timeScale = 0f;

            ShowPopUp(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 626), SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 243), (confirm) =>
            {
                if(confirm == true)
                {
                    GameController.Instance.ReplayStop = true;   // Flag to stop Replay 

                    // Normal time is needed for WaitExit's two-second limit to run out.
                    Time.timeScale = 1.0f;

                    skipClick = true;

                    SingletonGO<ActionMGR>.Instance.StopNextAction();
                    SingletonGO<ActionMGR>.Instance.Reset();

                    StartCoroutine(WaitExit());
                }
                else
                {
                    // Cancelling resumes at the default speed.
                    speedStep = 5; // Default

                    SetTimeScale(this.GetTimeScale());
                    SetNotify();
                }
            });
        }

        // When clicking a replay button, pop-up a confirm popup
        public void OnClickReplay()
        {
            if(IsClickPossible() == false)
            {
                return;
            }

            Time.timeScale = 0f;

            ShowPopUp(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 626), SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 260), (confirm) =>
            {
                if(confirm == true)
                {
                    GameController.Instance.ReplayStop = true;   // Flag to stop Replay 

                    Time.timeScale = 1.0f;

                    skipClick = true;

                    SingletonGO<ActionMGR>.Instance.StopNextAction();
                    SingletonGO<ActionMGR>.Instance.Reset();

                    StartCoroutine(WaitReplay());
                }
                else
                {
                    speedStep = 5; // Default

                    SetTimeScale(this.GetTimeScale());
                    SetNotify();
                }
            });
        }

        // Replay speed up
        public void OnClickSpeedUp()
        {
            if(IsClickPossible() == false)
            {
                return;
            }

            // Up from 9 wraps to 0, which pauses with the label x0. Down from 0 wraps to 9, the
            // fastest step.
            if(++speedStep > 9)
            {
                speedStep = 0;
            }

            SetTimeScale(this.GetTimeScale());
            SetNotify();
        }

        // Replay speed down
        public void OnClickSpeedDown()
        {
            if(IsClickPossible() == false)
            {
                return;
            }

            if(--speedStep <= -1)
            {
                speedStep = 9;
            }

            SetTimeScale(this.GetTimeScale());
            SetNotify();
        }

        public void OnClickToggleTollFee()
        {
            // Reacts only when this toggle sent the event and its value differs from the stored
            // setting.
            if(UIToggle.current != null && UIToggle.current == this.tollFeeToggle)
            {
                if(UIToggle.current.value != SingletonGO<UserAccount>.Instance.ShowTollFee)
                {
                    SingletonGO<LandMGR>.Instance.ShowTollfeeAll(UIToggle.current.value);
                }
            }
        }

        public void Close()
        {
            // An open confirm popup is removed so its callback can no longer run on a closed
            // panel.
            if(commonPopUp != null)
            {
                SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(commonPopUp, true);
            }

            commonPopUp = null;

            this.gameObject.SetActive(false);
        }

        #endregion
    }
}
