/*
 * Shows a lobby window with two tabs, incoming friend requests and invitations, both filled from
 * lists handed over in Intent and drawn through one recycle list. A toggle click runs
 * OnClickToggleSet, which sets m_Tag, switches labels and buttons and rebinds the list through
 * SetFriendList. Each row's buttons are wired by name to the accept, reject and invite-deny
 * handlers. Those handlers send a web request, and the callbacks replace the affected list with
 * the server's copy, flip the current toggle to redraw and refresh the badge counts.
 * m_TargetUserID blocks repeat requests for the same user until a callback or a cancel clears it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static dalmeTra.BlueMarbleM.Client.Global;

// 친구요청, 초대 리스트

public sealed class LobbyUI_FriendRequestList : ViewController
{
    /// <summary>
    /// Single scroll list reused for both tabs; SetFriendList swaps its row callback and item count
    /// whenever the tab changes.
    /// </summary>
    public UIRecycleListScroll RecycleFriendList;

    /// <summary>
    /// Tab toggles indexed by tag: 0 is the request tab and 1 the invite tab, matching the values
    /// OnClickToggleSet and m_Tag use.
    /// </summary>
    public List<UIToggle> m_ToggleList;
    /// <summary>
    /// By index: 0 shows the count/limit text, 1 is visible only on the invite tab, 2 holds the
    /// tab's heading text and 3 shows the empty-list message.
    /// </summary>
    public List<UILabel> UILabelList = new List<UILabel>();
    
    /// <summary>
    /// Badge labels with the number of pending entries, 0 for requests and 1 for invites;
    /// SetNewCount hides a badge when its list is empty.
    /// </summary>
    public List<UILabel> m_NewLabelList;
    /// <summary>
    /// Tab-level buttons: 0 and 1 appear only on the request tab, 2 only on the invite tab.
    /// </summary>
    public List<UnityEngine.GameObject> m_ButtonList;

    /// <summary>
    /// Becomes true after any successful accept and is handed back as "AddFriend" when the view
    /// closes, so the opener can tell that friends were added.
    /// </summary>
    bool m_IsRefreash = false;

    /// <summary>
    /// User whose request is in flight or awaiting confirmation; 0 means none. A click on the same
    /// user is ignored until a callback or a cancel resets it, and FriendRejectCallBack treats 0 as
    /// a bulk reject.
    /// </summary>
    long m_TargetUserID = 0;
    int m_MaxFriendCount = 0;
    /// <summary>
    /// Current friend total taken from Intent; accept and accept-all are only sent while it is
    /// below 40.
    /// </summary>
    int m_FriendListCount = 0;
    /// <summary>
    /// Active tab (0 requests, 1 invites), read by row setup to choose the buttons and by the
    /// callbacks to redraw the same tab.
    /// </summary>
    int m_Tag = 0;
    /// <summary>
    /// Nickname saved at accept time for the success toast, since the callback receives only the
    /// response.
    /// </summary>
    string m_NickName = string.Empty;
    
    List<Friend> m_RequestList;
    List<Friend> m_InviteList;

    private void Awake()
    {
        // Read once per instance so CreateContents can show the limit beside the request count.
        m_MaxFriendCount = SingletonGO<TableMGR>.Instance.SystemInfoData.FindFromId("SOCIAL_MARBLE_FRIEND_LIMIT");
    }
    void Start()
    { 
        // Keeps the lobby top menu two depth steps under this view's panel so the window draws
        // above it; the same call is repeated in OnResume and after each confirmation popup opens.
        LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(this.RootView.GetComponent<UIPanel>().depth - 2);
    }

    override public void OnResume()
    {
        LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(this.RootView.GetComponent<UIPanel>().depth - 2);
    }

    public override void CreateContents()
    {
        this.AllowBackKey = true;

        // Setup runs only when the opener passed the request list; InviteFriendList and
        // FriendListCount are then read without a key check, and the cast of FriendListCount needs
        // a boxed int.
        if (Intent != null && Intent.ContainsKey("RequestFriendList"))
        {
            m_RequestList = Intent["RequestFriendList"] as List<Friend> ;
            m_InviteList = Intent["InviteFriendList"] as List<Friend>;
            m_FriendListCount = (int) Intent["FriendListCount"];

            UILabelList[0].text = string.Format("{0}/{1}", m_RequestList.Count, m_MaxFriendCount);
            UILabelList[2].text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 853);
            // Badges are set here as well, since the toggle handler only redraws the list and its
            // labels.
            SetNewCount();

            // Turning on the request toggle runs OnClickToggleSet with tag 0, which builds the
            // first list.
            this.m_ToggleList[0].Set(true, true); // 프렌드 리스트를 보여준다.
            // Cleared so a later CreateContents does not rebuild from the same data.
            Intent = null;
        }
    }

    public override void DestroyContents()
    {
        // The caller gets a dictionary whose only key, "AddFriend", tells whether any accept
        // succeeded while this view was open.
        Dictionary<string, object> IntentReturn = new Dictionary<string, object>();
        IntentReturn.Add("AddFriend", m_IsRefreash);
        this.IntentReturn = IntentReturn;
    }

    protected override void BackButton()
    {
        if (this.AllowBackKey == true)
        {
            SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this);
        }
    }
    
    public void OnClickToggleSet(int tag)
    {
        // A toggle group reports both the toggle turning off and the new one turning on; only the
        // one that became active does any work here.
        if (UIToggle.current != null && UIToggle.current.value == true)
        {
            m_Tag = tag;

            // The count text is built per tab and written once after the switch; a tag other than
            // 0 or 1 leaves it empty.
            string Temp = string.Empty;

            switch (tag)
            {
                case 0: // 친구요청
                    UILabelList[1].gameObject.SetActive(false);
                    UILabelList[3].gameObject.SetActive(false);
                    m_ButtonList[0].gameObject.SetActive(true);
                    m_ButtonList[1].gameObject.SetActive(true);
                    m_ButtonList[2].gameObject.SetActive(false);
                    UILabelList[2].text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 853);

                    // Label 3 was hidden just above, so it reappears only when the request list is
                    // empty.
                    if (m_RequestList.Count == 0)
                    {
                        UILabelList[3].gameObject.SetActive(true);   
                        UILabelList[3].text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 860);
                    }

                    Temp = string.Format("{0}/{1}", m_RequestList.Count, m_MaxFriendCount);
                    SetFriendList(m_RequestList);
                    break;
                case 1: // 친구초대
                    UILabelList[1].gameObject.SetActive(true);
                    UILabelList[3].gameObject.SetActive(false);
                    m_ButtonList[0].gameObject.SetActive(false);
                    m_ButtonList[1].gameObject.SetActive(false);
                    m_ButtonList[2].gameObject.SetActive(true);
                    UILabelList[2].text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 857);

                    if (m_InviteList.Count == 0)
                    {
                        UILabelList[3].gameObject.SetActive(true);
                        UILabelList[3].text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 861);
                    }

                    // The invite count is shown against the same friend limit as the request
                    // count.
                    Temp = string.Format("{0}/{1}", m_InviteList.Count, m_MaxFriendCount);
                    SetFriendList(m_InviteList);
                    break;
            }

            this.UILabelList[0].text = Temp;
        }
    }

    /// <summary>
    /// Binds the recycle list to FriendList: the delegate below runs for each row the list shows,
    /// with seq as the index into FriendList, and Init sets the item count. The list object is
    /// captured, so replacing m_RequestList or m_InviteList needs another call, which the toggle
    /// redraw provides.
    /// </summary>
    private void SetFriendList(List<Friend> FriendList)
    {
        UIRecycleListScroll.OnInitializeItem onFriendList = delegate (UIItemDisplayInfo go, int seq)
        {
            UIFriendDisplayInfo displayInfo = go as UIFriendDisplayInfo;
            // Rows are reused for different items, so every field and button below is set on each
            // call rather than only when it applies.
            displayInfo.Index = seq;

            displayInfo.nameLabel.text = FriendList[seq].nickname;

            // The grade text comes from the local player's current PvP chapter combined with the
            // friend's battle points, both looked up in the tables.
            CPvpChaperInfo pvpChaperInfo = SingletonGO<TableMGR>.Instance.GetPvPChapterNameByID(SingletonGO<AppMGR>.Instance.PvpInfo.chapterId);
            CPvpStageInfo pvpStageInfo = SingletonGO<TableMGR>.Instance.GetPvpStageInfoByChapterId(pvpChaperInfo.ChapterID, FriendList[seq].battlePoint);

            displayInfo.ArenaGradeLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 144) + pvpStageInfo.StageLV.ToString();
            displayInfo.PvpPointLabel.text = FriendList[seq].battlePoint.ToString();
            displayInfo.wearSprite.gameObject.SetActive(false);
            displayInfo.LastAccessLabel.gameObject.SetActive(true);

            if (displayInfo.NationSprite != null)
            {
                CountryCodeData.CountryCodeInfo countryCodeInfo = SingletonGO<TableMGR>.Instance.CountryCodeData.FindFromNation( FriendList[seq].Nation);

                if(countryCodeInfo != null)
                    displayInfo.NationSprite.spriteName = countryCodeInfo.IconName;
            }

            // sType 1 rows show the friend's character card; any other value shows a downloaded
            // profile picture instead.
            if (FriendList[seq].sType == 1)
            {
                CCharCardInfo charCardInfo = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(FriendList[seq].charIdx, true);

                displayInfo.FaceBookProFileImage.gameObject.SetActive(false);
                // Row panels sit one and two steps above the scroll panel so the card background
                // and grade frame draw over the list.
                displayInfo.RootPanel.depth = RecycleFriendList.m_Panel.depth + 1;
                displayInfo.GradeBGPanel.depth = RecycleFriendList.m_Panel.depth + 2;

                if (charCardInfo != null)
                {
                    displayInfo.gradeSprite.spriteName = "grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(charCardInfo.Grade).ToLower();
                    displayInfo.gradeSpriteBg.spriteName = "img_character_bg_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(charCardInfo.Grade).ToLower();
                    displayInfo.gradeSpriteLine.spriteName = "img_character_frame_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(charCardInfo.Grade).ToLower();
                    // The front frame uses the same sprite name as gradeSpriteLine with 2
                    // appended.
                    displayInfo.frontGradeSpriteLine.spriteName = "img_character_frame_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(charCardInfo.Grade).ToLower() + 2;

                    CostumeDataInfo costumeInfo = SingletonGO<TableMGR>.Instance.CostumeData.FindFromCostumeIdx(charCardInfo.CostumeIdx);

                    if (costumeInfo != null)
                    {
                        // The icon depends on the costume's equip grade and type as well as the
                        // card's grade; when no costume entry exists, iconTexture is left as it
                        // was.
                        string iconName = SingletonGO<TableMGR>.Instance.ResCostumeData.FindCharIconStrFromResCostumeIdxnGrade(costumeInfo.CostumeResIdx, (GradeIdx) costumeInfo.EquipGrade, costumeInfo.EquipType, (GradeIdx) charCardInfo.Grade);
                        displayInfo.iconTexture.mainTexture = ComUtils.AssetBundles.GetCharacterIcon(iconName);
                    }

                    displayInfo.gradeSprite.gameObject.SetActive(true);
                    displayInfo.gradeSpriteLine.gameObject.SetActive(true);
                    displayInfo.gradeSpriteBg.gameObject.SetActive(true);
                    displayInfo.iconTexture.gameObject.SetActive(true);
                }
            }
            else
            {
                // The picture URL is built from pfImg; savePath is derived from that URL and pfImg
                // and passed to DownloadTexture together with the target texture.
                string url = string.Format("https://graph.facebook.com/{0}/picture?type=normal", FriendList[seq].pfImg);
                string savePath = ComUtils.GetTempFullPath(url, FriendList[seq].pfImg);
            
                displayInfo.gradeSprite.gameObject.SetActive(false);
                displayInfo.gradeSpriteBg.gameObject.SetActive(false);
                displayInfo.iconTexture.gameObject.SetActive(false);
                displayInfo.gradeSpriteLine.spriteName = "img_item_frame";

                SingletonGO<NetworkMGR>.Instance.DownloadTexture(url, savePath, displayInfo.FaceBookProFileImage); 
                displayInfo.FaceBookProFileImage.gameObject.SetActive(true);
            }

            // on equal to 0 means offline, so the last login time formatted by ComUtils is shown;
            // any other value shows the online text.
            if (FriendList[seq].on == 0)
            {
                // 오프라인
                displayInfo.LastAccessLabel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 601), ComUtils.GetFormatTimeFriend(FriendList[seq].logindate));
            }
            else
            {
                // 온라인
                displayInfo.LastAccessLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 465);
            }

            // Clearing first matters because rows are reused; without it a row would keep the
            // previous item's handlers, and one click would act on several users.
            displayInfo.EventButton1.onClick.Clear();
            displayInfo.EventButton2.onClick.Clear();
            displayInfo.EventButton3.onClick.Clear();

            // The buttons follow m_Tag at the moment the row is drawn, so rows must be rebuilt
            // after a tab change, which OnClickToggleSet does.
            if (m_Tag == 0) // 친구 요청
            {
                // NGUI finds OnClickAccept by name on this object and passes the parameters in
                // slot order, so the uId and nickname pair must match that method's (long, string)
                // signature.
                EventDelegate AccptDelegate = new EventDelegate(this, "OnClickAccept");
                EventDelegate.Parameter AcceptParamater = new EventDelegate.Parameter();
                AcceptParamater.value = FriendList[seq].uId;
                AcceptParamater.expectedType = typeof(long);

                EventDelegate.Parameter AcceptParamater2 = new EventDelegate.Parameter();
                AcceptParamater2.value = FriendList[seq].nickname;
                AcceptParamater2.expectedType = typeof(string);

                AccptDelegate.parameters[0] = AcceptParamater;
                AccptDelegate.parameters[1] = AcceptParamater2;

                displayInfo.EventButton1.onClick.Add(AccptDelegate);

                // Reject takes only the user id.
                EventDelegate RejctDelegate = new EventDelegate(this, "OnClickReject");
                EventDelegate.Parameter RejectParamater = new EventDelegate.Parameter();
                RejectParamater.value = FriendList[seq].uId;
                RejectParamater.expectedType = typeof(long);
                RejctDelegate.parameters[0] = RejectParamater;

                displayInfo.EventButton2.onClick.Add(RejctDelegate);
                
                displayInfo.EventButton1.gameObject.SetActive(true);
                displayInfo.EventButton2.gameObject.SetActive(true);
                displayInfo.EventButton3.gameObject.SetActive(false);
            }
            else
            {
                displayInfo.LimitLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 898);

                // Invite rows have a single button that opens the deny confirmation for this user.
                EventDelegate RefusedDelegate = new EventDelegate(this, "OnClickInviteDeny");
                EventDelegate.Parameter RefusedParamater = new EventDelegate.Parameter();
                RefusedParamater.value = FriendList[seq].uId;
                RefusedParamater.expectedType = typeof(long);

                EventDelegate.Parameter RefusedParamater2 = new EventDelegate.Parameter();
                RefusedParamater2.value = FriendList[seq].nickname;
                RefusedParamater2.expectedType = typeof(long);

                RefusedDelegate.parameters[0] = RefusedParamater;
                RefusedDelegate.parameters[1] = RefusedParamater2;
                displayInfo.EventButton3.onClick.Add(RefusedDelegate);

                displayInfo.EventButton1.gameObject.SetActive(false);
                displayInfo.EventButton2.gameObject.SetActive(false);
                displayInfo.EventButton3.gameObject.SetActive(true);
            }
        };

        // Init with the item count makes the list call the delegate for the rows it displays; an
        // empty list shows no rows.
        RecycleFriendList.onInitializeItem = onFriendList;
        RecycleFriendList.Init(FriendList.Count, true);
    }


    /// <summary>
    /// Accepts one request. Because the guard compares with m_TargetUserID, a second click on the
    /// same row while the request is pending does nothing, and clicking another user replaces the
    /// target.
    /// </summary>
    void OnClickAccept(long TargetUserId, string NickName)
    {
        if( m_TargetUserID != TargetUserId)
        {
            m_TargetUserID = TargetUserId;
            m_NickName = NickName;

            // At 40 friends or more no request is sent, and a toast is shown instead.
            if(m_FriendListCount < 40)
            {
                WebRequest.FriendRequestAccept(TargetUserId, FriendAcceptCallBack);
            }
            else
            {
                SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 496));
            }
        }
    }
    
    /// <summary>
    /// On success the request list is replaced by the server's current one, the toast names the
    /// saved nickname and the tab is redrawn; m_TargetUserID is cleared even on failure so the user
    /// can retry.
    /// </summary>
    void FriendAcceptCallBack(WebResponse.ResponseData response)
    {
        if (response.Success == true)
        {
            m_IsRefreash = true;

            WebResponseFriendRequestList responseFriendRequestList = WebResponseFriendRequestList.Create(response);
            m_RequestList = responseFriendRequestList.RequestList.current;

            SingletonGO<ViewControllerMGR>.Instance.ShowToast(string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 499), m_NickName));
            // Switching the tab's toggle off and back on makes it report a change, which runs
            // OnClickToggleSet again and rebinds the list with the new data.
            m_ToggleList[m_Tag].Set(false);
            m_ToggleList[m_Tag].Set(true);

            SetNewCount();
        }

        m_TargetUserID = 0;
    }


    /// <summary>
    /// Bulk accept is sent only when there are requests and the friend total is below 40; no
    /// confirmation popup is shown.
    /// </summary>
    public void OnClickAcceptAll()
    {
        if (m_RequestList.Count > 0)
        {
            if (m_FriendListCount < 40)
            {
                WebRequest.FriendRequestAcceptAll(FriendAcceptAllCallBack);
            }
            else
            {
                SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 496));
            }
        }
    }

    /// <summary>
    /// Uses the server's list of friendships created rather than a fresh request list, and removes
    /// those users from m_RequestList locally.
    /// </summary>
    void FriendAcceptAllCallBack(WebResponse.ResponseData response)
    {
        if (response.Success == true)
        {
            m_IsRefreash = true;
            WebResponseFriendRequestList responseFriendRequestList = WebResponseFriendRequestList.Create(response);
            List<Friend> AddList = responseFriendRequestList.FriendsList.created;

            // After Remove the next element moves into index i, so i-- makes the outer loop check
            // that slot again. For example, [A,B,C] with B created removes B at i=1, i drops to 0,
            // and then ++ checks C at index 1.
            for(int i = 0; i < m_RequestList.Count; ++i)
            {
                for(int j = 0; j < AddList.Count; ++j)
                {
                    if(m_RequestList[i].uId == AddList[j].uId)
                    {
                        m_RequestList.Remove(m_RequestList[i]);
                        i--;
                        break;
                    }
                }
            }

            // The toast depends on the count: none added uses text 936; several show the first
            // nickname and how many others, so 3 added gives AddList[0].nickname and 2; exactly
            // one uses the single-accept text.
            if (AddList.Count == 0)
            {
                SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 936));
            }
            else if (AddList.Count > 1)
            {
                SingletonGO<ViewControllerMGR>.Instance.ShowToast(string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 892), AddList[0].nickname, AddList.Count - 1));
            }
            else
            {
                SingletonGO<ViewControllerMGR>.Instance.ShowToast(string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 499), AddList[0].nickname));
            }

            m_ToggleList[m_Tag].Set(false);
            m_ToggleList[m_Tag].Set(true);

            SetNewCount();
        }

        m_TargetUserID = 0;
    }

    /// <summary>
    /// Rejects one request; the same m_TargetUserID guard blocks repeat clicks until
    /// FriendRejectCallBack clears it.
    /// </summary>
    void OnClickReject(long TargetUserId)
    {
        if (m_TargetUserID != TargetUserId)
        {
            m_TargetUserID = TargetUserId;
            WebRequest.FriendRequestReject(TargetUserId, FriendRejectCallBack);
        }
    }
    /// <summary>
    /// Asks for confirmation before rejecting every request. m_TargetUserID is not set here, so the
    /// callback sees 0 and shows the bulk-reject toast.
    /// </summary>
    public void OnClickRejectAll()
    {
        if (m_RequestList.Count > 0)
        {
            UI_CommonPopup.DelOk DelOk = () =>
            {
                WebRequest.FriendRequestRejectAll(FriendRejectCallBack);
            };

            UI_CommonPopup.DelCancel DelCancel = () =>
            {

            };

            SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut(string.Empty,
                                                  SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI,891),
                                                  DelOk,
                                                  DelCancel,
                                                  null, null, null, 
                                                  string.Empty, 
                                                  string.Empty);

            LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(this.RootView.GetComponent<UIPanel>().depth - 2);
        }
    }

    /// <summary>
    /// Shared by single and bulk reject; both replace m_RequestList with the server's list and
    /// redraw.
    /// </summary>
    void FriendRejectCallBack(WebResponse.ResponseData response)
    {
        if (response.Success == true)
        {
            WebResponseFriendRequestList responseFriendRequestList = WebResponseFriendRequestList.Create(response);
            m_RequestList = responseFriendRequestList.RequestList.current;

            m_ToggleList[m_Tag].Set(false);
            m_ToggleList[m_Tag].Set(true);
            SetNewCount();

            // Zero here means the request came from OnClickRejectAll, which never sets
            // m_TargetUserID, so only the bulk reject shows a toast.
            if (m_TargetUserID == 0)
            {
                SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 893));
            }
        }

        m_TargetUserID = 0;
    }

    /// <summary>
    /// The target is stored before the popup opens, so further clicks on this user are ignored
    /// while the confirmation is showing.
    /// </summary>
    void OnClickInviteDeny(long TargetUserId,string nickname)
    {
        if (m_TargetUserID != TargetUserId)
        {
            m_TargetUserID = TargetUserId;

            UI_CommonPopup.DelOk DelOK = () =>
            {
                WebRequest.FriendInviteDeny(TargetUserId, FriendInviteDenyCallBack);
            };


            UI_CommonPopup.DelCancel DelCancel = () =>
            {
                // Cancel frees the guard so the same user can be chosen again.
                m_TargetUserID = 0;
            };

            SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut(string.Empty,
                                                  string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 894), nickname),
                                                  DelOK,
                                                  DelCancel,
                                                  null, null, null, 
                                                  string.Empty, 
                                                  string.Empty);

            LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(this.RootView.GetComponent<UIPanel>().depth - 2);
        }
    }

    /// <summary>
    /// Bulk deny after confirmation; it shares FriendInviteDenyCallBack with the single deny.
    /// </summary>
    public void OnClickInviteDenyAll()
    {
        if (m_InviteList.Count > 0)
        {
            UI_CommonPopup.DelOk DelOK = () =>
            {
                WebRequest.FriendInviteDenyAll(FriendInviteDenyCallBack);
            };


            UI_CommonPopup.DelCancel DelCancel = () =>
            {

            };

            SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut(string.Empty, 
                                                  SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 895),
                                                  DelOK,
                                                  DelCancel,
                                                  null, null, null, 
                                                  string.Empty, 
                                                  string.Empty);

            LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(this.RootView.GetComponent<UIPanel>().depth - 2);
        }
    }
    /// <summary>
    /// Replaces m_InviteList from the response and redraws the current tab and both badges; the
    /// guard is cleared whatever the outcome.
    /// </summary>
    void FriendInviteDenyCallBack(WebResponse.ResponseData response)
    {
        if (response.Success == true)
        {
            WebResponseFriendRequestList responseFriendRequestList = WebResponseFriendRequestList.Create(response);
            m_InviteList = responseFriendRequestList.InviteList.current;

            m_ToggleList[m_Tag].Set(false);
            m_ToggleList[m_Tag].Set(true);
            SetNewCount();
        }
        m_TargetUserID = 0;
    }

    /// <summary>
    /// Both lists must be set. Each badge shows its list's size, so 3 pending requests show "3",
    /// and it is hidden at 0.
    /// </summary>
    private void SetNewCount()
    {
        if (m_RequestList.Count > 0)
        {
            m_NewLabelList[0].gameObject.SetActive(true);
            m_NewLabelList[0].text = m_RequestList.Count.ToString();
        }
        else
        {
            m_NewLabelList[0].gameObject.SetActive(false);
        }

        if (m_InviteList.Count > 0)
        {
            m_NewLabelList[1].gameObject.SetActive(true);
            m_NewLabelList[1].text = m_InviteList.Count.ToString();
        }
        else
        {
            m_NewLabelList[1].gameObject.SetActive(false);
        }


    }
}
