/*
 * Popup that offers to retry a challenge for a price. Init fills the win-count texts, the reward
 * icons for the maximum win count and the price. OnClickRetry checks the player's Gold or Seed
 * against that price. It either offers the gold shop or sends the retry request while input and
 * the back key are locked. RetryResponse unlocks input, passes the updated challenge to the
 * caller's callback, refreshes the top menu and closes the popup.
 */
using UnityEngine;
using System;
using static dalmeTra.BlueMarbleM.Client.Global;

public sealed class UI_ChallegeRetryPopup : ViewController
{
    [Serializable]
    public class ItemDisplay
    {
        public UITexture Icon;
        public UILabel Name;
    }

    public UILabel PriceLabel;
    public UISprite PriceSprite;

    public ItemDisplay[] ItemDisplayArray;

    public UILabel DescLabel;
    public UILabel DescRewardLabel;

    /// <summary>
    /// Kept for the success toast in RetryResponse.
    /// </summary>
    private int CurWinCount;
    /// <summary>
    /// Price of a retry. When it is null, OnClickRetry does nothing.
    /// </summary>
    private Item RetryData;

    /// <summary>
    /// Called on success with the first updated challenge and false.
    /// </summary>
    private UnityEngine.Events.UnityAction<WebResponseChallengeList.ChallengeData.ChallengeInfo, bool> UnityActionMethod;
    
    public void Init(int idx, int curwincount, int maxwincount, Item retrydata, UnityEngine.Events.UnityAction<WebResponseChallengeList.ChallengeData.ChallengeInfo, bool> unityAction)
    {
        AllowBackKey = true;
        UICamera.ignoreAllEvents = false;

        UnityActionMethod = unityAction;

        RetryData = retrydata;
        CurWinCount = curwincount;

        DescLabel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 287), curwincount);
        DescRewardLabel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 288), maxwincount);

        // Rewards are looked up for the maximum win count, so the popup shows what full completion
        // gives. ForChallenegeInfo must not be null.
        CChallengeStageInfo ForChallenegeInfo = SingletonGO<TableMGR>.Instance.GetChallengeStageInfoByChallengeKindIdx(idx, maxwincount);

        // Reward stores three ints per item. Slot i reads the item index at i*3 and the count at
        // i*3+2; for i = 1 these are Reward[3] and Reward[5]. Reward needs at least 3 *
        // ItemDisplayArray.Length entries.
        for(int i = 0; i < ItemDisplayArray.Length; i++)
        {
            int index = i * 3;

            CItemNewInfo ItemNewInfo = SingletonGO<TableMGR>.Instance.GetItemNewInfoByIdx(ForChallenegeInfo.Reward[index]);
            CResItemInfo ResItemInfo = SingletonGO<TableMGR>.Instance.GetResItemInfoByResIdx(ForChallenegeInfo.Reward[index]);

            // A slot whose item or resource info is missing keeps its previous label and icon.
            if (ItemNewInfo != null && ResItemInfo != null)
            {
                ItemDisplayArray[i].Name.text = string.Format("{0}\nx{1}", SingletonGO<StrMGR>.Instance.GetString(ItemNewInfo.NameStrIdx), ForChallenegeInfo.Reward[index + 2].ToString());
                ItemDisplayArray[i].Icon.mainTexture = ComUtils.AssetBundles.GetItemIcon<UnityEngine.Texture>(ResItemInfo);
            }
        }

        if (retrydata != null)
        {
            ComUtils.GetItemDisplay<UISprite>(retrydata.ItemType, retrydata.ItemIdx, PriceSprite, null, null);
            PriceLabel.text = retrydata.ItemCount.ToString();
        }
    }

    protected override void BackButton()
    {
        if(AllowBackKey == true)
        {
            SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this);
        }
    }

    public void OnClickRetry()
    {
        int HasOfTotalCount = 0;

        if(RetryData == null)
        {
            return;
        }

        // Holdings are read as Gold for one item index and Seed for the other. Any other index
        // leaves them at 0, so the request is sent only when the price is 0 or less.
        if(RetryData.ItemIdx == 100002)
        {
			HasOfTotalCount = SingletonGO<UserAccount>.Instance.UserInfo.Gold;
        }
        else if(RetryData.ItemIdx == 100001)
        {
			HasOfTotalCount = SingletonGO<UserAccount>.Instance.UserInfo.Seed;
        }
		
        if(HasOfTotalCount < RetryData.ItemCount)
        {
            UI_CommonPopup.DelOk OkMethod = delegate
            {
				// Opens the gold shop and passes this popup's Intent along.
				SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(AssetBundlePathes.Ui_Prefab_Lobby, "panel(lobby_ui_shop_menu_Gold)", GameCommon.m_UiCenter, intent: this.Intent);
            };

            UI_CommonPopup.DelCancel CancelMethod = delegate
            {

            };

            SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut(string.Empty, SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 57), OkMethod, CancelMethod);
        }
        else
        {
            // Input and the back key stay locked until RetryResponse runs. This stops a second
            // retry or a close while the request is pending.
            AllowBackKey = false;
            UICamera.ignoreAllEvents = true;
            WebRequest.ChallengeRetry(RetryResponse);
        }
    }

    private void RetryResponse(WebResponse.ResponseData response)
    {
        // Unlocking happens before the success check, so a failed request also frees the popup,
        // which then stays open.
        AllowBackKey = true;
        UICamera.ignoreAllEvents = false;

        if (response.Success == true)
        {
            WebResponseChallengeList NewWebResponseChallengeInfo = WebResponseChallengeList.Create(response);

            if (UnityActionMethod != null)
            {
                UnityActionMethod(NewWebResponseChallengeInfo.challenges.updated[0], false);
            }

            LobbySceneController.Instance.m_LobbyUITopMenu.PerformanceGold();
            LobbySceneController.Instance.m_LobbyUITopMenu.PerformanceSeed();

            SingletonGO<ViewControllerMGR>.Instance.ShowToast(string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 291), CurWinCount), 0, ToastType.toast_default, 1.0f);

            // AllowBackKey was just set to true, so this call always removes the popup.
            BackButton();
        }
    }
}
