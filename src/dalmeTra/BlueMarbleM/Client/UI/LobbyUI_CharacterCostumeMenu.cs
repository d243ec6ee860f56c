/*
 * Drives the lobby screen where one character's costumes are browsed by grade, previewed as 3D
 * models, worn through a server request and bought as products. OnCreate moves the lobby camera
 * and adds one empty slot per grade tab. Init runs either directly or after the costume-list
 * response. It sorts the character's cards into those slots, fills five per-grade costume lists
 * and starts coCreateChar, which loads one default model per card. After that, grade taps, list
 * callbacks and server responses all use PreIdx, the selected grade index, to pick the card, model
 * and list on show. The SkillInfo helper feeds the skill description panel, and DestroyContents
 * undoes the camera and background changes.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityHelper;
using UnityHelper.AssetBundles;
using UnityEngine;

namespace dalmeTra.BlueMarbleM.Client.UI
{
    /// <summary>
    /// Screen controller built on ViewController. It overrides OnCreate, CreateContents, BackButton
    /// and DestroyContents, and its public OnClick and OnPress methods serve as NGUI event targets.
    /// </summary>
    public sealed class LobbyUI_CharacterCostumeMenu : ViewController
    {
        /// <summary>
        /// One page of the skill description panel. Its widgets are assigned in the inspector. The
        /// enabled flag, textTitle and textDescription are filled at runtime by
        /// SetupSkillInfoPromotion, SetupSkillInfoPassive or SetupSkillInfoStatus, and
        /// SetupDisplaySkillInfo copies them into the shared labels.
        /// </summary>
        [Serializable]
        public sealed class AbilityDisplayInfo
        {
            /// <summary>
            /// NGUI UILabel with title.
            /// </summary>
            public UILabel uiLabelTitle;
            /// <summary>
            /// Backgroud image of UILabel for title.
            /// </summary>
            public UISprite uiSpriteBackground;
            /// <summary>
            /// Copied into the color of uiLabelSkillTitleBackground when this page is shown.
            /// </summary>
            public Color32 descriptionTitleBgColor;

            // Runtime variables.
            /// <summary>
            /// Flag to enable this menu.
            /// </summary>
            [HideInInspector]
            public bool enabled;
            /// <summary>
            /// Rewritten from the string table each time the page is rebuilt. Disabled promotion
            /// and passive pages get an empty description.
            /// </summary>
            [HideInInspector]
            public string textTitle;
            [HideInInspector]
            public string textDescription;
        }

        /// <summary>
        /// Groups the three description pages and the icon grid of one skill layout. The screen
        /// keeps two of these, and CurrentSkillInfo picks one from AppMGR.UseCostumeSkillSystem.
        /// Previous, Next, First and Last work on displayInfos, so Initialize must run first;
        /// SelectSkillGridGui calls it from CreateContents.
        /// </summary>
        [Serializable]
        public sealed class SkillInfo
        {
            /// <summary>
            /// NGUI UILabel with menu's title.<br />
            /// ex) Promotion(50) Skill.
            /// </summary>
            public UILabel uiLabelTitle;
            /// <summary>
            /// NGUI UISprite with title background.
            /// </summary>
            public UISprite uiSpriteTitleBackground;
            /// <summary>
            /// Menu of promotion skill.
            /// </summary>
            public AbilityDisplayInfo displayInfoPromotionSkill;
            /// <summary>
            /// Menu of status.
            /// </summary>
            public AbilityDisplayInfo displayInfoStatus;
            /// <summary>
            /// Menu of passive skill.
            /// </summary>
            public AbilityDisplayInfo displayInfoPassiveSkill;

            /// <summary>
            /// NGUI UIGrid that is container of skill icons.
            /// </summary>
            [Space(30f)]
            public UIGrid uiGridSkillIcons;

            /// <summary>
            /// Navigation order built by Initialize: promotion, then passive, then status, skipping
            /// unassigned pages. This differs from the field order above, so with all three
            /// assigned, Next(passive) gives status.
            /// </summary>
            private List<AbilityDisplayInfo> displayInfos = new List<AbilityDisplayInfo>(3);

            public void Initialize()
            {
                // Clearing first keeps repeated Initialize calls from adding the same page twice.
                displayInfos.Clear();

                if (displayInfoPromotionSkill != null)
                {
                    displayInfos.Add(displayInfoPromotionSkill);
                }

                if (displayInfoPassiveSkill != null)
                {
                    displayInfos.Add(displayInfoPassiveSkill);
                }

                if (displayInfoStatus != null)
                {
                    displayInfos.Add(displayInfoStatus);
                }
            }

            /// <summary>
            /// Shows or hides only the icon grid's GameObject, and only when its state differs. The
            /// pages and shared labels are left untouched.
            /// </summary>
            public void SetActive(bool active)
            {
                if (uiGridSkillIcons == null)
                {
                    return;
                }

                if (uiGridSkillIcons.gameObject.activeSelf != active)
                {
                    uiGridSkillIcons.gameObject.SetActive(active);
                }
            }

            /// <summary>
            /// Number of count of menu.
            /// </summary>
            public int DisplayInfoCount
            {
                // Counts assigned pages whether or not they are enabled. The arrow paging loops
                // use it as their step limit.
                get
                {
                    return displayInfos.Count;
                }
            }

            /// <summary>
            /// Count of active menu.
            /// </summary>
            public int ActiveMenuCount
            {
                // Counts the pages whose enabled flag was set by the last SetSkillDescriptionText.
                // A count above one turns the arrows on.
                get
                {
                    int count = 0;

                    if (displayInfoPromotionSkill != null && displayInfoPromotionSkill.enabled)
                    {
                        count++;
                    }

                    if (displayInfoPassiveSkill != null && displayInfoPassiveSkill.enabled)
                    {
                        count++;
                    }

                    if (displayInfoStatus != null && displayInfoStatus.enabled)
                    {
                        count++;
                    }

                    return count;
                }
            }

            /// <summary>
            /// Returns the page before displayInfo in displayInfos. It returns null when
            /// displayInfo is the first page or is not in the list, and a null argument returns
            /// displayInfoStatus. Example: with all three assigned, Previous(status) is passive,
            /// while Previous(promotion) asks Get(-1), gets null, and the caller wraps to Last.
            /// </summary>
            public AbilityDisplayInfo Previous(AbilityDisplayInfo displayInfo)
            {
                if (displayInfo == null)
                {
                    return this.displayInfoStatus;
                }

                int viewIndex = this.displayInfos.FindIndex((AbilityDisplayInfo target) =>
                {
                    return target == displayInfo;
                });

                return viewIndex >= 0 ? Get(viewIndex - 1) : null;
            }

            /// <summary>
            /// Mirror of Previous. With all three assigned, Next(promotion) is passive, and
            /// Next(status) asks Get(3) and gets null. A null argument again returns
            /// displayInfoStatus.
            /// </summary>
            public AbilityDisplayInfo Next(AbilityDisplayInfo displayInfo)
            {
                if (displayInfo == null)
                {
                    return this.displayInfoStatus;
                }

                int viewIndex = this.displayInfos.FindIndex((AbilityDisplayInfo target) =>
                {
                    return target == displayInfo;
                });

                return viewIndex >= 0 ? Get(viewIndex + 1) : null;
            }

            public AbilityDisplayInfo First
            {
                get
                {
                    // Null when no page is assigned.
                    return this.displayInfos.Count > 0 ? Get(0) : null;
                }
            }

            public AbilityDisplayInfo Last
            {
                get
                {
                    if (this.displayInfos == null)
                    {
                        return null;
                    }

                    // On an empty list the index is -1, which Get turns into null.
                    int index = this.displayInfos.Count - 1;
                    return Get(index);
                }
            }

            public AbilityDisplayInfo Get(int index)
            {
                // Bounds-checked lookup: any index outside 0 to Count-1 gives null instead of
                // throwing.
                if (index < 0 || index >= this.displayInfos.Count)
                {
                    return null;
                }

                return displayInfos[index];
            }
        }

        /// <summary>
        /// Drag state for turning the preview model about its vertical axis. It holds the pointer
        /// position and local Euler angles captured when a drag starts, the degrees turned per
        /// pixel of horizontal drag, and a dead-zone radius.
        /// </summary>
        private sealed class ModelRotationInfo
        {
            /// <summary>
            /// True from the first frame of a held drag until
            /// OnReleaseCharacterModelRotationInputSpace. While it is false, the next held frame
            /// records new start values.
            /// </summary>
            internal bool rotating;
            internal Vector3 startInputPosition;
            internal Vector3 startEulerAngle;
            internal float speed;
            internal float activationTheshold;

            /// <summary>
            /// With the defaults, a 100-pixel horizontal drag turns the model 30 degrees, and
            /// motion begins once the pointer is 0.2 pixels from where the drag started.
            /// </summary>
            internal ModelRotationInfo(float speed = 0.3f, float activationThreshold = 0.2f)
            {
                this.speed = speed;
                this.activationTheshold = activationThreshold;
            }

            /// <summary>
            /// Activation threshold squared value.<br />
            /// Model begin to rotate when squared length from first screen-space touch position and current screen-space touch positon is larger than this value.
            /// </summary>
            internal float ActivationThresholdSqr
            {
                get
                {
                    // Squared so it can be compared with Vector3.sqrMagnitude without a square
                    // root; the default 0.2 gives 0.04.
                    return this.activationTheshold * this.activationTheshold;
                }
            }
        }

        /// <summary>
        /// Widgets of one grade tab. GradeDataArray holds one per grade, indexed by grade minus
        /// one.
        /// </summary>
        [Serializable]
        public struct gradedata
        {
            public UILabel TitleLabel;
            public UISprite BG;
        }

        /// <summary>
        /// Tab background colors. The selected tab gets Yellow, height 130 and a black title; the
        /// other tabs get Gray, height 100 and a gray title.
        /// </summary>
        private static readonly Color Yellow = new Color32(250, 204, 59, 255);
        private static readonly Color Gray = new Color32(40, 86, 123, 255);

        /// <summary>
        /// Its length sets how many grade slots OnCreate adds to UserCharCardList and CharAniList.
        /// Init writes slots 0 to 5 by card grade, with SSS using slot 5.
        /// </summary>
        public gradedata[] GradeDataArray = null;
        /// <summary>
        /// Recycled list that shows SelectCostumeList. SetList gives it an item initializer and the
        /// item count.
        /// </summary>
        public UIRecycleListScroll RecycleListScroll;

        public UILabel uiLabelCostumeName;
        public UILabel uiLabelSkillTitle;
        public UISprite uiLabelSkillTitleBackground;
        public UILabel uiLabelSkillDescription;

        /// <summary>
        /// Two alternative skill layouts. SelectSkillGridGui activates the one that matches
        /// UseCostumeSkillSystem and hides the other.
        /// </summary>
        [Space(30f)]
        public SkillInfo skillInfoForNotUsingCostumeSkill = null;
        public SkillInfo skillInfoForUsingCostumeSkill = null;

        /// <summary>
        /// Sliding skill description panel. OnClickOnOff moves it between local y -232 and -336,
        /// and SetSkillDescriptionText hides it when the costume has no page to show.
        /// </summary>
        public Transform OnOffTransform;
        /// <summary>
        /// Holds the children named label(c) to label(ss). Init turns each one on when that grade
        /// has a worn costume or an enabled card table row.
        /// </summary>
        public UIGrid GradeGrid;

        /// <summary>
        /// Paging arrows, active only when more than one page is enabled.
        /// </summary>
        public GameObject ArrowObj;

        /// <summary>
        /// Script for detecting drag input on model rotation space.<br />
        /// Model will rotate when character model rotation input space is dragged.
        /// </summary>
        public UIWidget characterModelRotationInputSpace = null;
        /// <summary>
        /// Set by OnPress and cleared by OnRelease. UpdateCharacterModelRotation does nothing while
        /// it is false.
        /// </summary>
        public bool enableToRotateCharacterModel = false;

        /// <summary>
        /// DragRotation 을 통해서 캐릭터를 회전 키자면 뽑아대야 하는 값.
        /// </summary>
        private ModelRotationInfo characterModelRotationInfo = null;

        /// <summary>
        /// Return button shown while a costume other than the worn one is previewed.
        /// OnClickSetWearedReturn, OnClickGrade and a successful wear hide it.
        /// </summary>
        public GameObject ReturnObj;

        /// <summary>
        /// Text beside the panel toggle. OnCreate and an upward MoveOnOff set it to OUTGAMEUI
        /// string 330, and a downward slide sets it to 344.
        /// </summary>
        public UILabel EffectShowLabel;

        /// <summary>
        /// Seconds accumulated since the last countdown step in Update.
        /// </summary>
        float time = 0;
        /// <summary>
        /// Per-grade default models, indexed like GradeDataArray. coCreateChar and
        /// ChangeDefaultModel fill the slots, and a slot stays null for a grade with no card.
        /// </summary>
        private List<UnityEngine.Animation> CharAniList = new List<UnityEngine.Animation>();

        /// <summary>
        /// The running MoveOnOff coroutine, kept so OnClickOnOff can stop it before starting
        /// another.
        /// </summary>
        private Coroutine MoveCoroutine;

        // camera origin value
        private Vector3 PreCameraPos = Vector3.zero;
        /// <summary>
        /// Camera root pose and costume background state captured in OnCreate and written back in
        /// DestroyContents.
        /// </summary>
        private Quaternion PreCameraRotation = Quaternion.identity;

        /// <summary>
        /// Zero-based selected grade index (grade minus one). It indexes GradeDataArray,
        /// UserCharCardList and CharAniList, and SelectedCostumeList maps it back to a grade.
        /// </summary>
        private int PreIdx;
        private bool PreBGActive;

        /// <summary>
        /// Model of a costume being previewed rather than worn, kept apart from the default models
        /// in CharAniList.
        /// </summary>
        private GameObject CostumeObj;
        /// <summary>
        /// Model currently on show and the one UpdateCharacterModelRotation turns. The destroy
        /// helpers clear it when they destroy that object.
        /// </summary>
        private GameObject displayCharacterModel;

        /// <summary>
        /// One card per grade slot, filled by Init. A slot stays null when the player has no card
        /// of that grade.
        /// </summary>
        private List<UserCharCard> UserCharCardList = new List<UserCharCard>();
        /// <summary>
        /// Per-grade costume lists, cleared and refilled by Init. One entry can sit in several
        /// lists when its grade is unrecognized, such as NONE, or when it is added with isHave
        /// false.
        /// </summary>
        private List<CostumeDataList> CCostumeList = new List<CostumeDataList>();
        private List<CostumeDataList> BCostumeList = new List<CostumeDataList>();
        private List<CostumeDataList> ACostumeList = new List<CostumeDataList>();
        private List<CostumeDataList> SCostumeList = new List<CostumeDataList>();
        private List<CostumeDataList> SSCostumeList = new List<CostumeDataList>();

        /// <summary>
        /// Entries with a positive ActLimitTime. Update lowers their ActLimitTime and UseLimitTime
        /// once per second.
        /// </summary>
        private List<CostumeDataList> ActLiteCostumeList = new List<CostumeDataList>();

        /// <summary>
        /// Points at one of the five lists above rather than a copy, so the swap in
        /// ResponseCostumeChange also reorders that grade's list.
        /// </summary>
        private List<CostumeDataList> SelectCostumeList = null;

        private UserCharCard SelectedUserCharCardDataInfo = null;

        /// <summary>
        /// Item whose wear request is in flight. ResponseCostumeChange makes it WearedDisplay on
        /// success.
        /// </summary>
        private UICostumePackDisplayInfo WearingDisplay = null;
        /// <summary>
        /// Item showing the costume the selected grade wears. It is set when SetList's item
        /// initializer reports an item as worn.
        /// </summary>
        private UICostumePackDisplayInfo WearedDisplay = null;

        /// <summary>
        /// Currently displayed information of ability, promotion skill, passive skill and status.
        /// </summary>
        private AbilityDisplayInfo currentDisplayInfo = null;

        /// <summary>
        /// Prepares the screen before any data arrives. It reopens NGUI input, adds one empty card
        /// slot and one empty model slot per grade tab, resets every tab to hidden and unselected,
        /// and moves the lobby camera to the costume view. Init depends on these slots existing
        /// before it assigns cards by grade.
        /// </summary>
        public override void OnCreate(string assetName)
        {
            base.OnCreate(assetName);

            // Input is reopened here. OnClickCostumeInfo and the wear request block it again until
            // their responses arrive.
            UICamera.ignoreAllEvents = false;
            this.AllowBackKey = true;

            for (int i = 0; i < GradeDataArray.Length; i++)
            {
                UserCharCardList.Add(null);
                CharAniList.Add(null);

                GradeDataArray[i].TitleLabel.gameObject.SetActive(false);
                GradeDataArray[i].TitleLabel.color = Color.gray;
                GradeDataArray[i].BG.color = Gray;
                GradeDataArray[i].BG.height = 100;
            }

            // camera origin value
            {
                // The current camera pose and background state are saved before they change, so
                // DestroyContents can put them back.
                PreCameraPos = LobbySceneController.Instance.m_MainCameraRoot.transform.localPosition;
                PreCameraRotation = LobbySceneController.Instance.m_MainCameraRoot.transform.localRotation;
                PreBGActive = LobbySceneController.Instance.m_CostumeTransform.gameObject.activeSelf;

                LobbySceneController.Instance.m_CostumeTransform.gameObject.SetActive(true);

                // Fixed camera pose for viewing the models placed under m_CostumeTransform.
                LobbySceneController.Instance.m_MainCameraRoot.transform.localPosition = new Vector3(-3.33f, -53.33f, -5.07f);
                LobbySceneController.Instance.m_MainCameraRoot.transform.localEulerAngles = Vector3.zero;
            }

            if (this.characterModelRotationInfo == null)
            {
                // Created once, with 0.3 degrees per pixel and a 0.2-pixel dead zone.
                this.characterModelRotationInfo = new ModelRotationInfo(speed: 0.3f, activationThreshold: 0.2f);
            }

            // The initial toggle label matches the text MoveOnOff sets when the panel slides up.
            this.EffectShowLabel.text = SingletonGO<StrMGR>.Instance.GetString(
                // 스킬이펙트는
                (int)Category.OUTGAMEUI,
                330
            );
        }

        /// <summary>
        /// Settings of UI elements.
        /// </summary>
        public override void CreateContents()
        {
            // When the view manager asks for content creation, the costume list is requested; its
            // response calls Init.
            if (SingletonGO<ViewControllerMGR>.Instance.IsCallCreateContent == true)
            {
                OnClickCostumeInfo();
            }

            // SelectSkillGridGui also calls Initialize on the chosen SkillInfo, which page
            // navigation depends on.
            SelectSkillGridGui(SingletonGO<AppMGR>.Instance.UseCostumeSkillSystem);
        }

        public void Init(List<UserCharCard> userCharCardList, CCharCardInfo cCharCardInfo, List<CostumeListData> costumedatas, List<Product> products, UnityEngine.Events.UnityAction<int, int> voidMethod = null)
        {
            // Init rebuilds all screen state for one character from the player's cards, owned
            // costume records and shop products, then loads models. costumedatas is changed in
            // place: worn records are removed and the rest are sorted. The callback is kept to
            // report a successful wear on the card matching cCharCardInfo.
            this.VoidMethod = voidMethod;
            SelectCCharCardInfo = cCharCardInfo;

            // Selection resets to the first grade. coCreateChar then moves it to the card whose
            // CharIdx matches cCharCardInfo.CardIdx.
            PreIdx = 0;
            CCostumeList.Clear();
            BCostumeList.Clear();
            ACostumeList.Clear();
            SCostumeList.Clear();
            SSCostumeList.Clear();

            this.ActLiteCostumeList.Clear();

            // Runs over the grade slots made in OnCreate, not over the incoming list. If two cards
            // share a grade, the later one takes the slot. Example: a card whose table grade is A
            // goes to slot 2.
            for (int i = 0; i < UserCharCardList.Count; i++)
            {
                if (i >= userCharCardList.Count)
                {
                    continue;
                }

                CCharCardInfo charCard = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(userCharCardList[i].CharIdx);
                // A grade with no case, such as NONE, leaves every slot unchanged.
                switch ((Global.GradeIdx)charCard.Grade)
                {
                    case Global.GradeIdx.C:
                        UserCharCardList[0] = userCharCardList[i];
                        break;
                    case Global.GradeIdx.B:
                        UserCharCardList[1] = userCharCardList[i];
                        break;
                    case Global.GradeIdx.A:
                        UserCharCardList[2] = userCharCardList[i];
                        break;
                    case Global.GradeIdx.S:
                        UserCharCardList[3] = userCharCardList[i];
                        break;
                    case Global.GradeIdx.SS:
                        UserCharCardList[4] = userCharCardList[i];
                        break;
                    case Global.GradeIdx.SSS:
                        UserCharCardList[5] = userCharCardList[i];
                        break;
                }
            }

            bool isContinues = false;
            // Marks this character's newly obtained costumes as seen. Each is added once to the
            // account's CostumeNewList and removed from the lobby's pending list.
            for (int i = 0; i < LobbySceneController.Instance.NewCostumeList.Count; i++)
            {
                CostumeDataInfo costumeData = SingletonGO<TableMGR>.Instance.CostumeData.FindFromCostumeIdx(LobbySceneController.Instance.NewCostumeList[i]);
                if (costumeData != null &&
                    SelectCCharCardInfo.ResIdx == costumeData.EquipChar)
                {
                    if (SingletonGO<UserAccount>.Instance.CostumeNewList.Contains(LobbySceneController.Instance.NewCostumeList[i]) == false)
                    {
                        isContinues = true;
                        SingletonGO<UserAccount>.Instance.CostumeNewList.Add(LobbySceneController.Instance.NewCostumeList[i]);
                    }

                    // i is stepped back after RemoveAt so the element that slides into position i
                    // is checked too.
                    LobbySceneController.Instance.NewCostumeList.RemoveAt(i);
                    i--;
                }
            }

            // save costume new info
            if (isContinues == true)
            {
                UserCostumeNew userCostumePref = ComUtils.LoadInfoPrefs<UserCostumeNew>("CostumeNewPrefs", true);

                // Only the entry whose UserIdx matches the current user receives the account's
                // list. The prefs are saved even when no entry matches.
                for (int i = 0; i < userCostumePref.UserEventPrefsList.Count; i++)
                {
                    if (userCostumePref.UserEventPrefsList[i].UserIdx == SingletonGO<UserAccount>.Instance.UserInfo.UserId)
                    {
                        userCostumePref.UserEventPrefsList[i].NewList = SingletonGO<UserAccount>.Instance.CostumeNewList;
                        break;
                    }
                }

                ComUtils.SavePlayerPrefs("CostumeNewPrefs", userCostumePref, true);
            }

            // The title is the character's name and OUTGAMEUI string 326, joined by a space.
            CCharInfo charInfo = SingletonGO<TableMGR>.Instance.GetCharInfoByResIdx(cCharCardInfo.ResIdx);
            if (charInfo != null)
            {
                string name = SingletonGO<StrMGR>.Instance.GetString(charInfo.CharNameStrIdx);
                string str = SingletonGO<StrMGR>.Instance.GetString((int)Category.OUTGAMEUI, 326);
                this.uiLabelCostumeName.text = string.Format("{0} {1}", name, str);
            }

            // All five grade labels start hidden, and the two passes below turn on the grades that
            // apply.
            this.GradeGrid.gameObject.FindFromName("label(c)").SetActive(false);
            this.GradeGrid.gameObject.FindFromName("label(b)").SetActive(false);
            this.GradeGrid.gameObject.FindFromName("label(a)").SetActive(false);
            this.GradeGrid.gameObject.FindFromName("label(s)").SetActive(false);
            this.GradeGrid.gameObject.FindFromName("label(ss)").SetActive(false);

            // First pass, over worn costumes, limited to as many cards as there are grade tabs.
            for (int i = 0; i < GradeDataArray.Length; i++)
            {
                if (i >= userCharCardList.Count)
                {
                    continue;
                }

                CostumeDataInfo costumeData = SingletonGO<TableMGR>.Instance.CostumeData.FindFromCostumeIdx(userCharCardList[i].CostumeIdx);
                if (costumeData == null)
                {
                    continue;
                }

                // A grade-bound costume uses its grade's tab; any other costume uses the card's
                // position in the list. Example: EquipGrade 3 gives idx 2, which shows
                // GradeDataArray[2] and label(a).
                int idx = costumeData.EquipGrade == (int)Global.GradeIdx.NONE ? i : costumeData.EquipGrade - 1;

                GradeDataArray[idx].TitleLabel.gameObject.SetActive(true);

                if (this.GradeGrid != null)
                {
                    if (idx == 0)
                    {
                        this.GradeGrid.gameObject.FindFromName("label(c)").SetActive(true);
                    }
                    else if (idx == 1)
                    {
                        this.GradeGrid.gameObject.FindFromName("label(b)").SetActive(true);
                    }
                    else if (idx == 2)
                    {
                        this.GradeGrid.gameObject.FindFromName("label(a)").SetActive(true);
                    }
                    else if (idx == 3)
                    {
                        this.GradeGrid.gameObject.FindFromName("label(s)").SetActive(true);
                    }
                    else if (idx == 4)
                    {
                        this.GradeGrid.gameObject.FindFromName("label(ss)").SetActive(true);
                    }
                }

                // At this stage, only grade-bound costumes and costumes of a card with UserCharIdx
                // -1 become worn entries. Other worn costumes are added by the later pass through
                // costumedatas.
                if (userCharCardList[i].UserCharIdx == -1 || costumeData.EquipGrade != (int)Global.GradeIdx.NONE)
                {
                    CostumeDataList costumeDataList = new CostumeDataList();
                    costumeDataList.costumeListData = costumeData;
                    costumeDataList.IsHave = true;
                    // WearGrade idx + 1 turns the tab index back into a grade, so
                    // SetCostumeListByGrade places the entry at the front of its list.
                    costumeDataList.WearGrade = idx + 1;

                    SetCostumeListByGrade(true, (Global.GradeIdx)(idx + 1), costumeDataList);

                    // Copies the time limits from the matching owned record and then removes that
                    // record, so the later pass does not add the same costume again. j is stepped
                    // back after RemoveAt.
                    for (int j = 0; j < costumedatas.Count; j++)
                    {
                        if (userCharCardList[i].CostumeIdx == costumedatas[j].CostumeIdx)
                        {
                            costumeDataList.ActLimitTime = costumedatas[j].ActLimitTime;
                            costumeDataList.UseLimitTime = costumedatas[j].UseLimitTime;

                            if (costumeDataList.ActLimitTime > 0 && this.ActLiteCostumeList.Contains(costumeDataList) == false)
                            {
                                this.ActLiteCostumeList.Add(costumeDataList);
                            }
                            costumedatas.RemoveAt(j);
                            j--;
                        }
                    }
                }
            }

            if (this.GradeGrid != null)
            {
                // Second pass: a grade label is also shown for every card table row of this
                // character whose OnOff is above zero, even when the player has no such card.
                List<CCharCardInfo> charCards = SingletonGO<TableMGR>.Instance.CharCardInfoData.FindFromResIdx(cCharCardInfo.ResIdx);
                foreach (CCharCardInfo card in charCards)
                {
                    if (card.Grade == (int)Global.GradeIdx.C && card.OnOff > 0)
                    {
                        this.GradeGrid.gameObject.FindFromName("label(c)").SetActive(true);
                    }
                    else if (card.Grade == (int)Global.GradeIdx.B && card.OnOff > 0)
                    {
                        this.GradeGrid.gameObject.FindFromName("label(b)").SetActive(true);
                    }
                    else if (card.Grade == (int)Global.GradeIdx.A && card.OnOff > 0)
                    {
                        this.GradeGrid.gameObject.FindFromName("label(a)").SetActive(true);
                    }
                    else if (card.Grade == (int)Global.GradeIdx.S && card.OnOff > 0)
                    {
                        this.GradeGrid.gameObject.FindFromName("label(s)").SetActive(true);
                    }
                    else if (card.Grade == (int)Global.GradeIdx.SS && card.OnOff > 0)
                    {
                        this.GradeGrid.gameObject.FindFromName("label(ss)").SetActive(true);
                    }
                }

                // Reposition lays out only the active labels.
                this.GradeGrid.Reposition();
            }

            // Products are sorted by descending ProductIdx and appended before the remaining owned
            // costumes. They therefore come ahead of those costumes in each list, except any
            // costume later inserted at the front as worn.
            products.Sort(SortProductIdx);
            SetProductList(products);

            // Remaining owned costumes are ordered by costume Grade, highest first, then by
            // CostumeResIdx ascending.
            costumedatas.Sort(SortCostumeDatas);

            for (int i = 0; i < costumedatas.Count; i++)
            {
                CostumeDataInfo costumeData = SingletonGO<TableMGR>.Instance.CostumeData.FindFromCostumeIdx(costumedatas[i].CostumeIdx);
                if (costumeData == null)
                {
                    continue;
                }

                CostumeDataList costumeDataList = new CostumeDataList();
                costumeDataList.costumeListData = costumeData;
                costumeDataList.IsHave = true;
                costumeDataList.WearGrade = -1;

                // WearGrade becomes the grade of the first card wearing this costume, or stays -1
                // when no card does.
                for (int j = 0; j < userCharCardList.Count; j++)
                {
                    if (userCharCardList[j].CostumeIdx == costumedatas[i].CostumeIdx)
                    {
                        CCharCardInfo charCardInfo = SingletonGO<TableMGR>.Instance.CharCardInfoData.FindFromCardIndex(userCharCardList[j].CharIdx);
                        costumeDataList.WearGrade = charCardInfo.Grade;
                        break;
                    }
                }
                costumeDataList.ActLimitTime = costumedatas[i].ActLimitTime;
                costumeDataList.UseLimitTime = costumedatas[i].UseLimitTime;

                if (costumeDataList.ActLimitTime > 0 && this.ActLiteCostumeList.Contains(costumeDataList) == false)
                {
                    this.ActLiteCostumeList.Add(costumeDataList);
                }

                // An ITEM-type costume goes in with isHave false, which also places it in every
                // higher grade's list.
                SetCostumeListByGrade(costumeData.EquipType != (int)Global.CostumeType.ITEM, (Global.GradeIdx)costumeData.EquipGrade, costumeDataList);
            }

            // Every child of m_CostumeTransform except the first is hidden before the new models
            // load under it.
            int childcount = LobbySceneController.Instance.m_CostumeTransform.childCount;
            if (childcount > 1)
            {
                for (int i = 1; i < childcount; i++)
                {
                    LobbySceneController.Instance.m_CostumeTransform.GetChild(i).gameObject.SetActive(false);
                }
            }
            // Models load over several frames, so selection, skill text and the list appear only
            // when the coroutine reaches the matching card.
            StartCoroutine(coCreateChar(userCharCardList, cCharCardInfo.CardIdx));
        }

        /// <summary>
        /// Reference to currently used AbilityDisplayInfo.
        /// </summary>
        private SkillInfo CurrentSkillInfo
        {
            get
            {
                // Read on every access, so a change to UseCostumeSkillSystem switches which layout
                // the description code edits.
                return SingletonGO<AppMGR>.Instance.UseCostumeSkillSystem ? skillInfoForUsingCostumeSkill : skillInfoForNotUsingCostumeSkill;
            }
        }

        /// <summary>
        /// Grid settings for costume promotion and passive skills.
        /// </summary>
        /// <param name="usingCostumeSkillSystem"></param>
        private void SelectSkillGridGui(bool usingCostumeSkillSystem)
        {
            // Only the chosen layout is initialized; the hidden one keeps whatever navigation list
            // it already had.
            if (usingCostumeSkillSystem)
            {
                if (this.skillInfoForNotUsingCostumeSkill != null)
                {
                    this.skillInfoForNotUsingCostumeSkill.SetActive(false);
                }

                if (this.skillInfoForUsingCostumeSkill != null)
                {
                    this.skillInfoForUsingCostumeSkill.Initialize();
                    this.skillInfoForUsingCostumeSkill.SetActive(true);
                }
            }
            else
            {
                if (this.skillInfoForNotUsingCostumeSkill != null)
                {
                    this.skillInfoForNotUsingCostumeSkill.Initialize();
                    this.skillInfoForNotUsingCostumeSkill.SetActive(true);
                }

                if (this.skillInfoForUsingCostumeSkill != null)
                {
                    this.skillInfoForUsingCostumeSkill.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Puts one entry into its grade's list and, when isHave is false, into every higher
        /// grade's list. An unrecognized grade, such as NONE, goes into all five. In each list the
        /// entry goes first when WearGrade equals that list's grade. Example: an A entry with
        /// isHave false lands in the A, S and SS lists.
        /// </summary>
        private void SetCostumeListByGrade(bool isHave, Global.GradeIdx grade, CostumeDataList costumeDataList)
        {
            switch (grade)
            {
                case Global.GradeIdx.C:
                    InsertList(this.CCostumeList, costumeDataList, costumeDataList.WearGrade == (int)Global.GradeIdx.C);

                    if (isHave == false)
                    {
                        InsertList(this.BCostumeList, costumeDataList, costumeDataList.WearGrade == (int)Global.GradeIdx.B);
                        InsertList(this.ACostumeList, costumeDataList, costumeDataList.WearGrade == (int)Global.GradeIdx.A);
                        InsertList(this.SCostumeList, costumeDataList, costumeDataList.WearGrade == (int)Global.GradeIdx.S);
                        InsertList(this.SSCostumeList, costumeDataList, costumeDataList.WearGrade == (int)Global.GradeIdx.SS);
                    }
                    break;
                case Global.GradeIdx.B:
                    InsertList(this.BCostumeList, costumeDataList, costumeDataList.WearGrade == (int)Global.GradeIdx.B);

                    if (isHave == false)
                    {
                        InsertList(this.ACostumeList, costumeDataList, costumeDataList.WearGrade == (int)Global.GradeIdx.A);
                        InsertList(this.SCostumeList, costumeDataList, costumeDataList.WearGrade == (int)Global.GradeIdx.S);
                        InsertList(this.SSCostumeList, costumeDataList, costumeDataList.WearGrade == (int)Global.GradeIdx.SS);
                    }
                    break;
                case Global.GradeIdx.A:
                    InsertList(this.ACostumeList, costumeDataList, costumeDataList.WearGrade == (int)Global.GradeIdx.A);

                    if (isHave == false)
                    {
                        InsertList(this.SCostumeList, costumeDataList, costumeDataList.WearGrade == (int)Global.GradeIdx.S);
                        InsertList(this.SSCostumeList, costumeDataList, costumeDataList.WearGrade == (int)Global.GradeIdx.SS);
                    }
                    break;
                case Global.GradeIdx.S:
                    InsertList(this.SCostumeList, costumeDataList, costumeDataList.WearGrade == (int)Global.GradeIdx.S);

                    if (isHave == false)
                    {
                        InsertList(this.SSCostumeList, costumeDataList, costumeDataList.WearGrade == (int)Global.GradeIdx.SS);
                    }
                    break;
                case Global.GradeIdx.SS:
                    InsertList(this.SSCostumeList, costumeDataList, costumeDataList.WearGrade == (int)Global.GradeIdx.SS);
                    break;
                default:
                    InsertList(this.CCostumeList, costumeDataList, costumeDataList.WearGrade == (int)Global.GradeIdx.C);
                    InsertList(this.BCostumeList, costumeDataList, costumeDataList.WearGrade == (int)Global.GradeIdx.B);
                    InsertList(this.ACostumeList, costumeDataList, costumeDataList.WearGrade == (int)Global.GradeIdx.A);
                    InsertList(this.SCostumeList, costumeDataList, costumeDataList.WearGrade == (int)Global.GradeIdx.S);
                    InsertList(this.SSCostumeList, costumeDataList, costumeDataList.WearGrade == (int)Global.GradeIdx.SS);
                    break;
            }
        }
        /// <summary>
        /// Worn entries go to the front and others to the back; an empty list takes any entry by
        /// Add. Example: [X, Y] plus worn W gives [W, X, Y].
        /// </summary>
        private void InsertList(List<CostumeDataList> costumeDataList, CostumeDataList costumeData, bool IsWear)
        {
            if (costumeDataList.Count > 0 && IsWear == true)
            {
                costumeDataList.Insert(0, costumeData);
            }
            else
            {
                costumeDataList.Add(costumeData);
            }
        }

        /// <summary>
        /// 등급-> 인덱스
        /// </summary>
        /// <param name="costumedataA"></param>
        /// <param name="costumedataB"></param>
        /// <returns></returns>
        private int SortCostumeDatas(CostumeListData costumedataA, CostumeListData costumedataB)
        {
            // Comparison for List.Sort. A record with no costume table row compares equal to
            // anything.
            CostumeDataInfo costumeDataA = SingletonGO<TableMGR>.Instance.CostumeData.FindFromCostumeIdx(costumedataA.CostumeIdx);
            CostumeDataInfo costumeDataB = SingletonGO<TableMGR>.Instance.CostumeData.FindFromCostumeIdx(costumedataB.CostumeIdx);

            if (costumeDataA == null || costumeDataB == null)
                return 0;

            if (costumeDataA.Grade > costumeDataB.Grade) //내림차순
                return -1;
            else if (costumeDataA.Grade < costumeDataB.Grade)
                return 1;
            else
            {
                if (costumeDataA.CostumeResIdx < costumeDataB.CostumeResIdx)//오름차순
                    return -1;
                else if (costumeDataA.CostumeResIdx > costumeDataB.CostumeResIdx)
                    return 1;
            }
            return 0;
        }

        /// <summary>
        /// Wraps each shop product as an unowned entry (IsHave false, WearGrade -1). The entry is
        /// appended to its EquipGrade list, or to all five lists for an unrecognized grade.
        /// Products whose item value matches no costume are skipped.
        /// </summary>
        private void SetProductList(List<Product> products)
        {
            for (int i = 0; i < products.Count; i++)
            {
                CItemNewInfo iteminfo = SingletonGO<TableMGR>.Instance.ItemNewInfoData.FindFromItemIndex(products[i].ItemIdx);
                CostumeDataInfo costumeDataInfo = SingletonGO<TableMGR>.Instance.CostumeData.FindFromCostumeIdx(iteminfo.ItemVal);
                if (costumeDataInfo == null)
                    continue;
                CostumeDataList costumeDataList = new CostumeDataList();
                costumeDataList.ProductData = products[i];
                // Products with IsEvent 2 get ActLimitTime 1 and others get -1. Products are not
                // added to ActLiteCostumeList, so Update never counts them down.
                costumeDataList.ActLimitTime = (products[i].IsEvent == 2) ? 1 : -1;
                costumeDataList.IsHave = false;
                costumeDataList.WearGrade = -1;
                costumeDataList.costumeListData = costumeDataInfo;

                switch ((Global.GradeIdx)costumeDataInfo.EquipGrade)
                {
                    case Global.GradeIdx.C:
                        CCostumeList.Add(costumeDataList);
                        break;
                    case Global.GradeIdx.B:
                        BCostumeList.Add(costumeDataList);
                        break;
                    case Global.GradeIdx.A:
                        ACostumeList.Add(costumeDataList);
                        break;
                    case Global.GradeIdx.S:
                        SCostumeList.Add(costumeDataList);
                        break;
                    case Global.GradeIdx.SS:
                        SSCostumeList.Add(costumeDataList);
                        break;
                    default:
                        CCostumeList.Add(costumeDataList);
                        BCostumeList.Add(costumeDataList);
                        ACostumeList.Add(costumeDataList);
                        SCostumeList.Add(costumeDataList);
                        SSCostumeList.Add(costumeDataList);
                        break;
                }
            }
        }

        /// <summary>
        /// Orders products by ProductIdx, highest first.
        /// </summary>
        private int SortProductIdx(Product productA, Product productB)
        {

            if (productA.ProductIdx < productB.ProductIdx)
                return 1;
            else if (productA.ProductIdx > productB.ProductIdx)
                return -1;
            return 0;
        }

        private IEnumerator coCreateChar(List<UserCharCard> usercharCardList, int idx)
        {
            // Loads one default model per card, inactive, under m_CostumeTransform. It stores the
            // model's Animation in the slot for the card's grade, destroying any model already
            // there. When a card's CharIdx equals idx, that grade becomes selected: its tab is
            // highlighted, its model shown, and its skill pages and list built. The coroutine
            // waits one frame after each loaded card.
            Transform charTrans = LobbySceneController.Instance.m_CostumeTransform;

            for (int i = 0; i < usercharCardList.Count; i++)
            {
                UserCharCard characterCard = usercharCardList[i];
                if (characterCard == null)
                {
                    continue;
                }

                CostumeDataInfo costumeDataInfo = SingletonGO<TableMGR>.Instance.CostumeData.FindFromCostumeIdx(characterCard.CostumeIdx);
                if (costumeDataInfo == null)
                {
                    continue;
                }

                CCharCardInfo cCharCardInfo = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(characterCard.CharIdx);
                // The model name depends on the costume's resource, equip grade and type, and on
                // the card's own grade.
                string modelname = SingletonGO<TableMGR>.Instance.ResCostumeData.FindModelStrFromResCostumeIdxnGrade
                    (costumeDataInfo.CostumeResIdx,
                    (Global.GradeIdx)costumeDataInfo.EquipGrade,
                    costumeDataInfo.EquipType,
                    (Global.GradeIdx)cCharCardInfo.Grade
                    );
                // Grade minus one, the same index as GradeDataArray and PreIdx; a card with Grade
                // 1 fills slot 0.
                int arrayidx = cCharCardInfo.Grade - 1;

                string assetBundleName = Utility.CombinePath("character", modelname);
                GameObject char3d = AssetBundleManagerExtensions.LoadAndInstantiate(assetBundleName, modelname, LobbySceneController.Instance.m_CostumeTransform, true);
                char3d.SetActive(false);

                // Slots made by OnCreate are reused; an index beyond them appends the model at the
                // end of the list instead.
                if (arrayidx < CharAniList.Count)
                {
                    if (CharAniList[arrayidx] != null)
                        Destroy(CharAniList[arrayidx].gameObject);

                    CharAniList[arrayidx] = null;
                    CharAniList[arrayidx] = char3d.GetComponent<UnityEngine.Animation>();
                }
                else
                    CharAniList.Add(char3d.GetComponent<UnityEngine.Animation>());

                // Only the card the screen was opened with is selected here; the other models stay
                // hidden.
                if (characterCard.CharIdx == idx)
                {
                    PreIdx = arrayidx;
                    GradeDataArray[arrayidx].TitleLabel.color = Color.black;
                    GradeDataArray[arrayidx].BG.color = Yellow;
                    GradeDataArray[arrayidx].BG.height = 130;

                    ShowPreviewCharacterModel(CharAniList[arrayidx].gameObject);

                    SelectedUserCharCardDataInfo = characterCard;

                    CostumeDataInfo costumeDataInfo1 = SingletonGO<TableMGR>.Instance.CostumeData.FindFromCostumeIdx(SelectedUserCharCardDataInfo.CostumeIdx);

                    SetSkillDescriptionText(costumeDataInfo1, SelectedUserCharCardDataInfo.ActLimitTime);
                    SetupDisplaySkillInfo(currentDisplayInfo);

                    SelectedCostumeList();
                }
                yield return null;
            }
        }

        private void SetList(List<CostumeDataList> costumedatas)
        {
            // Binds the recycle list to costumedatas. For each item the list sets up, the
            // initializer fills it from the entry at seq and the selected grade's card, and hands
            // it the wear, preview and purchase callbacks. An item that reports itself as worn
            // becomes WearedDisplay.
            UIRecycleListScroll.OnInitializeItem initDele = delegate (UIItemDisplayInfo go, int seq)
            {
                UICostumePackDisplayInfo goScript = go as UICostumePackDisplayInfo;
                goScript.Index = seq;
                if (goScript.SetDisplay(UserCharCardList[PreIdx], costumedatas[seq], WearCostume, ShowCostume, PurchaseItem, costumedatas[seq].IsHave))
                {
                    WearedDisplay = goScript;
                }
            };
            this.RecycleListScroll.onInitializeItem = initDele;
            this.RecycleListScroll.Init(costumedatas.Count);
        }

        public void OnClickGrade(int idx)
        {
            // Switches to another grade tab. It hides any preview, swaps tab highlights and models
            // between the new and previous grades, then rebuilds the skill pages and costume list
            // for the new grade. Tapping the already selected tab does nothing.
            if (PreIdx == idx)
                return;

            if (CostumeObj != null)
            {
                CostumeObj.SetActive(false);
            }

            GradeDataArray[idx].TitleLabel.color = Color.black;
            GradeDataArray[idx].BG.color = Yellow;
            GradeDataArray[idx].BG.height = 130;

            // The new model is shown before the old one is hidden, so displayCharacterModel ends
            // on the new grade's model.
            UnityEngine.Animation character = CharAniList[idx];
            ShowPreviewCharacterModel(character.gameObject);

            GradeDataArray[PreIdx].TitleLabel.color = Color.gray;
            GradeDataArray[PreIdx].BG.color = Gray;
            GradeDataArray[PreIdx].BG.height = 100;

            UnityEngine.Animation prev = CharAniList[PreIdx];
            HidePreviewCharacterModel(prev.gameObject);

            // PreIdx is updated before the card, skill and list lookups below, because they all
            // read it.
            PreIdx = idx;

            SelectedUserCharCardDataInfo = UserCharCardList[PreIdx];
            CostumeDataInfo costumeDataInfo = SingletonGO<TableMGR>.Instance.CostumeData.FindFromCostumeIdx(SelectedUserCharCardDataInfo.CostumeIdx);

            SetSkillDescriptionText(costumeDataInfo, SelectedUserCharCardDataInfo.ActLimitTime);
            SetupDisplaySkillInfo(currentDisplayInfo);

            SelectedCostumeList();
            this.ReturnObj.SetActive(false);
        }

        private void SelectedCostumeList()
        {
            // PreIdx is zero-based and GradeIdx starts at C = 1. An index with no case, such as
            // SSS, keeps the previously selected list, or an empty list when none was selected.
            switch ((Global.GradeIdx)(PreIdx + 1))
            {
                case Global.GradeIdx.C:
                    SelectCostumeList = CCostumeList;
                    break;
                case Global.GradeIdx.B:
                    SelectCostumeList = BCostumeList;
                    break;
                case Global.GradeIdx.A:
                    SelectCostumeList = ACostumeList;
                    break;
                case Global.GradeIdx.S:
                    SelectCostumeList = SCostumeList;
                    break;
                case Global.GradeIdx.SS:
                    SelectCostumeList = SSCostumeList;
                    break;
                default:
                    if (SelectCostumeList == null)
                    {
                        SelectCostumeList = new List<CostumeDataList>();
                    }
                    break;
            }

            SetList(SelectCostumeList);
        }

        /// <summary>
        /// NGUI Event method: show display ability skill information on next scene(left direction).
        /// </summary>
        public void OnClickArrowLeft()
        {
            SetupPreviousDisplayInfo();
        }

        /// <summary>
        /// NGUI Event method: show display ability skill information on next scene(right direction).
        /// </summary>
        public void OnClickArrowRight()
        {
            SetupNextDisplayInfo();
        }

        /// <summary>
        /// NGUI Event method: Manual button event to specify promotion skill information of ability skill.
        /// </summary>
        public void OnClickButtonDisplayInfoPromotionSkill()
        {
            // Disabled pages are ignored, so a tap on an empty page keeps the current text.
            // currentDisplayInfo is not changed here, so arrow paging continues from the page it
            // last held.
            if (this.CurrentSkillInfo == null)
            {
                return;
            }

            if (this.CurrentSkillInfo.displayInfoPromotionSkill == null)
            {
                return;
            }

            if (!this.CurrentSkillInfo.displayInfoPromotionSkill.enabled)
            {
                return;
            }

            SetupDisplaySkillInfo(this.CurrentSkillInfo.displayInfoPromotionSkill);
        }

        /// <summary>
        /// NGUI Event method: Manual button event to specify passive skill information of ability skill.
        /// </summary>
        public void OnClickButtonDisplayInfoPassiveSkill()
        {
            if (this.CurrentSkillInfo == null)
            {
                return;
            }
            
            if (this.CurrentSkillInfo.displayInfoPassiveSkill == null)
            {
                return;
            }

            if (!this.CurrentSkillInfo.displayInfoPassiveSkill.enabled)
            {
                return;
            }
            
            SetupDisplaySkillInfo(this.CurrentSkillInfo.displayInfoPassiveSkill);
        }

        /// <summary>
        /// NGUI Event method: Manual button event to specify status information of ablilty skill.
        /// </summary>
        public void OnClickButtonDisplayInfoStatusSkill()
        {
            if (this.CurrentSkillInfo.displayInfoStatus == null)
            {
                return;
            }

            if (!this.CurrentSkillInfo.displayInfoStatus.enabled)
            {
                return;
            }

            SetupDisplaySkillInfo(this.CurrentSkillInfo.displayInfoStatus);
        }

        /// <summary>
        /// 승급, 패시브 스킬설명 올리고 내리는 버튼.
        /// </summary>
        public void OnClickOnOff()
        {
            // Any running slide is stopped first so two coroutines never move the panel at once.
            if (MoveCoroutine != null)
            {
                StopCoroutine(MoveCoroutine);
                MoveCoroutine = null;
            }

            // Exact comparison: the panel rests at -232 only after a finished upward slide,
            // because MoveOnOff snaps to its target. A tap while it is stopped anywhere else, for
            // example at y -280, slides it up to -232.
            if (OnOffTransform.localPosition.y == -232f)
            {
                MoveCoroutine = StartCoroutine(MoveOnOff(-336f, false));
            }
            else
            {
                MoveCoroutine = StartCoroutine(MoveOnOff(-232f, true));
            }
        }

        /// <summary>
        /// Setup previous display skill information.
        /// </summary>
        private void SetupPreviousDisplayInfo()
        {
            if (this.CurrentSkillInfo == null)
            {
                return;
            }

            // Walks backward through the pages, wrapping from the first page to Last, until it
            // reaches one whose background is active. SetSkillDescriptionText activates the
            // background of each enabled page. The loop runs at most DisplayInfoCount + 1 times.
            // Example: from status with passive disabled, it skips passive and stops on promotion.
            if (this.currentDisplayInfo != null)
            {
                int loopCount = 0;
                do
                {
                    // Get previous display ability skill.
                    this.currentDisplayInfo = CurrentSkillInfo.Previous(this.currentDisplayInfo);

                    // Iterate to last ability skill if specified display ability skill is null.
                    if (this.currentDisplayInfo == null)
                    {
                        this.currentDisplayInfo = CurrentSkillInfo.Last;
                    }

                    if (this.currentDisplayInfo.uiSpriteBackground.gameObject.activeSelf)
                    {
                        break;
                    }
                } while (loopCount++ < this.CurrentSkillInfo.DisplayInfoCount);
            }

            // With no current page, paging starts from Last.
            if (this.currentDisplayInfo == null)
            {
                this.currentDisplayInfo = this.CurrentSkillInfo.Last;
            }

            this.SetupDisplaySkillInfo(this.currentDisplayInfo);
        }

        /// <summary>
        /// Setup next display skill information.
        /// </summary>
        private void SetupNextDisplayInfo()
        {
            if (this.CurrentSkillInfo == null)
            {
                return;
            }

            // Same walk forward, wrapping from the last page to First. Example: from promotion
            // with passive disabled, it stops on status.
            if (this.currentDisplayInfo != null)
            {
                int loopCount = 0;
                do
                {
                    // Get next display ability skill.
                    this.currentDisplayInfo = CurrentSkillInfo.Next(this.currentDisplayInfo);

                    // If displayAbility do not specified, iterate it to first displayed ability skill.
                    if (this.currentDisplayInfo == null)
                    {
                        this.currentDisplayInfo = CurrentSkillInfo.First;
                    }

                    if (this.currentDisplayInfo.uiSpriteBackground.gameObject.activeSelf)
                    {
                        break;
                    }
                } while (loopCount++ < this.CurrentSkillInfo.DisplayInfoCount);
            }

            // With no current page, paging starts from First.
            if (this.currentDisplayInfo == null)
            {
                this.currentDisplayInfo = this.CurrentSkillInfo.First;
            }

            this.SetupDisplaySkillInfo(this.currentDisplayInfo);
        }

        /// <summary>
        /// Copies a page's title, title color and description into the shared labels. Disabled
        /// pages are ignored. Nothing changes while the panel is hidden, which
        /// SetSkillDescriptionText does when no page is enabled.
        /// </summary>
        private void SetupDisplaySkillInfo(AbilityDisplayInfo displayInfo)
        {
            if (displayInfo == null)
            {
                return;
            }

            if (!displayInfo.enabled)
            {
                return;
            }

            if (!this.OnOffTransform.gameObject.activeSelf)
            {
                return;
            }

            // Title.
            if (this.uiLabelSkillTitle != null)
            {
                this.uiLabelSkillTitle.text = displayInfo.textTitle;
            }

            // Title background.
            if (this.uiLabelSkillTitleBackground != null)
            {
                this.uiLabelSkillTitleBackground.color = displayInfo.descriptionTitleBgColor;
            }

            // Description.
            if (this.uiLabelSkillDescription != null)
            {
                this.uiLabelSkillDescription.text = displayInfo.textDescription;
            }
        }

        /// <summary>
        /// Setup skill information(ability).
        /// </summary>
        /// <param name="costumeDataInfo"></param>
        /// <param name="actLimitTime"></param>
        private void SetSkillDescriptionText(CostumeDataInfo costumeDataInfo, int actLimitTime)
        {
            if (costumeDataInfo == null)
            {
                return;
            }

            if (this.CurrentSkillInfo == null)
            {
                return;
            }

            // All three builders run, each setting its page's enabled flag, text and background
            // visibility, before any result is read.
            bool hasPromotionSkill = SetupSkillInfoPromotion(costumeDataInfo, actLimitTime);
            bool hasPassiveSkill = SetupSkillInfoPassive(costumeDataInfo);
            bool hasStatusInfo = SetupSkillInfoStatus(costumeDataInfo);

            bool skillEnabled = hasPromotionSkill || hasPassiveSkill || hasStatusInfo;

            // The panel shows when at least one page has content.
            this.OnOffTransform.gameObject.SetActive(skillEnabled);

            bool arrowenabled = this.CurrentSkillInfo.ActiveMenuCount > 1;

            if (this.ArrowObj != null)
            {
                this.ArrowObj.SetActive(arrowenabled);
            }

            // Default page priority is promotion, then passive, then status. Status is chosen even
            // when disabled, in which case SetupDisplaySkillInfo ignores it.
            if (this.CurrentSkillInfo.displayInfoPromotionSkill != null && this.CurrentSkillInfo.displayInfoPromotionSkill.enabled)
            {
                currentDisplayInfo = this.CurrentSkillInfo.displayInfoPromotionSkill;
            }
            else if (this.CurrentSkillInfo.displayInfoPassiveSkill != null && this.CurrentSkillInfo.displayInfoPassiveSkill.enabled)
            {
                currentDisplayInfo = this.CurrentSkillInfo.displayInfoPassiveSkill;
            }
            else
            {
                currentDisplayInfo = this.CurrentSkillInfo.displayInfoStatus;
            }

            // Setting with new ability.
            SetupDisplaySkillInfo(currentDisplayInfo);

            if (this.CurrentSkillInfo != null)
            {
                // Relays out the icon grid after the page backgrounds inside it were shown or
                // hidden.
                this.CurrentSkillInfo.uiGridSkillIcons.Reposition();
            }
        }


        private bool SetupSkillInfoPromotion(CostumeDataInfo costumeDataInfo, int actLimitTime)
        {
            // Builds the promotion page and returns whether it is enabled. It needs a PRSkill
            // other than INDEX.NONE and actLimitTime above zero. The description is the condition
            // string and effect text joined by a space. When no skill row is found, the previous
            // description stays.
            if (costumeDataInfo == null)
            {
                return false;
            }

            if (this.CurrentSkillInfo.displayInfoPromotionSkill == null)
            {
                return false;
            }

            // Skill title.
            this.CurrentSkillInfo.displayInfoPromotionSkill.textTitle =
                SingletonGO<StrMGR>.Instance.GetString((int)Category.OUTGAMEUI, 331);

            // Activate condition information.
            bool enabled = costumeDataInfo.PRSkill != (int)Global.INDEX.NONE && actLimitTime > 0 ? true : false;
            this.CurrentSkillInfo.displayInfoPromotionSkill.enabled = enabled;

            if (enabled)
            {
                // reset display text of promotion skill.
                CostumePRSkillDataInfo prSkillInfo = SingletonGO<TableMGR>.Instance.CostumePRSkillData.FindFromPRSkillIdx(costumeDataInfo.PRSkill);
                if (prSkillInfo != null)
                {
                    string condition = SingletonGO<StrMGR>.Instance.GetString(prSkillInfo.ConditionStrIdx);
                    string skillEffect = ComUtils.GetCostumeSkillText(prSkillInfo, 0);

                    this.CurrentSkillInfo.displayInfoPromotionSkill.textDescription = string.Format("{0} {1}", condition, skillEffect);
                }

                if (this.CurrentSkillInfo.displayInfoPromotionSkill.uiSpriteBackground != null)
                {
                    this.CurrentSkillInfo.displayInfoPromotionSkill.uiSpriteBackground.gameObject.SetActive(true);
                }
            }
            else
            {
                this.CurrentSkillInfo.displayInfoPromotionSkill.textDescription = string.Empty;

                if (this.CurrentSkillInfo.displayInfoPromotionSkill.uiSpriteBackground != null)
                {
                    this.CurrentSkillInfo.displayInfoPromotionSkill.uiSpriteBackground.gameObject.SetActive(false);
                }
            }

            return enabled;
        }

        private bool SetupSkillInfoPassive(CostumeDataInfo costumeDataInfo)
        {
            // Builds the passive page, enabled when PASkill is above zero; unlike promotion, no
            // time limit applies. Its row comes from the same CostumePRSkillData table as
            // promotion skills.
            if (costumeDataInfo == null)
            {
                return false;
            }

            if (this.CurrentSkillInfo.displayInfoPassiveSkill == null)
            {
                return false;
            }

            // Title of skill.
            this.CurrentSkillInfo.displayInfoPassiveSkill.textTitle =
                SingletonGO<StrMGR>.Instance.GetString((int)Category.OUTGAMEUI, 354);

            // Setting of activation condition information.
            // Detect assigned passive skill.
            bool enabled = costumeDataInfo.PASkill > 0 ? true : false;
            this.CurrentSkillInfo.displayInfoPassiveSkill.enabled = enabled;

            if (enabled)
            {
                // Setting display text of passive information.
                CostumePRSkillDataInfo paSkillInfo = SingletonGO<TableMGR>.Instance.CostumePRSkillData.FindFromPRSkillIdx(costumeDataInfo.PASkill);
                if (paSkillInfo != null)
                {
                    string condition = SingletonGO<StrMGR>.Instance.GetString(paSkillInfo.ConditionStrIdx);
                    string skillEffect = ComUtils.GetCostumeSkillText(paSkillInfo, 0);

                    this.CurrentSkillInfo.displayInfoPassiveSkill.textDescription = string.Format("{0} {1}", condition, skillEffect);
                }

                if (this.CurrentSkillInfo.displayInfoPassiveSkill.uiSpriteBackground != null)
                {
                    this.CurrentSkillInfo.displayInfoPassiveSkill.uiSpriteBackground.gameObject.SetActive(true);
                }
            }
            else
            {
                this.CurrentSkillInfo.displayInfoPassiveSkill.textDescription = string.Empty;

                if (this.CurrentSkillInfo.displayInfoPassiveSkill.uiSpriteBackground != null)
                {
                    this.CurrentSkillInfo.displayInfoPassiveSkill.uiSpriteBackground.gameObject.SetActive(false);
                }
            }

            return enabled;
        }

        private bool SetupSkillInfoStatus(CostumeDataInfo costumeDataInfo)
        {
            // Builds the status page from six stat bonuses, writing one line per bonus other than
            // INDEX.NONE. The page is enabled when any line was written.
            if (costumeDataInfo == null)
            {
                return false;
            }

            if (this.CurrentSkillInfo.displayInfoStatus == null)
            {
                return false;
            }

            // Title of skill.
            this.CurrentSkillInfo.displayInfoStatus.textTitle =
                SingletonGO<StrMGR>.Instance.GetString((int)Category.OUTGAMEUI, 355);

            // Display text of skill.
            string[] statusNames = new string[] {
                SingletonGO<StrMGR>.Instance.GetString((int)Category.OUTGAMEUI, 6),
                SingletonGO<StrMGR>.Instance.GetString((int)Category.OUTGAMEUI, 5),
                SingletonGO<StrMGR>.Instance.GetString((int)Category.OUTGAMEUI, 1),
                SingletonGO<StrMGR>.Instance.GetString((int)Category.OUTGAMEUI, 2),
                SingletonGO<StrMGR>.Instance.GetString((int)Category.OUTGAMEUI, 3),
                SingletonGO<StrMGR>.Instance.GetString((int)Category.OUTGAMEUI, 4),
            };

            // Paired with statusNames by position, so both arrays must keep the same order.
            int[] abilityNumbers = new int[] { 
				costumeDataInfo.AddStatDiceControlUP_Max,
				costumeDataInfo.AddStatDiceLucky_Max,
				costumeDataInfo.AddStatStartMoneyUP_Max,
				costumeDataInfo.AddStatBuildCostDC_Max,
				costumeDataInfo.AddStatTollCostDC_Max,
				costumeDataInfo.AddStatTakeOverDC_Max,
			};
            string descriptionForStatus = string.Empty;
            // Lines are joined by newlines with no trailing newline. Example: if only the first
            // and third bonuses are set, to 5 and 10, the text is the first name with +5, a
            // newline, then the third name with +10.
            for (int i = 0; i < abilityNumbers.Length; ++i)
            {
                if (abilityNumbers[i] != (int)Global.INDEX.NONE)
                {
                    if (descriptionForStatus.Length > 0)
                    {
                        descriptionForStatus += string.Format("\n{0} +{1}", statusNames[i], abilityNumbers[i]);
                    }
                    else
                    {
                        descriptionForStatus += string.Format("{0} +{1}", statusNames[i], abilityNumbers[i]);
                    }
                }
            }
            this.CurrentSkillInfo.displayInfoStatus.textDescription = descriptionForStatus;

            bool enabled = !string.IsNullOrEmpty(descriptionForStatus) ? true : false;
            this.CurrentSkillInfo.displayInfoStatus.enabled = enabled;

            if (enabled)
            {
                if (this.CurrentSkillInfo.displayInfoStatus.uiSpriteBackground != null)
                {
                    this.CurrentSkillInfo.displayInfoStatus.uiSpriteBackground.gameObject.SetActive(true);
                }
            }
            else
            {
                if (this.CurrentSkillInfo.displayInfoStatus.uiSpriteBackground != null)
                {
                    this.CurrentSkillInfo.displayInfoStatus.uiSpriteBackground.gameObject.SetActive(false);
                }
            }

            return enabled;
        }

        private IEnumerator MoveOnOff(float destY, bool isUp)
        {
            // Slides the panel toward destY at 360 units per second, along a direction fixed at
            // the start, then snaps to the target. Example: from -336 up to -232 covers 104 units
            // in about 0.29 seconds. OnClickOnOff passes isUp true only for the higher target,
            // -232, so each loop test matches its direction.
            Vector3 destpos = new Vector3(OnOffTransform.localPosition.x, destY, 0);
            // Normalized direction times speed, scaled by Time.deltaTime each frame.
            Vector3 forcePos = (destpos - OnOffTransform.localPosition).normalized * 360;

            if (isUp)
            {
                this.EffectShowLabel.text = SingletonGO<StrMGR>.Instance.GetString(
                    // 스킬이펙트는
                    (int)Category.OUTGAMEUI,
                    330
                );

                while (OnOffTransform.localPosition.y < destY)
                {
                    OnOffTransform.localPosition += forcePos * Time.deltaTime;
                    yield return null;
                }
            }
            else
            {
                this.EffectShowLabel.text = SingletonGO<StrMGR>.Instance.GetString(
                    (int)Category.OUTGAMEUI,
                    344
                );

                while (OnOffTransform.localPosition.y > destY)
                {
                    OnOffTransform.localPosition += forcePos * Time.deltaTime;
                    yield return null;
                }
            }

            // The last step can overshoot by up to one frame's movement. This snap leaves y
            // exactly at destY for the equality check in OnClickOnOff.
            OnOffTransform.localPosition = destpos;
        }

        private void WearCostume(int costumeidx, UICostumePackDisplayInfo uICostumePackDisplayInfo)
        {
            // Wear action of a list item. If any deck slot holds a part whose Kind equals the
            // costume's promotion or passive kind, with that skill set, a popup naming the costume
            // offers to leave through MoveShortCut. Otherwise a confirm popup sends the change
            // request for the selected grade's card.
            DeckInventory deckInventory = SingletonGO<UserAccount>.Instance.m_DeckInventory;
            List<CUserDeck> deckList = deckInventory.Slot.ConvertAll((item) => (CUserDeck)item);

            bool haveSkill = false;
            string name = string.Empty;
            for (int i = 0; i < deckList.Count; i++)
            {
                CUserDeck deck = deckList[i];
                CostumeDataInfo CostumeInfo = SingletonGO<TableMGR>.Instance.CostumeData.FindFromCostumeIdx(costumeidx);
                if (CostumeInfo == null)
                    continue;

                for (int j = 0; j < deck.UserOparts.Length; j++)
                {
                    bool haveKind = false;
                    if (CostumeInfo != null)
                    {
                        if (CostumeInfo.PRSkill > 0 && CostumeInfo.PRKind == deck.UserOparts[j].Kind)//패시브베이스라 상관 없음
                            haveKind = true;
                        else if (CostumeInfo.PASkill > 0 && CostumeInfo.PAKind == deck.UserOparts[j].Kind)//패시브베이스라 상관 없음
                            haveKind = true;
                    }


                    if (haveKind == true)
                    {
                        name = SingletonGO<StrMGR>.Instance.GetString(CostumeInfo.NameStrIdx);
                        haveSkill = true;
                        break;
                    }
                }
                if (haveSkill == true)
                    break;
            }

            if (haveSkill == true)
            {
                UI_CommonPopup.DelOk DelOkMethod = () =>
                {
                    // OK hands the lobby MoveShortCut as the action to run when it changes window.
                    LobbySceneController.Instance.m_VoidMethod = MoveShortCut;
                    LobbySceneController.Instance.ChangeWindow();
                };

                UI_CommonPopup.DelCancel DelcancleMethod = () =>
                {
                    return;
                };

                string text = string.Format(SingletonGO<StrMGR>.Instance.GetString((int)Category.OUTGAMEUI, 342), name);
                SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut(string.Empty, text, DelOkMethod, DelcancleMethod);
            }
            else
            {

                UI_CommonPopup.DelOk DelOkMethod = () =>
                {
                    this.WearingDisplay = uICostumePackDisplayInfo;

                    // Input and the back key stay blocked until ResponseCostumeChange reopens
                    // them.
                    UICamera.ignoreAllEvents = true;
                    this.AllowBackKey = false;
                    WebRequest.CostumeChange(UserCharCardList[PreIdx].UserCharIdx, costumeidx, ResponseCostumeChange);
                };

                UI_CommonPopup.DelCancel DelcancleMethod = () =>
                {
                    return;
                };

                string text = string.Format(SingletonGO<StrMGR>.Instance.GetString((int)Category.OUTGAMEUI, 338), uICostumePackDisplayInfo.nameLabel.text);
                SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut(string.Empty, text, DelOkMethod, DelcancleMethod);
            }
        }

        private void ResponseCostumeChange(WebResponse.ResponseData response)
        {
            // Runs for every response. On success it moves the worn mark, refreshes the card from
            // the inventory and moves the worn entry to the front of the shown list. It then
            // rebuilds the skill pages, default model and list, and reports to VoidMethod when
            // this is the opening card. Input reopens whether or not the request succeeded.
            if (response.Success == true)
            {
                WearedDisplay.SetWearStat(false, UserCharCardList[PreIdx].UserCharIdx);
                WearedDisplay = WearingDisplay;
                WearedDisplay.SetWearStat(true, UserCharCardList[PreIdx].UserCharIdx);

                // The local slot is updated first and then replaced by the inventory's card for
                // the same UserCharIdx. The loop below reads that card's CostumeIdx.
                UserCharCardList[PreIdx].CostumeIdx = WearedDisplay.CostumeIdx;

                UserCharCard userCharCard = SingletonGO<UserAccount>.Instance.m_OwnCharacterInventory.GetSlotByUserIndex(UserCharCardList[PreIdx].UserCharIdx);
                UserCharCardList[PreIdx] = userCharCard;


                // Swaps the newly worn owned entry with the first one. Example: [X, Y, Z] with Z
                // now worn becomes [Z, Y, X].
                for (int i = 0; i < SelectCostumeList.Count; i++)
                {
                    if (SelectCostumeList[i].IsHave == true && (UserCharCardList[PreIdx].CostumeIdx == SelectCostumeList[i].costumeListData.CostumeIdx))
                    {
                        CostumeDataList switchingDataA = SelectCostumeList[i];
                        CostumeDataList switchingDataB = SelectCostumeList[0];

                        switchingDataA.ActLimitTime = UserCharCardList[PreIdx].ActLimitTime;
                        switchingDataA.UseLimitTime = SelectCostumeList[i].UseLimitTime;
                        SelectCostumeList[0] = switchingDataA;
                        SelectCostumeList[i] = switchingDataB;
                        break;
                    }
                }

                SelectedUserCharCardDataInfo = UserCharCardList[PreIdx];
                CostumeDataInfo costumeDataInfo = SingletonGO<TableMGR>.Instance.CostumeData.FindFromCostumeIdx(UserCharCardList[PreIdx].CostumeIdx);

                SetSkillDescriptionText(costumeDataInfo, SelectedUserCharCardDataInfo.ActLimitTime);
                SetupDisplaySkillInfo(currentDisplayInfo);

                // ChangeDefaultModel destroys the old default and any preview before it loads the
                // new default.
                ChangeDefaultModel(UserCharCardList[PreIdx].CostumeIdx);
                SelectedCostumeList();

                // Only a wear on the card the screen was opened with is reported to the caller.
                if (SelectCCharCardInfo.CardIdx == UserCharCardList[PreIdx].CharIdx)
                {
                    if (VoidMethod != null)
                    {
                        VoidMethod(userCharCard.CostumeIdx, userCharCard.ActLimitTime);
                    }
                }

                this.ReturnObj.SetActive(false);
            }

            UICamera.ignoreAllEvents = false;
            this.AllowBackKey = true;
        }

        private void ShowCostume(int costumeidx, int actLimitTime)
        {
            // Preview action of a list item. Any earlier preview is destroyed first, so at most
            // one preview model exists at a time.
            DestroyPreviewCharacterModel(CostumeObj);

            CostumeDataInfo costumeDataInfo = SingletonGO<TableMGR>.Instance.CostumeData.FindFromCostumeIdx(costumeidx);
            if (costumeDataInfo == null)
                return;

            // Previewing the costume the grade already wears shows the default model again and
            // hides the return button.
            if (UserCharCardList[PreIdx].CostumeIdx != costumeidx)
            {
                UnityEngine.Animation defaultChar = CharAniList[PreIdx];
                HidePreviewCharacterModel(defaultChar.gameObject);

                // PreIdx + 1 is the selected grade, so the preview model matches the tab's grade.
                string modelname = SingletonGO<TableMGR>.Instance.ResCostumeData.FindModelStrFromResCostumeIdxnGrade(
                    costumeDataInfo.CostumeResIdx,
                    (Global.GradeIdx)costumeDataInfo.EquipGrade,
                    costumeDataInfo.EquipType,
                    (Global.GradeIdx)(PreIdx + 1));


                string assetBundleName = Utility.CombinePath("character", modelname);

                GameObject animationCharacter = AssetBundleManagerExtensions.LoadAndInstantiate(assetBundleName, modelname, LobbySceneController.Instance.m_CostumeTransform, true);

                // The model is kept as CostumeObj so the next preview, a grade switch or
                // ChangeDefaultModel can remove or hide it. It is also kept as
                // displayCharacterModel so drags turn it.
                this.CostumeObj = animationCharacter;
                this.displayCharacterModel = this.CostumeObj;

                // The skill pages describe the previewed costume, using the list item's
                // actLimitTime.
                SetSkillDescriptionText(costumeDataInfo, actLimitTime);
                SetupDisplaySkillInfo(currentDisplayInfo);

                ShowPreviewCharacterModel(this.displayCharacterModel);

                this.ReturnObj.SetActive(true);
            }
            else
            {
                ShowPreviewCharacterModel(CharAniList[PreIdx].gameObject);
                this.ReturnObj.SetActive(false);
            }
        }

        public void OnClickSetWearedReturn()
        {
            // Ends a preview. The preview is hidden rather than destroyed, the default model
            // returns, and the skill pages go back to the worn costume taken from WearedDisplay.
            if (CostumeObj != null)
                CostumeObj.SetActive(false);

            // chane active model to default.
            UnityEngine.Animation defaultChar = CharAniList[PreIdx];
            ShowPreviewCharacterModel(defaultChar.gameObject);

            SelectedUserCharCardDataInfo = UserCharCardList[PreIdx];
            CostumeDataInfo costumeDataInfo = SingletonGO<TableMGR>.Instance.CostumeData.FindFromCostumeIdx(this.WearedDisplay.CostumeIdx);

            SetSkillDescriptionText(costumeDataInfo, SelectedUserCharCardDataInfo.ActLimitTime);
            SetupDisplaySkillInfo(currentDisplayInfo);

            this.ReturnObj.SetActive(false);
        }

        /// <summary>
        /// Destroy preview character model.
        /// </summary>
        /// <param name="characterModel"></param>
        private void DestroyPreviewCharacterModel(GameObject characterModel)
        {
            if (characterModel == null)
            {
                return;
            }

            // Clearing displayCharacterModel keeps rotation and ShowPreviewCharacterModel from
            // touching an object that is being destroyed.
            if (this.displayCharacterModel != null)
            {
                if (characterModel.Equals(this.displayCharacterModel))
                {
                    this.displayCharacterModel = null;
                }
            }

            // Destroy takes effect at the end of the frame, unlike the immediate variant below.
            GameObject.Destroy(characterModel);
        }

        /// <summary>
        /// Destroy preview character model immediately.
        /// </summary>
        /// <param name="characterModel"></param>
        private void DestroyImmediatePreviewCharacterModel(GameObject characterModel)
        {
            if (characterModel == null)
            {
                return;
            }

            if (this.displayCharacterModel != null)
            {
                if (characterModel.Equals(this.displayCharacterModel))
                {
                    this.displayCharacterModel = null;
                }
            }

            // Used by DestroyObjAll for default models, so they are gone before
            // Resources.UnloadUnusedAssets runs.
            GameObject.DestroyImmediate(characterModel);
        }

        /// <summary>
        /// Show preview character model.
        /// </summary>
        /// <param name="characterModel"></param>
        private void ShowPreviewCharacterModel(GameObject characterModel)
        {
            if (characterModel == null)
            {
                return;
            }

            // Showing the model already on show does nothing. The previous model is not hidden
            // here, so callers hide it themselves.
            if (this.displayCharacterModel != null)
            {
                if (characterModel.Equals(this.displayCharacterModel))
                {
                    return;
                }
            }

            characterModel.SetActive(true);

            this.displayCharacterModel = characterModel;
        }

        /// <summary>
        /// Hide preview character model.
        /// </summary>
        /// <param name="characterModel"></param>
        private void HidePreviewCharacterModel(GameObject characterModel)
        {
            if (characterModel == null)
            {
                return;
            }

            characterModel.SetActive(false);

            // 모델이 돌아가 있을 수 있기 때문에.
            // 보이지 않을 경우 원위치하도록 한다.
            characterModel.transform.localEulerAngles = Vector3.zero;
        }

        /// <summary>
        /// To buyer costume item.
        /// </summary>
        /// <param name="product"></param>
        private void PurchaseItem(Product product)
        {
            // The popup receives the product under the key PakageItemList. Its depth is set to
            // this view's panel depth minus three, and the attempt is logged with
            // AnalyticsManager.
            Dictionary<string, object> param = new Dictionary<string, object>();
            param.Add("PakageItemList", product);

            UI_CostumePackagePopup PackagePopup  = SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(Global.AssetBundlePathes.Ui_Prefab_Popup, Global.UI_COSTUMEPACKAGEPOPUP,transform, param, PakageCallBack, null) as UI_CostumePackagePopup;
            PackagePopup.SettingDepth(this.RootView.GetComponent<UIPanel>().depth - 3);
            MonoSingleton<AnalyticsManager>.Instance.ShopBuyProductTry(product);
        }

        private void PakageCallBack(Dictionary<string, object> dic)
        {
            if (dic == null) return;

            // Only a result carrying RemovePakage triggers a refresh: the preview is hidden and
            // the costume list requested again.
            if (dic.ContainsKey("RemovePakage"))
            {
                if (CostumeObj != null)
                {
                    CostumeObj.SetActive(false);
                }

                OnClickCostumeInfo();
            }
        }

        public void OnClickCostumeInfo()
        {
            // Input and the back key stay blocked until ResponseCostumeList runs. The request uses
            // the ResIdx of the selected grade's card, so that slot must be filled.
            UICamera.ignoreAllEvents = true;
            this.AllowBackKey = false;

            int resIdx = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(UserCharCardList[PreIdx].CharIdx).ResIdx;
            WebRequest.CostumeList(resIdx, ResponseCostumeList);
        }

        private void ResponseCostumeList(WebResponse.ResponseData response)
        {
            if (response.Success == true)
            {
                // On success, the player's cards of the same character are gathered and passed to
                // Init with the server's current costumes and products.
                WebResponseCostumeList costumelist = WebResponseCostumeList.Create(response);

                CCharCardInfo charCardInfo = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(UserCharCardList[PreIdx].CharIdx);

                List<UserCharCard>[] UserCharCardListByType = SingletonGO<TableMGR>.Instance.GetOneByTypeofUserCharCardList();

                List<UserCharCard> userCharCardList = new List<UserCharCard>();
                List<UserCharCard> ChatCardList = new List<UserCharCard>();

                // Candidate cards come from the first two lists returned by
                // GetOneByTypeofUserCharCardList.
                ChatCardList.AddRange(UserCharCardListByType[0]);
                ChatCardList.AddRange(UserCharCardListByType[1]);

                List<CCharCardInfo> _charcardlist = SingletonGO<TableMGR>.Instance.GetCharCardInfoByResIdx(charCardInfo.ResIdx);

                // Keeps each card whose CharIdx equals the CardIdx of a card table row with this
                // ResIdx, in table-row order.
                for (int i = 0; i <_charcardlist.Count; i++)
                {
                    for (int j = 0; j < ChatCardList.Count; j++)
                    {
                        if (_charcardlist[i].CardIdx == ChatCardList[j].CharIdx)
                        {
                            userCharCardList.Add(ChatCardList[j]);
                        }
                    }
                }

                // No callback is passed, so Init sets VoidMethod to null.
                Init(userCharCardList, charCardInfo, costumelist.costumes.current, costumelist.products);
            }

            UICamera.ignoreAllEvents = false;
            this.AllowBackKey = true;
        }

        private bool GetWeard(UICostumePackDisplayInfo uICostumePackDisplayInfo)
        {
            // True when the given item is the one marked as worn, compared by reference.
            return (uICostumePackDisplayInfo == WearedDisplay);
        }

        /// <summary>
        /// Change preview charracter character model.
        /// </summary>
        /// <param name="costumeIdx"></param>
        private void ChangeDefaultModel(int costumeIdx)
        {
            // Both the preview and the selected grade's default model are destroyed before the new
            // default, for the worn costume at this grade, is loaded into the same CharAniList
            // slot.
            DestroyPreviewCharacterModel(CostumeObj);
            DestroyPreviewCharacterModel(CharAniList[PreIdx].gameObject);

            CostumeDataInfo costumeDataInfo = SingletonGO<TableMGR>.Instance.CostumeData.FindFromCostumeIdx(costumeIdx);
            if (costumeDataInfo == null)
            {
                return;
            }

            string modelname = SingletonGO<TableMGR>.Instance.ResCostumeData.FindModelStrFromResCostumeIdxnGrade
                (costumeDataInfo.CostumeResIdx,
                (Global.GradeIdx)costumeDataInfo.EquipGrade,
                costumeDataInfo.EquipType,
                (Global.GradeIdx)(PreIdx + 1)
                );
            string assetBundleName = Utility.CombinePath("character", modelname);

            GameObject animationCharacter = AssetBundleManagerExtensions.LoadAndInstantiate(assetBundleName, modelname, LobbySceneController.Instance.m_CostumeTransform, true);

            CharAniList[PreIdx] = animationCharacter.GetComponent<UnityEngine.Animation>();

            // CostumeObj holds only preview models, so the new default model is not kept there
            // and the next ShowCostume does not destroy it.
            this.CostumeObj = null;

            // update load model on renderer display.
            if (this.displayCharacterModel != null)
            {
                if (this.displayCharacterModel.Equals(animationCharacter))
                {
                    // rendering display model is same with changed.
                    return;
                }
                else
                {
                    // destroy old model.
                    GameObject.Destroy(this.displayCharacterModel);
                }
            }

            this.displayCharacterModel = animationCharacter;
        }

        /// <summary>
        /// Card the screen was opened with; a wear on it is reported through VoidMethod.
        /// </summary>
        private CCharCardInfo SelectCCharCardInfo;

        /// <summary>
        /// Callback set by Init. After a successful wear it receives the new CostumeIdx and
        /// ActLimitTime.
        /// </summary>
        private UnityEngine.Events.UnityAction<int, int> VoidMethod;

        /// <summary>
        /// Called by Event Trigger (NGUI) component after model rotation input space is pressed.
        /// </summary>
        public void OnPressCharacterModelRotationInputSpace()
        {
            this.enableToRotateCharacterModel = true;
        }

        /// <summary>
        /// Called by Event Trigger (NGUI) componnet after model rotation input space is relased.
        /// </summary>
        public void OnReleaseCharacterModelRotationInputSpace()
        {
            this.enableToRotateCharacterModel = false;

            // initialize flag value of rotation input information.
            if (this.characterModelRotationInfo != null)
            {
                // Resetting rotating makes the next press record fresh start values instead of
                // continuing the old drag.
                this.characterModelRotationInfo.rotating = false;
            }
        }

        private void Update()
        {
            // Counts down time limits once per whole second of accumulated time. Example: with
            // 0.4-second frames, time runs 0.4, 0.8, 1.2. On the frame at 1.2, every entry loses
            // one from ActLimitTime and UseLimitTime, and time restarts at 0 plus this frame's
            // delta, dropping the extra 0.2.
            if (this.ActLiteCostumeList.Count > 0)
            {
                for (int i = 0; i < this.ActLiteCostumeList.Count; i++)
                {
                    if (time >= 1)
                    {
                        this.ActLiteCostumeList[i].ActLimitTime--;
                        this.ActLiteCostumeList[i].UseLimitTime--;

                        // Held at 1 inside the loop so every later entry in the same frame is
                        // decremented too.
                        time = 1f;
                    }
                }
                if (time >= 1)
                {
                    time = 0f;
                }
                time += Time.deltaTime;
            }

            // Rotation is checked every frame, whether or not a countdown is active.
            UpdateCharacterModelRotation();
        }

        /// <summary>
        /// Try rotate character model when mouse left button is down and character model rotation input space is enabled.
        /// </summary>
        private void UpdateCharacterModelRotation()
        {
            // Check flag first.
            if (!this.enableToRotateCharacterModel)
            {
                return;
            }

            // Touch event validation(only mouse left button).
            if (!Input.GetMouseButton((int)Global.MouseButton.LEFT))
            {
                return;
            }

            // Check input header object.
            if (this.characterModelRotationInfo == null)
            {
                return;
            }

            // Check rendering character model to be rotate.
            if (this.displayCharacterModel == null)
            {
                return;
            }

            Vector3 currentInputPosition = Input.mousePosition;
            // The first held frame records the start pointer and angles. Later frames set the
            // angle from the total drag since then, not from frame-to-frame motion.
            if (!this.characterModelRotationInfo.rotating)
            {
                this.characterModelRotationInfo.startInputPosition = currentInputPosition;
                this.characterModelRotationInfo.startEulerAngle = this.displayCharacterModel.transform.localEulerAngles;

                this.characterModelRotationInfo.rotating = true;
            }
            else
            {
                Vector3 inputDelta = currentInputPosition - this.characterModelRotationInfo.startInputPosition;

                // Activation for model rotation.
                if (inputDelta.sqrMagnitude >= this.characterModelRotationInfo.ActivationThresholdSqr)
                {
                    float xAngle = this.characterModelRotationInfo.startEulerAngle.x;
                    // Only yaw changes, and dragging right lowers it. Example: a 100-pixel drag to
                    // the right at speed 0.3 sets yaw to the start value minus 30 degrees.
                    float yAngle = this.characterModelRotationInfo.startEulerAngle.y - inputDelta.x * this.characterModelRotationInfo.speed;
                    float zAngle = this.characterModelRotationInfo.startEulerAngle.z;

                    Vector3 eulerValue = new Vector3(xAngle, yAngle, zAngle);
                    this.displayCharacterModel.transform.localEulerAngles = eulerValue;
                }
            }
        }

        private void DestroyObjAll()
        {
            // Destroys every default model immediately and the preview at frame end, then asks
            // Unity to unload assets nothing references any more.
            for (int i = 0; i < CharAniList.Count; i++)
            {
                UnityEngine.Animation ani = CharAniList[i];
                if (ani == null)
                    continue;
                DestroyImmediatePreviewCharacterModel(ani.gameObject);
            }

            DestroyPreviewCharacterModel(CostumeObj);

            Resources.UnloadUnusedAssets();
        }


        protected override void BackButton()
        {
            // Ignored while a request blocks the back key. Clears the lobby's pending action so
            // ChangeWindow runs none, then tears this view down.
            if (this.AllowBackKey == true)
            {
                LobbySceneController.Instance.m_VoidMethod = null;
                LobbySceneController.Instance.ChangeWindow();

                DestroyWindow();
            }
        }

        public override void DestroyContents()
        {
            // Models are destroyed before the camera and background state saved in OnCreate are
            // restored and the lobby's own model is rebuilt.
            DestroyObjAll();

            LobbySceneController.Instance.m_MainCameraRoot.transform.localPosition = PreCameraPos;
            LobbySceneController.Instance.m_MainCameraRoot.transform.localRotation = PreCameraRotation;
            LobbySceneController.Instance.m_CostumeTransform.gameObject.SetActive(PreBGActive);

            LobbySceneController.Instance.SetLobby3dModelCharacter();
        }

        void DestroyWindow()
        {
            // Cleans up before the view manager removes this controller.
            DestroyContents();
            SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this);
        }


        private void MoveShortCut()
        {
            // Runs as the lobby's action after ChangeWindow; the models are destroyed before the
            // jump to shortcut 2.
            DestroyObjAll();
            ComUtils.ShortCut.MoveShortCut(2);
        }
    }
}
