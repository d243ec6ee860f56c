/*
 * Shows a scrolling list of battles that can be watched, filtered by a category button and
 * optionally by a nickname. init stores the selection callback, highlights the first category
 * button and binds the list it is given. A category click, a nickname search or a refresh sets up
 * to three shared filter fields (mode, nickname, index) and asks the server through
 * WebRequest.PlayList; the reply is sorted and bound to the recycle list. Picking an item passes
 * the battle and a derived game mode to the stored callback once and then closes the view. Input
 * and the back key are blocked while a request is pending.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

public class LobbyUI_Watching : ViewController
{
    public UIRecycleListScroll m_ReplayRecycleListScroll;
    public UILabel m_Empty;

    public UISprite[] ArenaSpriteArray;
    public UILabel[] ArenaLabelArray;

    public UIInput NicknameInput;

    /// <summary>
    /// Request filter shared by SearchList and CallBackWatching; WatchingIdx stays -1 until a
    /// category is clicked, and CallBackWatching then maps it to Pvp.
    /// </summary>
    string WatchingMode = string.Empty;
    string WatchingNickName = string.Empty;
    int WatchingIdx = -1;

    /// <summary>
    /// Selection handler from init; it is cleared after its first call, so a battle is handed over
    /// at most once per init.
    /// </summary>
    UnityAction<WebResponsePlayList.BattlesData, GameController.GameMode> WatchingAction = null;
    /// <summary>
    /// List items are drawn one depth above the scroll panel.
    /// </summary>
    int ItemDisplayDepth = 0;

    /// <summary>
    /// Button currently drawn as selected; OnClickArena greys it out before it highlights the new
    /// one.
    /// </summary>
    private UISprite PreArenaSprite;
    private UILabel PreArenaLabel;

    public void init(List<WebResponsePlayList.BattlesData> battlesDatalist, UnityAction<WebResponsePlayList.BattlesData, GameController.GameMode> unityAction)
    {
        AllowBackKey = true;

        // Category 0 starts selected; these must be set before OnClickArena runs, because it
        // recolors them without a check.
        PreArenaSprite = ArenaSpriteArray[0];
        PreArenaLabel = ArenaLabelArray[0];

        ArenaSpriteArray[0].spriteName = "btn_basic_blue";
        ArenaLabelArray[0].color = Color.white;
        
        WatchingAction = unityAction;
        m_Empty.text = "_진행 중인 경기가 없습니다";

        ItemDisplayDepth = m_ReplayRecycleListScroll.m_Panel.depth + 1;

        SetReplay(battlesDatalist);
    }

    //카테고리버튼 클릭
    public void OnClickArena(int idx)
    {
        PreArenaSprite.spriteName = "btn_basic_navy";
        PreArenaLabel.color = Color.gray;
        ArenaSpriteArray[idx].spriteName = "btn_basic_blue";
        ArenaLabelArray[idx].color = Color.white;

        PreArenaSprite = ArenaSpriteArray[idx];
        PreArenaLabel = ArenaLabelArray[idx];

        // Indexes 7 and 8 get their own modes, and every other index, including 0, requests PVP;
        // CallBackWatching maps the same indexes to a GameMode, so the two must change together.
        if (idx == 7)
            WatchingMode = "CHALLENGE";
        else if (idx == 8)
            WatchingMode = "STORY";
        else
            WatchingMode = "PVP";

        // Switching category drops any nickname filter.
        WatchingNickName = string.Empty;

        WatchingIdx = idx;

        SearchList();
    }

    //닉네임조회버튼 클릭
    public void OnClickSearchNickname()
    {
        // An empty nickname is ignored and the current list stays.
        if (string.IsNullOrEmpty(NicknameInput.value))
            return;

        WatchingNickName = NicknameInput.value;

        SearchList();
    }

    //새로고침버튼 클릭
    public void OnClickRefreash()
    {
        WatchingNickName = string.Empty;

        SearchList();
    }

    void SearchList()
    {
        // Input and the back key stay blocked until PlayListCallBack turns them back on.
        UICamera.ignoreAllEvents = true;
        AllowBackKey = false;

        WebRequest.PlayList(WatchingMode, WatchingNickName, WatchingIdx, PlayListCallBack);
    }

    void PlayListCallBack(WebResponse.ResponseData response)
    {
        UICamera.ignoreAllEvents = false;
        AllowBackKey = true;

        WebResponsePlayList webResponsePlayList;
        // A failed request shows an empty list and the empty label instead of keeping the old
        // entries.
        if (response.Success)
        {
            webResponsePlayList = WebResponsePlayList.Set(response);
        }
        else
        {
            webResponsePlayList = new WebResponsePlayList();
            webResponsePlayList.Battles = new List<WebResponsePlayList.BattlesData>();
        }

        SetReplay(webResponsePlayList.Battles);
    }

    void SetReplay(List<WebResponsePlayList.BattlesData> battlesDatalist)
    {
        // Sorts the given list in place, so the caller's list is reordered too.
        battlesDatalist.Sort(SortList);

        // The lambda captures this call's list, so recycled items always index into the latest
        // data.
        UIRecycleListScroll.OnInitializeItem method = (UIItemDisplayInfo go, int seq) =>
        {
            go.Index = seq;
            UIPopupReplay uIPopupReplay = go as UIPopupReplay;
            uIPopupReplay.SetWatchingDisplay(battlesDatalist[seq], ItemDisplayDepth, CallBackWatching);
        };

        m_ReplayRecycleListScroll.onInitializeItem = method;
        m_ReplayRecycleListScroll.Init(battlesDatalist.Count, true);

        m_Empty.gameObject.SetActive(battlesDatalist.Count == 0);
    }

    /// <summary>
    /// Orders newest StartTime first, then higher StageLevel, then the first user's higher
    /// BattlePt, then higher CharIdx; for example, with equal start times, StageLevel 5 against 3
    /// returns -1, so level 5 comes first. Each battle needs at least one user.
    /// </summary>
    int SortList(WebResponsePlayList.BattlesData battlesDataa, WebResponsePlayList.BattlesData battlesDatab)
    {
        if (battlesDataa.StartTime > battlesDatab.StartTime) 
            return -1;
        if (battlesDataa.StartTime < battlesDatab.StartTime) 
            return 1; 
        if (battlesDataa.StageLevel > battlesDatab.StageLevel)
            return -1;
	    if (battlesDataa.StageLevel < battlesDatab.StageLevel)
            return 1;
	    if (battlesDataa.Users[0].BattlePt > battlesDatab.Users[0].BattlePt)
            return -1;
	    if (battlesDataa.Users[0].BattlePt < battlesDatab.Users[0].BattlePt)
		    return 1;
	    if (battlesDataa.Users[0].CharIdx > battlesDatab.Users[0].CharIdx)
		    return -1;
	    if (battlesDataa.Users[0].CharIdx < battlesDatab.Users[0].CharIdx)
		    return 1;
        return 0;
    }

    void CallBackWatching(WebResponsePlayList.BattlesData battlesData)
    {
        if (WatchingAction != null)
        {
            GameController.GameMode gameMode = GameController.GameMode.Pvp;

            // Same index mapping as OnClickArena: 7 is Challenge, 8 is Story, and anything else
            // stays Pvp.
            if (WatchingIdx == 7)
                gameMode = GameController.GameMode.Challenge;
            else if (WatchingIdx == 8)
                gameMode = GameController.GameMode.Story;

            WatchingAction(battlesData, gameMode);
            WatchingAction = null;
        }

        // Closes the view only when AllowBackKey is set, which is false only while a list request
        // is pending.
        BackButton();
    }

    protected override void BackButton()
    {
        if (AllowBackKey)
            SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this);
    }
}
