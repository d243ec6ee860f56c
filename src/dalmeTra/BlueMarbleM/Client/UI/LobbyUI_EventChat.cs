/*
 * Keeps the lobby chat history as a list of at most 200 ChatMessage entries and drives the top
 * menu's recycled chat list from it. Entries come from three paths: channel messages through
 * ReceiveMessageVivox, stored history through ChatHistory, and emergency-notice packets through
 * OnEmergencyNotice. Each path sets the preview line, appends entries and calls
 * SetLimitOverHistory, which trims the oldest entry and refreshes the scroll. User text is
 * measured glyph by glyph with the chat font and split once when too wide, and notice text is
 * built from a parsed payload and localized templates. The font must be set by ChatHistory or
 * OnSceneLoaded before user messages arrive, and SetLabel must supply the scroll objects before
 * any refresh scrolls.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using System;

namespace dalmeTra.BlueMarbleM.Client.UI
{
    public sealed class LobbyUI_EventChat : MonoBehaviour
    {
        /// <summary>
        /// One display row. IsSecond marks the continuation of a split user message, IsNotice marks
        /// admin notices, IsEmergence marks emergency text, and IsItem says ItemName is filled;
        /// Nation receives the profileurl argument.
        /// </summary>
        public class ChatMessage
        {
            public long UserId = 0;
            public bool IsMe = false;
            public bool IsCM = false;
            public bool IsSystem = false;
            public bool IsNotice = false;
            public bool IsEmergence = false;
            public bool IsItem = false;
            public bool IsSecond = false;
            public string Nation;
            public string Nickname = string.Empty;
            public string Message = string.Empty;
            public string ItemName = string.Empty;
        }
        /// <summary>
        /// Each add path removes at most one oldest entry, so the list returns to this size only
        /// through the trims in the setters and in SetLimitOverHistory.
        /// </summary>
        public const int ChatHistoryCountMax = 200;
        /// <summary>
        /// While true, every refresh re-inits the recycle scroll with the full entry count; it
        /// flips to false when the count reaches exactly 200, after which refreshes only
        /// reposition. ChatHistory and OnSceneLoaded set it back to true.
        /// </summary>
        bool IsCalculDone = true;
        /// <summary>
        /// Compared as a string with incoming user ids to set IsMe, so the match holds even when
        /// the id is not numeric.
        /// </summary>
        string MeUserId = string.Empty;
        float PanelHeight = 0.0f;
        float PrevLabelHeight = 0.0f;

        [Space]
        public List<ChatMessage> OpenChatHistoryList = new List<ChatMessage>();

        UILabel PreviewChatline = null;
        UIInput InputOpenChannel = null;
        UIScrollView ScrollView = null;
        SpringPanel ChatSpringPanel = null;
        UIPanel ChatPanel = null;
        /// <summary>
        /// Target for ScrollToBottom: the panel is moved to this position and its clip offset is
        /// set to the negation, so the content and the clip region move together.
        /// </summary>
        public Vector3 SpringVec3;
        
        Font font;
        /// <summary>
        /// Shared scratch output for every glyph measurement in StringSplit and UserMessageSetList.
        /// </summary>
        CharacterInfo characterInfo;
        /// <summary>
        /// Width multiplier for the line limit, set in ConnectChat from integer division of the
        /// screen width by 1280, never below 1.
        /// </summary>
        int LimitInterpol = 1;
        /// <summary>
        /// Base line width in font advance units, multiplied by LimitInterpol; at 2560 pixels wide
        /// the limit becomes 1020.
        /// </summary>
        int LimitLine = 510;
        int FontSize = 24;

        [SerializeField]
        GameObject uiInputChat = null;

        /// <summary>
        /// Write-only; writes are ignored until SetLabel provides the preview label.
        /// </summary>
        string previewchatline { set { if (PreviewChatline != null) { PreviewChatline.text = value; } } }

        public void ConnectChat()
        {
            
            LimitInterpol = Mathf.Max(1, Screen.width / 1280);
            MeUserId = SingletonGO<UserAccount>.Instance.UserInfo.UserId.ToString();
            // Removing before adding keeps a single emergency-notice listener when ConnectChat
            // runs more than once, instead of registering duplicates.
            UnityHelper.MonoSingleton<LobbyClient>.Instance.SocketClient.RemovePacketEventListener(ResponsePacketDefine.Lobby.EMERGENCY_NOTICE, OnEmergencyNotice);
            UnityHelper.MonoSingleton<LobbyClient>.Instance.SocketClient.AddPersistentPacketEventListener(ResponsePacketDefine.Lobby.EMERGENCY_NOTICE, OnEmergencyNotice);
            // The channel-message handler is attached only when the manager is enabled and its
            // client exists; otherwise channel messages do not reach this component through this
            // hook.
            if (UnityHelper.MonoSingleton<CommunicationManager>.Instance.IsEnabled == true)
            {
                if (UnityHelper.MonoSingleton<CommunicationManager>.Instance.CommunicationClient != null)
                    UnityHelper.MonoSingleton<CommunicationManager>.Instance.CommunicationClient.onChannelMessageReceivedMethod = ReceiveMessageVivox;
            }
        }
        void ReceiveMessageVivox(string profileurl, string nickname, string message, string userid)
        {
            // The preview shows the whole formatted line, while the history may store it as two
            // split rows.
            previewchatline = UserMessageRichText(nickname,message);
            UserMessageSetList(profileurl, nickname, message, userid);
            SetLimitOverHistory();


        }
        public void ChatHistory(List<WebResponseChatHistory.ChatHistory> chatHistory)
        {
            // Resetting the list and fetching the font here is what lets UserMessageSetList
            // measure glyphs afterward.
            OpenChatHistoryList.Clear();
            IsCalculDone = true;
            font = LobbySceneController.Instance.m_LobbyUITopMenu.m_ChatFont;
            LobbySceneController.Instance.m_LobbyUITopMenu.SetLabel();
            for (int i = 0; i < chatHistory.Count; i++)
            {
                 // Each history record is serialized back to JSON so it passes through the same
                 // SetEventStr parser as live notice payloads.
                 previewchatline =  AdminMessageRichText(JsonUtility.ToJson(chatHistory[i]));
                AdminMessageSetList(JsonUtility.ToJson(chatHistory[i]));
                // Called once per record, so while IsCalculDone is true the recycle scroll is
                // re-initialized after every record.
                SetLimitOverHistory();
            }
        }
		void Start()
		{
            if (AppMGR.Instance.UseTextChat == false)
            {
                if (uiInputChat != null)
                {
                    uiInputChat.SetActive(false);
                }
            }
        }

        
        void OnEmergencyNotice(UnityHelper.Network.PacketEvent packetEvent)
        {
            // CHATMSG payloads go through the event-string parser; every other type uses the
            // localized text fields.
            var data = packetEvent.Create<UnityHelper.Network.ResponseEmergencyNotice>();

            switch (data.DataType)
            {
                case "CHATMSG":
                    previewchatline = AdminMessageRichText(data.Data);
                    AdminMessageSetList(data.Data);
                    SetLimitOverHistory();
                    break;
                default:
                    {
                        string msg = string.Empty;

                        // An unlisted language leaves msg empty and falls through to data.Message;
                        // if that is empty too, no entry is added.
                        switch (AppSettings.Instance.CurrentLanguage)
                        {
                            case AppSettings.eSupportLanguage.kr: msg = data.kr; break;
                            case AppSettings.eSupportLanguage.en: msg = data.en; break;
                            case AppSettings.eSupportLanguage.jp: msg = data.jp; break;
                            case AppSettings.eSupportLanguage.cht: msg = data.cht; break;
                            case AppSettings.eSupportLanguage.chs: msg = data.chs; break;
                        }

                        if (string.IsNullOrEmpty(msg))
                        {
                            msg = data.Message;
                        }

                        if (string.IsNullOrEmpty(msg))
                        {
                            return;
                        }

                        ChatMessage m = new ChatMessage();
                        // Wrapped in NGUI color markup; "[-]" closes the color so it does not
                        // carry into later text.
                        m.Message = string.Format("[FF0000]{0}[-]", msg);
                        m.IsEmergence = true;

                        // This path adds without trimming first; at 200 entries the add gives 201
                        // and SetLimitOverHistory removes the oldest to return to 200.
                        OpenChatHistoryList.Add(m);

                        SetLimitOverHistory();
                        break;
                    }
            }
        }


        /// <summary>
        /// Removes only the single oldest entry, which covers the one extra entry any single add
        /// path can leave over the cap.
        /// </summary>
        void SetLimitOverHistory()
        {
            if (OpenChatHistoryList.Count > ChatHistoryCountMax)
            {
                OpenChatHistoryList.RemoveAt(0);
            }

            RefreashChat();
        }
        void RefreashChat()
        {
            if(LobbySceneController.Instance != null)
            {
                if (OpenChatHistoryList.Count > ChatHistoryCountMax)
                {
                    ScrollView.ResetPosition();
                    ScrollToBottom();
                }
                else
                {
                    // Example: history fills from 0 to 200 with a full re-init on each step; at
                    // the 200th entry the row count stops changing, so later messages only reset
                    // the scroll and jump to the bottom.
                    if (IsCalculDone)
                    {
                        
                        LobbySceneController.Instance.m_LobbyUITopMenu.m_ChatRecycleScroll.Init(OpenChatHistoryList.Count, true);
                        LobbySceneController.Instance.m_LobbyUITopMenu.CalculPos();
                        if (OpenChatHistoryList.Count == 200)
                        {
                            IsCalculDone = false;
                        }
                    }
                    else
                    {
                        
                        ScrollView.ResetPosition();
                        ScrollToBottom();
                    }
                }
            }
        }
        
        /// <summary>
        /// Must run before ScrollToBottom or OnChatPanel, which use ScrollView, ChatPanel and
        /// ChatSpringPanel; the SpringPanel is fetched from the scroll view's object.
        /// </summary>
        public void SetLabel(UIInput inputOpenChannel, UILabel previewChatline, UIPanel chatpanel, UIScrollView scrollview)
        {
            ScrollView = scrollview;
            PanelHeight = chatpanel.height;
            InputOpenChannel = inputOpenChannel;
            PreviewChatline = previewChatline;
            ChatPanel = chatpanel;
            ChatSpringPanel = ScrollView.GetComponent<SpringPanel>();
            PrevLabelHeight = PanelHeight;
        }
        /// <summary>
        /// Adds glyph advances on top of startlength (the nickname width) and splits at the first
        /// character that pushes the total past the limit, giving one or two parts. Example: limit
        /// 510, startlength 100, advances of 20: i=20 reaches 520, so part one is 20 characters and
        /// the rest goes to part two. The second part is not split again, an empty message yields
        /// one empty string, and Index 0 yields an empty first part.
        /// </summary>
        List<string> StringSplit(string message,int startlength)
        {
            List<string> ChatList = new List<string>();
            int n = startlength;
            int Limit = LimitLine * LimitInterpol;
            int Index = -1;
            for (int i = 0; i < message.Length; i++)
            {
                font.GetCharacterInfo(message[i], out characterInfo, FontSize);
                n += characterInfo.advance;

                if (i == 140) Debug.Log(n);
                if (Limit < n)
                {
                    Index = i;
                    break;
                }

            }
            if (Index != -1)
            {
                ChatList.Add(message.Substring(0, Index));
                ChatList.Add(message.Substring(Index));
            }
            else
            {
                ChatList.Add(message);
            }


            return ChatList;
        }

        /// <summary>
        /// Null yields an empty preview; otherwise the first parsed string is used.
        /// </summary>
        string AdminMessageRichText(string message)
        {
            if (message != null)
                return SetEventStr(message)[0];
            else return string.Empty;
        }
        public void OnChatPanel()//매번 맨밑으로 이동
        {
            ScrollView.ResetPosition();
            ScrollToBottom();
        }
        /// <summary>
        /// Sets the panel position and the clip offset together, then assigns the spring target
        /// between a simulated press and release, with smoothDragStart turned off, so the spring
        /// settles on SpringVec3.
        /// </summary>
        public void ScrollToBottom()
        {
            LobbySceneController.Instance.m_LobbyUITopMenu.AllWaysDown();
            ChatPanel.transform.localPosition = SpringVec3;
            ChatPanel.clipOffset = -SpringVec3;
            ScrollView.Press(true);
            ChatSpringPanel.target = SpringVec3;
            ScrollView.smoothDragStart = false;
            ScrollView.Press(false);
        }

        /// <summary>
        /// Trimming before the add keeps the list at 200 or fewer; a second parsed string becomes
        /// ItemName and marks the row as an item.
        /// </summary>
        void AdminMessageSetList(string message)
        {
            if (OpenChatHistoryList.Count >= ChatHistoryCountMax)
            {
                OpenChatHistoryList.RemoveAt(0);
            }
            var list = SetEventStr(message);
            ChatMessage message1 = new ChatMessage();
            message1.Message = list[0];
            if(list.Count > 1)
            {
                message1.ItemName = list[1];
                message1.IsItem = true;
            }

            message1.IsNotice = true;
            OpenChatHistoryList.Add(message1);
        }

        /// <summary>
        /// At the cap, the trim gives 199 and a split message adds two rows for 201; the
        /// SetLimitOverHistory call that follows brings the count back to 200.
        /// </summary>
        void UserMessageSetList(string profileurl, string nickname, string message,string userid)
        {
            if (OpenChatHistoryList.Count >= ChatHistoryCountMax)
            {
                OpenChatHistoryList.RemoveAt(0);
            }
            ChatMessage message1 = new ChatMessage();
            
            message1.Nation = profileurl;
            message1.Nickname = nickname;
            int nickn = 0;
            // The nickname's width in advance units is the starting offset, so the first part of
            // the message fits on the line beside the name.
            for (int i = 0; i < nickname.Length; i++)
            {
                font.GetCharacterInfo(nickname[i], out characterInfo, FontSize);
                nickn += characterInfo.advance;
            }

            var list = StringSplit(message,nickn);
            message1.Message = list[0];
            long id = 0;
            // A user id that is not numeric leaves UserId at 0.
            if (long.TryParse(userid, out id))
            {
                message1.UserId = id;
            }
            bool Isme = MeUserId.Equals(userid);
            // Nicknames shorter than two characters are never CM.
            bool IsCM = nickname.StartsWith("CM", StringComparison.Ordinal) ? true : false;
            message1.IsMe = Isme;
            message1.IsCM = IsCM;
            OpenChatHistoryList.Add(message1);
            // The continuation row copies IsMe and IsCM but has no nickname, UserId or Nation, so
            // it shows as text that follows the previous row.
            if (list.Count > 1)
            {
                message1 = new ChatMessage();
                message1.Message = list[1];
                message1.IsMe = Isme;
                message1.IsCM = IsCM;
                message1.IsSecond = true;
                OpenChatHistoryList.Add(message1);
            }
        }
        /// <summary>
        /// The CM check is ordinal and case-sensitive; an empty or null message gives an empty
        /// preview.
        /// </summary>
        string UserMessageRichText(string nickname,string message)
        {
            if (!string.IsNullOrEmpty(message))
            {
                if(nickname.StartsWith("CM", StringComparison.Ordinal))
                {
                    //CM 색상
                    return string.Format("[A566FFFF]{0}: [-][D1B2FF]{1}[-]", nickname, message);
                }
                return string.Format("[5EC4FFFF]{0}: [-]{1}", nickname, message);
            }
            return string.Empty;
        }
        /// <summary>
        /// A non-empty messageStr in the payload is returned as is. Otherwise strIdx picks a
        /// localized template and the matching payload fields fill its placeholders, and an
        /// unlisted strIdx yields one empty string.
        /// </summary>
        List<string> SetEventStr(string data)
        {
            var webDataObject = WebResponseChatEventNotice.Create(data);
            List<string> strIdlist = new List<string>();

            if(!string.IsNullOrEmpty(webDataObject.messageStr))
            {
                strIdlist.Add(webDataObject.messageStr);
                return strIdlist;
            }
            string strId = string.Empty;
            string itemname = string.Empty;
            // The cases differ only in their arguments: the template alone, param1, the nickname
            // with an item name, win point, ranking or challenge name; string.Format throws
            // FormatException if a template has more placeholders than the arguments given.
            switch (webDataObject.strIdx)
            {
                case 31744:
                    strId = string.Format(StrMGR.Instance.GetString(webDataObject.strIdx), webDataObject.param1);
                    break;
                case 31745:
                    strId = string.Format(StrMGR.Instance.GetString(webDataObject.strIdx), webDataObject.param1);
                    break;
                case 31746:
                    strId = StrMGR.Instance.GetString(webDataObject.strIdx);
                    break;
                case 31747:
                    strId = StrMGR.Instance.GetString(webDataObject.strIdx);
                    break;
                case 31748:
                    strId = string.Format(StrMGR.Instance.GetString(webDataObject.strIdx), NickName(webDataObject.nickname), itemname = FindItemName(webDataObject));
                    break;
                case 31749:
                    strId = string.Format(StrMGR.Instance.GetString(webDataObject.strIdx), NickName(webDataObject.nickname), itemname = FindItemName(webDataObject));
                    break;
                case 31750:
                    strId = string.Format(StrMGR.Instance.GetString(webDataObject.strIdx), NickName(webDataObject.nickname), itemname = FindItemName(webDataObject));
                    break;
                case 31751:
                    strId = string.Format(StrMGR.Instance.GetString(webDataObject.strIdx), NickName(webDataObject.nickname), itemname = FindItemName(webDataObject));
                    break;
                case 31752:
                    strId = string.Format(StrMGR.Instance.GetString(webDataObject.strIdx), NickName(webDataObject.nickname), itemname = FindItemName(webDataObject));
                    break;
                case 31753:
                    strId = string.Format(StrMGR.Instance.GetString(webDataObject.strIdx), NickName(webDataObject.nickname), itemname = FindItemName(webDataObject));
                    break;
                case 31754:
                    // Same as the item cases above, with itemLevel as an extra argument.
                    strId = string.Format(StrMGR.Instance.GetString(webDataObject.strIdx), NickName(webDataObject.nickname), itemname = FindItemName(webDataObject), webDataObject.itemLevel);
                    break;
                case 31755:
                    strId = string.Format(StrMGR.Instance.GetString(webDataObject.strIdx), NickName(webDataObject.nickname), WinPoint(webDataObject.param1));
                    break;
                case 31756:
                    strId = string.Format(StrMGR.Instance.GetString(webDataObject.strIdx), NickName(webDataObject.nickname), WinPoint(webDataObject.param1));
                    break;
                case 31757:
                    // Here param1 fills a second nickname slot and param2 fills the win point.
                    strId = string.Format(StrMGR.Instance.GetString(webDataObject.strIdx), NickName(webDataObject.nickname), NickName(webDataObject.param1), WinPoint(webDataObject.param2));
                    break;
                case 31758:
                    strId = string.Format(StrMGR.Instance.GetString(webDataObject.strIdx), NickName(webDataObject.nickname));
                    break;
                case 31759:
                    // Four arguments: nickname, a second nickname from param1, ranking from
                    // param2, and param3 unchanged.
                    strId = string.Format(StrMGR.Instance.GetString(webDataObject.strIdx), NickName(webDataObject.nickname), NickName(webDataObject.param1), Ranking(webDataObject.param2), webDataObject.param3);
                    break;
                case 31760:
                    strId = string.Format(StrMGR.Instance.GetString(webDataObject.strIdx), NickName(webDataObject.nickname), Ranking(webDataObject.param1));
                    break;
                case 31761:
                    strId = string.Format(StrMGR.Instance.GetString(webDataObject.strIdx), NickName(webDataObject.nickname), ChanllengeName(webDataObject.param1));
                    break;
                case 31762:
                    strId = string.Format(StrMGR.Instance.GetString(webDataObject.strIdx), NickName(webDataObject.nickname), ChanllengeName(webDataObject.param1));
                    break;
                case 31763:
                    strId = string.Format(StrMGR.Instance.GetString(webDataObject.strIdx), NickName(webDataObject.nickname), itemname = FindItemName(webDataObject));
                    break;
                case 31764:
                    strId = string.Format(StrMGR.Instance.GetString(webDataObject.strIdx), NickName(webDataObject.nickname), itemname = FindItemName(webDataObject));
                    break;
                case 31765:
                    strId = string.Format(StrMGR.Instance.GetString(webDataObject.strIdx), NickName(webDataObject.nickname));
                    break;
                case 31766:
                    strId = string.Format(StrMGR.Instance.GetString(webDataObject.strIdx), NickName(webDataObject.nickname));
                    break;
                default:
                    break;
            }
            strIdlist.Add(strId);
            return strIdlist;
        }
        /// <summary>
        /// These helpers return their argument unchanged; string.Format turns a null argument into
        /// an empty string.
        /// </summary>
        string NickName(string nickname)
        {
            return string.Format("{0}", nickname);
        }
        string WinPoint(string winpoint)
        {
            return string.Format("{0}", winpoint);
        }
        string Ranking(string ranking)
        {
            return string.Format("{0}", ranking);
        }
        string ChanllengeName(string challengename)
        {
            return string.Format("{0}", challengename);
        }
        /// <summary>
        /// Chooses a table lookup by itemType and returns the localized name, or an empty string
        /// for an unlisted type. For types 1071 and 1081 only grades 4 and 5 produce colored
        /// "grade-name" text, and any other grade yields an empty string.
        /// </summary>
        string FindItemName(WebResponseChatEventNotice chatdata)
        {
            string text = string.Empty;
            switch (chatdata.itemType)
            {
                case 81:
                case 82:
                case 83:
                case 01:
                case 31:
                case 41:
                case 71:
                case 91:
                case 801:
                case 1031:
                case 1041:
                    CResItemInfo pay = SingletonGO<TableMGR>.Instance.GetResItemInfoByResIdx(chatdata.itemIdx);
                    text = StrMGR.Instance.GetString(pay.NameStrIdx);
                    break;
                case 101:
                case 201:
                case 301:
                    CAdventureItemInfo box = SingletonGO<TableMGR>.Instance.GetAdventureItemInfoByIdx(chatdata.itemIdx, true);
                    text = StrMGR.Instance.GetString(box.NameStrIdx);
                    break;
                case 1071:
                    CCharCardInfo charinfo = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(chatdata.itemIdx, true);
                    CCharInfo card = SingletonGO<TableMGR>.Instance.GetCharInfoByResIdx(charinfo.ResIdx);
                    if (charinfo.Grade == 4) { text = string.Format("[FFFD75FF]{0}-{1}[-]", SingletonGO<TableMGR>.Instance.CharacterGradeConverter(charinfo.Grade), StrMGR.Instance.GetString(card.CharNameStrIdx)); }
                    else if (charinfo.Grade == 5) { text = string.Format("[C664FFFF]{0}-{1}[-]", SingletonGO<TableMGR>.Instance.CharacterGradeConverter(charinfo.Grade), StrMGR.Instance.GetString(card.CharNameStrIdx)); }
                    break;
                case 1081:
                    CCharOopartsInfo oopInfo = SingletonGO<TableMGR>.Instance.GetOopartsInfoByIdx(chatdata.itemIdx, true);
                    if (oopInfo.grade == 4) { text = string.Format("[FFFD75FF]{0}-{1}[-]", SingletonGO<TableMGR>.Instance.OopartsGradeConverter(oopInfo.grade), StrMGR.Instance.GetString(oopInfo.NameStrIdx)); }
                    else if (oopInfo.grade == 5) { text = string.Format("[C664FFFF]{0}-{1}[-]", SingletonGO<TableMGR>.Instance.OopartsGradeConverter(oopInfo.grade), StrMGR.Instance.GetString(oopInfo.NameStrIdx)); }
                    break;
                case 1091:
                    CCharHeroInfo heroinfo = SingletonGO<TableMGR>.Instance.GetCharHeroInfoByIdx(chatdata.itemIdx, true);
                    CCharInfo cardinfo = SingletonGO<TableMGR>.Instance.GetCharInfoByResIdx(heroinfo.charResIdx);
                    text = StrMGR.Instance.GetString(cardinfo.CharNameStrIdx);
                    break;
            }
            return text;
        }
        /// <summary>
        /// On entering the scene named "Lobby", resets the history and rebinds the font and labels,
        /// the same reset ChatHistory performs.
        /// </summary>
        void OnSceneLoaded(UnityEngine.SceneManagement.Scene scene, UnityEngine.SceneManagement.LoadSceneMode mode)
        {
            if (scene.name.Equals("Lobby"))
            {
                OpenChatHistoryList.Clear();
                IsCalculDone = true;
                font = LobbySceneController.Instance.m_LobbyUITopMenu.m_ChatFont;
                LobbySceneController.Instance.m_LobbyUITopMenu.SetLabel();
            }
        }
    }
}
