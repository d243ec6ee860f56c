/*
 * Shows a reward popup. One of the Init methods fills a list of RewardItem entries from a server
 * response or an item list, and ProcessCommon sorts them by Grade. SetItems then binds each entry
 * to a prepared slot, a bonus display or the shared costume panel, and starts a staggered scale-in
 * for it. Entries past RewardCount, or past the number of slots, go to the bonus displays and set
 * m_IsBonus, which makes the first confirm play a particle reveal instead of closing. Entries are
 * appended and never cleared, so a second Init call adds to the first one's entries.
 */
using dalmeTra.BlueMarbleM.Client;
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace dalmeTra.BlueMarbleM.Client.UI
{
    /// <summary>
    /// 보상 획득 화면
    /// </summary>
    public sealed class MainUI_Reward_Item : ViewController
    {
        /// <summary>
        /// Resource indexes compared with mailItemResIdx in OnRewardComfirmClick to choose which
        /// lobby counter effect plays after a mail reward.
        /// </summary>
        private const int RES_IDX_SEED = 100001;
        private const int RES_IDX_GOLD = 100002;
        private const int RES_IDX_BALLOON = 100003;
        private const int RES_IDX_ROLLDICEKEY = 100005;

        /// <summary>
        /// Item type codes tested by the Process methods and by SetItems. For the three tier codes,
        /// and for types no case matches, the code value itself is stored as Grade, so it takes
        /// part in the grade sort.
        /// </summary>
        private const int REWARD_TYPE_CHARACTER = 1071;
        private const int REWARD_TYPE_OOPARTS = 1081;
        private const int REWARD_TYPE_COSTUME = 117;
        private const int REWARD_TYPE_TIER_1 = 101;
        private const int REWARD_TYPE_TIER_2 = 201;
        private const int REWARD_TYPE_TIER_3 = 301;

        /// <summary>
        /// Oopart table Type value that turns on the extra marker sprite in an oopart slot.
        /// </summary>
        private const int OOPARTS_TYPE_GACHA = 2;
        /// <summary>
        /// A costume whose PRSkill equals this value gets no skill line on the costume panel.
        /// </summary>
        private const int COSTUME_PR_SKILL_NONE = -1;

        /// <summary>
        /// Grid that lays out the slots; it is told to reposition after binding, and again in gold
        /// pocket mode as each slot turns on.
        /// </summary>
        [SerializeField]
        private UIGrid grid;    // 보상 아이템 정렬을 위한 Grid
        [SerializeField]
        private List<UIItemDisplayListInfo> rewardItemList = new List<UIItemDisplayListInfo>();     // 보상 아이템 리스트       
        public UILabel m_Title;
        public UILabel m_Inventoryfull;
        public UIPanel m_RewardItemListScrollPanel;
        public GameObject m_RewardItemListPrefab;

        /// <summary>
        /// Set by SetItems when any entry goes to a bonus display. While it is true, confirm shows
        /// the bonus reveal instead of closing the view, and WaitParticle clears it.
        /// </summary>
        private bool m_IsBonus = false;
        /// <summary>
        /// Only InitAdvItemReward sets this. It keeps the inventory notice hidden for reward types
        /// other than 1 and 10.
        /// </summary>
        private bool m_IsAdv = false;
        /// <summary>
        /// When true, slots start inactive and coShowItem turns each one on after the bonus
        /// particles.
        /// </summary>
        private bool m_IsGoldPocket = false;

        /// <summary>
        /// ResIdx of the last common item bound in SetItems. Together with isMail it chooses the
        /// effect played on confirm, and it is reset to 0 there.
        /// </summary>
        private int mailItemResIdx;
        /// <summary>
        /// Transform of the last common or costume slot bound, used as the start point of the gold
        /// or seed effect on confirm.
        /// </summary>
        private Transform rewardItemTrans = null;
        public delegate void DelButton();
        /// <summary>
        /// Optional callback set by SetDel; it runs first on every confirm.
        /// </summary>
        private DelButton Button;

        /// <summary>
        /// Index 0 is used for character and tier 1 grade sprites, index 1 for oopart grade
        /// sprites.
        /// </summary>
        public List<UIAtlas> m_Atlas;

        public UIEventTrigger m_EventTrigger;  // Comfirm

        //Reward
        public GameObject m_RewardRoot;
        /// <summary>
        /// Bonus displays. Entries beyond RewardCount are drawn into m_RewardBonusChar for
        /// characters or m_RewardBonusItem for everything else. Several bonus entries of one kind
        /// therefore share one display, and the last one bound is what shows.
        /// </summary>
        public GameObject m_RewardBonusRoot;      
        public UIItemDisplayListInfo m_RewardBonusItem;
        public UIItemDisplayListInfo m_RewardBonusChar;
        public ParticleSystem m_RewardBonusStartParticle;
        public GameObject m_RewardBonusEndParticle;

        /// <summary>
        /// Single stat and skill panel shared by every costume entry. When several costumes are
        /// bound, the last one's text and size remain.
        /// </summary>
        [Header("Costume")]
        public GameObject m_CostumeObj;
        public UISprite m_CostumeBGSprite;
        public UILabel m_CostumePRSkillLabel;
        public UILabel m_CostumeStatLabel;

        #region common
        private int RewardType = 0;     // 획득 타입(기본: 1, Shop: 10)
        /// <summary>
        /// Number of leading entries that are sorted and shown in regular slots. A value of 0 means
        /// sort everything and use slots for all entries that fit.
        /// </summary>
        private int RewardCount = 0;
        /// <summary>
        /// Set only by InitMail, and cleared after the mail effect runs on confirm.
        /// </summary>
        private bool isMail = false;
        /// <summary>
        /// Entries gathered by the Process methods in the order they are added; ProcessCommon
        /// reorders this list in place before binding.
        /// </summary>
        private List<RewardItem> m_RewardCommonItemList = new List<RewardItem>();
        /// <summary>
        /// Count is a quantity for most kinds but holds ActLimitTime for costumes. Grade is the
        /// sort key and stays 0 wherever a Process method does not set it.
        /// </summary>
        private struct RewardItem
        {
            private int m_ItemType;
            public int ItemType
            {
                get { return m_ItemType; }
                set { m_ItemType = value; }
            }

            private int m_Idx;
            public int Idx
            {
                get { return m_Idx; }
                set { m_Idx = value; }
            }
            private int m_Count;
            public int Count
            {
                get { return m_Count; }
                set { m_Count = value; }
            }
            private int m_Grade;
            public int Grade
            {
                get { return m_Grade; }
                set { m_Grade = value; }
            }
        }

        /// <summary>
        /// Called by the confirm button, by BackButton, and by ProcessCommon when there is nothing
        /// to show. The steps run in order: user callback, mail resource effect, gold bar and
        /// direct seed effects driven by lobby flags, then either the bonus reveal or removal of
        /// this view. Last comes the tutorial callback.
        /// </summary>
        public void OnRewardComfirmClick()
        {
            if (Button != null)
                Button();

            // The mail effect runs once, because all three fields are reset afterwards. A second
            // confirm, after the bonus reveal, skips it.
            if (isMail == true && mailItemResIdx != 0 && rewardItemTrans != null)
            {
                if (mailItemResIdx == RES_IDX_GOLD)
                {
                    LobbySceneController.Instance.performanceAddGold(rewardItemTrans);
                }
                else if (mailItemResIdx == RES_IDX_SEED)
                {
                    LobbySceneController.Instance.performanceAddSeed(rewardItemTrans);
                }
                else if (mailItemResIdx == RES_IDX_BALLOON)
                {
                    LobbySceneController.Instance.m_LobbyUITopMenu.PerformanceBalloon();
                }
                else if (mailItemResIdx == RES_IDX_ROLLDICEKEY)
                {
                    LobbySceneController.Instance.m_LobbyUITopMenu.PerformanceKey();
                }
                isMail = false;
                mailItemResIdx = 0;
                rewardItemTrans = null;
            }

            // The gold bar effect starts from the first texture of the first slot, so
            // rewardItemList must hold at least one slot with a texture there.
            if (LobbySceneController.Instance.m_IsGoldBar == true)
            {
                UITexture GoldBarTrasn = rewardItemList[0].TextureList[0];
                LobbySceneController.Instance.performanceAddGoldBar(GoldBarTrasn.gameObject.transform);

                LobbySceneController.Instance.m_IsGoldBar = false;
                LobbySceneController.Instance.m_IsPerformance = true;
            }

            // Lobby flag consumed here, so the seed subtraction effect plays only once per
            // setting.
            if (LobbySceneController.Instance.m_IsDirect == true)
            {
                LobbySceneController.Instance.performanceSubtractSeed(LobbySceneController.Instance.m_SeedIconTransform, 1.5f, true);
                LobbySceneController.Instance.m_IsDirect = false;
            }

            // With bonus entries the view stays open: m_RewardRoot is turned off, the start
            // particle plays, and WaitParticle reveals the bonus. The next confirm finds m_IsBonus
            // cleared and removes the view.
            if (m_IsBonus == true)
            {
                m_RewardRoot.SetActive(false);
                m_RewardBonusStartParticle.gameObject.SetActive(true);

                StartCoroutine(WaitParticle());
            }
            else
            {
                SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this, true);
            }

            // The callback receives this view and is cleared whether or not it was set, so a
            // registered callback sees only one confirm.
            if(UnityHelper.MonoSingleton<TutorialManager>.Instance.RewardCallback != null)
            {
                UnityHelper.MonoSingleton<TutorialManager>.Instance.RewardCallback(this);
            }
            UnityHelper.MonoSingleton<TutorialManager>.Instance.RewardCallback = null;
        }

        /// <summary>
        /// The 1.37 second wait matches the delay coShowItem uses between start and end particles
        /// in gold pocket mode. After it, the end particle, notice text 734, bonus root and sound
        /// appear, and m_IsBonus is cleared so the next confirm closes the view.
        /// </summary>
        private IEnumerator WaitParticle()
        {
            yield return new WaitForSeconds(1.37f);

            m_RewardBonusEndParticle.gameObject.SetActive(true);

            m_Inventoryfull.gameObject.SetActive(true);
            m_Inventoryfull.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 734);

            m_RewardBonusRoot.SetActive(true);
            UnityHelper.MonoSingleton<SoundManager>.Instance.PlaySound("GET_REWARD", SoundInfoData.SoundType.FX);

            m_IsBonus = false;
        }

        /// <summary>
        /// Places the lobby top menu two depth levels below this view's panel, so it draws
        /// underneath the popup.
        /// </summary>
        private void Start()
        {
            if (SingletonGO<ViewControllerMGR>.Instance.LobbyUITopMenu != null)
            {
                SingletonGO<ViewControllerMGR>.Instance.LobbyUITopMenu.SetLobbyTopMenuDepth(RootView.GetComponent<UIPanel>().depth - 2);
            }
        }
        public void SetDel(DelButton delButton)
        {
            Button = delButton;
        }

        /// <summary>
        /// Hands back an intent with return_adventure_reward set to true when the view is torn
        /// down; the receiver reads it from IntentReturn.
        /// </summary>
        public override void DestroyContents()
        {
            Dictionary<string, object> intentReturn = new Dictionary<string, object>();
            intentReturn.Add("return_adventure_reward", true);
            IntentReturn = intentReturn;

        }
        /// <summary>
        /// Enables the back key so BackButton acts like confirm, and updates the lobby top menu
        /// toggle when that menu exists.
        /// </summary>
        public override void CreateContents()
        {
            AllowBackKey = true;

            if (SingletonGO<ViewControllerMGR>.Instance.LobbyUITopMenu != null)
            {
                SingletonGO<ViewControllerMGR>.Instance.LobbyUITopMenu.UpdateToggleTopMenu(true);
            }
        }

        /// <summary>
        /// While AllowBackKey is set, the back key is handled exactly like pressing confirm.
        /// </summary>
        protected override void BackButton()
        {
            if (AllowBackKey)
            {
                OnRewardComfirmClick();
            }
        }
        #endregion

        #region Challenge
        /// <summary>
        /// Challenge flow: the confirm trigger is rewired to OnClickResultOk, which exits the game,
        /// instead of OnRewardComfirmClick. Entries are bound through SetItems directly, skipping
        /// ProcessCommon. There is no sort and no auto-close when data.rewards is null or empty,
        /// and RewardType keeps its current value.
        /// </summary>
        public void Init(WebResponseIngameResultOpenBox data, string Title = "")
        {
            // Cleared first so the exit handler is the only one left on the trigger.
            m_EventTrigger.onClick.Clear();
            EventDelegate onClick = new EventDelegate(this, "OnClickResultOk");
            m_EventTrigger.onClick.Add(onClick);

            if (data.rewards != null)
            {
                for (int i = 0; i < data.rewards.Count; i++)
                {
                    RewardItem item = new RewardItem();
                    item.Idx = data.rewards[i].ItemIdx;
                    item.Count = data.rewards[i].ItemCnt;
                    item.ItemType = data.rewards[i].ItemType;
                    m_RewardCommonItemList.Add(item);
                }
            }

            m_Title.text = Title;

            SetItems();
        }
        #endregion

        #region ProcessRewardDatas
        /// <summary>
        /// Each oopart becomes one entry with count 1 and its grade from the oopart table, so shop
        /// ooparts and characters are sorted together by table grade.
        /// </summary>
        private void ProcessOparts(List<Oopart> list)
        {
            if (list == null)
                return;

            for (int i = 0; i < list.Count; i++)
            {
                RewardItem item = new RewardItem();
                item.Idx = list[i].OpartIdx;
                item.ItemType = REWARD_TYPE_OOPARTS;
                item.Count = 1;
                CCharOopartsInfo oopartInfo = SingletonGO<TableMGR>.Instance.GetOopartsInfoByIdx(item.Idx);
                item.Grade = oopartInfo.grade;
                m_RewardCommonItemList.Add(item);
            }
        }
        /// <summary>
        /// Each character becomes one entry with count 1 and the card table grade.
        /// </summary>
        private void ProcessCharacter(List<UserCharCard> list)
        {
            if (list == null)
                return;

            for (int i = 0; i < list.Count; i++)
            {
                RewardItem item = new RewardItem();
                item.Idx = list[i].CharIdx;
                item.ItemType = REWARD_TYPE_CHARACTER;
                item.Count = 1;
                CCharCardInfo characterInfo = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(item.Idx);
                item.Grade = characterInfo.Grade;
                m_RewardCommonItemList.Add(item);
            }
        }

        /// <summary>
        /// Maps generic items to entries. Tier types, and types no case matches, store the type
        /// code as Grade, so a tier 3 item (Grade 301) sorts ahead of a tier 1 item (Grade 101).
        /// Character and oopart items may be indirect: when the item table has a row for the index,
        /// its ItemVal replaces Idx and is used for the grade lookup.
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

                switch (list[i].ItemType)
                {
                    case REWARD_TYPE_TIER_1:
                    case REWARD_TYPE_TIER_2:
                    case REWARD_TYPE_TIER_3:
                        {
                            item.Grade = list[i].ItemType;
                        }
                        break;
                    case REWARD_TYPE_CHARACTER:
                        {
                            // When the item table has no row, the item index is looked up in the
                            // character table as it is.
                            CItemNewInfo itemNewInfo = SingletonGO<TableMGR>.Instance.GetItemNewInfoByIdx(item.Idx);
                            CCharCardInfo characterInfo;
                            if (itemNewInfo != null)
                            {
                                characterInfo = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(itemNewInfo.ItemVal);
                                item.Idx = itemNewInfo.ItemVal;
                            }
                            else
                                characterInfo = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(item.Idx);

                            item.Grade = characterInfo.Grade;
                        }
                        break;
                    case REWARD_TYPE_OOPARTS:
                        {
                            CItemNewInfo itemNewInfo = SingletonGO<TableMGR>.Instance.GetItemNewInfoByIdx(item.Idx);
                            CCharOopartsInfo oopartInfo;

                            if (itemNewInfo != null)
                            {
                                oopartInfo = SingletonGO<TableMGR>.Instance.GetOopartsInfoByIdx(itemNewInfo.ItemVal);
                                item.Idx = itemNewInfo.ItemVal;
                            }
                            else
                                oopartInfo = SingletonGO<TableMGR>.Instance.GetOopartsInfoByIdx(item.Idx);

                            item.Grade = oopartInfo.grade;
                        }
                        break;
                    // Costume items are dropped here by continue, so they never reach the list;
                    // InitMail adds costumes through ProcessCostumeItem instead.
                    case REWARD_TYPE_COSTUME:
                        {
                            continue;
                        }
                    default:
                        {
                            item.Grade = list[i].ItemType;
                        }
                        break;
                }
                // Count is set after the switch so every kept case gets the item's quantity.
                item.Count = list[i].ItemCount;
                m_RewardCommonItemList.Add(item);
            }
        }

        /// <summary>
        /// Costume entries store ActLimitTime in Count. SetItems shows "x 1" regardless and uses
        /// Count &gt; 0 only to decide whether the skill line appears. Grade stays 0, so costumes
        /// sort after any entry with a positive grade.
        /// </summary>
        private void ProcessCostumeItem(List<CostumeListData> listDatas)
        {
            for(int i = 0; i < listDatas.Count; i++)
            {
                RewardItem item = new RewardItem();
                item.Idx = listDatas[i].CostumeIdx;
                item.ItemType = REWARD_TYPE_COSTUME;
                item.Count = listDatas[i].ActLimitTime;
                m_RewardCommonItemList.Add(item);
            }
        }

        /// <summary>
        /// No table lookups: each item keeps its own index and count and uses its type code as
        /// Grade.
        /// </summary>
        private void ProcessAdvGoldBarItem(List<Item> list)
        {
            if (list == null)
                return;

            for (int i = 0; i < list.Count; i++)
            {
                RewardItem item = new RewardItem();
                item.ItemType = list[i].ItemType;
                item.Idx = list[i].ItemIdx;
                item.Grade = list[i].ItemType;
                item.Count = list[i].ItemCount;
                m_RewardCommonItemList.Add(item);
            }
        }
        /// <summary>
        /// Like ProcessItem but without the item table indirection, so character and oopart indexes
        /// are looked up as given. Costume-type items are not skipped here: they fall to default
        /// with Grade 117 and are later bound by the costume branch of SetItems.
        /// </summary>
        private void ProcessAdvItem(List<Item> list)
        {
            if (list == null)
                return;

            for (int i = 0; i < list.Count; i++)
            {
                RewardItem item = new RewardItem();
                item.Idx = list[i].ItemIdx;
                item.ItemType = list[i].ItemType;

                switch (list[i].ItemType)
                {
                    case REWARD_TYPE_TIER_1:
                    case REWARD_TYPE_TIER_2:
                    case REWARD_TYPE_TIER_3:
                        {
                            item.Grade = list[i].ItemType;
                        }
                        break;
                    case REWARD_TYPE_CHARACTER:
                        {
                            CCharCardInfo characterInfo = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(item.Idx);

                            item.Grade = characterInfo.Grade;
                        }
                        break;
                    case REWARD_TYPE_OOPARTS:
                        {
                            CCharOopartsInfo oopartInfo = SingletonGO<TableMGR>.Instance.GetOopartsInfoByIdx(item.Idx);

                            item.Grade = oopartInfo.grade;
                        }
                        break;
                    default:
                        {
                            item.Grade = list[i].ItemType;
                        }
                        break;
                }
                item.Count = list[i].ItemCount;
                m_RewardCommonItemList.Add(item);
            }
        }
        /// <summary>
        /// Copies index, type and count only, so Grade stays 0 for every entry. ProcessCommon's
        /// sort then has no key to order by, and List.Sort, which is not stable, does not promise
        /// to keep the input order.
        /// </summary>
        private void ProcessChallengeItem(List<Item> list)
        {
            if (list == null)
                return;

            for (int i = 0; i < list.Count; i++)
            {
                RewardItem item = new RewardItem();
                item.Idx = list[i].ItemIdx;
                item.ItemType = list[i].ItemType;
                item.Count = list[i].ItemCount;
                m_RewardCommonItemList.Add(item);
            }
        }

        /// <summary>
        /// Sorts by Grade, highest first, then binds. With RewardCount &gt; 0 only the first
        /// RewardCount entries are sorted, and the rest keep their order after them: with
        /// RewardCount 2 and grades [1, 3, 5, 2], the result is [3, 1, 5, 2]. An empty list hides
        /// all slots and calls confirm at once, which closes the view when no bonus is pending.
        /// </summary>
        private void ProcessCommon()
        {
            if (RewardCount == 0)
            {
                m_RewardCommonItemList.Sort(delegate (RewardItem a, RewardItem b)
                {
                    if (a.Grade > b.Grade) return -1;
                    if (a.Grade < b.Grade) return 1;
                    if (a.Grade == b.Grade) return 0;
                    return 0;
                });
            }
            else
            {
                List<RewardItem> sortList = new List<RewardItem>();
                List<RewardItem> list = new List<RewardItem>();

                for (int i = 0; i < m_RewardCommonItemList.Count; i++)
                {
                    if (i < RewardCount)
                        sortList.Add(m_RewardCommonItemList[i]);
                    else
                        list.Add(m_RewardCommonItemList[i]);
                }

                sortList.Sort(delegate (RewardItem a, RewardItem b)
                {
                    if (a.Grade > b.Grade) return -1;
                    if (a.Grade < b.Grade) return 1;
                    if (a.Grade == b.Grade) return 0;
                    return 0;
                });

                // The list is rebuilt in place so SetItems sees the sorted leading entries
                // followed by the untouched remainder.
                m_RewardCommonItemList.Clear();
                m_RewardCommonItemList.AddRange(sortList);
                m_RewardCommonItemList.AddRange(list);

                list.Clear();
                sortList.Clear();
            }

            if (m_RewardCommonItemList.Count > 0)
            {
                SetItems();
            }
            else
            {
                for (int i = 0; i < rewardItemList.Count; i++)
                    rewardItemList[i].gameObject.SetActive(false);

                OnRewardComfirmClick();
            }
        }
        #endregion

        #region mail
        /// <summary>
        /// isMail makes confirm play the lobby effect for the last common item's resource index.
        /// Costumes are added before items, and isGoldPocket keeps the slots hidden until
        /// coShowItem's particle sequence turns them on.
        /// </summary>
        public void InitMail(WebResponseMailReceive response, int Type, string Title = "", bool isGoldPocket = false)
        {
            isMail = true;
            RewardType = Type;
            m_Title.text = Title;
            m_IsGoldPocket = isGoldPocket;

            if (response.costume.created != null)
                ProcessCostumeItem(response.costume.created);
            if (response.items != null)
                ProcessItem(response.items);

            ProcessCommon();
        }
        #endregion

        #region Shop
        /// <summary>
        /// Shop purchase result: created ooparts, then created characters, both carrying table
        /// grades and sorted together by ProcessCommon.
        /// </summary>
        public void InitShop(WebResponseShopBuy response, int Type, string Title = "")
        {
            RewardType = Type;
            m_Title.text = Title;

            ProcessOparts(response.oparts.created);
            ProcessCharacter(response.chars.created);
            ProcessCommon();
        }

        /// <summary>
        /// Generic item reward, going through ProcessItem, so costume items in Rewards are not
        /// shown.
        /// </summary>
        public void InitItemReward(List<Item> Rewards, int Type, string Title = "")
        {
            RewardType = Type;
            m_Title.text = Title;

            ProcessItem(Rewards);
            ProcessCommon();
        }

        /// <summary>
        /// Challenge reward list with Grade left at 0 on every entry.
        /// </summary>
        public void InitChallengeReward(List<Item> Rewards, int Type, string Title = "")
        {
            RewardType = Type;
            m_Title.text = Title;

            ProcessChallengeItem(Rewards);
            ProcessCommon();
        }
        #endregion

        #region adv
        /// <summary>
        /// m_IsAdv hides the inventory notice for RewardType values other than 1 and 10. With
        /// RewardCnt N, the first N entries go to regular slots and the rest to the bonus displays.
        /// </summary>
        public void InitAdvItemReward(List<Item> Rewards, int Type, string Title = "", int RewardCnt = 0)
        {
            m_IsAdv = true;
            //통계 추가 - RewardCount만큼 상단에 리스트를 분리하고, 나머지 보상을 뿌려준다
            RewardCount = RewardCnt;
            RewardType = Type;
            m_Title.text = Title;

            ProcessAdvItem(Rewards);
            ProcessCommon();
        }

        /// <summary>
        /// Splits by RewardCnt in the same way but leaves m_IsAdv unchanged, so the inventory
        /// notice follows RewardType alone.
        /// </summary>
        public void InitAdvGoldBarItemReward(List<Item> Rewards, int Type, string Title = "", int RewardCnt = 0)
        {
            //통계 추가 - RewardCount만큼 상단에 리스트를 분리하고, 나머지 보상을 뿌려준다
            RewardCount = RewardCnt;

            RewardType = Type;
            m_Title.text = Title;

            ProcessAdvGoldBarItem(Rewards);
            ProcessCommon();
        }
        #endregion

        #region ShowRewardDatas   
            /// <summary>
            /// First sets the inventory notice by RewardType. For 1 it is hidden and preloaded with
            /// text 398, and the per-kind branches show it when the matching inventory IsFull. For
            /// 10 it stays hidden; for other values it shows text 400 unless m_IsAdv is set. Each
            /// entry is then bound to a slot and given a coShowItem call with its index. Slots past
            /// the last one used are hidden before the grid repositions.
            /// </summary>
            private void SetItems()
        {
            if (RewardType == 1)
            {
                m_Inventoryfull.gameObject.SetActive(false);
                m_Inventoryfull.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 398);
            }
            else if (RewardType == 10)
            {
                m_Inventoryfull.gameObject.SetActive(false);
            }
            else
            {
                m_Inventoryfull.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 400);
                if (!m_IsAdv)
                    m_Inventoryfull.gameObject.SetActive(true);
                else
                    m_Inventoryfull.gameObject.SetActive(false);
            }

            if (m_RewardCommonItemList != null)
            {
                if (m_RewardCommonItemList.Count > 0)
                {
                    OwnCharacterInven characterInven = SingletonGO<UserAccount>.Instance.m_OwnCharacterInventory;
                    OopartsInventory oopartsInven = SingletonGO<UserAccount>.Instance.OopartsInven;
                    OwnAdventureInven adventureInven = SingletonGO<UserAccount>.Instance.m_OwnAdventureInventory;

                    for (int i = 0; i < m_RewardCommonItemList.Count; ++i)
                    {
                        UIItemDisplayListInfo listInfo = null;

                        if (rewardItemList.Count > i)
                        {            
                            // Slot choice: with 6 slots and RewardCount 3, entries 0 to 2 use
                            // slots 0 to 2 and entry 3 onward goes to a bonus display. With
                            // RewardCount 0, entries use slots until the slots run out.
                            if (RewardCount == 0 || RewardCount > i)
                            {
                                listInfo = rewardItemList[i];
                            }
                            else
                            {
                                m_IsBonus = true;
                                if (m_RewardCommonItemList[i].ItemType == REWARD_TYPE_CHARACTER)
                                    listInfo = m_RewardBonusChar;
                                else
                                    listInfo = m_RewardBonusItem;
                            }
                        }
                        else
                        {
                            m_IsBonus = true;
                            if (m_RewardCommonItemList[i].ItemType == REWARD_TYPE_CHARACTER)
                                listInfo = m_RewardBonusChar;
                            else
                                listInfo = m_RewardBonusItem;
                        }

                        // A null slot or bonus display skips the entry entirely, including its
                        // animation.
                        if (listInfo == null)
                            continue;

                        // Gold pocket mode keeps the slot inactive here; coShowItem activates it
                        // later.
                        listInfo.gameObject.SetActive(!m_IsGoldPocket);
                        // The entry index is appended to the slot's object name on every bind.
                        listInfo.name += i;
                        // Expected slot layout by index: sprites 0 background, 1 frame, 2 grade, 3
                        // star (used by tier 3), optional 4 marker; labels 0 name and 1 count;
                        // textures 1 character and 2 item.
                        UISprite itemBG = listInfo.SpriteList[0];
                        UISprite itemFG = listInfo.SpriteList[1];
                        UILabel itemName = listInfo.LabelList[0];
                        UILabel itemCount = listInfo.LabelList[1];
                        UISprite itemGrade = listInfo.SpriteList[2];
                        UISprite gachaOoparts = null;
                        if (listInfo.SpriteList.Count > 4)
                            gachaOoparts = listInfo.SpriteList[4];
                        UITexture characterTex = listInfo.TextureList[1];
                        UITexture itemTex = listInfo.TextureList[2];

                        // The marker is hidden first, so a reused slot shows it only for gacha
                        // ooparts.
                        if (gachaOoparts != null)
                            gachaOoparts.gameObject.SetActive(false);

                        switch (m_RewardCommonItemList[i].ItemType)
                        {
                            // Background and frame sprite names end in the lowercased result of
                            // CharacterGradeConverter for the card's grade. The notice appears
                            // only for RewardType 1 with a full character inventory.
                            case REWARD_TYPE_CHARACTER: //Character
                                {
                                    if (RewardType == 1 && characterInven.IsFull())
                                        m_Inventoryfull.gameObject.SetActive(true);

                                    itemGrade.atlas = m_Atlas[0];
                                    characterTex.mainTexture = ComUtils.GetItemIcon(m_RewardCommonItemList[i].ItemType, m_RewardCommonItemList[i].Idx);
                                    characterTex.gameObject.SetActive(true);
                                    itemTex.gameObject.SetActive(false);
                                    CCharCardInfo cardInfo = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(m_RewardCommonItemList[i].Idx);
                                    itemBG.spriteName = "img_character_bg_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(cardInfo.Grade).ToLower();
                                    itemFG.spriteName = "img_character_frame_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(cardInfo.Grade).ToLower();
                                    itemName.text = ComUtils.GetItemName(m_RewardCommonItemList[i].ItemType, m_RewardCommonItemList[i].Idx);
                                    itemGrade.spriteName = ComUtils.GetItemGrade(m_RewardCommonItemList[i].ItemType, m_RewardCommonItemList[i].Idx);
                                    itemCount.text = "x " + m_RewardCommonItemList[i].Count.ToString();
                                }
                                break;
                            // Uses atlas 1 and the item texture. The marker appears when the
                            // oopart table Type equals OOPARTS_TYPE_GACHA and the slot has a fifth
                            // sprite.
                            case REWARD_TYPE_OOPARTS: //Oopart
                                {
                                    if (RewardType == 1 && oopartsInven.IsFull())
                                        m_Inventoryfull.gameObject.SetActive(true);

                                    itemGrade.atlas = m_Atlas[1];
                                    itemTex.mainTexture = ComUtils.GetItemIcon(m_RewardCommonItemList[i].ItemType, m_RewardCommonItemList[i].Idx);
                                    characterTex.gameObject.SetActive(false);
                                    itemTex.gameObject.SetActive(true);
                                    CCharOopartsInfo oopartsInfo = SingletonGO<TableMGR>.Instance.GetOopartsInfoByIdx(m_RewardCommonItemList[i].Idx);
                                    if (gachaOoparts != null && oopartsInfo.Type == OOPARTS_TYPE_GACHA)
                                        gachaOoparts.gameObject.SetActive(true);
                                    itemBG.spriteName = "img_ooparts_back_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(oopartsInfo.grade).ToLower();
                                    itemFG.spriteName = "img_ooparts_frame_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(oopartsInfo.grade).ToLower();
                                    itemName.text = ComUtils.GetItemName(m_RewardCommonItemList[i].ItemType, m_RewardCommonItemList[i].Idx);
                                    itemGrade.spriteName = ComUtils.GetItemGrade(m_RewardCommonItemList[i].ItemType, m_RewardCommonItemList[i].Idx);
                                    itemCount.text = "x " + m_RewardCommonItemList[i].Count.ToString();
                                }
                                break;
                            // Tier items take their icon from the resource adventure table and
                            // their name and grade from the adventure item table, both keyed by
                            // the same Idx.
                            case REWARD_TYPE_TIER_1:
                            case REWARD_TYPE_TIER_2:
                            case REWARD_TYPE_TIER_3:
                                {
                                    if (RewardType == 1 && adventureInven.IsFull())
                                        m_Inventoryfull.gameObject.SetActive(true);

                                    int Type = m_RewardCommonItemList[i].ItemType;
                                    int Idx = m_RewardCommonItemList[i].Idx;
                                    int Count = m_RewardCommonItemList[i].Count;

                                    characterTex.gameObject.SetActive(false);
                                    itemTex.gameObject.SetActive(true);

                                    CResAdventureItemInfo resAdventureItemInfo = SingletonGO<TableMGR>.Instance.GetResAdventureItemInfoByResIdx(Idx);
                                    CAdventureItemInfo adventureItemInfo = SingletonGO<TableMGR>.Instance.GetAdventureItemInfoByIdx(Idx);
                                    itemTex.mainTexture = ComUtils.AssetBundles.GetItemIcon<Texture>(resAdventureItemInfo.IconSpriteName);
                                    itemName.text = SingletonGO<StrMGR>.Instance.GetString(adventureItemInfo.NameStrIdx);
                                    itemCount.text = "x " + m_RewardCommonItemList[i].Count.ToString();

                                    switch (Type)
                                    {
                                        case REWARD_TYPE_TIER_1: //Character
                                            {
                                                itemGrade.atlas = m_Atlas[0];
                                                itemGrade.spriteName = "grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(adventureItemInfo.Grade).ToLower();
                                                itemBG.spriteName = "img_character_bg_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(adventureItemInfo.Grade).ToLower();
                                                itemFG.spriteName = "img_character_frame_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(adventureItemInfo.Grade).ToLower();
                                            }
                                            break;
                                        // Tier 2 does not set the grade sprite's atlas, so that
                                        // sprite keeps whichever atlas it already has.
                                        case REWARD_TYPE_TIER_2: //Oopart
                                            {
                                                itemGrade.spriteName = "oopart_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(adventureItemInfo.Grade).ToLower();
                                                itemBG.spriteName = "img_ooparts_back_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(adventureItemInfo.Grade).ToLower();
                                                itemFG.spriteName = "img_ooparts_frame_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(adventureItemInfo.Grade).ToLower();
                                            }
                                            break;
                                        // Tier 3 hides the grade sprite and shows the star sprite,
                                        // whose name ends in the raw grade number.
                                        case REWARD_TYPE_TIER_3: //Hero
                                            {
                                                UISprite starGrade = listInfo.SpriteList[3];

                                                itemGrade.gameObject.SetActive(false);
                                                starGrade.spriteName = "img_hero_star_" + adventureItemInfo.Grade;
                                                starGrade.gameObject.SetActive(true);
                                                itemBG.spriteName = "img_item_bg";
                                                itemFG.spriteName = "img_item_frame";
                                            }
                                            break;
                                    }
                                }
                                break;
                            // The slot shows icon, name and "x 1"; stats and skill go to the
                            // shared costume panel.
                            case REWARD_TYPE_COSTUME:
                                {
                                    characterTex.gameObject.SetActive(false);
                                    itemTex.gameObject.SetActive(true);
                                    itemGrade.gameObject.SetActive(false);

                                    itemBG.spriteName = "img_item_bg";
                                    itemFG.spriteName = "img_item_frame";

                                    CostumeData rcostumeData = SingletonGO<TableMGR>.Instance.CostumeData;
                                    CostumeDataInfo rcostumeDataInfo = rcostumeData.FindFromCostumeIdx(m_RewardCommonItemList[i].Idx);

                                    // When the costume table has no row, the switch is left early.
                                    // The slot keeps its background and frame but gets no icon or
                                    // name, and it is still animated.
                                    if(rcostumeDataInfo == null)
                                    { break; }

                                    ResCostumeDataInfo resCostumeInfo = SingletonGO<TableMGR>.Instance.ResCostumeData.FindFromResCostumeIdx(rcostumeDataInfo.CostumeResIdx);
                                    itemTex.mainTexture = ComUtils.AssetBundles.GetCostumeIcon<Texture>(resCostumeInfo.IconFileName);

                                    itemName.text = ComUtils.GetItemName(m_RewardCommonItemList[i].ItemType, m_RewardCommonItemList[i].Idx);
                                    itemCount.text = "x 1";

                                    // Recorded as the effect start point; mailItemResIdx is not
                                    // changed by costumes.
                                    rewardItemTrans = listInfo.transform;

                                    m_CostumePRSkillLabel.text = string.Empty;
                                    m_CostumeStatLabel.text = string.Empty;

                                    // Labels and values are paired by position, so this order must
                                    // match the value order below.
                                    string[] statestring =
                                    {
                                        SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 6),
                                        SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 5),
                                        SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 1),
                                        SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 2),
                                        SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 3),
                                        SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 4)
                                    };

                                    int[] statvals =
                                    {
                                        rcostumeDataInfo.AddStatDiceControlUP_Max,
                                        rcostumeDataInfo.AddStatDiceLucky_Max,
                                        rcostumeDataInfo.AddStatStartMoneyUP_Max,
                                        rcostumeDataInfo.AddStatBuildCostDC_Max,
                                        rcostumeDataInfo.AddStatTollCostDC_Max,
                                        rcostumeDataInfo.AddStatTakeOverDC_Max
                                    };

                                    string statestr = string.Empty;
                                    // Values of -1 are skipped and the rest are joined with
                                    // newlines. With only the second and fifth values set, to 3
                                    // and 5, the text is the second label plus " +3", a line
                                    // break, then the fifth label plus " +5".
                                    for (int j = 0; j < statvals.Length; j++)
                                    {
                                        if (statvals[j] != -1)
                                        {
                                            if (statestr.Length > 0)
                                            {
                                                statestr += string.Format("\n{0} +{1}", statestring[j], statvals[j]);
                                            }
                                            else
                                            {
                                                statestr += string.Format("{0} +{1}", statestring[j], statvals[j]);
                                            }
                                        }
                                    }

                                    // The panel appears when there is a skill to show, meaning a
                                    // PRSkill and a positive Count (ActLimitTime), or when there
                                    // is at least one stat line.
                                    if ((rcostumeDataInfo.PRSkill != COSTUME_PR_SKILL_NONE && m_RewardCommonItemList[i].Count > 0) || statestr.Length > 0)
                                    {
                                        m_CostumeObj.SetActive(true);

                                        if (rcostumeDataInfo.PRSkill != COSTUME_PR_SKILL_NONE && m_RewardCommonItemList[i].Count > 0)
                                        {
                                            CostumePRSkillDataInfo rprskilldatainfo = SingletonGO<TableMGR>.Instance.CostumePRSkillData.FindFromPRSkillIdx(rcostumeDataInfo.PRSkill);
                                            m_CostumePRSkillLabel.text = string.Format("{0} {1}", SingletonGO<StrMGR>.Instance.GetString(rprskilldatainfo.ConditionStrIdx), ComUtils.GetCostumeSkillText(rprskilldatainfo, 0));
                                            m_CostumePRSkillLabel.gameObject.SetActive(true);
                                        }
                                        else
                                        {
                                            m_CostumePRSkillLabel.gameObject.SetActive(false);
                                        }

                                        if (statestr.Length > 0)
                                        {
                                            m_CostumeStatLabel.text = statestr;
                                            m_CostumeStatLabel.gameObject.SetActive(true);
                                        }
                                        else
                                        {
                                            m_CostumeStatLabel.gameObject.SetActive(false);
                                        }

                                        // With both labels shown, the skill label sits above the
                                        // stat label by the stat label's height plus 8. The
                                        // background height is both heights plus the stat font
                                        // size plus 14: for heights 40 and 20 with font size 18,
                                        // that is 40 + 20 + 18 + 14 = 92.
                                        if (m_CostumePRSkillLabel.gameObject.activeSelf && m_CostumeStatLabel.gameObject.activeSelf)
                                        {
                                            m_CostumePRSkillLabel.transform.localPosition = new Vector3(m_CostumeStatLabel.transform.localPosition.x,
                                                (m_CostumeStatLabel.transform.localPosition.y) + m_CostumeStatLabel.height + 8,
                                                m_CostumeStatLabel.transform.localPosition.z);
                                            m_CostumeBGSprite.height = (m_CostumeStatLabel.height + m_CostumePRSkillLabel.height) + m_CostumeStatLabel.fontSize + 14;
                                        }
                                        else if (m_CostumePRSkillLabel.gameObject.activeSelf)
                                        {
                                            // Skill line only: the skill label moves to the stat
                                            // label's position.
                                            m_CostumePRSkillLabel.transform.localPosition = m_CostumeStatLabel.transform.localPosition;
                                            m_CostumeBGSprite.height = (m_CostumePRSkillLabel.height + m_CostumePRSkillLabel.height) + m_CostumePRSkillLabel.fontSize + 14;
                                        }
                                        else
                                        {
                                            // Stat lines only: the background height adds both
                                            // label heights and the stat font size, without the
                                            // extra 14.
                                            m_CostumeBGSprite.height = m_CostumeStatLabel.height + m_CostumePRSkillLabel.height + m_CostumeStatLabel.fontSize;
                                        }
                                    }
                                    else
                                    {
                                        m_CostumeObj.SetActive(false);
                                    }
                                }
                                break;
                            // Common items are resolved through the resource item table.
                            // mailItemResIdx and rewardItemTrans are overwritten for each one, so
                            // the last common item bound decides the confirm effect.
                            default: //Common Items
                                {
                                    int Type = m_RewardCommonItemList[i].ItemType;
                                    int Idx = m_RewardCommonItemList[i].Idx;
                                    int Count = m_RewardCommonItemList[i].Count;

                                    characterTex.gameObject.SetActive(false);
                                    itemTex.gameObject.SetActive(true);
                                    itemGrade.gameObject.SetActive(false);

                                    itemBG.spriteName = "img_item_bg";
                                    itemFG.spriteName = "img_item_frame";

                                    CResItemInfo resItemInfo = SingletonGO<TableMGR>.Instance.GetResItemInfoByResIdx(m_RewardCommonItemList[i].Idx);
                                    itemTex.mainTexture = ComUtils.AssetBundles.GetItemIcon<Texture>(resItemInfo);
                                    mailItemResIdx = resItemInfo.ResIdx;

                                    itemName.text = ComUtils.GetItemName(m_RewardCommonItemList[i].ItemType, m_RewardCommonItemList[i].Idx);
                                    itemCount.text = "x " + m_RewardCommonItemList[i].Count.ToString();

                                    rewardItemTrans = listInfo.transform;
                                }
                                break;
                        }

                        // The index sets the animation delay, so bonus entries are delayed by
                        // their position in the full list.
                        StartCoroutine(coShowItem(listInfo.gameObject, i));
                    }

                    // Hides unused slots. With 6 slots, 4 entries and RewardCount 0, slots 4 and 5
                    // are hidden. With RewardCount 3, slots 3 to 5 are hidden, whether or not
                    // there are entries past index 2.
                    if (RewardCount == 0)
                    {
                        //common
                        for (int i = m_RewardCommonItemList.Count; i < rewardItemList.Count; i++)
                        {
                            rewardItemList[i].gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        for (int i = RewardCount; i < rewardItemList.Count; i++)
                        {
                            rewardItemList[i].gameObject.SetActive(false);
                        }
                    }

                    // Asks the grid to lay out its children again on its next update, after slots
                    // were shown or hidden.
                    grid.repositionNow = true;
                }
            }
        }

        /// <summary>
        /// Confirm target wired by the challenge Init; it exits the game through AppMGR.
        /// </summary>
        public void OnClickResultOk()
        {
            SingletonGO<AppMGR>.Instance.ExitGame();         
        }

        #region 아이템 획득 연출
        /// <summary>
        /// The sound plays at the start of every call, even when go is null. The object shrinks to
        /// zero, waits order times 0.1 seconds (order 3 waits 0.3 seconds), then scales to full
        /// size over 0.5 seconds with InExpo easing.
        /// </summary>
        private IEnumerator coShowItem(GameObject go, int order)
        {
            UnityHelper.MonoSingleton<SoundManager>.Instance.PlaySound("GET_REWARD", SoundInfoData.SoundType.FX);

            if (go == null)
                yield break;

            go.transform.localScale = Vector3.zero;

            if (order > 0)
                yield return new WaitForSeconds(order * 0.1f);

            // Tweens are keyed by the object's instance id, so a scale tween still running on the
            // same object is killed before the new one starts.
            if (DOTween.IsTweening(go.GetInstanceID()))
            {
                DOTween.Kill(go.GetInstanceID());
            }

            go.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.InExpo).SetId(go.GetInstanceID());
           
            // Gold pocket mode: each call turns on the start particle, waits 1.37 seconds, turns
            // on the end particle, then activates the slot and repositions the grid at once. Every
            // entry runs this, so the particles are set active once per entry.
            if(m_IsGoldPocket)
            {
                m_RewardBonusStartParticle.gameObject.SetActive(true);

                yield return new WaitForSeconds(1.37f); 
                m_RewardBonusEndParticle.gameObject.SetActive(true);

                go.SetActive(true);
                grid.Reposition();
            }            
            yield return null;
        }

        /// <summary>
        /// Position of cell order in a centered layout with cellWidthCount columns. For order 6,
        /// totalCount 7, 100 by 120 cells and 5 columns: currCellCount is 5 and currCellWidth is 7
        /// / 5 = 1. Then x = 100 * 1 + 50 - 250 = -100, and y = -120 * 1 + 60 * (1 / 2) = -120,
        /// since 1 / 2 is integer division and gives 0.
        /// </summary>
        private Vector3 GetSortPos(int order, int totalCount, int cellWidth, int cellHeight, int cellWidthCount = 5)
        {       
            int currCellCount = 0;
            int currCellWidth = 0;

            if (totalCount >= cellWidthCount)
            {
                currCellCount = cellWidthCount;
                currCellWidth = totalCount / cellWidthCount;
            }
            else
            {
                currCellCount = totalCount;                
            }
            Vector3 targetPos = new Vector3(cellWidth * (order % cellWidthCount) + cellWidth / 2f - cellWidth / 2f * currCellCount, -cellHeight * (order / cellWidthCount) + (cellHeight / 2f) * (currCellWidth / 2), 0);

            return targetPos;
        }
        #endregion
        #endregion
    }
}
