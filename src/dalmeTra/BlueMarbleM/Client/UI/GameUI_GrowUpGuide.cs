/*
 * Shows a growth-guide reward popup over a gacha result, driven by the guide index stored in
 * ThisResultGame.Guide. Initialize hides the result panel, looks up the guide data, and either
 * exits at once or fills the common (101) or ooparts (102) layout before playing the entry
 * animation with input locked. Starting training requests the reward from the server and exits the
 * game on success. Closing asks for confirmation first, and OK clears the guide index and exits.
 * exitGame stops these exit paths from running twice.
 */
using System.Collections;
using UnityEngine;

using dalmeTra.BlueMarbleM.Client;

namespace dalmeTra.BlueMarbleM.Client.UI
{
	public sealed class GameUI_GrowUpGuide : ViewController
	{
        [SerializeField]
		private Animator animator;
		[SerializeField]
		private UIGrid grid;
		[SerializeField]
		private UILabel talkLabel;
		[SerializeField]
		private UILabel[] labels;
		[SerializeField]
		private ItemCommon[] items;
		[SerializeField]
		private GameObject[] mainObjects;
		[SerializeField]
		private UISprite[] commonSprites;
		[SerializeField]
		private UISprite[] oopartsSprites;
        /// <summary>
        /// Set to alpha 0 in Initialize to hide the gacha result below this popup.
        /// </summary>
        private UIPanel resultPanel;

		private bool exitGame;

        /// <summary>
        /// The back key opens the confirm popup instead of closing directly.
        /// </summary>
        protected override void BackButton()
        {
            OnClose();
        }

		/// <summary>
		/// Clears the result's Guide index, removes this view and exits; the exitGame guard makes
		/// it run once.
		/// </summary>
		private void OnClickForceClose()
		{
			if (exitGame) return;
			exitGame = true;

            SingletonGO<UserAccount>.Instance.ThisResultGame.Guide = 0;
			SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this, true);

            SingletonGO<AppMGR>.Instance.ExitGame();
		}

        public void OnClose()
		{
            if (exitGame) return;

            UI_CommonPopup.DelOk okDelegate = delegate {	//Callback if user press 'OK'
                OnClickForceClose();
            };

            UI_CommonPopup.DelCancel cancelDelegate = delegate {	//Callback if user press 'Cancel'
                // After a cancel, this view is made top view controller again.
                ViewControllerMGR.SetTopViewController(this);
            };

            string content = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, TXOUTGAMEUI.OUT_NOVELGUIDE_POP_CLOSE);
            SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopup2(string.Empty, content, okDelegate, cancelDelegate);
        }

		/// <summary>
		/// Input stays blocked until GrowRewardCallBack runs.
		/// </summary>
		public void OnTraningStart()
		{
			if (exitGame) return;
            UICamera.ignoreAllEvents = true;
            WebRequest.GrowReward(SingletonGO<UserAccount>.Instance.ThisResultGame.Guide, GrowRewardCallBack);
        }

        private void GrowRewardCallBack(WebResponse.ResponseData response)
        {
            // Input is unlocked whatever the result; on failure the popup stays open.
            UICamera.ignoreAllEvents = false;
            if (response.Success)
            {
                exitGame = true;

                SingletonGO<AppMGR>.Instance.GameMode = GameController.GameMode.None;
                SingletonGO<AppMGR>.Instance.OnLoadAction = null;

                SingletonGO<AppMGR>.Instance.ExitGame();
            }
        }

		/// <summary>
		/// Hides every layout and reward slot so only the ones filled next become visible.
		/// </summary>
		private void Reset()
		{
			for (int index=0 ; index<mainObjects.Length ; ++index)
			{
				mainObjects[index].SetActive(false);
			}

			for (int index=0 ; index<items.Length ; ++index)
			{
				items[index].gameObject.SetActive(false);
			}
		}

		public void Initialize(MainUI_Gacha_Result result)
		{
            resultPanel = result.GetComponent<UIPanel>();
            resultPanel.alpha = 0f;

			Reset();

            GrowGuideInfoData.GrowGuideData infoData = SingletonGO<TableMGR>.Instance.GrowGuideInfoData.FindByIndex(SingletonGO<UserAccount>.Instance.ThisResultGame.Guide);
            // Missing data or a GuideType other than 1 exits right away without animation.
            if(infoData == null || infoData.GuideType != 1)
			{
                OnClickForceClose();
            }
            else
            {
                // Any other PopType leaves every layout hidden but still plays the animation.
                switch (infoData.PopType)
                {
                    case 101: UpdateCommonData(infoData); break;
                    case 102: UpdateOopartsData(infoData); break;
                }



				StartCoroutine(Action());

            }
		}

		/// <summary>
		/// Fires the trigger, polls up to 1.75 seconds for clip info, then waits out the rest of
		/// the clip. For example, a 3 s clip found after 0.2 s waits 2.8 s more. Input and the back
		/// key are locked throughout.
		/// </summary>
		private IEnumerator Action()
		{
            UICamera.ignoreAllEvents = true;
            AllowBackKey = false;

            {
				animator.SetTrigger("Action");

                float elapsedTime = Time.time;

                AnimatorClipInfo[] animatorClipInfo = animator.GetCurrentAnimatorClipInfo(0);
                // Clip info can be empty for a few frames after SetTrigger, before the transition
                // starts.
                while (animatorClipInfo == null || animatorClipInfo.Length == 0)
                {
                    animatorClipInfo = animator.GetCurrentAnimatorClipInfo(0);

                    if (Time.time >= elapsedTime + 1.75f)
                        break;

                    yield return null;
                }

                if (animatorClipInfo != null && animatorClipInfo.Length > 0 && animatorClipInfo[0].clip != null)
                {
                    // Subtracts the time already spent polling; a non-positive result skips the
                    // wait.
                    float realTime = animatorClipInfo[0].clip.length - (Time.time - elapsedTime);
                    if (realTime > 0.0f)
                        yield return new WaitForSeconds(realTime);
                }
			}

            UICamera.ignoreAllEvents = false;
            AllowBackKey = true;
		}

		private void UpdateCommonData(GrowGuideInfoData.GrowGuideData data)
		{
            // PopTexture must hold at least two entries.
            commonSprites[0].spriteName = data.PopTexture[0];
            commonSprites[1].spriteName = data.PopTexture[1];

			// Reads eight consecutive string ids from PopStartStringIdx: the talk line, then
			// labels 0 to 6.
			talkLabel.text = SingletonGO<StrMGR>.Instance.GetString(data.PopStartStringIdx);
			labels[0].text = SingletonGO<StrMGR>.Instance.GetString(data.PopStartStringIdx + 1);
			labels[1].text = SingletonGO<StrMGR>.Instance.GetString(data.PopStartStringIdx + 2);
			labels[2].text = SingletonGO<StrMGR>.Instance.GetString(data.PopStartStringIdx + 3);
			labels[3].text = SingletonGO<StrMGR>.Instance.GetString(data.PopStartStringIdx + 4);
			labels[4].text = SingletonGO<StrMGR>.Instance.GetString(data.PopStartStringIdx + 5);
			labels[5].text = SingletonGO<StrMGR>.Instance.GetString(data.PopStartStringIdx + 6);
			labels[6].text = SingletonGO<StrMGR>.Instance.GetString(data.PopStartStringIdx + 7);

			// An index of -1 means no reward, and the slot stays hidden from Reset.
			if (data.GuideRewardOneIdx != -1)
			{
				items[0].gameObject.SetActive(true);
                items[0].Set(data.GuideRewardOneType, data.GuideRewardOneIdx, data.GuideRewardOneCnt);
			}

			if (data.GuideRewardTwoIdx != -1)
			{
				items[1].gameObject.SetActive(true);
                items[1].Set(data.GuideRewardTwoType, data.GuideRewardTwoIdx, data.GuideRewardTwoCnt);
			}

			mainObjects[0].SetActive(true);
			// Makes the grid lay out again with the slots just shown.
			grid.repositionNow = true;
		}
        
		private void UpdateOopartsData(GrowGuideInfoData.GrowGuideData data)
		{
            oopartsSprites[0].spriteName = data.PopTexture[0];
            oopartsSprites[1].spriteName = data.PopTexture[1];

			// Uses six consecutive strings: the talk line and labels 0, 1, 2, 4 and 6; labels 3
			// and 5 are not set here.
			talkLabel.text = SingletonGO<StrMGR>.Instance.GetString(data.PopStartStringIdx);
			labels[0].text = SingletonGO<StrMGR>.Instance.GetString(data.PopStartStringIdx + 1);
			labels[1].text = SingletonGO<StrMGR>.Instance.GetString(data.PopStartStringIdx + 2);
			labels[2].text = SingletonGO<StrMGR>.Instance.GetString(data.PopStartStringIdx + 3);
			labels[4].text = SingletonGO<StrMGR>.Instance.GetString(data.PopStartStringIdx + 4);
			labels[6].text = SingletonGO<StrMGR>.Instance.GetString(data.PopStartStringIdx + 5);

			if (data.GuideRewardOneIdx != -1)
			{
				items[0].gameObject.SetActive(true);
                items[0].Set(data.GuideRewardOneType, data.GuideRewardOneIdx, data.GuideRewardOneCnt);
			}
				
			if (data.GuideRewardTwoIdx != -1)
			{
				items[1].gameObject.SetActive(true);
                items[1].Set(data.GuideRewardTwoType, data.GuideRewardTwoIdx, data.GuideRewardTwoCnt);
			}

			mainObjects[2].SetActive(true);
			grid.repositionNow = true;
		}
	}
}
