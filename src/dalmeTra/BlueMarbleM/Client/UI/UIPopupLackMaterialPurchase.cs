/*
 * Runs the popup that lists materials the player lacks, shows what it costs to buy them, and sends
 * the purchase request. Init must run first. It shows one display row per missing material,
 * records the spend item index, the material type and the upgrade subject indices from its
 * arguments, and then calls SetDisplay. SetDisplay copies each row's look from the source display
 * rows and adds up the needed counts and the cost. OnClickPurchase reads the stored total. If Seed
 * is too low it offers a shortcut, and otherwise it locks input and sends the request.
 * ResponseBuyMaterialItem plays the currency animation, shows a toast and closes the popup.
 */
using System.Collections.Generic;
using UnityEngine.Events;
using dalmeTra.BlueMarbleM.Client;

namespace dalmeTra.BlueMarbleM.Client.UI
{
    public sealed class UIPopupLackMaterialPurchase : ViewController
    {
        [UnityEngine.Space]
        public UIPanel RootPanel;

        public List<UIItemDisplayListInfo> MaterialDisplayList;
        public UIGrid MateiralObjGrid;
        public UILabel LackTitle;
        public UISprite UseItemSprite;
        public UILabel UseItemCntLabel;

        private List<int> UpgradeSubjectIdxList = null;
        private int MaterialItemType = 0;
        private int UseItemTotalCnt = 0;
        private int UseItemIdx = 0;

        /// <summary>
        /// LackMaterialInfoList must hold at least one entry, because its first entry supplies
        /// UseItemIdx and MaterialItemType for the whole purchase.
        /// </summary>
        public void Init(List<UIItemDisplayListInfo> LackMaterialDisplayList, List<WebResponseSearchNeedSynthItem.AdvNeedItemInfo> LackMaterialInfoList, List<int> upgradeSubjectIdxList)
        {
            AllowBackKey = true;

            LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(RootPanel.depth - 2);

            int Count = LackMaterialInfoList.Count;
            // Display slots past the number of missing materials are hidden. With three infos and
            // five slots, slots 3 and 4 are switched off.
            for (var i = 0; i < MaterialDisplayList.Count; ++i)
            {
                if (i < Count)
                {
                    MaterialDisplayList[i].gameObject.SetActive(true);
                }
                else
                {
                    MaterialDisplayList[i].gameObject.SetActive(false);
                }
            }
            UseItemIdx = LackMaterialInfoList[0].UseItemIdx;
            MaterialItemType = LackMaterialInfoList[0].ItemType;
            UpgradeSubjectIdxList = upgradeSubjectIdxList;

            // Reposition runs after the slots are switched on or off, so the grid lays out the
            // current set of rows.
            MateiralObjGrid.Reposition();

            SetDisplay(LackMaterialDisplayList, LackMaterialInfoList);
        }

        void SetDisplay(List<UIItemDisplayListInfo> LackMaterialDisplayList, List<WebResponseSearchNeedSynthItem.AdvNeedItemInfo> LackMaterialInfoList)
        {
            int TotalUseCnt = 0;
            int TotalNeedCnt = 0;
            int NeedCnt = 0;

            // The loop runs over LackMaterialDisplayList but also indexes MaterialDisplayList and
            // LackMaterialInfoList with the same i, so all three lists need at least as many
            // entries.
            for (var i = 0; i < LackMaterialDisplayList.Count; i++)
            {
                var NeedSynthInfo = LackMaterialDisplayList[i].UserData.GetValue("data_adventure_item") as CUserAdventureInventory;
                CAdventureItemInfo synthItemInfo = SingletonGO<TableMGR>.Instance.AdventureItemInfoData.FindFromIndex(NeedSynthInfo.ItemIdx, true);
                // 아이템 정보
                MaterialDisplayList[i].LabelList[0].text = LackMaterialDisplayList[i].LabelList[0].text;
                MaterialDisplayList[i].LabelList[1].text = LackMaterialDisplayList[i].LabelList[1].text;
                MaterialDisplayList[i].LabelList[2].text = LackMaterialDisplayList[i].LabelList[2].text;
                MaterialDisplayList[i].SpriteList[0].spriteName = LackMaterialDisplayList[i].SpriteList[0].spriteName;
                MaterialDisplayList[i].SpriteList[1].spriteName = LackMaterialDisplayList[i].SpriteList[1].spriteName;
                if (LackMaterialInfoList[i].ItemType == 301)
                {
                    // For item type 301 the star sprite comes from the hero one index below the
                    // hero that uses this synth item. A Stars value of 3 gives "img_hero_star_3",
                    // and a found HeroIdx of -1 or less gives "img_hero_star_0".
                    List<CInfoBase> CheckHeroList = SingletonGO<TableMGR>.Instance.CharHeroInfoData.FindFromSynthItemIdx(synthItemInfo.Idx);
                    CCharHeroInfo NowCharInfo = CheckHeroList[0] as CCharHeroInfo;
                    CCharHeroInfo BeforeHeroInfo = SingletonGO<TableMGR>.Instance.CharHeroInfoData.FindFromHeroIndex(NowCharInfo.HeroIdx - 1, true);
                    MaterialDisplayList[i].SpriteList[3].spriteName = "img_hero_star_" + ((BeforeHeroInfo.HeroIdx > -1) ? BeforeHeroInfo.Stars.ToString() : "0");

                    MaterialDisplayList[i].SpriteList[2].gameObject.SetActive(false);
                    MaterialDisplayList[i].SpriteList[3].gameObject.SetActive(true);
                }
                else
                {
                    MaterialDisplayList[i].SpriteList[2].spriteName = LackMaterialDisplayList[i].SpriteList[2].spriteName;

                    MaterialDisplayList[i].SpriteList[3].gameObject.SetActive(false);
                    MaterialDisplayList[i].SpriteList[2].gameObject.SetActive(true);
                }

                MaterialDisplayList[i].TextureList[0].mainTexture = LackMaterialDisplayList[i].TextureList[0].mainTexture;
                NeedCnt = LackMaterialInfoList[i].NeedCount;
                MaterialDisplayList[i].LabelList[3].text = LackMaterialInfoList[i].UseItemCount.ToString(); // 소모 비
                // Only UseItemIdx 100002 ("icon_gold") and 100001 ("icon_gem") set the currency
                // sprite. Any other value leaves that sprite unchanged.
                if (LackMaterialInfoList[i].UseItemIdx == 100002)
                {
                    MaterialDisplayList[i].SpriteList[4].spriteName = "icon_gold";
                }
                else if (LackMaterialInfoList[i].UseItemIdx == 100001)
                {
                    MaterialDisplayList[i].SpriteList[4].spriteName = "icon_gem";
                }
                // Example: two rows with UseItemCount 100 and 250 give a UseItemTotalCnt of 350,
                // shown with ComUtils.GetComma. Their NeedCount values are summed the same way for
                // the title.
                TotalUseCnt = TotalUseCnt + LackMaterialInfoList[i].UseItemCount;

                TotalNeedCnt = TotalNeedCnt + NeedCnt;

                // Only the first row's BuyItemIdx decides the icon shown beside the total cost.
                if (i == 0)
                {
                    CResItemInfo NeedRes = SingletonGO<TableMGR>.Instance.GetResItemInfoByResIdx(synthItemInfo.BuyItemIdx);
                    UseItemSprite.spriteName = NeedRes.IconSpriteName;
                }
            }

            LackTitle.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 13), TotalNeedCnt);
            UseItemTotalCnt = TotalUseCnt;
            UseItemCntLabel.text = ComUtils.GetComma(TotalUseCnt);
        }

        public void OnClickPurchase()
        {
            // The total cost is compared with Seed. If it is larger, UseItemIdx picks the message
            // and shortcut: 100001 gives string 57 and shortcut 9, and 100002 gives string 56 and
            // shortcut 10. Any other value leaves an empty message and shortcut 0.
            if (UseItemTotalCnt > SingletonGO<UserAccount>.Instance.UserInfo.Seed)
            {
                string subStr = string.Empty;
                var ShortCutInt = 0;

                if (UseItemIdx == 100001)
                {
                    subStr = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 57);
                    ShortCutInt = 9;
                }
                else if (UseItemIdx == 100002)
                {
                    subStr = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 56);
                    ShortCutInt = 10;
                }

                UI_CommonPopup.DelOk Okcallback = () =>
                {
                    ComUtils.ShortCut.MoveShortCut(ShortCutInt);
                };

                UI_CommonPopup.DelCancel Cancelcallback = () =>
                {
                };

                SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut(string.Empty, subStr, Okcallback, Cancelcallback);
                // The top menu depth here is taken from RootView's panel, not from the popup that
                // was just created.
                LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(RootView.GetComponent<UIPanel>().depth - 2);
            }
            else
            {
                // Blocks NGUI input and the back key until ResponseBuyMaterialItem runs, so the
                // purchase cannot be sent twice.
                UICamera.ignoreAllEvents = true;
                AllowBackKey = false;
                WebRequest.BuyMaterialItem(UpgradeSubjectIdxList, MaterialItemType, new UnityAction<WebResponse.ResponseData>(ResponseBuyMaterialItem));
            }
        }

        private void ResponseBuyMaterialItem(WebResponse.ResponseData response)
        {
            // Input is restored before the result is checked. On a failed response the popup
            // simply stays open.
            UICamera.ignoreAllEvents = false;
            AllowBackKey = true;

            if (response.Success)
            {
                if (UseItemIdx == 100001)
                {
                    LobbySceneController.Instance.performanceSubtractSeed(LobbySceneController.Instance.m_SeedIconTransform, 1.5f, true);
                }
                else if (UseItemIdx == 100002)
                {
                    LobbySceneController.Instance.performanceSubtractGold(LobbySceneController.Instance.m_GoldIconTransForm, 1.5f, true);
                }

                SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 579), 0, Global.ToastType.toast_default, 1.0f);
                BackButton();
                return;
            }
        }

        protected override void BackButton()
        {
            // Removes this view directly. Unlike the inventory popup, it does not check
            // AllowBackKey.
            SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this, true);
        }
    }
}
