/*
 * Shows the list of mileage reward steps for one mileage kind and lets the player claim a step
 * whose progress bar is full. CreateContents reads the claimed steps, accumulated amount, kind and
 * reset countdown from the Intent. SettingType then chooses the table list and the strings for
 * that kind, and SetList installs a per-row callback on the recycle scroll that fills each row
 * from m_MileageInfoList. A row click goes through OnClickGetItem to a web request; its callback
 * replaces the claimed-step list and rebuilds the rows. Update counts the reset timer down once
 * per accumulated second, and character images made for card rewards are tracked per parent
 * transform so a reused row can destroy them before it is refilled.
 */
using System.Collections.Generic; 
using UnityEngine;

namespace dalmeTra.BlueMarbleM.Client.UI
{
    public sealed class LobbyUI_MileageList : ViewController
    {
        /// <summary>
        /// Title label; SettingType sets its text to the title string for the current mileage kind.
        /// </summary>
        public UILabel m_TitleLabel;
        /// <summary>
        /// Countdown label, written once in CreateContents and then once per elapsed second in
        /// Update.
        /// </summary>
        public UILabel m_UntilResetLabel;
        /// <summary>
        /// Explanation label, filled by SettingType with the kind's description string.
        /// </summary>
        public UILabel m_Explain;
        /// <summary>
        /// Recycle scroll that calls the row callback installed by SetList for each visible row.
        /// </summary>
        public UIRecycleListScroll m_MileageListScroll;

        /// <summary>
        /// Mileage kind read from the Intent; it selects the branch in SettingType and is sent back
        /// with the claim request.
        /// </summary>
        private int m_MileageType;
        /// <summary>
        /// Accumulated amount, the numerator of every row's progress ratio and the left number in
        /// the "(amount / needed)" label.
        /// </summary>
        private int m_MileageAmount;
        /// <summary>
        /// Seconds left until reset; CreateContents divides it by 86400 to count whole days, and
        /// Update lowers it by one per tick.
        /// </summary>
        private int m_MileageUntilReset;
        /// <summary>
        /// Seconds accumulated since the last countdown tick; Update subtracts 1 per tick rather
        /// than resetting to 0, so fractional time carries over.
        /// </summary>
        private float  m_Time;

        /// <summary>
        /// 1-based step numbers already claimed; the row at index seq counts as claimed when this
        /// list contains seq + 1.
        /// </summary>
        private List<int>            m_CompeleteStepList;
        /// <summary>
        /// One more than the number of claimed steps; the row whose step equals it has its wear
        /// sprite hidden.
        /// </summary>
        private int                  m_CurrentStep;
        /// <summary>
        /// Table rows for the current kind, one per step; row index seq reads entry seq.
        /// </summary>
        private List<CMileageInfo> m_MileageInfoList;

        private string m_MileageTypeStepString;
        /// <summary>
        /// Format string with one placeholder, filled with the comma-grouped ChargeCnt to make each
        /// row's name.
        /// </summary>
        private string m_MileageTypeNameString;
        /// <summary>
        /// Sprite name pattern with a step placeholder, e.g. step 3 in the charge kind gives
        /// "img_chargebonus_step_3".
        /// </summary>
        private string m_MileageStepString;

        /// <summary>
        /// Completion marker of the row being claimed, held from the click until the response
        /// arrives, then activated and cleared.
        /// </summary>
        private GameObject m_CompleteObj = null;
        /// <summary>
        /// Maps a row's background sprite transform to the character image created under it, so
        /// ClearCharImage can destroy the old image when the scroll reuses that row.
        /// </summary>
        private Dictionary<Transform, GameObject> m_CharImageDict = new Dictionary<Transform, GameObject>();
      
        #region VIRTUAL_FUNCTION
        /// <summary>
        /// Reads the Intent only when it has "MileageStepList"; the other three keys are then
        /// unboxed with (int) casts, so they must be present and hold boxed ints or the cast
        /// throws.
        /// </summary>
        public override void CreateContents()
        {
            AllowBackKey = true;

            if ( Intent != null )
            {
                if ( Intent.ContainsKey( "MileageStepList" ) )
                {
                    m_CompeleteStepList = Intent[ "MileageStepList" ] as List<int>;
                    // The next claimable step follows the claimed ones, e.g. claimed {1, 2} gives
                    // current step 3.
                    m_CurrentStep       = m_CompeleteStepList.Count + 1;
                    m_MileageAmount     = (int)Intent[ "MileageAmount" ];
                    m_MileageType       = (int)Intent[ "MileageType" ];
                    m_MileageUntilReset = (int)Intent[ "MileageUntilReset" ];
                    // SettingType must run before SetList because the row callback reads
                    // m_MileageInfoList and the format strings that SettingType assigns.
                    SettingType( m_MileageType );
                    SetList();


                }
                Intent = null;
            }

            // 86400 seconds make one day; e.g. 90000 gives day 1 and uses GetFormatTimeLeftSecond,
            // while 3600 gives day 0 and uses GetFormatTimeLeft. Without the Intent key the value
            // stays 0.
            int day = m_MileageUntilReset / 86400;

            string timeFormat = string.Empty;
            if ( day > 0 )
            {
                int min        = ( m_MileageUntilReset % 3600 ) / 60;
                string minTime = string.Format( "{0:d2}", min );
                timeFormat     = ComUtils.GetFormatTimeLeftSecond( m_MileageUntilReset );
            }
            else
            {
                timeFormat     = ComUtils.GetFormatTimeLeft( m_MileageUntilReset );
            }

            // The localized string 535 is a format with one placeholder that receives the
            // formatted time.
            m_UntilResetLabel.text = string.Format( SingletonGO<StrMGR>.Instance.GetString( Category.OUTGAMEUI, 535 ), timeFormat );
        }

        /// <summary>
        /// Nothing is released here; character images are destroyed only when a row is refilled.
        /// </summary>
        public override void DestroyContents()
        {

        }

        #endregion
        #region CUSTOM_FUNCTION

        /// <summary>
        /// Removes this view through ViewControllerMGR only while AllowBackKey is set, which
        /// CreateContents sets to true.
        /// </summary>
        protected override void BackButton()
        {
            if ( AllowBackKey )
                SingletonGO<ViewControllerMGR>.Instance.RemoveViewController( this, true );
        }

        #endregion
        #region UI_LISTENER

        /// <summary>
        /// Picks, per mileage kind, the step sprite pattern, the table list, the title and
        /// explanation texts and two format strings. A value matching neither case changes nothing,
        /// so those fields keep whatever they held before.
        /// </summary>
        private void SettingType( int Type )
        {
            switch ( Type )
            {
                case (int)eMILEAGE.CHEARGE:
                    m_MileageStepString    = "img_chargebonus_step_{0}";
                    m_MileageInfoList      = SingletonGO<TableMGR>.Instance.ChargeMileage.GetMileageInfoList();
                    m_TitleLabel.text      = SingletonGO<StrMGR>.Instance.GetString( Category.OUTGAMEUI, 531 );
                    m_Explain.text         = SingletonGO<StrMGR>.Instance.GetString( Category.OUTGAMEUI, 534 );
                    m_MileageTypeStepString = SingletonGO<StrMGR>.Instance.GetString( Category.OUTGAMEUI, 532 );
                    m_MileageTypeNameString = SingletonGO<StrMGR>.Instance.GetString( Category.OUTGAMEUI, 533 );
                    break;
                case (int)eMILEAGE.CASH:
                    m_MileageStepString    = "img_marble_step_{0}";
                    m_MileageInfoList      = SingletonGO<TableMGR>.Instance.CashUseMileage.GetMileageInfoList();
                    m_TitleLabel.text      = SingletonGO<StrMGR>.Instance.GetString( Category.OUTGAMEUI, 539 );
                    m_Explain.text         = SingletonGO<StrMGR>.Instance.GetString( Category.OUTGAMEUI, 543 );
                    m_MileageTypeStepString = SingletonGO<StrMGR>.Instance.GetString( Category.OUTGAMEUI, 540 );
                    m_MileageTypeNameString = SingletonGO<StrMGR>.Instance.GetString( Category.OUTGAMEUI, 541 );
                    break;

            }

        }

        /// <summary>
        /// Builds the callback the scroll runs for a row object and its index seq, then initialises
        /// the scroll. The callback casts the row to UIItemDisplayListInfo, so rows must be of that
        /// type. GetMileageCallback calls this again, which replaces the callback and re-runs Init
        /// so rows are drawn against the new claimed list.
        /// </summary>
        private void SetList()
        {
            UIRecycleListScroll.OnInitializeItem listItem = (go, seq) => 
            {
                UIItemDisplayListInfo sc = go as UIItemDisplayListInfo;
                sc.Index = seq;
                // Rows are recycled, so images loaded for an earlier step under either reward
                // background (sprite 0 for reward one, sprite 4 for reward two) are destroyed
                // first.
                ClearCharImage( sc.SpriteList[ 0 ].transform );
                ClearCharImage( sc.SpriteList[ 4 ].transform );

                // Rows are 0-based and steps 1-based: seq 0 is step 1.
                int step    = seq + 1;
                int itemIdx = m_MileageInfoList[ seq ].RewardItemOneIdx;

                sc.LimitLabel.text                  = step.ToString();
                sc.gradeSprite.spriteName           = string.Format( m_MileageStepString, step );
                sc.nameLabel.text                   = string.Format( m_MileageTypeNameString, ComUtils.GetComma( m_MileageInfoList[ seq ].ChargeCnt ) );
                // Looked up for every reward type because its NameStrIdx supplies reward one's
                // name in the description text below.
                CItemNewInfo info                   = SingletonGO<TableMGR>.Instance.ItemNewInfoData.FindFromItemIndex( itemIdx );
                sc.LabelList[ 0 ].text              = m_MileageInfoList[ seq ].RewardItemOneCnt.ToString();

                // Reward one uses TextureList[0] and SpriteList 0 to 3: 0 background, 1 frame, 2
                // grade badge, 3 card grade. Each branch turns on only the pieces its type needs
                // and sets the rest off.
                switch ( m_MileageInfoList[ seq ].RewardItemOneType )
                {
                    // Plain item types: the icon comes from the item resource info, with the
                    // generic item background and frame and both grade sprites hidden.
                    case (int)eREWARD_TYPE.GOLD:
                    case (int)eREWARD_TYPE.CRYSTAL:
                    case (int)eREWARD_TYPE.SAPPHIRE:
                    case (int)eREWARD_TYPE.ITEM:
                    case (int)eREWARD_TYPE.BOXTICKET:
                    case (int)eREWARD_TYPE.ADVENTUREITEM:
                    case (int)eREWARD_TYPE.AVANTURETICKET:
                    case (int)eREWARD_TYPE.KEY:
                    case (int)eREWARD_TYPE.HERO_ITEM:
                    case (int)eREWARD_TYPE.SP_DICE:
                    case (int)eREWARD_TYPE.NORMAL_DICE:
                        {
                            sc.TextureList[ 0 ].gameObject.SetActive( true );
                            sc.SpriteList[ 2 ].gameObject.SetActive( false );
                            sc.SpriteList[ 3 ].gameObject.SetActive( false );
                            CResItemInfo itemResInfo = SingletonGO<TableMGR>.Instance.GetResItemInfoByResIdx( itemIdx );
                            sc.TextureList[ 0 ].mainTexture = ComUtils.AssetBundles.GetItemIcon<Texture>( itemResInfo );
                            sc.SpriteList[ 0 ].spriteName = "img_item_bg";
                            sc.SpriteList[ 1 ].spriteName = "img_item_frame";

                        }
                        break;
                    // Oopart: the grade is converted to a name with CharacterGradeConverter and
                    // lowercased, then appended to the background, frame and badge sprite
                    // prefixes.
                    case (int)eREWARD_TYPE.OOPART:
                        {
                            sc.TextureList[ 0 ].gameObject.SetActive( true );
                            sc.SpriteList[ 2 ].gameObject.SetActive( true );
                            sc.SpriteList[ 3 ].gameObject.SetActive( false );
                            CCharOopartsInfo oopartsInfo                = SingletonGO<TableMGR>.Instance.GetOopartsInfoByIdx( itemIdx, true );
                            CCharOopartsResourceInfo oopartsResourceInfo = SingletonGO<TableMGR>.Instance.GetOopartsResourceInfoByResIdx( oopartsInfo.ResIdx );
                            sc.SpriteList[ 0 ].spriteName               = "img_ooparts_back_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter( oopartsInfo.grade ).ToLower();
                            sc.SpriteList[ 1 ].spriteName               = "img_ooparts_frame_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter( oopartsInfo.grade ).ToLower();
                            sc.SpriteList[ 2 ].spriteName               = "oopart_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter( oopartsInfo.grade ).ToLower();
                            sc.TextureList[ 0 ].mainTexture             = ComUtils.AssetBundles.GetOpartsIcon<Texture>( oopartsResourceInfo.IconSpriteName );
                        }
                        break;
                    // Character card: the icon texture is hidden and the card's image prefab is
                    // loaded as a child of the background sprite, then recorded in m_CharImageDict
                    // so the next refill of this row can destroy it.
                    case (int)eREWARD_TYPE.CHAR_CARD:
                        {
                            sc.TextureList[ 0 ].gameObject.SetActive( false );
                            sc.SpriteList[ 2 ].gameObject.SetActive( false );
                            sc.SpriteList[ 3 ].gameObject.SetActive( true );
                            CCharCardInfo cardInfo           = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx( itemIdx, true );
                            CResCharCardInfo cardResInfo     = SingletonGO<TableMGR>.Instance.GetResCharCardByIdx( cardInfo.CardIdx );
                            CCharInfo charInfo               = SingletonGO<TableMGR>.Instance.GetCharInfoByResIdx( cardInfo.ResIdx );
                            sc.SpriteList[ 0 ].spriteName    = "img_character_bg_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter( cardInfo.Grade ).ToLower();
                            sc.SpriteList[ 1 ].spriteName    = "img_character_frame_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter( cardInfo.Grade ).ToLower();                           
                            sc.SpriteList[ 3 ].spriteName    ="grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter( cardInfo.Grade ).ToLower();
                            GameObject imageGO = SingletonGO<GuiMGR>.Instance.LoadUI( "character2d", cardResInfo.ImagePrefab, sc.SpriteList[ 0 ].transform, Vector3.zero, Vector3.one, "model_2d" );
                            m_CharImageDict[ sc.SpriteList[ 0 ].transform ] = imageGO;
                            UI2DSprite sprite = imageGO.GetComponent<UI2DSprite>();
                            if ( sprite != null )
                            {
                                // One depth above the background so the image draws over it, with
                                // the fixed width and height given here.
                                sprite.depth = sc.SpriteList[ 0 ].depth + 1;
                                sprite.width = 110;
                                sprite.height = 183;
                            }

                        }
                        break;
                    // These three types share the adventure item lookups by the same index; the
                    // inner switch picks the sprite set: CHARACTER uses character backgrounds,
                    // MYCHARACTER uses oopart backgrounds, HERO uses the plain item background
                    // with a star sprite named from the raw grade value.
                    case (int)eREWARD_TYPE.MYCHARACTER:
                    case (int)eREWARD_TYPE.CHARACTER:
                    case (int)eREWARD_TYPE.HERO:
                        {
                            sc.TextureList[ 0 ].gameObject.SetActive( true );
                            sc.SpriteList[ 2 ].gameObject.SetActive( true );
                            sc.SpriteList[ 3 ].gameObject.SetActive( false );
                            CResAdventureItemInfo resAdventureItemInfo   = SingletonGO<TableMGR>.Instance.GetResAdventureItemInfoByResIdx( itemIdx );
                            CAdventureItemInfo advenItemInfo             = SingletonGO<TableMGR>.Instance.GetAdventureItemInfoByIdx( itemIdx, true );
                            switch ( m_MileageInfoList[ seq ].RewardItemOneType )
                            {
                                case (int)eREWARD_TYPE.CHARACTER:
                                    sc.SpriteList[ 2 ].spriteName        = "oopart_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter( advenItemInfo.Grade ).ToLower();
                                    sc.SpriteList[ 0 ].spriteName        = "img_character_bg_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter( advenItemInfo.Grade ).ToLower();
                                    sc.SpriteList[ 1 ].spriteName        = "img_character_frame_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter( advenItemInfo.Grade ).ToLower();
                                    break;
                                case (int)eREWARD_TYPE.MYCHARACTER:
                                    sc.SpriteList[ 2 ].spriteName        = "oopart_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter( advenItemInfo.Grade ).ToLower();
                                    sc.SpriteList[ 0 ].spriteName        = "img_ooparts_back_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter( advenItemInfo.Grade ).ToLower();
                                    sc.SpriteList[ 1 ].spriteName        = "img_ooparts_frame_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter( advenItemInfo.Grade ).ToLower();
                                    break;

                                case (int)eREWARD_TYPE.HERO:
                                    sc.SpriteList[ 2 ].spriteName        = "img_hero_star_" + advenItemInfo.Grade;
                                    sc.SpriteList[ 0 ].spriteName        = "img_item_bg";
                                    sc.SpriteList[ 1 ].spriteName        = "img_item_frame";
                                    break;

                            }
                            sc.TextureList[ 0 ].mainTexture              = ComUtils.AssetBundles.GetItemIcon<Texture>( resAdventureItemInfo.IconSpriteName );
                        }
                        break;


                }

                // The description names reward one with its count through format 135 and wraps the
                // result in format 542; a second reward is added on a new line.
                string adventureItemInfo    = string.Empty;
                string oneItemStr           = SingletonGO<StrMGR>.Instance.GetString( info.NameStrIdx ) + " " + string.Format( SingletonGO<StrMGR>.Instance.GetString( Category.OUTGAMEUI, 135 ), ComUtils.GetComma( m_MileageInfoList[ seq ].RewardItemOneCnt ) );
                // A RewardItemTwoIdx of -1 means the step has no second reward, so its slot,
                // rooted at SpriteList[4], is hidden.
                if ( m_MileageInfoList[ seq ].RewardItemTwoIdx == -1 )
                {
                    sc.SpriteList[ 4 ].gameObject.SetActive( false );
                    adventureItemInfo = string.Format( SingletonGO<StrMGR>.Instance.GetString( Category.OUTGAMEUI, 542 ), oneItemStr );
                }
                else
                {
                    sc.SpriteList[ 4 ].gameObject.SetActive( true );
                    sc.LabelList[ 1 ].text                  = m_MileageInfoList[ seq ].RewardItemTwoCnt.ToString();
                    int itemTwoIdx                          = m_MileageInfoList[ seq ].RewardItemTwoIdx;
                    CItemNewInfo itemTwoInfo                = SingletonGO<TableMGR>.Instance.ItemNewInfoData.FindFromItemIndex( itemTwoIdx );
                    string twoItemStr                       = SingletonGO<StrMGR>.Instance.GetString( itemTwoInfo.NameStrIdx ) + " " + string.Format( SingletonGO<StrMGR>.Instance.GetString( Category.OUTGAMEUI, 135 ), ComUtils.GetComma( m_MileageInfoList[ seq ].RewardItemTwoCnt ) );
                    adventureItemInfo                       = string.Format( SingletonGO<StrMGR>.Instance.GetString( Category.OUTGAMEUI, 542 ), oneItemStr + "\n" + twoItemStr );

                    // Reward two mirrors reward one, using TextureList[2] and SpriteList 4 to 7 in
                    // the same roles as 0 to 3.
                    switch ( m_MileageInfoList[ seq ].RewardItemTwoType )
                    {
                        case (int)eREWARD_TYPE.GOLD:
                        case (int)eREWARD_TYPE.CRYSTAL:
                        case (int)eREWARD_TYPE.SAPPHIRE:
                        case (int)eREWARD_TYPE.ITEM:
                        case (int)eREWARD_TYPE.BOXTICKET:
                        case (int)eREWARD_TYPE.ADVENTUREITEM:
                        case (int)eREWARD_TYPE.AVANTURETICKET:
                        case (int)eREWARD_TYPE.KEY:
                        case (int)eREWARD_TYPE.HERO_ITEM:
                        case (int)eREWARD_TYPE.NORMAL_DICE:
                            {
                                sc.TextureList[ 2 ].gameObject.SetActive( true );
                                sc.SpriteList[ 6 ].gameObject.SetActive( false );
                                sc.SpriteList[ 7 ].gameObject.SetActive( false );
                                // Looked up by reward two's index, in the same way reward one uses
                                // itemIdx.
                                CResItemInfo itemResInfo                    = SingletonGO<TableMGR>.Instance.GetResItemInfoByResIdx( itemTwoIdx );
                                sc.TextureList[ 2 ].mainTexture             = ComUtils.AssetBundles.GetItemIcon<Texture>( itemResInfo );
                                sc.SpriteList[ 4 ].spriteName               = "img_item_bg";
                                sc.SpriteList[ 5 ].spriteName               = "img_item_frame";
                            }
                            break;
                        case (int)eREWARD_TYPE.OOPART:
                            {
                                sc.TextureList[ 2 ].gameObject.SetActive( true );
                                sc.SpriteList[ 6 ].gameObject.SetActive( true );
                                sc.SpriteList[ 7 ].gameObject.SetActive( false );
                                CCharOopartsInfo oopartsInfo                    = SingletonGO<TableMGR>.Instance.GetOopartsInfoByIdx( itemTwoIdx, true );
                                CCharOopartsResourceInfo oopartsResourceInfo    = SingletonGO<TableMGR>.Instance.GetOopartsResourceInfoByResIdx( oopartsInfo.ResIdx );
                                sc.SpriteList[ 4 ].spriteName                   = "img_ooparts_back_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter( oopartsInfo.grade ).ToLower();
                                sc.SpriteList[ 5 ].spriteName                   = "img_ooparts_frame_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter( oopartsInfo.grade ).ToLower();
                                sc.SpriteList[ 6 ].spriteName                   = "oopart_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter( oopartsInfo.grade ).ToLower();
                                sc.TextureList[ 2 ].mainTexture                 = ComUtils.AssetBundles.GetOpartsIcon<Texture>( oopartsResourceInfo.IconSpriteName );
                            }
                            break;
                        case (int)eREWARD_TYPE.CHAR_CARD:
                            {
                                sc.TextureList[ 2 ].gameObject.SetActive( false );
                                sc.SpriteList[ 6 ].gameObject.SetActive( false );
                                sc.SpriteList[ 7 ].gameObject.SetActive( true );
                                CCharCardInfo cardInfo                          = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx( itemTwoIdx, true );
                                CResCharCardInfo cardResInfo                    = SingletonGO<TableMGR>.Instance.GetResCharCardByIdx( cardInfo.CardIdx );
                                CCharInfo charInfo                              = SingletonGO<TableMGR>.Instance.GetCharInfoByResIdx( cardInfo.ResIdx );
                                sc.SpriteList[ 4 ].spriteName                   = "img_character_bg_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter( cardInfo.Grade ).ToLower();
                                sc.SpriteList[ 5 ].spriteName                   = "img_character_frame_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter( cardInfo.Grade ).ToLower();                               
                                sc.SpriteList[ 7 ].spriteName                   = "grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter( cardInfo.Grade ).ToLower();
                                // Parented under reward two's background, and keyed by that
                                // transform so ClearCharImage(SpriteList[4]) removes it on refill.
                                GameObject imageGO                              = SingletonGO<GuiMGR>.Instance.LoadUI( "character2d", cardResInfo.ImagePrefab, sc.SpriteList[ 4 ].transform, Vector3.zero, Vector3.one, "model_2d" );
                                m_CharImageDict[ sc.SpriteList[ 4 ].transform ] = imageGO;
                                UI2DSprite sprite = imageGO.GetComponent<UI2DSprite>();
                                if ( sprite != null )
                                {
                                    sprite.depth = sc.SpriteList[ 4 ].depth + 1;
                                    sprite.width = 110;
                                    sprite.height = 183;
                                }
                            }
                            break;
                        case (int)eREWARD_TYPE.MYCHARACTER:
                        case (int)eREWARD_TYPE.CHARACTER:
                        case (int)eREWARD_TYPE.HERO:
                            {
                                sc.TextureList[ 2 ].gameObject.SetActive( true );
                                sc.SpriteList[ 6 ].gameObject.SetActive( true );
                                sc.SpriteList[ 7 ].gameObject.SetActive( false );
                                // Both lookups use reward two's index; the inner switch below
                                // picks sprites as in the reward one branch.
                                CResAdventureItemInfo resAdventureItemInfo  = SingletonGO<TableMGR>.Instance.GetResAdventureItemInfoByResIdx( itemTwoIdx );
                                CAdventureItemInfo advenItemInfo = SingletonGO<TableMGR>.Instance.GetAdventureItemInfoByIdx( itemTwoIdx, true );
                                switch ( m_MileageInfoList[ seq ].RewardItemTwoType )
                                {
                                    case (int)eREWARD_TYPE.CHARACTER:
                                        sc.SpriteList[ 6 ].spriteName         = "oopart_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter( advenItemInfo.Grade ).ToLower();
                                        sc.SpriteList[ 4 ].spriteName    = "img_character_bg_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter( advenItemInfo.Grade ).ToLower();
                                        sc.SpriteList[ 5 ].spriteName    = "img_character_frame_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter( advenItemInfo.Grade ).ToLower();
                                        break;
                                    case (int)eREWARD_TYPE.MYCHARACTER:
                                        sc.SpriteList[ 6 ].spriteName    = "oopart_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter( advenItemInfo.Grade ).ToLower();
                                        sc.SpriteList[ 4 ].spriteName    = "img_ooparts_back_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter( advenItemInfo.Grade ).ToLower() ;
                                        sc.SpriteList[ 5 ].spriteName    = "img_ooparts_frame_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter( advenItemInfo.Grade ).ToLower();
                                        break;

                                    case (int)eREWARD_TYPE.HERO:
                                        sc.SpriteList[ 6 ].spriteName         = "img_hero_star_" + advenItemInfo.Grade ;
                                        sc.SpriteList[ 4 ].spriteName    = "img_item_bg" ;
                                        sc.SpriteList[ 5 ].spriteName    = "img_item_frame";
                                        break;
                                }
                                sc.TextureList[ 2 ].mainTexture                = ComUtils.AssetBundles.GetItemIcon<Texture>( resAdventureItemInfo.IconSpriteName );
                            }
                            break;
                    }
                }

                // Default state before the checks below: not claimed, bar empty, label "(0 /
                // needed)".
                sc.spriteSelect.gameObject.SetActive( false );
                sc.wearSprite.gameObject.SetActive( true );
                // Progress ratio capped at 1, e.g. amount 1500 against ChargeCnt 1000 gives 1.5,
                // capped to 1; amount 500 gives 0.5. A ChargeCnt of 0 with a positive amount gives
                // infinity, which the cap also turns into 1.
                float sliderValue                       = (float)m_MileageAmount / (float)m_MileageInfoList[ seq ].ChargeCnt;
                if ( sliderValue > 1.0 )
                    sliderValue = 1.0f;
                sc.SliderList[ 0 ].value                = 0.0f;
                sc.levelLabel.text      = string.Format( "({0} / {1})", 0, ComUtils.GetComma( m_MileageInfoList[ seq ].ChargeCnt ) );

                // A claimed row swaps the wear sprite for the selected sprite and shows the real
                // ratio and amount.
                for ( int i = 0; i < m_CompeleteStepList.Count; i++ )
                {
                    if ( m_CompeleteStepList[ i ] == seq + 1 )
                   {
                        sc.wearSprite.gameObject.SetActive( false );
                        sc.spriteSelect.gameObject.SetActive( true );
                        sc.SliderList[ 0 ].value             = sliderValue;
                        sc.levelLabel.text = string.Format( "({0} / {1})", ComUtils.GetComma( m_MileageAmount ), ComUtils.GetComma( m_MileageInfoList[ seq ].ChargeCnt ) );
                    }

                }
                // Count == seq picks the row right after the claimed ones (step Count + 1), so
                // that step shows live progress although unclaimed; e.g. claimed {1, 2} matches
                // seq 2, which is step 3.
                if ( m_CompeleteStepList.Count == seq ) 
                {
                    sc.SliderList[ 0 ].value             = sliderValue;
                    sc.levelLabel.text = string.Format( "({0} / {1})", ComUtils.GetComma( m_MileageAmount ), ComUtils.GetComma( m_MileageInfoList[ seq ].ChargeCnt ) );
                }
                // Since m_CurrentStep is Count + 1 and step is seq + 1, this matches the same row
                // as the check above and also hides its wear sprite.
                if ( step == m_CurrentStep )
                {
                    sc.wearSprite.gameObject.SetActive( false );
                }
                
    
                sc.AdventureLabel.text                  = adventureItemInfo;

                // Binds OnClickGetItem by method name; the three parameters are set by index to
                // match its argument order: ratio, step and the row's selected-sprite object.
                EventDelegate clickOop                  = new EventDelegate( this, "OnClickGetItem" );
                EventDelegate.Parameter sliderValueP    = new EventDelegate.Parameter();
                sliderValueP.value                      = sliderValue;
                sliderValueP.expectedType               = typeof( float );


                EventDelegate.Parameter stepP           = new EventDelegate.Parameter();
                stepP.value                             = step;
                stepP.expectedType                      = typeof( int );

                EventDelegate.Parameter effectObjP      = new EventDelegate.Parameter();
                effectObjP.obj                          = sc.spriteSelect.gameObject;
                effectObjP.expectedType                 = typeof( GameObject );
                clickOop.parameters[ 0 ]                = sliderValueP;
                clickOop.parameters[ 1 ]                = stepP;
                clickOop.parameters[ 2 ]                = effectObjP;

                // Cleared before adding so a recycled row keeps only the handler for the step it
                // now shows.
                sc.EventTriggerList[ 0 ].onClick.Clear();
                sc.EventTriggerList[ 0 ].onClick.Add( clickOop );
            };


            m_MileageListScroll.onInitializeItem = listItem;
            m_MileageListScroll.Init( 5 , true);

            
        }

        /// <summary>
        /// Claims only when the bar is full (ratio of at least 1) and the row's selected sprite is
        /// still inactive, meaning the step is not yet marked claimed. The marker is stored so the
        /// callback can activate it.
        /// </summary>
        private void OnClickGetItem( float SliderValue , int Step, GameObject CompleteGameObject )
        {
            if ( SliderValue >= 1 && CompleteGameObject.activeSelf == false )
            {
                m_CompleteObj = CompleteGameObject;
                WebRequest.GetMileage( m_MileageType , Step , GetMileageCallback );
            }
        }

        /// <summary>
        /// On success the server's UseRewardLevel replaces the claimed list, the current step is
        /// recomputed, the rows are rebuilt, and then the stored marker is shown and released. On
        /// failure nothing changes and m_CompleteObj keeps the stored object.
        /// </summary>
        private void GetMileageCallback(WebResponse.ResponseData response)
        {
            if ( response.Success )
            {
                WebResponseGetMileage data = WebResponseGetMileage.Create( response );
                m_CompeleteStepList        = data.mileage.current.UseRewardLevel;
                m_CurrentStep              = m_CompeleteStepList.Count + 1;
                SetList();
                m_CompleteObj.SetActive( true );
                m_CompleteObj              = null;
            }
        }

        /// <summary>
        /// Destroys the image recorded for this parent if it still exists and drops the entry; a
        /// parent with no entry is left alone.
        /// </summary>
        private void ClearCharImage( Transform parent )
        {
            GameObject old;
            if ( m_CharImageDict.TryGetValue( parent, out old ) )
            {
                // The Unity null check also treats an already destroyed object as null, so only a
                // live image is destroyed.
                if ( old != null )
                    UnityEngine.Object.Destroy( old );
                m_CharImageDict.Remove( parent );
            }
        }

        /// <summary>
        /// Places the lobby top menu two depths below this view's panel; RootView must carry a
        /// UIPanel.
        /// </summary>
        private void Start()
        {
            LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth( RootView.GetComponent<UIPanel>().depth - 2 );

        }
        
        /// <summary>
        /// Ticks once m_Time reaches one second, subtracting 1 from both the accumulator and the
        /// countdown; e.g. m_Time 1.02 leaves 0.02. Only one tick runs per frame, so a longer frame
        /// is caught up over the following frames.
        /// </summary>
        private void Update()
        {
            if ( m_Time >= 1.0f )
            {
                m_Time--;
                m_MileageUntilReset--;

                // Once the countdown reaches zero or below, the label shows zeros; the counter
                // itself keeps decreasing on later ticks.
                if ( m_MileageUntilReset <= 0 )
                {
                    m_UntilResetLabel.text = "00:00:00";
                }
                else
                {
                    // Same day check and formatting as CreateContents.
                    int day = m_MileageUntilReset / 86400;

                    string timeFormat = string.Empty;
                    if ( day > 0 )
                    {
                        int min = ( m_MileageUntilReset % 3600 ) / 60;
                        string minTime = string.Format( "{0:d2}", min );
                        timeFormat     =  ComUtils.GetFormatTimeLeftSecond( m_MileageUntilReset );
                    }
                    else
                    {
                        timeFormat = ComUtils.GetFormatTimeLeft( m_MileageUntilReset );
                    }

                    m_UntilResetLabel.text = string.Format( SingletonGO<StrMGR>.Instance.GetString( Category.OUTGAMEUI, 535 ), timeFormat );

                }
              
            }

            // The frame time is added after the check, so the first tick happens on the frame
            // after the total passes one second.
            m_Time += Time.deltaTime;
        }
        #endregion
    }
}
