/*
 * Shows a short profile popup for another user from a WebResponseFriendDeckInfo and drives its
 * friend-request button. init copies the three friend flags into fields, builds PvpinfoIntent for
 * the detailed view, then calls SetFriendRequest to pick the button layout. A button click sends
 * either an invite or a cancel, blocking input and the back key until the web callback releases
 * them. The detailed view opened by OnClickFriendInfo gets the same intent dictionary and reports
 * friend-state changes through SetRequestCallback, which keeps fields, intent and button in step.
 */
using dalmeTra.BlueMarbleM.Client;
using static dalmeTra.BlueMarbleM.Client.Global;
using dalmeTra.BlueMarbleM.Client.UI;
using System.Collections.Generic;
using UnityEngine;

public sealed class UI_FriendSimpleInfoPopup : ViewController
{
    public UICharacterDisplayInfo CharacterDisplayInfo;
    public UILabel NickNameLabel;
    public UILabel ArenaLabel;
    public UILabel ScoreLabel;
    public UISprite FriendInviteBG;
    public UISprite FriendInviteIcon;
    public UILabel FriendInviteLabel;

    public GameObject AlreadyFriendObj;

    /// <summary>
    /// Shared with the detailed view. Its friend keys are rewritten whenever the flags change, so a
    /// reopened view sees current values.
    /// </summary>
    private Dictionary<string, object> PvpinfoIntent;
    private long UserId;

    // 친구 상태와 요청
    private int Friend;
    private int FriendInvite;
    private int FriendRequest;

    /// <summary>
    /// Copies the friend state from the response and builds the intent handed to the detailed
    /// profile view. When there is no PVP info entry, the arena and score labels are left empty.
    /// </summary>
    public void init(WebResponseFriendDeckInfo DeckInfoList)
    {
        // Reopens input and the back key, which OnClickRequestFriend blocks while a request is
        // pending.
        UICamera.ignoreAllEvents = false;
        AllowBackKey = true;

        DeckInventory deckFormationInfo = DeckInfoList.UserCurrentDeckInventory;
        CUserDice curDice = DeckInfoList.sns_userinfo.current.CurDice;
        UserInfo userInfo = DeckInfoList.sns_userinfo.current;
        UserPvpInfo userPvpInfo = null;
        UserId = userInfo.UserId;
        Friend = DeckInfoList.friend;
        FriendInvite = DeckInfoList.friendInvite;
        FriendRequest = DeckInfoList.friendRequest;        

        // Only the first PVP entry is used.
        if (DeckInfoList.sns_PVPinfo.current.Count > 0)
            userPvpInfo = DeckInfoList.sns_PVPinfo.current[0];

        // Converts the 1-based deck index to 0-based. For example, DeckIdx 1 gives toggle index 0.
        int ResetToglueIdx = DeckInfoList.sns_userinfo.current.CurDeck.DeckIdx - 1;

        PvpinfoIntent = new Dictionary<string, object>();
        PvpinfoIntent.Add("PlayerInventory", true);
        PvpinfoIntent.Add("UserInventory", deckFormationInfo);
        PvpinfoIntent.Add("UserDice", curDice);
        PvpinfoIntent.Add("UserInfo", userInfo);
        PvpinfoIntent.Add("ResetToggleIdx", ResetToglueIdx);
        PvpinfoIntent.Add("TotalRank", DeckInfoList.TotalRank);
        PvpinfoIntent.Add("AranaRank", DeckInfoList.AranaRank);
        PvpinfoIntent.Add("friend", Friend);
        PvpinfoIntent.Add("friendInvite", FriendInvite);
        PvpinfoIntent.Add("friendRequest", FriendRequest);
        PvpinfoIntent.Add("ChangeNick", false);
        PvpinfoIntent.Add("IsChat", LobbySceneController.Instance.m_LobbyUITopMenu.m_ChatRoom);
        PvpinfoIntent.Add("IsSimpleInfo", this.gameObject);


        // The key is added only when PVP info exists, so the receiving view cannot rely on it
        // being present.
        if (userPvpInfo != null)
            PvpinfoIntent.Add("UserPvpInfo", userPvpInfo);

        // The chapter comes from the local player's PVP info, not the viewed user's. Its id is
        // paired with the viewed user's ptBattle to look up the stage level.
        CPvpChaperInfo cPvpChaperInfo = SingletonGO<TableMGR>.Instance.GetPvPChapterNameByID(SingletonGO<AppMGR>.Instance.PvpInfo.chapterId);

        CharacterDisplayInfo.SetDisplay(
            userInfo.CurDeck.UserChar.CharIdx,
            userInfo.CurDeck.UserChar.Level,
            userInfo.CurDeck.UserChar.CostumeIdx
            );

        NickNameLabel.text = userInfo.NickName;
        if (userPvpInfo != null)
        {
            CPvpStageInfo cPvpStageInfo = SingletonGO<TableMGR>.Instance.GetPvpStageInfoByChapterId(cPvpChaperInfo.ChapterID, userPvpInfo.ptBattle);
            ArenaLabel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 459), cPvpStageInfo.StageLV.ToString());
            ScoreLabel.text = userPvpInfo.ptBattle.ToString();
        }
        else
        {
            ArenaLabel.text = string.Empty;
            ScoreLabel.text = string.Empty;
        }

        SetFriendRequest();
    }    

    public void OnClickDirectMessage()
    {
        UnityHelper.MonoSingleton<CommunicationManager>.Instance.CommunicationClient.SendDirectMessage(UserId.ToString());
    }

    public void OnClickFriendInfo()
    {
        // Opens the detailed profile with the shared intent. SetRequestCallback receives its
        // result dictionary.
        ViewController vc = ViewControllerMGR.Instance.LoadAndInstantiate(
            AssetBundlePathes.Ui_Prefab_Lobby,
            LOBBY_UI_FRIEND_INFO,
            GameCommon.m_UiCenter,
            PvpinfoIntent,
            SetRequestCallback);

        // 레이어 체인지
        vc.gameObject.SetLayer((int)UILayerList.UI_PAIR, true);
        (vc as LobbyUI_PlayerDeckInfo).m_RootPanel.useSortingOrder = false;
    }

    /// <summary>
    /// Acts only when the result carries FriendRequest. It then also expects int values under
    /// Friend and FriendInvite, and copies all three into the fields and the intent before
    /// redrawing the button.
    /// </summary>
    void SetRequestCallback(Dictionary<string,object> dic)
    {
        // 팝업에서 친구신청을 받은 경우 제어
        if (dic.ContainsKey("FriendRequest"))
        {
            Friend = (int)dic["Friend"];
            FriendInvite = (int)dic["FriendInvite"];
            FriendRequest = (int)dic["FriendRequest"];

            PvpinfoIntent["friend"] = Friend;
            PvpinfoIntent["friendInvite"] = FriendInvite;
            PvpinfoIntent["friendRequest"] = FriendRequest;

            SetFriendRequest();
        }
    }

    /// <summary>
    /// With FriendRequest 1 the click cancels the pending request; otherwise it sends one. Each
    /// path past the early return waits for a callback that unblocks input.
    /// </summary>
    public void OnClickRequestFriend()
    {
        // 친구인 상태라면, 친구신청버튼이 보이지 않는다.
        if (Friend == 1 && FriendInvite != 1)
            return;

        // 입력 막고, 뒤로가기 막기
        UICamera.ignoreAllEvents = true;
        AllowBackKey = false;

        // 친구 요청 취소 또는 친구 요청
        if (FriendRequest == 1)
        {
            // 친구 요청 취소
            WebRequest.FriendInviteDeny(UserId, FriendRejectCallBack);
        }
        else
        {
            // 친구 요청
            WebRequest.FriendInvite(UserId, FriendInviteListCallBack);
        }
    }

    /// <summary>
    /// On success, marks the request as pending, mirrors it into the intent and switches the button
    /// to the cancel look. On failure, only the server message is toasted.
    /// </summary>
    void FriendInviteListCallBack(WebResponse.ResponseData response)
    {
        if (response.Success)
        {
            // 버튼 변경
            FriendRequest = 1;
            PvpinfoIntent["friendRequest"] = FriendRequest;

            FriendInviteBG.spriteName = "btn_friend_rejection";
            FriendInviteLabel.effectColor = new Color32(122, 28, 34, 255);
            FriendInviteLabel.transform.localPosition = new Vector3(0, -20, 0);
            FriendInviteLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 898);
            FriendInviteIcon.spriteName = "img_x";
            FriendInviteIcon.gameObject.SetActive(true);
            ViewControllerMGR.Instance.ShowToast(string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 498), NickNameLabel.text));
        }
        else
        {
            ViewControllerMGR.Instance.ShowToast(response.ResponseMessage);
        }

        // Runs on success and failure alike, releasing the block set in OnClickRequestFriend.
        UICamera.ignoreAllEvents = false;
        AllowBackKey = true;
    }

    /// <summary>
    /// On success, clears the pending flag and restores the request look. On failure, the flags and
    /// button stay unchanged.
    /// </summary>
    void FriendRejectCallBack(WebResponse.ResponseData response)
    {
        if (response.Success)
        {
            // 버튼 변경
            FriendRequest = 0;
            PvpinfoIntent["friendRequest"] = FriendRequest;

            FriendInviteBG.spriteName = "btn_friend_ask";
            FriendInviteLabel.effectColor = new Color32(156, 66, 17, 255);
            FriendInviteLabel.transform.localPosition = Vector3.zero;
            FriendInviteLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 495);
            FriendInviteIcon.gameObject.SetActive(false);
        }

        UICamera.ignoreAllEvents = false;
        AllowBackKey = true;
    }

    /// <summary>
    /// Picks one of three layouts. Friend 1 hides the button and shows AlreadyFriendObj.
    /// FriendInvite 1 gives a 115x88 button whose look depends on FriendRequest. Anything else
    /// gives an 88x88 button. For example, Friend 0, FriendInvite 1, FriendRequest 1 gives the
    /// rejection sprite with the x icon.
    /// </summary>
    private void SetFriendRequest()
    {
        if (Friend == 1)
        {
            AlreadyFriendObj.SetActive(true);
            FriendInviteBG.gameObject.SetActive(false);
            return;
        }
        else
        {
            AlreadyFriendObj.SetActive(false);
            FriendInviteBG.gameObject.SetActive(true);
            FriendInviteIcon.gameObject.SetActive(false);
        }

        if (FriendInvite == 1)
        {
            // 친구 요청이 온 상태
            FriendInviteBG.width = 115;
            FriendInviteBG.height = 88;

            if (FriendRequest != 1)
            {
                // 수락
                FriendInviteBG.spriteName = "btn_friend_ask";
                FriendInviteLabel.effectColor = new Color32(156, 66, 17, 255);
                FriendInviteLabel.transform.localPosition = Vector3.zero;
                FriendInviteLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 495);
                FriendInviteLabel.fontSize = 24;
            }
            else
            {
                // 거절
                FriendInviteBG.spriteName = "btn_friend_rejection";
                FriendInviteLabel.effectColor = new Color32(122, 28, 34, 255);
                FriendInviteLabel.transform.localPosition = new Vector3(0, -20, 0);
                FriendInviteLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 898);
                FriendInviteLabel.fontSize = 24;
                FriendInviteIcon.transform.localPosition = new Vector3(0, 14, 0);
                FriendInviteIcon.spriteName = "img_x";
                FriendInviteIcon.gameObject.SetActive(true);

            }
        }
        else
        {
            // 친구 요청이 없는 상태
            FriendInviteBG.spriteName = "icon_request_reject";
            FriendInviteBG.width = 88;
            FriendInviteBG.height = 88;
            FriendInviteLabel.effectColor = new Color32(163, 10, 58, 255);
            FriendInviteLabel.transform.localPosition = Vector3.zero;
            FriendInviteLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 897);
        }
    }

    protected override void BackButton()
    {
        // AllowBackKey is false while a friend request awaits its callback, so the back key is
        // ignored then.
        if (AllowBackKey)
            ViewControllerMGR.Instance.RemoveViewController(this);
    }
}
