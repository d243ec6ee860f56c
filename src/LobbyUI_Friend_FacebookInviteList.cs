/*
 * Lists the user's social friends and marks those already invited. Without an Intent,
 * CreateContents blocks input and the back key, then requests the invited-user list.
 * FacebookInviteduserCallBack rebuilds the friend rows, puts invited friends last and binds them
 * to the recycle scroll, and it unblocks input whether or not the request succeeded. Row clicks
 * keep a set of selected ids, and OnClickInvite sends that set as an array.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityHelper;

public class LobbyUI_Friend_FacebookInviteList : ViewController
{
    public UILabel m_CurrentInviteCount;
    public UILabel m_ButtonInviteCount;
    public UIRecycleListScroll SNSRecycleList;

    /// <summary>
    /// One entry per friend, in the order the rows display them; a row's seq indexes straight into
    /// this list.
    /// </summary>
    private List<FaceBookData> m_CurrentinviteList = new List<FaceBookData>();
    /// <summary>
    /// Ids of the currently selected friends; OnClickFriendObj keeps each id in it at most once.
    /// </summary>
    private List<string> m_RequestinviteList = new List<string>();
    /// <summary>
    /// Ids the server reports as already invited; the reference is replaced with the response's
    /// list on every successful callback.
    /// </summary>
    private List<string> m_inviteUsersList = new List<string>();

    private void Start()
    {
        // Keeps the top menu just under this view, e.g. panel depth 12 puts the top menu at depth
        // 10.
        LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(this.RootView.GetComponent<UIPanel>().depth - 2);
    }

    protected override void BackButton()
    {
        // AllowBackKey is false while the invited-user request is pending, so the back key does
        // nothing until the callback runs.
        if (true == AllowBackKey)
        {
            SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this, true);
        }
    }
    public override void DestroyContents()
    {
    }

    public override void CreateContents()
    {
        if (null != Intent)
        {
            if (Intent.ContainsKey("response"))
            {
                var res = Intent["response"] as WebResponse.ResponseData;
                FacebookInviteduserCallBack(res);
            }

            Intent = null;
        }
        else
        {
            // Input stays blocked until FacebookInviteduserCallBack runs, which restores both
            // flags on success and on failure.
            AllowBackKey = false;
            UICamera.ignoreAllEvents = true;
            WebRequest.FacebookInviteduser(FacebookInviteduserCallBack);
        }
    }
    
    public void FacebookInviteduserCallBack(WebResponse.ResponseData response)
    {
        if (true == response.Success)
        {
            m_inviteUsersList.Clear();
            m_CurrentinviteList.Clear();
            // Clearing the request list drops any selections made before this refresh, so rows and
            // selections start out consistent.
            m_RequestinviteList.Clear();

            var res = WebResponseFacebookInviteList.Create(response);
            m_inviteUsersList = res.InviteUsersList.current;

            // Shows the localized label, the server's invite count and a fixed cap of 20, e.g.
            // "<label> 5/20".
            m_CurrentInviteCount.text = string.Format("{0} {1}/{2}", SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 939), res.InviteCount, 20);
            // For each friend a linear scan of the invited ids runs, so the cost grows as friends
            // times invited ids; a match needs exact string equality of Id.
            for (int i = 0; i < UnityHelper.MonoSingleton<FacebookManager>.Instance.UserFriends.Count; i++)
            {
                FaceBookData Data = new FaceBookData();
                Data.userInfo = UnityHelper.MonoSingleton<FacebookManager>.Instance.UserFriends[i];
                Data.invited = false;
                for (int j = 0; j < m_inviteUsersList.Count; j++)
                {
                    if (Data.userInfo.Id == m_inviteUsersList[j])
                    {
                        Data.invited = true;
                        break;
                    }
                }
                m_CurrentinviteList.Add(Data);
            }

            // The comparator places uninvited friends first and invited friends last; List.Sort is
            // unstable, so order inside each group may change.
            m_CurrentinviteList.Sort(SortFriendList);
            SetInviteUI();
        }
        // Runs on failure as well, so a failed request still unblocks input and the back key.
        AllowBackKey = true;
        UICamera.ignoreAllEvents = false;
    }

    /// <summary>
    /// Returns 1 when only A is invited and -1 when only B is, which pushes invited friends toward
    /// the end; equal states compare as 0.
    /// </summary>
    private int SortFriendList(FaceBookData DataA, FaceBookData DataB)
    {
        if (DataA.invited && !DataB.invited)
        {
            return 1;
        }
        else if (!DataA.invited && DataB.invited)
        {
            return -1;
        }
        return 0;
    }

    private void SetInviteUI()
    {
        // Each row seq shows m_CurrentinviteList[seq] and reports clicks to OnClickFriendObj.
        var InviteCallBack = new UIRecycleListScroll.OnInitializeItem((UIItemDisplayInfo go, int seq) =>
        {
            var FaceBook = go as FacebookInviteItem;
            FaceBook.Set(m_CurrentinviteList[seq], OnClickFriendObj);
        });
        SNSRecycleList.onInitializeItem = InviteCallBack;

        // When not logged in the scroll is set up with zero rows and centered content, so no
        // friend rows show even if the list was built.
        if (UnityHelper.MonoSingleton<FacebookManager>.Instance.IsLoggedIn)
        {
            SNSRecycleList.m_ScrollView.contentPivot = UIWidget.Pivot.TopLeft;
            SNSRecycleList.Init(m_CurrentinviteList.Count, true);
        }
        else
        {
            SNSRecycleList.m_ScrollView.contentPivot = UIWidget.Pivot.Center;
            SNSRecycleList.Init(0, true);
        }
    }

    /// <summary>
    /// Copies the row's Selected state into the request list; adding an id already present or
    /// removing one that is absent does nothing.
    /// </summary>
    public void OnClickFriendObj(FacebookInviteItem Item)
    {
        if (Item.Selected)
        {
            if (!m_RequestinviteList.Contains(Item.id))
                m_RequestinviteList.Add(Item.id);
        }
        else
        {
            if (m_RequestinviteList.Contains(Item.id))
                m_RequestinviteList.Remove(Item.id);
        }
    }

    public void OnClickInvite()
    {
        // Sends whatever is selected at this moment, which can be an empty array; the selection
        // list is not cleared afterward.
        WebRequest.SendFacebookInviteList(m_RequestinviteList.ToArray(), SendFacebookInviteListCallback);
    }

    public void SendFacebookInviteListCallback(WebResponse.ResponseData response)
    {
        if (true == response.Success)
        {
        }
    }
}
