/*
 * Runs the lobby's friend-management screen: a sortable list of the player's friends with delete
 * buttons, and a list of recommended or searched users with invite buttons. CreateContents reads
 * the friend list passed in Intent, sorts and shows it, and asks the server for recommendations.
 * Each web request answers through a callback that rebuilds the affected recycled list.
 * m_MarbleFriendList is re-sorted by the comparator named in m_SortType; m_RecommendList holds
 * what the invite list currently shows, and m_AdviceList keeps the last recommendations so
 * clearing a search can restore them. m_TargetUserId ties an invite tap to its reply.
 */
using System.Collections.Generic;
using UnityEngine;
using dalmeTra.BlueMarbleM.Client;


/// <summary>
/// Screen controller closed through ViewControllerMGR by BackButton; on teardown DestroyContents
/// hands back a result that asks for the friend list to be requested again.
/// </summary>
public sealed class LobbyUI_FriendManage : ViewController
{
    // フレンド追加検索TxtLabel
    public UILabel m_InputLabel;
    // 検索Input
    public UIInput m_Input;
    // 検索する
    public UISprite m_SearchSprite;
    // 検索BoxCollider
    public BoxCollider m_SearchCol;

    /// <summary>
    /// Collider of the refresh button; OnClickRefreash turns it off and FriendRecommendListCallBack
    /// turns it back on after any reply, so that button sends one recommendation request at a time.
    /// </summary>
    public BoxCollider m_RefreashCol;
    // フレンド追加おすすめリスト
    public UIRecycleListScroll m_RecycleRecommendList;
    // フレンド情報リスト
    public UIRecycleListScroll m_FriendInfoList;

    /// <summary>
    /// Sort drop-down panel; OnClickBatchButton flips its active state on each call.
    /// </summary>
    public GameObject m_BatchBg;
    /// <summary>
    /// Marker moved to the y position of the chosen sort option's label.
    /// </summary>
    public Transform m_SelectTrans;
    /// <summary>
    /// Shown only when m_MarbleFriendList is empty, after the initial load and after each delete.
    /// </summary>
    public UILabel m_ZeroLabel;
    /// <summary>
    /// Element 0 shows the tab title together with the friend count and the friend limit.
    /// </summary>
    public List<UILabel> m_FriendListToggleLabel = new List<UILabel>();
    /// <summary>
    /// Element 0 shows the current sort name; elements 1, 2 and 3 are the labels of the online,
    /// arena and nickname options, and their text is copied into element 0 when chosen.
    /// </summary>
    public List<UILabel> m_BatchLabelList = new List<UILabel>();

    // おすすめフレンド情報
    private List<Friend> m_RecommendList = new List<Friend>();
    // The recommendations as the server gave them, shown again when a search is cancelled.
    private List<Friend> m_AdviceList = new List<Friend>();
    // フレンドリスト
    private List<Friend> m_MarbleFriendList = new List<Friend>();
    // フレンド追加ID
    private long m_TargetUserId;
    //削除する名前
    private string m_DeleteNickName;
    // 追加ボタン押下後差し替えるスプライトと文字列
    private UISprite m_AskSprite;
    /// <summary>
    /// Set together with m_AskSprite just before an invite is sent, from the row's balloon sprite
    /// and the label for the current language.
    /// </summary>
    private UILabel m_AskLabel;

    // ソートType
    private int m_SortType;

    /// <summary>
    /// The search input starts empty, so the search button starts grey to match the empty-input
    /// state in OnInputLabel.
    /// </summary>
    void Start()
    {
        m_SearchSprite.color = new Color32(100, 100, 100, 255);
        // Highlights the online-order option, which CreateContents applies as the first sort.
        m_BatchLabelList[1].gradientBottom = ComUtils.SelectedSortType_LabelColor();
       
        // CreateContents overwrites this header with option 1's text when a friend list arrives in
        // Intent.
        m_BatchLabelList[0].text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, TXOUTGAMEUI.OUT_SOCIAL_LIST_SORT1);
    }

    static UI_CommonPopup.DelCancel s_DelCancel;

    public override void CreateContents()
    {
        AllowBackKey = true;


        // With no Intent, or no "FriendList" key, m_MarbleFriendList stays the empty list from its
        // initializer and the header below counts 0.
        if (Intent != null)
        {
            if (Intent.ContainsKey("FriendList"))
            {
                // The list in Intent is used as is, so sorting and later deletes change that same
                // List instance.
                m_MarbleFriendList = Intent["FriendList"] as List<Friend>;

                m_SortType = 0;

                // Online order is the default: m_SortType 0 matches BatchOnOff, and a later delete
                // re-sorts by m_SortType.
                m_MarbleFriendList.Sort(BatchOnOff);

                SetFriendList(m_MarbleFriendList);

                m_BatchLabelList[0].text = m_BatchLabelList[1].text;
                m_SelectTrans.localPosition = new Vector2(m_SelectTrans.localPosition.x, m_BatchLabelList[1].transform.localPosition.y);

                if (m_MarbleFriendList.Count > 0)
                {
                    m_ZeroLabel.gameObject.SetActive(false);
                }
                else
                {
                    m_ZeroLabel.gameObject.SetActive(true);
                }

                // The recommendation reply arrives later through FriendRecommendListCallBack and
                // fills the invite list.
                WebRequest.FriendRecommend(FriendRecommendListCallBack);

                SetFriendList(m_MarbleFriendList);

                // Clearing Intent means a later CreateContents call leaves the lists as they are
                // instead of reading them in again.
                Intent = null;
            }
            
        }

        //現在のマーブルフレンド
        m_FriendListToggleLabel[0].text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, TXOUTGAMEUI.OUT_SOCIAL_MANAGE_TAB1) + " : " + SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, TXOUTGAMEUI.OUT_SOCIAL_MANAGE_MB_FRIEND_COUNT), m_MarbleFriendList.Count, SingletonGO<TableMGR>.Instance.SystemInfoData.FindFromId("SOCIAL_MARBLE_FRIEND_LIMIT"));

        //友達管理画面流入アナリティクス
        AnalyticsManager.Instance.EnterSocialFriendManage();
    }

    public override void DestroyContents()
    {
        // The caller receives RequestFriendList = true through IntentReturn when this screen is
        // torn down.
        var result = new Dictionary<string, object>();
        result.Add("RequestFriendList", true);
        IntentReturn = result;
    }

    protected override void BackButton()
    {
        // While AllowBackKey is false the back key does nothing; CreateContents sets it to true.
        if (AllowBackKey)
        {
            SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this);
        }
    }

    //おすすめリスト
    private void FriendRecommendListCallBack(WebResponse.ResponseData response)
    {
        if (response.Success)
        {
            // On failure the lists stay unchanged; only the refresh collider is re-enabled.
            WebResponseFriendRecommendList friendRecommnadlist = WebResponseFriendRecommendList.Create(response);

            List<Friend> current = friendRecommnadlist.Value.current;

            SetRecommendList(current);
            // m_AdviceList and m_RecommendList now refer to the same List, so an invite that
            // removes a user from m_RecommendList also removes it from m_AdviceList.
            m_AdviceList = current;
        }

        m_RefreashCol.enabled = true;
    }

    //推薦フレンド情報のセット
    void SetRecommendList(List<Friend> RecommendList)
    {
        // Called by the recycled scroll for each row it fills, with seq as the index into
        // RecommendList; the closure keeps the list passed to this call.
        UIRecycleListScroll.OnInitializeItem f = (go, seq) =>
        {
            UIFriendDisplayInfo friendObject = go as UIFriendDisplayInfo;

            friendObject.Index = seq;

            // The row's root panel is drawn one step above the scroll panel and its grade
            // background one step above that.
            friendObject.RootPanel.depth = m_RecycleRecommendList.m_Panel.depth + 1;
            friendObject.GradeBGPanel.depth = m_RecycleRecommendList.m_Panel.depth + 2;

            SetUserInfo(friendObject, RecommendList[seq]);

            if (friendObject.NationSprite != null)
            {
                CountryCodeData.CountryCodeInfo info = SingletonGO<TableMGR>.Instance.CountryCodeData.FindFromNation(RecommendList[seq].Nation);
                if (info != null)
                {
                    friendObject.NationSprite.spriteName = info.IconName;
                }
            }

            //推薦リストで申請可能な場合、フレンド申請する
            if (RecommendList[seq].friendInvate == 1)
            {
                //申請を押せるように差し替える
                friendObject.SendBalloonSprite.spriteName = "btn_friend_ask";
                friendObject.RequestFriendMatchLabel.effectColor = new Color32(156, 66, 17, 255);

                // Japanese uses RequestFriendMatchLabel with the collab effect object; other
                // languages use ExpLabel with the other effect object, and the same split picks
                // the label parameter below.
                if (AppSettings.Instance.CurrentLanguage == AppSettings.eSupportLanguage.jp)
                {
                    friendObject.RequestFriendMatchLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, TXOUTGAMEUI.OUT_SOCIAL_MANAGE_RC_FRIEND_INVIT_BUTTON);
                    
                    friendObject.RequestFriendMatchLabel.gameObject.SetActive(true);
                    friendObject.ExpLabel.gameObject.SetActive(false);

                    friendObject.FXCollaboObj.SetActive(false);
                }
                else
                {
                    friendObject.ExpLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, TXOUTGAMEUI.OUT_SOCIAL_MANAGE_RC_FRIEND_INVIT_BUTTON);
                    
                    friendObject.RequestFriendMatchLabel.gameObject.SetActive(false);
                    friendObject.ExpLabel.gameObject.SetActive(true);

                    friendObject.FXHaveObj.SetActive(false);
                }
            }
            else
            {
                //フレンド申請はできないように差し替える
                friendObject.SendBalloonSprite.spriteName = "btn_friend_pvp_start";
                friendObject.RequestFriendMatchLabel.effectColor = new Color32(76, 35, 169, 255);

                if (AppSettings.Instance.CurrentLanguage == AppSettings.eSupportLanguage.jp)
                {
                    friendObject.RequestFriendMatchLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, TXOUTGAMEUI.OUT_SOCIAL_MAIN_LIST_PVP_INVIT_BUTTON1);                  
                    friendObject.RequestFriendMatchLabel.gameObject.SetActive(true);
                    friendObject.ExpLabel.gameObject.SetActive(false);

                    friendObject.FXCollaboObj.SetActive(true);
                }
                else
                {
                    friendObject.ExpLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, TXOUTGAMEUI.OUT_SOCIAL_MAIN_LIST_PVP_INVIT_BUTTON1);

                    friendObject.RequestFriendMatchLabel.gameObject.SetActive(false);
                    friendObject.ExpLabel.gameObject.SetActive(true);

                    friendObject.FXHaveObj.SetActive(true);
                }
            }

            // NGUI resolves the handler by method name, so renaming OnClickRequestFriend breaks
            // the binding; the four parameters below must match its signature in order: long,
            // UISprite, int, UILabel.
            EventDelegate clickEvent = new EventDelegate(this, "OnClickRequestFriend");

            EventDelegate.Parameter parameterSeq = new EventDelegate.Parameter();
            parameterSeq.value = RecommendList[seq].uId;
            parameterSeq.expectedType = typeof(long);

            EventDelegate.Parameter parameterSprite = new EventDelegate.Parameter();
            parameterSprite.obj = friendObject.SendBalloonSprite;
            parameterSprite.expectedType = typeof(UISprite);
            
            //0:通常、1:HAPPYフレンド申請
            //フレンド申請のタイプを送る
            EventDelegate.Parameter parameterInviteState = new EventDelegate.Parameter();
            parameterInviteState.value = RecommendList[seq].friendInvate;
            parameterInviteState.expectedType = typeof(int);

            EventDelegate.Parameter parameterLabel = new EventDelegate.Parameter();
            
            if (AppSettings.Instance.CurrentLanguage == AppSettings.eSupportLanguage.jp)
            {
                parameterLabel.obj = friendObject.RequestFriendMatchLabel;
            }
            else
            {
                parameterLabel.obj = friendObject.ExpLabel;
            }

            parameterLabel.expectedType = typeof(UILabel);

            clickEvent.parameters[0] = parameterSeq;
            clickEvent.parameters[1] = parameterSprite;
            clickEvent.parameters[2] = parameterInviteState;
            clickEvent.parameters[3] = parameterLabel;

            // Rows are reused as the list scrolls, so the old handler is removed before the new
            // one is added; without this, handlers would stack up.
            friendObject.EventButton1.onClick.Clear();
            friendObject.EventButton1.onClick.Add(clickEvent);
        };

        m_RecycleRecommendList.onInitializeItem = f;
        m_RecycleRecommendList.Init(RecommendList.Count, true);

        // m_RecommendList is whatever list this call shows, recommendations or search results, and
        // is what FriendInviteListCallBack searches for the invited user.
        m_RecommendList = RecommendList;
    }

    //フレンド情報のセット
    void SetFriendList(List<Friend> FriendList)
    {
        // Fills each recycled friend row on demand, with seq indexing the FriendList passed to
        // this call.
        UIRecycleListScroll.OnInitializeItem f = (go, seq) =>
        {
            UIFriendDisplayInfo friendObject = go as UIFriendDisplayInfo;

            friendObject.Index = seq;

            friendObject.PvpPointLabel.text = FriendList[seq].battlePoint.ToString();

            friendObject.RootPanel.depth = m_FriendInfoList.m_Panel.depth + 1;
            friendObject.GradeBGPanel.depth = m_FriendInfoList.m_Panel.depth + 2;
            
            SetUserInfo(friendObject, FriendList[seq]);

            if (friendObject.NationSprite != null)
            {
                CountryCodeData.CountryCodeInfo info = SingletonGO<TableMGR>.Instance.CountryCodeData.FindFromNation(FriendList[seq].Nation);
                if (info != null)
                {
                    friendObject.NationSprite.spriteName = info.IconName;
                }
            }

            // Clearing first leaves SNS rows with no handler, so tapping their button does
            // nothing.
            friendObject.EventButton1.onClick.Clear();

            //MARBLEフレンドの場合、削除できるようにする
            if (FriendList[seq].sType != (int)Global.FriendType.SNS)
            {
                EventDelegate clickEvent = new EventDelegate(this, "OnClickDeleteFriend");

                EventDelegate.Parameter parameter = new EventDelegate.Parameter();
                parameter.value = FriendList[seq];
                parameter.expectedType = typeof(Friend);

                clickEvent.parameters[0] = parameter;

                friendObject.EventButton1.onClick.Clear();
                friendObject.EventButton1.onClick.Add(clickEvent);
            }
        };

        m_FriendInfoList.onInitializeItem = f;
        m_FriendInfoList.Init(FriendList.Count, false);
    }

    /// <summary>
    /// Fills the name, arena grade, portrait and last-access fields of one row for both lists.
    /// </summary>
    private void SetUserInfo(UIFriendDisplayInfo FriendObject, Friend FriendInfo)
    {
        FriendObject.nameLabel.text = FriendInfo.nickname;

        //寄宿キャラ
        FriendObject.wearSprite.gameObject.SetActive(false);

        // The grade label uses the local player's current PvP chapter and the friend's battlePoint
        // to look up the stage level.
        CPvpChaperInfo pvpInfo = SingletonGO<TableMGR>.Instance.GetPvPChapterNameByID(SingletonGO<AppMGR>.Instance.PvpInfo.chapterId);
        CPvpStageInfo stageInfo = SingletonGO<TableMGR>.Instance.GetPvpStageInfoByChapterId(pvpInfo.ChapterID, FriendInfo.battlePoint);
        FriendObject.ArenaGradeLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, TXOUTGAMEUI.OUT_ARENA) + stageInfo.StageLV.ToString();

        // Only the FRIEND and SNS types are handled; for any other type the grade and portrait
        // objects keep the state left on the recycled row.
        switch (FriendInfo.sType)
        {
            case ((int)Global.FriendType.FRIEND):
                FriendObject.FaceBookProFileImage.gameObject.SetActive(false);

                CCharCardInfo charCardInfo = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(FriendInfo.charIdx);
                if (charCardInfo != null)
                {
                    // The grade name is lower-cased and becomes the suffix of the sprite names;
                    // the front frame sprite name also gets a 2 appended.
                    FriendObject.gradeSprite.spriteName = "grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(charCardInfo.Grade).ToLower();

                    FriendObject.gradeSpriteBg.spriteName = "img_character_bg_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(charCardInfo.Grade).ToLower();
                    FriendObject.gradeSpriteLine.spriteName = "img_character_frame_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(charCardInfo.Grade).ToLower();
                    FriendObject.frontGradeSpriteLine.spriteName = "img_character_frame_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(charCardInfo.Grade).ToLower() + 2;

                    CostumeDataInfo costumeInfo = SingletonGO<TableMGR>.Instance.CostumeData.FindFromCostumeIdx(charCardInfo.CostumeIdx);
                    // With no costume entry the icon texture keeps what the recycled row last
                    // showed, though it is still activated below.
                    if (costumeInfo != null)
                    {
                        string iconPath = SingletonGO<TableMGR>.Instance.ResCostumeData.FindCharIconStrFromResCostumeIdxnGrade(costumeInfo.CostumeResIdx, (Global.GradeIdx)costumeInfo.EquipGrade, costumeInfo.EquipType, (Global.GradeIdx)charCardInfo.Grade);

                        FriendObject.iconTexture.mainTexture = ComUtils.AssetBundles.GetCharacterIcon(iconPath);
                    }

                    FriendObject.gradeSprite.gameObject.SetActive(true);

                    FriendObject.gradeSpriteBg.gameObject.SetActive(true);
                    FriendObject.gradeSpriteLine.gameObject.SetActive(true);
                    FriendObject.frontGradeSpriteLine.gameObject.SetActive(true);
                    FriendObject.iconTexture.gameObject.SetActive(true);
                }

                break;
            case ((int)Global.FriendType.SNS):
               // For SNS friends pfImg is used both in the remote profile picture URL and as the
               // key of the temp file the picture is cached in.
               string url = string.Format("https://graph.facebook.com/{0}/picture?type=normal", FriendInfo.pfImg);

                //URLからtempPathのアクセス文字列を作成して返す
                string path = ComUtils.GetTempFullPath(url, FriendInfo.pfImg);

                // SNS rows hide the grade visuals and character icon and show the downloaded
                // profile picture instead, in a plain item frame.
                FriendObject.gradeSprite.gameObject.SetActive(false);

                FriendObject.gradeSpriteBg.gameObject.SetActive(false);
                FriendObject.iconTexture.gameObject.SetActive(false);
                FriendObject.frontGradeSpriteLine.gameObject.SetActive(false);

                FriendObject.gradeSpriteLine.spriteName = "img_item_frame";

                SingletonGO<NetworkMGR>.Instance.DownloadTexture(url, path, FriendObject.FaceBookProFileImage);

                FriendObject.FaceBookProFileImage.gameObject.SetActive(true);

                break;
        }

        //オンラインなら　そうじゃないなら　最終ログイン日
        if (FriendInfo.on == 0)
        {
            FriendObject.LastAccessLabel.gameObject.SetActive(true);
            FriendObject.LastAccessLabel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, TXOUTGAMEUI.OUT_FRIEND_LIST_FINAL_CONNECTION), ComUtils.GetFormatTimeFriend(FriendInfo.logindate));
        }
        else
        {
            FriendObject.LastAccessLabel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, TXOUTGAMEUI.OUT_FRIEND_LIST_FINAL_CONNECTION), ComUtils.GetFormatTimeFriend(60));
        }
    }

    //フレンド削除
    private void OnClickDeleteFriend(Friend TargetUser)
    {
        // Kept in a field so FriendDeleteListCallBack can name the removed friend in its toast.
        m_DeleteNickName = TargetUser.nickname;

        // The delete request is sent only when the popup is confirmed; cancelling closes it with
        // no request.
        UI_CommonPopup.DelOk _delOk = delegate
        {
            WebRequest.FriendDelete(TargetUser.uId, FriendDeleteListCallBack);            
        };

        // Cancelコールバック
        UI_CommonPopup.DelCancel _delCancel = delegate
        {
            return;
        };

        string _mes = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, TXOUTGAMEUI.OUT_SOCIAL_MANAGE_MB_FRIEND_DELETE_POP), m_DeleteNickName);
        SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut(string.Empty, _mes, _delOk, _delCancel,
                                                              null, null, null,
                                                              string.Empty, string.Empty);
        //ロビートップメニュー
        LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(RootView.GetComponent<UIPanel>().depth - 2);
    }

    /// <summary>
    /// Rebuilds the friend list from the server reply, keeping only FRIEND entries, then re-applies
    /// the current sort; failed replies change nothing and show no toast.
    /// </summary>
    private void FriendDeleteListCallBack(WebResponse.ResponseData response)
    {
        if (response.Success)
        {
            WebResponseFriendList friendlist = WebResponseFriendList.Set(response);

            m_MarbleFriendList.Clear();

            var current = friendlist.Value.current;
            for (int i = 0; i < current.Count; i++)
            {
                if (current[i].sType == (int)Global.FriendType.FRIEND)
                {
                    m_MarbleFriendList.Add(current[i]);
                }
            }                                   

            if (m_MarbleFriendList.Count > 0)
            {
                m_ZeroLabel.gameObject.SetActive(false);
            }
            else
            {
                m_ZeroLabel.gameObject.SetActive(true);
            }

            // This toggle and the one inside the chosen sort method cancel out, so the sort panel
            // keeps its visibility; m_SortType only ever holds 0, 1 or 2, so exactly one branch
            // below runs.
            OnClickBatchButton();

            switch(m_SortType)
            {
                case 0:
                    OnClickBatchOnOff();
                    break;
                case 1:
                    OnClickBatchArena();
                    break;
                case 2:
                    OnClickBatchNickName();
                    break;
            }            

            SingletonGO<ViewControllerMGR>.Instance.ShowToast(string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, TXOUTGAMEUI.OUT_SOCIAL_MANAGE_MB_FRIEND_DELETE_SUCCESSS), m_DeleteNickName), 0, Global.ToastType.toast_default, 1f);
        }
    }

    //おすすめ申請できるまで
    private void OnClickRequestFriend(long TargetUserId, UISprite AskSprite, int InviteState, UILabel AskLabel)
    {
        //フレンド申請できる場合のみ
        if (InviteState == (int)Global.FriendInviteState.FRIEND_INVITE_APPLICATION)
        {
            bool AlreadyFriend = false;

            // A user already in the friend list gets the overlap toast and no request.
            if (m_MarbleFriendList != null)
            {
                for (int i = 0; i < m_MarbleFriendList.Count; i++)
                {
                    if (m_MarbleFriendList[i].uId == TargetUserId)
                    {
                        AlreadyFriend = true;
                        break;
                    }
                }
            }

            if (!AlreadyFriend)
            {
                // m_TargetUserId stays set until FriendInviteListCallBack resets it to 0, so
                // repeated taps on the same user while a request is pending are ignored.
                if (m_TargetUserId != TargetUserId)
                {
                    m_TargetUserId = TargetUserId;

                    //フレンドがいっぱいになる前に送信する 現在のフレンド数は通信してないので最新ではないので押された人を除いた人数で比較
                    if (m_MarbleFriendList.Count < SingletonGO<TableMGR>.Instance.SystemInfoData.FindFromId("SOCIAL_MARBLE_FRIEND_LIMIT"))
                    {
                        m_AskSprite = AskSprite;
                        m_AskLabel = AskLabel;

                        WebRequest.FriendInvite(TargetUserId, FriendInviteListCallBack);
                    }
                    else
                    {
                        // m_TargetUserId was already set above, so another tap on the same user
                        // shows nothing until a different user is tapped.
                        SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, TXOUTGAMEUI.OUT_SOCAIL_FRAND_REQUEST_FAIL1), 0, Global.ToastType.toast_default, 1f);
                    }
                }
            }
            else
            {
                SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, TXOUTGAMEUI.OUT_SOCAIL_FRAND_OVERLAP), 0, Global.ToastType.toast_default, 1f);
            }
        }
    }

    /// <summary>
    /// Success and failure both drop the invited user from m_RecommendList, rebuild the invite list
    /// and reset m_TargetUserId to 0 so the next tap can send.
    /// </summary>
    private void FriendInviteListCallBack(WebResponse.ResponseData response)
    {
        if (response.Success)
        {
            // Stays empty if the user is no longer in m_RecommendList, for example after the list
            // was replaced by a search, and the toast is then formatted with an empty name.
            string targetName = string.Empty;

            for (int i = 0; i < m_RecommendList.Count; i++)
            {                
                if (m_RecommendList[i].uId == m_TargetUserId)
                {
                    targetName = m_RecommendList[i].nickname;
                    // When m_RecommendList is the same List as m_AdviceList, this also removes the
                    // user from the list a cancelled search restores.
                    m_RecommendList.Remove(m_RecommendList[i]);
                    break;
                }
            }

            SingletonGO<ViewControllerMGR>.Instance.ShowToast(string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, TXOUTGAMEUI.OUT_SOCAIL_FRAND_REQUEST_SUCCESSS), targetName), 0, Global.ToastType.toast_default, 1f);

            SetRecommendList(m_RecommendList);
            
            m_TargetUserId = 0;
        }
        //失敗したら
        else
        {            
            for (int i = 0; i < m_RecommendList.Count; i++)
            {
                if (m_RecommendList[i].uId == m_TargetUserId)
                {
                    m_RecommendList.Remove(m_RecommendList[i]);
                    break;
                }
            }

            SetRecommendList(m_RecommendList);
            
            m_TargetUserId = 0;

            // The server's own message is shown, after the list has already been rebuilt without
            // the user.
            SingletonGO<ViewControllerMGR>.Instance.ShowToast(response.ResponseMessage, 0, Global.ToastType.toast_default, 1f);
        }
    }

    //ボタンを押されたら
    public void OnClickSearchCancel()
    {
        // Same reset as the empty-input path in OnInputLabel, with the input also cleared.
        m_Input.value = string.Empty;
        m_SearchSprite.color = new Color32(100, 100, 100, 255);
        m_SearchCol.enabled = false;
        m_InputLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, TXOUTGAMEUI.OUT_SOCIAL_USER_SEARCH_NICKNAME);
        SetRecommendList(m_AdviceList);
    }

    /// <summary>
    /// Sends the label's current text as the search term; when the input is empty the label holds
    /// the placeholder text set in OnInputLabel.
    /// </summary>
    public void OnClickFriendSearch()
    {
        WebRequest.FriendSearch(m_InputLabel.text, FriendSearchListCallBack);
    }


    private void FriendSearchListCallBack(WebResponse.ResponseData response)
    {
        if(response.Success)
        {
            WebResponseFriendSearchList friendSearchlist = WebResponseFriendSearchList.Create(response);

            List<Friend> current = friendSearchlist.Value.current;

            
            // Search results are shown through SetRecommendList, which stores them in
            // m_RecommendList for the invite; the recommendations stay in m_AdviceList.
            SetRecommendList(current);
        }

        // Re-enabled after any reply, success or not.
        m_SearchCol.enabled = true;
    }

    //入力した時
    public void OnInputLabel()
    {
        // Empty input greys and disables the search button and shows the recommendations again;
        // any other value makes it white and clickable.
        if (m_Input.value == string.Empty)
        {
            m_SearchSprite.color = new Color32(100, 100, 100, 255);
            m_SearchCol.enabled = false;
            m_InputLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, TXOUTGAMEUI.OUT_SOCIAL_USER_SEARCH_NICKNAME);

            SetRecommendList(m_AdviceList);
        }
        else
        {
            m_SearchSprite.color = new Color(1, 1, 1, 1);
            m_SearchCol.enabled = true;
        }
    }

    //並び替えボタンが押されたら
    public void OnClickBatchButton()
    {
        if (m_BatchBg.activeSelf)
        {
            m_BatchBg.SetActive(false);
        }
        else
        {
            m_BatchBg.SetActive(true);
        }
    }

    //オンライン順に並び替え
    public void OnClickBatchOnOff()
    {
        m_SortType = 0;

        m_MarbleFriendList.Sort(BatchOnOff);

        SetFriendList(m_MarbleFriendList);

        OnClickBatchButton();

        m_BatchLabelList[0].text = m_BatchLabelList[1].text;
        m_SelectTrans.localPosition = new Vector2(m_SelectTrans.localPosition.x, m_BatchLabelList[1].transform.localPosition.y);
    }

    //試練順に並び替え
    public void OnClickBatchArena()
    {
        m_SortType = 1;

        m_MarbleFriendList.Sort(BatchArena);

        SetFriendList(m_MarbleFriendList);

        OnClickBatchButton();

        m_BatchLabelList[0].text = m_BatchLabelList[2].text;
        m_SelectTrans.localPosition = new Vector2(m_SelectTrans.localPosition.x, m_BatchLabelList[2].transform.localPosition.y);
    }

    //ニックネーム順に並び替え
    public void OnClickBatchNickName()
    {
        m_SortType = 2;

        m_MarbleFriendList.Sort(BatchNickName);

        SetFriendList(m_MarbleFriendList);

        OnClickBatchButton();

        m_BatchLabelList[0].text = m_BatchLabelList[3].text;
        m_SelectTrans.localPosition = new Vector2(m_SelectTrans.localPosition.x, m_BatchLabelList[3].transform.localPosition.y);
    }

    /// <summary>
    /// Orders higher on values first; when both are 0, the smaller logindate comes first, e.g. A(0,
    /// 30) before B(0, 120). Two online friends compare equal, and List&lt;T&gt;.Sort is not
    /// stable, so their order may change between sorts.
    /// </summary>
    private int BatchOnOff(Friend friendA, Friend friendB)
    {
        int onA = friendA.on;
        int onB = friendB.on;

        int logA = friendA.logindate;
        int logB = friendB.logindate;

        if (onA > onB)
        {
            return -1;
        }
        else if (onA < onB)
        {
            return 1;
        }
        else if (onA == 0)
        {
            if (logA < logB)
            {
                return -1;
            }
            else if (logA > logB)
            {
                return 1;
            }
            return 0;
        }
        return 0;
    }

    /// <summary>
    /// Higher battlePoint first, e.g. 1500 before 900; equal points fall back to BatchOnOff.
    /// </summary>
    private int BatchArena(Friend friendA, Friend friendB)
    {
        int CharacterGradeA = friendA.battlePoint;
        int CharacterGradeB = friendB.battlePoint;

        if (CharacterGradeA > CharacterGradeB)
        {
            return -1;
        }
        else if (CharacterGradeA < CharacterGradeB)
        {
            return 1;
        }
        else
        {
            return BatchOnOff(friendA, friendB);
        }
    }

    /// <summary>
    /// Groups by the first character, Korean (0), English letter (1), digit (2), other (3), then
    /// compares whole nicknames with culture-sensitive string.CompareTo; "Kim" and "7even" give
    /// groups 1 and 2, so "Kim" sorts first. Each nickname must have at least one character, since
    /// index 0 is read.
    /// </summary>
    private int BatchNickName(Friend friendA, Friend friendB)
    {
        string nicknameA = friendA.nickname;
        string nicknameB = friendB.nickname;

        int CompGroupA = IsKorean(nicknameA[0]) ? 0 //0:"한글" 가-I
                      : IsEnglish(nicknameA[0]) ? 1 //1:"영어" A~zz
                      : IsNumeric(nicknameA[0]) ? 2 //2:"숫자" 0~9
                      : 3; //3:"기타"                   
        int CompGroupB = IsKorean(nicknameB[0]) ? 0
                        : IsEnglish(nicknameB[0]) ? 1
                        : IsNumeric(nicknameB[0]) ? 2
                        : 3;

        if (CompGroupA < CompGroupB)
        {
            return -1;
        }
        else if (CompGroupA > CompGroupB)
        {
            return 1;
        }

        return nicknameA.CompareTo(nicknameB);
    }
       

    /// <summary>
    /// Covers the precomposed Hangul syllable block and the Hangul compatibility jamo block.
    /// </summary>
    bool IsKorean(char ch)
    {
        if (0xAC00 <= ch && ch <= 0xD7A3)
            return true; // 한글 완성형
        else if (0x3131 <= ch && ch <= 0x318E)
            return true; // 한글 자모

        return false;
    }

    /// <summary>
    /// Only ASCII letters count, so accented or full-width letters fall into group 3.
    /// </summary>
    bool IsEnglish(char ch)
    {
        if (0x0061 <= ch && ch <= 0x007A)
            return true; // 소문자
        else if (0x0041 <= ch && ch <= 0x005A)
            return true; // 대문자

        return false;
    }

    /// <summary>
    /// Only ASCII 0 to 9 count; full-width digits fall into group 3.
    /// </summary>
    bool IsNumeric(char ch)
    {
        if (0x0030 <= ch && ch <= 0x0039)
            return true; // 숫자 범위
        else
            return false;
    }

    //更新ボタンが押されたら
    public void OnClickRefreash()
    {
        // Disabled until FriendRecommendListCallBack answers, which replaces both the shown list
        // and m_AdviceList.
        m_RefreashCol.enabled = false;

        WebRequest.FriendRecommend(FriendRecommendListCallBack);
    }

    public void OnClickBeFriendRequest()
    {
    }

}
