/*
 * Drives the replay control bar. Play subscribes OnChangeAction to ActionMGR's completion event
 * and records the total action count, so the progress bar fills as the remaining count falls;
 * OnDestroy unsubscribes. Pause and speed buttons change Time.timeScale and refresh the label.
 * Exit and replay share one path: a one-shot exitClick flag, stopping and resetting ActionMGR,
 * then a coroutine that waits for the waypoints to empty before leaving or restarting.
 */
using System;
using System.Collections;
using UnityEngine;

namespace dalmeTra.BlueMarbleM.Client.UI
{
    public sealed class GameUI_Replay : MonoBehaviour
    {
        [SerializeField]
        UIPanel             rootPanel;

        [SerializeField]
		UIProgressBar       progressBar;

		[SerializeField]
		UILabel             pasueLabel;

        int                 maximumActionCount;

        /// <summary>
        /// Set by the first exit or replay click; after that, exit, replay and pause do nothing.
        /// </summary>
        bool                exitClick;
        
        void Awake()
        {
            progressBar.value = 0.0f;
        }

        void OnDestroy()
        {
            if(SingletonGO<ActionMGR>.Instance != null)
            {
                SingletonGO<ActionMGR>.Instance.OnActionComplete.RemoveListener(OnChangeAction);
            }
        }

        public void Play()
        {
            if(SingletonGO<ActionMGR>.Instance != null)
            {
                SingletonGO<ActionMGR>.Instance.OnActionComplete.AddListener(OnChangeAction);

                maximumActionCount = SingletonGO<ActionMGR>.Instance.ActionCount;

                progressBar.numberOfSteps = SingletonGO<ActionMGR>.Instance.ActionCount;
            }
        }

        /// <summary>
        /// Progress is the completed fraction: with 40 actions and 10 remaining, t is 0.25 and the
        /// bar sits at 0.75. The division is in floats, so a zero maximum gives infinity or NaN
        /// rather than an exception.
        /// </summary>
        void OnChangeAction(int remainActionCount)
        {
            float t = (float)remainActionCount / (float)maximumActionCount;

            progressBar.value = (1.0f - t);
        }

		public void OnClickTooglePause()
		{
            if(exitClick)
                return;

			// Resuming uses InGameSpeed from the table, not the speed before pausing; e.g. pausing
			// at 5x and resuming returns to InGameSpeed.
			if (Time.timeScale > 0.0f)
			{
				Time.timeScale = 0.0f;
			}
			else
			{
				Time.timeScale = SingletonGO<TableMGR>.Instance.SystemInfoData.InGameSpeed;
			}

			UpdateLabel();
		}

		void UpdateLabel()
		{
			// The label names what the button would do next: Pause while running, Play while
			// stopped.
			if (Time.timeScale > 0.0f)
			{
				pasueLabel.text = "Pause";
			}
			else
			{
				pasueLabel.text = "Play";
			}
		}

		private void SetTimeScale( float timeScale )
		{
			Time.timeScale = timeScale;
			UpdateLabel();
		}

        public void OnClickExit()
        {
            if(exitClick) return;

            Time.timeScale = 1;
            exitClick = true;

            SingletonGO<ActionMGR>.Instance.StopNextAction();
            SingletonGO<ActionMGR>.Instance.Reset();
            
            StartCoroutine(Wait());
        }

        public void OnClickTime5x()
        {
            SetTimeScale(5.0f);
        }

        public void OnClickTime3x()
        {
            SetTimeScale(3.0f);
        }

        public void OnClickTime2x()
        {
            SetTimeScale(2.0f);
        }

        public void OnClickTime1x()
        {
            SetTimeScale(SingletonGO<TableMGR>.Instance.SystemInfoData.InGameSpeed);
        }

        public void OnClickTime075x()
        {
            SetTimeScale(0.75f);
        }

        public void OnClickTime050x()
        {
            SetTimeScale(0.5f);
        }

        public void OnClickTime030x()
        {
            SetTimeScale(0.3f);
        }

        public void OnClickTime020x()
        {
            SetTimeScale(0.2f);
        }

        public void OnClickTime010x()
        {
            SetTimeScale(0.1f);
        }

        public void OnReplay()
        {
            if(exitClick) return;

            // Scale 1 is needed by Replay, whose WaitForSeconds runs on scaled time and would
            // never finish at scale 0.
            Time.timeScale = 1;
            exitClick = true;

            SingletonGO<ActionMGR>.Instance.StopNextAction();
            SingletonGO<ActionMGR>.Instance.Reset();
            
            StartCoroutine(Replay());
        }

        IEnumerator Replay()
        {
            // Polls once per frame until ActionMGR has no waypoints left, then opens the
            // scene-change screen from zero progress.
            while(!SingletonGO<ActionMGR>.Instance.IsWaypointsEmpty())
            {
                yield return null;
            }

            if(UIChangeScene.Instance != null)
            {
                UIChangeScene.Instance.Progress = 0;
                UIChangeScene.Instance.Open();
            }

            yield return new WaitForSeconds(1);

            SingletonGO<AppMGR>.Instance.ReplayGame();
        }

        IEnumerator Wait()
        {
            // Leaves only after the waypoints drain, the same wait Replay uses.
            while(!SingletonGO<ActionMGR>.Instance.IsWaypointsEmpty())
            {
                yield return null;
            }

            SingletonGO<AppMGR>.Instance.ExitGame();
        }
    }
}
