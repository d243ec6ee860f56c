/*
 * Shows one player's profile panel in the lobby: the deck's character, oopart and hero slots,
 * costume, nation, season and arena rank, PvP record, and a friend or replay button.
 * CreateContents reads the Intent dictionary down one of two paths, a full deck inventory where a
 * toggle picks the deck or a single deck from a ranking entry, and then SetPlayerInfo fills the
 * shared parts. Deck drawing runs SetDeckInfo, then SetDeckOoparts, SetDeckHero and SetCostume,
 * and each slot's data object is then read by the press handlers to show a tooltip or an unlock
 * toast. The fields m_Friend, m_FriendInvite and m_FriendRequest drive the button's look in
 * SetFriendRequest and the request sent by OnClickInviteFriend. The web callbacks update those
 * flags, and DestroyContents hands them back to the opener.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using DG.Tweening;

namespace dalmeTra.BlueMarbleM.Client.UI
{
    /// <summary>
    /// 商圈 > PVPモード > あなたの情報
    /// </summary>
    public sealed class LobbyUI_PlayerDeckInfo : ViewController
    {
        #region Inner Classes
        /// <summary>
        /// Widgets for the deck's character, set in the Inspector since the class is serializable.
        /// SetDeckInfo fills the icon, grade sprites, level and name, and SetMineInfo hides the
        /// streak label.
        /// </summary>
        [Serializable]
        public class CharacterInfo
        {
            public UITexture CharacterIcon;
            public UISprite Grade;
            public UISprite GradeFrame;
            public UISprite GradeBg;
            public UILabel Level;

            public UILabel Name;

            public UILabel StreakLabel;
            
        }

        /// <summary>
        /// Widgets for one oopart slot. The list index is the UI slot index, and SetDeckOoparts
        /// matches index + 1 against each equipped Oopart.SlotIdx.
        /// </summary>
        [Serializable]
        public class OopartsInfo
        {
            public UISprite GradeBg;
            public UISprite GradeFrame;
            public UILabel LockLabel;
            public UISprite LockIcon;
            public UISprite PlusIcon;
            public UITexture OopartsIcon;
            public UISprite Grade;
            public UISprite Type;
            public UILabel Level;
            public UILabel RentalLabel;
            public GameObject OverObj;
            /// <summary>
            /// Rebuilt on every SetDeckOoparts call. m_SlotOpenType is -1 for a locked slot, 1 for
            /// an open empty slot and 0 for an equipped one, and m_OpartIdx is -1 unless an oopart
            /// is shown.
            /// </summary>
            public DataUI_Ooparts data;
            public GameObject OverLapObj;
        }

        /// <summary>
        /// Widgets for one hero skill slot. As with ooparts, index + 1 is the slot number matched
        /// against CharHero.SlotIdx.
        /// </summary>
        [Serializable]
        public class HeroInfo
        {
            public UILabel LockLabel;
            public UISprite LockIcon;
            public UISprite PlusIcon;
            public UITexture HeroIcon;
            public UISprite StarIcon;
            public UILabel HeroLevel;

            /// <summary>
            /// Rebuilt by SetDeckHero. OnPressHeroSkillItem shows a tooltip only when m_HeroIdx is
            /// positive, and otherwise uses m_SlotOpenType to decide on the unlock toast.
            /// </summary>
            public DataUI_HeroSkill data;
        }
        
        /// <summary>
        /// Rank and arena widgets, all written in SetPlayerInfo from m_TotalRank, m_ArenaRank and
        /// the optional PvP info.
        /// </summary>
        [Serializable]
        public class RankInfo
        {
            public UILabel SeasonRank;
            public UILabel SeasonRanktxt;
            public GameObject ArenaUIObj;
            public UILabel ArenaGrade;
            public UILabel ArenaRank;
            public UILabel ArenaScore;
            public UITable SeasonTable;
        }

        [Serializable]
        public class DiceInfo
        {
            public UISprite DiceIcon;
            public UILabel DiceName;
            public UILabel DiceLevel;
        }

        /// <summary>
        /// Title and count labels for a match record. SetMineInfo fills the own-profile instance
        /// and SetFriendInfo the friend instance, and the two lay out their texts differently.
        /// </summary>
        [Serializable]
        public class MatchInfo
        {
            public UILabel MatchRecordTitle;
            public UILabel MatchRecordCount;

            public UILabel BankruptcyTitle;
            public UILabel BankruptcyCount;

            public UILabel MonopolyTitle;
            public UILabel MonopolyCount;

            public UILabel ByDecisionTitle;
            public UILabel ByDecisionCount;

            public UILabel WinRateTitle;
            public UILabel WinRateCount;

            public UILabel WinStreakTitle;
            public UILabel WinStreakCount;

            //追加
            public UILabel TopScoreTitle;
            public UILabel TopScoreCount;
        }
        #endregion

        #region Fields
        /// <summary>
        /// Set in SetPlayerInfo from the ranking entry when one is held, and otherwise from
        /// m_UserInfo.
        /// </summary>
        public UILabel NickName;
        public CharacterInfo m_CharacterInfo;
        public RankInfo m_ArenaInfo;
        public UIDiceDisplayInfo m_DiceInfo;
        /// <summary>
        /// When AppSettings.HideSlotSS is on, SetDeckInfo indexes entry 3, so the list then needs
        /// at least four entries. The table's OopartsSlot array must be at least as long as this
        /// list, because SetDeckOoparts indexes it per entry.
        /// </summary>
        public List<OopartsInfo> m_OopartsInfo = new List<OopartsInfo>();
        /// <summary>
        /// SetDeckInfo indexes entry 2 under HideSlotSS, and the table's HeroSlot array must cover
        /// every entry of this list.
        /// </summary>
        public List<HeroInfo> m_HeroInfo = new List<HeroInfo>();
        public MatchInfo m_MyMatchInfo;
        public MatchInfo m_FriendMatchInfo;
        /// <summary>
        /// Turned on when the intent's PlayerInventory flag is true, together with sorting order on
        /// the root panel, and turned off otherwise.
        /// </summary>
        public GameObject BlockBG;

        /// <summary>
        /// On the inventory-intent path this is activated and m_FriendInfo is deactivated.
        /// </summary>
        public GameObject m_MyInfo;
        public GameObject m_FriendInfo;

        /// <summary>
        /// Shared by all hero slots: filled and positioned on press and hidden on release.
        /// </summary>
        public ItemUI_HeroSkillDetail m_SkillTooltip;
        /// <summary>
        /// Shared by all oopart slots. OnReleaseOopartsItem hides it and puts it back under this
        /// view's transform.
        /// </summary>
        public ItemUI_OopartsDetail m_OopartTooltip;

        /// <summary>
        /// Its depth minus 2 becomes the lobby top menu's depth in Start, OnResume and
        /// OnClickChangeNickName, which keeps the top menu two steps below this panel.
        /// </summary>
        public UIPanel m_RootPanel;

        /// <summary>
        /// Index into the sorted deck list. It is kept so that a later CreateContents with no
        /// intent redraws the same deck, and OnClickToggle updates it.
        /// </summary>
        private int m_ToggleIdx;


        //変更ボタン
        public GameObject m_ChangeNickNameObj;
        /// <summary>
        /// Played only on the user's own profile and only when the account's nickNamechange value
        /// is 0.
        /// </summary>
        public DOTweenAnimation m_ChangeNickNameTween;
        public DOTweenAnimation m_ChangeNickName;
        /// <summary>
        /// CompleteScale restarts this tween together with m_ChangeNickName.
        /// </summary>
        public DOTweenAnimation m_ChangeNickNameBGPunch;

        //フレンド
        public UISprite m_FriendBG;
        public UISprite m_FriendICON;
        public UILabel m_FriendLabel;

        /// <summary>
        /// Hidden by SetFriendRequest when m_Friend is 1 and the nickname change button is
        /// inactive, that is, on another player's profile.
        /// </summary>
        public GameObject m_MarbleFriendObj;

        /// <summary>
        /// One toggle per deck. Toggle i selects deck i of the sorted list that SetDeckInfo(int)
        /// builds. All of them are hidden on the ranking path, which has no deck list.
        /// </summary>
        public List<UIToggle> m_ToggleList = new List<UIToggle>();

        /// <summary>
        /// Set only on the inventory path, while m_RankInfo is set only on the ranking path.
        /// SetPlayerInfo, OnClickInviteFriend and FriendInviteListCallBack each use whichever of
        /// the two is non-null.
        /// </summary>
        private UserInfo m_UserInfo;
        private DeckInventory m_DeckInventory;
        /// <summary>
        /// Set only on the ranking path. When it is non-null, a CreateContents with no intent
        /// redraws this single deck instead of a toggle deck.
        /// </summary>
        private CUserDeck m_Deck;

        /// <summary>
        /// Read without a null check in SetPlayerInfo, so both intent paths must supply UserDice.
        /// </summary>
        private CUserDice m_UserDice;
        /// <summary>
        /// Optional on both paths. When it is null, the stage level, score and every match count
        /// fall back to empty or 0.
        /// </summary>
        private UserPvpInfo m_UserPvpInfo;

        private UserAIList m_RankInfo;

        /// <summary>
        /// -1 means no season rank. SetPlayerInfo then hides the number and shows a fallback
        /// string.
        /// </summary>
        private int m_TotalRank;
        /// <summary>
        /// -1 means no arena rank, and the label shows the same fallback string as the season rank.
        /// </summary>
        private int m_ArenaRank;

        /// <summary>
        /// When this is 1, the friend button becomes a replay button. CreateContents forces it to 1
        /// on the user's own profile.
        /// </summary>
        private int m_Friend;
        /// <summary>
        /// Only when this is 1 (and m_Friend is 0) does the button offer an invite or a deny. Any
        /// other value shows the reject-style icon and makes clicks do nothing.
        /// </summary>
        private int m_FriendInvite;
        /// <summary>
        /// When this is 1, the button offers a deny and a click calls FriendInviteDeny. The invite
        /// and deny callbacks flip it between 1 and 0.
        /// </summary>
        private int m_FriendRequest;

        /// <summary>
        /// Supplied only through the RankMenu intent key. The invite callback tells it
        /// SetDisplay(1) and the deny callback SetDisplay(0).
        /// </summary>
        private LobbyUI_PvpMenu m_ParentMenu;

        /// <summary>
        /// Written by SetPlayerInfo. The replay request and the replay view's TargetId read it, so
        /// SetPlayerInfo must have run before a replay click.
        /// </summary>
        private long userId;

        [Header("Costume")]
        public UITexture m_CostumeIcon;
        public UILabel m_CostumeNameLabel, m_CostumePRSkillLabel, m_CostumeStatLabel;

        /// <summary>
        /// Shown only while the costume icon is held down, through OnPressCostumeIcon and
        /// OnReleaseCostumeIcon.
        /// </summary>
        public GameObject m_CostumeInfoObj;
        /// <summary>
        /// SetCostume resizes it to fit whichever costume labels are shown.
        /// </summary>
        public UISprite m_CostumeBGSprite;


        //追加
        private GameObject m_IsChat;
        /// <summary>
        /// Used without a null check wherever m_IsChat is non-null, so the IsSimpleInfo key must
        /// come with the IsChat key.
        /// </summary>
        private GameObject SimpleInfogameObject;

        [SerializeField]
        private UISprite nationSprite;
        [SerializeField]
        private UILabel nationLabel;
        #endregion
        #region MonoBehaviour methods

        /// <summary>
        /// Runs once when the component starts and places the lobby top menu two depth steps below
        /// this view's root panel.
        /// </summary>
        private void Start()
        {
            LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(m_RootPanel.depth - 2);
        }


        /// <summary>
        /// Reapplies the top menu depth on return to this view, because another view may have
        /// changed it.
        /// </summary>
        public override void OnResume()
        {
            LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(m_RootPanel.depth - 2);
        }
        #endregion

        #region ViewController methods
        /// <summary>
        /// Hands the three friend flags back to the opener through IntentReturn, so invites or
        /// denials made here are visible to it. The returned keys are capitalized, unlike the
        /// lowercase keys read in CreateContents.
        /// </summary>
        public override void DestroyContents()
        {
            Dictionary<string, object> backData = new Dictionary<string, object>();
            backData.Add("FriendRequest", m_FriendRequest);
            backData.Add("FriendInvite", m_FriendInvite);
            backData.Add("Friend", m_Friend);
            IntentReturn = backData;
        }

        //表示
        public override void CreateContents()
        {
            // Builds the view. The back key is enabled first, and the web request handlers turn it
            // off while a call is pending. SetPlayerInfo runs at the end on every path, with or
            // without an intent.
            AllowBackKey = true;

            // The intent is read once and then set to null. A later CreateContents with no intent
            // redraws from the fields stored here.
            if (Intent != null)
            {
                if (Intent.ContainsKey("PlayerInventory"))
                {
                    // An unboxing cast, so the value must be a bool. When true, the root panel
                    // uses sorting order and the blocking background is shown.
                    bool statsFlag = (bool)Intent["PlayerInventory"];

                    m_MyInfo.SetActive(true);
                    m_FriendInfo.SetActive(false);

                    if (statsFlag)
                    {
                        m_RootPanel.useSortingOrder = true;
                        BlockBG.SetActive(true);
                    }
                    else
                    {
                        BlockBG.SetActive(false);
                    }

                    // Inventory path. UserInfo, UserDice, ResetToggleIdx, TotalRank, AranaRank
                    // (spelled so), friend, friendInvite and friendRequest are read with no key
                    // check, so all of them must be present and the int values must be boxed ints.
                    // When both UserInventory and RankInfo are present, this path wins.
                    if (Intent.ContainsKey("UserInventory"))
                    {
                        m_DeckInventory = Intent["UserInventory"] as DeckInventory;
                        m_UserInfo = Intent["UserInfo"] as UserInfo;

                        m_UserDice = Intent["UserDice"] as CUserDice;


                        // PvP info is optional here; without it, SetPlayerInfo and SetMineInfo
                        // show empty or zero values.
                        if (Intent.ContainsKey("UserPvpInfo"))
                        {
                            m_UserPvpInfo = Intent["UserPvpInfo"] as UserPvpInfo;
                        }
                        

                        // Must be a valid index into the sorted deck list, because SetDeckInfo
                        // indexes that list with it.
                        m_ToggleIdx = (int)Intent["ResetToggleIdx"];
                        m_TotalRank = (int)Intent["TotalRank"];
                        m_ArenaRank = (int)Intent["AranaRank"];

                        m_Friend = (int)Intent["friend"];
                        m_FriendInvite = (int)Intent["friendInvite"];
                        m_FriendRequest = (int)Intent["friendRequest"];

                        // Both chat-related objects are optional keys and only matter when a
                        // replay is opened.
                        if (Intent.ContainsKey("IsChat"))
                        {
                            m_IsChat = Intent["IsChat"] as GameObject;
                        }

                        if (Intent.ContainsKey("IsSimpleInfo"))
                        {
                            SimpleInfogameObject = Intent["IsSimpleInfo"] as GameObject;
                        }
                        

                        // Draws the deck only for the matching toggle and turns that toggle on,
                        // with every other toggle off. If the index is beyond the toggle count, no
                        // deck is drawn on this path and every toggle ends up off.
                        for (int i = 0; i < m_ToggleList.Count; i++)
                        {
                            if (i == m_ToggleIdx)
                            {
                                SetDeckInfo(m_ToggleIdx);
                                m_ToggleList[i].value = true;
                            }
                            else
                            {
                                m_ToggleList[i].value = false;
                            }
                        }

                        // Own profile: m_Friend becomes 1, so SetFriendRequest shows the replay
                        // button. The nickname change button is shown, and its tweens play only
                        // while nickNamechange is 0.
                        if (m_UserInfo.UserId == SingletonGO<UserAccount>.Instance.UserInfo.UserId)
                        {
                            m_Friend = 1;
                            
                            m_ChangeNickNameObj.SetActive(true);
                            m_ChangeNickName.gameObject.SetActive(true);

                            if (SingletonGO<UserAccount>.Instance.UserInfo.nickNamechange == 0)
                            {
                                m_ChangeNickNameTween.DOPlay();
                                m_ChangeNickName.DOPlayForward();
                            }
                        }
                        else
                        {
                            // Another player's profile: the nickname change button is hidden.
                            // SetFriendRequest and OnClickInviteFriend treat that inactive state
                            // as "not own profile".
                            m_ChangeNickNameObj.SetActive(false);
                            m_ChangeNickName.gameObject.SetActive(false);
                        }
                    }
                    else if (Intent.ContainsKey("RankInfo"))
                    {
                        // Ranking path: a single deck is given directly, so there is no deck list
                        // to toggle. UserDeck, RankInfo, UserDice and the rank and friend keys are
                        // read with no key check.
                        m_Deck = Intent["UserDeck"] as CUserDeck;
                        m_RankInfo = Intent["RankInfo"] as UserAIList;

                        m_UserDice = Intent["UserDice"] as CUserDice;

                        if (Intent.ContainsKey("UserPvpInfo"))
                        {
                            m_UserPvpInfo = Intent["UserPvpInfo"] as UserPvpInfo;
                        }

                        m_TotalRank = (int)Intent["TotalRank"];
                        m_ArenaRank = (int)Intent["AranaRank"];

                        m_Friend = (int)Intent["friend"];
                        m_FriendInvite = (int)Intent["friendInvite"];
                        m_FriendRequest = (int)Intent["friendRequest"];


                        // Only set when a PvP menu opened this view. Later friend actions report
                        // their result to it.
                        if (Intent.ContainsKey("RankMenu"))
                        {
                            m_ParentMenu = Intent["RankMenu"] as LobbyUI_PvpMenu;
                        }

                        m_ChangeNickNameObj.SetActive(false);
                        m_ChangeNickName.gameObject.SetActive(false);
                        // The deck toggles are hidden because the ranking path has no inventory
                        // list to switch between.
                        for (int i = 0; i < m_ToggleList.Count; i++)
                        {
                            m_ToggleList[i].gameObject.SetActive(false);
                        }
                        
                        SetDeckInfo(m_Deck);
                    }
                }

                // Clearing the intent makes the next CreateContents take the refresh branch below.
                Intent = null;
            }
            else
            {
                // Refresh without an intent. m_Deck is set only on the ranking path, so null means
                // the view came from an inventory and the stored toggle index picks the deck.
                if (m_Deck == null)
                {
                    SetDeckInfo(m_ToggleIdx);
                }
                else
                {
                    SetDeckInfo(m_Deck);
                }
                
            }

            //共通処理
            SetPlayerInfo();
        }

        /// <summary>
        /// Restarts the background punch tween and the nickname tween from the beginning.
        /// </summary>
        public void CompleteScale()
        {
            m_ChangeNickNameBGPunch.DORestart(false);
            m_ChangeNickName.DORestart(false);
        }


        //戻るボタンが押された時
        protected override void BackButton()
        {
            // OnClickInviteFriend turns AllowBackKey off while a request is in flight, and its
            // callback turns it back on. During that time the back key is ignored, so the view
            // cannot close before the callback runs.
            if (AllowBackKey == false)
            {
                return;
            }

            // Removes this view through the manager, which leads to DestroyContents returning the
            // friend flags.
            SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this, true);
        }
        #endregion

        #region View Parts methods
        /// <summary>
        /// Display Deck Inventory
        /// </summary>
        private void SetDeckInfo(int DeckNum)
        {
            // Builds a new list from the inventory slots, casting each slot to CUserDeck, and then
            // sorts it with the shared callback. The stored inventory keeps its own order, and
            // DeckNum indexes the sorted order that the toggles follow. A DeckNum outside the list
            // throws.
            List<CUserDeck> UserDeckList = m_DeckInventory.Slot.ConvertAll<CUserDeck>(
                delegate (CUserSlotBaseForCard item)
                {
                    return (CUserDeck)item;
                }
                );
            UserDeckList.Sort(ComUtils.UserDeckListSortCallBack);

            UserCharCard userCharCardInfo = UserDeckList[DeckNum].UserChar;

            // The character icon changes only when both the card row and its costume row are
            // found. Otherwise the icon keeps whatever texture it had before.
            CCharCardInfo charCardInfo = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(userCharCardInfo.CharIdx, true);
            if (charCardInfo != null)
            {
                CostumeDataInfo costumeInfo = SingletonGO<TableMGR>.Instance.CostumeData.FindFromCostumeIdx(userCharCardInfo.CostumeIdx);
                if (costumeInfo != null)
                {
                    // The icon name is looked up from the costume's resource index, its equip
                    // grade and equip type, and the card's grade.
                    string iconStr = SingletonGO<TableMGR>.Instance.ResCostumeData.FindCharIconStrFromResCostumeIdxnGrade(costumeInfo.CostumeResIdx, (Global.GradeIdx)costumeInfo.EquipGrade,
                        costumeInfo.EquipType, (Global.GradeIdx)charCardInfo.Grade);

                    m_CharacterInfo.CharacterIcon.mainTexture = ComUtils.AssetBundles.GetCharacterIcon(iconStr);
                }
            }

            // Each sprite name is a fixed prefix plus the lowercased grade name from
            // CharacterGradeConverter. For example, a converter result of "A" gives "grade_a",
            // "img_character_bg_grade_a" and "img_character_frame_grade_a".
            m_CharacterInfo.Grade.spriteName = "grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(charCardInfo.Grade).ToLower();
            m_CharacterInfo.GradeBg.spriteName = "img_character_bg_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(charCardInfo.Grade).ToLower();
            m_CharacterInfo.GradeFrame.spriteName = "img_character_frame_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(charCardInfo.Grade).ToLower();

            // Level text uses a localized format string, and the level is passed as its string
            // form.
            m_CharacterInfo.Level.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 50), userCharCardInfo.Level.ToString());
            
            // The name goes through a second table: the card's ResIdx leads to a CCharInfo, whose
            // name string index is then localized.
            CCharInfo charInfo = SingletonGO<TableMGR>.Instance.GetCharInfoByResIdx(charCardInfo.ResIdx);
            m_CharacterInfo.Name.text = SingletonGO<StrMGR>.Instance.GetString(charInfo.CharNameStrIdx);

            // Hides the fourth oopart slot and the parent object of the third hero icon. Nothing
            // in this class turns them back on, so they stay hidden for the life of the view.
            if (AppSettings.Instance.HideSlotSS)
            {
                m_OopartsInfo[3].GradeBg.gameObject.SetActive(false);
                m_HeroInfo[2].HeroIcon.transform.parent.gameObject.SetActive(false);
            }

            // The three slot fillers each look up the card again from CharIdx. SetDeckOoparts also
            // takes the costume index so that it can mark ooparts whose kind overlaps the
            // costume's skills.
            SetDeckOoparts(UserDeckList[DeckNum].UserOparts, userCharCardInfo.CharIdx, userCharCardInfo.Level, userCharCardInfo.CostumeIdx);
            SetDeckHero(UserDeckList[DeckNum].UserHeros, userCharCardInfo.CharIdx, userCharCardInfo.Level);
            SetCostume(userCharCardInfo.CostumeIdx, userCharCardInfo.ActLimitTime);
        }

        /// <summary>
        /// Display Deck Inventory
        /// </summary>
        private void SetDeckInfo(CUserDeck SoloDeck)
        {

            // Same steps as the int overload, but for a deck passed in directly, as on the ranking
            // path, with no list building or sorting.
            UserCharCard userCharCardInfo = SoloDeck.UserChar;

            CCharCardInfo charCardInfo = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(userCharCardInfo.CharIdx, true);
            if (charCardInfo != null)
            {
                CostumeDataInfo costumeInfo = SingletonGO<TableMGR>.Instance.CostumeData.FindFromCostumeIdx(userCharCardInfo.CostumeIdx);
                if (costumeInfo != null)
                {
                    string iconStr = SingletonGO<TableMGR>.Instance.ResCostumeData.FindCharIconStrFromResCostumeIdxnGrade(costumeInfo.CostumeResIdx, (Global.GradeIdx)costumeInfo.EquipGrade,
                        costumeInfo.EquipType, (Global.GradeIdx)charCardInfo.Grade);

                    m_CharacterInfo.CharacterIcon.mainTexture = ComUtils.AssetBundles.GetCharacterIcon(iconStr);
                }
            }

            m_CharacterInfo.Grade.spriteName = "grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(charCardInfo.Grade).ToLower();
            m_CharacterInfo.GradeBg.spriteName = "img_character_bg_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(charCardInfo.Grade).ToLower();
            m_CharacterInfo.GradeFrame.spriteName = "img_character_frame_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(charCardInfo.Grade).ToLower();

            m_CharacterInfo.Level.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 50), userCharCardInfo.Level.ToString());

            CCharInfo charInfo = SingletonGO<TableMGR>.Instance.GetCharInfoByResIdx(charCardInfo.ResIdx);
            m_CharacterInfo.Name.text = SingletonGO<StrMGR>.Instance.GetString(charInfo.CharNameStrIdx);

            if (AppSettings.Instance.HideSlotSS)
            {
                m_OopartsInfo[3].GradeBg.gameObject.SetActive(false);
                m_HeroInfo[2].HeroIcon.transform.parent.gameObject.SetActive(false);
            }

            SetDeckOoparts(SoloDeck.UserOparts, userCharCardInfo.CharIdx, userCharCardInfo.Level, userCharCardInfo.CostumeIdx);
            SetDeckHero(SoloDeck.UserHeros, userCharCardInfo.CharIdx, userCharCardInfo.Level);
            SetCostume(userCharCardInfo.CostumeIdx, userCharCardInfo.ActLimitTime);
        }

        /// <summary>
        /// Picks the displayed player from the inventory user, then the ranking entry, then the
        /// logged-in account. The chosen ID goes into userId for the replay request.
        /// </summary>
        private void SetPlayerInfo()
        {

            string Nation = string.Empty;
            if (m_UserInfo != null)
            {
                userId = m_UserInfo.UserId;
                Nation = m_UserInfo.Nation;
            }
            else if(m_RankInfo != null)
            {
                userId = m_RankInfo.UserId;
                Nation = m_RankInfo.Nation;
            }
            else
            {
                userId = SingletonGO<UserAccount>.Instance.UserInfo.UserId;
                Nation = SingletonGO<UserAccount>.Instance.UserInfo.Nation;
            }

            // When the nation has a row, its flag sprite and localized name are shown. An unknown
            // nation only clears the label, and the sprite keeps its previous name.
            CountryCodeData.CountryCodeInfo countryCodeInfo = SingletonGO<TableMGR>.Instance.CountryCodeData.FindFromNation(Nation);
            if (countryCodeInfo != null)
            {
                nationSprite.spriteName = countryCodeInfo.IconName;
                nationLabel.text = SingletonGO<StrMGR>.Instance.GetString(countryCodeInfo.StrIdx);
                
            }
            else
            {
                nationLabel.text = string.Empty;
            }

            // A missing or inactive flag sprite overrides the label with a fixed localized string,
            // whatever the lookup above found.
            if (nationSprite != null)
            {
                if (!nationSprite.gameObject.activeSelf)
                {
                    nationLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 358);
                }
            }
            else
            {
                nationLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 358);
            }


            // The ranking entry takes priority. m_UserInfo is used only when no ranking entry is
            // held.
            if (m_RankInfo == null)
            {
                NickName.text = m_UserInfo.NickName;
            }
            else
            {
                NickName.text = m_RankInfo.NickName;
            }


            // The chapter comes from the app's current PvP state, not from the displayed player.
            // The stage row is then found from that chapter and the player's ptBattle points.
            CPvpChaperInfo currentPvp = SingletonGO<TableMGR>.Instance.GetPvPChapterNameByID(SingletonGO<AppMGR>.Instance.PvpInfo.chapterId);

            // The PvP info is optional in the intent: without it no stage level and no score show.
            CPvpStageInfo StageInfo = m_UserPvpInfo != null ? SingletonGO<TableMGR>.Instance.GetPvpStageInfoByChapterId(currentPvp.ChapterID, m_UserPvpInfo.ptBattle) : null;
            // A level of 0 or less, including the case with no PvP info, hides the grade label
            // instead of showing a number.
            int StageLV = m_UserPvpInfo != null ? StageInfo.StageLV : 0;

            if (StageLV > 0)
            {
                m_ArenaInfo.ArenaGrade.text = StageLV.ToString();
                m_ArenaInfo.ArenaGrade.gameObject.SetActive(true);
            }
            else
            {
                m_ArenaInfo.ArenaGrade.gameObject.SetActive(false);
            }

            
            // The score is the raw ptBattle value, or an empty label when there is no PvP info.
            m_ArenaInfo.ArenaScore.text = m_UserPvpInfo != null ? m_UserPvpInfo.ptBattle.ToString() : string.Empty;

            // The -1 sentinel hides the number and moves the remaining text to x = 0 while keeping
            // its y, so it stands alone in the table.
            if (m_TotalRank != -1)
            {
                m_ArenaInfo.SeasonRank.text = m_TotalRank.ToString();
                m_ArenaInfo.SeasonRanktxt.text = SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 112);
                m_ArenaInfo.SeasonRank.gameObject.SetActive(true);
            }
            else
            {
                m_ArenaInfo.SeasonRanktxt.transform.localPosition = new Vector3(0.0f, m_ArenaInfo.SeasonRanktxt.transform.localPosition.y, 0.0f);
                m_ArenaInfo.SeasonRanktxt.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 28);
                m_ArenaInfo.SeasonRank.gameObject.SetActive(false);
            }
            // Repositioning is needed because the set of active children in the table may have
            // just changed.
            m_ArenaInfo.SeasonTable.Reposition();

            if (m_ArenaRank != -1)
            {
                // The rank number is followed directly by the same localized suffix string used
                // for the season rank text. A rank of 12 shows as "12" plus that suffix, with no
                // space.
                m_ArenaInfo.ArenaRank.text = string.Format("{0}{1}", m_ArenaRank, SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 112));
            }
            else
            {
                m_ArenaInfo.ArenaRank.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 28);
            }

            // m_UserDice must be set on every path, because it is dereferenced here with no check.
            int Dice_idx = m_UserDice.DiceIdx;

            CDiceInfo dicetable = SingletonGO<TableMGR>.Instance.GetDiceInfoByIndex(Dice_idx);

            // The dice display receives the table row, the user's dice level, the row's resource
            // index and the user's dice type.
            m_DiceInfo.Init(dicetable, m_UserDice.Level, dicetable.ResIdx, m_UserDice.Type);

            if (BlockBG.activeSelf)
            {
                SetMineInfo();
            }
            else
            {
                SetMineInfo();
            }

            // Runs after CreateContents has set the nickname button's active state, which
            // SetFriendRequest reads to tell the user's own profile from another player's.
            SetFriendRequest();
        }

        /// <summary>
        /// Fills the own-profile record. Every count defaults to 0, so the labels are still written
        /// when no PvP info exists.
        /// </summary>
        private void SetMineInfo()
        {
            m_MyMatchInfo.MatchRecordTitle.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 39);

            m_MyMatchInfo.WinRateTitle.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 479);
            m_MyMatchInfo.WinStreakTitle.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 612);


            int PvpCnt = 0;
            int WinCnt = 0;
            float WinRate = 0.0f;
           
            int Streak = 0;
            int Ruptcy = 0;
            int Monopoly = 0;
            int Decision = 0;

            if (m_UserPvpInfo != null)
            {
                PvpCnt = m_UserPvpInfo.pvpCnt;
                WinCnt = m_UserPvpInfo.winCnt;
                // Float division: pvpCnt = 0 gives NaN or infinity, which the check below replaces
                // with 0. For example, 7 wins in 20 games gives 35.
                WinRate = ((float)m_UserPvpInfo.winCnt / (float)m_UserPvpInfo.pvpCnt) * 100.0f;

                if (m_UserPvpInfo.pvpCnt == 0)
                {
                    WinRate = 0;
                }

                // Uses arcStreak, while SetFriendInfo uses the streak field.
                Streak = m_UserPvpInfo.arcStreak; 

                Ruptcy = m_UserPvpInfo.ruptcy;
                Monopoly = m_UserPvpInfo.monopoly;
                Decision = m_UserPvpInfo.decision;
            }

            // Losses are derived as pvpCnt - winCnt: 20 played and 7 won gives 7 and 13. Each part
            // goes through its own localized format, and the two are wrapped in separate NGUI
            // color tags.
            m_MyMatchInfo.MatchRecordCount.text = string.Format("[2665ACFF]{0}[-] [B00D10FF]{1}[-]", string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 125), WinCnt), string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 126), PvpCnt - WinCnt));
            // Rounded to one decimal: 2 of 3 wins gives 66.666… and shows as "66.7%".
            m_MyMatchInfo.WinRateCount.text = string.Format("{0}%", System.Math.Round(WinRate, 1));

            // The character's streak label stays hidden on this view. The streak appears in the
            // record's own label instead.
            m_CharacterInfo.StreakLabel.gameObject.SetActive(false);
            m_MyMatchInfo.WinStreakCount.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 115), Streak.ToString());

            

            // Without PvP info these counts show 0, as the record above does.
            m_MyMatchInfo.BankruptcyCount.text = string.Format("{0} :\n{1}", SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 476), string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 115), Ruptcy.ToString()));
            // Title and count share one label, written as the title, " :", a newline and the
            // formatted count.
            m_MyMatchInfo.MonopolyCount.text = string.Format("{0} :\n{1}", SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 477), string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 115), Monopoly.ToString()));
            m_MyMatchInfo.ByDecisionCount.text = string.Format("{0} :\n{1}", SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 478), string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 115), Decision.ToString()));

        }

        /// <summary>
        /// Fills the friend-style record, with separate title and count labels. Losses come
        /// directly from failCnt rather than from pvpCnt - winCnt.
        /// </summary>
        private void SetFriendInfo()
        {
            m_FriendMatchInfo.MatchRecordTitle.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 473);
            m_FriendMatchInfo.BankruptcyTitle.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 476);
            m_FriendMatchInfo.MonopolyTitle.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 477);
            m_FriendMatchInfo.ByDecisionTitle.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 478);
            m_FriendMatchInfo.WinRateTitle.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 479);
            m_FriendMatchInfo.WinStreakTitle.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 480);


            int WinCnt = 0;
            float WinRate = 0.0f;
            int Streak = 0;
            int FailCnt = 0;
            int Ruptcy = 0;
            int Monopoly = 0;
            int Decision = 0;

            if (m_UserPvpInfo != null)
            {
                WinCnt = m_UserPvpInfo.winCnt;
                // Same win-rate rule as SetMineInfo: the result is forced to 0 when no games were
                // played.
                WinRate = ((float)m_UserPvpInfo.winCnt / (float)m_UserPvpInfo.pvpCnt) * 100.0f;

                if (m_UserPvpInfo.pvpCnt == 0)
                {
                    WinRate = 0;
                }

                Streak = m_UserPvpInfo.streak;
                FailCnt = m_UserPvpInfo.failCnt;
                Ruptcy = m_UserPvpInfo.ruptcy;
                Monopoly = m_UserPvpInfo.monopoly;
                Decision = m_UserPvpInfo.decision;
            }

            // Wins and losses are two localized formats joined with no separator.
            m_FriendMatchInfo.MatchRecordCount.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 474), WinCnt) + string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 475), FailCnt);

            m_FriendMatchInfo.BankruptcyCount.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 115), Ruptcy.ToString());
            m_FriendMatchInfo.MonopolyCount.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 115), Monopoly.ToString());
            m_FriendMatchInfo.ByDecisionCount.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 115), Decision.ToString());
            m_FriendMatchInfo.WinRateCount.text = string.Format("{0}%", System.Math.Round(WinRate, 1));
            m_FriendMatchInfo.WinStreakCount.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 115), Streak.ToString());
        }


        /// <summary>
        /// Resets the icon and the default 137×104 button size first, then picks one of four looks.
        /// The looks are invite, deny when a request is pending, reject icon when inviting is not
        /// allowed, and replay for friends or the user's own profile.
        /// </summary>
        private void SetFriendRequest()
        {
            m_FriendICON.gameObject.SetActive(false);

            m_FriendBG.width = 137;
            m_FriendBG.height = 104;

            // An inactive nickname change button marks another player's profile, so the invite
            // options never appear on the user's own profile.
            if (m_Friend == 0 && m_ChangeNickNameObj.activeSelf == false)
            {
                if (m_FriendInvite == 1)
                {
                    // When no request is pending the button asks to invite. When a request is
                    // pending it shows the deny look with the cross icon above the text.
                    if (m_FriendRequest != 1)
                    {
                        m_FriendBG.spriteName = "btn_friend_ask";
                        m_FriendLabel.effectColor = new Color32(156, 66, 17, 255);
                        m_FriendLabel.transform.localPosition = Vector3.zero;
                        m_FriendLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 495);
                        m_FriendLabel.fontSize = 24;
                    }
                    else
                    {
                        m_FriendBG.spriteName = "btn_friend_rejection";
                        m_FriendLabel.effectColor = new Color32(122, 28, 34, 255);
                        m_FriendLabel.transform.localPosition = new Vector3(0.0f, -20.0f, 0.0f);
                        m_FriendLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 898);
                        m_FriendLabel.fontSize = 24;

                        m_FriendICON.transform.localPosition = new Vector3(0.0f, 14.0f, 0.0f);
                        m_FriendICON.spriteName = "img_x";
                        m_FriendICON.gameObject.SetActive(true);
                    }

                }
                else
                {
                    // Inviting is not allowed here: the button narrows to a square 104×104 sprite.
                    // Clicks then do nothing, because OnClickInviteFriend needs m_FriendInvite to
                    // be 1.
                    m_FriendBG.spriteName = "icon_request_reject";
                    m_FriendBG.width = 104;
                    m_FriendBG.height = 104;
                    
                    m_FriendLabel.effectColor = new Color32(163, 10, 58, 255);
                    m_FriendLabel.transform.localPosition = Vector3.zero;
                    m_FriendLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 897);
                }
            }
            else if (m_Friend == 1)
            {
                m_FriendBG.spriteName = "btn_replay";
                m_FriendLabel.effectColor = new Color32(0, 0, 0, 255);
                m_FriendLabel.transform.localPosition = Vector3.down * 30.0f;
                m_FriendLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 91);
                m_FriendLabel.fontSize = 19;

                m_FriendICON.spriteName = "img_replay_icon";
                m_FriendICON.transform.localPosition = new Vector3(0.0f, 16.0f, 0.0f);
                m_FriendICON.gameObject.SetActive(true);

                // On another player's profile who is already a friend, the marble friend object is
                // hidden as well.
                if (m_ChangeNickNameObj.activeSelf == false)
                {
                    m_MarbleFriendObj.SetActive(false);
                }
            }
        }

        /// <summary>
        /// The invite or deny is sent only while the marble friend list is under the system limit.
        /// The deny branch sits behind the same limit check. Input and the back key are blocked
        /// until the chosen callback turns them back on.
        /// </summary>
        public void OnClickInviteFriend()
        {
            if (m_Friend == 0 && m_FriendInvite == 1)
            {
                if (SingletonGO<UserAccount>.Instance.MarbleFriendList.Count < SingletonGO<TableMGR>.Instance.SystemInfoData.GetSocialMarbleFriendLimit.val)
                {
                    UICamera.ignoreAllEvents = true;
                    AllowBackKey = false;

                    // The target ID comes from the inventory user, or from the ranking entry when
                    // there is none.
                    long UserId = 0;
                    if (m_UserInfo == null)
                    {
                        UserId = m_RankInfo.UserId;
                    }
                    else
                    {
                        UserId = m_UserInfo.UserId;
                    }

                    // A pending request makes the click a deny, and otherwise it sends an invite.
                    // The callbacks then flip m_FriendRequest to match.
                    if (m_FriendRequest == 1)
                    {
                        WebRequest.FriendInviteDeny(UserId, FriendRejectCallBack);
                    }
                    else
                    {
                        WebRequest.FriendInvite(UserId, FriendInviteListCallBack);
                    }
                }
                else
                {
                    // At the limit, only a toast is shown. No request is sent and input stays
                    // enabled.
                    SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 496), 0, Global.ToastType.toast_default, 1.0f);
                }
            }
            else if (m_Friend == 1)
            {
                UICamera.ignoreAllEvents = true;
                AllowBackKey = false;
                // Uses the userId field that SetPlayerInfo set, not the local ID chosen in the
                // invite branch.
                WebRequest.BattleReplayInfo(userId, ReplayInfoCallBack);
            }
        }


        /// <summary>
        /// On success with a replay list, opens the replay view and passes it the list and the
        /// target ID. A failure or a null list opens nothing and shows no message. Input and the
        /// back key are turned back on in every case.
        /// </summary>
        private void ReplayInfoCallBack(WebResponse.ResponseData response)
        {
            if (response.Success == true)
            {
                WebResponseBattleReplayInfo ReplayInfo = WebResponseBattleReplayInfo.Create(response);

                if (ReplayInfo.UserReplays != null)
                {
                  
                    Dictionary<string, object> dic = new Dictionary<string, object>();

                    dic.Add("MatchHistoryList", ReplayInfo.UserReplays);
                    dic.Add("TargetId", userId);

                    SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(Global.AssetBundlePathes.Ui_Prefab_Lobby, @"panel(lobby_ui_replay)",
                        GameCommon.m_UiCenter, dic, ReplayCallBack, null, false);

                    // With a chat panel present, the chat panel, the simple info object and this
                    // view move to the "UI" layer with sorting order on. ReplayCallBack moves them
                    // back.
                    if (m_IsChat != null)
                    {
                        int layer = LayerMask.NameToLayer("UI");
                        m_IsChat.SetLayer(layer, true);
                        m_IsChat.GetComponent<UIPanel>().useSortingOrder = true;

                        SimpleInfogameObject.SetLayer(layer, true);
                        SimpleInfogameObject.GetComponent<UIPanel>().useSortingOrder = true;
                        LobbySceneController.Instance.m_LobbyUITopMenu.m_ChatContentPanel.useSortingOrder = true;
                        this.gameObject.SetLayer(layer, true);
                    }
                }
            }

            UICamera.ignoreAllEvents = false;
            AllowBackKey = true;
        }

        /// <summary>
        /// Runs when the replay view returns. It moves the same three objects to the "PopupUI"
        /// layer and turns their sorting order off, undoing the changes made in ReplayInfoCallBack.
        /// </summary>
        private void ReplayCallBack(Dictionary<string, object> dic)
        {
            if (m_IsChat != null)
            {
                int layer = LayerMask.NameToLayer("PopupUI");
                m_IsChat.SetLayer(layer, true);
                m_IsChat.GetComponent<UIPanel>().useSortingOrder = false;

                SimpleInfogameObject.SetLayer(layer, true);
                SimpleInfogameObject.GetComponent<UIPanel>().useSortingOrder = false;
                LobbySceneController.Instance.m_LobbyUITopMenu.m_ChatContentPanel.useSortingOrder = false;
                this.gameObject.SetLayer(layer, true);
            }
        }

        /// <summary>
        /// On success, marks the request as pending so the next click sends a deny, tells the
        /// parent menu, switches the button to the deny look and shows a toast with the target's
        /// nickname. Unlike SetFriendRequest, it leaves the font size and the icon's position as
        /// they were. On failure, the server's message is shown as a toast.
        /// </summary>
        private void FriendInviteListCallBack(WebResponse.ResponseData response)
        {
            if (response.Success == true)
            {
                if (m_ParentMenu != null)
                {
                    m_ParentMenu.SetDisplay(1);
                }

                m_FriendRequest = 1;

                m_FriendBG.spriteName = "btn_friend_rejection";
                m_FriendLabel.effectColor = new Color32(122, 28, 34, 255);
                m_FriendLabel.transform.localPosition = new Vector3(0.0f, -20.0f, 0.0f);
                m_FriendLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 898);

                m_FriendICON.spriteName = "img_x";
                m_FriendICON.gameObject.SetActive(true);

                string StringMsg = string.Empty;
                if (m_UserInfo == null)
                {
                    StringMsg = m_RankInfo.NickName;
                }
                else
                {
                    StringMsg = m_UserInfo.NickName;
                }
                SingletonGO<ViewControllerMGR>.Instance.ShowToast(string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 498), StringMsg), 0, Global.ToastType.toast_default, 1.0f);
            }
            else
            {
                SingletonGO<ViewControllerMGR>.Instance.ShowToast(response.ResponseMessage, 0, Global.ToastType.toast_default, 1.0f);
            }

            UICamera.ignoreAllEvents = false;
            AllowBackKey = true;
        }


        /// <summary>
        /// On success, clears the pending flag and restores the invite look, so the next click
        /// sends an invite again. A failed deny changes nothing and shows no message, and input is
        /// turned back on either way.
        /// </summary>
        private void FriendRejectCallBack(WebResponse.ResponseData response)
        {
            if (response.Success == true)
            {
                if (m_ParentMenu != null)
                {
                    m_ParentMenu.SetDisplay(0);
                }


                m_FriendRequest = 0;

                m_FriendBG.spriteName = "btn_friend_ask";
                m_FriendLabel.effectColor = new Color32(156, 66, 17, 255);
                m_FriendLabel.transform.localPosition = Vector3.zero;
                m_FriendLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 495);

                m_FriendICON.gameObject.SetActive(false);

            }

            UICamera.ignoreAllEvents = false;
            AllowBackKey = true;
        }

        //デッキにあるオーパーツを表示する
        private void SetDeckOoparts(Oopart[] charOopartList, int charCardIdx, int charCardLevel, int costumeIdx)
        {

            // When the card row or its slot row is missing, the whole method does nothing and the
            // oopart slots keep their previous state.
            CCharCardInfo charCardInfoByIdx = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(charCardIdx, true);
            if (charCardInfoByIdx != null)
            {
                //表示すべき状態をセットする
                CCharSlotInfo charSlotInfoByGrade = SingletonGO<TableMGR>.Instance.GetCharSlotInfoByGrade(charCardInfoByIdx.Grade);
                if (charSlotInfoByGrade != null)
                {
                    // For each UI slot, the character level the slot needs. -1 means the slot
                    // never opens at this grade.
                    int[] oopartsSlot = charSlotInfoByGrade.OopartsSlot;

                    //オーパーツのスロットループ
                    for (int oopartsIdx = 0; oopartsIdx < m_OopartsInfo.Count; ++oopartsIdx)
                    {
                        // Each slot starts from a blank data object and neutral sprites, with
                        // every optional marker hidden, before the equipped list is searched.
                        m_OopartsInfo[oopartsIdx].data = new DataUI_Ooparts();

                        m_OopartsInfo[oopartsIdx].GradeBg.spriteName = "img_item_bg";
                        m_OopartsInfo[oopartsIdx].GradeFrame.spriteName = "img_item_frame";

                        m_OopartsInfo[oopartsIdx].LockLabel.gameObject.SetActive(false);
                        m_OopartsInfo[oopartsIdx].RentalLabel.gameObject.SetActive(false);
                        m_OopartsInfo[oopartsIdx].OverObj.SetActive(false);
                        m_OopartsInfo[oopartsIdx].PlusIcon.gameObject.SetActive(false);
                        m_OopartsInfo[oopartsIdx].Type.gameObject.SetActive(false);

                        m_OopartsInfo[oopartsIdx].OopartsIcon.gameObject.SetActive(false);

                        m_OopartsInfo[oopartsIdx].OverLapObj.gameObject.SetActive(false);

                        // The lock text is built once, while the label is still empty. It names
                        // the grade for index + 2 and a level of 1 for slot 0, or index × 5 for
                        // the others, so slots 0–3 show 1, 5, 10 and 15. These levels are fixed
                        // here and do not come from oopartsSlot.
                        if (string.IsNullOrEmpty(m_OopartsInfo[oopartsIdx].LockLabel.text))
                        {
                            string tempStr = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 137), SingletonGO<TableMGR>.Instance.CharacterGradeConverter(oopartsIdx + 2));
                            string tempStr2 = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 50), (oopartsIdx == 0) ? 1 : oopartsIdx * 5);
                            m_OopartsInfo[oopartsIdx].LockLabel.text = string.Format("{0}\n{1}", tempStr, tempStr2);
                        }

                        // Slot numbers in the equipped list are 1-based, so UI index 0 matches
                        // SlotIdx 1.
                        int currentSlot = oopartsIdx + 1;

                        //装着されているオーパーツのリストをループ
                        for (int equipOopartsIdx = 0; equipOopartsIdx < charOopartList.Length; ++equipOopartsIdx)
                        {
                            //スロットと装着されているオーパーツが一致する場合は情報をセットする
                            if (currentSlot == charOopartList[equipOopartsIdx].SlotIdx)
                            {
                                // Only the first equipped oopart with a matching slot is used, and
                                // the break below ends the search.
                                int oopartsIdx1 = charOopartList[equipOopartsIdx].OpartIdx;
                                int oopartsLevel = charOopartList[equipOopartsIdx].Level;

                                m_OopartsInfo[oopartsIdx].OopartsIcon.gameObject.SetActive(true);

                                CCharOopartsInfo oopartsInfoByIdx = SingletonGO<TableMGR>.Instance.GetOopartsInfoByIdx(oopartsIdx1, true);

                                if (oopartsInfoByIdx != null)
                                {
                                    CCharOopartsResourceInfo oopartsResourceInfo = SingletonGO<TableMGR>.Instance.GetOopartsResourceInfoByResIdx(oopartsInfoByIdx.ResIdx);
                                    if (oopartsResourceInfo != null)
                                    {
                                        m_OopartsInfo[oopartsIdx].OopartsIcon.mainTexture =
                                            ComUtils.AssetBundles.GetOpartsIcon<Texture>(oopartsResourceInfo.IconSpriteName);
                                    }

                                    CCharOopartsGrowupInfo oopartsGrowUpInfo = SingletonGO<TableMGR>.Instance.GetCharOopartsGrowupInfoByGrade(oopartsInfoByIdx.grade);

                                    if(oopartsGrowUpInfo != null)
                                    {
                                        // The level text takes the grade's color once the oopart
                                        // reaches the grade's MaxEnhance level. Below that it is
                                        // white.
                                        if(oopartsGrowUpInfo.MaxEnhance <= oopartsLevel)
                                        {
                                            m_OopartsInfo[oopartsIdx].Level.color = ComUtils.OopartsGradeColorConverter(oopartsInfoByIdx.grade);
                                        }
                                        else
                                        {
                                            m_OopartsInfo[oopartsIdx].Level.color = Color.white;
                                        }
                                    }

                                    m_OopartsInfo[oopartsIdx].Grade.spriteName = "oopart_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(oopartsInfoByIdx.grade).ToLower();
                                    m_OopartsInfo[oopartsIdx].GradeBg.spriteName = "img_ooparts_back_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(oopartsInfoByIdx.grade).ToLower();
                                    m_OopartsInfo[oopartsIdx].GradeFrame.spriteName = "img_ooparts_frame_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(oopartsInfoByIdx.grade).ToLower();
                                    // Type 2 shows the type marker. Type 5 shows the rental label:
                                    // a positive UsageLimitTime picks one string with no overlay,
                                    // and any other value picks the other string and shows
                                    // OverObj.
                                    if (oopartsInfoByIdx.Type == 2)//ロングタイプ
                                    {
                                        m_OopartsInfo[oopartsIdx].Type.gameObject.SetActive(true);
                                    }
                                    else if (oopartsInfoByIdx.Type == 5)
                                    {
                                        m_OopartsInfo[oopartsIdx].RentalLabel.gameObject.SetActive(true);
                                        if (charOopartList[equipOopartsIdx].UsageLimitTime > 0)
                                        {
                                            m_OopartsInfo[oopartsIdx].RentalLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 191);
                                            m_OopartsInfo[oopartsIdx].OverObj.SetActive(false);

                                        }
                                        else
                                        {
                                            m_OopartsInfo[oopartsIdx].RentalLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 195);
                                            m_OopartsInfo[oopartsIdx].OverObj.SetActive(true);
                                        }
                                    }
                                }

                                // A level of 0 shows nothing, and 3 shows "+3".
                                m_OopartsInfo[oopartsIdx].Level.text = string.Empty;
                                if (oopartsLevel > 0)
                                {
                                    m_OopartsInfo[oopartsIdx].Level.text = "+" + oopartsLevel.ToString();
                                }

                                // The data is stored for the press handler's tooltip.
                                // m_SlotOpenType 0 marks the slot as equipped.
                                m_OopartsInfo[oopartsIdx].data.m_Level = oopartsLevel;
                                m_OopartsInfo[oopartsIdx].data.m_OpartIdx = oopartsIdx1;
                                m_OopartsInfo[oopartsIdx].data.m_SlotOpenType = 0;
                                m_OopartsInfo[oopartsIdx].data.m_UsageLimitTime = charOopartList[equipOopartsIdx].UsageLimitTime;
                                
                                // The overlap marker shows when the costume has a positive PR
                                // skill of the same kind as this oopart, or, failing that, a
                                // positive PA skill of that kind.
                                CostumeDataInfo costumeDataInfo = SingletonGO<TableMGR>.Instance.CostumeData.FindFromCostumeIdx(costumeIdx);
                                bool bIsOver = false;
                                if (costumeDataInfo != null)
                                {
                                    if (costumeDataInfo.PRSkill > 0 && costumeDataInfo.PRKind == charOopartList[equipOopartsIdx].Kind)
                                    {
                                        bIsOver = true;
                                    }
                                    else if (costumeDataInfo.PASkill > 0 && costumeDataInfo.PAKind == charOopartList[equipOopartsIdx].Kind)
                                    {
                                        bIsOver = true;
                                    }
                                }


                                m_OopartsInfo[oopartsIdx].OverLapObj.gameObject.SetActive(bIsOver);
                                break;
                            }
                        }//装着されているオーパーツのリストをループ

                        // A slot is locked when its requirement is -1 or above the character's
                        // level, for example a requirement of 10 with the character at level 8. A
                        // locked slot also marks its data as locked even if an oopart was matched
                        // above. An open slot with no icon gets the plus sign and open type 1.
                        int currentCharLevel = oopartsSlot[oopartsIdx];
                        //ロック中
                        if (currentCharLevel == -1 || currentCharLevel > charCardLevel)
                        {
                            m_OopartsInfo[oopartsIdx].LockLabel.gameObject.SetActive(true);
                            m_OopartsInfo[oopartsIdx].data.m_SlotOpenType = -1;
                            m_OopartsInfo[oopartsIdx].data.m_OpartIdx = -1;
                        }
                        //開放済みかつ未装備
                        else if (!m_OopartsInfo[oopartsIdx].OopartsIcon.gameObject.activeSelf && currentCharLevel <= charCardLevel)
                        {
                            m_OopartsInfo[oopartsIdx].PlusIcon.gameObject.SetActive(true);
                            m_OopartsInfo[oopartsIdx].data.m_SlotOpenType = 1;
                            m_OopartsInfo[oopartsIdx].data.m_OpartIdx = -1;
                        }

                    }//オーパーツのスロットループ
                }
            }
        }

        //ヒーローの情報を表示する
        private void SetDeckHero(CharHero[] charHeroList, int charCardIdx, int charCardLevel)
        {
            // Same flow as SetDeckOoparts for hero skills: reset, match by 1-based slot, then
            // apply the lock rule from the table's HeroSlot array.
            CCharCardInfo charCardInfoByIdx = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(charCardIdx, true);
            if (charCardInfoByIdx != null)
            {
                //表示すべき状態をセットする
                CCharSlotInfo charSlotInfoByGrade = SingletonGO<TableMGR>.Instance.GetCharSlotInfoByGrade(charCardInfoByIdx.Grade);
                if (charSlotInfoByGrade != null)
                {
                    int[] heroSlot = charSlotInfoByGrade.HeroSlot;

                    for (int heroIdx = 0; heroIdx < m_HeroInfo.Count; ++heroIdx)
                    {
                        m_HeroInfo[heroIdx].data = new DataUI_HeroSkill();
                        m_HeroInfo[heroIdx].LockLabel.gameObject.SetActive(false);
                        m_HeroInfo[heroIdx].PlusIcon.gameObject.SetActive(false);
                        m_HeroInfo[heroIdx].HeroIcon.gameObject.SetActive(false);

                        // The lock text names the grade for index + 3 and a level of 1, 15 or 25
                        // for slots 0, 1 and 2. Any other index would show level 0.
                        if (string.IsNullOrEmpty(m_HeroInfo[heroIdx].LockLabel.text))
                        {
                            string tempStr = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 137), SingletonGO<TableMGR>.Instance.CharacterGradeConverter(heroIdx + 3));

                            int lv = 0;
                            switch (heroIdx)
                            {
                                case 0:
                                    lv = 1;
                                    break;
                                case 1:
                                    lv = 15;
                                    break;
                                case 2:
                                    lv = 25;
                                    break;
                            }

                            string tempStr2 = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 50), lv);
                            m_HeroInfo[heroIdx].LockLabel.text = string.Format("{0}\n{1}", tempStr, tempStr2);
                        }

                        // Despite its name, this holds the 1-based slot number matched against
                        // SlotIdx.
                        int currentGrade = heroIdx + 1;

                        for (int charHeroIdx = 0; charHeroIdx < charHeroList.Length; ++charHeroIdx)
                        {
                            //デッキに装着されているヒーローだった場合は情報をセットする
                            if (currentGrade == charHeroList[charHeroIdx].SlotIdx)
                            {
                                CCharHeroInfo charHeroInfoByIdx = SingletonGO<TableMGR>.Instance.GetCharHeroInfoByIdx(charHeroList[charHeroIdx].HeroIdx, true);

                                // The hero index and level are stored before the table lookup, and
                                // the icon is shown even when the table row is missing.
                                m_HeroInfo[heroIdx].data.m_HeroIdx = charHeroList[charHeroIdx].HeroIdx;
                                m_HeroInfo[heroIdx].data.m_HeroLevel = charHeroList[charHeroIdx].HeroLv;

                                if (charHeroInfoByIdx != null)
                                {
                                    m_HeroInfo[heroIdx].StarIcon.spriteName = "img_heroskill_star_" + charHeroInfoByIdx.Stars;
                                    m_HeroInfo[heroIdx].HeroLevel.text = string.Format("Lv.{0}", charHeroList[charHeroIdx].HeroLv);

                                    CResCharHeroInfo resCharHeroInfoByIdx = SingletonGO<TableMGR>.Instance.GetResCharHeroByIdx(charHeroInfoByIdx.charResIdx);

                                    if (resCharHeroInfoByIdx != null)
                                    {
                                        // The skill icon's asset name is the resource's sprite
                                        // name with "_n" appended.
                                        m_HeroInfo[heroIdx].HeroIcon.mainTexture = ComUtils.AssetBundles.GetSkillIcon<Texture>(resCharHeroInfoByIdx.SkillIconSpriteName + "_n");
                                    }
                                }

                                m_HeroInfo[heroIdx].HeroIcon.gameObject.SetActive(true);
                                break;
                            }
                        }

                        
                        // Same lock rule as ooparts: -1 or a requirement above the character's
                        // level locks the slot and sets m_HeroIdx to -1.
                        int currentCharLevel = heroSlot[heroIdx];
                        //ロック中
                        if(currentCharLevel == -1 || currentCharLevel > charCardLevel)
                        {
                            m_HeroInfo[heroIdx].LockLabel.gameObject.SetActive(true);
                            m_HeroInfo[heroIdx].data.m_SlotOpenType = -1;
                            m_HeroInfo[heroIdx].data.m_HeroIdx = -1;
                        }
                        //開放済みかつ未装備
                        else if (!m_HeroInfo[heroIdx].HeroIcon.gameObject.activeSelf && currentCharLevel <= charCardLevel)
                        {
                            m_HeroInfo[heroIdx].PlusIcon.gameObject.SetActive(true);
                            m_HeroInfo[heroIdx].data.m_SlotOpenType = 1;
                            m_HeroInfo[heroIdx].data.m_HeroIdx = -1;
                        }

                    }//ヒーローのスロットループ
                }
            }
        }

        /// <summary>
        /// Hides the costume icon when there is no costume row or the costume is of MARBLE type.
        /// Otherwise it fills the name, stat lines and PR skill, and sizes the background to fit
        /// them.
        /// </summary>
        private void SetCostume(int costumeIdx, int activetime)
        {
            CostumeDataInfo info = SingletonGO<TableMGR>.Instance.CostumeData.FindFromCostumeIdx(costumeIdx);
            if (info == null || info.Type == (int)Global.CostumeType.MARBLE)
            {
                m_CostumeIcon.gameObject.SetActive(false);
            }
            else
            {
                m_CostumeIcon.gameObject.SetActive(true);
                ResCostumeDataInfo resInfo = SingletonGO<TableMGR>.Instance.ResCostumeData.FindFromResCostumeIdx(info.CostumeResIdx);
                m_CostumeIcon.mainTexture = ComUtils.AssetBundles.GetCostumeIcon<Texture>(resInfo.IconFileName);

                m_CostumeNameLabel.text = SingletonGO<StrMGR>.Instance.GetString(info.NameStrIdx);

                // Parallel to arrStat below: entry i names stat i, so the two arrays must stay in
                // the same order.
                string[] strStat = {
                        SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 6),
                        SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 5),
                        SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 01),
                        SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 02),
                        SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 03),
                        SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 04)
                    };

                int[] arrStat = {
                        info.AddStatDiceControlUP_Max,
                        info.AddStatDiceLucky_Max,
                        info.AddStatStartMoneyUP_Max,
                        info.AddStatBuildCostDC_Max,
                        info.AddStatTollCostDC_Max,
                        info.AddStatTakeOverDC_Max
                    };


                // Stats whose value is -1 are skipped, and the rest are joined with newlines. For
                // example, values {-1, 3, -1, -1, 5, -1} give two lines: the second name with "
                // +3" and the fifth name with " +5".
                string str3 = string.Empty;
                for (int i = 0; i < arrStat.Length; i++)
                {
                    if (arrStat[i] != -1)
                    {
                        if (str3.Length > 0)
                        {
                            str3 += string.Format("\n{0} +{1}", strStat[i], arrStat[i]);
                        }
                        else
                        {
                            str3 += string.Format("{0} +{1}", strStat[i], arrStat[i]);
                        }
                    }
                }

                // The PR skill appears only when the costume has one and activetime is positive.
                // When neither it nor any stat applies, the else branch shows the costume
                // description instead.
                if ((info.PRSkill != -1 && activetime > 0) || str3.Length > 0)
                {
                    if (info.PRSkill != -1 && activetime > 0)
                    {
                        CostumePRSkillDataInfo pskillInfo = SingletonGO<TableMGR>.Instance.CostumePRSkillData.FindFromPRSkillIdx(info.PRSkill);
                        m_CostumePRSkillLabel.text = string.Format("{0} {1}", SingletonGO<StrMGR>.Instance.GetString(pskillInfo.ConditionStrIdx), ComUtils.GetCostumeSkillText(pskillInfo, 0));
                        m_CostumePRSkillLabel.gameObject.SetActive(true);
                    }
                    else
                    {
                        m_CostumePRSkillLabel.gameObject.SetActive(false);
                    }

                    if (str3.Length > 0)
                    {
                        m_CostumeStatLabel.text = str3;
                        m_CostumeStatLabel.gameObject.SetActive(true);

                    }
                    else
                    {
                        m_CostumeStatLabel.gameObject.SetActive(false);
                    }

                    // Labels stack upward from the stat label's position with an 18-unit gap. The
                    // background height adds the shown label heights, counts the name label twice
                    // and adds 35: a stat label of 40, a PR label of 30 and a name of 24 give 153.
                    if (m_CostumePRSkillLabel.gameObject.activeSelf && m_CostumeStatLabel.gameObject.activeSelf)
                    {
                        m_CostumePRSkillLabel.transform.localPosition = new Vector3(m_CostumeStatLabel.transform.localPosition.x,
                            m_CostumeStatLabel.transform.localPosition.y + m_CostumeStatLabel.height + 18.0f, m_CostumeStatLabel.transform.localPosition.z);

                        m_CostumeNameLabel.transform.localPosition = new Vector3(m_CostumePRSkillLabel.transform.localPosition.x,
                            m_CostumePRSkillLabel.transform.localPosition.y + m_CostumePRSkillLabel.height + 18.0f, m_CostumePRSkillLabel.transform.localPosition.z);

                        m_CostumeBGSprite.height = m_CostumeStatLabel.height + m_CostumePRSkillLabel.height + m_CostumeNameLabel.height + m_CostumeNameLabel.height + 35;
                    }
                    else if (m_CostumePRSkillLabel.gameObject.activeSelf)
                    {
                        m_CostumePRSkillLabel.transform.localPosition = m_CostumeStatLabel.transform.localPosition;

                        m_CostumeNameLabel.transform.localPosition = new Vector3(m_CostumePRSkillLabel.transform.localPosition.x, 
                            m_CostumePRSkillLabel.transform.localPosition.y + m_CostumePRSkillLabel.height + 18.0f , m_CostumePRSkillLabel.transform.localPosition.z);

                        m_CostumeBGSprite.height = m_CostumePRSkillLabel.height + m_CostumeNameLabel.height + m_CostumeNameLabel.height + 35;
                    }
                    else
                    {
                        m_CostumeNameLabel.transform.localPosition = new Vector3(m_CostumeStatLabel.transform.localPosition.x, 
                            m_CostumeStatLabel.transform.localPosition.y + m_CostumeStatLabel.height + 18.0f, m_CostumeStatLabel.transform.localPosition.z);

                        m_CostumeBGSprite.height = m_CostumeStatLabel.height + m_CostumeNameLabel.height + m_CostumeNameLabel.height + 35;
                    }

                    // The width is the widest of the three labels plus 22 + 35, with hidden labels
                    // still counted. Widths 120, 200 and 180 give 257.
                    int[] arrWidth = {m_CostumeNameLabel.width, m_CostumeStatLabel.width, m_CostumePRSkillLabel.width };
                    int maxWidth = 0;
                    for (int i = 0; i < arrWidth.Length; i++)
                    {
                        if(maxWidth < arrWidth[i])
                        {
                            maxWidth = arrWidth[i];
                        }
                    }
                    m_CostumeBGSprite.width = maxWidth + 22 + 35;
                }
                else
                {

                    // The description goes into the PR label, in the stat label's place. This
                    // branch leaves the background width and the stat label's active state as they
                    // were.
                    m_CostumePRSkillLabel.text = SingletonGO<StrMGR>.Instance.GetString(info.DescStrIdx);
                    m_CostumePRSkillLabel.transform.localPosition = m_CostumeStatLabel.transform.localPosition;

                    m_CostumeNameLabel.transform.localPosition = new Vector3
                        (m_CostumePRSkillLabel.transform.localPosition.x, m_CostumePRSkillLabel.transform.localPosition.y + m_CostumePRSkillLabel.height + 18.0f, m_CostumePRSkillLabel.transform.localPosition.z);

                    m_CostumeBGSprite.height = m_CostumePRSkillLabel.height + m_CostumeNameLabel.height + m_CostumeNameLabel.height + 35;

                    m_CostumePRSkillLabel.gameObject.SetActive(true);
                }
            }
        }
        #endregion

        #region UI Event methods

        //トグルを押した時
        public void OnClickToggle(int idx)
        {
            //ONの場合のみ実行する(他ののトグルをOFFにする為)
            if (UIToggle.current.value)
            {
                // UIToggle.current fires for toggles turning off as well, so the deck is redrawn
                // only for the toggle that turned on.
                m_ToggleIdx = idx;
                SetDeckInfo(idx);
            }
        }

        //オーパーツアイコン
        public void OnPressOopartsItem(int oopartsSlot)
        {
            // slot must be a valid index into m_OopartsInfo. An equipped slot shows the tooltip
            // above its frame, and a locked slot shows a toast. The grade search for that toast
            // starts from the logged-in account's current deck, not from the deck on screen.
            OopartsInfo oopartsUI = m_OopartsInfo[oopartsSlot];
            DataUI_Ooparts tempData = oopartsUI.data;

            if(tempData != null && tempData.m_OpartIdx > 0)
            {
                m_OopartTooltip.Init(tempData, null, null, null, 0);
                m_OopartTooltip.SetPos(oopartsUI.GradeFrame, ItemUI_OopartsDetail.POSTYPE.TOP);
                m_OopartTooltip.gameObject.SetActive(true);
            }
            else
            {
                //装備できない場合は開放条件をトースト出す
                if (tempData.m_SlotOpenType == -1)
                {
                    CCharCardInfo charCardInfoByIdx = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(SingletonGO<UserAccount>.Instance.UserInfo.CurDeck.UserChar.CharIdx, true);
                    if (charCardInfoByIdx != null)
                    {
                        int currentGrade = charCardInfoByIdx.Grade;
                        const int MaxGrade = (int)Global.CharGradeIdx.MYTHIC;

                        // Walks up from the current grade to MYTHIC, with currentGrade advancing
                        // alongside idx, and stops at the first grade whose table lists this slot
                        // with a requirement of 1 or more.
                        for (int idx = currentGrade; idx <= MaxGrade; idx++)
                        {
                            CCharSlotInfo charSlotInfoByGrade = SingletonGO<TableMGR>.Instance.GetCharSlotInfoByGrade(currentGrade);
                            if (charSlotInfoByGrade != null)
                            {
                                int[] oopartsSlot1 = charSlotInfoByGrade.OopartsSlot;
                                int oOpartsLevel = oopartsSlot1[oopartsSlot];
                                if (oOpartsLevel >= 1)
                                {
                                    // The toast is skipped while the lobby flags one as already
                                    // showing, but the search still stops at this grade.
                                    if (!LobbySceneController.Instance.m_IsToast)
                                    {
                                        // The toast's level comes from the slot index, not from
                                        // the table value: slot 0 gives 1 and slot 2 gives 10.
                                        int level = (oopartsSlot * 5);
                                        if(oopartsSlot == 0)
                                        {
                                            level = 1;
                                        }

                                        MainUI_Toast toast = SingletonGO<ViewControllerMGR>.Instance.ShowToast(string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 1006), SingletonGO<TableMGR>.Instance.CharacterGradeConverter(currentGrade), level), 0, Global.ToastType.toast_default, 1.0f);
                                        // The toast is moved 50 units back along z from its
                                        // default position.
                                        toast.transform.localPosition = Vector3.back * 50;
                                    }
                                    break;
                                }
                            }
                            currentGrade += 1;
                        }
                    }
                }
                return;
            }

        }

        //オーパーツアイコンを離した時
        public void OnReleaseOopartsItem()
        {
            // Reparenting puts the tooltip back under this view's transform after SetPos has
            // placed it.
            m_OopartTooltip.gameObject.SetActive(false);
            m_OopartTooltip.transform.SetParent(transform);
        }

        //ヒーロースキルアイコン
        public void OnPressHeroSkillItem(int heroSkillslot)
        {
            // Hero counterpart of OnPressOopartsItem: the same tooltip-or-toast choice, with the
            // toast level fixed at 1, 15 or 25 by slot.
            HeroInfo heroSkillUI = m_HeroInfo[heroSkillslot];

            DataUI_HeroSkill tempData = heroSkillUI.data;

            if(tempData != null && tempData.m_HeroIdx > 0)
            {
                m_SkillTooltip.Init(tempData, null, null, null, 0);
                m_SkillTooltip.SetPos(heroSkillUI.HeroIcon, ItemUI_HeroSkillDetail.POSTYPE.TOP);
                m_SkillTooltip.gameObject.SetActive(true);
            }
            else
            {
                //装備できない場合は開放条件をトースト出す
                if (tempData.m_SlotOpenType == -1)
                {
                    CCharCardInfo charCardInfoByIdx = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(SingletonGO<UserAccount>.Instance.UserInfo.CurDeck.UserChar.CharIdx, true);
                    if (charCardInfoByIdx != null)
                    {
                        int currentGrade = charCardInfoByIdx.Grade;
                        const int MaxGrade = (int)Global.CharGradeIdx.MYTHIC;

                        for (int idx = currentGrade; idx <= MaxGrade; idx++)
                        {
                            // Looks up each grade in turn, starting from the logged-in account's
                            // current character, until a grade lists this hero slot with a
                            // requirement of 1 or more.
                            CCharSlotInfo charSlotInfoByGrade = SingletonGO<TableMGR>.Instance.GetCharSlotInfoByGrade(currentGrade);
                            if (charSlotInfoByGrade != null)
                            {
                                int[] heroSlot = charSlotInfoByGrade.HeroSlot;
                                int charHeroLevel = heroSlot[heroSkillslot];
                                if (charHeroLevel >= 1)
                                {
                                    if (!LobbySceneController.Instance.m_IsToast)
                                    {
                                        int level = 0;
                                        switch (heroSkillslot)
                                        {
                                            case 0:
                                                level = 1;
                                                break;
                                            case 1:
                                                level = 15;
                                                break;
                                            case 2:
                                                level = 25;
                                                break;
                                        }

                                        MainUI_Toast toast = SingletonGO<ViewControllerMGR>.Instance.ShowToast(string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 1006), SingletonGO<TableMGR>.Instance.CharacterGradeConverter(currentGrade), level), 0, Global.ToastType.toast_default, 1.0f);
                                        toast.transform.localPosition = Vector3.back * 50;
                                    }
                                    break;
                                }
                            }
                            currentGrade += 1;
                        }
                    }
                }
                return;
            }

        }

        //ヒーロースキルアイコンを離した時
        public void OnReleaseHeroSkillItem()
        {
            // Only hides the tooltip. Unlike the oopart release handler, it does not reparent.
            m_SkillTooltip.gameObject.SetActive(false);
        }


        /// <summary>
        /// Opens the nickname popup as an item popup, links it back to this view, and reapplies the
        /// top menu depth below this panel.
        /// </summary>
        public void OnClickChangeNickName()
        {
            UIPopupChangeNickName PopUp = SingletonGO<ViewControllerMGR>.Instance.CreateItemWithInfoPopUp(Global.AssetBundlePathes.Ui_Prefab_Popup, "UI_ChangeNickPopup",
                                                             GameCommon.m_UiCenter, null) as UIPopupChangeNickName;

            PopUp.SetParentView(this);

            LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(m_RootPanel.depth - 2);
        }


        public void OnPressCostumeIcon()
        {
            // Holding the costume icon shows the costume details that SetCostume laid out.
            m_CostumeInfoObj.SetActive(true);
        }

        public void OnReleaseCostumeIcon()
        {
            m_CostumeInfoObj.SetActive(false);
        }
        #endregion
    }
}
