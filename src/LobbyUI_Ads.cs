/*
 * Drives a lobby button that plays a rewarded video ad and then locks itself behind a countdown.
 * On Start, unless the build's market is one of two listed kinds, it fetches the ad list, and
 * AdsListsCallBack either enables the button or disables it with the remaining seconds. A click
 * runs AdsStart, then Wait (readiness polling), then AdsShow, then AdsReward. Each server
 * round-trip sets UICamera.ignoreAllEvents and clears IsAPIDone, and its callback restores both.
 * The countdown coroutine runs on the shared CoroutineManager rather than on this component, so
 * its handle is stopped by hand on destroy and before every restart.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public sealed class LobbyUI_Ads : MonoBehaviour
{
    public BoxCollider ClickCol;
    public UILabel LeftTimeLabel;
    public UISprite AdsSprite;
    [HideInInspector]
    public bool IsAPIDone = false;

    /// <summary>
    /// Key returned by AdsStart and sent back with AdsReward, tying the reward claim to that ad
    /// start.
    /// </summary>
    private int AdsKey = 0;
    /// <summary>
    /// Replaced by UnityAdsManager's GameId in Start when the API is not skipped; used as the
    /// request parameter and as the ID matched against reward table rows.
    /// </summary>
    private string AdsCode = "2633223";
    private List<ads> AdsInfoList = null;
    /// <summary>
    /// Seconds until the ad can be watched again; SetDisplayLeftTime decrements it each second and
    /// SetDisableAdsButton also uses it as the Invoke delay.
    /// </summary>
    private int LeftTime = 0;

    /// <summary>
    /// Handle from the shared CoroutineManager, so only StopCoroutine on that manager can end it.
    /// </summary>
    private Coroutine LeftTimeCoroutine = null;

    void Start()
    {
        bool bSkipApi = false;

        if (dalmeTra.BlueMarbleM.Client.AppSettings.Instance.currentBuildSettings.market == dalmeTra.BlueMarbleM.Client.AppSettings.eMarketKind.OneStore ||
            dalmeTra.BlueMarbleM.Client.AppSettings.Instance.currentBuildSettings.market == dalmeTra.BlueMarbleM.Client.AppSettings.eMarketKind.FacebookGameRoom)
        {
            bSkipApi = true;
        }

        if (!bSkipApi)
        {
            // Alpha 0 hides the sprite until the list arrives; only a successful AdsListsCallBack
            // sets full alpha.
            AdsSprite.color = new Color32(255, 255, 255, 0);
            AdsCode = UnityAdsManager.Instance.GameId;
            // Blocks all UI input until AdsListsCallBack unblocks it.
            UICamera.ignoreAllEvents = true;
            IsAPIDone = false;
            WebRequest.AdsLists(AdsListsCallBack);
        }
    }

    void OnDestroy()
    {
        if (LeftTimeCoroutine != null)
        {
            // The countdown runs on another object, so destroying this one would not stop it
            // without this call.
            UnityHelper.CoroutineManager.Instance.StopCoroutine(LeftTimeCoroutine);
        }
    }

    public void OnClickAds()
    {
        if (Application.isEditor)
        {
            SingletonGO<ViewControllerMGR>.Instance.ShowToast("에디터 모드에서는 지원하지 않습니다.", 0);
            return;
        }
        UICamera.ignoreAllEvents = true;
        IsAPIDone = false;
        WebRequest.AdsStart(AdsCode, AdsStartCallBack);
    }

    /// <summary>
    /// AdsListsCallBack: runs on the list response and decides whether the button is shown enabled
    /// or locked.
    /// </summary>
    private void AdsListsCallBack(WebResponse.ResponseData response)
    {
        if (response.Success == true)
        {
            AdsSprite.spriteName = "img_shop_ad_video";
            AdsSprite.color = new Color32(255, 255, 255, 255);
            var tdata = WebResponseAdsList.Create(response);
            AdsInfoList = tdata.ads.current;
            if (AdsInfoList.Count > 0)
            {
                // An entry with no table row shows the button using the row found by AdsCode and
                // the scan continues. The first entry whose row ID equals AdsCode decides the
                // state and ends the loop. Rows with another ID are skipped. Example: an unknown
                // AdIdx first, then a matching one with RemindTime 300, shows the button and then
                // locks it for 300 seconds.
                for (int i = 0; i < AdsInfoList.Count; ++i)
                {
                    var tADRewardInfo = SingletonGO<TableMGR>.Instance.ADRewardData.FindFromIdx(AdsInfoList[i].AdIdx);
                    if (tADRewardInfo == null)
                    {
                        tADRewardInfo = SingletonGO<TableMGR>.Instance.ADRewardData.FindFromId(AdsCode);
                        SetDisplayAdsButton(tADRewardInfo);
                    }
                    else if (tADRewardInfo.ID == AdsCode)
                    {

                        if (AdsInfoList[i].RemindTime == -1)//미동영상 시청 상황에서는 -1이 내려옴
                        {
                            SetDisplayAdsButton(tADRewardInfo);
                        }
                        else
                        {
                            LeftTime = AdsInfoList[i].RemindTime;
                            SetDisableAdsButton();
                        }
                        break;
                    }
                }
            }
            else
            {
                // An empty list means no ad is on record, so the button is shown enabled.
                ADRewardData.ADRewardInfo tADRewardInfo = SingletonGO<TableMGR>.Instance.ADRewardData.FindFromId(AdsCode);
                SetDisplayAdsButton(tADRewardInfo);
            }
        }
        // Runs on failure too, so input is unblocked even when the request fails.
        UICamera.ignoreAllEvents = false;
        IsAPIDone = true;
    }

    private void SetDisplayAdsButton(ADRewardData.ADRewardInfo ADRewardInfo)
    {
        ClickCol.enabled = true;
        LeftTimeLabel.gameObject.SetActive(false);
        AdsSprite.color = Color.white;
        if (ADRewardInfo != null)
        {
            // Picks between the two sprites by whether the reward idx equals 100001.
            AdsSprite.spriteName = (ADRewardInfo.ADRewardIdx == 100001) ? "img_shop_ad_video" : "img_shop_ad_video2";
        }
    }

    private void SetDisableAdsButton()
    {
        ClickCol.enabled = false;
        LeftTimeLabel.gameObject.SetActive(true);
        AdsSprite.color = Color.gray;
        if (LeftTimeCoroutine != null)
        {
            UnityHelper.CoroutineManager.Instance.StopCoroutine(LeftTimeCoroutine);
        }
        // Stopping the old handle first keeps a single coroutine writing the label.
        LeftTimeCoroutine = UnityHelper.CoroutineManager.Instance.StartCoroutine(SetDisplayLeftTime());
        // The refetch timer is separate from the label coroutine. With LeftTime 90, the label
        // counts down from 90 and OnTimePass runs after 90 seconds.
        Invoke("OnTimePass", LeftTime);
    }

    private IEnumerator SetDisplayLeftTime()
    {
        while (LeftTime > 0)
        {
            // The coroutine lives on another object, so the label may already be destroyed.
            if (LeftTimeLabel != null)
            {
                LeftTimeLabel.text = ComUtils.GetFormatTime(LeftTime);
            }
            yield return new WaitForSeconds(1.0f);
            LeftTime--;
        }
    }

    private void OnTimePass()
    {
        if (LeftTimeCoroutine != null)
        {
            UnityHelper.CoroutineManager.Instance.StopCoroutine(LeftTimeCoroutine);
        }
        // Cleared so OnDestroy does not stop a finished handle.
        LeftTimeCoroutine = null;

        UICamera.ignoreAllEvents = true;
        IsAPIDone = false;
        // Refetching lets the server's RemindTime decide whether the button unlocks.
        WebRequest.AdsLists(AdsListsCallBack);
    }

    private void AdsStartCallBack(WebResponse.ResponseData response)
    {
        // Input is unblocked here, but on success IsAPIDone stays false until AdsShow or
        // AdsRewardCallBack finishes.
        UICamera.ignoreAllEvents = false;

        if (response.Success == true)
        {
            var tdata = WebResponseAdsStart.Create(response);
            AdsKey = tdata.AdKey;
            SingletonGO<ViewControllerMGR>.Instance.ShowRequestIndicator(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 129));
            // Unlike the countdown, Wait runs on this component's own coroutines.
            StartCoroutine(Wait());
        }
        else
        {
            IsAPIDone = true;
        }        
    }

    private IEnumerator Wait()
    {
        // Readiness is checked at most twice: immediately, then showing after a one-second pause,
        // or again after three seconds, falling back to a toast.
        if (UnityAdsManager.Instance.IsReady() == true)
        {
            yield return new WaitForSeconds(1.0f);
            SingletonGO<ViewControllerMGR>.Instance.StopRequestIndicator();
            UnityAdsManager.Instance.Show(AdsShow);
        }
        else
        {
            yield return new WaitForSeconds(3.0f);
            if (UnityAdsManager.Instance.IsReady() == true)
            {
                SingletonGO<ViewControllerMGR>.Instance.StopRequestIndicator();
                UnityAdsManager.Instance.Show(AdsShow);
            }
            else
            {
                SingletonGO<ViewControllerMGR>.Instance.StopRequestIndicator();
                SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 130));
            }
        }
    }

    private void AdsShow(UnityAdsManager.ShowResult showResult)
    {
        // Only a finished view claims the reward; every other result just restores input.
        switch (showResult)
        {
            case UnityAdsManager.ShowResult.Finished:
                {
                    UICamera.ignoreAllEvents = true;
                    IsAPIDone = false;
                    WebRequest.AdsReward(AdsCode, AdsKey, AdsRewardCallBack);
                    return;
                }
        }

        UICamera.ignoreAllEvents = false;
        IsAPIDone = true;
    }

    private void AdsRewardCallBack(WebResponse.ResponseData response)
    {
        if (response.Success == true)
        {
            var tdata = WebResponseAdsReward.Create(response);
            var tUpdateds = tdata.ads.updated;
            // AdsRewardCallBack: merges the updated entries into the cache. Each one whose AdIdx
            // matches a cached entry replaces it and restarts the countdown with its RemindTime.
            // If none match, they are appended and the countdown uses the entry whose AdIdx equals
            // the AdsCode table row's idx.
            if (AdsInfoList != null && AdsInfoList.Count > 0)
            {
                var tfind = false;
                for (int i = 0; i < tUpdateds.Count; ++i)
                {
                    for (int j = 0; j < AdsInfoList.Count; ++j)
                    {
                        if (tUpdateds[i].AdIdx == AdsInfoList[j].AdIdx)
                        {
                            tfind = true;
                            AdsInfoList[j] = tUpdateds[i];
                            LeftTime = AdsInfoList[j].RemindTime;
                            SetDisableAdsButton();
                            break;
                        }
                    }
                }
                if (!tfind)
                {
                    AdsInfoList.AddRange(tUpdateds);
                    ADRewardData.ADRewardInfo tADRewardInfo = SingletonGO<TableMGR>.Instance.ADRewardData.FindFromId(AdsCode);
                    for (int j = 0; j < AdsInfoList.Count; ++j)
                    {
                        if (AdsInfoList[j].AdIdx == tADRewardInfo.idx)
                        {
                            LeftTime = AdsInfoList[j].RemindTime;
                            SetDisableAdsButton();
                            break;
                        }
                    }
                }
            }
            else
            {
                // With no cached list, the updated entries become the cache.
                AdsInfoList = tUpdateds;
                ADRewardData.ADRewardInfo tADRewardInfo = SingletonGO<TableMGR>.Instance.ADRewardData.FindFromId(AdsCode);
                for (int j = 0; j < AdsInfoList.Count; ++j)
                {
                    if (AdsInfoList[j].AdIdx == tADRewardInfo.idx)
                    {
                        LeftTime = AdsInfoList[j].RemindTime;
                        SetDisableAdsButton();
                        break;
                    }
                }
            }

            var tItemNewInfo = SingletonGO<TableMGR>.Instance.GetItemNewInfoByIdx(tdata.rewards[0].ItemIdx);
            // The toast text depends on whether more than one reward was granted.
            if (tdata.rewards.Count > 1)
            {
                string tstr = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 359);
                SingletonGO<ViewControllerMGR>.Instance.ShowToast(tstr);
            }
            else
            {
                string tstr = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 580);
                SingletonGO<ViewControllerMGR>.Instance.ShowToast(tstr);
            }
        }
        // Runs on failure too, so the UI never stays blocked after the reward request.
        UICamera.ignoreAllEvents = false;
        IsAPIDone = true;
    }
}
