/*
 * Builds and runs the lobby screen where collaboration characters are traded for collected pieces.
 * When the screen is created, the server response passed in through Intent is sorted into an
 * all-cards list and per-collaboration lists, each paired with a filtered list holding only cards
 * that have at least ten pieces. The toggle buttons and the have-only switch pick one of these
 * lists, which SetCollaboList binds to the recycling scroll. Clicking a completed card sends an
 * exchange request. Its callback updates the shared piece counts, redraws the list and opens a
 * result popup, whose return callback decides the follow-up dialog.
 */
using dalmeTra.BlueMarbleM.Client.UI;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using static dalmeTra.BlueMarbleM.Client.Global;
// 콜라보레이션
// 인피니티 캐릭터 추가
namespace dalmeTra.BlueMarbleM.Client.UI
{
    /// <summary>
    /// Keeps every list for the whole life of the view; the lists are only appended to or pruned,
    /// never rebuilt.
    /// </summary>
    public sealed class LobbyUI_Collabo_Exchange : ViewController
    {
        /// <summary>
        /// 리스트 생성 초기값
        /// </summary>
        public List<UIToggle> m_ToggleCollabo;
        /// <summary>
        /// 토글 버튼 이름
        /// </summary>
        public List<UILabel> m_ToggleName;
        /// <summary>
        /// Recycling scroll that reuses a small set of row objects; rows are filled on demand by
        /// the initializer set in SetCollaboList.
        /// </summary>
        public UIRecycleListScroll m_RecycleScroll;
        /// <summary>
        /// 콜라보 캐릭터 정보 리스트(캐릭터 번호, 아이템 갯수)
        /// </summary>
        List<CollaboCharInfo> m_CollaboAllList = new List<CollaboCharInfo>();
        /// <summary>
        /// One inner list per pass of the loop in SortCollaboList, in loop order: index 0 holds
        /// collaboration index 1, index 1 holds collaboration index 3.
        /// </summary>
        List<List<CollaboCharInfo>> m_CollaboList = new List<List<CollaboCharInfo>>();
        /// <summary>
        /// Subset of m_CollaboAllList with ten or more pieces; it holds the same CollaboCharInfo
        /// objects, so count changes show in both lists.
        /// </summary>
        List<CollaboCharInfo> m_CollaboAllHaveList = new List<CollaboCharInfo>();
        /// <summary>
        /// Parallel to m_CollaboList by index, holding only that category's cards with ten or more
        /// pieces.
        /// </summary>
        List<List<CollaboCharInfo>> m_CollaboHaveList = new List<List<CollaboCharInfo>>();
        /// <summary>
        /// 콜라보 조각 리스트
        /// </summary>
        List<CUserAdventureInventory> m_CollaboPieceList = new List<CUserAdventureInventory>();
        /// <summary>
        /// 이전 버튼 인덱스 값
        /// </summary>
        int LastCategory = 0;
        /// <summary>
        /// Result of IsFullAddGacha(1), taken when an exchange is requested and read later by
        /// collaboGetReturnCallBack to choose the popup.
        /// </summary>
        bool IsFull = false;
        /// <summary>
        /// Starts true, so the first list shown is the have-only list until OnClickHaveList flips
        /// it.
        /// </summary>
        bool IsHave = true;
        /// <summary>
        /// 이미지 캐릭터 리스트
        /// </summary>
        List<Texture> m_CollaboCharacterTextureList = new List<Texture>();

        private void Start()
        {
            // Aligns the lobby top menu depth with this view's panel so the two draw in a matching
            // order.
            SingletonGO<ViewControllerMGR>.Instance.LobbyUITopMenu.SetLobbyTopMenuDepth(RootView.GetComponent<UIPanel>().depth);
        }

        public override void OnCreate(string assetName)
        {
            base.OnCreate(assetName);
            // Asks the live-operation manager to show any popup linked to this exchange screen.
            IGAWorksManager.Instance.ShowPopUp(IGAWorksManager.LiveOperation.LinkCollaboExchange);
        }

        public override void CreateContents()
        {
            AllowBackKey = true;

            // Opening the screen counts as seeing the collaboration alert, so the flag is cleared
            // and the "new" mark on the menu is hidden.
            UserAccount.Instance.CollaboAlert = false;
            LobbyUI_TopMenu ui = ViewControllerMGR.Instance.LobbyUITopMenu;
            ui.UiManagementMenu.menuCollaboration.uiSpriteNoticeNew.gameObject.SetActive(false);


            // 로비 상단바 이벤트 버튼이 켜져있는 상태라면 메뉴 버튼으로 변경한다
            // 파라미터중에 false 는 tutorialIdx로 강제 전환 여부로 false가 기본값 사용자가 누른 버튼에 따라 동작한다
            ViewControllerMGR.Instance.LobbyUITopMenu.UpdateToggleTopMenu(true, false);

            if (Intent != null)
            {
                if (Intent.ContainsKey("response"))
                {
                    // The response stored under "response" is expected to be a
                    // WebResponse.ResponseData; it feeds SortCollaboList, which builds every list
                    // this view shows.
                    WebResponse.ResponseData response = Intent["response"] as WebResponse.ResponseData;
                    SortCollaboList(response);
                }

                // Intent is cleared after being read, so the same response is not sorted into the
                // lists a second time.
                Intent = null;
            }
        }

        public override void DestroyContents()
        {
            for (int i = 0; i < m_CollaboCharacterTextureList.Count; i++)
            {
                // Textures collected by the row loader in SetCollaboList are released here,
                // because this view owns them once they are loaded.
                Resources.UnloadAsset(m_CollaboCharacterTextureList[i]);
            }

            m_CollaboCharacterTextureList.Clear();

            Dictionary<string, object> IntentReturn = new Dictionary<string, object>();
            // Tells the view shown after this one to return to the dice menu.
            IntentReturn.Add("return_dice_menu", true);
            this.IntentReturn = IntentReturn;

            //채팅 버튼 활성화
            SingletonGO<ViewControllerMGR>.Instance.LobbyUITopMenu.UpdateToggleTopMenu(true, true);
        }
        protected override void BackButton()
        {
            // AllowBackKey is false while an exchange request is pending, so back is ignored until
            // GetCharCallBack restores it.
            if (AllowBackKey == false)
            {
                return;
            }
            ViewControllerMGR.Instance.RemoveViewController(this, true);
        }

        /// <summary>
        /// 토글 버튼 이벤트
        /// </summary>
        public void OnClickToggle(int index)
        {
            // The toggle handler also runs for the toggle being switched off; checking value keeps
            // only the newly selected category.
            if (UIToggle.current != null && UIToggle.current.value == true)
            {
                LastCategory = index;
                ListRefreash();
            }
        }

        public void OnClickHaveList()
        {
            // Each press swaps between the have-only list and the full list for the current
            // category.
            IsHave = !IsHave;
            ListRefreash();
        }

        private void ListRefreash()
        {
            // Category 0 shows the combined lists; any other index n reads slot n-1 of the
            // per-collaboration lists, e.g. 2 reads m_CollaboList[1] or m_CollaboHaveList[1].
            switch (LastCategory)
            {
                case 0:
                    if (IsHave)
                    {
                        SetCollaboList(m_CollaboAllHaveList);
                    }
                    else
                    {
                        SetCollaboList(m_CollaboAllList);
                    }
                    break;
                default:
                    if (IsHave)
                    {
                        SetCollaboList(m_CollaboHaveList[LastCategory - 1]);
                    }
                    else
                    {
                        SetCollaboList(m_CollaboList[LastCategory - 1]);
                    }
                    break;
            }
        }

        // 데이터 분류부
        private void SortCollaboList(WebResponse.ResponseData response)
        {
            // When the response failed, nothing is built and every list stays empty.
            if (response.Success == true)
            {
                // Works on a copy of the owned collaboration piece slots, used below to look up
                // each card's piece count.
                m_CollaboPieceList = new List<CUserAdventureInventory>(SingletonGO<UserAccount>.Instance.m_OwnCollaboInventory.Slot);

                // 버튼 텍스트
                m_ToggleName[2].text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 560);
                // Labels 2 and 3 get string 560 and labels 4 and 5 get string 561.
                m_ToggleName[3].text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 560);

                m_ToggleName[4].text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 561);
                m_ToggleName[5].text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 561);

                List<CCharCardInfo> CharCardList = null;

                // Two passes: pass 0 loads the cards of collaboration index 1 and pass 1 loads
                // those of index 3.
                for (int i = 0; i < 2; i++)
                {
                    if (i == 0)
                    {
                        CharCardList = TableMGR.Instance.CharCardInfoData.FindFromCollaboIndex(1);
                    }

                    else if (i == 1)
                    {
                        CharCardList = TableMGR.Instance.CharCardInfoData.FindFromCollaboIndex(3);
                    }          
                    // Only grade 2 cards are kept; a category left empty has its toggle hidden
                    // just below.
                    CharCardList.RemoveAll(item => item.Grade != 2);

                    if (CharCardList.Count <= 0)
                    {
                        m_ToggleCollabo[i].gameObject.SetActive(false);
                    }
                    else
                    {
                        m_ToggleCollabo[i].gameObject.SetActive(true);
                    }

                    if (CharCardList != null)
                    {
                        List<CollaboCharInfo> collaboCharInfos = new List<CollaboCharInfo>();
                        List<CollaboCharInfo> collaboHave = new List<CollaboCharInfo>();

                        for (int j = 0; j < CharCardList.Count; j++)
                        {
                            CollaboCharInfo collaboCharInfo = new CollaboCharInfo();
                            collaboCharInfo.CardIdx = CharCardList[j].CardIdx;
                            collaboCharInfo.ResIdx = CharCardList[j].ResIdx;
                            collaboCharInfo.CollaboIdx = CharCardList[j].CollaboIdx;

                            // A card's piece count comes from the first owned piece whose item
                            // table value equals its card index; with no match, ItemCnt keeps its
                            // default of 0.
                            for (int k = 0; k < m_CollaboPieceList.Count; ++k)
                            {
                                CItemNewInfo itemNewInfo = SingletonGO<TableMGR>.Instance.ItemNewInfoData.FindFromItemIndex(m_CollaboPieceList[k].ItemIdx);

                                if(CharCardList[j].CardIdx == itemNewInfo.ItemVal)
                                {
                                    collaboCharInfo.ItemCnt = m_CollaboPieceList[k].ItemCnt;
                                    break;
                                }
                            }

                            // Outside regions whose country code contains "KOR", cards with
                            // collaboration index 2 are skipped and appear in no list.
                            if (!ComUtils.GetCountryCode().Contains("KOR"))
                            {
                                if(collaboCharInfo.CollaboIdx == 2)
                                {
                                    continue;
                                }
                            }

                            // ItemCnt > 9 means ten or more pieces, the same threshold the row
                            // display and the pruning in GetCharCallBack use.
                            if (collaboCharInfo.ItemCnt > 9)
                            {
                                m_CollaboAllHaveList.Add(collaboCharInfo);
                                collaboHave.Add(collaboCharInfo);
                            }

                            // The same object goes into both the combined list and the category
                            // list, so later count updates reach every list that holds it.
                            m_CollaboAllList.Add(collaboCharInfo);
                            collaboCharInfos.Add(collaboCharInfo);
                        }

                        // Appends instead of replacing, so repeated calls would add duplicate
                        // categories; CreateContents calls this once per opening.
                        m_CollaboList.Add(collaboCharInfos);
                        m_CollaboHaveList.Add(collaboHave);
                    }
                }
            }
        }

        /// <summary>
        /// Binds one list to the scroll; the initializer below fills each recycled row from
        /// CharCardList by its sequence index.
        /// </summary>
        private void SetCollaboList(List<CollaboCharInfo> CharCardList)
        {
            // 아이템 갱신 
            int DepthB = m_RecycleScroll.m_Panel.depth + 1;
            // Rows draw one depth above the scroll panel, and their first sub-panel one more above
            // that, so row contents sit on top of the scroll.
            int DepthA = m_RecycleScroll.m_Panel.depth + 2;
            // The closure captures CharCardList, so rows keep reading the list that was passed in
            // until SetCollaboList is called with another one.
            UIRecycleListScroll.OnInitializeItem InitializeItem = ((UIItemDisplayInfo go, int seq) =>
            {
                UIItemDisplayListInfo ItemDisplayListInfo = go as UIItemDisplayListInfo;
                ItemDisplayListInfo.Index = seq;

                int ItemCnt = CharCardList[seq].ItemCnt;
                int CardIdx = CharCardList[seq].CardIdx;

                UITexture IconTexture = ItemDisplayListInfo.iconTexture;
                UISprite back_sprite = ItemDisplayListInfo.gradeSpriteBg;

                CCharInfo CharInfo = TableMGR.Instance.GetCharInfoByResIdx(CharCardList[seq].ResIdx);
                ItemDisplayListInfo.nameLabel.text = SingletonGO<StrMGR>.Instance.GetString(CharInfo.CharNameStrIdx);
                ItemDisplayListInfo.RootPanel.depth = DepthB;
                ItemDisplayListInfo.PanelList[0].depth = DepthA;

                CResCharCardInfo resCharCardInfo = TableMGR.Instance.GetResCharCardByIdx(CardIdx);

                string AssetName = resCharCardInfo.ImagePrefab;

                string BundlePath = UnityHelper.Utility.CombinePath("character2d", AssetName);
                
                // The character image loads asynchronously into the row's texture; once it arrives
                // it is recorded so that DestroyContents can unload it.
                ComUtils.AssetBundles.LoadAssetAsyncTexture(BundlePath, AssetName, IconTexture, () => {
                    m_CollaboCharacterTextureList.Add(IconTexture.mainTexture);
                });

                // Shows progress out of ten pieces, e.g. 7 pieces displays "7/10".
                ItemDisplayListInfo.ExpLabel.text = string.Format("{0}/10", ItemCnt);

                Rect Uvrect = IconTexture.uvRect;
                // Default icon size is 480 by 480; one card case below overrides it to 444 by 444.
                IconTexture.width = 480;
                IconTexture.height = 480;

                // Each card index gets its own crop of the image and its own background tint;
                // cards matching no case keep the texture's current uvRect and tint.
                switch (CardIdx)
                {
                    case (int)CommonConst.CHARACTER_CARD_IDX.CHARACTER_CARD_IDX_MARIA_COLLABO:
                        IconTexture.uvRect = SetRect(Uvrect, 0f, 0f, 1f, 1f);
                        back_sprite.color = new Color32(121, 48, 60, 255);
                        break;

                    case (int)CommonConst.CHARACTER_CARD_IDX.CHARACTER_CARD_IDX_AMIT_COLLABO:
                        IconTexture.uvRect = SetRect(Uvrect, 0f, 0f, 1f, 1f);
                        back_sprite.color = new Color32(36, 102, 102, 255);
                        break;
                    // 인피니티 캐릭터 추가
                    case (int)CommonConst.CHARACTER_CARD_IDX.CHARACTER_CARD_IDX_KIDAEK_COLLABO:
                        IconTexture.uvRect = SetRect(Uvrect, 0f, 0f, 1f, 1f);
                        back_sprite.color = new Color32(107, 68, 42, 255);
                        IconTexture.width = 444;
                        IconTexture.height = 444;
                        break;
                    // 인피니티 캐릭터 추가
                    case (int)CommonConst.CHARACTER_CARD_IDX.CHARACTER_CARD_IDX_MARY_COLLABO:
                        IconTexture.uvRect = SetRect(Uvrect, 0f, 0f, 1f, 1f);
                        back_sprite.color = new Color32(111, 71, 121, 255);
                        break;

                    //임시
                    case (int)CommonConst.CHARACTER_CARD_IDX.CHARACTER_CARD_IDX_MARIA_COLLABO2:
                        // Crops to a half-size window of the texture starting at 0.28 across and
                        // 0.48 up, covering 0.28 to 0.78 horizontally and 0.48 to 0.98 vertically.
                        IconTexture.uvRect = SetRect(Uvrect, 0.28f, 0.48f, 0.5f, 0.5f);
                        back_sprite.color = new Color32(121, 48, 60, 255);
                        break;

                    case (int)CommonConst.CHARACTER_CARD_IDX.CHARACTER_CARD_IDX_AMIT_COLLABO2:
                        IconTexture.uvRect = SetRect(Uvrect, 0.26f, 0.48f, 0.5f, 0.5f);
                        back_sprite.color = new Color32(36, 102, 102, 255);
                        break;

                    case (int)CommonConst.CHARACTER_CARD_IDX.CHARACTER_CARD_IDX_KIDAEK_COLLABO2:
                        IconTexture.uvRect = SetRect(Uvrect, 0.27f, 0.31f, 0.6f, 0.6f);
                        back_sprite.color = new Color32(107, 68, 42, 255);
                        break;

                    case (int)CommonConst.CHARACTER_CARD_IDX.CHARACTER_CARD_IDX_MARY_COLLABO2:
                        IconTexture.uvRect = SetRect(Uvrect, 0.31f, 0.37f, 0.4f, 0.4f);
                        back_sprite.color = new Color32(111, 71, 121, 255);
                        break;
                }

                // Rows are recycled, so a handler added for an earlier card must be removed before
                // this card decides whether it gets one.
                ItemDisplayListInfo.uiEventTrigger.onClick.Clear();

                // Each sprite but the last stands for a missing piece: sprite i is hidden when i <
                // ItemCnt, so with 7 pieces sprites 0 to 6 are hidden and the rest are shown.
                if (ItemCnt < 10)
                {
                    ItemDisplayListInfo.ExpLabel.color = new Color32(234, 46, 76, 255);

                    for (int i = 0; i < ItemDisplayListInfo.SpriteList.Count - 1; ++i)
                    {
                        if (i < ItemCnt)
                        {
                            ItemDisplayListInfo.SpriteList[i].gameObject.SetActive(false);
                        }
                        else
                        {
                            ItemDisplayListInfo.SpriteList[i].gameObject.SetActive(true);
                        }
                    }

                    // The last sprite is the frame, showing the not-cleared image while the card
                    // is incomplete.
                    ItemDisplayListInfo.SpriteList[ItemDisplayListInfo.SpriteList.Count - 1].spriteName = "img_collabo_piece_clear_non";
                }
                else
                {
                    for (int i = 0; i < ItemDisplayListInfo.SpriteList.Count - 1; ++i)
                    {
                        ItemDisplayListInfo.SpriteList[i].gameObject.SetActive(false);
                    }

                    // Complete cards hide every piece sprite and show a cleared frame, and the
                    // frame image depends on the card's collaboration index.
                    if (CharCardList[seq].CollaboIdx == (byte)CommonConst.PARTY_COLLABO_IDX.PARTY_COLLABO_IDX_NETMARBLE)
                    {
                        ItemDisplayListInfo.SpriteList[ItemDisplayListInfo.SpriteList.Count - 1].spriteName = "img_collabo_list_clear_bg";
                    }
                    else
                    {
                        ItemDisplayListInfo.SpriteList[ItemDisplayListInfo.SpriteList.Count - 1].spriteName = "img_collabo_list_clear_bg2";
                    }

                    ItemDisplayListInfo.ExpLabel.color = Color.white;

                    // The handler is found by the method name "OnClickGetCharacter", so renaming
                    // that method breaks the click; the card index is passed in as its int
                    // parameter.
                    EventDelegate EventDelegate = new EventDelegate(this, "OnClickGetCharacter");
                    EventDelegate.Parameter EventParameter = new EventDelegate.Parameter();

                    EventParameter.value = CardIdx;
                    EventParameter.expectedType = typeof(int);

                    EventDelegate.parameters[0] = EventParameter;

                    ItemDisplayListInfo.uiEventTrigger.onClick.Add(EventDelegate);
                }
            });

            m_RecycleScroll.onInitializeItem = InitializeItem;

            // The row count is the list length; each visible row is then filled through
            // onInitializeItem.
            m_RecycleScroll.Init(CharCardList.Count, true);
        }

        /// <summary>
        /// Rect is a struct, so this sets all four fields on a copy and returns it, leaving the
        /// caller's value unchanged until it is assigned.
        /// </summary>
        private Rect SetRect(Rect rect, float x, float y, float width, float height)
        {
            rect.x = x;
            rect.y = y;
            rect.width = width;
            rect.height = height;

            return rect;
        }

        void LoadCharacterIcon(string assetName, UITexture target)
        {
            // The null check skips the assignment when the target is gone by the time the async
            // load finishes.
            ComUtils.AssetBundles.LoadAssetAsyncCharacterIcon<Texture>(assetName, (Texture asset) =>
            {
                if (target != null)
                {
                    target.mainTexture = asset;
                }
            });
        }

        /// <summary>
        /// 콜라보 캐릭터 받기 버튼
        /// </summary>
        /// <param name="CharIdx">캐릭터 인덱스</param>
        void OnClickGetCharacter(int CharIdx)
        {
            // All UI input and the back key stay disabled until GetCharCallBack runs, so a second
            // exchange cannot be sent while one is pending.
            UICamera.ignoreAllEvents = true;
            AllowBackKey = false;

            OwnCharacterInven CharInven = SingletonGO<UserAccount>.Instance.m_OwnCharacterInventory;
            // The inventory check is taken before the request, while the new character has not yet
            // been added.
            IsFull = CharInven.IsFullAddGacha(1);
            WebRequest.CollaboAlignment(CharIdx, GetCharCallBack);
        }

        /// <summary>
        /// response
        /// </summary>
        /// <param name="response"></param>
        void GetCharCallBack(WebResponse.ResponseData response)
        {
            if (response.Success == true)
            {
                // Parses the exchange result into updated piece items and created characters.
                WebResponseCollaboList webResponseCollaboList = WebResponseCollaboList.Set(response);

                //업데이트 아이템
                List<CUserAdventureInventory> updateItem = webResponseCollaboList.items.updated;
                //생성 캐릭터
                List<UserCharCard> createdChar = webResponseCollaboList.chars.created;

                bool bBreakOutSide = false;

                // For each updated item, its new count is written into the matching card; since
                // the lists share objects, this also changes the category and have lists.
                for(int i = 0; i < updateItem.Count; ++i)
                {
                    for(int j = 0; j < m_CollaboAllList.Count; ++j)
					{
                        CItemNewInfo itemNewInfo = SingletonGO<TableMGR>.Instance.ItemNewInfoData.FindFromItemIndex(updateItem[i].ItemIdx);

                        if(m_CollaboAllList[j].CardIdx == itemNewInfo.ItemVal)
                        {
                            m_CollaboAllList[j].ItemCnt = updateItem[i].ItemCnt;
                            break;
                        }
					}

					// Writes the count through the category lists and prunes that category's have
					// list of cards now below ten pieces.
					for(int j = 0; j < m_CollaboList.Count; ++j)
					{
                        if(bBreakOutSide == true)
                        {
                            break;
                        }

						for(int k = 0; k < m_CollaboList[j].Count; ++k)
						{
                            CItemNewInfo itemNewInfo = SingletonGO<TableMGR>.Instance.ItemNewInfoData.FindFromItemIndex(updateItem[i].ItemIdx);

                            if (m_CollaboList[j][k].CardIdx == itemNewInfo.ItemVal)
                            {
                                m_CollaboList[j][k].ItemCnt = updateItem[i].ItemCnt;

                                m_CollaboHaveList[j].RemoveAll(Item => Item.ItemCnt < 10);

                                bBreakOutSide = true;
                                break;
							}
                        }
                    }
				}

                // The combined have list is pruned the same way, so the spent card leaves the
                // have-only view.
                m_CollaboAllHaveList.RemoveAll(Item => Item.ItemCnt < 10);

                // Redraws the current category with the new counts.
                ListRefreash();

                // Only the first created character is used to build the data for the result popup.
                CCharCardInfo cardInfo = TableMGR.Instance.GetCharCardInfoByIdx(createdChar[0].CharIdx, true);
                CCharInfo charInfo = TableMGR.Instance.GetCharInfoByResIdx(cardInfo.ResIdx);
                Data_Character FindCharUserInven = new Data_Character();

                //! 획득부
                FindCharUserInven.m_UserCharIdx = createdChar[0].UserCharIdx;
                FindCharUserInven.m_CharIdx = createdChar[0].CharIdx;
                FindCharUserInven.m_Used = createdChar[0].Used;
                FindCharUserInven.m_Level = createdChar[0].Level;
                FindCharUserInven.m_Exp = createdChar[0].Exp;
                FindCharUserInven.m_Adventure = createdChar[0].Adventure;
                FindCharUserInven.m_grade = cardInfo.Grade;

                string charName = SingletonGO<StrMGR>.Instance.GetString(charInfo.CharNameStrIdx);

                Dictionary<string, object> dic = new Dictionary<string, object>();
                // These keys are the data handed to the result popup prefab.
                dic.Add("collabo_get_popup", true);
                dic.Add("data_char", FindCharUserInven);
                dic.Add("charname", charName);
                dic.Add("cardInfo", cardInfo);

                // collaboGetReturnCallBack runs when that popup returns.
                SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(Global.AssetBundlePathes.Ui_Prefab_Lobby, "panel(lobby_ui_collabo_get_popup)", GameCommon.m_UiCenter,
                        dic, collaboGetReturnCallBack);

			}
            // Input and the back key come back whether or not the request succeeded.
            UICamera.ignoreAllEvents = false;
            AllowBackKey = true;
        }

        /// <summary>
        /// Runs when the result popup closes; the card info is read from the returned data only
        /// when it carries the "collabo_exchange" key.
        /// </summary>
        public void collaboGetReturnCallBack(Dictionary<string, object> dic)
        {
            CCharCardInfo cardInfo = null;
            if (dic != null)
            {
                if (dic.ContainsKey("collabo_exchange"))
                {
                    cardInfo = (CCharCardInfo)dic["cardInfo"];
                } 
            }

            CCharInfo charInfo = TableMGR.Instance.GetCharInfoByResIdx(cardInfo.ResIdx);
            // The display name is string 420 formatted with the converted grade, then a space and
            // the character name.
            string CharName = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 420),
            SingletonGO<TableMGR>.Instance.CharacterGradeConverter(cardInfo.Grade)) + " " + SingletonGO<StrMGR>.Instance.GetString(charInfo.CharNameStrIdx);

            // The popup message depends on the inventory check taken before the request.
            if (IsFull == true)
            {
                UI_CommonPopup.DelOk deleOK = delegate () { };

                UI_CommonPopup ui = SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut("",
                string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 740), CharName), deleOK);

                // The top menu is moved two depths below this panel so the popup is not covered.
                LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(RootView.GetComponent<UIPanel>().depth - 2);
                // Only one button is used here, so the first button is centered on x = 0 and the
                // second is hidden.
                ui.m_EventTriggers[0].transform.localPosition = new Vector3(0, ui.m_EventTriggers[0].transform.localPosition.y, 0);
                ui.m_EventTriggers[1].gameObject.SetActive(false);
            }
            else
            {
                // Confirming brings an open character menu forward, or opens a new one, and then
                // closes this exchange view.
                UI_CommonPopup.DelOk deleOK = delegate ()
                {
                    ViewController character = SingletonGO<ViewControllerMGR>.Instance.FindViewController(typeof(LobbyUI_CharacterMenu));
                    if (character != null)
                    {
                        ViewControllerMGR.Instance.GetControllerinList(character);
                    }
                    else
                    {
                        LobbySceneController.Instance.OnCharacterMenuClick();
                    }

                    SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this, true);
                };

                UI_CommonPopup.DelCancel deleteCancel = delegate () { };

                SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut("",
                string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 739), CharName), deleOK, deleteCancel);
                LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(RootView.GetComponent<UIPanel>().depth - 2);
            }
        }

        /// <summary>
        /// 콜라보 상점으로 이동
        /// </summary>
        public void OnClickMoveShop()
        {
            // Opens the shop item panel on its "collabo" category, with no return callback.
            Dictionary<string, object> data = new Dictionary<string, object>();

            data.Add("category", "collabo");

            SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(Global.AssetBundlePathes.Ui_Prefab_Lobby, "panel(lobby_ui_shop_menu_Item)", GameCommon.m_UiCenter,
                data, null);
        }
        /// <summary>
        /// 콜라보 레이션 캐릭터 정보
        /// </summary>
        private class CollaboCharInfo
        {
            /// <summary>
            /// 캐릭터 카드 인덱스
            /// </summary>
            public int CardIdx;
            /// <summary>
            /// 캐릭터 리소스 인덱스
            /// </summary>
            public int ResIdx;
            /// <summary>
            /// 아이템 갯수
            /// </summary>
            public int ItemCnt;
            /// <summary>
            /// 콜라보 인덱스(리스트 분류)
            /// </summary>
            public int CollaboIdx;
        }
    }
}
