/*
 * Shows a popup with details about one board block. It picks one of several root panels and fills
 * that panel's labels, sprites and textures from the block, from table lookups and from an
 * stRecData record. Init(CBlock) builds the list that maps each kind to its panel. For base types
 * 102 and 101 it hands off to a sub-view; for any other block it takes the block's record and
 * calls ShowBlockInfo. Init with a JSON dictionary parses the record itself and then calls
 * ShowBlockInfo. ShowBlockInfo works out the flag sprite name and routes to one Show method, which
 * activates its panel through ShowUI. The click handlers switch between the event view and the
 * block's own view using the same stored record.
 */
using DG.Tweening;
using Newtonsoft.Json.Linq;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace dalmeTra.BlueMarbleM.Client.UI
{
    /// <summary>
    /// A pooled popup view. Closing it, whether through the button, the back key or HideContents,
    /// returns its GameObject to InGamePoolManager.
    /// </summary>
    public sealed class UI_BlockInfo : ViewController
    {
        /// <summary>
        /// Each value is paired with one root GameObject in uiRootObjList. ShowUI activates the
        /// panel whose kind matches and deactivates all the others.
        /// </summary>
        public enum BLOCK_UI_KIND
        {
            BLESS,
            START,
            GOLDENKEY,
            NORMAL,
            TRANSPORT,
            TOUR,
            STORY,
            GOLDMONKEY,
            ANGELDEVIL,
            HeroStatue
        }

        /// <summary>
        /// Holds the values the panels show. The JSON Init fills it, or Init(CBlock) takes it from
        /// block.m_BlockInfoData. ShowNormal and ShowTour overwrite TakeoverPrice in it.
        /// </summary>
        public sealed class stRecData
        {
            public int SlotId;          //현재 컨트롤 하는 스롯의 ID
            public int BuildLevel;      //건물 레벨
            public int BlockId;           //블럭의 인덱스 
            public int BlockType;
            public int TakeoverPrice;
            /// <summary>
            /// Transport ids in display order. ShowTransport maps each id to an icon and text, and
            /// it hides list slots past the array's length.
            /// </summary>
            public int[] TransportOrder;
            /// <summary>
            /// Compared with each TransportOrder entry; the slot whose id matches is tinted.
            /// </summary>
            public int TransportCurrent;
            /// <summary>
            /// Any value above 0 makes ShowBlockInfo open the event panel instead of the block's
            /// own panel. The JSON Init defaults it to -1.
            /// </summary>
            public int EventType;
            /// <summary>
            /// Used as the event table index for event types 1 to 4 and 10, and as the hero index
            /// for type 7. A value above 0 also shows the buttons on the normal and start panels
            /// that switch to the event view.
            /// </summary>
            public int EventId;
            /// <summary>
            /// CostLevel and CostValue are parallel arrays indexed by build level. In the JSON Init
            /// only the levels come from JSON; each value comes from m_Block.GetCost(i).
            /// </summary>
            public int[] CostLevel;
            public int[] CostValue;

            /// <summary>
            /// Parallel arrays, filled like the cost arrays. The panels only ever read element 0.
            /// </summary>
            public int[] TollLevel;
            public int[] TollValue;

            /// <summary>
            /// A nonzero value shows the toll boost icon and text. The sign of the value picks the
            /// outline colour.
            /// </summary>
            public int TollPercent;
        };

        /// <summary>
        /// Pairs a panel kind with the GameObject that ShowUI toggles for it.
        /// </summary>
        public class RootObj
        {
            public BLOCK_UI_KIND blockKind;
            public GameObject rootObj;

            public RootObj(BLOCK_UI_KIND kind, GameObject go)
            {
                blockKind = kind;
                rootObj = go;
            }
        }


        /// <summary>
        /// Shared event icon. ShowBless shows either this icon or m_BlessHeroIcon, never both,
        /// depending on the event type.
        /// </summary>
        [Space]
        public UITexture m_BlockEventIcon;

        [Space]
        public GameObject m_Bless;
        public UISprite m_BlessFlag;
        public UILabel m_BlessName;
        public UITexture m_BlessHeroIcon;
        public UILabel m_BlessHeroName;
        public UILabel m_BlessHeroInfo;
        public UILabel m_BlessChangeTitle;

        [Space]
        public GameObject m_Start;
        public GameObject m_StartChange;
        public UISprite m_StartIcon;
        public UILabel m_StartName;
        public UILabel m_StartChangeTitle;            //이벤트칸으로 이동
        public UILabel m_StartInfo;

        /// <summary>
        /// Optional label. ShowStart clears it, then sets it to the block name only for block types
        /// 6 and 8.
        /// </summary>
        public UILabel NameLabel;

        [Space]
        public GameObject m_GoldKey;
        public UILabel m_GoldKeyName;     //골든키 타이틀
        public UILabel m_GoldKeyInfo;     //골든키 내용


        [Space]
        public GameObject m_Normal;

        public GameObject m_NormalToBless;
        public UILabel m_NormalName;      //블럭 명칭
        public UISprite m_NormalFlag;
        public UILabel m_NormalChangeTitle;   //이벤트
        public UILabel m_NormalChangeBless;   //이벤트 내용
        public UITexture m_NormalLandMarkIcon;    //랜드마크
        /// <summary>
        /// One entry per build level, where index i matches m_Block.GetCost(i). ShowNormal writes
        /// titles only for the first three entries.
        /// </summary>
        public List<GameObject> m_NormalLevel;
        public UILabel m_NormalTakeOverTitle;
        public UILabel m_NormalTakeOverPrice; //뺐을 때 가격
        public UILabel m_NormalTollTitle;
        public UILabel m_NormalTollPrice; //통행세 가격
        public UISprite TollPercentIcon;    // 통행세 부스트 아이콘
        public UILabel TollPercentTxt;      // 통행세 부스트 텍스트

        [Space]
        public GameObject m_Transport;
        /// <summary>
        /// Slots for transport entries. Slots past TransportOrder's length are hidden.
        /// </summary>
        public List<GameObject> m_TransportList;
        public UILabel m_TransportBuyTitle;
        public UILabel m_TransportTitle;

        [Space]
        public GameObject m_Tour;
        public UILabel m_TourName;
        public UISprite m_TourFlag;
        public UILabel m_TourTypetitle;
        /// <summary>
        /// Entry i describes build level i + 1. The entry matching the record's BuildLevel is
        /// highlighted.
        /// </summary>
        public List<GameObject> m_TourLevel;
        public UILabel m_TourBuyTitle;
        public UILabel m_TourBuyPrice;
        public UILabel m_TourTakeOverTitle;
        public UILabel m_TourTakeOverPrice;
        public UILabel m_TourTollTitle;
        public UILabel m_TourTollPrice;

        [Space]
        public GameObject storyBlock;
        public UITexture storyIcon;
        public UILabel storyName;
        public UILabel storyInfo;

        [Space]
        [SerializeField]
        UI_GoldMonkeyBlockInfo goldMonkeyBlockInfo;

        [Space]
        [SerializeField]
        UI_AngelDevilBlockInfo angelDevilBlockInfo;

        [Space]
        [SerializeField]
        GameObject heroStatue;


        [Space]
        private List<RootObj> uiRootObjList;

        private stRecData m_RecData;
        /// <summary>
        /// Source of names, costs, tolls, owner and build level. The JSON Init sets it from LandMGR
        /// only when the slot id is non-negative.
        /// </summary>
        private CBlock m_Block;

        /// <summary>
        /// Set by ShowBlockInfo and reused by ShowBless, ShowNormal and ShowTour, so it must be
        /// computed before any of them runs.
        /// </summary>
        private string m_FlagName;

        /// <summary>
        /// Returns the popup to the pool with no delay. Input.ResetInputAxes then zeroes input for
        /// the rest of the frame, so the closing press is not read again.
        /// </summary>
        public void OnClickClose()
        {
            InGamePoolManager.Recycle(gameObject, 0f);
            Input.ResetInputAxes();
        }

        /// <summary>
        /// Builds a fresh record from server-style JSON instead of using the block's own record.
        /// int.TryParse leaves a field at 0 when its text does not parse.
        /// </summary>
        public void Init(IDictionary<string, JToken> jsonData)
        {
            m_RecData = new stRecData();
            // An unparsable LandId gives 0, which is not below -1, so CopiedLands[0] is used. For
            // example "x" yields slot 0.
            int.TryParse(jsonData["LandId"].ToString(), out m_RecData.SlotId);
            if (m_RecData.SlotId > -1)
            {
                m_Block = LandMGR.Instance.CopiedLands[m_RecData.SlotId];
            }

            int.TryParse(jsonData["BuildLevel"].ToString(), out m_RecData.BuildLevel);
            int.TryParse(jsonData["BlockId"].ToString(), out m_RecData.BlockId);
            int.TryParse(jsonData["BlockType"].ToString(), out m_RecData.BlockType);
            int.TryParse(jsonData["TakeOverPrice"].ToString(), out m_RecData.TakeoverPrice);

            // The Costs array only sets the array sizes and the levels. With three entries,
            // CostLevel comes from each entry's Level, and CostValue is GetCost(0), GetCost(1) and
            // GetCost(2) from m_Block, which must already be set here.
            if (jsonData.ContainsKey("Costs"))
            {
                IList costs = (IList)jsonData["Costs"];
                m_RecData.CostLevel = new int[costs.Count];
                m_RecData.CostValue = new int[costs.Count];
                for (int i = 0; i < costs.Count; i++)
                {
                    IDictionary<string, JToken> data = (IDictionary<string, JToken>)costs[i];
                    m_RecData.CostLevel[i] = Convert.ToInt32(data["Level"]);
                    m_RecData.CostValue[i] = m_Block.GetCost(i);
                }
            }

            // Works like Costs: the levels come from JSON and the values from m_Block.GetToll(i).
            if (jsonData.ContainsKey("Toll"))
            {
                IList toll = (IList)jsonData["Toll"];
                m_RecData.TollLevel = new int[toll.Count];
                m_RecData.TollValue = new int[toll.Count];
                for (int i = 0; i < toll.Count; i++)
                {
                    IDictionary<string, JToken> data = (IDictionary<string, JToken>)toll[i];
                    m_RecData.TollLevel[i] = Convert.ToInt32(data["Level"]);
                    m_RecData.TollValue[i] = m_Block.GetToll(i);
                }
            }

            // Move, Current and Order are each optional. Without Order, TransportOrder stays null,
            // and without Current, TransportCurrent stays 0.
            if (jsonData.ContainsKey("Move"))
            {
                IDictionary<string, JToken> move = (IDictionary<string, JToken>)jsonData["Move"];
                if (move != null)
                {
                    if (move.ContainsKey("Current"))
                    {
                        m_RecData.TransportCurrent = Convert.ToInt32(move["Current"]);
                    }

                    if (move.ContainsKey("Order"))
                    {
                        IList orders = (IList)move["Order"];
                        m_RecData.TransportOrder = new int[orders.Count];
                        for (int i = 0; i < m_RecData.TransportOrder.Length; i++)
                        {
                            m_RecData.TransportOrder[i] = Convert.ToInt32(orders[i]);
                        }
                    }
                }
            }

            // 이벤트 칸일 경우
            m_RecData.EventType = -1;
            // If Events or EventType is missing, EventType stays -1 and ShowBlockInfo uses normal
            // BlockType routing. EventId keeps its default of 0.
            if (jsonData.ContainsKey("Events"))
            {
                IDictionary<string, JToken> events = (IDictionary<string, JToken>)jsonData["Events"];
                if (events != null)
                {
                    if (events.ContainsKey("EventType"))
                    {
                        m_RecData.EventType = Convert.ToInt32(events["EventType"]);
                    }
                    if (events.ContainsKey("EventId"))
                    {
                        m_RecData.EventId = Convert.ToInt32(events["EventId"]);
                    }
                }
            }

            ShowBlockInfo();
        }

        /// <summary>
        /// The entry point from a board block. The panel list must be built before any Show method,
        /// because ShowUI does nothing while the list is empty.
        /// </summary>
        public void Init(CBlock block)
        {
            // Logs the block only in the editor.
            if (Application.isEditor == true)
            {
                Debug.LogWarningFormat("<color=blue>{0}</color>", block);
            }

            AllowBackKey = true;
            m_Block = block;

            // Recreated on every call, so calling Init again does not add duplicate entries.
            uiRootObjList = new List<RootObj>();
            uiRootObjList.Add(new RootObj(BLOCK_UI_KIND.BLESS, m_Bless));
            uiRootObjList.Add(new RootObj(BLOCK_UI_KIND.START, m_Start));
            uiRootObjList.Add(new RootObj(BLOCK_UI_KIND.GOLDENKEY, m_GoldKey));
            uiRootObjList.Add(new RootObj(BLOCK_UI_KIND.NORMAL, m_Normal));
            uiRootObjList.Add(new RootObj(BLOCK_UI_KIND.TRANSPORT, m_Transport));
            uiRootObjList.Add(new RootObj(BLOCK_UI_KIND.TOUR, m_Tour));
            uiRootObjList.Add(new RootObj(BLOCK_UI_KIND.STORY, storyBlock));
            // The sub-view fields and heroStatue must be assigned, because their GameObjects are
            // read here.
            uiRootObjList.Add(new RootObj(BLOCK_UI_KIND.GOLDMONKEY, goldMonkeyBlockInfo.gameObject));
            uiRootObjList.Add(new RootObj(BLOCK_UI_KIND.ANGELDEVIL, angelDevilBlockInfo.gameObject));
            uiRootObjList.Add(new RootObj(BLOCK_UI_KIND.HeroStatue, heroStatue.gameObject));

            // Base types 102 and 101 bypass m_RecData and ShowBlockInfo entirely; the sub-view's
            // Set fills the content. The default case cannot be reached, because of this
            // condition.
            if (m_Block.GetBaseInfo().Type == 102 || m_Block.GetBaseInfo().Type == 101)
            {
                switch (m_Block.GetBaseInfo().Type)
                {
                    case 102:
                        ShowUI(BLOCK_UI_KIND.GOLDMONKEY);
                        goldMonkeyBlockInfo.Set(block);
                        break;
                    case 101:
                        ShowUI(BLOCK_UI_KIND.ANGELDEVIL);
                        angelDevilBlockInfo.Set(block);
                        break;
                    default:
                        break;
                }
            }
            else
            {
                // UI가 뜨기 전에 이미 활성화 되있으면, 비활성화 시킨다.
                for (int i = 0; i < uiRootObjList.Count; i++)
                {
                    // Panels left active from an earlier use of the pooled popup are turned off.
                    // The Show method chosen afterwards turns exactly one back on through ShowUI.
                    if (uiRootObjList[i].rootObj.activeSelf == true)
                    {
                        uiRootObjList[i].rootObj.SetActive(false);
                    }
                }

                // When CapitalType is not 1, a LEVEL4 block is shown as LEVEL3. This writes
                // CurBuildLevel on the block before display, so the takeover sums in ShowNormal
                // and ShowTour count up to LEVEL3.
                if (AppMGR.Instance.SettingInfo.CapitalType != 1 && m_Block.CurBuildLevel == CBlock.eBuildLevel.LEVEL4)
                    m_Block.CurBuildLevel = CBlock.eBuildLevel.LEVEL3;

                // The panels show the block's own record rather than a parsed copy.
                m_RecData = block.m_BlockInfoData;
                ShowBlockInfo();
            }
        }

        /// <summary>
        /// Closes the popup only while a current player exists and is the user's player. Otherwise
        /// the popup stays open.
        /// </summary>
        public override void HideContents()
        {
            CNetPlayer player = GameController.Instance.CurrentPlayer;
            if (player != null && player.IsUserPlayer == true)
            {
                InGamePoolManager.Recycle(this.gameObject, 0.0f);
            }
        }

        void ShowBlockInfo()
        {
            // The flag sprite comes from the resource table row for the block's base Idx.
            m_FlagName = TableMGR.Instance.GetResBlockByIdx(m_Block.GetBaseInfo().Idx).FlagName;
            // Only flag names containing this marker get a language suffix. English gets "_en",
            // Korean keeps the name unchanged, Thai gets "_th", and any other language falls back
            // to "_en".
            if (m_FlagName.Contains("Flag_BlueMarble"))
            {
                switch (AppSettings.Instance.CurrentLanguage)
                {
                    case AppSettings.eSupportLanguage.en:
                        m_FlagName += "_en";
                        break;
                    case AppSettings.eSupportLanguage.kr:
                        break;
                    case AppSettings.eSupportLanguage.th:
                        m_FlagName += "_th";
                        break;
                    default:
                        m_FlagName += "_en";
                        break;
                }
            }

            // A positive EventType wins over BlockType. From the event panel, OnClickBlessToNormal
            // can still reach the block's own panel.
            if (m_RecData.EventType > 0)
            {
                ShowBless();
                return;
            }

            // Any BlockType not listed here changes no panel and no text.
            switch (m_RecData.BlockType)
            {
                case 1:
                    ShowNormal();
                    break;
                case 2:
                    ShowTransport();
                    break;
                case 3:
                    ShowTour();
                    break;
                case 4:
                    ShowGoldKey();
                    break;
                case 5:
                // Types 5, 6, 7, 8, 18 and 28 share the start panel. ShowStart sets an icon and
                // info text only for 5, 6, 7, 8 and 28, so type 18 keeps whatever icon and info
                // the panel already had.
                case 6:
                case 7:
                case 8:
                case 18:
                case 28:
                    ShowStart();
                    break;
                // Story types, which are resolved to event rows through TempBlockTypeConvert.
                case 10:
                case 12:
                case 13:
                case 14:
                case 15:
                case 16:
                case 17:
                case 27:
                    ShowStory();
                    break;
                case 103:
                    ShowHeroStatue();
                    break;
                default:
                    break;
            }


        }

        /// <summary>
        /// Fills the event panel. The title, block name and flag are always set; the hero name,
        /// info text and icons depend on the event type.
        /// </summary>
        void ShowBless()
        {
            ShowUI(BLOCK_UI_KIND.BLESS);

            m_BlessChangeTitle.text = StrMGR.Instance.GetString(Category.INGAMEUI, 6);
            m_BlessName.text = m_Block.Name;
            m_BlessFlag.spriteName = m_FlagName;

            switch (m_RecData.EventType)
            {
                case 1:
                case 2:
                case 3:
                case 4:
                // Table-driven events use the event icon and hide the hero icon. If a table row is
                // missing, its part keeps the earlier text or texture.
                case 10:
                    {
                        m_BlockEventIcon.gameObject.SetActive(true);
                        m_BlessHeroIcon.gameObject.SetActive(false);

                        CBlockEventInfo de = TableMGR.Instance.GetBlockEventInfoByIdx(m_RecData.EventId);
                        if (de != null)
                        {
                            m_BlessHeroName.text = StrMGR.Instance.GetString(de.EventStrIdx);
                            // The format uses Aparam[0] to Aparam[2], so the event row needs at
                            // least three parameters.
                            m_BlessHeroInfo.text = string.Format(StrMGR.Instance.GetString(de.EventDeStrIdx), de.Aparam[0], de.Aparam[1], de.Aparam[2]);
                        }

                        CResBlockEventInfo res = TableMGR.Instance.GetResBlockEventByIdx(m_RecData.EventId);
                        if (res != null)
                        {
                            m_BlockEventIcon.mainTexture = ComUtils.AssetBundles.GetEventIcon<UnityEngine.Texture>(res.EventIcon);
                        }
                        break;
                    }
                // EventId is used both to find the character and to find its hero info.
                case 7:   //영웅카드 지급
                    {
                        m_BlockEventIcon.gameObject.SetActive(false);
                        m_BlessHeroIcon.gameObject.SetActive(true);

                        CCharInfo charIdx = TableMGR.Instance.GetCharInfoByHeroIdx(m_RecData.EventId);
                        CCharHeroInfo info = TableMGR.Instance.GetCharHeroInfoByIdx(m_RecData.EventId, true);
                        if (charIdx != null)
                        {

                            CResCharHeroInfo res = TableMGR.Instance.GetResCharHeroByIdx(charIdx.ResIdx);
                            if (res != null)
                            {
                                m_BlessHeroIcon.mainTexture = ComUtils.AssetBundles.GetHeroIcon<UnityEngine.Texture>("character_" + res.ImagePrefab);
                            }

                            m_BlessHeroName.text = StrMGR.Instance.GetString(charIdx.CharNameStrIdx);
                            // A first skill index above -1 shows the condition text, then the
                            // action text after an NGUI colour tag. Otherwise a red fallback
                            // string from OUTGAMEUI2 176 is shown.
                            if (info.Skill[0] > -1)
                            {
                                CCharHeroSkillInfo skill = TableMGR.Instance.GetCharHeroSkillInfoBySkillIdx(info.Skill[0]);
                                if (skill != null)
                                {
                                    m_BlessHeroInfo.text = StrMGR.Instance.GetString(skill.ConditionStrIdx) + "\n[Ffc82cff]" + string.Format(StrMGR.Instance.GetString(skill.ActionStrIdx), skill.Aparam[0], skill.Aparam[1], skill.Aparam[2]);
                                }
                            }
                            else
                            {
                                m_BlessHeroInfo.text = string.Format("[FF0000FF]{0}[-]", StrMGR.Instance.GetString(Category.OUTGAMEUI2, 176));
                            }
                        }
                        break;
                    }
            }
            // Block type 12 overrides the event texts and icon with the row from
            // TempBlockTypeConvert(12), which is 2208, whatever EventType chose above. Its text is
            // formatted with the whole Aparam array.
            if (m_RecData.BlockType == 12)
            {
                m_BlockEventIcon.gameObject.SetActive(true);
                m_BlessHeroIcon.gameObject.SetActive(false);

                int iEventIndex = TempBlockTypeConvert(m_RecData.BlockType);
                CBlockEventInfo de = TableMGR.Instance.GetBlockEventInfoByIdx(iEventIndex);
                if (de != null)
                {
                    m_BlessHeroName.text = StrMGR.Instance.GetString(de.EventStrIdx);
                    m_BlessHeroInfo.text = ComUtils.StringFormat(StrMGR.Instance.GetString(de.EventDeStrIdx), de.Aparam);
                }
                CResBlockEventInfo res = TableMGR.Instance.GetResBlockEventByIdx(iEventIndex);
                if (res != null)
                {
                    m_BlockEventIcon.mainTexture = ComUtils.AssetBundles.GetEventIcon<UnityEngine.Texture2D>(res.EventIcon);
                }
            }
        }

        /// <summary>
        /// Returns from the event view to the block's own panel. Only block types 1 to 8 are
        /// handled, so other types stay on the event panel.
        /// </summary>
        public void OnClickBlessToNormal()
        {
            switch (m_RecData.BlockType)
            {
                case 1:
                    ShowNormal();
                    break;
                case 2:
                    ShowTransport();
                    break;
                case 3:
                    ShowTour();
                    break;
                case 4:
                    ShowGoldKey();
                    break;
                case 5:
                case 6:
                case 7:
                case 8:
                    ShowStart();
                    break;
            }
        }

        void ShowStart()
        {
            ShowUI(BLOCK_UI_KIND.START);

            // Cleared first so that a name left over from an earlier use shows only for types 6
            // and 8.
            if (NameLabel != null)
            {
                NameLabel.text = string.Empty;
            }

            switch (m_RecData.BlockType)
            {
                case 5:
                    m_StartIcon.spriteName = "icon_start";
                    m_StartIcon.MakePixelPerfect();
                    // The start block text inserts StartPoint_GetMoney into INGAMEUI string 25.
                    m_StartInfo.text = string.Format(StrMGR.Instance.GetString(Category.INGAMEUI, 25), AppMGR.Instance.SettingInfo.StartPoint_GetMoney.ToString());
                    break;
                case 6:
                    m_StartIcon.spriteName = "icon_welfarefundreceive";
                    m_StartIcon.MakePixelPerfect();
                    m_StartInfo.text = StrMGR.Instance.GetString(Category.INGAMEUI, 29);

                    if (NameLabel != null)
                    {
                        NameLabel.text = m_Block.Name;
                    }
                    break;
                case 7:
                    m_StartIcon.spriteName = "icon_island";
                    m_StartIcon.MakePixelPerfect();
                    m_StartInfo.text = string.Format(StrMGR.Instance.GetString(Category.INGAMEUI, 27), AppMGR.Instance.SettingInfo.Island_Turns.ToString());
                    break;
                case 8:
                    m_StartIcon.spriteName = "icon_spacetravel";
                    m_StartIcon.MakePixelPerfect();
                    m_StartInfo.text = string.Format(StrMGR.Instance.GetString(Category.INGAMEUI, 30), AppMGR.Instance.SettingInfo.SpaceTrip_Cost.ToString());
                    if (NameLabel != null)
                    {
                        NameLabel.text = m_Block.Name;
                    }
                    break;
                case 28:
                    // Type 28 reuses INGAMEUI string 30 and SpaceTrip_Cost, just as type 8 does,
                    // but sets no NameLabel.
                    m_StartIcon.spriteName = "icon_worldtravel";
                    m_StartIcon.MakePixelPerfect();
                    m_StartInfo.text = string.Format(StrMGR.Instance.GetString(Category.INGAMEUI, 30), AppMGR.Instance.SettingInfo.SpaceTrip_Cost.ToString());
                    break;
            }
            m_StartName.text = m_Block.Name;
            m_StartChangeTitle.text = StrMGR.Instance.GetString(Category.INGAMEUI, 21);

            // The button that switches to the event view appears only when the block has an event
            // id above 0.
            if (m_RecData.EventId > 0)
            {
                m_StartChange.SetActive(true);
            }
            else
            {
                m_StartChange.SetActive(false);
            }
        }

        /// <summary>
        /// Switches from the start panel to the event panel using the stored record.
        /// </summary>
        public void OnClickStartToEvent()
        {
            ShowBless();
        }

        void ShowGoldKey()
        {
            ShowUI(BLOCK_UI_KIND.GOLDENKEY);
            m_GoldKeyName.text = StrMGR.Instance.GetString(Category.INGAMEUI, 19);
            m_GoldKeyInfo.text = StrMGR.Instance.GetString(Category.INGAMEUI, 20);
        }

        /// <summary>
        /// Fills the normal land panel. Besides m_Block, it needs TollLevel and TollValue to have
        /// at least one entry each.
        /// </summary>
        void ShowNormal()
        {
            ShowUI(BLOCK_UI_KIND.NORMAL);

            m_NormalName.text = m_Block.Name;
            m_NormalFlag.spriteName = m_FlagName;
            // The landmark icon shows only when the block's build info has LandmarkInfo.
            if(m_Block.BlockBuild.LandmarkInfo != null)
            {
                m_NormalLandMarkIcon.gameObject.SetActive(true);
                m_NormalLandMarkIcon.mainTexture = ComUtils.AssetBundles.GetLandmarkIcon<UnityEngine.Texture>(m_Block.BlockBuild.LandmarkInfo.ResOwnerCard);
            }
            else
            {
                m_NormalLandMarkIcon.gameObject.SetActive(false);
            }
             
            m_NormalLandMarkIcon.MakePixelPerfect();
            m_NormalTakeOverTitle.text = StrMGR.Instance.GetString(Category.INGAMEUI, 3);
            // The takeover price is recalculated only for an owned block with TakeoverType 0 or
            // higher; otherwise the record's price is shown. The sum covers GetCost(i) for each
            // level below CurBuildLevel, and TakeoverType 1 doubles it. For example, with costs
            // 100 and 200 summed and type 1, the price is 600.
            if (m_Block.Owner != null)
            {
                if (AppMGR.Instance.SettingInfo.TakeoverType > -1)
                {
                    m_RecData.TakeoverPrice = 0;

                    for (int i = 0; i < (int)m_Block.CurBuildLevel; i++)
                    {
                        m_RecData.TakeoverPrice += m_Block.GetCost(i);
                    }

                    switch (AppMGR.Instance.SettingInfo.TakeoverType)
                    {
                        case 0:
                            break;
                        case 1:
                            m_RecData.TakeoverPrice = m_RecData.TakeoverPrice * 2;
                            break;
                        case 2:
                            break;
                        case 3:
                            break;
                    }
                }
            }
            m_NormalTakeOverPrice.text = GuiMGR.Instance.numberToStr(m_RecData.TakeoverPrice, false);

            // The toll title adds a red "x" and the first toll level, using NGUI colour markup.
            m_NormalTollTitle.text = StrMGR.Instance.GetString(Category.INGAMEUI, 4) + " [ff0000]x" + m_RecData.TollLevel[0] +"[-]";
            m_NormalTollPrice.text = GuiMGR.Instance.numberToStr(m_RecData.TollValue[0], false);

            m_NormalChangeBless.text = StrMGR.Instance.GetString(Category.INGAMEUI, 8);
            m_NormalChangeTitle.text = StrMGR.Instance.GetString(Category.INGAMEUI, 5);

            #region // 통행세 부스트 표시
            // A positive boost gets a blue outline and a negative one a red outline. For example,
            // 20 shows "20%" in blue and -10 shows "-10%" in red.
            if (m_RecData.TollPercent != 0)
            {                 
                TollPercentIcon.spriteName = ComUtils.GetPrefName_TollPercentIcon(m_RecData.TollPercent);
                TollPercentTxt.text = m_RecData.TollPercent.ToString() + "%";
                TollPercentTxt.effectColor = m_RecData.TollPercent > 0 ? new Color32(8, 103, 200, 255) : new Color32(171, 2, 33, 255);
                TollPercentIcon.gameObject.SetActive(true);
            }
            else {
                TollPercentIcon.gameObject.SetActive(false);
            }
            #endregion

            if (m_RecData.EventId > 0)
            {
                m_NormalToBless.SetActive(true);
            }
            else
            {
                m_NormalToBless.SetActive(false);
            }

            // Each level entry is searched including inactive children. GetComponentsInChildren
            // also returns the entry itself, so the name label can sit on the entry's root.
            for (int i = 0; i < m_NormalLevel.Count; i++)
            {
                UILabel name = null;
                UILabel price = null;

                var trs = m_NormalLevel[i].GetComponentsInChildren<Transform>(true);
                foreach (Transform t in trs)
                {
                    if (name == null && t.name.Equals(m_NormalLevel[i].name))
                    {
                        name = t.GetComponent<UILabel>();
                    }
                    else if (((price == null) && (t.name.Equals("Label(Price)"))))
                    {
                        price = t.GetComponent<UILabel>();
                    }
                    else
                    {
                        continue;
                    }
                }
                
                // The price comes from m_Block.GetCost(i), not from CostValue. Each entry must
                // contain a "Label(Price)" label.
                price.text = GuiMGR.Instance.numberToStr(m_Block.GetCost(i), false);

                // Entries beyond index 2 keep their prefab title.
                switch (i)
                {
                    case 0:
                        name.text = StrMGR.Instance.GetString(Category.INGAMEUI, 0);
                        break;
                    case 1:
                        name.text = StrMGR.Instance.GetString(Category.INGAMEUI, 1);
                        break;
                    case 2:
                        name.text = StrMGR.Instance.GetString(Category.INGAMEUI, 2);
                        break;
                }
            }
        }

        /// <summary>
        /// Switches from the normal panel to the event panel.
        /// </summary>
        public void OnClickNormalToBless()
        {
            ShowBless();
        }

        /// <summary>
        /// Fills transport slots from TransportOrder, which must be set when this runs.
        /// </summary>
        void ShowTransport()
        {
            ShowUI(BLOCK_UI_KIND.TRANSPORT);

            m_TransportTitle.text = StrMGR.Instance.GetString(Category.INGAMEUI, 14);
            m_TransportBuyTitle.text = StrMGR.Instance.GetString(Category.INGAMEUI, 18);
            for (int i = 0; i < m_TransportList.Count; i++)
            {
                // Slots inside the order are not activated here, so they keep their current active
                // state.
                if (i >= m_RecData.TransportOrder.Length)
                {
                    m_TransportList[i].SetActive(false);
                }
                else
                {
                    // ComUtils looks the parts up first. The loop below fills only those it did
                    // not find, and includes inactive children.
                    UISprite flag = ComUtils.GetComponentInChildren<UISprite>(m_TransportList[i], "Sprite", false);
                    UILabel title = ComUtils.GetComponentInChildren<UILabel>(m_TransportList[i], "Label(Name)", false);
                    UILabel info = ComUtils.GetComponentInChildren<UILabel>(m_TransportList[i], "Label(Info)", false);

                    var trs = m_TransportList[i].GetComponentsInChildren<Transform>(true);
                    foreach (Transform t in trs)
                    {
                        if (flag == null && t.name.Equals("Sprite"))
                        {
                            flag = t.GetComponent<UISprite>();
                        }
                        else if (title == null && t.name.Equals("Label(Name)"))
                        {
                            title = t.GetComponent<UILabel>();
                        }
                        else if (info == null && t.name.Equals("Label(Info)"))
                        {
                            info = t.GetComponent<UILabel>();
                        }
                        else
                        {
                            continue;
                        }
                    }

                    string flagName = string.Empty;
                    int titleIdx = -1;
                    int infoIdx = -1;
                    // Maps each transport id to a sprite, a BLOCK string for the title and an
                    // INGAMEUI string for the info. An unknown id leaves the slot's earlier sprite
                    // and texts, because of the guards below.
                    switch (m_RecData.TransportOrder[i])
                    {
                        case 22:
                            flagName = "icon_bus";
                            titleIdx = 24;
                            infoIdx = 15;
                            break;
                        case 23:
                            flagName = "icon_queen_elizabeth";
                            titleIdx = 25;
                            infoIdx = 17;
                            break;
                        case 24:
                            flagName = "icon_concorde";
                            titleIdx = 26;
                            infoIdx = 16;
                            break;
                        case 1140:
                            flagName = "icon_pinta";
                            titleIdx = 75;
                            infoIdx = 17;
                            break;
                        case 1141:
                            flagName = "icon_santamaria";
                            titleIdx = 76;
                            infoIdx = 16;
                            break;
                    }

                    if (string.IsNullOrEmpty(flagName) == false) flag.spriteName = flagName;
                    if (titleIdx != -1) title.text = StrMGR.Instance.GetString((int)Category.BLOCK, titleIdx);
                    if (infoIdx != -1) info.text = StrMGR.Instance.GetString((int)Category.INGAMEUI, infoIdx);


                    // The current transport is tinted cyan, with RGB 10, 202, 202 out of 255. No
                    // other slot has its colour reset here.
                    if (m_RecData.TransportCurrent == m_RecData.TransportOrder[i])
                    {
                        title.color = new Color(10f / 255f, 202f / 255f, 202f / 255f);
                        info.color = new Color(10f / 255f, 202f / 255f, 202f / 255f);
                    }
                }
            }
        }

        /// <summary>
        /// Fills the tour panel. It needs CostValue and TollValue, and CostValue must have at least
        /// as many entries as the current build level.
        /// </summary>
        void ShowTour()
        {
            ShowUI(BLOCK_UI_KIND.TOUR);

            m_TourName.text = m_Block.Name;
            m_TourFlag.spriteName = m_FlagName;
            m_TourTypetitle.text = StrMGR.Instance.GetString(Category.INGAMEUI, 113);

            int tollPercent = 1;
            for (int i = 0; i < m_TourLevel.Count; i++)
            {
                tollPercent *= 2;
                UILabel title = null;
                UILabel buff = null;
                UISprite icon = null;

                var trs = m_TourLevel[i].GetComponentsInChildren<Transform>(true);
                // Stops scanning once the title, buff and icon are all found.
                for (int t = 0; t < trs.Length; t++)
                {
                    if (title != null && buff != null && icon != null)
                    {
                        break;
                    }

                    Transform tr = trs[t];

                    if (title == null && tr.name.Equals("Label(LevelTitle)"))
                    {
                        title = tr.GetComponent<UILabel>();
                    }
                    else if (buff == null && tr.name.Equals("Label(Buff)"))
                    {
                        buff = tr.GetComponent<UILabel>();
                    }
                    else if (icon == null && tr.name.Equals("Sprite"))
                    {
                        icon = tr.GetComponent<UISprite>();
                    }
                    else
                    {
                        continue;
                    }
                }

                title.text = string.Format(StrMGR.Instance.GetString(Category.INGAMEUI, 11), (i + 1));

                // The icon is the owner card for this building style, base type and level i + 1.
                // If the row is missing, the sprite is left unchanged.
                CResBuildInfo resOwner = TableMGR.Instance.GetResBuild(AppMGR.Instance.SettingInfo.BuildingStyle, m_Block.GetBaseInfo().Type, i + 1);
                if (resOwner != null)
                {
                    icon.spriteName = resOwner.ResOwnerCard;
                }

                // Highlights the entry for the record's BuildLevel. For example, BuildLevel 2
                // tints the second entry, where i is 1.
                if (i + 1 == m_RecData.BuildLevel)
                {
                    title.color = new Color(10f / 255f, 202f / 255f, 202f / 255f);
                    buff.color = new Color(10f / 255f, 202f / 255f, 202f / 255f);
                }
            }

            m_TourBuyTitle.text = StrMGR.Instance.GetString(Category.INGAMEUI, 12);
            m_TourBuyPrice.text = GuiMGR.Instance.numberToStr(m_RecData.CostValue[0], false);

            m_TourTakeOverTitle.text = StrMGR.Instance.GetString(Category.INGAMEUI, 3);
            // Uses the same takeover rule as ShowNormal, but sums the record's CostValue instead
            // of calling GetCost.
            if (m_Block.Owner != null)
            {
                if (AppMGR.Instance.SettingInfo.TakeoverType > -1)
                {
                    m_RecData.TakeoverPrice = 0;

                    for (int i = 0; i < (int)m_Block.CurBuildLevel; i++)
                    {
                        m_RecData.TakeoverPrice += m_RecData.CostValue[i];
                    }

                    switch (AppMGR.Instance.SettingInfo.TakeoverType)
                    {
                        case 0:
                            break;
                        case 1:
                            m_RecData.TakeoverPrice = m_RecData.TakeoverPrice * 2;
                            break;
                        case 2:
                            break;
                        case 3:
                            break;
                    }
                }
            }
            m_TourTakeOverPrice.text = GuiMGR.Instance.numberToStr(m_RecData.TakeoverPrice, false);

            m_TourTollTitle.text = StrMGR.Instance.GetString(Category.INGAMEUI, 13);
            m_TourTollPrice.text = GuiMGR.Instance.numberToStr(m_RecData.TollValue[0], false);
        }

        /// <summary>
        /// A story block's texts and icon come from the event index mapped from BlockType. Both
        /// table rows must exist for that index.
        /// </summary>
        void ShowStory()
        {
            ShowUI(BLOCK_UI_KIND.STORY);

            int iEventIndex = TempBlockTypeConvert(m_RecData.BlockType);
            CBlockEventInfo de = TableMGR.Instance.GetBlockEventInfoByIdx(iEventIndex);
            CResBlockEventInfo res = TableMGR.Instance.GetResBlockEventByIdx(iEventIndex);

            storyName.text = StrMGR.Instance.GetString(de.EventStrIdx);
            storyInfo.text = ComUtils.StringFormat(StrMGR.Instance.GetString(de.EventDeStrIdx), de.Aparam);
            storyIcon.mainTexture = ComUtils.AssetBundles.GetEventIcon<UnityEngine.Texture>(res.EventIcon);
        }

        /// <summary>
        /// Only switches to the statue panel; its content is whatever the prefab holds.
        /// </summary>
        void ShowHeroStatue()
        {
            ShowUI(BLOCK_UI_KIND.HeroStatue);
        }

        /// <summary>
        /// Leaves exactly one listed panel active. For example, TOUR turns m_Tour on and every
        /// other root off.
        /// </summary>
        void ShowUI(BLOCK_UI_KIND kind)
        {
            if (uiRootObjList == null || uiRootObjList.Count == 0)
            {
                return;
            }

            for (int i = 0; i < uiRootObjList.Count; i++)
            {
                uiRootObjList[i].rootObj.SetActive(uiRootObjList[i].blockKind == kind);
            }
        }

        /// <summary>
        /// The back key closes the popup the same way the close button does.
        /// </summary>
        protected override void BackButton()
        {
            OnClickClose();
        }

        /// <summary>
        /// Maps story block types to fixed block event indices and returns -1 for any other type.
        /// For example, 15 gives 2204 and 12 gives 2208.
        /// </summary>
        int TempBlockTypeConvert(int blockType)
        {
            int iIndex = -1;

            // 사랑의 물약 
            switch (blockType)
            {
                case 14:
                case 15:
                case 16:
                case 17:
                    iIndex = 2204;
                    break;

                // 스팀독감 
                case 10:
                    iIndex = 2206;
                    break;

                // 러시안 마피아
                case 13:
                    iIndex = 2205;
                    break;

                // 트로피칼 타이푼 
                case 27:
                    iIndex = 2207;
                    break;

                // world : Trip Free Parking
                case 12:
                    iIndex = 2208;
                    break;
            }
            return iIndex;
        }
    }

}
