/*
 * Shows the gold bar bonus tiers from the GoldBarBonusInfoData table, one recycled row per tier,
 * against the player's accumulated travel time passed in Intent. SetRewardList runs once from
 * CreateContents and installs a row callback that compares that time with each tier's
 * AccTravelTime. Reached tiers and the first unreached tier are drawn bright with a tweened
 * progress bar, and later tiers are dimmed. OnClickFreash asks for confirmation, then requests a
 * reset and closes the view.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace dalmeTra.BlueMarbleM.Client.UI
{
    public sealed class LobbyUI_GoldBarList : ViewController
    {
        public UIRecycleListScroll m_RecycleList;
        /// <summary>
        /// Accumulated travel time from Intent, in the same unit as AccTravelTime; it stays 0 when
        /// the key is absent.
        /// </summary>
        private int m_TotalTravelTime = 0;
        /// <summary>
        /// Number of tiers reached so far, set to seq+1 by each reached row; the row whose seq
        /// equals it is the tier currently in progress.
        /// </summary>
        private int m_CurStep = 0;

        void Start()
        {
            // Keeps the lobby top menu two depth steps under this view's panel, here and again on
            // resume and after the reset popup opens.
            LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(this.RootView.GetComponent<UIPanel>().depth - 2);
        }

        public override void CreateContents()
        {
            this.AllowBackKey = true;

            // Rows are built only when an Intent was passed; without TotalTravelTime every tier is
            // compared against 0.
            if (Intent != null)
            {
                if (Intent.ContainsKey("TotalTravelTime"))
                {
                    m_TotalTravelTime = (int)Intent["TotalTravelTime"];
                }

                SetRewardList();
                Intent = null;
            }
        }

        public override void DestroyContents()
        {

        }

        override public void OnResume()
        {
            LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(this.RootView.GetComponent<UIPanel>().depth - 2);
        }

        protected override void BackButton()
        {
            if (this.AllowBackKey == true)
            {
                SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this);
            }
        }

        private void SetRewardList()
        {
            // Table rows are used in order: seq indexes this list directly, and its Count sets the
            // number of rows.
            List<CGoldBarBonusInfo> GoldBarInfo = SingletonGO<TableMGR>.Instance.GoldBarBonusInfoData.Value;

            UIRecycleListScroll.OnInitializeItem onGoldBarReward = delegate (UIItemDisplayInfo go, int seq)
            {
                UIItemDisplayListInfo displayInfo = go as UIItemDisplayListInfo;
                int TempTotalTime = m_TotalTravelTime;

                displayInfo.Index = seq;

                // Asset names are 1-based, so tier seq 0 uses icon_goldbar_1.
                displayInfo.iconTexture.mainTexture = ComUtils.AssetBundles.GetItemIcon<Texture>(string.Format("icon_goldbar_{0}", seq + 1));
                displayInfo.nameLabel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 238), ComUtils.GetFormatTimeGoldBar(GoldBarInfo[seq].AccTravelTime));

                CItemNewInfo tempItemInfo = SingletonGO<TableMGR>.Instance.ItemNewInfoData.FindFromItemIndex(GoldBarInfo[seq].RewardItemIdx);
                // The amount is the reward item's ItemVal with thousands separators, wrapped in
                // parentheses together with a unit text.
                displayInfo.ExpLabel.text = string.Format("({0}" + SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 180) + ")", ComUtils.GetComma(tempItemInfo.ItemVal));

                UISlider slider = displayInfo.SliderList[0];

                // There are three cases: a reached tier, the tier right after the last reached
                // one, and later tiers. With time 150 and thresholds 60, 120 and 180, rows 0 and 1
                // are reached and set m_CurStep to 2, so row 2 takes the middle branch and its bar
                // moves to 150/180, about 0.83. This relies on rows being set up in ascending seq,
                // with m_CurStep kept between calls.
                if (TempTotalTime >= GoldBarInfo[seq].AccTravelTime)
                {
                    m_CurStep = seq + 1;
                    displayInfo.spriteSelect.gameObject.SetActive(true);

                    displayInfo.ExpLabel.effectStyle = UILabel.Effect.Outline8;
                    displayInfo.ExpLabel.effectColor = new Color32(36, 6, 15, 255);
                    displayInfo.nameLabel.effectStyle = UILabel.Effect.Outline8;
                    displayInfo.nameLabel.effectColor = new Color32(36, 6, 15, 255);
                    displayInfo.nameLabel.color = Color.white;

                    displayInfo.gradeSpriteBg.spriteName = string.Format("img_goldbarbonus_step_{0}", seq + 1);
                    displayInfo.wearSprite.spriteName = "img_list_bg5";
                    displayInfo.gradeSpriteLine.color = new Color32(235, 226, 212, 255);
                    displayInfo.TextureList[0].color = Color.white;

                    displayInfo.levelLabel.text = string.Format("({0}/{1})", ComUtils.GetFormatTimeGoldBar(TempTotalTime), ComUtils.GetFormatTimeGoldBar(GoldBarInfo[seq].AccTravelTime));
                    ShowMileageChange(TempTotalTime, GoldBarInfo[seq].AccTravelTime, slider); 
                }
                else if(m_CurStep == seq)
                {
                    // The tier in progress gets the same bright style as reached rows, but without
                    // the select marker, and its bar shows partial progress.
                    displayInfo.spriteSelect.gameObject.SetActive(false);
                    displayInfo.ExpLabel.effectStyle = UILabel.Effect.Outline8;
                    displayInfo.ExpLabel.effectColor = new Color32(36, 6, 15, 255);
                    displayInfo.nameLabel.effectStyle = UILabel.Effect.Outline8;
                    displayInfo.nameLabel.effectColor = new Color32(36, 6, 15, 255);
                    displayInfo.nameLabel.color = Color.white;

                    displayInfo.gradeSpriteBg.spriteName = string.Format("img_goldbarbonus_step_{0}", seq + 1);
                    displayInfo.wearSprite.spriteName = "img_list_bg5";
                    displayInfo.gradeSpriteLine.color = new Color32(235, 226, 212, 255);
                    displayInfo.TextureList[0].color = Color.white;

                    displayInfo.levelLabel.text = string.Format("({0}/{1})", ComUtils.GetFormatTimeGoldBar(TempTotalTime), ComUtils.GetFormatTimeGoldBar(GoldBarInfo[seq].AccTravelTime));
                    ShowMileageChange(TempTotalTime, GoldBarInfo[seq].AccTravelTime, slider);
                }
                else
                {
                    // Later tiers use the _d sprite variant, a gray tint and a progress label of
                    // 0; the slider is not changed here.
                    displayInfo.spriteSelect.gameObject.SetActive(false);
                    displayInfo.ExpLabel.effectStyle = UILabel.Effect.None;
                    displayInfo.ExpLabel.color = new Color32(79, 39, 0, 255);
                    displayInfo.nameLabel.effectStyle = UILabel.Effect.None;
                    displayInfo.nameLabel.color = new Color32(36, 6, 15, 255);
                    

                    displayInfo.gradeSpriteBg.spriteName = string.Format("img_goldbarbonus_step_{0}_d", seq + 1);
                    displayInfo.wearSprite.spriteName = "img_list_bg5_2";
                    displayInfo.gradeSpriteLine.color = new Color32(150, 139, 120, 255);
                    displayInfo.TextureList[0].color = Color.gray;
                    displayInfo.levelLabel.text = string.Format("({0}/{1})", ComUtils.GetFormatTimeGoldBar(0), ComUtils.GetFormatTimeGoldBar(GoldBarInfo[seq].AccTravelTime));
                }

                // Each row's click calls GetRewardGoldBar by name with its tier index; the handler
                // is cleared first because rows are reused.
                EventDelegate eventDelegate = new EventDelegate(this, "GetRewardGoldBar");
                EventDelegate.Parameter Paramater = new EventDelegate.Parameter();
                Paramater.value = seq;
                Paramater.expectedType = typeof(int);
                eventDelegate.parameters[0] = Paramater;

                displayInfo.EventTriggerList[0].onClick.Clear();
                displayInfo.EventTriggerList[0].onClick.Add(eventDelegate);
            };

            m_RecycleList.onInitializeItem = onGoldBarReward;
            m_RecycleList.Init(GoldBarInfo.Count, true);
        }

        /// <summary>
        /// Confirming sends the reset request and closes the view at once, without waiting for the
        /// response; cancel does nothing.
        /// </summary>
        public void OnClickFreash()
        {
            UI_CommonPopup.DelOk DelOk = () =>
            {
                WebRequest.ResetAdventureGoldBar(ResponseResetAdventureGoldBar);
                SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this);
            };

            UI_CommonPopup.DelCancel DelCancel = () =>
            {

            };

            UI_CommonPopup CommonPopoup = SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 236),
                                                SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 240),
                                                DelOk,
                                                DelCancel,
                                                null, null, null,
                                                string.Empty,
                                                string.Empty);


            LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(this.RootView.GetComponent<UIPanel>().depth - 2);
        }

        /// <summary>
        /// Only logs on success; nothing is refreshed here because the view has already been
        /// closed.
        /// </summary>
        private void ResponseResetAdventureGoldBar(WebResponse.ResponseData response)
        {
            if (response.Success == true)
            {
                Debug.LogWarning("GoldBarReset Success");
            }
        }

        public void GetRewardGoldBar(int index)
        {
        }

        /// <summary>
        /// Tweens the slider over 0.5 seconds from its current value to targetValue/maxInnerValue
        /// computed in float, so 90 of 120 gives 0.75, and a reached tier gives 1 or more.
        /// </summary>
        private void ShowMileageChange(int targetValue, int maxInnerValue, UISlider goldSlider)
        {
            float percent = ((float)targetValue / (float)maxInnerValue);
            DOTween.To(() => { return goldSlider.value; }, value => { goldSlider.value = value; }, percent, 0.5f)
                .OnComplete(() =>
                {

                });
        }

    }
}
