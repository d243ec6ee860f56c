/*
 * Shows one event banner entry and handles clicks on it. SetItemDisplay first hides every optional
 * widget, then picks one of three modes from the event data: a dated web event with a link, a
 * check-in event marked by CloseDate "-99", or a plain entry that only shows TypeObject. The link,
 * event index and type it stores drive OnClickObj. On a device, OnClickObj records the click once
 * per event in the user's click lists, saves them to player prefs and opens the link in a web
 * view. With no link and TypeObject hidden, it opens the attendance panel instead. For a dated
 * event, wearSprite stays visible until a click record matching the event's index and type exists.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using dalmeTra.BlueMarbleM.Client;

/// <summary>
/// User interface event display info.
/// </summary>
public sealed class UIEventDisplayInfo : UIItemDisplayInfo
{
    /// <summary>
    /// Shown only when fewer than two whole days remain.
    /// </summary>
    public UILabel CloseLeftTimeLabel;
    /// <summary>
    /// The get alert object.
    /// </summary>
    public GameObject GetAlertObj;
    public UISprite CheckIn;

    /// <summary>
    /// Set by SetItemDisplay for dated events and read by OnClickObj. Index and type together
    /// identify the event in the click lists.
    /// </summary>
    private int EventIdx = 0;
    private string LinkURL = string.Empty;
    private string EventType = string.Empty;

    public void SetItemDisplay(WebResponseWebEventList.WebEventListData eventData, System.DateTime currentDate)
    {
        // Every optional widget is hidden first, so a reused entry shows only what the current
        // mode turns back on.
        GetAlertObj.gameObject.SetActive(false);

        CloseLeftTimeLabel.gameObject.SetActive(false);
        TypeObject.SetActive(false);
        CheckIn.gameObject.SetActive(false);

        iconTexture.gameObject.SetActive(false);
        wearSprite.gameObject.SetActive(false);
        LimitLabel.gameObject.SetActive(false);

        if (eventData.OpenDate != null)
        {
            LimitLabel.gameObject.SetActive(true);
            wearSprite.gameObject.SetActive(true);
            iconTexture.gameObject.SetActive(true);

            // The server address and the event Url are joined with no separator between them.
            LinkURL = string.Format("{0}{1}", AppSettings.Instance.ConnectionAddress, eventData.Url);
            EventIdx = eventData.EvtIdx;
            EventType = eventData.EvtType;

            // Both strings must match the pattern exactly or ParseExact throws. The null provider
            // means the current culture's format information is used.
            System.DateTime startevent = System.DateTime.ParseExact(eventData.OpenDate, "yyyy-MM-dd HH:mm:ss", null);
            System.DateTime endevent = System.DateTime.ParseExact(eventData.CloseDate, "yyyy-MM-dd HH:mm:ss", null);

            // TimeSpan.Days truncates the remaining time: 1 day 20 hours left gives 1, and 0 days
            // 7 hours gives 0.
            TimeSpan leftTime = endevent.Subtract(currentDate);
            int remainTimeDay = leftTime.Days;
            string dayStr = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 39);
            LimitLabel.text = string.Format("{0} : {1}{2}~{3}{4}",
                                            SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 132),
                                            string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 131), startevent.Month), string.Format(dayStr, startevent.Day),
                                            string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 131), endevent.Month), string.Format(dayStr, endevent.Day));

            // Under two days the close warning appears. With 0 whole days it shows the hours
            // component (7 in the example above); with 1 day it shows the day count.
            if (remainTimeDay < 2)
            {
                CloseLeftTimeLabel.gameObject.SetActive(true);
                if (remainTimeDay < 1)
                {
                    CloseLeftTimeLabel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 408), string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 40), leftTime.Hours));
                }
                else
                {
                    CloseLeftTimeLabel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 408), string.Format(dayStr, remainTimeDay));
                }
            }

            if (eventData.RewardAble == 1)
            {
                GetAlertObj.gameObject.SetActive(true);
            }

            if (!string.IsNullOrEmpty(eventData.BannerImg))
            {
                string localPath = ComUtils.GetTempFullPath(eventData.BannerImg, eventData.BannerImg);
                SingletonGO<NetworkMGR>.Instance.DownloadTexture(eventData.BannerImg, localPath, iconTexture);
            }

            // EvtIdxList and EvtTypeList are parallel lists. An event counts as clicked only when
            // both the index and the type at the same position match.
            for (int i = 0; i < SingletonGO<UserAccount>.Instance.UserEventClick.EvtIdxList.Count; ++i)
            {
                if (SingletonGO<UserAccount>.Instance.UserEventClick.EvtIdxList[i] == EventIdx &&
                    SingletonGO<UserAccount>.Instance.UserEventClick.EvtTypeList[i] == EventType)
                {
                    wearSprite.gameObject.SetActive(false);
                    break;
                }
            }
        }
        else if (eventData.CloseDate == "-99")
        {
            LinkURL = string.Empty;

            LimitLabel.gameObject.SetActive(true);
            CheckIn.gameObject.SetActive(true);

            string checkInStr = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 146);
            LimitLabel.text = string.Format("{0} : {1}", SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 132), checkInStr);
        }
        else
        {
            TypeObject.SetActive(true);
        }
    }

	/// <summary>
	/// Ons the click gold event.
	/// </summary>
	public void OnClickGoldEvent()
	{
		// Clearing the link makes OnClickObj skip the web path and take the attendance branch,
		// provided TypeObject is hidden.
		LinkURL = string.Empty;
        EventIdx = 0;
        EventType = string.Empty;
		OnClickObj();
	}

	/// <summary>
	/// Ons the click object.
	/// </summary>
	public void OnClickObj()
	{
		if (!string.IsNullOrEmpty(LinkURL))
		{
			// In the editor the link opens through Application.OpenURL and no click is recorded.
			if (Application.isEditor)
			{
				Application.OpenURL(LinkURL);
			}
			else
			{
                bool IsClick = true;
                
                for (int i = 0; i < SingletonGO<UserAccount>.Instance.UserEventClick.EvtIdxList.Count; ++i)
                {
                    if (SingletonGO<UserAccount>.Instance.UserEventClick.EvtIdxList[i] == EventIdx &&
                        SingletonGO<UserAccount>.Instance.UserEventClick.EvtTypeList[i] == EventType)
                    {
                        IsClick = false;
                        break;
                    }
                }

                // Each event is recorded at most once. Both lists receive their item together so
                // their positions stay aligned.
                if (IsClick)
                {
                    SingletonGO<UserAccount>.Instance.UserEventClick.EvtIdxList.Add(EventIdx);
                    SingletonGO<UserAccount>.Instance.UserEventClick.EvtTypeList.Add(EventType);

                    bool IsSave = false;
                    // Stored prefs hold one click record per user id. The current user's record is
                    // replaced in place, or appended when absent, and a new container is created
                    // if nothing was stored.
                    UserEventClickInfoPrefs InfoPref = ComUtils.LoadInfoPrefs<UserEventClickInfoPrefs>("UserEventClickInfoPrefs", true);
                    
                    if (InfoPref != null)
                    {
                        for (int i = 0; i < InfoPref.UserEventPrefsList.Count; ++i)
                        {
                            if (InfoPref.UserEventPrefsList[i].UserIdx == SingletonGO<UserAccount>.Instance.UserInfo.UserId)
                            {
                                InfoPref.UserEventPrefsList[i] = SingletonGO<UserAccount>.Instance.UserEventClick;
                                IsSave = true;
                                break;
                            }
                        }
                    }

                    if (!IsSave)
                    {
                        if (InfoPref == null)
                        {
                            InfoPref = new UserEventClickInfoPrefs();
                            InfoPref.UserEventPrefsList = new List<UserEventClickInfo>();
                        }

                        InfoPref.UserEventPrefsList.Add(SingletonGO<UserAccount>.Instance.UserEventClick);
                    }
                    ComUtils.SavePlayerPrefs("UserEventClickInfoPrefs", InfoPref, true);
                }
                // The web view opens on every device click, whether or not it was just recorded.
                // The alert and the marker are hidden afterwards.
                ComUtils.ShowWebView(LinkURL, false);

                GetAlertObj.gameObject.SetActive(false);
                wearSprite.gameObject.SetActive(false);
			}
		}
		else if (!TypeObject.activeSelf) // 체크인 이벤트
		{
			// Reached with an empty link while TypeObject is hidden, which covers the check-in
			// mode and OnClickGoldEvent. Entries in the plain mode do nothing on click.
			SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(Global.AssetBundlePathes.Ui_Prefab_Lobby, "panel(lobby_ui_Attence)", GameCommon.m_UiCenter, null, null, null, false);
		}
	}
}
