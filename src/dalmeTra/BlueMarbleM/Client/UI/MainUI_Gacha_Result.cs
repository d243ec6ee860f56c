/*
 * Shows a popup of received rewards. Each Init entry point turns its own input (server responses,
 * item lists or stage results) into RewardItem entries in one shared list. ProcessCommon sorts
 * that list by grade, and SetItems binds the entries to pre-placed slot widgets with grade-based
 * sprites and an inventory-full notice. Pieces of item type 41 use their own slot pool; if they
 * overflow it, the shown ones are dropped after display and the confirm click draws the rest as a
 * second page. WaitClickExit unlocks closing after a delay that scales with the item count.
 * Outside the InGame scene, closing runs a callback and removes the view; inside it, closing exits
 * the game or opens a growth guide.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityHelper;

namespace dalmeTra.BlueMarbleM.Client.UI
{
    /// <summary>
    /// Derives from ViewController; CreateContents, DestroyContents and BackButton are overrides
    /// driven by that base, and Intent and AllowBackKey come from it.
    /// </summary>
    public sealed class MainUI_Gacha_Result : ViewController
    {
        /// <summary>
        /// 정렬할 그리드.
        /// </summary>
        [SerializeField] private UIGrid grid = null;

        /// <summary>
        /// 터치 이벤트 표시 라벨.
        /// </summary>
        [SerializeField] private GameObject touchLabelObject;

        /// <summary>
        /// 뽑기 이름.
        /// </summary>
        [SerializeField] public UILabel m_Title = null;

        /// <summary>
        /// 인벤토리 가득참 라벨.
        /// </summary>
        [SerializeField] public UILabel m_Inventoryfull = null;

        /// <summary>
        /// 스크롤 되는 판넬.
        /// </summary>
        [SerializeField] public UIPanel m_RewardItemListScrollPanel = null;

        /// <summary>
        /// 보상아이템 프리팹.
        /// </summary>
        [SerializeField] public GameObject m_RewardItemListPrefab = null;

        /// <summary>
        /// 보상3개 배경.
        /// </summary>
        [SerializeField] public GameObject m_Back3 = null;

        /// <summary>
        /// 보상5개 배경.
        /// </summary>
        [SerializeField] public GameObject m_Back5 = null;

        /// <summary>
        /// 콜라보 조각 뽑기 팝업.
        /// </summary>
        [SerializeField] public GameObject m_CollaboPiecePopup = null;

        /// <summary>
        /// 콜라보 조각 아이콘.
        /// </summary>
        [SerializeField] public UITexture m_IconTexture = null;

        /// <summary>
        /// 콜라보조각 뽑기 애니메이션.
        /// </summary>
        [SerializeField] public Animation m_CollaboAni = null;

        /// <summary>
        /// 조각 뽑기 성공 이펙트.
        /// </summary>
        [SerializeField] public GameObject m_FXCollaboPieceSuccess = null;

        /// <summary>
        /// Index 0 goes to star sprites of character-style rewards and index 1 to oopart-style
        /// ones, so the list needs at least two atlases.
        /// </summary>
        public List<UIAtlas> m_Atlas = null;

        /// <summary>
        /// 전체 레이어 이벤트 트리거.
        /// </summary>
        [SerializeField] public UIEventTrigger m_EventTrigger = null;

        /// <summary>
        /// 전체 레이어 콜라이더.
        /// </summary>
        [SerializeField] public BoxCollider m_CloseCol = null;

        /// <summary>
        /// Pre-placed slots for non-piece rewards; reward i uses slot i, so rewards past the list's
        /// length are skipped rather than paged. Each slot needs at least two labels and two
        /// textures, and most branches also read three sprites.
        /// </summary>
        [SerializeField] private List<UIItemDisplayListInfo> rewardItemList = new List<UIItemDisplayListInfo>();
        /// <summary>
        /// Slot pool for type-41 pieces; when pieces outnumber it, the overflow moves to a second
        /// page.
        /// </summary>
        [SerializeField] private List<UIItemDisplayListInfo> collaboPieceList = new List<UIItemDisplayListInfo>();
        /// <summary>
        /// Filled by Init and the Process methods, then read by SetItems; entries accumulate across
        /// calls, and only the over-page step removes any.
        /// </summary>
        private List<RewardItem> m_RewardCommonItemList = new List<RewardItem>(); // 사용할 아이템

        private List<CUserAdventureInventory> m_CollaboPieceList = null;

        /// <summary>
        /// Set in CreateContents from the store index and used as the title once the piece
        /// animation ends; stays empty for indexes other than 1041 and 1031.
        /// </summary>
        private string m_GachaTitle = string.Empty;
        /// <summary>
        /// Item list taken from the intent in CreateContents and handed to InitCollaboPieceReward
        /// after the animation.
        /// </summary>
        private List<Item> m_ItemList = new List<Item>();

        /// <summary>
        /// Callback set through SetDel and run on a first-page confirm, before the view is removed.
        /// </summary>
        private DelButton Button = null;

        /// <summary>
        /// 2페이지 확인.
        /// </summary>
        private bool IsOverPage = false;

        public delegate void DelButton();

        /// <summary>
        /// Confirm handler for touches and for the back key outside InGame; it either closes the
        /// popup or, when a piece page overflowed, draws the next page.
        /// </summary>
        public void OnRewardComfirmClick()
        {
            if (!IsOverPage)
            {
                if (Button != null)
                    Button.Invoke();

                // The view is removed before the currency animation is started; that animation
                // runs on the lobby controller, not on this view.
                SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this, true);

                // m_Goods stays 0 unless InitShop received a Goods value, so results from the
                // other entry points stop here.
                if (m_Goods == 0)
                    return;

                // Only 100001 and 100002 start an animation, the seed or gold subtraction on the
                // matching top-menu icon over 1.5 seconds; any other nonzero value does nothing.
                if (m_Goods == 100001)
                    LobbySceneController.Instance.performanceSubtractSeed(LobbySceneController.Instance.m_SeedIconTransform, 1.5f, true);
                else if (m_Goods == 100002)
                    LobbySceneController.Instance.performanceSubtractGold(LobbySceneController.Instance.m_GoldIconTransForm, 1.5f, true);
            }
            else
            {
                // Clearing the flag before SetItems lets SetItems set it again if the remaining
                // pieces still exceed the slot pool.
                IsOverPage = false;

                // Hides the first page's piece slots; SetItems then reactivates one slot per
                // remaining piece, starting again from slot 0.
                foreach (var uiItemDisplayListInfo in collaboPieceList)
                    uiItemDisplayListInfo.gameObject.SetActive(false);

                SetItems();
            }
        }

        public void SetDel(DelButton delButton)
        {
            Button = delButton;
        }

        /// <summary>
        /// Undoes CreateContents by turning the top-menu toggle back on, and clears the Intent
        /// entries.
        /// </summary>
        public override void DestroyContents()
        {
            if (SingletonGO<ViewControllerMGR>.Instance.LobbyUITopMenu != null)
                SingletonGO<ViewControllerMGR>.Instance.LobbyUITopMenu.UpdateToggleTopMenu(true, false);

            if (Intent != null)
                Intent.Clear();
        }

        /// <summary>
        /// Runs after CreateContents has already chosen the content path; it only adjusts the scene
        /// around the popup.
        /// </summary>
        private void Start()
        {
            if (touchLabelObject != null)
            {
                // In InGame the touch hint stays hidden until WaitClickExit shows it after the
                // reveal delay.
                if (ComUtils.IsActiveScene("InGame"))
                {
                    touchLabelObject.SetActive(false);
                }
                else
                {
                    touchLabelObject.SetActive(true);
                }
            }

            LobbySceneController.Instance.SetEarthModelEnable(false, true);

            // Puts the lobby top menu two depth levels below this view's panel, so it draws
            // beneath the popup.
            if (SingletonGO<ViewControllerMGR>.Instance.LobbyUITopMenu != null)
                SingletonGO<ViewControllerMGR>.Instance.LobbyUITopMenu.SetLobbyTopMenuDepth(RootView.GetComponent<UIPanel>().depth - 2);
        }

        /// <summary>
        /// Hides the top menu, then starts the piece-popup flow only when the intent asks for it.
        /// </summary>
        public override void CreateContents()
        {
            if (SingletonGO<ViewControllerMGR>.Instance.LobbyUITopMenu != null)
                SingletonGO<ViewControllerMGR>.Instance.LobbyUITopMenu.UpdateToggleTopMenu(false, false);

            // Without this key, content arrives through one of the public Init methods instead.
            if (Intent != null && Intent.ContainsKey("Gacha_piece_popup"))
            {
                // Closing stays locked during the animation; WaitClickExit re-enables the collider
                // once SetItems has run.
                m_CloseCol.enabled = false;

                var gachastoreidx = (int)Intent["Gacha_piece_popup"];
                // Store index 1041 picks string 807 and 1031 picks string 947 from the OUTGAMEUI
                // category; any other index leaves the title empty.
                if (gachastoreidx == 1041)
                    m_GachaTitle = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 807);
                else if (gachastoreidx == 1031)
                    m_GachaTitle = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 947);

                // The intent must then also hold "itemlist" as a List<Item> and
                // "collabomaintexture" as a string; the casts throw if either value has another
                // type.
                m_ItemList = (List<Item>)Intent["itemlist"];
                string collaboMainTextureName = (string)Intent["collabomaintexture"];

                m_IconTexture.mainTexture = ComUtils.AssetBundles.GetItemIcon<Texture>(collaboMainTextureName);
                m_CollaboPiecePopup.SetActive(true);
                // The reward list is built only after the coroutine sees the animation end.
                StartCoroutine(DelayCollaboAni());
            }
        }

        /// <summary>
        /// WaitWhile polls isPlaying every frame. Afterwards the coroutine swaps the animation
        /// object for the success effect and feeds the stored items and title into the normal piece
        /// reward flow.
        /// </summary>
        private IEnumerator DelayCollaboAni()
        {
            yield return new WaitWhile(() =>
            {
                return m_CollaboAni.isPlaying == true;
            });

            m_CollaboAni.gameObject.SetActive(false);
            m_FXCollaboPieceSuccess.SetActive(true);
            InitCollaboPieceReward(m_ItemList, m_GachaTitle);
        }

        private sealed class CollaboCharInfo
        {
            public int CardIdx;
            public int ResIdx;
            public int ItemCnt;
        }

        /// <summary>
        /// 일반 뽑기 아이템 수령.
        /// </summary>
        /// <param name="data"></param>
        public void Init(List<IngameResultRewardItem> data, int stageIdx)
        {
            // Clearing onClick in InGame leaves OnClickResultOk, added later by WaitClickExit, as
            // the only click handler.
            if (ComUtils.IsActiveScene("InGame"))
            {
                m_EventTrigger.onClick.Clear();
            }

            // A null list is tolerated; SetItems then finds no entries and unlocks closing at
            // once.
            if (data != null)
            {
                for (int i = 0; i < data.Count; i++)
                {
                    RewardItem item = new RewardItem();
                    item.Idx = data[i].ItemIdx;
                    item.Count = data[i].ItemCnt;
                    item.ItemType = data[i].ItemType;
                    m_RewardCommonItemList.Add(item);
                }
            }

            // The stage row is found by match stage index, and its StageLV fills the numbered
            // title format.
            CPvpStageInfo commonStageInfo = SingletonGO<TableMGR>.Instance.PvpStageInfoData.FindFromMatchStageIDX(stageIdx);
            m_Title.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 107), commonStageInfo.StageLV); //개인전 No.{0}

            // Calls SetItems directly and skips ProcessCommon, so stage rewards keep their
            // incoming order, get no grade sort, and an empty list shows no toast.
            SetItems();
        }

        /// <summary>
        /// Turns each created oopart into a type-1081 entry with count 1 and its grade from the
        /// ooparts table, so the grade sort in ProcessCommon can rank it.
        /// </summary>
        private void ProcessOparts(List<Oopart> list)
        {
            if (list == null)
                return;

            for (int i = 0; i < list.Count; i++)
            {
                RewardItem item = new RewardItem();
                item.Idx = list[i].OpartIdx;
                item.ItemType = 1081;
                item.Count = 1;
                CCharOopartsInfo t_OopartsInfo = SingletonGO<TableMGR>.Instance.GetOopartsInfoByIdx(item.Idx, true);
                item.Grade = t_OopartsInfo.grade;
                m_RewardCommonItemList.Add(item);
            }
        }

        /// <summary>
        /// Same as ProcessOparts for character cards: type 1071, count 1, and the grade from the
        /// character card table.
        /// </summary>
        private void ProcessCharacter(List<UserCharCard> list)
        {
            if (list == null)
                return;

            for (int i = 0; i < list.Count; i++)
            {
                RewardItem item = new RewardItem();
                item.Idx = list[i].CharIdx;
                item.ItemType = 1071;
                item.Count = 1;
                CCharCardInfo t_CharCardInfo = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(item.Idx, true);
                item.Grade = t_CharCardInfo.Grade;
                m_RewardCommonItemList.Add(item);
            }
        }

        /// <summary>
        /// Pieces get type 41 and their own count but no grade, so they all tie in the grade sort,
        /// and SetItems' Idx sort decides their order.
        /// </summary>
        private void ProcessCollaboPieceItem(List<Item> list)
        {
            if (list == null)
                return;

            for (int i = 0; i < list.Count; i++)
            {
                RewardItem item = new RewardItem();
                item.Idx = list[i].ItemIdx;
                item.ItemType = 41;
                item.Count = list[i].ItemCount;
                m_RewardCommonItemList.Add(item);
            }
        }

        /// <summary>
        /// Keeps each item's own type and count. Only types 1071 and 1081 look up a grade; all
        /// other types keep grade 0 and tie with each other in the grade sort.
        /// </summary>
        private void ProcessItem(List<Item> list)
        {
            if (list == null)
                return;

            for (int i = 0; i < list.Count; i++)
            {
                RewardItem item = new RewardItem();
                item.Idx = list[i].ItemIdx;
                item.ItemType = list[i].ItemType;

                if (list[i].ItemType == 1071)
                {
                    CCharCardInfo t_CharCardInfo = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(item.Idx, true);
                    item.Grade = t_CharCardInfo.Grade;
                }
                else if (list[i].ItemType == 1081)
                {
                    CCharOopartsInfo t_OopartsInfo = SingletonGO<TableMGR>.Instance.GetOopartsInfoByIdx(item.Idx, true);
                    item.Grade = t_OopartsInfo.grade;
                }

                item.Count = list[i].ItemCount;
                m_RewardCommonItemList.Add(item);
            }
        }

        /// <summary>
        /// Sorts by Grade, highest first: grades 2, 5, 3 become 5, 3, 2. List.Sort is unstable, so
        /// entries with equal grades may change their relative order.
        /// </summary>
        private void ProcessCommon()
        {
            //보상 정렬해서 넣어줌.
            m_RewardCommonItemList.Sort((a, b) =>
            {
                if (a.Grade > b.Grade)
                    return -1;
                else if (a.Grade < b.Grade)
                    return 1;

                return 0;
            });

            // An empty result shows a fixed toast and unlocks closing with no delay, without
            // calling SetItems.
            if (m_RewardCommonItemList.Count > 0)
            {
                SetItems();
            }
            else
            {
                SingletonGO<ViewControllerMGR>.Instance.ShowToast("!!! 꽝 !!!!", 0, Global.ToastType.toast_default, 1f);
                StartCoroutine(WaitClickExit(0));
            }
        }

        /// <summary>
        /// 메일 아이템 수령.
        /// </summary>
        /// <param name="response"></param>
        public void InitMail(WebResponseMailReceive response, string Title = "")
        {
            // Ooparts are added before characters; after the grade sort this order only matters
            // between equal grades.
            ProcessOparts(response.oparts.created);
            ProcessCharacter(response.chars.created);

            ProcessCommon();

            m_Title.text = Title;
        }

        // 상점 구매.
        public void InitShop(WebResponseShopBuy response, string Title = "", int Goods = 0)
        {
            // Stored for OnRewardComfirmClick, which picks the currency animation from it.
            m_Goods = Goods;

            ProcessOparts(response.oparts.created);
            ProcessCharacter(response.chars.created);

            ProcessCommon();

            m_Title.text = Title;
        }

        /// <summary>
        /// Each item keeps its own ItemType, so SetItems routes a mixed list to the matching branch
        /// per entry.
        /// </summary>
        public void InitItemReward(List<Item> Reward, string Title = "")
        {
            ProcessItem(Reward);
            ProcessCommon();

            m_Title.text = Title;
        }

        /// <summary>
        /// 콜라보 뽑기 조각
        /// </summary>
        public void InitCollaboPieceReward(List<Item> Reward, string Title = "")
        {
            // Every entry becomes type 41, so SetItems draws it from the piece slot pool.
            ProcessCollaboPieceItem(Reward);
            ProcessCommon();

            m_Title.text = Title;
        }

        /// <summary>
        /// 퀘스트 보상 아이템 수령.
        /// </summary>
        public void InitQuestReward(Item Reward, Texture qtickettexutre, int QP, string itemname, string Title)
        {
            // Wraps the single reward so the normal path draws it in slot 0.
            List<Item> rewards = new List<Item>();
            rewards.Add(Reward);
            ProcessItem(rewards);
            ProcessCommon();

            m_Title.text = Title;

            // SetItems has already hidden every slot after the single reward, so this reactivates
            // slot 1 and fills it by hand with the quest ticket; rewardItemList needs at least two
            // slots, and that slot needs at least three sprites.
            rewardItemList[1].gameObject.SetActive(true);
            UITexture t_Icon_Zero = rewardItemList[1].TextureList[0];
            UITexture t_Icon_Direct = rewardItemList[1].TextureList[1];

            UISprite t_Sprite_BG = rewardItemList[1].SpriteList[0];
            UISprite t_Sprite_Frame = rewardItemList[1].SpriteList[1];
            UISprite t_Sprite_Star = rewardItemList[1].SpriteList[2];

            UILabel t_Name = rewardItemList[1].LabelList[0];
            UILabel t_Count = rewardItemList[1].LabelList[1];

            t_Icon_Zero.gameObject.SetActive(false);
            t_Icon_Direct.gameObject.SetActive(true);

            t_Count.gameObject.SetActive(true);

            // The ticket shows no grade star and uses the plain item background and frame.
            t_Sprite_Star.spriteName = string.Empty;

            t_Sprite_BG.spriteName = "img_item_bg";
            t_Sprite_Frame.spriteName = "img_item_frame";

            t_Icon_Direct.mainTexture = qtickettexutre;
            t_Name.text = itemname;

            // QP is shown as the count; for example, 30 becomes "x30".
            t_Count.text = string.Format("x{0}", QP);

            // Asks the grid to lay out again now that slot 1 is visible.
            grid.repositionNow = true;
        }

        /// <summary>
        /// 가이드 퀘스트 보상 아이템 수령.
        /// </summary>
        public void InitTutorialQuestReward(List<Item> rewards, string itemname, string Title)
        {
            // Repositioning is requested before the items are set; SetItems requests it again at
            // its end whenever any item exists.
            grid.repositionNow = true;
            InitItemReward(rewards, Title);
        }

        /// <summary>
        /// Currency code from InitShop; 0 means no currency animation on confirm.
        /// </summary>
        private int m_Goods = 0;

        /// <summary>
        /// Draws the current entries into the slot pools. Pieces take collaboPieceList and spill
        /// onto a second page, while other types take rewardItemList by index. SetItems then starts
        /// the pop-in, drops the piece entries already drawn, hides unused reward slots, and
        /// schedules the close unlock.
        /// </summary>
        private void SetItems()
        {
            // Closing stays locked until WaitClickExit, started at the end of either branch,
            // re-enables the collider.
            m_CloseCol.enabled = false;

            if (m_RewardCommonItemList != null && m_RewardCommonItemList.Count > 0)
            {
                // More than five entries switch to the larger background; for example, 6 entries
                // show m_Back5, and 1 to 5 show m_Back3.
                if (m_RewardCommonItemList.Count > 5)
                {
                    m_Back3.SetActive(false);
                    m_Back5.SetActive(true);
                }
                else
                {
                    m_Back3.SetActive(true);
                    m_Back5.SetActive(false);
                }

                OwnCharacterInven characterInventory = SingletonGO<UserAccount>.Instance.m_OwnCharacterInventory;
                var oopartsInventory = SingletonGO<UserAccount>.Instance.OopartsInven;
                var adventureInventory = SingletonGO<UserAccount>.Instance.m_OwnAdventureInventory;
                var collaboInventory = SingletonGO<UserAccount>.Instance.m_OwnCollaboInventory;
                // Hidden first; any branch below may show it again when the matching inventory
                // reports it is full.
                m_Inventoryfull.gameObject.SetActive(false);

                //콜라보조각이 2페이지로 넘어갈때 1페이지에 표시된 조각을 채우는 리스트
                List<RewardItem> m_OverPageReward = new List<RewardItem>();

                // Index i selects both the entry and the slot with the same index in the pool for
                // its kind.
                for (int i = 0; i < m_RewardCommonItemList.Count; i++)
                {
                    UIItemDisplayListInfo t_DisplayListInfo = null;
                    // 콜라보 아이템일때 다름.
                    if (m_RewardCommonItemList[i].ItemType == 41)
                    {
                        // Each type-41 entry re-sorts the whole list by Idx, lowest first, which
                        // replaces the grade order. In a list of pieces only, slot i then shows
                        // the i-th smallest Idx.
                        m_RewardCommonItemList.Sort((a, b) =>
                        {
                            if (a.Idx < b.Idx)
                                return -1;
                            else if (a.Idx > b.Idx)
                                return 1;

                            return 0;
                        });

                        // A piece that fits in the pool takes slot i.
                        if (collaboPieceList.Count > i)
                        {
                            t_DisplayListInfo = collaboPieceList[i];
                        }
                        else if (IsOverPage == false)
                        {
                            // This runs when the pieces outnumber collaboPieceList. The entries
                            // already shown are added to m_OverPageReward, and the loop stops.
                            // Example: 6 slots and 8 pieces. Slots 0–5 are filled, then entries
                            // 0–5 are queued. Removing those later leaves entries 6 and 7.
                            IsOverPage = true;
                            for (int x = 0; x < collaboPieceList.Count; x++)
                                m_OverPageReward.Add(m_RewardCommonItemList[x]);

                            break;
                        }

                        // Reached for a non-first-page piece with no free slot; such an entry is
                        // skipped.
                        if (t_DisplayListInfo == null)
                            continue;

                        t_DisplayListInfo.gameObject.SetActive(true);
                        // Appends the index to the slot object's name each time the slot is
                        // filled.
                        t_DisplayListInfo.name += i.ToString();

                        UILabel t_Name = t_DisplayListInfo.LabelList[0];
                        UILabel t_Count = t_DisplayListInfo.LabelList[1];

                        UITexture t_Icon = t_DisplayListInfo.TextureList[0];
                        // The full notice depends only on whether the piece inventory could take
                        // one more, not on this entry's count.
                        if (collaboInventory.IsFullAddGacha(1) == true)
                            m_Inventoryfull.gameObject.SetActive(true);

                        // The icon comes from the resource item row for Idx, and the name from the
                        // "item" category lookup.
                        CResItemInfo t_Info = SingletonGO<TableMGR>.Instance.GetResItemInfoByResIdx(m_RewardCommonItemList[i].Idx);
                        t_Icon.mainTexture = ComUtils.AssetBundles.GetItemIcon<Texture>(t_Info);
                        t_Name.text = ComUtils.GetItemName("item", m_RewardCommonItemList[i].Idx);

                        t_Count.text = "x " + m_RewardCommonItemList[i].Count.ToString();
                    }
                    else
                    {
                        // Rewards past the slot count get no slot and are skipped.
                        if (rewardItemList.Count > i)
                            t_DisplayListInfo = rewardItemList[i];

                        if (t_DisplayListInfo == null)
                            continue;

                        t_DisplayListInfo.gameObject.SetActive(true);
                        t_DisplayListInfo.name += i.ToString();

                        UISprite t_Sprite_BG = null;
                        UISprite t_Sprite_Frame = null;

                        UILabel t_Name = t_DisplayListInfo.LabelList[0];
                        UILabel t_Count = t_DisplayListInfo.LabelList[1];

                        UISprite t_Sprite_Star = null;
                        UISprite t_Sprite_Special_BG = null;
                        // Sprites are taken by position: 0 is the background, 1 the frame, 2 the
                        // star and 3 an optional special background; a slot with fewer sprites
                        // leaves the later ones null.
                        for (int j = 0; j < t_DisplayListInfo.SpriteList.Count; j++)
                        {
                            switch (j)
                            {
                                case 0:
                                    t_Sprite_BG = t_DisplayListInfo.SpriteList[j];
                                    break;
                                case 1:
                                    t_Sprite_Frame = t_DisplayListInfo.SpriteList[j];
                                    break;
                                case 2:
                                    t_Sprite_Star = t_DisplayListInfo.SpriteList[j];
                                    break;
                                case 3:
                                    t_Sprite_Special_BG = t_DisplayListInfo.SpriteList[j];
                                    break;
                            }
                        }

                        UITexture t_Icon_Zero = t_DisplayListInfo.TextureList[0];
                        UITexture t_Icon_Direct = t_DisplayListInfo.TextureList[1];

                        // The special background starts hidden; only an oopart whose Type is 2
                        // turns it on.
                        if (t_Sprite_Special_BG != null)
                            t_Sprite_Special_BG.gameObject.SetActive(false);

                        t_Count.gameObject.SetActive(true);
                        t_Count.text = "x " + m_RewardCommonItemList[i].Count.ToString();

                        if (m_RewardCommonItemList[i].ItemType == 1071)
                        {
                            // CharFull is a one-shot flag cleared when read, so only the first
                            // character entry after it was set shows the full notice.
                            if (SingletonGO<UserAccount>.Instance.CharFull == true)
                            {
                                SingletonGO<UserAccount>.Instance.CharFull = false;
                                m_Inventoryfull.gameObject.SetActive(true);
                            }

                            // Characters use the first texture and atlas 0, while ooparts below
                            // use the second texture and atlas 1.
                            t_Sprite_Star.atlas = m_Atlas[0]; //img_adv_item

                            t_Icon_Zero.mainTexture = ComUtils.GetItemIcon(m_RewardCommonItemList[i].ItemType, m_RewardCommonItemList[i].Idx);
                            t_Icon_Zero.gameObject.SetActive(true);
                            t_Icon_Direct.gameObject.SetActive(false);

                            CCharCardInfo t_CharCardInfo = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(m_RewardCommonItemList[i].Idx, true);
                            // Background and frame names end with the converted grade in lower
                            // case, so the atlas must hold a sprite for each converted grade.
                            t_Sprite_BG.spriteName = "img_character_bg_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(t_CharCardInfo.Grade).ToLower();
                            t_Sprite_Frame.spriteName = "img_character_frame_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(t_CharCardInfo.Grade).ToLower();

                            t_Name.text = ComUtils.GetItemName(m_RewardCommonItemList[i].ItemType, m_RewardCommonItemList[i].Idx);
                            t_Sprite_Star.spriteName = ComUtils.GetItemGrade(m_RewardCommonItemList[i].ItemType, m_RewardCommonItemList[i].Idx);
                            t_Count.text = "x " + m_RewardCommonItemList[i].Count.ToString();
                        }
                        else if (m_RewardCommonItemList[i].ItemType == 1081)
                        {
                            // OopartsFull is a one-shot flag, handled the same way as CharFull
                            // above.
                            if(SingletonGO<UserAccount>.Instance.OopartsFull == true)
                            {
                                SingletonGO<UserAccount>.Instance.OopartsFull = false;
                                m_Inventoryfull.gameObject.SetActive(true);
                            }

                            t_Sprite_Star.atlas = m_Atlas[1]; //img_ooparts_item

                            t_Icon_Direct.mainTexture = ComUtils.GetItemIcon(m_RewardCommonItemList[i].ItemType, m_RewardCommonItemList[i].Idx);

                            t_Icon_Zero.gameObject.SetActive(false);
                            t_Icon_Direct.gameObject.SetActive(true);

                            CCharOopartsInfo t_OopartsInfo = SingletonGO<TableMGR>.Instance.GetOopartsInfoByIdx(m_RewardCommonItemList[i].Idx, true);
                            if ((t_OopartsInfo.Type == 2) && (t_Sprite_Special_BG != null))
                                t_Sprite_Special_BG.gameObject.SetActive(true);

                            t_Sprite_BG.spriteName = "img_ooparts_back_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(t_OopartsInfo.grade).ToLower();
                            t_Sprite_Frame.spriteName = "img_ooparts_frame_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(t_OopartsInfo.grade).ToLower();

                            t_Name.text = ComUtils.GetItemName(m_RewardCommonItemList[i].ItemType, m_RewardCommonItemList[i].Idx);
                            t_Sprite_Star.spriteName = ComUtils.GetItemGrade(m_RewardCommonItemList[i].ItemType, m_RewardCommonItemList[i].Idx);
                            t_Count.text = "x " + m_RewardCommonItemList[i].Count.ToString();
                        }
                        else if (m_RewardCommonItemList[i].ItemType == 101 ||
                                 m_RewardCommonItemList[i].ItemType == 201 ||
                                 m_RewardCommonItemList[i].ItemType == 301)
                        {
                            // Types 101, 201 and 301 draw from the adventure tables: the icon from
                            // the resource row, and the grade and name string from the adventure
                            // item row.
                            CResAdventureItemInfo t_CharIcon = SingletonGO<TableMGR>.Instance.GetResAdventureItemInfoByResIdx(m_RewardCommonItemList[i].Idx);
                            t_Icon_Direct.mainTexture = ComUtils.AssetBundles.GetItemIcon<Texture>(t_CharIcon.IconSpriteName);

                            CAdventureItemInfo t_AdventureItemInfo = SingletonGO<TableMGR>.Instance.GetAdventureItemInfoByIdx(m_RewardCommonItemList[i].Idx, true);
                            t_Sprite_BG.spriteName = "img_ooparts_back_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(t_AdventureItemInfo.Grade).ToLower();
                            t_Sprite_Frame.spriteName = "img_ooparts_frame_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(t_AdventureItemInfo.Grade).ToLower();
                            t_Name.text = SingletonGO<StrMGR>.Instance.GetString(t_AdventureItemInfo.NameStrIdx);

                            // The switch reads the table row's ItemType, not the reward's. Rows of
                            // type 101 are drawn like characters and 201 like ooparts; any other
                            // type, 301 included, gets a star strip on the plain item background.
                            switch (t_AdventureItemInfo.ItemType)
                            {
                                case 101: // 캐릭터
                                    t_Sprite_Star.atlas = m_Atlas[0];
                                    // Star position and size are written onto the slot and stay
                                    // there if the slot is refilled, so every case sets all three.
                                    t_Sprite_Star.transform.localPosition = new Vector3(-33, 41, 0);
                                    t_Sprite_Star.width = 64;
                                    t_Sprite_Star.height = 64;
                                    t_Sprite_Star.spriteName = "grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(t_AdventureItemInfo.Grade).ToLower();

                                    t_Sprite_BG.spriteName = "img_character_bg_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(t_AdventureItemInfo.Grade).ToLower();
                                    t_Sprite_Frame.spriteName = "img_character_frame_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(t_AdventureItemInfo.Grade).ToLower();

                                    break;
                                case 201: // 장비
                                    t_Sprite_Star.atlas = m_Atlas[1];
                                    t_Sprite_Star.transform.localPosition = new Vector3(-33, 41, 0);
                                    t_Sprite_Star.width = 64;
                                    t_Sprite_Star.height = 64;
                                    t_Sprite_Star.spriteName = "oopart_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(t_AdventureItemInfo.Grade).ToLower();

                                    t_Sprite_BG.spriteName = "img_ooparts_back_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(t_AdventureItemInfo.Grade).ToLower();
                                    t_Sprite_Frame.spriteName = "img_ooparts_frame_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(t_AdventureItemInfo.Grade).ToLower();
                                    break;
                                default:
                                    t_Sprite_Star.atlas = m_Atlas[0];
                                    t_Sprite_Star.transform.localPosition = new Vector3(0, 41, 0);
                                    t_Sprite_Star.width = 106;
                                    t_Sprite_Star.height = 24;
                                    // Grade 3, for example, selects img_hero_star_3.
                                    t_Sprite_Star.spriteName = "img_hero_star_" + t_AdventureItemInfo.Grade.ToString();

                                    t_Sprite_BG.spriteName = "img_item_bg";
                                    t_Sprite_Frame.spriteName = "img_item_frame";
                                    break;
                            }
                        }
                        else //광고,재화,큐브 등등..
                        {
                            // Every remaining type checks whether the adventure inventory has room
                            // for one more.
                            if(adventureInventory.IsFullAddGacha(1) == true)
                                m_Inventoryfull.gameObject.SetActive(true);

                            t_Icon_Zero.gameObject.SetActive(false);
                            t_Icon_Direct.gameObject.SetActive(true);
                            t_Sprite_Star.spriteName = string.Empty;

                            t_Sprite_BG.spriteName = "img_item_bg";
                            t_Sprite_Frame.spriteName = "img_item_frame";

                            // The icon comes from the resource item row; no star is shown because
                            // its sprite name was cleared.
                            CResItemInfo t_CharIcon = SingletonGO<TableMGR>.Instance.GetResItemInfoByResIdx(m_RewardCommonItemList[i].Idx);
                            t_Icon_Direct.mainTexture = ComUtils.AssetBundles.GetItemIcon<Texture>(t_CharIcon.IconSpriteName);
                            t_Name.text = ComUtils.GetItemName(m_RewardCommonItemList[i].ItemType, m_RewardCommonItemList[i].Idx);
                        }
                    }
                }

                // The pop-in starts with the full count, before any over-page removal.
                StartCoroutine(coShowItem(m_RewardCommonItemList.Count));

                // Drops the entries already drawn on this page. Remove matches by struct value, so
                // with duplicate pieces it removes the first equal one, which leaves the same
                // values behind. The loop after this hides reward slots from the remaining count
                // onward.
                if(IsOverPage == true)
                {
                    for (int i = 0; i < m_OverPageReward.Count; i++)
                        m_RewardCommonItemList.Remove(m_OverPageReward[i]);
                }

                //나머지 리스트 숨기기.
                for (int i = m_RewardCommonItemList.Count; i < rewardItemList.Count; i++)
                    rewardItemList[i].gameObject.SetActive(false);

                // Regrids after slots changed visibility.
                grid.repositionNow = true;

                // The unlock delay grows with the remaining count: 4 entries give 4 × 0.25 + 0.5 =
                // 1.5 s. After 8 pieces were split over 6 slots, 2 remain, so the delay is 1.0 s.
                float time = m_RewardCommonItemList.Count * 0.25f + 0.5f;
                StartCoroutine(WaitClickExit(time));
            }
            else
            {
                // With no entries, closing unlocks immediately.
                StartCoroutine(WaitClickExit(0));
            }
        }

        /// <summary>
        /// Outside InGame the collider stays locked through the delay. Inside InGame it is enabled
        /// at once, but the touch hint and the click handler only appear after the delay. Both
        /// paths set AllowBackKey, which BackButton requires.
        /// </summary>
        private IEnumerator WaitClickExit(float delay)
        {
            if (ComUtils.IsActiveScene("InGame") == false)
            {
                if (delay > 0)
                    yield return new WaitForSeconds(delay);
                m_CloseCol.enabled = true;
                UICamera.ignoreAllEvents = false;
                AllowBackKey = true;
            }
            else
            {
                m_CloseCol.enabled = true;

                if (delay > 0)
                    yield return new WaitForSeconds(delay);

                if (touchLabelObject != null)
                {
                    touchLabelObject.SetActive(true);
                }

                UICamera.ignoreAllEvents = false;
                AllowBackKey = true;
                // NGUI's EventDelegate finds the method by its name string, so renaming
                // OnClickResultOk breaks this binding. Each run adds one more handler, and the
                // exitGame flag keeps repeated calls from exiting twice.
                var eventClick = new EventDelegate(this, "OnClickResultOk");
                m_EventTrigger.onClick.Add(eventClick);
            }
        }

        /// <summary>
        /// Set by ExitGame; afterwards OnClickResultOk ignores further clicks and back-key presses.
        /// </summary>
        private bool exitGame;

        /// <summary>
        /// If the finished game has a nonzero Guide index whose table row has GuideType 1, this
        /// opens a growth guide view and hands it this view. Otherwise, including when no row is
        /// found, the game exits.
        /// </summary>
        public void OnClickResultOk()
        {
            if (exitGame)
                return;

            if (SingletonGO<UserAccount>.Instance.ThisResultGame.Guide != 0)
            {
                GrowGuideInfoData.GrowGuideData thisguide = SingletonGO<TableMGR>.Instance.GrowGuideInfoData.FindByIndex(SingletonGO<UserAccount>.Instance.ThisResultGame.Guide);
                if ((thisguide != null) && (thisguide.GuideType == 1))
                {
                    var mGrowUpGuide = SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiateGroup(Global.AssetBundlePathes.Ui_Prefab_Game, "gameui_growupguide", true, null).GetComponent<GameUI_GrowUpGuide>();
                    mGrowUpGuide.Initialize(this);
                    ViewControllerMGR.SetTopViewController(mGrowUpGuide);
                }
                else
                {
                    ExitGame();
                }
            }
            else
            {
                ExitGame();
            }
        }

        private void ExitGame()
        {
            exitGame = true;
            SingletonGO<AppMGR>.Instance.ExitGame();
        }

        /// <summary>
        /// Plays the reward sound and pops the whole view from scale 0 to 1 over 0.25 s. Any tween
        /// still running under this instance's id is killed first, so an earlier pop cannot fight
        /// the new one. It then waits order × 0.1 s; for example, 5 entries wait 0.5 s.
        /// </summary>
        private IEnumerator coShowItem(int order)
        {
            var soundManager = UnityHelper.MonoSingleton<SoundManager>.Instance;
            soundManager.PlaySound("GET_REWARD", SoundInfoData.SoundType.FX);

            transform.localScale = Vector3.zero;
            if (DG.Tweening.DOTween.IsTweening(GetInstanceID()))
                DG.Tweening.DOTween.Kill(GetInstanceID());

            transform.DOScale(Vector3.one, 0.25f).SetEase(Ease.InExpo).SetId(GetInstanceID());
            yield return new WaitForSeconds(order * 0.1f);
        }

        /// <summary>
        /// Centres cell order in a grid of up to cellWidthCount cells per row, with rows going
        /// down. For order 7, totalCount 8, 100×100 cells and 5 per row: lineMax is 5 and lineCount
        /// is 1, so x = 100×2 + 50 − 250 = 0 and y = −100×1 + 50×(1/2 → 0) = −100. lineCount / 2 is
        /// integer division, so the vertical offset grows only every two full rows.
        /// </summary>
        private Vector3 GetSortPos(int order, int totalCount, int cellWidth, int cellHeight, int cellWidthCount = 5)
        {
            int lineMax = 0;
            int lineCount = 0;
            if (totalCount >= cellWidthCount)
            {
                lineMax = cellWidthCount;
                lineCount = (totalCount / cellWidthCount);
            }
            else
            {
                lineMax = totalCount;
            }

            Vector3 createVector3 = new Vector3(cellWidth * (order % cellWidthCount) + cellWidth / 2f - cellWidth / 2f * lineMax, -cellHeight * (order / cellWidthCount) + (cellHeight / 2f) * (lineCount / 2), 0);
            return createVector3;
        }

        // 하드웨어 백키로 꺼지면 콜라이더가 disable 상태라 이벤트 못씀.(스테이지 보상은 따로 팝업닫기 처리리)
        protected override void BackButton()
        {
            // Ignored until WaitClickExit sets AllowBackKey; after that, it calls the same handler
            // a touch would use in the current scene.
            if (AllowBackKey)
            {
                if (ComUtils.IsActiveScene("InGame") == false)
                {
                    OnRewardComfirmClick();
                }
                else
                {
                    OnClickResultOk();
                }
            }
        }

        /// <summary>
        /// A value type, so List.Sort and Remove work on copies, and Remove matches on all four
        /// fields. Grade stays 0 unless a Process method sets it.
        /// </summary>
        private struct RewardItem
        {
            private int m_ItemType;
            private int m_Idx;
            private int m_Count;
            private int m_Grade;

            public int ItemType { get { return m_ItemType; } set { m_ItemType = value; } }
            public int Idx { get { return m_Idx; } set { m_Idx = value; } }
            public int Count { get { return m_Count; } set { m_Count = value; } }

            public int Grade { get { return m_Grade; } set { m_Grade = value; } }
        }
    }
}
