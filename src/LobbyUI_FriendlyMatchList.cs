/*
 * Shows a scrolling list of friends who can be invited into a friendly match room, sends invites
 * over the lobby socket, and runs a ten-second cooldown gauge for each invited friend.
 * CreateContents or OnClickRefresh fills m_List, drops entries with InviteState 10 and users
 * already in the room, puts higher Connected values first, and hands the list to GetList, which
 * fills each recycled row from its entry. A row click reaches OnClickInvite, which marks the
 * entry, starts the gauge through UpdateCoolTime and ShowSlideChange, registers the two response
 * handlers and sends the request. The responses change InviteState or Connected on m_List entries,
 * and GetList reads those values the next time it builds rows. Cooldown tweens carry the user id
 * as their DOTween id, so a rebuilt row can resume a running gauge and room updates can kill it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityHelper.Network;
using DG.Tweening;
using dalmeTra.BlueMarbleM.Client;

public sealed class LobbyUI_FriendlyMatchList : ViewController
{
    public class FriendInvited
    {
        public int Time;

        public FriendInvited()
        {
            Time = 10;
        }
    }

    /// <summary>
    /// Recycling scroll that owns the row objects; GetList gives it the row count and the callback
    /// that fills each row, and its panel depth is the base for the row panel depths set in that
    /// callback.
    /// </summary>
    public UIRecycleListScroll m_FriendsListScroll;

    public UILabel m_Title;

    public UILabel m_Refresh;

    /// <summary>
    /// Collider of the row last clicked. OnClickInvite sets it before calling UpdateCoolTime, which
    /// disables it and passes it to ShowSlideChange so the tween's completion can enable it again.
    /// </summary>
    private BoxCollider m_SelectBoxCollider;

    private UISlider m_SelectSlider;

    private UILabel OnLabel; 

    /// <summary>
    /// Room index, server id and room key come from the Intent in CreateContents; all three are
    /// sent with every invite, and the index and server id also pick the list fetched on refresh.
    /// </summary>
    private int m_RoomIdx = 0;

    private int m_ServerId = 0;

    private string m_RoomKey = string.Empty;

    private long m_Id = 0;

    private List<UISlider> m_SlideList = new List<UISlider>();

    private List<BoxCollider> m_BoxColliderList = new List<BoxCollider>();

    /// <summary>
    /// Rows filled since the last GetList, in fill order; UpdateCoolTime searches it by UserID to
    /// find the row of the friend just invited, and GetList clears it before each rebuild.
    /// </summary>
    private List<UIMailItemDisplayInfo> friendItemList = new List<UIMailItemDisplayInfo>();

    /// <summary>
    /// The filtered, sorted friend list that every GetList call receives; the response handlers
    /// edit its entries in place, so a later rebuild shows their new InviteState or Connected
    /// values.
    /// </summary>
    private List<FriendlyMatchFriendList> m_List;

    /// <summary>
    /// User ids already in the room; a refresh removes these users from the fetched list, and
    /// RefreashListByMatch and UpdateRoomInfo replace it.
    /// </summary>
    private List<long> m_MatchPlayerUidList;

    public override void CreateContents()
    {
        // BackButton closes the view only while this flag is true.
        AllowBackKey = true;

        m_Title.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 139);
        m_Refresh.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 494);

        // Nothing is shown unless the Intent carries "FriendList"; the other keys are then read
        // without checks, and the (int) casts need the stored values to be boxed ints or they
        // throw.
        if (Intent != null)
        {
            if (Intent.ContainsKey("FriendList"))
            {
                m_MatchPlayerUidList = Intent["RoomFriendList"] as List<long>;
                m_List = Intent["FriendList"] as List<FriendlyMatchFriendList>;
                m_ServerId = (int)Intent["ServerId"];
                m_RoomKey = Intent["RoomKey"].ToString();
                m_RoomIdx = (int)Intent["RoomId"];

                // An empty or null list never reaches GetList, so the scroll stays uninitialized
                // until a refresh succeeds.
                if (m_List != null)
                {
                    if (m_List.Count > 0)
                    {
                        // Entries already at InviteState 10 when the list arrives are dropped; the
                        // state-10 row style in GetList only appears for entries
                        // ResponseBattleInvite marks while this view is open.
                        m_List.RemoveAll((item) => {
                            return item.InviteState == 10;
                        });

                        m_List.Sort(SortList);

                        GetList(m_List);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Comparison for List.Sort that puts higher Connected values first, for example 1 before 0.
    /// Equal values compare as 0 and List.Sort is unstable, so friends with the same Connected
    /// value can change order between sorts.
    /// </summary>
    private int SortList(FriendlyMatchFriendList friend1, FriendlyMatchFriendList friend2)
    {
        if (friend1.Connected > friend2.Connected)
        {
            return -1;
        }
        else if (friend1.Connected < friend2.Connected)
        {
            return 1;
        }

        return 0;
    }

    public override void DestroyContents()
    {

    }

    /// <summary>
    /// The back key closes the view the same way as the close button, but only while AllowBackKey
    /// is set.
    /// </summary>
    protected override void BackButton()
    {
        if (AllowBackKey)
        {
            OnClickCloseViewControll();
        }
    }

    /// <summary>
    /// The socket client is a singleton that outlives this view, so both handlers are removed here
    /// to stop responses from reaching a destroyed view.
    /// </summary>
    private void OnDestroy()
    {
        UnityHelper.MonoSingleton<LobbyClient>.Instance.SocketClient.RemovePacketEventListener(UnityHelper.Network.Signal.RespFriendBattleInvite, ResponseBattleInvite);
        UnityHelper.MonoSingleton<LobbyClient>.Instance.SocketClient.RemovePacketEventListener(UnityHelper.Network.Signal.RespFriendBattleInviteResult, ResponseBattleInviteResult);
    }

    public void OnClickCloseViewControll()
    {
        SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this, true);
    }

    /// <summary>
    /// Fetches a fresh list for the current server and room; ResponseBattleInviteList rebuilds the
    /// rows when it answers.
    /// </summary>
    public void OnClickRefresh()
    {
        WebRequest.BattlePlayerList(m_ServerId, m_RoomIdx, ResponseBattleInviteList);
    }

    void ResponseBattleInviteList(WebResponse.ResponseData response)
    {
        // A failed response changes nothing, so the old list and rows stay on screen.
        if(response.Success)
        {
            WebResponseFriendlyMatchInviteList ret = WebResponseFriendlyMatchInviteList.Create(response);
            // The server's list replaces m_List completely, so any InviteState or Connected value
            // set locally by the socket handlers is replaced by whatever the response carries.
            m_List = ret.Value.current;
            
            if(m_List!=null)
            {
                if(m_MatchPlayerUidList!=null)
                {
                    // For each user already in the room, only the first matching entry is removed.
                    // Find runs at once inside the loop, so the lambda reads the current value of
                    // i.
                    for (int i = 0;  i < m_MatchPlayerUidList.Count; i++)
                    {
                        var find = m_List.Find((item) => {
                            return item.UserId == m_MatchPlayerUidList[i];
                        });


                        if(find!=null)
                        {
                            m_List.Remove(find);
                        }
                    }
                }

                // The same state-10 filter as CreateContents, applied after the room filter.
                m_List.RemoveAll((item) => {
                    return item.InviteState == 10;
                });

                // A list of zero or one entries needs no sort.
                if (m_List.Count > 1)
                {
                    m_List.Sort(SortList);
                }

                GetList(m_List);
            }
        }
    }

    /// <summary>
    /// Stops the cooldown tween of every listed user without completing it, so their OnComplete
    /// callbacks do not run.
    /// </summary>
    private void ResetTimer()
    {
        if (m_List != null)
        {
            for (int i = 0; i < m_List.Count; i++)
            {
                if (DOTween.IsTweening(m_List[i].UserId, false))
                {
                    DOTween.Kill(m_List[i].UserId, false);
                }
            }
        }
    }

    /// <summary>
    /// Bound by name to each row's click in GetList, with the row's user id and collider as
    /// arguments. It stores both fields before UpdateCoolTime, which reads m_SelectBoxCollider, and
    /// starts the gauge before sending, so the cooldown runs whatever the server answers.
    /// </summary>
    public void OnClickInvite(long userID, BoxCollider collider)
    {
        m_Id = userID;
        m_SelectBoxCollider = collider;


        UpdateCoolTime(m_Id);

        RequestFriendBattleInvite request = new RequestFriendBattleInvite();
        request.sUserID = SingletonGO<UserAccount>.Instance.UserInfo.UserId;
        request.rUserID = userID;
        request.BattleIp = UnityHelper.MonoSingleton<LobbyClient>.Instance.BattleIp;
        request.BattlePort = UnityHelper.MonoSingleton<LobbyClient>.Instance.BattlePort;
        request.RoomIdx = m_RoomIdx;
        request.RoomKey = m_RoomKey;
        request.sNickname = SingletonGO<UserAccount>.Instance.UserInfo.NickName;
        request.sCharIdx = SingletonGO<UserAccount>.Instance.UserInfo.CurDeck.UserChar.CharIdx;
        request.sCharLevel = SingletonGO<UserAccount>.Instance.UserInfo.CurDeck.UserChar.Level;
        request.ServerId = m_ServerId;


        // Each signal's handler is removed and added again before every send; both handlers remove
        // themselves when their first response arrives, so each handles one response for each
        // invite sent.
        UnityHelper.MonoSingleton<LobbyClient>.Instance.SocketClient.RemovePacketEventListener(UnityHelper.Network.Signal.RespFriendBattleInvite, ResponseBattleInvite);
        UnityHelper.MonoSingleton<LobbyClient>.Instance.SocketClient.AddPacketEventListener(UnityHelper.Network.Signal.RespFriendBattleInvite, ResponseBattleInvite);

        UnityHelper.MonoSingleton<LobbyClient>.Instance.SocketClient.RemovePacketEventListener(UnityHelper.Network.Signal.RespFriendBattleInviteResult, ResponseBattleInviteResult);
        UnityHelper.MonoSingleton<LobbyClient>.Instance.SocketClient.AddPacketEventListener(UnityHelper.Network.Signal.RespFriendBattleInviteResult, ResponseBattleInviteResult);

        UnityHelper.Network.PacketSend.Send(UnityHelper.MonoSingleton<LobbyClient>.Instance.SocketClient, request);
    }

    /// <summary>
    /// Marks the invited entry with InviteState 1 and, if its row is among the filled rows,
    /// switches that row to the countdown view and starts the gauge.
    /// </summary>
    private void UpdateCoolTime(long targetUserID)
    {
        var find = friendItemList.Find((value) =>
        {
            return value.UserID == targetUserID;
        });

        // Stays 0 when the user is not in m_List; ShowSlideChange receives it but does not read
        // it.
        int index = 0;

        for (int i = 0; i < m_List.Count; i++)
        {
            if (m_List[i].UserId == targetUserID)
            {
                m_List[i].InviteState = 1;
                index = i;
                break;
            }
        }

        // When the row is not in friendItemList, only InviteState changes; GetList's callback
        // starts the gauge when it next fills that row with state 1.
        if (find != null)
        {
            m_SelectBoxCollider.enabled = false;
            int curvalue = 10;

            find.Adventure.gameObject.SetActive(false);
            find.SenderName.gameObject.SetActive(false);
            find.LeftTime.gameObject.SetActive(true);
            find.LeftTime.text = curvalue.ToString();
            find.Gauge.gameObject.SetActive(true);
            find.spriteSelect.gameObject.SetActive(false);
            ShowSlideChange(targetUserID, find.Gauge, find.Adventure.gameObject, find.MailInfo.gameObject, find.LeftTime.gameObject, m_SelectBoxCollider, index, find.LeftTime);
        }
    }

    /// <summary>
    /// Handles the invited friend's answer. The listener is removed first, so at most one result
    /// per invite is handled.
    /// </summary>
    private void ResponseBattleInviteResult(UnityHelper.Network.PacketEvent packetEvent)
    {
        UnityHelper.MonoSingleton<LobbyClient>.Instance.SocketClient.RemovePacketEventListener(UnityHelper.Network.Signal.RespFriendBattleInviteResult, ResponseBattleInviteResult);

        ResponseFriendBattleInviteResult response = packetEvent.Create<ResponseFriendBattleInviteResult>();

        // Only REJECT is acted on, with a toast naming the friend; other results change nothing
        // here.
        switch (response.Result)
        {
            case ResponseFriendBattleInviteResult.State.REJECT:
                for (int i = 0; i < m_List.Count; i++)
                {
                    if (m_List[i].UserId == response.rUserID)
                    {
                        SingletonGO<ViewControllerMGR>.Instance.ShowToast(
                            string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 1014), m_List[i].NickName)
                            , 0, Global.ToastType.toast_default, 2f);
                        break;
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Handles the server's first reply to an invite: it marks the entry and shows a toast, but no
    /// case rebuilds the rows, so the new state shows only when GetList next fills them.
    /// </summary>
    private void ResponseBattleInvite(UnityHelper.Network.PacketEvent packetEvent)
    {
        UnityHelper.MonoSingleton<LobbyClient>.Instance.SocketClient.RemovePacketEventListener(UnityHelper.Network.Signal.RespFriendBattleInvite, ResponseBattleInvite);

        ResponseFriendBattleInvite response = packetEvent.Create<ResponseFriendBattleInvite>();

        switch (response.Result)
        {
            case ResponseFriendBattleInvite.State.PLAYING:
            case ResponseFriendBattleInvite.State.MATCHING:
                for (int i = 0; i < m_List.Count; i++)
                {
                    if (m_List[i].UserId == response.rUserID)
                    {
                        // State 10 makes GetList show the row with text 899, no invite button and
                        // a disabled collider, and a later refresh drops the entry from the list.
                        m_List[i].InviteState = 10;
                        SingletonGO<ViewControllerMGR>.Instance.ShowToast(
                            string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 482), m_List[i].NickName)
                            , 0, Global.ToastType.toast_default, 2f);
                        break;
                    }
                }
                break;
            case ResponseFriendBattleInvite.State.DISCONNECTED:
                for (int i = 0; i < m_List.Count; i++)
                {
                    if (m_List[i].UserId == response.rUserID)
                    {
                        // Both fields are cleared, so the next rebuild takes the offline branch
                        // and formats LoginDate 0 as the last-login time.
                        m_List[i].Connected = 0;
                        m_List[i].LoginDate = 0;
                        SingletonGO<ViewControllerMGR>.Instance.ShowToast(
                            string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 1013), m_List[i].NickName)
                            , 0, Global.ToastType.toast_default, 2f);
                        break;
                    }
                }
                break;
            case ResponseFriendBattleInvite.State.DENIED:
                for (int i = 0; i < m_List.Count; i++)
                {
                    if (m_List[i].UserId == response.rUserID)
                    {
                        // State 99 shows text 896 with the collider disabled, and the cooldown's
                        // OnComplete leaves it disabled.
                        m_List[i].InviteState = 99;
                        SingletonGO<ViewControllerMGR>.Instance.ShowToast(
                            string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 481), m_List[i].NickName)
                            , 0, Global.ToastType.toast_default, 2f);
                        break;
                    }
                }
                break;
            // No change: the cooldown started by OnClickInvite simply runs on.
            case ResponseFriendBattleInvite.State.POSSIBLE:

                break;
        }
    }

    /// <summary>
    /// Gives the scroll a row count and a callback that fills one row from tList by its index;
    /// every caller in this class passes m_List.
    /// </summary>
    public void GetList(List<FriendlyMatchFriendList> tList)
    {
        // Rows are collected again as the scroll fills them, so entries from the previous list
        // cannot match a user id in UpdateCoolTime.
        friendItemList.Clear();

        // The callback keeps a reference to tList, so later changes to the same list object appear
        // when the scroll fills a row again.
        UIRecycleListScroll.OnInitializeItem onInitializeItem = (go, seq) => {
            try
            {
                UIMailItemDisplayInfo displayInfo = go as UIMailItemDisplayInfo;

                // UserID is set first because the friendItemList lookup and the cooldown tween id
                // both depend on it.
                displayInfo.UserID = tList[seq].UserId;

                if (displayInfo.NationSprite != null)
                {
                    var temp = SingletonGO<TableMGR>.Instance.CountryCodeData.FindFromNation(tList[seq].Nation);
                    if (temp != null)
                    {
                        displayInfo.NationSprite.spriteName = temp.IconName;
                    }
                }


                friendItemList.Add(displayInfo);

                displayInfo.Index = seq;
                BoxCollider collider = displayInfo.uiEventTrigger.GetComponent<BoxCollider>();


                // With no profile image the character card is drawn from the tables; otherwise the
                // picture is downloaded.
                if(string.IsNullOrEmpty(tList[seq].ProfileImage))
                {
                    // Row panels are placed one and two depth steps above the scroll's panel so
                    // the grade background draws over the row.
                    displayInfo.RootPanel.depth = m_FriendsListScroll.m_Panel.depth + 1;
                    displayInfo.GradeBGPanel.depth = m_FriendsListScroll.m_Panel.depth + 2;

                    CCharCardInfo charCardInfo = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(tList[seq].CharIdx, true);
                    if (charCardInfo != null)
                    {
                        // Sprite names come from the lowercased grade name: if the converter gave
                        // "S", the names would be grade_s, img_character_bg_grade_s,
                        // img_character_frame_grade_s and img_character_frame_grade_s2.
                        displayInfo.gradeSprite.spriteName = "grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(charCardInfo.Grade).ToLower();
                        displayInfo.gradeSpriteBg.spriteName = "img_character_bg_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(charCardInfo.Grade).ToLower();
                        displayInfo.gradeSpriteLine.spriteName = "img_character_frame_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(charCardInfo.Grade).ToLower();
                        displayInfo.frontGradeSpriteLine.spriteName = "img_character_frame_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(charCardInfo.Grade).ToLower() + "2";

                        displayInfo.levelLabel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 50), tList[seq].CharLevel.ToString());

                        // The icon needs a costume entry; without one the grade sprites are set
                        // but the icon texture is left as it was.
                        CostumeDataInfo costumedata = SingletonGO<TableMGR>.Instance.CostumeData.FindFromCostumeIdx(charCardInfo.CostumeIdx);
                        if (costumedata != null)
                        {
                            string characterIconName = SingletonGO<TableMGR>.Instance.ResCostumeData.FindCharIconStrFromResCostumeIdxnGrade(
                                costumedata.CostumeResIdx, (Global.GradeIdx)costumedata.EquipGrade, costumedata.EquipType, (Global.GradeIdx)charCardInfo.Grade);
                            displayInfo.gradeSpriteBg.gameObject.SetActive(true);
                            displayInfo.ItemIcon_Char.gameObject.SetActive(false);
                            displayInfo.iconTexture.mainTexture = ComUtils.AssetBundles.GetCharacterIcon(characterIconName);
                        }
                    }
                }
                else
                {
                    // ProfileImage is used as the user id in a profile picture URL and as the key
                    // for the local temp path of the download.
                    string profileimageUrl = string.Format("https://graph.facebook.com/{0}/picture?type=normal", tList[seq].ProfileImage);

                    string tempFullPath = ComUtils.GetTempFullPath(profileimageUrl, tList[seq].ProfileImage);


                    displayInfo.gradeSpriteLine.spriteName = "img_item_frame";
                    displayInfo.gradeSpriteBg.gameObject.SetActive(false);
                    displayInfo.ItemIcon_Char.gameObject.SetActive(true);

                    // The download puts the picture on ItemIcon_Char, which was just made visible
                    // in place of the grade background.
                    SingletonGO<NetworkMGR>.Instance.DownloadTexture(
                        profileimageUrl,
                        tempFullPath,
                        displayInfo.ItemIcon_Char
                        );
                }

                displayInfo.AdventureLabel.text = tList[seq].BattlePt.ToString();
                // Level comes from the stage whose range holds the friend's BattlePt in the
                // current PvP chapter. A null chapter or stage throws, and the catch below leaves
                // the name, status and click handler of this row unset.
                CPvpChaperInfo pvpChapterInfo = SingletonGO<TableMGR>.Instance.GetPvPChapterNameByID(SingletonGO<AppMGR>.Instance.PvpInfo.chapterId);
                CPvpStageInfo temp2 = SingletonGO<TableMGR>.Instance.GetPvpStageInfoByChapterId(pvpChapterInfo.ChapterID, tList[seq].BattlePt);
                int level = temp2.StageLV;
                   displayInfo.ExpLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 144) + level.ToString();
                displayInfo.nameLabel.text = tList[seq].NickName;



                // Only Connected == 1 counts as online; any other value takes the offline branch.
                if (tList[seq].Connected == 1)
                {
                    if (tList[seq].InviteState == 1)
                    {
                        // A running tween for this user means the invite is cooling down: at
                        // fullPosition 3.4 the cast truncates to 3, so 7 is shown; past 10 the
                        // value is clamped to 0.
                        int curvalue = 10;

                        if (DOTween.IsTweening(displayInfo.UserID, false))
                        {
                            var tweener = DOTween.TweensById(displayInfo.UserID, false);

                            curvalue = 10 - (int)tweener[0].fullPosition;
                            if (curvalue <= 0)
                            {
                                curvalue = 0;
                            }
                        }

                        // The row cannot be clicked during the countdown; ShowSlideChange's
                        // OnComplete enables it again.
                        collider.enabled = false;
                        displayInfo.Adventure.gameObject.SetActive(false);
                        displayInfo.SenderName.gameObject.SetActive(false);
                        displayInfo.ArenaNameLabel.gameObject.SetActive(false);
                        displayInfo.LeftTime.gameObject.SetActive(true);
                        displayInfo.LeftTime.text = curvalue.ToString();
                        displayInfo.Gauge.gameObject.SetActive(true);
                        displayInfo.spriteSelect.gameObject.SetActive(false);                        
                        ShowSlideChange(displayInfo.UserID, displayInfo.Gauge, displayInfo.Adventure.gameObject, displayInfo.MailInfo.gameObject, displayInfo.LeftTime.gameObject, collider, seq, displayInfo.LeftTime);
                    }
                    else
                    {
                        displayInfo.Adventure.gameObject.SetActive(true);

                        // States 10 and 99 lock the row and show a status text; Korean puts the
                        // text in SenderName, other languages in ArenaNameLabel.
                        if (tList[seq].InviteState == 10)
                        {
                            collider.enabled = false;
                            displayInfo.MailInfo.gameObject.SetActive(false);
                            if (AppSettings.Instance.CurrentLanguage == AppSettings.eSupportLanguage.kr)
                            {
                                displayInfo.SenderName.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 899);
                                displayInfo.SenderName.gameObject.SetActive(true);
                                displayInfo.ArenaNameLabel.gameObject.SetActive(false);
                            }
                            else
                            {
                                displayInfo.ArenaNameLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 899);
                                displayInfo.SenderName.gameObject.SetActive(false);
                                displayInfo.ArenaNameLabel.gameObject.SetActive(true);
                            }
                            displayInfo.spriteSelect.gameObject.SetActive(true);
                        }
                        else if (tList[seq].InviteState == 99)
                        {
                            collider.enabled = false;
                            displayInfo.MailInfo.gameObject.SetActive(false);
                            if (AppSettings.Instance.CurrentLanguage == AppSettings.eSupportLanguage.kr)
                            {
                                displayInfo.SenderName.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 896);
                                displayInfo.SenderName.gameObject.SetActive(true);
                                displayInfo.ArenaNameLabel.gameObject.SetActive(false);
                            }
                            else
                            {
                                displayInfo.ArenaNameLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 896);
                                displayInfo.SenderName.gameObject.SetActive(false);
                                displayInfo.ArenaNameLabel.gameObject.SetActive(true);

                            }
                            displayInfo.spriteSelect.gameObject.SetActive(true);
                        }
                        else
                        {
                            // Any other state is an invitable row: button text visible, selection
                            // mark hidden, collider enabled.
                            displayInfo.SenderName.gameObject.SetActive(false);
                            displayInfo.ArenaNameLabel.gameObject.SetActive(false);
                            displayInfo.MailInfo.gameObject.SetActive(true);
                            displayInfo.MailInfo.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 82);

                            displayInfo.spriteSelect.gameObject.SetActive(false);
                            collider.enabled = true;


                        }
                        // The countdown label and gauge are hidden for every non-cooldown state,
                        // because a recycled row may still show them from another friend.
                        displayInfo.LeftTime.gameObject.SetActive(false);
                        displayInfo.Gauge.gameObject.SetActive(false);
                    }

                    displayInfo.spriteNew.spriteName = "img_friend_contact_on";

                    displayInfo.MailInfo.color = Color.white;
                    displayInfo.MailInfo.effectStyle = UILabel.Effect.Outline8;

                    displayInfo.wearSprite.color = Color.white;
                    displayInfo.wearLabel.color = new Color32(21, 253, 228, 255);
                    displayInfo.wearLabel.text = "on";
                    displayInfo.LimitLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 465);
                }
                else
                {
                    // Offline rows cannot be clicked and show how long ago the friend last logged
                    // in.
                    collider.enabled = false;
                    displayInfo.Adventure.gameObject.SetActive(true);
                    displayInfo.SenderName.gameObject.SetActive(false);
                    displayInfo.ArenaNameLabel.gameObject.SetActive(false);
                    displayInfo.MailInfo.gameObject.SetActive(true);
                    displayInfo.spriteSelect.gameObject.SetActive(false);
                    displayInfo.LeftTime.gameObject.SetActive(false);
                    displayInfo.Gauge.gameObject.SetActive(false);
                    displayInfo.spriteNew.spriteName = "img_friend_contact_off";
                    displayInfo.MailInfo.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 600);
                    displayInfo.MailInfo.color = new Color32(19, 8, 45, 255);
                    displayInfo.MailInfo.effectStyle = UILabel.Effect.None;

                    displayInfo.wearSprite.color = new Color32(116, 131, 144, 255);
                    displayInfo.wearLabel.color = new Color32(112, 112, 112, 255);
                    displayInfo.wearLabel.text = "off";
                    displayInfo.LimitLabel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 601), ComUtils.GetFormatTimeFriend(tList[seq].LoginDate));

                }
                // The click calls OnClickInvite by name with the row's user id and collider as its
                // two parameters.
                EventDelegate tempdelegate = new EventDelegate(this, "OnClickInvite");

                EventDelegate.Parameter p = new EventDelegate.Parameter();
                p.value = tList[seq].UserId;
                p.expectedType = typeof(long);

                EventDelegate.Parameter p2 = new EventDelegate.Parameter();
                p2.obj = displayInfo.uiEventTrigger.GetComponent<BoxCollider>();
                p2.expectedType = typeof(BoxCollider);

                tempdelegate.parameters[0] = p;
                tempdelegate.parameters[1] = p2;

                // Rows are recycled, so the old handler is cleared first; otherwise one click
                // would also invite the friend previously shown in this row.
                displayInfo.uiEventTrigger.onClick.Clear();
                displayInfo.uiEventTrigger.onClick.Add(tempdelegate);
            }
            catch(Exception e)
            {
                // An exception is only logged, and the row stays as far as it was filled.
                Debug.LogWarning(e.Message);
            }
        };

        m_FriendsListScroll.onInitializeItem = onInitializeItem;
        // The callback is assigned before Init, so it is in place when the scroll fills rows.
        m_FriendsListScroll.Init(tList.Count, true);
    }

    /// <summary>
    /// Runs a ten-second linear tween of the gauge from its value to 0, writing the whole seconds
    /// left into label on each update. Its id is the user id, so GetList, RemoveTimer and
    /// ResetTimer can find it.
    /// </summary>
    void ShowSlideChange(long userID, UISlider slider, GameObject OffObj, GameObject OffLabelObj, GameObject Onobj, BoxCollider collider, int index, UILabel label)
    {
        slider.gameObject.SetActive(true);

        Tween tween = null;


        // A tween is already running for this user, so the gauge resumes instead of restarting.
        // For example, with 3.4 s elapsed, time is 6.6, the slider starts at 0.66, and the new
        // tween is moved to position 3.4, so it runs the remaining 6.6 s. The new tween carries
        // the user id as well, so Kill by id reaches every cooldown tween for this user.
        if (DOTween.IsTweening(userID, false))
        {
            tween = DOTween.TweensById(userID, false)[0];


            var time = 10 - tween.fullPosition;
            slider.value = time / 10f;
            tween = DOTween.To(()=> slider.value, value => slider.value = value, 0f, 10f).SetEase(Ease.Linear);
            tween.SetId(userID);
            tween.fullPosition = 10 - time;
        }
        else
        {
            // A new cooldown starts from a full gauge.
            slider.value = 1f;


            tween = DOTween.To(() => slider.value, value => slider.value = value, 0f, 10f).SetEase(Ease.Linear);
            tween.SetId(userID);
        }


        tween.OnComplete( () =>
        {
            // The entry is found by user id. Setting InviteState to -1 moves the entry out of the
            // cooldown state, so the next rebuild shows the invite row with its collider enabled.
            // An entry marked 10 or 99 keeps its state and its disabled collider.
            var entry = m_List.Find((item) => item.UserId == userID);
            bool keep = entry != null && (entry.InviteState == 10 || entry.InviteState == 99);
            if (entry != null && !keep) entry.InviteState = -1;
            // Restores the objects captured when the tween started: the normal row labels come
            // back and the gauge and countdown are hidden.
            OffObj.SetActive(true);
            OffLabelObj.SetActive(true);
            slider.gameObject.SetActive(false);
            Onobj.SetActive(false);
            if (!keep) collider.enabled = true;
        });

        tween.OnUpdate( () =>
        {
            // Shows whole seconds left, truncated: at fullPosition 0.5 it shows 10, at 9.9 it
            // shows 1, at the end 0.
            int curvalue = 10 - (int)tween.fullPosition;

            label.text = (curvalue).ToString();
        });
    }


    /// <summary>
    /// Drops every entry whose user id is in list, records list as the room's users, and rebuilds
    /// the rows. Cooldown tweens of the removed users keep running.
    /// </summary>
    public void RefreashListByMatch(List<long> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            for (int j = 0; j < m_List.Count; j++)
            {
                if (list[i] == m_List[j].UserId)
                {
                    m_List.Remove(m_List[j]);
                    // Stepping j back after a removal keeps the loop from skipping the entry that
                    // moved into slot j; with m_List [A, B, B] and list [B], both B entries are
                    // removed.
                    --j;
                }
            }
        }

        m_MatchPlayerUidList = list;

        GetList(m_List);
    }

    /// <summary>
    /// Takes the room's user ids from the response, removes each from the list, kills its cooldown,
    /// and rebuilds the rows. A null Users list changes nothing, not even the recorded room users.
    /// </summary>
    public void UpdateRoomInfo(ResponseGameUserInfo response)
    {
        if (response.Users != null)
        {
            List<long> temp = new List<long>();
            for (int i = 0; i < response.Users.Count; i++)
            {
                GameUserData user = response.Users[i];

                temp.Add(user.UserId);
            }

            for (int i = 0; i < temp.Count; i++)
            {
                for (int j = 0; j < m_List.Count; j++)
                {
                    if (m_List[j].UserId == temp[i])
                    {
                        // Only the first entry with that id is removed, then the search moves to
                        // the next room user.
                        m_List.RemoveAt(j);

                        RemoveTimer(temp[i]);
                        break;
                    }
                }
            }

            // The ids become the new room list that later refreshes filter out.
            m_MatchPlayerUidList = temp;
            GetList(m_List);
        }
    }

    /// <summary>
    /// Kills the user's cooldown tweens without completing them, so OnComplete does not run and the
    /// row's state and collider stay as they are.
    /// </summary>
    void RemoveTimer(long userID)
    {
        if (DOTween.IsTweening(userID, false))
        {
            DOTween.Kill(userID, false);
        }
    }
}
