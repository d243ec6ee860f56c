/*
 * Drives a chest popup that, depending on the chest state, either offers a plain open request or
 * shows key and gem prices for finishing early, both scaled from the remaining time through a
 * fast-complete table. SetDisplay must run first, because it stores the indices, state and table
 * rows that SetTime and OnClickUnLock read later. A click blocks input and the back key and sends
 * a web request. The matching callback restores input, closes the popup and schedules or cancels a
 * local phone notification for the chest. DestroyContents hands the server's updated chest list
 * back through IntentReturn.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityHelper;
using Assets.SimpleAndroidNotifications;
using UnityEngine.Events;

namespace dalmeTra.BlueMarbleM.Client.UI
{
    public sealed class UIPopupRewardBox : UIItemDisplayInfo
    {
        [Header("RewardBox")]
        public UILabel TitleLabel;
        public UISprite BoxTopSprite;
        public UISprite BoxBottomSprite;
        public UILabel ArenaLabel;
        public UILabel DescLabel;
        public UISprite DescBGSprite;
        /// <summary>
        /// Slot 0 is the key button and slot 1 the gem button: NeedKey is written to slot 0,
        /// NeedGem to slot 1, and OnClickUnLock treats goods index 1 as gems.
        /// </summary>
        public Transform[] BtnTransformArray = new Transform[2];
        public BtnClass[] BtnDataArray = new BtnClass[2];
        public DOTweenAnimation TweenAnimation;
        public GameObject FXObj;

        /// <summary>
        /// Set only by a successful open or reward response; while it is null, DestroyContents adds
        /// nothing to IntentReturn.
        /// </summary>
        private List<WebResponseChestReady.ChestReadyDataList.ChestReadyData> UpdateRewardInfoList;
        /// <summary>
        /// Fast-complete price rows: element 0 prices gems and element 1 prices keys. It stays null
        /// until SetDisplay handles the Releasing or Locked state, and SetTime does nothing while
        /// it is null.
        /// </summary>
        private List<CRewardChestFastCompleteInfoData> goodinfolist;

        private int ChestIdx;
        private int UserChestIdx;
        private ChestState State;

        private int NeedKey;
        private int NeedGem;

        /// <summary>
        /// A nonzero value makes the key price zero in both SetDisplay and SetTime; the gem price
        /// is unaffected.
        /// </summary>
        private int FreeOpen;

        [Serializable]
        public class BtnClass
        {
            public UISprite BGSprite;
            public UISprite IconSprite;
            public UILabel DescLabel;
            public UISprite GoodSprite;
            public UILabel GoodLabel;
        }

        /// <summary>
        /// Runs on teardown and passes the updated chest list under the "updaterewardinfolist" key
        /// to whoever reads IntentReturn.
        /// </summary>
        public override void DestroyContents()
        {
            if (UpdateRewardInfoList != null)
                IntentReturn.Add("updaterewardinfolist", UpdateRewardInfoList);
        }

        /// <summary>
        /// limittime is treated as seconds: it is divided by TimeUnit * 60 here, and LimitTime from
        /// the server feeds TimeSpan.FromSeconds in the callbacks.
        /// </summary>
        public void SetDisplay(int chestIdx, int userChestIdx, ChestState state, int limittime, string topspritename, string bottomspritename, string arenanum, string unlocktime, int freeopen)
        {
            this.FreeOpen = freeopen;
            ChestIdx = chestIdx;
            UserChestIdx = userChestIdx;
            State = state;

            ArenaLabel.text = arenanum;
            var info = TableMGR.Instance.ItemNewInfoData.FindFromItemIndex(chestIdx);
            TitleLabel.text = StrMGR.Instance.GetString(info.NameStrIdx);

            // States other than these three leave the description and both buttons as the prefab
            // set them.
            switch (state)
            {
                // For a chest that is ready to open, the key button is hidden and the remaining
                // button is centered on x. NeedKey and NeedGem keep their current values, which
                // are zero on a fresh instance.
                case ChestState.ReleasePossible:
                    BtnTransformArray[0].gameObject.SetActive(false);
                    BtnTransformArray[1].localPosition = new Vector3(0f, BtnTransformArray[1].localPosition.y, 0f);

                    DescLabel.text = unlocktime;

                    BtnDataArray[1].GoodSprite.gameObject.SetActive(false);
                    BtnDataArray[1].DescLabel.transform.localPosition = Vector3.zero;
                    BtnDataArray[1].DescLabel.text = StrMGR.Instance.GetString(Category.OUTGAMEUI2, 151);
                    break;
                // A releasing chest gets countdown text, the tween and the effect object; Locked
                // below does the same pricing without the animation.
                case ChestState.Releasing:
                    TweenAnimation.DOPlay();
                    DescLabel.text = string.Format("{0} : {1}", StrMGR.Instance.GetString(Category.OUTGAMEUI2, 152), ComUtils.GetFormatTimeLeft(limittime));
                    goodinfolist = TableMGR.Instance.RewardChestFastCompleteInfoData.Value;
                    // Each started time unit is charged in full. Example: with TimeUnit 10 (600
                    // seconds) and GoodsCntByTimeUnit 2, 3000 seconds gives exactly 5 units, so 10
                    // keys, while 3001 seconds gives ceil(5.0017) = 6 units, so 12 keys.
                    NeedKey = freeopen == 0 ? Mathf.CeilToInt((float)limittime / (goodinfolist[1].TimeUnit * 60)) * goodinfolist[1].GoodsCntByTimeUnit : 0;
                    // Uses the same formula with row 0 for gems, and freeopen does not waive it.
                    NeedGem = Mathf.CeilToInt((float)limittime / (goodinfolist[0].TimeUnit * 60)) * goodinfolist[0].GoodsCntByTimeUnit;

                    BtnDataArray[0].GoodLabel.text = NeedKey.ToString();
                    BtnDataArray[1].GoodLabel.text = NeedGem.ToString();
                    BtnDataArray[0].DescLabel.text = StrMGR.Instance.GetString(Category.OUTGAMEUI2, 153);
                    BtnDataArray[1].DescLabel.text = BtnDataArray[0].DescLabel.text;
                    FXObj.SetActive(true);
                    break;
                case ChestState.Locked:
                    DescLabel.text = StrMGR.Instance.GetString(Category.OUTGAMEUI2, 154);
                    goodinfolist = TableMGR.Instance.RewardChestFastCompleteInfoData.Value;
                    NeedKey = freeopen == 0 ? Mathf.CeilToInt((float)limittime / (goodinfolist[1].TimeUnit * 60)) * goodinfolist[1].GoodsCntByTimeUnit : 0;
                    NeedGem = Mathf.CeilToInt((float)limittime / (goodinfolist[0].TimeUnit * 60)) * goodinfolist[0].GoodsCntByTimeUnit;
                    BtnDataArray[0].GoodLabel.text = NeedKey.ToString();
                    BtnDataArray[1].GoodLabel.text = NeedGem.ToString();
                    BtnDataArray[0].DescLabel.text = StrMGR.Instance.GetString(Category.OUTGAMEUI2, 153);
                    BtnDataArray[1].DescLabel.text = BtnDataArray[0].DescLabel.text;
                    break;
            }

            // The key-shortage marker is shown here when MysteryKey cannot cover NeedKey. SetTime
            // can only hide it as the price drops, and OnClickUnLock refuses the key path while it
            // is visible.
            if (NeedKey > UserAccount.Instance.UserInfo.MysteryKey)
                wearSprite.gameObject.SetActive(true);
            
            BoxTopSprite.spriteName = topspritename;
            BoxBottomSprite.spriteName = bottomspritename;
        }

        /// <summary>
        /// Called with the remaining seconds and preformatted text. It recomputes both prices the
        /// same way SetDisplay does, so they shrink as time passes.
        /// </summary>
        public void SetTime(int time, string lefttime)
        {
            if (goodinfolist != null)
            {
                DescLabel.text = string.Format("{0} : {1}", StrMGR.Instance.GetString(Category.OUTGAMEUI2, 152), lefttime);

                NeedKey = FreeOpen == 0 ? Mathf.CeilToInt((float)time / (goodinfolist[1].TimeUnit * 60)) * goodinfolist[1].GoodsCntByTimeUnit : 0;
                NeedGem = Mathf.CeilToInt((float)time / (goodinfolist[0].TimeUnit * 60)) * goodinfolist[0].GoodsCntByTimeUnit;
                BtnDataArray[0].GoodLabel.text = NeedKey.ToString();
                BtnDataArray[1].GoodLabel.text = NeedGem.ToString();

                if (NeedKey <= UserAccount.Instance.UserInfo.MysteryKey)
                {
                    if (wearSprite.gameObject.activeSelf == true)
                        wearSprite.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Skips the state check in OnClickUnLock and sends the open request directly.
        /// </summary>
        public void TutorialClick()
        {
            UICamera.ignoreAllEvents = true;
            AllowBackKey = false;
            WebRequest.ChestOpen(UserChestIdx, ChestOpenCallBack);
            MonoSingleton<AnalyticsManager>.Instance.BeginChestOpening();
        }

        /// <summary>
        /// Takes the non-gem branch of OnClickUnLock, which spends keys unless the chest is
        /// ReleasePossible.
        /// </summary>
        public void TutorialGetClick()
        {
            OnClickUnLock(2);
        }

        public void OnClickUnLock(int goodsidx)
        {
            // A ReleasePossible chest ignores goodsidx and sends an open request; any other state
            // asks for a paid reward.
            if (State == ChestState.ReleasePossible)
            {
                UICamera.ignoreAllEvents = true;
                AllowBackKey = false;
                WebRequest.ChestOpen(UserChestIdx, ChestOpenCallBack);
                MonoSingleton<AnalyticsManager>.Instance.BeginChestOpening();
            }
            else
            {
                if (goodsidx == 1)
                {
                    // When Seed cannot cover the gem price, no request is sent. A confirm popup
                    // offers the gem shop instead, and this popup closes if the player accepts.
                    if (NeedGem > UserAccount.Instance.UserInfo.Seed)
                    {
                        Dictionary<string, object> intent = new Dictionary<string, object>
                        {
                            { "category", "gem"}
                        };

                        UI_CommonPopup.DelOk delOk = () =>
                        {
                            SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(Global.AssetBundlePathes.Ui_Prefab_Lobby,
                            "panel(lobby_ui_shop_menu_Gold)", GameCommon.m_UiCenter, intent);

                            OnClickPopUpClose();
                        };

                        UI_CommonPopup.DelCancel delCancel = () =>
                        {
                        };

                        SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut(string.Empty,
                            SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 57), delOk, delCancel);

                        // Keeps the lobby top menu two depth steps below this popup's panel while
                        // the confirm popup is up.
                        LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(RootView.GetComponent<UIPanel>().depth - 2);
                        return;
                    }
                    else
                        MonoSingleton<AnalyticsManager>.Instance.RewardFromChest(AnalyticsManager.eBattleChestRewardMode.Gem);
                }
                else
                {
                    // On the key path this returns silently while the shortage marker is visible,
                    // meaning SetDisplay found fewer MysteryKey than NeedKey and SetTime has not
                    // yet hidden the marker.
                    if (wearSprite.gameObject.activeSelf == true)
                        return;
                }

                // Input and the back key stay blocked until ChestRewardCallBack runs.
                UICamera.ignoreAllEvents = true;
                AllowBackKey = false;
                WebRequest.ChestReward(UserChestIdx, goodsidx, ChestRewardCallBack);
                if (goodsidx != 1)
                    MonoSingleton<AnalyticsManager>.Instance.RewardFromChest(AnalyticsManager.eBattleChestRewardMode.Key);
            }
        }

        /// <summary>
        /// On success it stores the updated list, refreshes the key and seed displays in the top
        /// menu, schedules a notification and closes the popup. Input and the back key are restored
        /// whether or not the request succeeded.
        /// </summary>
        public void ChestOpenCallBack(WebResponse.ResponseData response)
        {
            if (response.Success)
            {
                WebResponseChestReady chestready = WebResponseChestReady.Set(response);

                UpdateRewardInfoList = chestready.chestready.updated;

                LobbySceneController.Instance.m_LobbyUITopMenu.PerformanceKey();
                LobbySceneController.Instance.m_LobbyUITopMenu.PerformanceSeed();

                var stridx = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 216), TitleLabel.text);
                var title = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 215);

                {
                    if (Application.platform == RuntimePlatform.Android)
                    {
                        // The notification id is the first updated entry's user chest index and it
                        // fires after that entry's LimitTime in seconds, so ChestRewardCallBack
                        // can cancel it by the same id.
                        NotificationParams notificationParams = new NotificationParams
                        {
                            Id = UpdateRewardInfoList[0].UserChestIdx,
                            Delay = TimeSpan.FromSeconds(UpdateRewardInfoList[0].LimitTime),
                            Title = title,
                            Message = stridx,
                            Sound = true,
                            Vibrate = false,
                            LargeIcon = "app_icon",
                            ExecuteMode = NotificationExecuteMode.Inexact,
                            Multiline = true,
                            CallbackData = string.Format("RewardChest : {0}", UpdateRewardInfoList[0].UserChestIdx)
                        };

                        Assets.SimpleAndroidNotifications.NotificationManager.SendCustom(notificationParams);
                    }
                    else if (Application.platform == RuntimePlatform.IPhonePlayer)
                    {
                        // iOS uses the same id and delay as the Android branch.
                        UnityHelper.NotificationManager.iOS.ScheduleLocalNotification(UpdateRewardInfoList[0].UserChestIdx, stridx, TimeSpan.FromSeconds(UpdateRewardInfoList[0].LimitTime));
                    }
                }

                OnClickPopUpClose();
            }

            UICamera.ignoreAllEvents = false;
            AllowBackKey = true;
        }

        /// <summary>
        /// Unblocks input first, so the flags reset even when the request fails. On success it
        /// cancels the notification scheduled in ChestOpenCallBack by the same chest index, closes
        /// the popup and opens the chest result screen.
        /// </summary>
        void ChestRewardCallBack(WebResponse.ResponseData response)
        {
            UICamera.ignoreAllEvents = false;
            AllowBackKey = true;

            if (response.Success)
            {
                var data = WebResponseChestReady.Set(response);

                UpdateRewardInfoList = data.chestready.updated;

                if (Application.platform == RuntimePlatform.Android)
                    Assets.SimpleAndroidNotifications.NotificationManager.Cancel(UpdateRewardInfoList[0].UserChestIdx);
                else if (Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    UnityHelper.NotificationManager.iOS.CancelLocalNotification(UpdateRewardInfoList[0].UserChestIdx);
                }

                OnClickPopUpClose();

                MonoSingleton<SoundManager>.Instance.PlaySound("IN_CHEST_GET", SoundInfoData.SoundType.FX);

                var viewController = SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiateGroup(Global.AssetBundlePathes.Ui_Prefab_Game,
                        "gameui_result_chest", GameCommon.m_UiCenter);

                if (viewController != null)
                {
                    var resultscene = viewController as GameUI_ResultChest;
                    // The result screen is initialized with the rewards, this chest's item index
                    // and the first updated entry's StageIdx, and only if the loaded view is a
                    // GameUI_ResultChest.
                    if (resultscene != null)
                        resultscene.Initialize(data.rewards, ChestIdx, 0, data.chestready.updated[0].StageIdx);
                }

                LobbySceneController.Instance.m_LobbyUITopMenu.UpdateToggleTopMenu(false, false);
            }
        }
    }
}
