/*
 * Resets the user's event alert state, hides the top menu's ads-new icon and places the top menu
 * three depth units below this view's panel. CreateContents takes an event list and a date from
 * the Intent and appends a marker entry whose CloseDate is "-99". It then pads the list with blank
 * entries up to six items and hands it to SetEventList, which binds each recycled row to the entry
 * at the same index.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityHelper;
using UnityHelper.Network;
using dalmeTra.BlueMarbleM.Client;

public class LobbyUI_EventList : ViewController
{
    public UIRecycleListScroll EventRecycleScroll;
    public GameObject EmptyObj;

    private void Start()
    {
        SingletonGO<UserAccount>.Instance.EventNewAlert = false;
        SingletonGO<UserAccount>.Instance.EventGetAlert = 0;
        LobbyUI_TopMenu top = SingletonGO<ViewControllerMGR>.Instance.LobbyUITopMenu;

        top.m_AdsNewIcon.gameObject.SetActive(false);
        // Depth is relative to this view's panel, so a panel at depth 10 puts the top menu at
        // depth 7, below this view.
        top.SetLobbyTopMenuDepth(this.RootView.GetComponent<UIPanel>().depth - 3);
    }

    public override void CreateContents()
    {
        AllowBackKey = true;
        if (null != Intent)
        {
            if (Intent.ContainsKey("WebEventList"))
            {
                var res = Intent["WebEventList"] as List<WebResponseWebEventList.WebEventListData>;
                // The cast needs the stored value to be a DateTime; any other boxed type throws
                // InvalidCastException here.
                var dt = (System.DateTime)Intent["currentdate"];
                WebResponseWebEventList.WebEventListData tempData = new WebResponseWebEventList.WebEventListData();
                tempData.CloseDate = "-99";
                // `as` returns the same list object, so the marker and padding are added to the
                // list held in the Intent, not to a copy.
                res.Add(tempData);
                // Example: 3 events plus the marker give 4 entries, so count is 2 and the list
                // ends with 6; a list already at 6 or more is left as is.
                if (res.Count < 6)
                {
                    int count = 6 - res.Count;
                    for (int i=0;i<count;i++)
                    {
                        res.Add(new WebResponseWebEventList.WebEventListData());
                    }
                }

                SetEventList(res,dt);
            }
            // Dropping the Intent means a later CreateContents call skips this block and does not
            // append a second marker or more padding.
            Intent = null;
        }
    }

    protected override void BackButton()
    {
        SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this, true);
    }

    void SetEventList(List<WebResponseWebEventList.WebEventListData> webEventList,System.DateTime currentDate)
    {
        // The callback captures the list and date, so row seq always shows webEventList[seq]; the
        // cast expects rows of type UIEventDisplayInfo, and any other row type leaves event_ui
        // null and throws on the next line.
        var EventListCallBack = new UIRecycleListScroll.OnInitializeItem((UIItemDisplayInfo go, int seq) =>
        {
            go.Index = seq;
            var event_ui = go as UIEventDisplayInfo;
            event_ui.SetItemDisplay(webEventList[seq], currentDate);
        });

        EventRecycleScroll.onInitializeItem = EventListCallBack;
        EventRecycleScroll.Init(webEventList.Count, true);
        if (webEventList.Count == 0)
        {
            EmptyObj.SetActive(true);
        }
    }
}
