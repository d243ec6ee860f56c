/*
 * Shows the detail popup for one challenge and handles the player's request to enter it. Init
 * stores the challenge record, the opening delay and the owning challenge list. It then fills one
 * of two layouts from the kind, stage and item tables. Kinds 40000 and 50000 use the always-open
 * layout, and every other kind uses the limited-time layout. Pressing enter either offers the cash
 * shop when entry cannot be paid, or sends a join request. The reply updates the record, opens the
 * ChallengeStart panel and closes this popup, and input stays locked while the request is pending.
 */
namespace dalmeTra.BlueMarbleM.Client.UI
{
    using DG.Tweening;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.Events;

    public sealed class LobbyUI_ChallengeDetailPopup : ViewController
    {
        /// <summary>
        /// Record passed to Init. ResponseChallengeJoin overwrites its index, win/lose counts and
        /// state from the server reply before it is handed to ChallengeStart.
        /// </summary>
        private WebResponseChallengeList.ChallengeData.ChallengeInfo m_recInfo;
        /// <summary>
        /// Only compared with zero. Any value above zero puts both layouts in the disabled state:
        /// the enter collider is off, the price and enter label are hidden and the disabled label
        /// is shown.
        /// </summary>
        private int m_OpenTime;
        /// <summary>
        /// Root of the limited-time layout. Init hides it and SetLimitTime shows it as its last
        /// step.
        /// </summary>
        public GameObject m_LimitTime;
        public UILabel m_Title;
        public UILabel m_Desc;
        public UILabel m_Enter;
        public UILabel m_Price;
        public UILabel m_DisableLabel;
        public GameObject m_DisableButton;
        public BoxCollider m_EnterButtonColl;
        public UISprite m_PriceIcon;
        /// <summary>
        /// Three reward slots, indexed 0 to 2, filled from the stage row for MaxWinCount. The list
        /// must hold at least three entries.
        /// </summary>
        public List<UITexture> m_FirstIcon;
        public List<UILabel> m_FirstIconName;
        public List<UILabel> m_FirstIconCnt;
        /// <summary>
        /// Three slots filled from the stage row for win count 0. Each name label also carries the
        /// count.
        /// </summary>
        public List<UITexture> m_DefaultIcon;
        public List<UILabel> m_DefaultIconName;
        /// <summary>
        /// One row per extra win reward. Rows past the filtered reward count are hidden.
        /// </summary>
        public List<GameObject> m_AddObj;
        public List<UITexture> m_AddIcon;
        public List<UILabel> m_AddIconName;
        public List<UILabel> m_AddWinCount;
        /// <summary>
        /// Root of the always-open layout, used for kinds 40000 and 50000. Its widgets mirror the
        /// limited-time set, without the extra win-reward rows.
        /// </summary>
        public GameObject m_Always;
        public UILabel m_AlwaysTitle;
        public UILabel m_AlwaysDesc;
        public UILabel m_AlwaysEnter;
        public UILabel m_AlwaysPrice;
        public UISprite m_AlwaysPriceIcon;
        public UILabel m_AlwaysDisableLabel;
        public GameObject m_AlwaysDisableButton;
        public BoxCollider m_AlwaysEnterButtonColl;
        public List<UITexture> m_AlwaysFirstIcon;
        public List<UILabel> m_AlwaysFirstIconName;
        public List<UILabel> m_AlwaysFirstIconCnt;
        public List<UITexture> m_AlwaysDefaultIcon;
        public List<UILabel> m_AlwaysDefaultIconName;
        /// <summary>
        /// Owning challenge list. A successful join clears its IsDontCreateContents flag.
        /// </summary>
        private LobbyUI_Challege challenge;
        /// <summary>
        /// Start point for the seed effect in DelayEffect. Whichever layout was filled sets it to
        /// that layout's price icon.
        /// </summary>
        private Transform m_EffectTrans;

        /// <summary>
        /// Closes only while AllowBackKey is set, so the back key does nothing during a pending
        /// join request or the effect wait.
        /// </summary>
        protected override void BackButton()
        {
            if (base.AllowBackKey)
            {
                this.OnClickClose();
            }
        }

        /// <summary>
        /// Coroutine that opens ChallengeStart and then closes this popup. When no free entries
        /// remain, it first locks all input, plays performanceSubtractSeed from m_EffectTrans for
        /// 1.5 s, waits one second and unlocks. With free entries it opens the panel at once. It
        /// always passes false as Init's second argument.
        /// </summary>
        private IEnumerator DelayEffect()
        {
            if (this.m_recInfo.FreeCount <= 0)
            {
                // Input and the back key are both locked so nothing can close or re-trigger the
                // popup during the one-second wait. Both are restored before the panel loads.
                UICamera.ignoreAllEvents = true;
                base.AllowBackKey = false;
                LobbySceneController.Instance.performanceSubtractSeed(this.m_EffectTrans, 1.5f, true);
                yield return new WaitForSeconds(1f);
                UICamera.ignoreAllEvents = false;
                base.AllowBackKey = true;
                LobbyUI_ChallengeStart viewController = SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(Global.AssetBundlePathes.Ui_Prefab_Lobby, "Panel(ChallengeStart)", null, null, null, null, false) as LobbyUI_ChallengeStart;
                if (viewController != null)
                {
                    viewController.Init(this.m_recInfo, false);
                }
                // The new panel is initialized before this popup is removed, so the record is
                // still held here when Init reads it.
                this.OnClickClose();
            }
            else
            {
                LobbyUI_ChallengeStart viewController = SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(Global.AssetBundlePathes.Ui_Prefab_Lobby, "Panel(ChallengeStart)", null, null, null, null, false) as LobbyUI_ChallengeStart;
                if (viewController != null)
                {
                    viewController.Init(this.m_recInfo, false);
                }
                this.OnClickClose();
                yield return null;
            }
        }

        /// <summary>
        /// Must run after instantiation and before any click, because OnClickEnter and both layout
        /// methods read the fields set here. OpenTime defaults to 0, which leaves entry enabled.
        /// Example: kind 50000 goes to SetAlways, and kind 30000 goes to SetLimitTime.
        /// </summary>
        public void Init(WebResponseChallengeList.ChallengeData.ChallengeInfo recInfo, LobbyUI_Challege tchallenge, int OpenTime = 0)
        {
            base.AllowBackKey = true;
            this.m_recInfo = recInfo;
            // Both roots are hidden first, so only the layout chosen below ends up visible.
            this.m_LimitTime.SetActive(false);
            this.m_Always.SetActive(false);
            this.m_OpenTime = OpenTime;
            this.challenge = tchallenge;
            if ((recInfo.ChallengeKindIdx == 40000) || (recInfo.ChallengeKindIdx == 50000))
            {
                this.SetAlways();
            }
            else
            {
                this.SetLimitTime();
            }
        }

        /// <summary>
        /// Shared exit path used by the back key, both enter paths and the effect coroutine. It
        /// removes this view through ViewControllerMGR.
        /// </summary>
        public void OnClickClose()
        {
            SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this, true);
        }

        /// <summary>
        /// Entry is refused only when both conditions hold: Seed is below the cost and FreeCount is
        /// 0 or less. Example: Seed 50, cost 100, FreeCount 0 shows the shop prompt. FreeCount 1
        /// sends the join request whatever the seed.
        /// </summary>
        public void OnClickEnter()
        {
            if ((SingletonGO<UserAccount>.Instance.UserInfo.Seed < this.m_recInfo.UseItem.ItemCount) && (this.m_recInfo.FreeCount <= 0))
            {
                base.IsDontCreateContents = true;
                // On OK, the loop walks the active list from the top down to index 1. While the
                // top view is not the lobby scene, it removes the view at i and marks the view
                // below with IsDontCreateContents, except at i = 1. Example: with 4 active views,
                // it removes [3] and marks [2], removes [2] and marks [1], then removes [1] and
                // leaves [0] unmarked. Afterwards it opens the cash screen.
                UI_CommonPopup.DelOk ok = delegate {
                    for (int i = SingletonGO<ViewControllerMGR>.Instance.m_ActiveList.Count - 1; i > 0; i--)
                    {
                        if (ViewControllerMGR.TopViewController != LobbySceneController.Instance)
                        {
                            if (i != 1)
                            {
                                SingletonGO<ViewControllerMGR>.Instance.m_ActiveList[i - 1].IsDontCreateContents = true;
                            }
                            SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(SingletonGO<ViewControllerMGR>.Instance.m_ActiveList[i], true);
                        }
                    }
                    LobbySceneController.Instance.m_LobbyUITopMenu.OnCashClick();
                };
                // Cancel only dismisses the prompt and leaves this popup as it is.
                UI_CommonPopup.DelCancel cancel = delegate {
                };
                string message = string.Empty;
                message = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 0x39);
                ViewController controller = SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut(string.Empty, message, ok, cancel, null, null, null, string.Empty, string.Empty);
                // Drops the top menu two depth units below this popup's panel. The prompt's panel
                // is forced to sorting order 2 so it draws above both.
                LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(base.RootView.GetComponent<UIPanel>().depth - 2);
                UIPanel component = controller.GetComponent<UIPanel>();
                component.useSortingOrder = true;
                component.sortingOrder = 2;
            }
            else
            {
                // Locks input and the back key until the reply arrives. ResponseChallengeJoin
                // restores both on success and on failure.
                UICamera.ignoreAllEvents = true;
                base.AllowBackKey = false;
                WebRequest.ChallengeJoin(this.m_recInfo.ChallengeIdx, new UnityAction<WebResponse.ResponseData>(this.ResponseChallengeJoin));
            }
        }

        /// <summary>
        /// On success, it parses the updated challenge list and copies progress from each entry
        /// whose ChallengeIdx matches. If several entries match, the last one wins, and if none
        /// match the record is unchanged. ChallengeStart gets true as its second argument only when
        /// FreeCount is 0 or less. FreeCount is not refreshed from the reply, so it reflects the
        /// value before joining. On failure, the server message appears as a toast and the popup
        /// stays open.
        /// </summary>
        private void ResponseChallengeJoin(WebResponse.ResponseData response)
        {
            if (response.Success)
            {
                WebResponseChallengeList list = WebResponseChallengeList.Set(response);
                for (int i = 0; i < list.challenges.updated.Count; i++)
                {
                    if (list.challenges.updated[i].ChallengeIdx == this.m_recInfo.ChallengeIdx)
                    {
                        this.m_recInfo.UserChallengeIdx = list.challenges.updated[i].UserChallengeIdx;
                        this.m_recInfo.CurWinCount = list.challenges.updated[i].CurWinCount;
                        this.m_recInfo.CurLoseCount = list.challenges.updated[i].CurLoseCount;
                        this.m_recInfo.State = list.challenges.updated[i].State;
                    }
                }
                this.challenge.IsDontCreateContents = false;
                LobbyUI_ChallengeStart viewController = SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(Global.AssetBundlePathes.Ui_Prefab_Lobby, "Panel(ChallengeStart)", null, null, null, null, false) as LobbyUI_ChallengeStart;
                if (viewController != null)
                {
                    if (this.m_recInfo.FreeCount > 0)
                    {
                        viewController.Init(this.m_recInfo, false);
                    }
                    else
                    {
                        viewController.Init(this.m_recInfo, true);
                    }
                }
                this.OnClickClose();
            }
            else
            {
                SingletonGO<ViewControllerMGR>.Instance.ShowToast(response.ResponseMessage, 0, Global.ToastType.toast_default, 1f);
            }
            // Runs on both paths, so input is never left locked after a reply.
            UICamera.ignoreAllEvents = false;
            base.AllowBackKey = true;
        }

        /// <summary>
        /// Fills the always-open widgets in this order: title and description from the kind table,
        /// the enter label, the price or disabled state, the currency sprite, the top reward row
        /// for MaxWinCount, then the default row for win count 0. The root is shown last.
        /// </summary>
        private void SetAlways()
        {
            CChallengeKindInfo kindInfo = SingletonGO<TableMGR>.Instance.ChallengeKindInfoData.FindFromChallengeKindIndex(this.m_recInfo.ChallengeKindIdx);
            this.m_AlwaysTitle.text = SingletonGO<StrMGR>.Instance.GetString(kindInfo.ChallengeNameStr);
            this.m_AlwaysDesc.text = SingletonGO<StrMGR>.Instance.GetString(kindInfo.ChallengeDescStr);
            this.m_AlwaysEnter.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 0x11b);
            // A positive opening delay switches to the disabled look. The price text is then left
            // unset.
            if (this.m_OpenTime > 0)
            {
                this.m_AlwaysEnterButtonColl.enabled = false;
                this.m_AlwaysDisableButton.SetActive(true);
                this.m_AlwaysDisableLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 0x24f);
                this.m_AlwaysDisableLabel.gameObject.SetActive(true);
                this.m_AlwaysPriceIcon.gameObject.SetActive(false);
                this.m_AlwaysEnter.gameObject.SetActive(false);
            }
            else
            {
                this.m_AlwaysEnterButtonColl.enabled = true;
                this.m_AlwaysDisableButton.SetActive(false);
                this.m_AlwaysDisableLabel.gameObject.SetActive(false);
                this.m_AlwaysPriceIcon.gameObject.SetActive(true);
                this.m_AlwaysEnter.gameObject.SetActive(true);
                // A fixed string replaces the cost while free entries remain. Example: FreeCount 0
                // with ItemCount 300 shows "300".
                if (this.m_recInfo.FreeCount <= 0)
                {
                    this.m_AlwaysPrice.text = this.m_recInfo.UseItem.ItemCount.ToString();
                }
                else
                {
                    this.m_AlwaysPrice.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 0x24e);
                }
            }
            // The sprite name stays empty for any currency item index other than the two checked
            // here.
            string name = string.Empty;
            if (this.m_recInfo.UseItem.ItemIdx == 0x186a2)
            {
                name = "icon_gold";
            }
            else if (this.m_recInfo.UseItem.ItemIdx == 0x186a1)
            {
                name = "icon_gem";
            }
            this.m_AlwaysPriceIcon.spriteName = name;
            // Reward is read as three groups, with the item index at 0, 3 and 6 and the count at
            // 2, 5 and 8. Entries 1, 4 and 7 are not read here.
            CChallengeStageInfo challengeStageInfoByChallengeKindIdx = SingletonGO<TableMGR>.Instance.GetChallengeStageInfoByChallengeKindIdx(this.m_recInfo.ChallengeKindIdx, this.m_recInfo.MaxWinCount);
            CItemNewInfo itemNewInfoByIdx = SingletonGO<TableMGR>.Instance.GetItemNewInfoByIdx(challengeStageInfoByChallengeKindIdx.Reward[0]);
            CResItemInfo resItemInfoByResIdx = SingletonGO<TableMGR>.Instance.GetResItemInfoByResIdx(challengeStageInfoByChallengeKindIdx.Reward[0]);
            CItemNewInfo itemNewInfo = SingletonGO<TableMGR>.Instance.GetItemNewInfoByIdx(challengeStageInfoByChallengeKindIdx.Reward[3]);
            CResItemInfo resItemInfo = SingletonGO<TableMGR>.Instance.GetResItemInfoByResIdx(challengeStageInfoByChallengeKindIdx.Reward[3]);
            CItemNewInfo lastItemNewInfo = SingletonGO<TableMGR>.Instance.GetItemNewInfoByIdx(challengeStageInfoByChallengeKindIdx.Reward[6]);
            CResItemInfo lastResItemInfo = SingletonGO<TableMGR>.Instance.GetResItemInfoByResIdx(challengeStageInfoByChallengeKindIdx.Reward[6]);
            // A slot is filled only when both the item entry and the resource entry exist.
            // Otherwise it keeps its previous icon and text.
            if ((itemNewInfoByIdx != null) && (resItemInfoByResIdx != null))
            {
                this.m_AlwaysFirstIcon[0].mainTexture = ComUtils.AssetBundles.GetItemIcon<Texture>(resItemInfoByResIdx);
                this.m_AlwaysFirstIconName[0].text = SingletonGO<StrMGR>.Instance.GetString(itemNewInfoByIdx.NameStrIdx);
                // The count gets a leading " x". Example: Reward[2] = 5 shows " x5".
                this.m_AlwaysFirstIconCnt[0].text = " x" + challengeStageInfoByChallengeKindIdx.Reward[2].ToString();
            }
            if ((itemNewInfo != null) && (resItemInfo != null))
            {
                this.m_AlwaysFirstIcon[1].mainTexture = ComUtils.AssetBundles.GetItemIcon<Texture>(resItemInfo);
                this.m_AlwaysFirstIconName[1].text = SingletonGO<StrMGR>.Instance.GetString(itemNewInfo.NameStrIdx);
                this.m_AlwaysFirstIconCnt[1].text = " x" + challengeStageInfoByChallengeKindIdx.Reward[5].ToString();
            }
            if ((lastItemNewInfo != null) && (lastResItemInfo != null))
            {
                this.m_AlwaysFirstIcon[2].mainTexture = ComUtils.AssetBundles.GetItemIcon<Texture>(lastResItemInfo);
                this.m_AlwaysFirstIconName[2].text = SingletonGO<StrMGR>.Instance.GetString(lastItemNewInfo.NameStrIdx);
                this.m_AlwaysFirstIconCnt[2].text = " x" + challengeStageInfoByChallengeKindIdx.Reward[8].ToString();
            }
            // DelayEffect starts its effect at this layout's price icon.
            this.m_EffectTrans = this.m_AlwaysPriceIcon.transform;
            // The stage row for win count 0 supplies the default rewards. Name and count share one
            // label, for example "name x2".
            CChallengeStageInfo defaultStageInfo = SingletonGO<TableMGR>.Instance.GetChallengeStageInfoByChallengeKindIdx(this.m_recInfo.ChallengeKindIdx, 0);
            CItemNewInfo defaultItem0 = SingletonGO<TableMGR>.Instance.GetItemNewInfoByIdx(defaultStageInfo.Reward[0]);
            CResItemInfo defaultRes0 = SingletonGO<TableMGR>.Instance.GetResItemInfoByResIdx(defaultStageInfo.Reward[0]);
            CItemNewInfo defaultItem1 = SingletonGO<TableMGR>.Instance.GetItemNewInfoByIdx(defaultStageInfo.Reward[3]);
            CResItemInfo defaultRes1 = SingletonGO<TableMGR>.Instance.GetResItemInfoByResIdx(defaultStageInfo.Reward[3]);
            CItemNewInfo defaultItem2 = SingletonGO<TableMGR>.Instance.GetItemNewInfoByIdx(defaultStageInfo.Reward[6]);
            CResItemInfo defaultRes2 = SingletonGO<TableMGR>.Instance.GetResItemInfoByResIdx(defaultStageInfo.Reward[6]);
            if ((defaultItem0 != null) && (defaultRes0 != null))
            {
                this.m_AlwaysDefaultIcon[0].mainTexture = ComUtils.AssetBundles.GetItemIcon<Texture>(defaultRes0);
                this.m_AlwaysDefaultIconName[0].text = SingletonGO<StrMGR>.Instance.GetString(defaultItem0.NameStrIdx) + " x" + defaultStageInfo.Reward[2].ToString();
            }
            if ((defaultItem1 != null) && (defaultRes1 != null))
            {
                this.m_AlwaysDefaultIcon[1].mainTexture = ComUtils.AssetBundles.GetItemIcon<Texture>(defaultRes1);
                this.m_AlwaysDefaultIconName[1].text = SingletonGO<StrMGR>.Instance.GetString(defaultItem1.NameStrIdx) + " x" + defaultStageInfo.Reward[5].ToString();
            }
            if ((defaultItem2 != null) && (defaultRes2 != null))
            {
                this.m_AlwaysDefaultIcon[2].mainTexture = ComUtils.AssetBundles.GetItemIcon<Texture>(defaultRes2);
                this.m_AlwaysDefaultIconName[2].text = SingletonGO<StrMGR>.Instance.GetString(defaultItem2.NameStrIdx) + " x" + defaultStageInfo.Reward[8].ToString();
            }
            // Shown only after every label and icon is set.
            this.m_Always.SetActive(true);
        }

        /// <summary>
        /// Same steps as SetAlways but on the limited-time widgets. It also fills the extra
        /// win-reward rows before showing the root.
        /// </summary>
        private void SetLimitTime()
        {
            CChallengeKindInfo kindInfo = SingletonGO<TableMGR>.Instance.ChallengeKindInfoData.FindFromChallengeKindIndex(this.m_recInfo.ChallengeKindIdx);
            this.m_Title.text = SingletonGO<StrMGR>.Instance.GetString(kindInfo.ChallengeNameStr);
            this.m_Desc.text = SingletonGO<StrMGR>.Instance.GetString(kindInfo.ChallengeDescStr);
            this.m_Enter.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 0x11b);
            CResItemInfo resItemInfoByResIdx = SingletonGO<TableMGR>.Instance.GetResItemInfoByResIdx(this.m_recInfo.UseItem.ItemIdx);
            if (this.m_OpenTime > 0)
            {
                this.m_EnterButtonColl.enabled = false;
                this.m_DisableButton.SetActive(true);
                this.m_DisableLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 0x24f);
                this.m_DisableLabel.gameObject.SetActive(true);
                this.m_PriceIcon.gameObject.SetActive(false);
                this.m_Enter.gameObject.SetActive(false);
            }
            else
            {
                this.m_EnterButtonColl.enabled = true;
                this.m_DisableButton.SetActive(false);
                this.m_DisableLabel.gameObject.SetActive(false);
                this.m_PriceIcon.gameObject.SetActive(true);
                this.m_Enter.gameObject.SetActive(true);
                if (this.m_recInfo.FreeCount <= 0)
                {
                    this.m_Price.text = this.m_recInfo.UseItem.ItemCount.ToString();
                }
                else
                {
                    this.m_Price.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 0x24e);
                }
            }
            string name = string.Empty;
            if (this.m_recInfo.UseItem.ItemIdx == 0x186a2)
            {
                name = "icon_gold";
            }
            else if (this.m_recInfo.UseItem.ItemIdx == 0x186a1)
            {
                name = "icon_gem";
            }
            // Points the DelayEffect start at this layout's price icon, not the always-open one.
            this.m_EffectTrans = this.m_PriceIcon.transform;
            this.m_PriceIcon.spriteName = name;
            // Uses the same reward layout as SetAlways: item indices at 0, 3 and 6, counts at 2, 5
            // and 8.
            CChallengeStageInfo challengeStageInfoByChallengeKindIdx = SingletonGO<TableMGR>.Instance.GetChallengeStageInfoByChallengeKindIdx(this.m_recInfo.ChallengeKindIdx, this.m_recInfo.MaxWinCount);
            CItemNewInfo itemNewInfoByIdx = SingletonGO<TableMGR>.Instance.GetItemNewInfoByIdx(challengeStageInfoByChallengeKindIdx.Reward[0]);
            CResItemInfo firstResItemInfo = SingletonGO<TableMGR>.Instance.GetResItemInfoByResIdx(challengeStageInfoByChallengeKindIdx.Reward[0]);
            CItemNewInfo itemNewInfo = SingletonGO<TableMGR>.Instance.GetItemNewInfoByIdx(challengeStageInfoByChallengeKindIdx.Reward[3]);
            CResItemInfo resItemInfo = SingletonGO<TableMGR>.Instance.GetResItemInfoByResIdx(challengeStageInfoByChallengeKindIdx.Reward[3]);
            CItemNewInfo lastItemNewInfo = SingletonGO<TableMGR>.Instance.GetItemNewInfoByIdx(challengeStageInfoByChallengeKindIdx.Reward[6]);
            CResItemInfo lastResItemInfo = SingletonGO<TableMGR>.Instance.GetResItemInfoByResIdx(challengeStageInfoByChallengeKindIdx.Reward[6]);
            // A slot is left unchanged unless both the item entry and the resource entry are
            // found.
            if ((itemNewInfoByIdx != null) && (firstResItemInfo != null))
            {
                this.m_FirstIcon[0].mainTexture = ComUtils.AssetBundles.GetItemIcon<Texture>(firstResItemInfo);
                this.m_FirstIconName[0].text = SingletonGO<StrMGR>.Instance.GetString(itemNewInfoByIdx.NameStrIdx);
                this.m_FirstIconCnt[0].text = " x" + challengeStageInfoByChallengeKindIdx.Reward[2].ToString();
            }
            if ((itemNewInfo != null) && (resItemInfo != null))
            {
                this.m_FirstIcon[1].mainTexture = ComUtils.AssetBundles.GetItemIcon<Texture>(resItemInfo);
                this.m_FirstIconName[1].text = SingletonGO<StrMGR>.Instance.GetString(itemNewInfo.NameStrIdx);
                this.m_FirstIconCnt[1].text = " x" + challengeStageInfoByChallengeKindIdx.Reward[5].ToString();
            }
            if ((lastItemNewInfo != null) && (lastResItemInfo != null))
            {
                this.m_FirstIcon[2].mainTexture = ComUtils.AssetBundles.GetItemIcon<Texture>(lastResItemInfo);
                this.m_FirstIconName[2].text = SingletonGO<StrMGR>.Instance.GetString(lastItemNewInfo.NameStrIdx);
                this.m_FirstIconCnt[2].text = " x" + challengeStageInfoByChallengeKindIdx.Reward[8].ToString();
            }
            // The stage row for win count 0 gives the default rewards, with name and count in one
            // label.
            CChallengeStageInfo defaultStageInfo = SingletonGO<TableMGR>.Instance.GetChallengeStageInfoByChallengeKindIdx(this.m_recInfo.ChallengeKindIdx, 0);
            CItemNewInfo defaultItem0 = SingletonGO<TableMGR>.Instance.GetItemNewInfoByIdx(defaultStageInfo.Reward[0]);
            CResItemInfo defaultRes0 = SingletonGO<TableMGR>.Instance.GetResItemInfoByResIdx(defaultStageInfo.Reward[0]);
            CItemNewInfo defaultItem1 = SingletonGO<TableMGR>.Instance.GetItemNewInfoByIdx(defaultStageInfo.Reward[3]);
            CResItemInfo defaultRes1 = SingletonGO<TableMGR>.Instance.GetResItemInfoByResIdx(defaultStageInfo.Reward[3]);
            CItemNewInfo defaultItem2 = SingletonGO<TableMGR>.Instance.GetItemNewInfoByIdx(defaultStageInfo.Reward[6]);
            CResItemInfo defaultRes2 = SingletonGO<TableMGR>.Instance.GetResItemInfoByResIdx(defaultStageInfo.Reward[6]);
            if ((defaultItem0 != null) && (defaultRes0 != null))
            {
                this.m_DefaultIcon[0].mainTexture = ComUtils.AssetBundles.GetItemIcon<Texture>(defaultRes0);
                this.m_DefaultIconName[0].text = SingletonGO<StrMGR>.Instance.GetString(defaultItem0.NameStrIdx) + " x" + defaultStageInfo.Reward[2].ToString();
            }
            if ((defaultItem1 != null) && (defaultRes1 != null))
            {
                this.m_DefaultIcon[1].mainTexture = ComUtils.AssetBundles.GetItemIcon<Texture>(defaultRes1);
                this.m_DefaultIconName[1].text = SingletonGO<StrMGR>.Instance.GetString(defaultItem1.NameStrIdx) + " x" + defaultStageInfo.Reward[5].ToString();
            }
            if ((defaultItem2 != null) && (defaultRes2 != null))
            {
                this.m_DefaultIcon[2].mainTexture = ComUtils.AssetBundles.GetItemIcon<Texture>(defaultRes2);
                this.m_DefaultIconName[2].text = SingletonGO<StrMGR>.Instance.GetString(defaultItem2.NameStrIdx) + " x" + defaultStageInfo.Reward[8].ToString();
            }
            // Entries whose WinRewardItemIdx is -1 are dropped, and the rest fill the rows in
            // table order. Example: 5 entries, 2 of them -1, and 4 rows. Rows 0 to 2 are shown and
            // row 3 is hidden.
            List<CChallengeStageInfo> challengeWinRewardInfoByChallengeKindIdx = SingletonGO<TableMGR>.Instance.GetChallengeWinRewardInfoByChallengeKindIdx(this.m_recInfo.ChallengeKindIdx);
            challengeWinRewardInfoByChallengeKindIdx.RemoveAll(delegate (CChallengeStageInfo item)
            {
                return item.WinRewardItemIdx == -1;
            });
            for (int i = 0; i < this.m_AddObj.Count; i++)
            {
                if (i < challengeWinRewardInfoByChallengeKindIdx.Count)
                {
                    this.m_AddObj[i].SetActive(true);
                    int winRewardItemIdx = challengeWinRewardInfoByChallengeKindIdx[i].WinRewardItemIdx;
                    int windRewardItemType = challengeWinRewardInfoByChallengeKindIdx[i].WindRewardItemType;
                    int winRewardItemCount = challengeWinRewardInfoByChallengeKindIdx[i].WinRewardItemCount;
                    int winCount = challengeWinRewardInfoByChallengeKindIdx[i].WinCount;
                    CItemNewInfo addItemInfo = SingletonGO<TableMGR>.Instance.GetItemNewInfoByIdx(winRewardItemIdx);
                    CResItemInfo itemInfo = SingletonGO<TableMGR>.Instance.GetResItemInfoByResIdx(winRewardItemIdx);
                    // The row is activated even when the item entry is missing. In that case its
                    // icon, name and win count keep their previous contents.
                    if (addItemInfo != null)
                    {
                        this.m_AddIcon[i].mainTexture = ComUtils.AssetBundles.GetItemIcon<Texture>(itemInfo);
                        // The name label carries the reward count, for example "name x3". The
                        // separate label holds the win count needed.
                        this.m_AddIconName[i].text = SingletonGO<StrMGR>.Instance.GetString(addItemInfo.NameStrIdx) + " x" + winRewardItemCount.ToString();
                        this.m_AddWinCount[i].text = winCount.ToString();
                    }
                }
                else
                {
                    this.m_AddObj[i].SetActive(false);
                }
            }
            // Shown only after every row is set.
            this.m_LimitTime.SetActive(true);
        }

        /// <summary>
        /// Uses the same offset as the shop prompt path: the top menu sits two depth units below
        /// this popup's panel once the popup starts.
        /// </summary>
        private void Start()
        {
            LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(base.RootView.GetComponent<UIPanel>().depth - 2);
        }
    }
}
