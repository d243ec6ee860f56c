/*
 * Fills and drives the lobby tutorial panel that announces a newly opened feature. SetContent acts
 * only for TutorialType TypeE. There GoView checks four one-shot flags on TutorialManager in a
 * fixed order, clears the first one that is set, fills the panel's sprite and texts for it and
 * points TutorialManager.ButtonEvent at the matching Go handler. Each handler closes the view
 * controllers stacked above the bottom of ViewControllerMGR's active list, calls a
 * LobbySceneController entry and hides this panel. It then ends with BackButton, which resets the
 * current tutorial to NONE and removes this controller.
 */
namespace dalmeTra.BlueMarbleM.Client.UI
{
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;

    public sealed class UITutorialLobbyOpen : UITutorial
    {   
        /// <summary>
        /// Buttons switched on at the end of every GoView call, even when no flag matched.
        /// </summary>
        public List<GameObject> ButtonList;
        /// <summary>
        /// Labels turned on only in the adventure branch of GoView; the other branches never touch
        /// them.
        /// </summary>
        public List<UILabel> AdventureLabelList;

        public UITutorialLobbyOpen()
        {

        }

        public override void SetType(List<int> CurrentTutorialType , int Step)
        {
            base.SetType(CurrentTutorialType , Step);
        }

        protected override void SetContent()
        {
            // Types A to D show nothing extra here; only TypeE builds content, through GoView.
            switch (TutorialType)
            {
                case TutorialTypeEnum.TypeA:

                    break;
                case TutorialTypeEnum.TypeB:

                    break;
                case TutorialTypeEnum.TypeC:

                    break;
                case TutorialTypeEnum.TypeD:

                    break;
                case TutorialTypeEnum.TypeE:
                    GoView();
                    break;
            }
        }

        protected override void SetType(TutorialTypeEnum TutoType)
        {
            base.SetType(TutoType);
        }

        public override void OnClickButton()
        {
            base.OnClickButton();     
        }
        
        protected override void BackButton()
        {
            // Clears the tutorial state before removing this controller, so TutorialManager no
            // longer holds this tutorial as current once the panel is gone.
            UnityHelper.MonoSingleton<TutorialManager>.Instance.CurrentTutorial = TutorialManager.TutorialType.NONE;
            SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this);
        }

        public void ClickCancel()
        {
            // Hides the panel first, then runs the same teardown as the Go handlers without
            // calling into the lobby.
            this.gameObject.SetActive(false);
            BackButton();
        }

        private void GoView()
        {
            // The flags are tested in the order challenge, adventure, social, story, and only the
            // first set one is handled and cleared; any later set flag stays set for a following
            // GoView call. If none is set, the panel content is left unchanged but ButtonList is
            // still activated.
            if (UnityHelper.MonoSingleton<TutorialManager>.Instance.IsCHALLENGECOLLABO)
            {
                UnityHelper.MonoSingleton<TutorialManager>.Instance.IsCHALLENGECOLLABO = false;
                // Hides every icon label and sprite; IconSpriteList is indexed with
                // IconLabelList's count, so it needs at least as many entries.
                for (int i = 0; i < IconLabelList.Count; i++)
                {
                    IconLabelList[i].gameObject.SetActive(false);
                    IconSpriteList[i].gameObject.SetActive(false);
                }
                TypeESpriteLabel.spriteName = "img_tutorial_open_challenge";
                TypeETextLabel.text = SingletonGO<StrMGR>.Instance.GetString((int)Category.OUTGAMEUI, 803);
                TypeEGoLabel.text = SingletonGO<StrMGR>.Instance.GetString((int)Category.OUTGAMEUI, 804);
                // Only slot 1 is shown again, so this branch and the social and story branches
                // need at least two icon entries.
                IconLabelList[1].gameObject.SetActive(true);
                IconSpriteList[1].gameObject.SetActive(true);
                IconLabelList[1].text = SingletonGO<StrMGR>.Instance.GetString((int)Category.OUTGAMEUI, 346);
                IconSpriteList[1].spriteName = "img_tutorial_out_challenge";
                // Setting the event to null before adding the handler drops any earlier
                // subscriber, leaving only this handler attached at this point.
                UnityHelper.MonoSingleton<TutorialManager>.Instance.ButtonEvent = null;
                UnityHelper.MonoSingleton<TutorialManager>.Instance.ButtonEvent += GoChallenge;
            }
            else if (UnityHelper.MonoSingleton<TutorialManager>.Instance.IsADVENTURE)
            {
                UnityHelper.MonoSingleton<TutorialManager>.Instance.IsADVENTURE = false;
                for (int i = 0; i < IconLabelList.Count; i++)
                {
                    IconLabelList[i].gameObject.SetActive(false);
                    // Unlike the other branches, sprites stay visible here while labels are
                    // hidden; the sprites are then given their own images below.
                    IconSpriteList[i].gameObject.SetActive(true);
                }
                
                TypeESpriteLabel.spriteName = "img_tutorial_open_adventure";
                TypeETextLabel.text = SingletonGO<StrMGR>.Instance.GetString((int)Category.OUTGAMEUI, 800);
                TypeEGoLabel.text = SingletonGO<StrMGR>.Instance.GetString((int)Category.OUTGAMEUI, 801);
                // Uses slots 0 to 2, so the adventure branch needs at least three sprite entries.
                IconSpriteList[0].spriteName = "img_tutorial_out_adventure1";
                IconSpriteList[1].spriteName = "img_tutorial_out_adventure2";
                IconSpriteList[2].spriteName = "img_tutorial_out_adventure3";
                for (int i = 0; i < AdventureLabelList.Count; i++)
                    AdventureLabelList[i].gameObject.SetActive(true);
                UnityHelper.MonoSingleton<TutorialManager>.Instance.ButtonEvent = null;
                UnityHelper.MonoSingleton<TutorialManager>.Instance.ButtonEvent += GoAdventure;
            }
            else if (UnityHelper.MonoSingleton<TutorialManager>.Instance.IsSOCIALOPEN)
            {
                UnityHelper.MonoSingleton<TutorialManager>.Instance.IsSOCIALOPEN = false;
                for (int i = 0; i < IconLabelList.Count; i++)
                {
                    IconLabelList[i].gameObject.SetActive(false);
                    IconSpriteList[i].gameObject.SetActive(false);
                }
                TypeESpriteLabel.spriteName = "img_tutorial_open_social";
                TypeETextLabel.text = SingletonGO<StrMGR>.Instance.GetString((int)Category.OUTGAMEUI, 797);
                TypeEGoLabel.text = SingletonGO<StrMGR>.Instance.GetString((int)Category.OUTGAMEUI, 798);
                IconLabelList[1].gameObject.SetActive(true);
                IconSpriteList[1].gameObject.SetActive(true);
                IconLabelList[1].text = SingletonGO<StrMGR>.Instance.GetString((int)Category.OUTGAMEUI, 77);
                IconSpriteList[1].spriteName = "img_tutorial_out_social";
                UnityHelper.MonoSingleton<TutorialManager>.Instance.ButtonEvent = null;
                UnityHelper.MonoSingleton<TutorialManager>.Instance.ButtonEvent += GoSocialOpen;
            }
            else if (UnityHelper.MonoSingleton<TutorialManager>.Instance.IsSTORY)
            {
                UnityHelper.MonoSingleton<TutorialManager>.Instance.IsSTORY = false;
                for (int i = 0; i < IconLabelList.Count; i++)
                {
                    IconLabelList[i].gameObject.SetActive(false);
                    IconSpriteList[i].gameObject.SetActive(false);
                }
                TypeESpriteLabel.spriteName = "img_tutorial_open_story";
                TypeETextLabel.text = SingletonGO<StrMGR>.Instance.GetString((int)Category.OUTGAMEUI, 788);
                TypeEGoLabel.text = SingletonGO<StrMGR>.Instance.GetString((int)Category.OUTGAMEUI, 789);
                IconLabelList[1].gameObject.SetActive(true);
                IconSpriteList[1].gameObject.SetActive(true);
                IconLabelList[1].text = SingletonGO<StrMGR>.Instance.GetString((int)Category.OUTGAMEUI, 152);
                IconSpriteList[1].spriteName = "img_tutorial_out_story";
                UnityHelper.MonoSingleton<TutorialManager>.Instance.ButtonEvent = null;
                UnityHelper.MonoSingleton<TutorialManager>.Instance.ButtonEvent += GoStory;
            }

            for (int i = 0; i < ButtonList.Count; i++)
            {
                ButtonList[i].SetActive(true);
            }
        }

        private void GoStory()
        {
            // Starts the coroutine on the CoroutineManager rather than on this component, so it
            // keeps running after WaitActiveFalse deactivates this panel's GameObject.
            UnityHelper.MonoSingleton<UnityHelper.CoroutineManager>.Instance.StartCoroutine(WaitActiveFalse());
        }
        /// <summary>
        /// Story route: unlike the other Go handlers, it sets UserAccount.m_AlertSkip first and
        /// waits for the lobby camera animation before opening the stage menu.
        /// </summary>
        private IEnumerator WaitActiveFalse()
        {
            SingletonGO<UserAccount>.Instance.m_AlertSkip = true;

            // Walks the active list from the top down to index 1, removing each controller while
            // the top one is not the lobby; index 0 is never removed. Before removing index i it
            // marks index i-1 IsDontCreateContents, except when i is 1. With 4 entries: mark 2 and
            // remove 3, mark 1 and remove 2, remove 1 without marking 0. Once the lobby is on top,
            // the remaining iterations do nothing.
            for (int i = SingletonGO<ViewControllerMGR>.Instance.m_ActiveList.Count - 1; i > 0; i--)
            {
                if (ViewControllerMGR.TopViewController != LobbySceneController.Instance)
                {
                    if (i != 1)
                        SingletonGO<ViewControllerMGR>.Instance.m_ActiveList[i - 1].IsDontCreateContents = true;
                    SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(SingletonGO<ViewControllerMGR>.Instance.m_ActiveList[i]);
                }
            }

            // The panel hides before the wait, so it is not visible while the camera finishes
            // moving.
            this.gameObject.SetActive(false);

            // Polls once per frame until the lobby's main camera animation stops, so
            // OnStageMenuClick runs only with the camera at rest.
            while (LobbySceneController.Instance.m_MainCameraAnimation.isPlaying)
            {
                yield return null;
            }
            LobbySceneController.Instance.OnStageMenuClick();
            BackButton();
        }

        private void GoChallenge()
        {
            // Same top-down removal as in WaitActiveFalse, done synchronously before the lobby
            // call.
            for (int i = SingletonGO<ViewControllerMGR>.Instance.m_ActiveList.Count - 1; i > 0; i--)
            {
                if (ViewControllerMGR.TopViewController != LobbySceneController.Instance)
                {
                    if (i != 1)
                        SingletonGO<ViewControllerMGR>.Instance.m_ActiveList[i - 1].IsDontCreateContents = true;
                    SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(SingletonGO<ViewControllerMGR>.Instance.m_ActiveList[i]);
                }
            }
            LobbySceneController.Instance.OnClickChallenge();
            this.gameObject.SetActive(false);
            BackButton();
        }

        private void GoAdventure()
        {
            for (int i = SingletonGO<ViewControllerMGR>.Instance.m_ActiveList.Count - 1; i > 0; i--)
            {
                if (ViewControllerMGR.TopViewController != LobbySceneController.Instance)
                {
                    if (i != 1)
                        SingletonGO<ViewControllerMGR>.Instance.m_ActiveList[i - 1].IsDontCreateContents = true;
                    SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(SingletonGO<ViewControllerMGR>.Instance.m_ActiveList[i]);
                }
            }
            // Makes the lobby's adventure button visible before calling its handler.
            LobbySceneController.Instance.AdventureButton.SetActive(true);
            LobbySceneController.Instance.OnAdventureArrowClick();
            this.gameObject.SetActive(false);
            BackButton();
        }

        /// <summary>
        /// Same teardown as the other Go handlers, ending in the lobby's hero management entry.
        /// </summary>
        private void GoHeroManage()
        {
            for (int i = SingletonGO<ViewControllerMGR>.Instance.m_ActiveList.Count - 1; i > 0; i--)
            {
                if (ViewControllerMGR.TopViewController != LobbySceneController.Instance)
                {
                    if (i != 1)
                        SingletonGO<ViewControllerMGR>.Instance.m_ActiveList[i - 1].IsDontCreateContents = true;
                    SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(SingletonGO<ViewControllerMGR>.Instance.m_ActiveList[i]);
                }
            }
            LobbySceneController.Instance.OnClickHeroManagement();
            this.gameObject.SetActive(false);
            BackButton();
        }

        private void GoSocialOpen()
        {
            for (int i = SingletonGO<ViewControllerMGR>.Instance.m_ActiveList.Count - 1; i > 0; i--)
            {
                if (ViewControllerMGR.TopViewController != LobbySceneController.Instance)
                {
                    if (i != 1)
                        SingletonGO<ViewControllerMGR>.Instance.m_ActiveList[i - 1].IsDontCreateContents = true;
                    SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(SingletonGO<ViewControllerMGR>.Instance.m_ActiveList[i]);
                }
            }
            // Shows the lobby's social sprite before opening the friendly match.
            LobbySceneController.Instance.SocialSprite.gameObject.SetActive(true);
            LobbySceneController.Instance.OnClickFriendlyMatch();
            this.gameObject.SetActive(false);
            BackButton();
        }
    }
}
