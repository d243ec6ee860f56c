/*
 * Shows an attendance event: a date range, one slot per reward day with its downloaded icon and
 * name, and a large slot for today's reward. CreateContents reads the days, dates and reward list
 * from the Intent and starts the background download. SetItem then fills each slot, and
 * SetItemType downloads the icons. Input and the back key stay locked until every icon callback
 * has run. While open, it takes the place of any registered tutorial view controller and hands
 * that controller back in DestroyContents.
 */
using static dalmeTra.BlueMarbleM.Client.Global;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class LobbyUI_Event_Attendance : ViewController
{
    public UIPanel RootPanel;
    /// <summary>
    /// Widgets for one reward slot; SetItem uses ItemList by reward index and treats its last entry
    /// as the large today slot.
    /// </summary>
    [System.Serializable] public class iteminfo
    {
        public UILabel DayLabel;
        public UITexture ItemIconTexture;
        public UILabel ItemNameLabel;
        public DOTweenAnimation Complete;
        public GameObject CompleteSprite;
        public GameObject CompleteIconSprite;
    }
    public List<iteminfo> ItemList;
    public UILabel EventDate;
    public UITexture TextureBG;

    int UserPeriod;
    int Period;
    string StartDate;
    string EndDate;
    List<WebResponseAttendanceEvent.EventItemInfo> EventItemInfoList;

    /// <summary>
    /// The grid slot whose Day equals UserPeriod; SetToday copies the large slot's icon and name
    /// into it.
    /// </summary>
    iteminfo TodayInfo;
    /// <summary>
    /// The tutorial view controller in place when this view opened, restored when it closes.
    /// </summary>
    ViewController TutorialView;
    /// <summary>
    /// Number of icon callbacks finished in the current SetItem pass, reset to zero at its start.
    /// </summary>
    int DownloadCnt;

    void Start()
    {
        // Swaps itself in as the tutorial view controller only when one is already set.
        if (ViewControllerMGR.TutorialViewController != null)
        {
            TutorialView = ViewControllerMGR.TutorialViewController;
            ViewControllerMGR.TutorialViewController = this;
        }

        LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(RootPanel.depth - 2);
    }

    public override void OnResume()
    {
        // Same depth rule as Start, applied again when this view comes back to the front.
        LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(RootPanel.depth - 2);
    }

    public override void CreateContents()
    {
        AllowBackKey = true;
        if (Intent != null)
        {
            if(Intent.ContainsKey("UserPeriod"))
            {
                UserPeriod = (int)Intent["UserPeriod"];
                Period = (int)Intent["Period"];
                StartDate = (string)Intent["Startdate"];
                EndDate = (string)Intent["Enddate"];
                // Read with as, so a value of another type gives null.
                EventItemInfoList = Intent["EventItemInfoList"] as List<WebResponseAttendanceEvent.EventItemInfo>;
                string Url = (string)Intent["bgUrl"];
                // The background image is fetched only when a URL is given, and a null texture
                // leaves the current one in place.
                if(!string.IsNullOrEmpty(Url))
                {
                    SingletonGO<NetworkMGR>.Instance.LoadTexture(Url, delegate (Texture2D texture)
                    {
                        if (texture == null) 
                        { 
                            Debug.Log("Null Texture");
                        }
                        else
                        {
                            TextureBG.mainTexture = texture;
                        }
                    });
                }
            }
        }

        SetUI();
        SetItem();
    }

    public override void DestroyContents()
    {
        // Hands the tutorial role back to the controller saved in Start.
        if(TutorialView != null)
        {
            ViewControllerMGR.TutorialViewController = TutorialView;
        }
       
        // Destroys the downloaded icon textures and clears each slot's reference when the view
        // closes.
        for (int i = 0; i < ItemList.Count; i++)
        {
            if (ItemList[i].ItemIconTexture.mainTexture != null) 
            {
                Destroy(ItemList[i].ItemIconTexture.mainTexture);
            }
            ItemList[i].ItemIconTexture.mainTexture = null;
        }
    }

    protected override void BackButton()
    {
        // Back is ignored while icons are still downloading, since SetItem clears AllowBackKey
        // until then.
        if (AllowBackKey)
        {
            SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this);
        }
    }

    void SetUI()
    {
        // Fills the localized date text with the start and end strings as given.
        EventDate.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 924), StartDate, EndDate);
    }

    /// <summary>
    /// Input stays locked until every reward icon's download callback has run, counted by
    /// DownloadCnt. An empty reward list unlocks at once.
    /// </summary>
    void SetItem()
    {
        UICamera.ignoreAllEvents = true;
        AllowBackKey = false;

        DownloadCnt = 0;

        for (int i = 0; i < EventItemInfoList.Count; i++)
        {
            // Slots alternate in size by index: even indexes get 115, odd ones 96.
            if (i % 2 == 0)
            {
                ItemList[i].ItemIconTexture.width = 115;
                ItemList[i].ItemIconTexture.height = 115;
            }
            else 
            {
                ItemList[i].ItemIconTexture.width = 96;
                ItemList[i].ItemIconTexture.height = 96;
            }

            ItemList[i].DayLabel.text = EventItemInfoList[i].Day.ToString();


            // Today's reward goes to the last ItemList entry at size 150; the grid slot itself
            // gets its icon through SetToday once that download ends.
            if (UserPeriod == EventItemInfoList[i].Day)
            {
                TodayInfo = ItemList[i];
                ItemList[ItemList.Count - 1].ItemIconTexture.width = 150;
                ItemList[ItemList.Count - 1].ItemIconTexture.height = 150;
                ItemList[ItemList.Count - 1].DayLabel.text = EventItemInfoList[i].Day.ToString();
                SetItemType(ItemList[ItemList.Count - 1], EventItemInfoList[i], true);
            }
            else if (UserPeriod > EventItemInfoList[i].Day)
            {
                // Earlier days show their completion marks at normal scale.
                ItemList[i].CompleteSprite.gameObject.SetActive(true);
                ItemList[i].CompleteIconSprite.gameObject.SetActive(true);
                ItemList[i].Complete.transform.localScale = Vector3.one;
                SetItemType(ItemList[i], EventItemInfoList[i]);
            }
            else
            {
                // Later days hide the completion marks.
                ItemList[i].CompleteSprite.gameObject.SetActive(false);
                ItemList[i].CompleteIconSprite.gameObject.SetActive(false);
                SetItemType(ItemList[i], EventItemInfoList[i]);
            }
        }

        if (EventItemInfoList.Count == 0)
        {
            UICamera.ignoreAllEvents = false;
            AllowBackKey = true;
        }
    }

    /// <summary>
    /// Marks today as done: copies the icon and name from the large slot, shows the completion
    /// marks and plays the stamp tween from double scale.
    /// </summary>
    void SetToday()
    {
        TodayInfo.ItemIconTexture.mainTexture = ItemList[ItemList.Count - 1].ItemIconTexture.mainTexture;
        TodayInfo.ItemNameLabel.text = ItemList[ItemList.Count - 1].ItemNameLabel.text;

        TodayInfo.CompleteSprite.gameObject.SetActive(true);
        TodayInfo.CompleteIconSprite.gameObject.SetActive(true);
        TodayInfo.Complete.transform.localScale = Vector3.one * 2f;
        TodayInfo.Complete.DOPlay();
    }

    void SetItemType(iteminfo RewardItem, WebResponseAttendanceEvent.EventItemInfo RewardItemInfo, bool IsToday = false)
    {
        SingletonGO<NetworkMGR>.Instance.LoadTexture(RewardItemInfo.ItemImg, delegate (Texture2D texture)
        {
            if (texture == null)
            {
                Debug.Log("Null Texture");
            }
            else
            {
                RewardItem.ItemIconTexture.mainTexture = texture;
                RewardItem.ItemNameLabel.text = RewardItemInfo.Itemname;
                if(IsToday) 
                {
                    SetToday();
                }
            }

            // Counted even when the texture is null, so a failed download still lets input unlock
            // once every reward has called back.
            DownloadCnt++;
            if (DownloadCnt == EventItemInfoList.Count)
            {
                UICamera.ignoreAllEvents = false;
                AllowBackKey = true;
            }
        });
    }
}
