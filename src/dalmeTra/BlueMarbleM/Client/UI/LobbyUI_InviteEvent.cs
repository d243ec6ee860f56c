/*
 * Runs a lobby panel for a Facebook friend-invite event. The panel has two views. The invite view
 * lists friends returned by the server, with a reward button per friend and a collect-all button.
 * The request view shows tiered rewards that unlock as more invites are sent. Server data arrives
 * through WebRequest callbacks that store the response in fields and then redraw a view, and the
 * Facebook connection runs as a chain of SDK callbacks (initialize, login, user data, friends)
 * that ends in an invite-event request. While any request is pending, UICamera.ignoreAllEvents is
 * set true and AllowBackKey false, and each completion handler restores both before it starts the
 * next step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace dalmeTra.BlueMarbleM.Client.UI
{
    /// <summary>
    /// 초대하기 UI 컨트롤러
    /// </summary>
    public sealed class LobbyUI_InviteEvent : ViewController
    {
        #region UI 변수
        /// <summary>
        /// Inspector-assigned widgets for the request view. SetRequestUI indexes the per-tier lists
        /// in parallel and takes CheckObjList.Count as the tier count, so those lists and the
        /// reward table need at least that many entries; only GetTitleList is bounds-checked.
        /// </summary>
        [System.Serializable]
        public class RequestUI
        {
            public UILabel RequestCount;
            public List<UILabel> TitleList;
            public List<UILabel> GetTitleList;
            public List<UISprite> BGList;
            public List<UITexture> IconTextureList;
            public List<GameObject> CheckObjList;
            public List<UILabel> RewardItemNameList;
            public List<UILabel> RewardItemCountList;
            public List<GameObject> GetButtonDisableSpriteList;
            public List<UILabel> GetButtonLabelList;
            public List<BoxCollider> GetButtonCol;
            public List<UISprite> GetButtonSprite;
            public List<UIUserData> GetButtonUserdata;
            public UILabel GetRewardInfoLabel;
            public UILabel FacebookLabel;
                      
        }
        /// <summary>
        /// Inspector-assigned widgets for the friend view: the collect-all button's sprite and
        /// collider, the Facebook login button, and the recycled scroll list that shows one row per
        /// friend entry.
        /// </summary>
        [System.Serializable]
        public class InviteUI
        {
            public UISprite GetButtonSprite;
            public BoxCollider GetButtonCol;
            public GameObject FacebookButton;
            public UIRecycleListScroll SNSRecycleList;
           
        }
        public GameObject m_RequestObj;
        public GameObject m_InviteObj;
        public UISprite m_Title;
        public UILabel m_SubTitle;
        /// <summary>
        /// These two lists hold three digit labels each for the collectable-friend count. Index 0
        /// is the hundreds digit and index 2 is the ones digit, and SetInviteUI fills them.
        /// </summary>
        public List<UILabel> m_FriendEventMenuList = new List<UILabel>();
        public List<UILabel> m_FriendEventCountList = new List<UILabel>();
        /// <summary>
        /// Each label shows m_RewardCount, and Start writes them.
        /// </summary>
        public List<UILabel> m_FriendEventMarbleGemLabelList = new List<UILabel>();

        public List<UIToggle> ToggleList;
        public LobbyUI_InviteEvent.RequestUI m_RequestUI;
        public LobbyUI_InviteEvent.InviteUI m_InviteUI;
        #endregion
        #region Private

        /// <summary>
        /// Taken from the friend-event response. OnClickAppRequest refuses to open the invite
        /// dialog once this exceeds 19.
        /// </summary>
        int m_FriendTodayCount;
        /// <summary>
        /// Request-tier entries already claimed, taken from the invite-event response. SetRequestUI
        /// treats its Count as the number of leading tiers already claimed.
        /// </summary>
        private List<int> m_InviteEventRewardList;
        /// <summary>
        /// Friend entries from the friend-event response, one per list row. Entries with state 1
        /// are counted as collectable, and entries with state 2 get no reward click handler.
        /// </summary>
        private List<SNSPopUp> m_FriendEventRewardList;

        /// <summary>
        /// Row marker of the friend whose single reward claim is in flight. OnClickGetRewardItem
        /// sets it, and a successful SNSFriendfbRewardCallBack activates it and then clears it.
        /// </summary>
        GameObject m_CheckObj;
        /// <summary>
        /// Invite total from the invite-event response. SetRequestUI compares it against each
        /// tier's InviteCnt.
        /// </summary>
        int m_InviteCount;
        /// <summary>
        /// Number of friend entries with state 1, split into digits by SetInviteUI.
        /// </summary>
        int m_RequestCount;
        /// <summary>
        /// True when at least one friend entry has state 1. It enables the collect-all collider and
        /// gates OnClickGetRewardItemAll.
        /// </summary>
        bool m_IsGetAll;
        /// <summary>
        /// Set by FriendList just before the invite-event request, so that SNSInviteEventCallBack
        /// shows its connected toast once and then clears the flag.
        /// </summary>
        bool m_FBSuccess;

        /// <summary>
        /// Per-friend reward amount, shown on each friend row and each gem label. It is also the
        /// fallback count when a claim response reports zero.
        /// </summary>
        int m_RewardCount;
        #endregion
        #region Property
        #endregion
        #region Func
        void Awake()
        {
            
            // Read in Awake so the value is in place before Start writes the labels and before any
            // friend row is drawn. It takes the RewardCnt of table entry 100001.
            m_RewardCount = SingletonGO<TableMGR>.Instance.FBAcceptUARewardInfoData.GetRewardCntFromRewardIdx(100001).RewardCnt;
        }
        // Use this for initialization
        void Start()
        {
            // Copies m_RewardCount into every gem label; an empty list leaves nothing to do.
            for (int i = 0; i < m_FriendEventMarbleGemLabelList.Count; i++)
            {
                m_FriendEventMarbleGemLabelList[i].text = m_RewardCount.ToString();
                m_FriendEventMarbleGemLabelList[i].text = m_RewardCount.ToString();
            }
        }

        /// <summary>
        /// Handles data passed in when the view opens. A "response" entry is cast to a friend-event
        /// response and handled right away; SNSFriendEventCallBack then restores the input that was
        /// blocked here.
        /// </summary>
        public override void CreateContents()
        {
            if (null != Intent)
            {
                if (Intent.ContainsKey("response"))
                {
                    AllowBackKey = false;
                    UICamera.ignoreAllEvents = true;
                    WebResponse.ResponseData _FriendEventData = Intent["response"] as WebResponse.ResponseData;
                    this.SNSFriendEventCallBack(_FriendEventData);
                }
                // Intent is cleared so a later CreateContents call cannot replay the same
                // response.
                this.Intent = null;
            }
        }
        /// <summary>
        /// The back key closes the view only when no request is pending, because every pending
        /// request sets AllowBackKey to false.
        /// </summary>
        protected override void BackButton()
        {
            if (AllowBackKey)
                SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this);
        }
        /// <summary>
        /// 초대하기 이벤트
        /// </summary>
        /// <param name="response"></param>
        private void SNSInviteEventCallBack(WebResponse.ResponseData response)
        {   
            // Reached from FriendList after the Facebook chain completes. Input is freed first,
            // and on success it is blocked again while SNSFriendEvent runs, so the friend list is
            // reloaded right after the invite data is stored.
            UICamera.ignoreAllEvents = false;
            this.AllowBackKey = true;

            if (response.Success)
            {
                // Shows the connected toast only for a response that came through the Facebook
                // chain, then clears the flag so later responses stay quiet.
                if(this.m_FBSuccess)
                {
                    this.m_FBSuccess = false;
                    SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 521), 0, Global.ToastType.toast_default, 1f);
                }

                WebResponseFriendInviteEvent inviteEvent = WebResponseFriendInviteEvent.Create(response);
                this.m_InviteEventRewardList = inviteEvent.InviteIdxList.current;
                m_InviteCount = inviteEvent.InviteCount;
                UICamera.ignoreAllEvents = true;
                AllowBackKey = false;

                // If Facebook is not logged in, an empty id is sent.
                string snsId = string.Empty;
                if(FacebookManager.Instance.IsLoggedIn)
                {
                    snsId = FacebookManager.Instance.UserInfo.Id;
                }

                WebRequest.SNSFriendEvent(this.SNSFriendEventCallBack, snsId);
            }
            else
                FBLogOut();

        }

        /// <summary>
        /// 요청 리스트 갱신
        /// </summary>
        /// <param name="response"></param>
        private void SNSInviteEventUpdateCallBack(WebResponse.ResponseData response)
        {
            // Handles the refresh that follows a request-tier reward claim. It stores the new
            // claimed list and invite total and redraws the request view. Input is restored after
            // either branch.
            if (response.Success)
            {
                WebResponseFriendInviteEvent inviteEvent = WebResponseFriendInviteEvent.Create(response);
                this.m_InviteEventRewardList = inviteEvent.InviteIdxList.current;
                m_InviteCount = inviteEvent.InviteCount;
                this.SetRequestUI();
            }
            else
            {
                this.FBLogOut();
            }

            
            AllowBackKey = true;
            UICamera.ignoreAllEvents = false;
        }
        /// <summary>
        /// 친구 리스트 출력
        /// </summary>
        /// <param name="response"></param>
        private void SNSFriendEventCallBack(WebResponse.ResponseData response)
        {
            // Stores the friend entries and recounts the collectable ones. For example, states [1,
            // 2, 1] give m_RequestCount 2 and m_IsGetAll true, while [2, 2] give 0 and false. The
            // count is reset before the loop, so repeated responses do not add up.
            if (response.Success)
            {
                WebResponseFriendInviteEvent friendEvent = WebResponseFriendInviteEvent.Create(response);
                this.m_FriendEventRewardList =  friendEvent.Value.current;
                this.m_FriendTodayCount = friendEvent.FriendTodayCount;
                m_IsGetAll = false;
                m_RequestCount = 0;

                for (int i = 0; i < this.m_FriendEventRewardList.Count; i++)
                {
                    if (this.m_FriendEventRewardList[i].state == 1)
                    {
                        m_IsGetAll = true;
                        m_RequestCount++;
                    }
                }
                this.SetInviteUI();
            }
            else
                this.FBLogOut();

            // Input is restored after both the success and the failure branch.
            UICamera.ignoreAllEvents = false;
            this.AllowBackKey = true;
        }

        /// <summary>
        /// 초대하기 UI 출력
        /// </summary>
        public void OnClickInviteUI()
        {
            // Redraws the friend view from the data already stored, without a server call.
            this.SetInviteUI();
        }
        /// <summary>
        /// 요청 탭 초대 UI 세팅
        /// </summary>
        private void SetRequestUI()
        {
            // Fills one request-tier row per CheckObjList entry from reward table row i. When
            // logged in, tiers below the claimed count show a check and a disabled button. Only
            // the tier right after them can be claimed, and only if its InviteCnt is at most
            // m_InviteCount. For example, with 2 claimed and 7 invites, tier 2 with InviteCnt 5 is
            // enabled, while tier 3 stays disabled.
            m_Title.spriteName = "img_social_event_invite";
            m_SubTitle.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 867);
            List<FBIviteEventRewardInfo> _FBIviteEventRewardInfoList = SingletonGO<TableMGR>.Instance.FBIviteEventRewardInfoData.Value;
            m_RequestUI.RequestCount.gameObject.SetActive(true);
            if (FacebookManager.Instance.IsLoggedIn)
            {
                m_RequestUI.RequestCount.gameObject.SetActive(true);
                m_RequestUI.RequestCount.text = m_InviteCount.ToString();
                m_RequestUI.FacebookLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 515);
                for (int i = 0; i < m_RequestUI.CheckObjList.Count; i++)
                {
                    CItemNewInfo _item = SingletonGO<TableMGR>.Instance.GetItemNewInfoByIdx(_FBIviteEventRewardInfoList[i].RewardOneIdx);
                    CResItemInfo _resItem = SingletonGO<TableMGR>.Instance.GetResItemInfoByResIdx(_FBIviteEventRewardInfoList[i].RewardOneIdx);
                    m_RequestUI.IconTextureList[i].mainTexture = ComUtils.AssetBundles.GetItemIcon<Texture>(_resItem);
                    m_RequestUI.RewardItemNameList[i].text = SingletonGO<StrMGR>.Instance.GetString(_item.NameStrIdx);
                    m_RequestUI.RewardItemCountList[i].text =
                        string.Format("x{0}", _FBIviteEventRewardInfoList[i].RewardOneCnt);

                    // The button's user data tag carries the reward table Idx of this tier.
                    m_RequestUI.GetButtonUserdata[i].m_Tag = _FBIviteEventRewardInfoList[i].Idx;
                    m_RequestUI.TitleList[i].text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 518), _FBIviteEventRewardInfoList[i].InviteCnt);
                    if (i < m_RequestUI.GetTitleList.Count)
                        m_RequestUI.GetTitleList[i].text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 518), _FBIviteEventRewardInfoList[i].InviteCnt);
                    // The highlight and the sprite are reset on every redraw, so a tier that could
                    // be claimed before does not keep its look once it no longer can.
                    m_RequestUI.BGList[i].gameObject.SetActive(false);
                   
                    m_RequestUI.GetButtonSprite[i].spriteName = "btn_reward_yet";
                    if (i < m_InviteEventRewardList.Count)
                    {
                        m_RequestUI.CheckObjList[i].SetActive(true);
                        m_RequestUI.GetButtonDisableSpriteList[i].SetActive(true);
                        m_RequestUI.GetButtonLabelList[i].text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 870);
                        m_RequestUI.GetButtonCol[i].enabled = false;
                    }
                    else
                    {
                        m_RequestUI.GetButtonDisableSpriteList[i].SetActive(false);
                        m_RequestUI.CheckObjList[i].SetActive(false);
                        m_RequestUI.GetButtonLabelList[i].text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 274);
                        // The first unclaimed tier is also the only one that can be enabled, so
                        // tiers must be claimed in order.
                        if (i == m_InviteEventRewardList.Count && _FBIviteEventRewardInfoList[i].InviteCnt <= m_InviteCount)
                        {
                            m_RequestUI.GetButtonSprite[i].spriteName = "btn_reward";
                            m_RequestUI.BGList[i].gameObject.SetActive(true);
                            m_RequestUI.GetButtonCol[i].enabled = true;
                        }
                        else
                            m_RequestUI.GetButtonCol[i].enabled = false;
                       
                    }
                }
            }
            else
            {
                // When logged out, the reward details still show, but every button is disabled and
                // no checks are shown.
                m_RequestUI.RequestCount.gameObject.SetActive(false);
                m_RequestUI.FacebookLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 466);
                for (int i = 0; i < m_RequestUI.CheckObjList.Count; i++)
                {
                    CItemNewInfo _item = SingletonGO<TableMGR>.Instance.GetItemNewInfoByIdx(_FBIviteEventRewardInfoList[i].RewardOneIdx);
                    CResItemInfo _resItem = SingletonGO<TableMGR>.Instance.GetResItemInfoByResIdx(_FBIviteEventRewardInfoList[i].RewardOneIdx);
                    m_RequestUI.IconTextureList[i].mainTexture = ComUtils.AssetBundles.GetItemIcon<Texture>(_resItem);
                    m_RequestUI.RewardItemNameList[i].text = SingletonGO<StrMGR>.Instance.GetString(_item.NameStrIdx);
                    m_RequestUI.RewardItemCountList[i].text =
                        string.Format("x{0}", _FBIviteEventRewardInfoList[i].RewardOneCnt);

                    m_RequestUI.GetButtonUserdata[i].m_Tag = _FBIviteEventRewardInfoList[i].Idx;
                    m_RequestUI.GetButtonDisableSpriteList[i].SetActive(false);
                    m_RequestUI.GetButtonSprite[i].spriteName = "btn_reward_yet";
                    m_RequestUI.GetButtonLabelList[i].text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 274);
                    m_RequestUI.TitleList[i].text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 518), _FBIviteEventRewardInfoList[i].InviteCnt);
                    m_RequestUI.GetButtonCol[i].enabled = false;
                    m_RequestUI.CheckObjList[i].SetActive(false);
                    m_RequestUI.BGList[i].gameObject.SetActive(false);
                }

            }
        }
        /// <summary>
        /// 친구 탭 초대 UI 세팅
        /// </summary>
        private void SetInviteUI()
        {
            // Redraws the friend view. It installs the row initializer, sets the collect-all
            // button state, splits the collectable count into digits, and rebuilds the list.
            // Logged out, the list is rebuilt empty and the login button is shown.
            m_Title.spriteName = "img_social_event_facebook";
            m_SubTitle.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 513);
            // The recycle list calls this with a row and its index into m_FriendEventRewardList.
            // onClick is cleared first because rows are reused, and a reused row would otherwise
            // keep the handlers from earlier rows.
            UIRecycleListScroll.OnInitializeItem _Initialize = (go, seq) =>
            {
                UIFriendDisplayInfo _info = go as UIFriendDisplayInfo;
                _info.Index = seq;
                _info.EventButton1.onClick.Clear();
                _info.RequestFriendMatchLabel.text = string.Format("x{0}", m_RewardCount.ToString());
                _info.nameLabel.text = m_FriendEventRewardList[seq].nickname.ToString();
                // Keeps the label's x position and sets y and z to zero.
                _info.nameLabel.transform.localPosition = Vector3.right * _info.nameLabel.transform.localPosition.x;

                string urlPath = string.Format("https://graph.facebook.com/{0}/picture?type=normal", m_FriendEventRewardList[seq].snsId);
                // A local cache path built from the profile address and the friend's snsId. The
                // download then writes the texture into the row's profile image.
                string imgPath = ComUtils.GetTempFullPath(urlPath, m_FriendEventRewardList[seq].snsId);
                _info.gradeSpriteLine.spriteName = "img_item_frame";
                SingletonGO<NetworkMGR>.Instance.DownloadTexture(urlPath, imgPath, _info.FaceBookProFileImage);
                _info.FaceBookProFileImage.gameObject.SetActive(true);
                // The FXCollaboObj works as the row's claimed marker. It is shown for state 2, and
                // for other states it starts hidden and a reward click handler is attached.
                if (m_FriendEventRewardList[seq].state == 2)
                {
                    _info.FXCollaboObj.SetActive(true);
                }
                else
                {
                    _info.FXCollaboObj.SetActive(false);
                    // NGUI resolves this delegate by method name, so the string must stay the same
                    // as the name of the handler method.
                    var _event = new EventDelegate(this, "OnClickGetRewardItem");
                    var _parameterTweenType = new EventDelegate.Parameter();
                    _parameterTweenType.value = m_FriendEventRewardList[seq].rId;
                    _parameterTweenType.expectedType = typeof(long);
                    var _parameterTarget = new EventDelegate.Parameter();
                    _parameterTarget.obj = _info.FXCollaboObj;
                    _parameterTarget.expectedType = typeof(GameObject);
                    // The parameter order matches OnClickGetRewardItem: the friend's rId as a
                    // long, then the row's marker object.
                    _event.parameters[0] = _parameterTweenType;
                    _event.parameters[1] = _parameterTarget;
                    _info.EventButton1.onClick.Add(_event);



                }
            };
            // The initializer is assigned before Init is called, so the rows Init builds use it.
            m_InviteUI.SNSRecycleList.onInitializeItem = _Initialize;


            if (FacebookManager.Instance.IsLoggedIn)
            {
                // The button sprite is shown only while the collider is disabled, so it marks the
                // unavailable state.
                if (m_IsGetAll)
                {
                    m_InviteUI.GetButtonSprite.gameObject.SetActive(false);
                    m_InviteUI.GetButtonCol.enabled = true;
                }
                else
                {
                    m_InviteUI.GetButtonSprite.gameObject.SetActive(true);
                    m_InviteUI.GetButtonCol.enabled = false;
                }

                // Writes the last three digits from right to left. For example, 127 gives labels
                // 1, 2, 7, and 1234 shows only 2, 3, 4.
                int tempCount = m_RequestCount;

                for (int i = 2; i >= 0; i--)
                {
                    int _count = 0;
                    _count = tempCount % 10;
                    m_FriendEventCountList[i].text = _count.ToString();
                    m_FriendEventMenuList[i].text = _count.ToString();
                    tempCount /= 10;
                    

                }

                // A full list is pinned to the top-left. The logged-out branch uses a centered
                // empty list instead.
                m_InviteUI.SNSRecycleList.m_ScrollView.contentPivot = UIWidget.Pivot.TopLeft;
                m_InviteUI.SNSRecycleList.Init(m_FriendEventRewardList.Count, true);
                m_InviteUI.FacebookButton.SetActive(false);
            }
            else
            {
                for (int i = 2; i >= 0; i--)
                {
                    m_FriendEventCountList[i].text = "0";
                    m_FriendEventMenuList[i].text = "0";
                }

                m_InviteUI.GetButtonSprite.gameObject.SetActive(true);
                m_InviteUI.GetButtonCol.enabled = false;
                m_InviteUI.SNSRecycleList.m_ScrollView.contentPivot = UIWidget.Pivot.Center;
                m_InviteUI.SNSRecycleList.Init(0, true);
                m_InviteUI.FacebookButton.SetActive(true);
            }
        }
        /// <summary>
        /// 요청 버튼
        /// </summary>
        /// <param name="Idx"></param>
        public void OnClickGetRewardRequestItem(int Idx)
        {
            // Asks the server for one request-tier reward. Input is not blocked while this request
            // is pending.
            WebRequest.SNSFriendRequestReward(Idx, SNSFriendRequestRewardCallBack);
        }
        /// <summary>
        /// 요청 버튼 콜백
        /// </summary>
        /// <param name="response"></param>
        private void SNSFriendRequestRewardCallBack(WebResponse.ResponseData response)
        {
            // On success, a reward panel shows the items returned. The delegate given to the panel
            // blocks input and requests the invite event again with an empty id, which redraws the
            // tiers through SNSInviteEventUpdateCallBack. A failed response does nothing.
            if (response.Success)
            {
                MainUI_Reward_Item.DelButton mainui_reward_item_delegate = () =>
                {
                    AllowBackKey = false;
                    UICamera.ignoreAllEvents = true;
                    WebRequest.SNSInviteEvent(this.SNSInviteEventUpdateCallBack, string.Empty);
                };
                WebResponseFriendInviteEvent _requestReward = WebResponseFriendInviteEvent.Set(response);
                List<Item> _ItemList = _requestReward.InviteRewardValue.current;
                MainUI_Reward_Item _Panel = (MainUI_Reward_Item)(SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(Global.AssetBundlePathes.Ui_Prefab_Lobby, "panel(main_ui_reward_item)"));
                string _Title = "보상 지급";
                _Panel.SetDel(mainui_reward_item_delegate);
                _Panel.InitItemReward(_ItemList, 2, _Title);

            }
        }
        /// <summary>
        /// 친구리스트 보상 버튼
        /// </summary>
        public void OnClickGetRewardItemAll()
        {
            // The request is sent only while at least one friend is collectable, and it shares its
            // callback with single claims.
            if (m_IsGetAll)
                WebRequest.SNSFriendfbRewardAll(SNSFriendfbRewardCallBack);
        }
        /// <summary>
        /// 친구리스트 보상 버튼
        /// </summary>
        /// <param name="TargetId"></param>
        private void OnClickGetRewardItem(long TargetId, GameObject CheckObj)
        {
            // An active marker means the row is already claimed, so a repeated click sends
            // nothing. The marker is stored so the callback can set it after the server confirms.
            if (!CheckObj.activeSelf)
            {
                m_CheckObj = CheckObj;
                WebRequest.SNSFriendfbReward(TargetId, SNSFriendfbRewardCallBack);
            }

        }
        /// <summary>
        /// 친구리스트 보상 버튼 콜백
        /// </summary>
        /// <param name="response"></param>
        private void SNSFriendfbRewardCallBack(WebResponse.ResponseData response)
        {
            // Builds a single reward item from table entry 100001. Its count is the response's
            // AddItemCount, or m_RewardCount when that is zero; for example, AddItemCount 0 with
            // m_RewardCount 5 shows x5. The panel's delegate then requests the friend event again
            // so the row states reload.
            if (response.Success)
            {
                WebResponseFriendInviteEvent _requestReward = WebResponseFriendInviteEvent.Set(response);
                if (m_CheckObj != null)
                {
                    m_CheckObj.SetActive(true);
                    m_CheckObj = null;
                }

                CItemNewInfo _Item = SingletonGO<TableMGR>.Instance.ItemNewInfoData.FindFromItemIndex(100001);
                Item _itemValue = new Item();
                _itemValue.ItemIdx = _Item.Idx;
                _itemValue.ItemType = _Item.ItemType;
                if (_requestReward.AddItemCount != 0)
                    _itemValue.ItemCount = _requestReward.AddItemCount;
                else
                    _itemValue.ItemCount = m_RewardCount;

                MainUI_Reward_Item.DelButton mainui_reward_item_delegate = () =>
                {
                    AllowBackKey = false;
                    UICamera.ignoreAllEvents = true;
                    // 받았는지 확인하기 위한 콜
                    WebRequest.SNSFriendEvent(this.SNSFriendEventCallBack, string.Empty);
                };
                List<Item> _ItemList = new List<Item>();
                _ItemList.Add(_itemValue);
                MainUI_Reward_Item _Panel = (MainUI_Reward_Item)(SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(Global.AssetBundlePathes.Ui_Prefab_Lobby, "panel(main_ui_reward_item)"));
                string _Title = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 399);
                _Panel.SetDel(mainui_reward_item_delegate);
                _Panel.InitItemReward(_ItemList, 2, _Title);
            }
        }
        /// <summary>
        /// FB 앱 초대버튼
        /// </summary>
        public void OnClickAppRequest()
        {
            // The invite dialog is not offered in the editor; a toast is shown and the method
            // returns.
            if (Application.isEditor)
            {
                SingletonGO<ViewControllerMGR>.Instance.ShowToast("에디터 모드에서는 지원하지 않습니다.", 0, Global.ToastType.toast_default, 1f);
                return;
            }


            // There are three paths. When logged in, the app invite dialog opens unless today's
            // count is too high. When the SDK is not initialized, a confirm popup offers to
            // initialize it. Otherwise a login starts.
            if (FacebookManager.Instance.IsLoggedIn)
            {
                // Today's count must be 20 or higher to block the invite, because the check is
                // greater than 19.
                if(m_FriendTodayCount > 19)
                {
                    SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 262), 0, Global.ToastType.toast_default, 1f);
                    return;
                }
                else
                {
                    // The callback is assigned rather than added, which replaces any handler set
                    // earlier.
                    FacebookManager.Instance.OnAppRequestCallback = this.AppRequestCallBack;
                    FacebookManager.Instance.AppInvite(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 263));
                }
                
            }
            else if (!FacebookManager.Instance.Initialized)
            {
                // Confirming blocks input and starts initialization, and OnInit continues the
                // chain.
                UI_CommonPopup.DelOk _ok = () =>
                {
                    UICamera.ignoreAllEvents = true;
                    this.AllowBackKey = false;
                    FacebookManager.Instance.OnInitializeCallback += this.OnInit;
                    FacebookManager.Instance.Initialize();
                };
                UI_CommonPopup.DelCancel _cancel = () =>
                {
                };
                SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut(string.Empty, SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 467), _ok, _cancel, null, null, null, string.Empty, string.Empty);
                // Places the lobby top menu two depth steps below this panel.
                LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(this.RootView.GetComponent<UIPanel>().depth - 2);
            }
            else
            {
                UICamera.ignoreAllEvents = true;
                this.AllowBackKey = false;
                FacebookManager.Instance.OnLoginCallback += this.OnAuth;
                FacebookManager.Instance.Login();
            }

        }
        /// <summary>
        /// Facebook - SDK 초기화 콜백
        /// </summary>
        /// <param name="Result"></param>
        private void OnInit(bool Result)
        {
            // Input is freed and the handler unsubscribes before anything else, so a failure
            // leaves the view usable. On success it blocks input again and goes on to load user
            // data, query friends, or log in, depending on the current state.
            UICamera.ignoreAllEvents = false;
            this.AllowBackKey = true;
            FacebookManager.Instance.OnInitializeCallback -= this.OnInit;
            if (Result)
            {
                UICamera.ignoreAllEvents = true;
                this.AllowBackKey = false;
                if (FacebookManager.Instance.IsLoggedIn)
                {
                    if (FacebookManager.Instance.UserInfo == null)
                    {
                        FacebookManager.Instance.OnUserDataCallback += this.FBUserData;
                        FacebookManager.Instance.LoadUserData();
                    }
                    else
                    {
                        FacebookManager.Instance.OnUserFriendsCallback += this.FriendList;
                        FacebookManager.Instance.QueryUserFriends();
                    }

                }
                else
                {
                    FacebookManager.Instance.OnLoginCallback += this.OnAuth;
                    FacebookManager.Instance.Login();
                }
            }
            else
            {
                SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 522), 0, Global.ToastType.toast_default, 1f);

            }
        }
        /// <summary>
        /// 페북 로그인 콜백
        /// </summary>
        /// <param name="result"></param>
        /// <param name="message"></param>
        private void OnAuth(bool result, string message)
        {

            // Handles the login result the same way as OnInit. If login fails while the SDK still
            // reports a logged-in session, a token refresh is tried instead of showing the failure
            // toast.
            UICamera.ignoreAllEvents = false;
            AllowBackKey = true;
            FacebookManager.Instance.OnLoginCallback -= this.OnAuth;
            if (result)
            {
                UICamera.ignoreAllEvents = true;
                this.AllowBackKey = false;
                if (FacebookManager.Instance.UserInfo == null)
                {
                    FacebookManager.Instance.OnUserDataCallback += this.FBUserData;
                    FacebookManager.Instance.LoadUserData();
                }
                else
                {
                    FacebookManager.Instance.OnUserFriendsCallback += this.FriendList;
                    FacebookManager.Instance.QueryUserFriends();
                }
            }
            else
            {
                if (FacebookManager.Instance.IsLoggedIn)
                {
                    FacebookManager.Instance.OnRefreashTokenCallback += this.FBRefreashToken;
                    FacebookManager.Instance.RefreashToken();
                }
                else
                    SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 468), 0, Global.ToastType.toast_default, 1f);
            }
        }
        /// <summary>
        /// 페북 토큰 갱신
        /// </summary>
        /// <param name="result"></param>
        /// <param name="message"></param>
        private void FBRefreashToken(bool result, string message)
        {
            // Only a failed refresh is handled: it logs out if a session remains and shows a
            // toast. Input is not touched here because OnAuth already restored it.
            FacebookManager.Instance.OnRefreashTokenCallback -= this.FBRefreashToken;

            if (!result)
            {
                if (FacebookManager.Instance.IsLoggedIn)
                {
                    this.FBLogOut();
                }

                SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 258), 0, Global.ToastType.toast_default, 1f);

            }
        }
        /// <summary>
        /// 페북 토큰 유저 정보
        /// </summary>
        /// <param name="result"></param>
        /// <param name="message"></param>
        private void FBUserData(bool result, string message)
        {

            // After user data loads, it queries friends, and FriendList continues the chain; on
            // failure it shows a toast and leaves input free.
            UICamera.ignoreAllEvents = false;
            this.AllowBackKey = true;
            FacebookManager.Instance.OnUserDataCallback -= this.FBUserData;
            if (result)
            {
                UICamera.ignoreAllEvents = true;
                this.AllowBackKey = false;
                FacebookManager.Instance.OnUserFriendsCallback += this.FriendList;
                FacebookManager.Instance.QueryUserFriends();
            }
            else
            {
                SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 523), 0, Global.ToastType.toast_default, 1f);
            }
        }
        /// <summary>
        /// 페북 친구 정보 콜백
        /// </summary>
        /// <param name="result"></param>
        /// <param name="message"></param>
        private void FriendList(bool result, string message)
        {
            UICamera.ignoreAllEvents = false;
            this.AllowBackKey = true;
            FacebookManager.Instance.OnUserFriendsCallback -= this.FriendList;
            // This checks whether UserFriends is non-null, not the result flag. The request then
            // uses UserInfo.Id and sets m_FBSuccess for the toast in SNSInviteEventCallBack.
            if (FacebookManager.Instance.UserFriends != null)
            {
                UICamera.ignoreAllEvents = true;
                this.AllowBackKey = false;
                m_FBSuccess = true;
                WebRequest.SNSInviteEvent(this.SNSInviteEventCallBack, FacebookManager.Instance.UserInfo.Id);
            }
            else
            {
                SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 524), 0, Global.ToastType.toast_default, 1f);
            }
        }
        /// <summary>
        /// 페북 App Request 콜백
        /// </summary>
        /// <param name="result"></param>
        /// <param name="SendFriendIDList"></param>
        private void AppRequestCallBack(bool result, string SendFriendIDList)
        {
            //success  == true -> 초대장 전송 
            if (result)
            {
                // The server is told about the invites only when the id list is non-empty; a
                // successful result with an empty list does nothing. Input stays blocked until
                // FBInviteCallBack.
                if (!string.IsNullOrEmpty(SendFriendIDList))
                {
                    UICamera.ignoreAllEvents = true;
                    this.AllowBackKey = false;
                    // 초대장 보내준거 카운트 올려줌
                    WebRequest.FriendFBInvite(SendFriendIDList, FBInviteCallBack);

                }
            }
            else // 실패한경우 
            {
                SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 520), 0, Global.ToastType.toast_default, 1f);
            }
        }
        /// <summary>
        /// 초대장 보내주고 친구목록 다시 갱신
        /// </summary>
        /// <param name="response"></param>
        private void FBInviteCallBack(WebResponse.ResponseData response)
        {
            // On success it shows a toast and reloads the friend event with the user's id, so the
            // view reflects the invites just sent. On failure it only frees input.
            UICamera.ignoreAllEvents = false;
            this.AllowBackKey = true;
            if (response.Success)
            {
                SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 519), 0, Global.ToastType.toast_default, 1f);
                UICamera.ignoreAllEvents = true;
                this.AllowBackKey = false;
                WebRequest.SNSFriendEvent(this.SNSFriendEventCallBack, FacebookManager.Instance.UserInfo.Id);
            }
        }
        /// <summary>
        /// 페이스북 로그아웃
        /// </summary>
        private void FBLogOut()
        {
            // Shows a request indicator and starts the logout, then hands off to the coroutine
            // that waits for it to finish.
            this.AllowBackKey = false;
            SingletonGO<ViewControllerMGR>.Instance.ShowRequestIndicator(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 724));
            FacebookManager.Instance.LogOut();
            StartCoroutine(this.FaceBookLogOut());
        }
        /// <summary>
        /// 로그아웃 후 UI 갱신
        /// </summary>
        /// <returns></returns>
        private IEnumerator FaceBookLogOut()
        {
            // Polls once per frame until the SDK reports logged out. There is no timeout, so the
            // indicator stays up as long as IsLoggedIn stays true.
            while (FacebookManager.Instance.IsLoggedIn)
                yield return null;
            SingletonGO<ViewControllerMGR>.Instance.StopRequestIndicator();
            AllowBackKey = true;
            UICamera.ignoreAllEvents = false;
            // With the session gone, SetInviteUI takes its logged-out branch: it shows zero
            // digits, an empty list, and the Facebook button.
            this.SetInviteUI();
            LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(this.RootView.GetComponent<UIPanel>().depth - 2);
            yield return null;
        }
       
        #endregion
    }
}
