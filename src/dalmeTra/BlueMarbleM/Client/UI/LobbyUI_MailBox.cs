/*
 * Runs the lobby mailbox screen. On creation it fetches the mail list and splits it by MailIcon
 * into a friend list (99) and a system list, then fetches text messages and counts the unread
 * ones. It then turns on the saved tab so the recycle scroll shows one of the three lists.
 * Clicking a mail row routes by ItemType to one of several server receive calls; their response
 * handlers drop the mails the server reports deleted, refresh the badges and open reward, gacha or
 * select-box panels. Server calls block UI input and the back key until their response handler
 * runs.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using UnityHelper.AssetBundles;

namespace dalmeTra.BlueMarbleM.Client.UI
{
    /// <summary>
    /// View controller for the mailbox. Tab index 0 is system mail, 1 is friend mail and 2 is text
    /// messages, both in m_TabToggle and in CategoryIdx.
    /// </summary>
    public sealed class LobbyUI_MailBox : ViewController
    {
        public UIPanel m_RootPanel;
        #region MailBox

        /// <summary>
        /// Shown by SetZeroList when the active tab has nothing to list, and hidden again by
        /// SetMailType or SetMessageType.
        /// </summary>
        public UILabel mEmpty = null;
        public UIRecycleListScroll m_MailListScroll = null;
        /// <summary>
        /// Scroll thumb, turned on by MailDivision and SetMessage when the rows are taller in total
        /// than the scroll panel.
        /// </summary>
        public GameObject m_Thumb = null;
        /// <summary>
        /// Badge objects for the three tabs. ResponseMailList and ResponseMessageList show or hide
        /// them by count, and RefreshNewMark hides the system or friend badge once its list
        /// empties.
        /// </summary>
        public GameObject m_NewSystem = null;
        public GameObject m_NewFriend = null;
        public GameObject m_NewMessage = null;

        public UILabel m_NewSystemLabel = null;
        public UILabel m_NewFriendLabel = null;
        public UILabel m_NewMessageLabel = null;

        public UILabel m_ReceiveAllLabel = null;
        public UISprite m_ReceiveAllSprite = null;
        /// <summary>
        /// Collider of the receive-all button. SetZeroList disables it so the button can't be
        /// pressed while the tab is empty, and SetMailType or SetMessageType enables it again.
        /// </summary>
        public BoxCollider m_ReceiveAllCol = null;
        public GameObject m_ButtonDisable = null;

        /// <summary>
        /// Indexed by CategoryIdx, so the list must hold at least three toggles in tab order
        /// (system, friend, message).
        /// </summary>
        public List<UIToggle> m_TabToggle;

        /// <summary>
        /// Receive-all popup created in ResponseMailReceive; the same call then reads its
        /// LobbyUI_MailBoxReceiveAll component.
        /// </summary>
        private GameObject m_PopUpObject = null;
        /// <summary>
        /// True only between OnButtonReceiveAll and the next single-mail click. ResponseMailReceive
        /// reads it to pick the popup, and it is also passed as the reset flag when the scroll is
        /// rebuilt.
        /// </summary>
        private bool mIsReceiveAll = false;
        /// <summary>
        /// Set by the gacha response handlers when the main camera sits at a fixed lobby position.
        /// The next init then re-enables the social object instead of fetching mail again, and
        /// clears the flag.
        /// </summary>
        private bool mIsGachaNFriendList = false;

        LobbyUI_TopMenu m_LobbyUITopMenu;

        /// <summary>
        /// Prefab name for the receive-all popup created in ResponseMailReceive.
        /// </summary>
        string mPathnPrefabname = string.Empty;

        List<UserMail> mSystemMailList = new List<UserMail>();
        List<UserMail> mFriendMailList = new List<UserMail>();
        List<UserMessageInfo> mTextMailList = new List<UserMessageInfo>();
        /// <summary>
        /// Holds a reference to mSystemMailList or mFriendMailList, not a copy. It is assigned in
        /// SetMailType, so removing entries through it also shrinks that category list.
        /// </summary>
        List<UserMail> mCurrentMailList = new List<UserMail>();

        /// <summary>
        /// Active tab. OnButtonReceiveAll sends it to the server, and the response handlers use it
        /// to choose which badge label to update.
        /// </summary>
        private int CategoryIdx = 0;
        /// <summary>
        /// ItemIdx of the last mail clicked with ItemType 71, 81, 82, 83 or 91.
        /// ResponseMailReceiveChar and ResponseMailReceiveOparts look up its GachaFx with it.
        /// </summary>
        int GetItemIdx = 0;
        /// <summary>
        /// UserMessageIdx of the first entry of the message list, sent by DeleteMessageAll. Zero
        /// means there is nothing to delete.
        /// </summary>
        int LastUserMessageIdx = 0;

        /// <summary>
        /// Row display of the message last clicked in OnClickMessage, passed on to the popup in
        /// ResponseMessageReceive.
        /// </summary>
        UIMailItemDisplayInfo MailDisplyinfo;

        int MailIcon = 0;
        string ProfileImg = string.Empty;
        long SendUserId = 0;
        /// <summary>
        /// Icon sprite name of the last 1041 or 1031 row that MailDivision initialized.
        /// ResponseMailReceive passes it to the gacha panel.
        /// </summary>
        string m_GachaMainTexture = string.Empty;
        /// <summary>
        /// Set by OnClickGetItem for ItemIdx 800101 to 800105 and handed to the reward panel's
        /// InitMail.
        /// </summary>
        bool isGoldPocket = false;

        #endregion

        /// <summary>
        /// Row GameObject last clicked. ResponseMailReceive hides it after a successful receive.
        /// </summary>
        GameObject SelectObject;

        /// <summary>
        /// Earth model's active state, captured in OnCreate and in ResponseMailReceiveChar, and
        /// restored in OnResume after a gacha scene has hidden the earth.
        /// </summary>
        bool EarthActive = false;

        /// <summary>
        /// Mail being received, set before the request so the response handlers can compare its
        /// ItemType with what the server returned.
        /// </summary>
        UserMail ReceiveUserMail;

        /// <summary>
        /// Set in OnClickGetItem for ItemType 1041 and 1031 before the request. ResponseMailReceive
        /// reads them to open the gacha piece panel instead of a reward popup, then clears them.
        /// </summary>
        bool m_IsCollaboPiece = false;
        bool m_IsHeroGachaPiece = false;

        /// <summary>
        /// Caches the top menu; OnCreate fetches it again if this is still null.
        /// </summary>
        void Awake()
        {
            m_LobbyUITopMenu = SingletonGO<ViewControllerMGR>.Instance.LobbyUITopMenu;
        }

        /// <summary>
        /// Runs when the mailbox becomes active again. It restores the earth model to the state
        /// saved earlier and places the top menu three depth units below the mailbox panel.
        /// </summary>
        public override void OnResume()
        {
            LobbySceneController.Instance.SetEarthModelEnable(EarthActive);
            m_LobbyUITopMenu.SetLobbyTopMenuDepth(m_RootPanel.depth - 3);
            SingletonGO<ViewControllerMGR>.Instance.LobbyUITopMenu.gameObject.SetActive(true);
        }

        /// <summary>
        /// Selects the first tab, captures the earth state for OnResume, asks the live-operation
        /// manager for its mailbox popup, then starts the data load in init.
        /// </summary>
        public override void OnCreate(string assetName)
        {
            base.OnCreate(assetName);

            m_TabToggle[0].Set(true);

            if (null == m_LobbyUITopMenu)
            {
                m_LobbyUITopMenu = SingletonGO<ViewControllerMGR>.Instance.LobbyUITopMenu;
            }

            EarthActive = LobbySceneController.Instance.Earth.activeSelf;

            UnityHelper.MonoSingleton<IGAWorksManager>.Instance.ShowPopUp(IGAWorksManager.LiveOperation.LinkMailBox);

            init();
        }

        /// <summary>
        /// Marks mail as seen on the account and hides the top menu's new-mail icon. On a return
        /// from a gacha opened at the social camera position it only restores the social object.
        /// Otherwise it blocks input and requests the full mail list, and ResponseMailList
        /// continues the load.
        /// </summary>
        void init()
        {
            m_LobbyUITopMenu.UpdateToggleTopMenu(true, false);
            m_LobbyUITopMenu.gameObject.SetActive(true);
            SingletonGO<UserAccount>.Instance.MailAlert = false;
            m_LobbyUITopMenu.m_NewMailIcon.SetActive(false);
            AllowBackKey = true;

            if (mIsGachaNFriendList == true)
            {
                mIsGachaNFriendList = false;

                LobbySceneController.Instance.m_SocialObj.SetActive(true);
            }
            else
            {
                UICamera.ignoreAllEvents = true;
                AllowBackKey = false;
                // 접속했을때는 전체 메일리스트를 불러온다.
                WebRequest.MailList(ResponseMailList);
            }

            UnityHelper.MonoSingleton<AnalyticsManager>.Instance.MailPopUp();
        }

        /// <summary>
        /// Hands back a single-entry dictionary with "return_title_menu" set to true as
        /// IntentReturn when the contents are destroyed.
        /// </summary>
        public override void DestroyContents()
        {
            Dictionary<string, object> data = new Dictionary<string, object>();
            data.Add("return_title_menu", true);
            IntentReturn = data;
        }

        #region 메일 수신

        /// <summary>
        /// First response of the load chain. It unblocks input, and on success it clears the old
        /// lists through DestroyMail so refills don't duplicate. It then copies, sorts and splits
        /// the mails, updates the system and friend badges, and blocks input again to request the
        /// text message list. On failure the chain stops here and the lists keep their previous
        /// contents.
        /// </summary>
        private void ResponseMailList(WebResponse.ResponseData response)
        {
            List<UserMail> copyMailList = new List<UserMail>();

            UICamera.ignoreAllEvents = false;
            AllowBackKey = true;
            if (response.Success)
            {
                DestroyMail();
                WebResponseMailList Response = WebResponseMailList.Create(response);

                // A missing mailbox or current list leaves copyMailList empty, so both categories
                // end up empty and both badges are hidden.
                if (null != Response.mailbox && null != Response.mailbox.current)
                {
                    for (int i = 0; i < Response.mailbox.current.Count; i++)
                    {
                        copyMailList.Add(Response.mailbox.current[i]);
                    }
                }

                // 메세지리스트 정렬
                copyMailList.Sort(new sortMailListHelper());

                //'메일 분류에 맞춰서 리스트를 나누기
                //Update는 메일박스에서 불린다..
                for (int i = 0; i < copyMailList.Count; i++)
                {
                    // MailIcon 99 is the only test for friend mail; any other value, including 0,
                    // goes to the system list.
                    if (copyMailList[i].MailIcon == 99)
                    {
                        mFriendMailList.Add(copyMailList[i]);
                    }
                    else
                    {
                        mSystemMailList.Add(copyMailList[i]);
                    }
                }

                // The badge shows the total number of mails in the category, not an unread count.
                // For example, 3 system mails make the label read "3".
                if (0 < mSystemMailList.Count)
                {
                    m_NewSystem.SetActive(true);
                    m_NewSystemLabel.text = mSystemMailList.Count.ToString();
                }
                else
                {
                    m_NewSystem.SetActive(false);
                }

                if (0 < mFriendMailList.Count)
                {
                    m_NewFriend.SetActive(true);
                    m_NewFriendLabel.text = mFriendMailList.Count.ToString();
                }
                else
                {
                    m_NewFriend.SetActive(false);
                }

                // Input stays blocked across the second request and is released in
                // ResponseMessageList.
                UICamera.ignoreAllEvents = true;
                AllowBackKey = false;
                WebRequest.MessageList(ResponseMessageList);
            }
        }

        /// <summary>
        /// Second response of the load chain. It replaces mTextMailList with the server's list and
        /// shows the message badge with the number of entries whose State is 0. It then clears
        /// every tab toggle and turns on the saved CategoryIdx, which fires the tab handler that
        /// fills the scroll. Input is released whether or not the call succeeded.
        /// </summary>
        private void ResponseMessageList(WebResponse.ResponseData response)
        {
            if (response.Success)
            {
                WebResponseMessageList copyList1 = WebResponseMessageList.Create(response);

                mTextMailList = copyList1.Messages.current;

                int cnt = 0;
                // Counts only State 0 entries. For example, states [0, 1, 0] give a badge of 2.
                for (int i = 0; i < mTextMailList.Count; i++)
                {
                    if (mTextMailList[i].State == 0)
                    { cnt++; }
                }
                if (0 < cnt)
                {
                    m_NewMessage.SetActive(true);
                    m_NewMessageLabel.text = cnt.ToString();
                }
                else
                {
                    m_NewMessage.SetActive(false);
                }

                // All toggles are cleared first so the following assignment is a real change from
                // false to true and the tab handler runs even for the tab that was already
                // selected.
                for (int i = 0; i < m_TabToggle.Count; i++)
                {
                    m_TabToggle[i].Set(false);
                }

                m_TabToggle[CategoryIdx].value = true;
            }

            UICamera.ignoreAllEvents = false;
            AllowBackKey = true;
        }
        #endregion
        #region Mail msgList
        //탭 바
        public void OnToggleTypeCategory(int categoryIdx)
        {
            if (UIToggle.current != null && UIToggle.current.value == true)
            {
                CategoryIdx = categoryIdx;
                switch (CategoryIdx)
                {
                    case 0:
                        {
                            //시스템 메시지
                            SetMailType(mSystemMailList);
                            break;
                        }
                    case 1:
                        {
                            //친구 메시지
                            SetMailType(mFriendMailList);
                            break;
                        }
                    case 2:
                        {
                            //텍스트 메시지
                            SetMessageType(mTextMailList);
                            break;
                        }
                }

            }
        }
       
        /// <summary>
        /// For a non-empty list it makes that list the current one, builds the rows and enables
        /// receive-all. For an empty list SetZeroList shows the empty state, and mCurrentMailList
        /// keeps its previous list, but the receive-all collider is disabled so that list can't be
        /// acted on.
        /// </summary>
        private void SetMailType(List<UserMail> userMailList)
        {
            if (0 < userMailList.Count)
            {
                mCurrentMailList = userMailList;

                MailDivision(mCurrentMailList, true);
                m_ReceiveAllCol.enabled = true;
                mEmpty.gameObject.SetActive(false);
                m_ButtonDisable.SetActive(false);
            }
            else
            {
                SetZeroList();
            }
        }

        /// <summary>
        /// Stores the first message's index for the delete-all request, then builds message rows.
        /// An empty list shows the empty state instead.
        /// </summary>
        private void SetMessageType(List<UserMessageInfo> userMailList)
        {
            if (0 < userMailList.Count)
            {
                LastUserMessageIdx = userMailList[0].UserMessageIdx;

                SetMessage(userMailList);
                m_ReceiveAllCol.enabled = true;
                mEmpty.gameObject.SetActive(false);
                m_ButtonDisable.SetActive(false);
            }
            else
            {
                SetZeroList();
            }
        }
        #endregion

        /// <summary>
        /// Clears the scroll to zero rows, shows the empty label and the disabled-button overlay,
        /// and turns off the receive-all collider.
        /// </summary>
        void SetZeroList()
        {
            m_MailListScroll.Init(0, true);
            m_ReceiveAllCol.enabled = false;
            mEmpty.gameObject.SetActive(true);
            m_ButtonDisable.SetActive(true);
        }

        #region Mail 버튼 리시브, 메시지 삭제
        /// <summary>
        /// On the message tab this deletes all messages. On a mail tab with at least one mail it
        /// asks the server to receive every mail of CategoryIdx, and ResponseMailReceive handles
        /// the answer with mIsReceiveAll set.
        /// </summary>
        public void OnButtonReceiveAll()
        {
            if (CategoryIdx == 2)
            {
                //메식지 모두 삭제
                DeleteMessageAll();
            }
            else
            {
                if (0 < mCurrentMailList.Count)
                {
                    mIsReceiveAll = true;
                    mPathnPrefabname = "panel(lobby_ui_mailbox_receiveAll_popup)";
                    
                    UICamera.ignoreAllEvents = true;
                    AllowBackKey = false;

                    WebRequest.MailReceiveAll(CategoryIdx, ResponseMailReceive);
                }
            }
        }

        /// <summary>
        /// Removes this view controller through the manager; the back key calls this as well.
        /// </summary>
        public void OnClickMailBoxClose()
        {
            SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this);
        }

        /// <summary>
        /// Click handler wired by MailDivision to every mail row. It reads the UserMail stored
        /// under "mail" in the row's UIUserData and routes by ItemType to a receive path. It resets
        /// the receive-all and gold pocket flags first so a single receive never reuses the state
        /// of an earlier one. A row without UIUserData, or a value that isn't a UserMail, does
        /// nothing.
        /// </summary>
        public void OnClickGetItem(GameObject go)
        {
            mIsReceiveAll = false;
            isGoldPocket = false;

            UIUserData o = go.GetComponent<UIUserData>();

            SelectObject = go;

            if (o != null)
            {
                UserMail info = o.GetValue("mail") as UserMail;

                OwnCharacterInven inven = SingletonGO<UserAccount>.Instance.m_OwnCharacterInventory;

                OopartsInventory OpartsIven = SingletonGO<UserAccount>.Instance.OopartsInven;

                OwnAdventureInven AdventureIven = SingletonGO<UserAccount>.Instance.m_OwnAdventureInventory;

                string s1 = string.Empty;

                if (info != null)
                {
                    switch (info.ItemType)
                    {
                        // When ComUtils.InventoryCheck returns true for this type and count, no
                        // request is sent; the method only sets IsDontCreateContents and moves the
                        // top menu three depths under this view. Otherwise the mail goes through
                        // ReceiveObject and ResponseMailReceive.
                        case 1081:
                            {
                                //  Ooparts gacha
                                if (ComUtils.InventoryCheck(info.ItemType, info.ItemCount))
                                {
                                    IsDontCreateContents = true;
                                    LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(this.RootView.GetComponent<UIPanel>().depth - 3);
                                    break;

                                }
                                else
                                {
                                    mPathnPrefabname = "UI_MailGetPopup";
                                    ReceiveObject(info);
                                    break;
                                }
                            }
                        case 81:
                        case 82:
                        case 83:
                        case 71:
                        case 91:

                            // GetItemIdx is stored before the request because the character and
                            // ooparts handlers look up the gacha effect by it once the response
                            // arrives.
                            GetItemIdx = info.ItemIdx;

                            if (info.ItemType == 71 || info.ItemType == 91)
                            {
                                //  ichi gacha
                                if (ComUtils.InventoryCheck(info.ItemType, info.ItemCount))
                                {
                                    IsDontCreateContents = true;
                                    LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(RootView.GetComponent<UIPanel>().depth - 3);
                                    break;

                                }
                                else
                                {
                                    UICamera.ignoreAllEvents = true;
                                    AllowBackKey = false;

                                    // Types 71 and 91 go to ResponseMailReceiveChar, which opens
                                    // the character gacha scene instead of a reward popup.
                                    WebRequest.MailReceive(info.UserMailIdx, ResponseMailReceiveChar, 0);
                                    break;
                                }
                            }
                            else if (info.ItemType == 81 || info.ItemType == 82 || info.ItemType == 83)
                            {
                                // ooparts gacha
                                if (ComUtils.InventoryCheck(info.ItemType, info.ItemCount))
                                {
                                    IsDontCreateContents = true;
                                    LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(RootView.GetComponent<UIPanel>().depth - 3);
                                    break;

                                }
                                else
                                {
                                    UICamera.ignoreAllEvents = true;
                                    AllowBackKey = false;

                                    // Types 81 to 83 go to ResponseMailReceiveOparts, which opens
                                    // the ooparts gacha scene.
                                    WebRequest.MailReceive(info.UserMailIdx, ResponseMailReceiveOparts, 0);
                                    break;
                                }
                            }
                            break;

                        // Same inventory check as 1081, but on success it receives through the
                        // general ResponseMailReceive path.
                        case 1071:
                            {
                                //  super ichi gacha
                                //  super ichi 꽉참
                                if (ComUtils.InventoryCheck(info.ItemType, info.ItemCount))
                                {
                                    IsDontCreateContents = true;
                                    LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(RootView.GetComponent<UIPanel>().depth - 3);
                                    break;

                                }
                                else
                                {
                                    mPathnPrefabname = "UI_MailGetCharPopup";
                                    ReceiveObject(info);
                                    break;
                                }
                            }
                        // Selection boxes take a two-step request chain in OnClickSelectBox before
                        // anything is received.
                        case 8101:
                            {
                                // 상자 아이템
                                OnClickSelectBox(info);
                                break;
                            }  
                        default:
                            {
                           
                                // Types 101, 201 and 301 are refused while the adventure inventory
                                // is full. A toast names the item using format string 323, and the
                                // break leaves the switch without sending a request.
                                if (info.ItemType == 101 || info.ItemType == 201 || info.ItemType == 301)
                                {
                                    if(AdventureIven.IsFull())
                                    {
                                        //오파츠 풀
                                        CItemNewInfo tItemNewInfo = SingletonGO<TableMGR>.Instance.GetItemNewInfoByIdx(info.ItemIdx);
                                        s1 = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 323), SingletonGO<StrMGR>.Instance.GetString(tItemNewInfo.NameStrIdx));
                                        SingletonGO<ViewControllerMGR>.Instance.ShowToast(s1, 0, Global.ToastType.toast_default, 1.0f);
                                        break;
                                    }
                                }

                                // Types 1041 and 1031 set the piece flags that ResponseMailReceive
                                // checks. All other types only set the popup prefab name.
                                if (info.ItemType == 1041)
                                {
                                    m_IsCollaboPiece = true;
                                }
                                else if (info.ItemType == 1031)
                                {
                                    m_IsHeroGachaPiece = true;
                                }
                                else
                                {
                                    mPathnPrefabname = "UI_MailGetPopup";
                                }

                                // Only these five ItemIdx values mark the receive as a gold pocket
                                // for the reward panel.
                                if(info.ItemIdx == 800101 || info.ItemIdx == 800102 || info.ItemIdx == 800103 || info.ItemIdx == 800104 || info.ItemIdx == 800105)
                                {
                                    isGoldPocket = true;
                                }

                                ReceiveObject(info);
                                break;
                            
                            }
                    }
                    // Runs after every handled branch, including the ones refused by an inventory
                    // check.
                    SingletonGO<ViewControllerMGR>.Instance.IsCallCreateContent = true;
               }

            }
        }

        /// <summary>
        /// Saves the mail for the response's costume check, blocks input and sends a single-mail
        /// receive answered by ResponseMailReceive.
        /// </summary>
        private void ReceiveObject(UserMail tMailInfo)
        {
            UICamera.ignoreAllEvents = true;
            AllowBackKey = false;

            ReceiveUserMail = tMailInfo;
            WebRequest.MailReceive(tMailInfo.UserMailIdx, ResponseMailReceive, 0);
        }

        /// <summary>
        /// Shared response for single receives, receive-all and general select-box picks. It turns
        /// the granted items into UserMail entries for the receive-all popup, and shows a notice
        /// when the server deleted no mail. Otherwise, while the mailbox is still the top view, it
        /// opens the right panel. It then removes the deleted mails from the current list,
        /// refreshes the badges and rebuilds the scroll. Input is released at the end on both
        /// success and failure.
        /// </summary>
        private void ResponseMailReceive(WebResponse.ResponseData response)
        {

            List<UserMail> itemList = new List<UserMail>();
            int tuneningidx = 0;

            if (response.Success)
            {

                WebResponseMailReceive Response = WebResponseMailReceive.Create(response);

              

                // Each 1081 item takes its ItemIdx from Response.oparts.created in order, using
                // tuneningidx as the cursor. For example, items of types [1081, 5, 1081] map to
                // created[0], the item's own ItemIdx and created[1]. The created list must
                // therefore hold at least as many entries as there are 1081 items.
                if (Response.items != null && Response.items.Count > 0)
                {
                    // 오파츠보상지급으로 인한 코드 변경.
                    for (int i = 0; i < Response.items.Count; i++)
                    {
                        Item tItem = Response.items[i];

                        UserMail userMail = new UserMail();

                        userMail.ItemCount = tItem.ItemCount;

                        userMail.ItemType = tItem.ItemType;

                        if (tItem.ItemType == 1081)
                        {
                            userMail.ItemIdx = Response.oparts.created[tuneningidx++].OpartIdx;
                        }
                        else
                        {
                            userMail.ItemIdx = tItem.ItemIdx;
                        }

                        itemList.Add(userMail);
                    }
                }
                // A response that deleted no mail counts as nothing received, and only shows
                // notice string 393. Removal and the scroll rebuild still run below.
                if (Response.mailbox.deleted == null || Response.mailbox.deleted.Count <= 0)
                {
                    UI_CommonPopup.DelOk del = () =>
                    {
                        return;
                    };

                    string s = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 393);

                    SingletonGO<ViewControllerMGR>.Instance.NotifyMessageBox(s, del);
                }
                else if(SingletonGO<ViewControllerMGR>.Instance.GetTopViewController().GetType() == typeof(LobbyUI_MailBox))
                {
                    UI_CommonPopup.DelOk del = () =>
                    {
                        return;
                    };

                    string s = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 13);

                    // Piece mails open the shop gacha panel with the piece type, the raw item list
                    // and the saved icon name, and hide the top menu while it shows.
                    if (m_IsCollaboPiece)
                    {
                        UICamera.ignoreAllEvents = true;
                        AllowBackKey = false;
                        Dictionary<string, object> information = new Dictionary<string, object>();
                        information.Add("Gacha_piece_popup", 1041);
                        information.Add("itemlist", Response.items);
                        information.Add("collabomaintexture", m_GachaMainTexture);
                        SingletonGO<ViewControllerMGR>.Instance.LobbyUITopMenu.gameObject.SetActive(false);
                        SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(Global.AssetBundlePathes.Ui_Prefab_Lobby, "panel(lobby_ui_shop_gacha)", GameCommon.m_UiCenter, information);
                    }
                    else if (m_IsHeroGachaPiece)
                    {
                        UICamera.ignoreAllEvents = true;
                        AllowBackKey = false;
                        Dictionary<string, object> information = new Dictionary<string, object>();
                        information.Add("Gacha_piece_popup", 1031);
                        information.Add("itemlist", Response.items);
                        information.Add("collabomaintexture", m_GachaMainTexture);
                        SingletonGO<ViewControllerMGR>.Instance.LobbyUITopMenu.gameObject.SetActive(false);
                        SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(Global.AssetBundlePathes.Ui_Prefab_Lobby, "panel(lobby_ui_shop_gacha)", GameCommon.m_UiCenter, information);
                    }
                    else
                    {
                        if (mIsReceiveAll)
                        {
                            // Receive-all popup. Every transform under it is moved to the
                            // "PopupUI" layer so it renders and takes input on that layer.
                            // GetComponentsInChildren includes the popup's own root.
                            m_PopUpObject = SingletonGO<ViewControllerMGR>.Instance.CreateGetMailPopUp(Global.AssetBundlePathes.Ui_Prefab_Popup, mPathnPrefabname, LobbySceneController.Instance.LayerDepth10, s, null, del);

                            Transform[] childrenGO = m_PopUpObject.GetComponentsInChildren<Transform>();

                            for (int i = 0; i < childrenGO.Length; i++)
                            {
                                childrenGO[i].gameObject.layer = LayerMask.NameToLayer("PopupUI");
                            }


                        }
                        else
                        {
                            // A costume mail (117) whose first returned item has a different type
                            // opens the overlap popup, with the mailed costume and the item
                            // actually granted. Any other single receive opens the reward panel
                            // with string 399.
                            if (ReceiveUserMail.ItemType == 117 && Response.items.Count > 0 && ReceiveUserMail.ItemType != Response.items[0].ItemType)
                            {
                                var pop = (SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(Global.AssetBundlePathes.Ui_Prefab_Popup, Global.UI_COSTUMEOVERLAP_POPUP, null, null, null, null, true) as UI_CostumeOverLapPopup);

                                pop.Init(ReceiveUserMail.ItemIdx, Response.items[0].ItemIdx, Response.items[0].ItemCount);
                            }
                            else
                            {
                                MainUI_Reward_Item rewarditem = (MainUI_Reward_Item)SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(Global.AssetBundlePathes.Ui_Prefab_Lobby, "panel(main_ui_reward_item)", null, null, null, null, false);

                                string s_temp = string.Empty;

                                s_temp = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 399);

                                rewarditem.InitMail(Response, 1, s_temp, isGoldPocket);
                            }
                        }
                    }

                    // The piece flags are cleared once they have been used, so the next receive
                    // isn't treated as a piece.
                    if (m_IsCollaboPiece)
                    {
                        m_IsCollaboPiece = false;
                    }
                    else if (m_IsHeroGachaPiece)
                    {
                        m_IsHeroGachaPiece = false;
                    }
                    else
                    {
                        if (mIsReceiveAll)
                        {
                            // Fills the receive-all popup with the items built above, puts it ten
                            // depths above the mailbox and lowers the lobby mail counter by the
                            // number of items. For example, 4 items drop m_MailCnt by 4.
                            LobbyUI_MailBoxReceiveAll popUp = m_PopUpObject.GetComponent<LobbyUI_MailBoxReceiveAll>();

                            popUp.MailDivision(itemList, true);

                            popUp.SettingDepth(m_RootPanel.depth + 10);

                            popUp.BtnLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 13);

                            LobbySceneController.Instance.m_MailCnt -= itemList.Count;
                        }
                    }
                }
                // Matches every current mail against the server's deleted indexes, which must be
                // done before removal so the list isn't changed while it is being walked. Because
                // mCurrentMailList is the category list itself, removing here also shrinks
                // mSystemMailList or mFriendMailList.
                List<UserMail> deletedList = new List<UserMail>();

                for (int i = 0; Response.mailbox.deleted != null && i < mCurrentMailList.Count; i++)
                {
                    for (int j = 0; j < Response.mailbox.deleted.Count; j++)
                    {
                        if (Response.mailbox.deleted[j] == mCurrentMailList[i].UserMailIdx)
                        {
                            deletedList.Add(mCurrentMailList[i]);
                        }
                    }
                }

                for (int i = 0; i < deletedList.Count; i++)
                {
                    Response.mailbox.deleted.Remove(deletedList[i].UserMailIdx);
                    mCurrentMailList.Remove(deletedList[i]);
                }

                // Only tab 1 updates the friend label; any other CategoryIdx, including the
                // message tab, updates the system label.
                if (CategoryIdx == 1)
                {
                    m_NewFriendLabel.text = mCurrentMailList.Count.ToString();
                }
                else
                {
                    m_NewSystemLabel.text = mCurrentMailList.Count.ToString();
                }

                if (0 == mCurrentMailList.Count)
                {
                    SetZeroList();
                }

                // Hides the row that was clicked.
                if (null != SelectObject)
                {
                    SelectObject.SetActive(false);
                }

                // Rebuilds the recycle scroll for the shorter list, hides its stale items, re-lays
                // them out and pulls the scroll view back inside its bounds after the content
                // shrank.
                m_MailListScroll.Init(mCurrentMailList.Count, mIsReceiveAll);
                m_MailListScroll.OffAllItem();
                m_MailListScroll.WrapContent(m_MailListScroll.m_Panel);
                m_MailListScroll.m_ScrollView.RestrictWithinBounds(false, false, true);
                RefreshNewMark();
            }
            else
            {
                UI_CommonPopup.DelOk del = () =>
                {
                    return;
                };

                string s = response.ResponseMessage;

                SingletonGO<ViewControllerMGR>.Instance.NotifyMessageBox(s, del);
            }

            UICamera.ignoreAllEvents = false;
            AllowBackKey = true;
        }

        /// <summary>
        /// Updates the badge of the active mail tab from the current list length, or hides it when
        /// the list is empty. Tab 2 is left unchanged.
        /// </summary>
        private void RefreshNewMark()
        {
            if (0 < mCurrentMailList.Count)
            {
                switch (CategoryIdx)
                {
                    case 0:
                        m_NewSystemLabel.text = mCurrentMailList.Count.ToString();
                        break;
                    case 1:
                        m_NewFriendLabel.text = mCurrentMailList.Count.ToString();
                        break;
                }
            }
            else
            {
                switch (CategoryIdx)
                {
                    case 0:
                        m_NewSystem.SetActive(false);
                        break;
                    case 1:
                        m_NewFriend.SetActive(false);
                        break;
                }
            }
        }

        /// <summary>
        /// Response for character gacha mails, types 71 and 91, whether received directly or picked
        /// from a select box. On success it lowers the mail counter by one, hides the lobby earth
        /// and challenge background, removes the deleted mails, and opens the character gacha scene
        /// with an effect level taken from the item's GachaFx. On success input stays blocked when
        /// this method returns; only the failure branch releases it.
        /// </summary>
        private void ResponseMailReceiveChar(WebResponse.ResponseData response)
        {
            if(response.Success)
            {
                LobbySceneController.Instance.m_MailCnt--;

                m_LobbyUITopMenu.CreateContents();

                WebResponseMailReceive Response = WebResponseMailReceive.Create(response);

                LobbySceneController tSceneController = (LobbySceneController)SingletonGO<ViewControllerMGR>.Instance.GetBackRootViewController();
                // The earth state is saved here so OnResume can restore it after the gacha scene
                // hid the earth.
                EarthActive = tSceneController.Earth.activeSelf;

                if (tSceneController != null)
                {
                    tSceneController.SetEarthModelEnable(false);
                    tSceneController.m_ChallengeBG.SetActive(false);
                }    

                List<UserMail> deletedList = new List<UserMail>();

                for (int i = 0; i < mCurrentMailList.Count; i++)
                {
                    for (int j = 0; j < Response.mailbox.deleted.Count; j++)
                    {
                        if (Response.mailbox.deleted[j] == mCurrentMailList[i].UserMailIdx)
                        {
                            deletedList.Add(mCurrentMailList[i]);
                        }
                    }
                }

                for (int i = 0; i < deletedList.Count; i++)
                {
                    Response.mailbox.deleted.Remove(deletedList[i].UserMailIdx);
                    mCurrentMailList.Remove(deletedList[i]);
                }

                m_MailListScroll.Init(mCurrentMailList.Count, false);
                

                // GachaFx maps Fx10, Fx20 and Fx30 to levels 0, 1 and 2. Any other value keeps
                // level 0.
                CResItemInfo mailResItem = SingletonGO<TableMGR>.Instance.GetResItemInfoByResIdx(GetItemIdx);
                int i1 = 0;

                if (mailResItem.GachaFx == "Gacha_Char_Fx10")
                {
                    i1 = 0;
                }
                else if(mailResItem.GachaFx == "Gacha_Char_Fx20")
                {
                    i1 = 1;
                }
                else if(mailResItem.GachaFx == "Gacha_Char_Fx30")
                {
                    i1 = 2;
                }

                // Unity's Vector3 equality allows a tiny tolerance. When the camera is at this
                // position, mIsGachaNFriendList makes the next init restore the social object
                // instead of reloading mail.
                if (LobbySceneController.Instance.m_MainCameraRoot.transform.localPosition == new Vector3(-3.5f, 1.2f, -3.2f))
                {
                    mIsGachaNFriendList = true;
                }

                LobbySceneController.Instance.m_SocialObj.SetActive(false);

                string path = UnityHelper.Utility.CombinePath(Global.AssetBundlePathes.Ui_Prefab_Gacha, "character_gacha_scene");

                GameObject o2 = path.LoadAndInstantiate("character_gacha_scene");

                if(o2 != null)
                {
                    MainUI_Character_Gacha gacha = o2.GetComponent<MainUI_Character_Gacha>();
                    if (gacha != null)
                    {
                        gacha.Initialize(response, i1, 0);
                    }
                }

                RefreshNewMark();
            }
            else
            {
                UI_CommonPopup.DelOk del = () =>
                {
                    return;
                };

                SingletonGO<ViewControllerMGR>.Instance.NotifyMessageBox(response.ResponseMessage, del);

                UICamera.ignoreAllEvents = false;
                AllowBackKey = true;
            }
        }

        /// <summary>
        /// Swaps fixed Korean phrases in sender names and mail text for English ones. Each Replace
        /// works on the result of the one before, so the order matters for any phrase that contains
        /// another.
        /// </summary>
        private string mail_language(string mess)
        {
            mess = mess.Replace("운영자", "operator");

            mess = mess.Replace("일차 유저들을 위한 특급 선물", "-Day special present");

            mess = mess.Replace("월정액 구매 상품", "Monthly settlement purchase item");

            mess = mess.Replace("부루마불M 세계에 오신걸 환영합니다", "Welcome to BlueMarbleM");

            mess = mess.Replace("모의전 보상 입니다", "AI Match reward");

            mess = mess.Replace("과의 모의전 보상", "AI Match reward");

            mess = mess.Replace("모의전 승리 보상 입니다", "AI Match win reward");
  
            mess = mess.Replace("과의 모의전 승리 보상", "AI Match win reward");

            mess = mess.Replace("친선전 승리 보상 입니다", "Friendly Match win reward");

            mess = mess.Replace("친선전 보상 입니다", "Friendly Match reward");

            mess = mess.Replace("대전 모드 보상 입니다", "PVP Match reward");

            mess = mess.Replace("대전 모드 승리 보상 입니다", "PVP Match win reward");

            mess = mess.Replace("휴면 접속 전원 선물", "A dormant connection present");

            return mess;
            
        }

        /// <summary>
        /// Response for ooparts gacha mails, types 81 to 83. It mirrors ResponseMailReceiveChar,
        /// but maps the Ooparts GachaFx names to levels 0 to 2 and opens the ooparts gacha scene
        /// through the view manager. On success input stays blocked when this method returns.
        /// </summary>
        private void ResponseMailReceiveOparts(WebResponse.ResponseData response)
        {
            if (response.Success)
            {
                LobbySceneController.Instance.m_MailCnt--;

                m_LobbyUITopMenu.CreateContents();

                WebResponseMailReceive Response = WebResponseMailReceive.Create(response);

                List<UserMail> deletedList = new List<UserMail>();

                for (int i = 0; i < mCurrentMailList.Count; i++)
                {
                    for (int j = 0; j < Response.mailbox.deleted.Count; j++)
                    {
                        if (Response.mailbox.deleted[j] == mCurrentMailList[i].UserMailIdx)
                        {
                            deletedList.Add(mCurrentMailList[i]);
                        }
                    }
                }

                for (int i = 0; i < deletedList.Count; i++)
                {
                    Response.mailbox.deleted.Remove(deletedList[i].UserMailIdx);
                    mCurrentMailList.Remove(deletedList[i]);
                }

                m_MailListScroll.Init(mCurrentMailList.Count, false);

                CResItemInfo mailResItem = SingletonGO<TableMGR>.Instance.GetResItemInfoByResIdx(GetItemIdx);

                int i2 = 0;

                if (mailResItem.GachaFx == "Gacha_Ooparts_Fx10")
                {
                    i2 = 0;
                }
                else if (mailResItem.GachaFx == "Gacha_Ooparts_Fx20")
                {
                    i2 = 1;
                }
                else if (mailResItem.GachaFx == "Gacha_Ooparts_Fx30")
                {
                    i2 = 2;
                }

                if (LobbySceneController.Instance.m_MainCameraRoot.transform.localPosition == new Vector3(-3.5f, 1.2f, -3.2f))
                {
                    mIsGachaNFriendList = true;
                }

                LobbySceneController.Instance.m_SocialObj.SetActive(false);

                MainUI_Ooparts_Gacha gacha = (MainUI_Ooparts_Gacha)SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(Global.AssetBundlePathes.Ui_Prefab_Gacha, "ooparts_gacha_scene", GameCommon.m_UiCenter);
                if (gacha != null)
                {
                    gacha.Initialize(response, i2,true, 0);
                }

                RefreshNewMark();
            }
            else
            {
                UI_CommonPopup.DelOk del = () =>
                {
                    return;
                };

                SingletonGO<ViewControllerMGR>.Instance.NotifyMessageBox(response.ResponseMessage, del);

                UICamera.ignoreAllEvents = false;
                AllowBackKey = true;
            }
        }

        #endregion

        #region 선택형 상자 보상

        /// <summary>
        /// First step of a select-box receive. It stores the mail, then requests the player's
        /// costume list; when that succeeds it blocks input again and asks for the box's selectable
        /// items. A failed costume request releases input and stops.
        /// </summary>
        void OnClickSelectBox(UserMail mailinfo)
        {
            UICamera.ignoreAllEvents = true;
            AllowBackKey = false;

            ReceiveUserMail = mailinfo;

            WebRequest.CostumeMyLists((response) =>
            {
                UICamera.ignoreAllEvents = false;
                AllowBackKey = true;

                if(response.Success)
                {
                    UICamera.ignoreAllEvents = true;
                    AllowBackKey = false;

                    WebResponseCostumeMyList.Create(response);
                    WebRequest.GetSelectItems(mailinfo.UserMailIdx, ResponseMailReceiveSelectBoxList);
                }
            });
        }
           
        /// <summary>
        /// Opens the item selection panel with the box's choices and the mail index. It hands the
        /// panel the response handler that matches the stored mail's ItemType, so the later pick is
        /// handled like a direct receive of that type. Input is released even if the request
        /// failed.
        /// </summary>
        void ResponseMailReceiveSelectBoxList(WebResponse.ResponseData response)
        {
            if (response.Success)
            {
                WebResponseSelectBoxList Response = WebResponseSelectBoxList.Create(response);

                LobbyUI_Select_Item o = SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(Global.AssetBundlePathes.Ui_Prefab_Lobby, "panel(lobby_ui_select_item)", GameCommon.m_UiCenter, null, null, null, true) as LobbyUI_Select_Item;
                switch (ReceiveUserMail.ItemType)
                {
                    case 71:
                        
                    case 91:
                        o.init(Response.SelectItems, ReceiveUserMail.UserMailIdx, ResponseMailReceiveChar);
                        break;

                    case 81:
                    case 82:
                    case 83:
                        o.init(Response.SelectItems, ReceiveUserMail.UserMailIdx, ResponseMailReceiveOparts);
                        break;

                    default:
                        o.init(Response.SelectItems, ReceiveUserMail.UserMailIdx, ResponseMailReceive);
                        break;
                }
                
                
                
            }  

            UICamera.ignoreAllEvents = false;
            AllowBackKey = true;
    }
        

        #endregion

        /// <summary>
        /// Empties the system and friend lists and the scroll. The text message list is left as it
        /// is, because ResponseMessageList replaces it outright.
        /// </summary>
        public void DestroyMail()
        {
            mSystemMailList.Clear();
            mFriendMailList.Clear();
            m_MailListScroll.Init(0, true);
        }

        /// <summary>
        /// Installs the row initializer on the recycle scroll and sizes it to the list. The closure
        /// keeps a reference to tMailList, so rows built later read the list as it is then, and
        /// after removals Init must be called with the new count. Each row gets its data from
        /// tMailList[seq], where seq is the row's index in the list.
        /// </summary>
        private void MailDivision(List<UserMail> tMailList, bool isReset = false)
        {
            // The thumb turns on when the total row height exceeds the panel. For example, 10 rows
            // of height 100 give 1000, which is more than a panel of height 800.
            if ((tMailList.Count * m_MailListScroll.m_PrefabsHeight) > m_MailListScroll.m_Panel.height)
            {
                m_Thumb.SetActive(true);
            }

            // Row panels sit one and two depths above the scroll panel so the grade background
            // draws over the row body.
            int PanelDepth1 = m_MailListScroll.m_Panel.depth + 1;
            int PanelDepth2 = m_MailListScroll.m_Panel.depth + 2;

            // UI RecycleList용 인스턴스
            UIRecycleListScroll.OnInitializeItem tFunc = (go, seq) =>
            {
                UIMailItemDisplayInfo tMailInfo = go as UIMailItemDisplayInfo;
                
                // 국기 출력
                if (null != tMailInfo.NationSprite)
                {

                    CountryCodeData.CountryCodeInfo tCountryCodeInfo = SingletonGO<TableMGR>.Instance.CountryCodeData.FindFromNation(tMailList[seq].Nation);
                    if (null != tCountryCodeInfo)
                    {
                        tMailInfo.NationSprite.spriteName = tCountryCodeInfo.IconName;
                    }
                }

                tMailInfo.Index = seq;
                tMailInfo.RootPanel.depth = PanelDepth1;
                tMailInfo.GradeBGPanel.depth = PanelDepth2;
                tMailInfo.SendIconPanel.depth = PanelDepth1;
                tMailInfo.SendIconGradeBGPanel.depth = PanelDepth2;

                UIUserData uiUserData = tMailInfo.uIUserData;

                // The stored mail is what OnClickGetItem reads back when this row is clicked.
                uiUserData.SetValue("mail", tMailList[seq]);
                SetMailDisplay(tMailInfo, tMailList[seq], tMailList[seq].DeckIdx);

                tMailInfo.MailInfo.text = tMailList[seq].Message;

                tMailInfo.levelLabel.text = ComUtils.GetComma(tMailList[seq].ItemCount);

                // Optional parts are hidden on every row first and then shown again per item type,
                // so a reused row never keeps parts from the mail it showed before.
                tMailInfo.gradeSprite.gameObject.SetActive(false);
                tMailInfo.iconTexture.gameObject.SetActive(true);
                tMailInfo.ItemGradeChar.gameObject.SetActive(false);
                tMailInfo.ItemIcon_Char.gameObject.SetActive(false);
                tMailInfo.spriteSelect.gameObject.SetActive(false);

                if (null != tMailInfo.TypeObject)
                {
                    tMailInfo.TypeObject.SetActive(false);
                }

                // Translation runs after SetMailDisplay has written the sender name, so both the
                // sender and the message text are translated for any language but Korean.
                if (AppSettings.eSupportLanguage.kr != AppSettings.Instance.CurrentLanguage)
                {
                    tMailInfo.SenderName.text = mail_language(tMailInfo.SenderName.text);
                    tMailInfo.MailInfo.text = mail_language(tMailInfo.MailInfo.text);
                }

                switch (tMailList[seq].ItemType)
                {
                    case 101:
                    case 201:
                    case 301:
                        {
                            CAdventureItemInfo tAdventureItem = SingletonGO<TableMGR>.Instance.GetAdventureItemInfoByIdx(tMailList[seq].ItemIdx, true);
                            CResAdventureItemInfo tResAdventureItem = SingletonGO<TableMGR>.Instance.GetResAdventureItemInfoByResIdx(tMailList[seq].ItemIdx);
                            
                            if (null != tResAdventureItem)
                            {
                                tMailInfo.iconTexture.mainTexture = ComUtils.AssetBundles.GetItemIcon<Texture>(tResAdventureItem.IconSpriteName);
                            }

                            // Sprite names are built from a fixed prefix plus the lower-cased text
                            // that CharacterGradeConverter returns for the item's grade.
                            tMailInfo.gradeSpriteBg.spriteName   = "img_ooparts_back_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(tAdventureItem.Grade).ToLower();
                            tMailInfo.gradeSpriteLine.spriteName = "img_ooparts_frame_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(tAdventureItem.Grade).ToLower();
                        }
                        break;
                    case 1071:
                        {
                            // Character cards show the character icon and its grade sprites
                            // instead of the plain item icon.
                            tMailInfo.ItemIcon_Char.gameObject.SetActive(true);
                            tMailInfo.iconTexture.gameObject.SetActive(false);
                            tMailInfo.ItemGradeChar.gameObject.SetActive(true);
                            CCharCardInfo tCardInfo = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(tMailList[seq].ItemIdx, true);
                            CostumeDataInfo tCosInfo = SingletonGO<TableMGR>.Instance.CostumeData.FindFromCostumeIdx(tCardInfo.CostumeIdx);
                            if (null != tCosInfo)
                            {
                                string iconStr = SingletonGO<TableMGR>.Instance.ResCostumeData.FindCharIconStrFromResCostumeIdxnGrade(tCosInfo.CostumeResIdx, (Global.GradeIdx)tCosInfo.EquipGrade, tCosInfo.EquipType, (Global.GradeIdx)(tCardInfo.Grade));
                                tMailInfo.ItemIcon_Char.mainTexture = ComUtils.AssetBundles.GetCharacterIcon(iconStr);
                            }
                            tMailInfo.ItemGradeChar.spriteName = "grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(tCardInfo.Grade).ToLower();
                            tMailInfo.gradeSpriteBg.spriteName = "img_character_bg_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(tCardInfo.Grade).ToLower();
                            tMailInfo.gradeSpriteLine.spriteName = "img_character_frame_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(tCardInfo.Grade).ToLower();
                            tMailInfo.spriteSelect.gameObject.SetActive(true);
                            tMailInfo.spriteSelect.spriteName = "img_character_frame_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(tCardInfo.Grade).ToLower() + "2";
                        }
                        break;
                    case 1081:
                        {
                            tMailInfo.gradeSprite.gameObject.SetActive(true);
                            CCharOopartsInfo tOopartInfo = SingletonGO<TableMGR>.Instance.GetOopartsInfoByIdx(tMailList[seq].ItemIdx, true);
                            CCharOopartsResourceInfo tOopartResource = SingletonGO<TableMGR>.Instance.GetOopartsResourceInfoByResIdx(tOopartInfo.ResIdx);

                            tMailInfo.gradeSpriteBg.spriteName = "img_ooparts_back_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(tOopartInfo.grade).ToLower();
                            tMailInfo.gradeSpriteLine.spriteName = "img_ooparts_frame_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(tOopartInfo.grade).ToLower();

                            tMailInfo.gradeSprite.spriteName = "oopart_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(tOopartInfo.grade).ToLower();

                            tMailInfo.iconTexture.mainTexture = ComUtils.AssetBundles.GetOpartsIcon<Texture>(tOopartResource.IconSpriteName);

                            if (null != tMailInfo.TypeObject)
                            {
                                // The type marker is shown only for ooparts whose Type is 2.
                                if (2 == tOopartInfo.Type)
                                {
                                    tMailInfo.TypeObject.SetActive(true);
                                }
                            }
                        }
                        break;

                    case 117:

                        tMailInfo.gradeSpriteBg.spriteName = "img_item_bg";
                        tMailInfo.gradeSpriteLine.spriteName = "img_item_frame";

                        CostumeDataInfo tOopartBoxInfo = SingletonGO<TableMGR>.Instance.CostumeData.FindFromCostumeIdx(tMailList[seq].ItemIdx);

                       // A costume index with no table entry keeps the plain item background and
                       // no new icon.
                       if (null == tOopartBoxInfo)
                           break;

                        ResCostumeDataInfo tAppearance = SingletonGO<TableMGR>.Instance.ResCostumeData.FindFromResCostumeIdx(tOopartBoxInfo.CostumeResIdx);
                        tMailInfo.iconTexture.mainTexture = ComUtils.AssetBundles.GetCostumeIcon<Texture>(tAppearance.IconFileName);

                        break;

                    default:

                        tMailInfo.gradeSpriteBg.spriteName = "img_item_bg";
                        tMailInfo.gradeSpriteLine.spriteName = "img_item_frame";

                        CResItemInfo tResItemInfo = SingletonGO<TableMGR>.Instance.GetResItemInfoByResIdx(tMailList[seq].ItemIdx);
                        tMailInfo.iconTexture.mainTexture = ComUtils.AssetBundles.GetItemIcon<Texture>(tResItemInfo.IconSpriteName);

                        // Rendering a 1041 or 1031 row stores its icon name for the gacha piece
                        // panel, so the value comes from the last such row that was built.
                        if(tMailList[seq].ItemType == 1041 || tMailList[seq].ItemType == 1031)
                        {
                            m_GachaMainTexture = tResItemInfo.IconSpriteName;
                        }

                        break;
                }

                // The click list is cleared before the row's single handler is added, so a reused
                // row calls OnClickGetItem once, with its own GameObject.
                tMailInfo.uiEventTrigger.onClick.Clear();
                EventDelegate tEventDelegate = new EventDelegate(this, "OnClickGetItem");
                EventDelegate.Parameter tGOParm = setParamater(tMailInfo.gameObject, typeof(GameObject));
                tEventDelegate.parameters[0] = tGOParm;
                tMailInfo.uiEventTrigger.onClick.Clear();
                tMailInfo.uiEventTrigger.onClick.Add(tEventDelegate);
            };
            m_MailListScroll.onInitializeItem = tFunc;
            m_MailListScroll.Init(tMailList.Count, isReset);
        }

        //친선전 해당 부분 대전에서 가져옴
        private void SetMessage(List<UserMessageInfo> MessageList)
        {
            if ((MessageList.Count * m_MailListScroll.m_PrefabsHeight) > m_MailListScroll.m_Panel.height)
            {
                m_Thumb.SetActive(true);
            }

            int PanelDepth1 = m_MailListScroll.m_Panel.depth + 1;
            int PanelDepth2 = m_MailListScroll.m_Panel.depth + 2;
            UIRecycleListScroll.OnInitializeItem tFunc = (go, seq) =>
            {
                UIMailItemDisplayInfo tMailInfo = go as UIMailItemDisplayInfo;
                tMailInfo.Index = seq;
                tMailInfo.RootPanel.depth = PanelDepth1;
                tMailInfo.GradeBGPanel.depth = PanelDepth2;
                tMailInfo.SendIconPanel.depth = PanelDepth1;
                tMailInfo.SendIconGradeBGPanel.depth = PanelDepth2;

                UIUserData uiUserData = tMailInfo.uIUserData;
                uiUserData.SetValue("mail", MessageList[seq]);
                SetMailDisplay(tMailInfo, MessageList[seq], MessageList[seq].CharIdx);
                tMailInfo.MailInfo.text = MessageList[seq].Title;

                tMailInfo.uiEventTrigger.onClick.Clear();
                EventDelegate tEventDelegate = new EventDelegate(this, "OnClickMessage");
                EventDelegate.Parameter tGOParm = setParamater(MessageList[seq], typeof(UserMessageInfo));
                EventDelegate.Parameter tGOParm2 = setParamater(tMailInfo, typeof(UIMailItemDisplayInfo));
                tEventDelegate.parameters[0] = tGOParm;
                tEventDelegate.parameters[1] = tGOParm2;
                tMailInfo.uiEventTrigger.onClick.Clear();
                tMailInfo.uiEventTrigger.onClick.Add(tEventDelegate);
            };
            m_MailListScroll.onInitializeItem = tFunc;
            m_MailListScroll.Init(MessageList.Count, false);
        }

        /// <summary>
        /// Fills the sender name, sender icon and time left for both mails and messages, since both
        /// are passed as UserInfoMail. Names longer than 15 characters are cut to 14 plus "...".
        /// For example, a 16-character name becomes 17 characters, and a 15-character name is shown
        /// whole.
        /// </summary>
        private void SetMailDisplay(UIMailItemDisplayInfo mailInfo, UserInfoMail tMail, int CharIdx)
        {
            if (15 < tMail.SendNickname.Length)
            {
                mailInfo.SenderName.text = string.Format("{0}{1}", tMail.SendNickname.Substring(0, 14), "...");
            }
            else
            {
                mailInfo.SenderName.text = tMail.SendNickname;
            }

            mailInfo.SenderSocialGradeLine.gameObject.SetActive(false);
            mailInfo.SenderSocialIcon.gameObject.SetActive(false);
            mailInfo.SenderSystemIcon.gameObject.SetActive(true);

            // The admin icon has a Korean version without a suffix, a "_th" version for Thai and
            // an "_en" version for every other language.
            string iconSpriteName = "img_mailbox_admin";

            switch (AppSettings.Instance.CurrentLanguage)
            {
                case AppSettings.eSupportLanguage.kr:
                    break;

                case AppSettings.eSupportLanguage.en:
                    iconSpriteName += "_en";
                    break;

                case AppSettings.eSupportLanguage.jp:
                    iconSpriteName += "_en";
                    break;

                case AppSettings.eSupportLanguage.cht:
                    iconSpriteName += "_en";
                    break;

                case AppSettings.eSupportLanguage.chs:
                    iconSpriteName += "_en";
                    break;
                case AppSettings.eSupportLanguage.th:
                    iconSpriteName += "_th";
                    break;

                default:
                    iconSpriteName += "_en";
                    break;
            }

            mailInfo.SenderSystemIcon.spriteName = iconSpriteName;

            // Only MailIcon 99 senders replace the admin icon. Without a profile image and with a
            // non-zero CharIdx, the sender's character card icon and grade frame are shown. With a
            // profile image, its picture is downloaded into a temp path for the social icon.
            if (tMail.MailIcon == 99)
            {
                if (string.IsNullOrEmpty(tMail.ProfileImg))
                {
                    if (CharIdx != 0)
                    {
                        mailInfo.SenderSocialGradeLine.gameObject.SetActive(true);
                        mailInfo.SenderSystemIcon.gameObject.SetActive(false);
                        mailInfo.SenderSocialIcon.gameObject.SetActive(false);

                        CCharCardInfo tCardInfo = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(CharIdx, true);
                        CostumeDataInfo tCosInfo = SingletonGO<TableMGR>.Instance.CostumeData.FindFromCostumeIdx(tCardInfo.CostumeIdx);

                        if (null != tCosInfo)
                        {
                            string iconStr = SingletonGO<TableMGR>.Instance.ResCostumeData.FindCharIconStrFromResCostumeIdxnGrade(tCosInfo.CostumeResIdx, (Global.GradeIdx)tCosInfo.EquipGrade, tCosInfo.EquipType, (Global.GradeIdx)(tCardInfo.Grade));
                            mailInfo.SenderIcon.mainTexture = ComUtils.AssetBundles.GetCharacterIcon(iconStr);
                        }
                        mailInfo.SenderSocialGrade.spriteName = "grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(tCardInfo.Grade).ToLower();
                        mailInfo.SenderSocialGradeBg.spriteName = "img_character_bg_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(tCardInfo.Grade).ToLower();
                        mailInfo.SenderSocialGradeLine.spriteName = "img_character_frame_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(tCardInfo.Grade).ToLower();
                        mailInfo.SenderSocialFrontGradeLine.spriteName = "img_character_frame_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(tCardInfo.Grade).ToLower() + "2";

                    }
                }
                else
                {
                    mailInfo.SenderSocialGradeLine.gameObject.SetActive(false);
                    mailInfo.SenderSystemIcon.gameObject.SetActive(false);
                    mailInfo.SenderSocialIcon.gameObject.SetActive(true);

                    string NetPath = string.Format("https://graph.facebook.com/{0}/picture?type=normal", tMail.ProfileImg);
                    string FullPath = ComUtils.GetTempFullPath(NetPath, tMail.ProfileImg);

                    SingletonGO<NetworkMGR>.Instance.DownloadTexture(NetPath, FullPath, mailInfo.SenderSocialIcon);
                }
            }
            mailInfo.LeftTime.text = ComUtils.GetFormatTimeLeft(tMail.CloseTime);

            // Mails whose CloseTime is below 86400 get a red time label; the rest get a dark one.
            if(86400 > tMail.CloseTime)
            {
                mailInfo.LeftTime.color = new Color32(215,20,52,255);
            }
            else
            {
                mailInfo.LeftTime.color = new Color32(38, 22, 29, 255);
            }
        }

        #region friend Mail_Func

        /// <summary>
        /// Marks the message as read on the client copy, keeps the row display for the popup and
        /// requests the full message from the server.
        /// </summary>
        private void OnClickMessage(UserMessageInfo tMailInfo, UIMailItemDisplayInfo MailInfo)
        {
                UICamera.ignoreAllEvents = true;
                AllowBackKey = false;

                tMailInfo.State = 1;
                
                MailIcon = tMailInfo.MailIcon;
                ProfileImg = tMailInfo.ProfileImg;
                SendUserId = tMailInfo.SendUserId;
                MailDisplyinfo = MailInfo;

                WebRequest.MessageReceive(tMailInfo.UserMessageIdx, ResponseMessageReceive);
        }

        /// <summary>
        /// Opens the message popup from the first message in the response, then rebuilds the scroll
        /// with the current message count. Input is released whether or not the call succeeded.
        /// </summary>
        private void ResponseMessageReceive(WebResponse.ResponseData response)
        {
            if (response.Success)
            {
                WebResponseMessageList Response = WebResponseMessageList.Create(response);
                UserMessageInfo Messageinfo = Response.message[0];

                UI_MessagePopup Messagepoup = SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(Global.AssetBundlePathes.Ui_Prefab_Popup, "UI_MessagePopup", GameCommon.m_UiCenter) as UI_MessagePopup;
                Messagepoup.ReadInit(MailDisplyinfo, Messageinfo.MailIcon, Messageinfo.ProfileImg, Messageinfo.UserMessageIdx, Messageinfo.Contents, Messageinfo.SendUserId);

                m_MailListScroll.Init(mTextMailList.Count, false);
            }

            UICamera.ignoreAllEvents = false;
            AllowBackKey = true;
        }

        /// <summary>
        /// Sends a delete-all only when a message index was recorded. The index is reset to 0 after
        /// a successful delete, so a second press sends nothing.
        /// </summary>
        private void DeleteMessageAll()
        {
            if(0 != LastUserMessageIdx)
            {
                UICamera.ignoreAllEvents = true;
                AllowBackKey = false;

                WebRequest.MessageRemoveAll(LastUserMessageIdx, ResponseMessageRemoveAll);
            }            
        }

        /// <summary>
        /// On success it empties the message list in place and shows the empty state through
        /// SetMessageType.
        /// </summary>
        private void ResponseMessageRemoveAll(WebResponse.ResponseData response)
        {
            if(response.Success)
            {
                mTextMailList.Clear();
                SetMessageType(mTextMailList);
                LastUserMessageIdx = 0;
            }

            UICamera.ignoreAllEvents = false;
            AllowBackKey = true;
        }
        
        #endregion
        
        /// <summary>
        /// The back key closes the mailbox the same way as its close button.
        /// </summary>
        protected override void BackButton()
        {
            OnClickMailBoxClose();
        }
    }
}
