/*
 * Shows a scrolling list of battle replays handed in through the Intent dictionary. CreateContents
 * reads the replay list and the target id, sets the empty-state text and calls SetDisplay, which
 * binds each recycled row to one replay entry. Start and OnResume keep the lobby top menu two
 * depths below this view's panel.
 */
using System.Collections.Generic;
using dalmeTra.BlueMarbleM.Client.UI;

public class LobbyUI_Replay : ViewController
{
    public UIRecycleListScroll m_ReplayRecycleListScroll;
    public UILabel m_Empty;

    List<WebResponseBattleReplayInfo.UserBattleReplay> m_MatchHistoryList;
    long m_TargetId;

    void Start()
    {
        SingletonGO<ViewControllerMGR>.Instance.LobbyUITopMenu.SetLobbyTopMenuDepth(RootView.GetComponent<UIPanel>().depth - 2);

        // The empty-state label is drawn one depth above the list widget so that it shows over the
        // list area.
        m_Empty.depth = m_ReplayRecycleListScroll.m_Widget.depth + 1;
    }
    public override void OnResume()
    {
        SingletonGO<ViewControllerMGR>.Instance.LobbyUITopMenu.SetLobbyTopMenuDepth(RootView.GetComponent<UIPanel>().depth - 2);
    }

    public override void CreateContents()
    {
        AllowBackKey = true;

        if (null != Intent)
        {
            if (Intent.ContainsKey("MatchHistoryList"))
            {
                m_MatchHistoryList = Intent["MatchHistoryList"] as List<WebResponseBattleReplayInfo.UserBattleReplay>;
                // This expects "TargetId" to be stored together with "MatchHistoryList" and to
                // hold a long.
                m_TargetId = (long)Intent["TargetId"];

                m_Empty.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 98);
                SetDisplay();
            }

            // Intent is cleared after it is read, whether or not it held the list key.
            Intent = null;
        }
    }

    void SetDisplay()
    {
        // The row callback is set before Init so that rows created by Init are bound. Each row
        // gets its sequence index and the replay at that index.
        m_ReplayRecycleListScroll.onInitializeItem =  delegate (UIItemDisplayInfo go, int seq)
        {
            go.Index = seq;
            var _go = go as UIPopupReplay;
            _go.SetItemDisplay(m_MatchHistoryList[seq], m_TargetId);
        };

        m_ReplayRecycleListScroll.Init(m_MatchHistoryList.Count, true);

        // The empty label is only switched on here, when the list has no entries; nothing in this
        // class hides it again.
        if (0 == m_MatchHistoryList.Count)
        {
            m_Empty.gameObject.SetActive(true);
        }
    }

    protected override void BackButton()
    {
        SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this, true);
    }
}
