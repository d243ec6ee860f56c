/*
 * Fills and runs a popup that shows one costume's details: name, description, icon, grade frame,
 * who may equip it, and up to three skill panels (promotion skill, passive skill, stat bonuses).
 * CreateContents picks one of two serialized SkillInfo layouts by the app-wide costume skill flag
 * and builds its panel list. Init then writes each panel's title, text and enabled state, picks a
 * starting panel and shows it in the shared title and description labels. The arrow handlers step
 * through that list, skipping panels whose background is hidden, and confirm closes the view
 * before running the stored callback.
 */
namespace dalmeTra.BlueMarbleM.Client.UI
{
    using System;
    using UnityEngine;

    public sealed class LobbyUI_Costume_Detail_Info_Popup : ViewController
    {
        /// <summary>
        /// Optional callback stored by Init and run by OnClickConfirm after the view is removed;
        /// when null, confirm only closes.
        /// </summary>
        public LobbyUI_Costume_Detail_Info_Popup.OnButtonMethod onButtonMethod;
        public UILabel CostumeTitleLabel;
        public UILabel LimitEquipLabel;
        public UILabel DescLabel;
        public UISprite SkillTitleSprite;
        public UILabel SkillTitleLabel;
        public UILabel SkillDescLabel;
        public UITexture IconTexture;
        public UISprite GradeFrameSprite;
        public UISprite GradeBGSprite;
        /// <summary>
        /// Two alternative panel layouts assigned in the inspector; only the one CurrentSkillInfo
        /// returns is filled, shown and navigated.
        /// </summary>
        public SkillInfo skillInfoForNotUsingCostumeSkill;
        public SkillInfo skillInfoForUsingCostumeSkill;
        public GameObject ArrowObj;
        public UILabel ConfirmLabel;
        /// <summary>
        /// Panel now shown in the skill labels; Init sets it and the arrow handlers move it along
        /// the current SkillInfo's list.
        /// </summary>
        private AbilityDisplayInfo currentDisplayInfo;

        public override void CreateContents()
        {
            base.CreateContents();
            // Activates the grid matching the flag and runs Initialize on it, which builds the
            // list that First, Last, Previous and Next read; until this runs that list is empty
            // and arrow navigation finds nothing.
            this.SelectSkillGridGui(SingletonGO<AppMGR>.Instance.UseCostumeSkillSystem);
        }

        /// <summary>
        /// Fills the popup for one costume. A null costume returns before anything changes. state
        /// picks the confirm label text for 0, 1 or 2; any other value leaves the label empty.
        /// </summary>
        public void Init(CostumeDataInfo costumeDataInfo, int lengthtime, int state, OnButtonMethod buttonMethod = null)
        {
            if (costumeDataInfo == null)
            {
                return;
            }
            var chkMessage = string.Empty;
            if (state == 0)
            {
                chkMessage = SingletonGO<StrMGR>.Instance.GetString(0xf, 0x60);
            }
            else if (state == 1)
            {
                chkMessage = SingletonGO<StrMGR>.Instance.GetString(0xf, 0x103);
            }
            else if (state == 2)
            {
                chkMessage = SingletonGO<StrMGR>.Instance.GetString(0xf, 0xd);
            }
            this.ConfirmLabel.text = chkMessage;

            this.onButtonMethod = buttonMethod;
            // The callback is stored before this check, so without a SkillInfo layout confirm
            // still has it, but everything after, including AllowBackKey, is skipped.
            if (this.CurrentSkillInfo == null)
            {
                return;
            }
            // The three setups each write their panel's enabled flag and background visibility,
            // which the starting-panel choice, ActiveMenuCount and the arrow navigation all read
            // afterwards.
            bool promotionSkillEnabled = this.SetupSkillInfoPromotion(costumeDataInfo, lengthtime);
            bool passiveSkillEnabled = this.SetupSkillInfoPassive(costumeDataInfo);
            bool statusSkillEnabled = this.SetupSkillInfoStatus(costumeDataInfo);
            // Arrows appear only when at least two panels are enabled; with one or none there is
            // nothing to step to.
            bool active = (this.CurrentSkillInfo.ActiveMenuCount > 1) ? true : false;
            if (this.ArrowObj != null)
            {
                this.ArrowObj.SetActive(active);
            }
            var costumeName = SingletonGO<StrMGR>.Instance.GetString(costumeDataInfo.NameStrIdx);
            if (this.CostumeTitleLabel != null)
            {
                this.CostumeTitleLabel.text = costumeName;
            }
            // With no enabled panel the description label gets a fallback text; when the status
            // panel exists, SetupDisplayInfo later writes that same fallback because the disabled
            // status panel is chosen.
            if (!promotionSkillEnabled && !passiveSkillEnabled && !statusSkillEnabled)
            {
                var descString = SingletonGO<StrMGR>.Instance.GetString(0x1d, 0x153);
                if (this.SkillDescLabel != null)
                {
                    this.SkillDescLabel.text = descString;
                }
            }
            // The equip restriction line is built from one format string; EquipGrade -1 means no
            // grade requirement, so only the character name fills it.
            var charInfo = SingletonGO<TableMGR>.Instance.GetCharInfoByResIdx(costumeDataInfo.EquipChar);
            string format = SingletonGO<StrMGR>.Instance.GetString(0xf, 990);
            var characterName = SingletonGO<StrMGR>.Instance.GetString(charInfo.CharNameStrIdx);
            if (costumeDataInfo.EquipGrade == -1)
            {
                this.LimitEquipLabel.text = string.Format(format, characterName);
            }
            else
            {
                string strNumber = SingletonGO<TableMGR>.Instance.CharacterGradeConverter(costumeDataInfo.EquipGrade);
                // For EquipType 1 the grade is first placed in its own requirement text, that text
                // fills the format, and the character name is appended after a space; any other
                // type passes grade and name as the format's two arguments.
                if (costumeDataInfo.EquipType == 1)
                {
                    var gradeFormat = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 420);
                    string gradeRequire = string.Format(gradeFormat, strNumber);
                    string forAll = string.Format(format, gradeRequire);
                    this.LimitEquipLabel.text = string.Format("{0} {1}", forAll, characterName);
                }
                else
                {
                    this.LimitEquipLabel.text = string.Format(format, strNumber, characterName);
                }
            }
            string desc = SingletonGO<StrMGR>.Instance.GetString(costumeDataInfo.DescStrIdx);
            if (this.DescLabel != null)
            {
                this.DescLabel.text = desc;
            }
            // The icon comes from the resource table entry for the costume's resource index.
            // Background and frame sprite names are fixed prefixes plus the lowercased grade text,
            // so the atlas needs a sprite for each grade string.
            ResCostumeDataInfo resCostumeInfo = SingletonGO<TableMGR>.Instance.ResCostumeData.FindFromResCostumeIdx(costumeDataInfo.CostumeResIdx);
            this.IconTexture.mainTexture = ComUtils.AssetBundles.GetCostumeIcon<Texture>(resCostumeInfo.IconFileName);
            this.GradeBGSprite.spriteName = "img_character_bg_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(costumeDataInfo.Grade).ToLower();
            this.GradeFrameSprite.spriteName = "img_character_frame_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(costumeDataInfo.Grade).ToLower();
            // Starting panel priority: promotion if enabled, then passive if enabled, else the
            // status panel whether or not it is enabled; a disabled status panel makes
            // SetupDisplayInfo show fallback title and text.
            if ((this.CurrentSkillInfo.displayInfoPromotionSkill != null) && this.CurrentSkillInfo.displayInfoPromotionSkill.enabled)
            {
                this.currentDisplayInfo = this.CurrentSkillInfo.displayInfoPromotionSkill;
            }
            else if ((this.CurrentSkillInfo.displayInfoPassiveSkill != null) && this.CurrentSkillInfo.displayInfoPassiveSkill.enabled)
            {
                this.currentDisplayInfo = this.CurrentSkillInfo.displayInfoPassiveSkill;
            }
            else
            {
                this.currentDisplayInfo = this.CurrentSkillInfo.displayInfoStatus;
            }
            this.SetupDisplayInfo(this.currentDisplayInfo);
            // Lets the grid lay out again after panel backgrounds were shown or hidden above.
            if (this.CurrentSkillInfo.uiGridSkillIcons != null)
            {
                this.CurrentSkillInfo.uiGridSkillIcons.Reposition();
            }
            // Input and the back key are turned on only after the popup is fully filled; the early
            // returns above leave both as they were.
            UICamera.ignoreAllEvents = false;
            this.AllowBackKey = true;
        }

        /// <summary>
        /// Both arrows wrap around the panel list, so stepping left from the first panel lands on
        /// the last one.
        /// </summary>
        public void OnClickArrowLeft()
        {
            this.SetupPreviousDisplayInfo();
        }

        public void OnClickArrowRight()
        {
            this.SetupNextDisplayInfo();
        }

        /// <summary>
        /// Panel buttons show their panel only when it exists and is enabled. They do not update
        /// currentDisplayInfo, so the next arrow step starts from the panel that Init or the last
        /// arrow step chose.
        /// </summary>
        public void OnClickButtonDisplayInfoPromotionSkill()
        {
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
            this.SetupDisplayInfo(this.CurrentSkillInfo.displayInfoPromotionSkill);
        }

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
            this.SetupDisplayInfo(this.CurrentSkillInfo.displayInfoPassiveSkill);
        }

        /// <summary>
        /// Shows the status panel when it exists and is enabled, leaving currentDisplayInfo
        /// unchanged.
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
            this.SetupDisplayInfo(this.CurrentSkillInfo.displayInfoStatus);
        }

        /// <summary>
        /// Which layout is live depends on AppMGR.UseCostumeSkillSystem at each read;
        /// CreateContents activated the same one, so all calls agree as long as the flag does not
        /// change while the popup is open.
        /// </summary>
        public SkillInfo CurrentSkillInfo
        {
            get
            {
                return SingletonGO<AppMGR>.Instance.UseCostumeSkillSystem ? this.skillInfoForUsingCostumeSkill : this.skillInfoForNotUsingCostumeSkill;
            }
        }

        /// <summary>
        /// Sets the promotion panel's title, enabled state, description and background. It is
        /// enabled for any PRSkill other than -1, so 0 counts as a skill. The description joins the
        /// condition string and the skill text with a space; with no table entry for the index the
        /// panel stays enabled but keeps whatever description it held. Returns the enabled state,
        /// or false when the costume or panel is missing.
        /// </summary>
        private bool SetupSkillInfoPromotion(CostumeDataInfo costumeDataInfo, int lengthtime)
        {
            if (costumeDataInfo == null)
            {
                return false;
            }
            if (this.CurrentSkillInfo.displayInfoPromotionSkill == null)
            {
                return false;
            }
            this.CurrentSkillInfo.displayInfoPromotionSkill.textTitle = SingletonGO<StrMGR>.Instance.GetString(0x1d, 0x14b);
            bool enabled = (costumeDataInfo.PRSkill != -1) ? true : false;
            this.CurrentSkillInfo.displayInfoPromotionSkill.enabled = enabled;
            if (enabled)
            {
                CostumePRSkillDataInfo costumeSkillData = SingletonGO<TableMGR>.Instance.CostumePRSkillData.FindFromPRSkillIdx(costumeDataInfo.PRSkill);
                if (costumeSkillData != null)
                {
                    string conditionStr = SingletonGO<StrMGR>.Instance.GetString(costumeSkillData.ConditionStrIdx);
                    string costumeSkillText = ComUtils.GetCostumeSkillText(costumeSkillData, 0);
                    this.CurrentSkillInfo.displayInfoPromotionSkill.textDescription = string.Format("{0} {1}", conditionStr, costumeSkillText);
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

        /// <summary>
        /// Same steps as the promotion panel, but enabled only when PASkill is above 0, so 0 and -1
        /// both disable it; the index is looked up in the same promotion skill table.
        /// </summary>
        private bool SetupSkillInfoPassive(CostumeDataInfo costumeDataInfo)
        {
            if (costumeDataInfo == null)
            {
                return false;
            }
            if (CurrentSkillInfo.displayInfoPassiveSkill == null)
            {
                return false;
            }
            CurrentSkillInfo.displayInfoPassiveSkill.textTitle = SingletonGO<StrMGR>.Instance.GetString(0x1d, 0x162);
            bool enabled = (costumeDataInfo.PASkill > 0) ? true : false;
            CurrentSkillInfo.displayInfoPassiveSkill.enabled = enabled;
            if (enabled)
            {
                CostumePRSkillDataInfo passiveSkillData = SingletonGO<TableMGR>.Instance.CostumePRSkillData.FindFromPRSkillIdx(costumeDataInfo.PASkill);
                if (passiveSkillData != null)
                {
                    string conditionStr = SingletonGO<StrMGR>.Instance.GetString(passiveSkillData.ConditionStrIdx);
                    string costumeSkillText = ComUtils.GetCostumeSkillText(passiveSkillData, 0);
                    CurrentSkillInfo.displayInfoPassiveSkill.textDescription = string.Format("{0} {1}", conditionStr, costumeSkillText);
                }
                if (CurrentSkillInfo.displayInfoPassiveSkill.uiSpriteBackground != null)
                {
                    CurrentSkillInfo.displayInfoPassiveSkill.uiSpriteBackground.gameObject.SetActive(true);
                }
            }
            else
            {
                CurrentSkillInfo.displayInfoPassiveSkill.textDescription = string.Empty;
                if (CurrentSkillInfo.displayInfoPassiveSkill.uiSpriteBackground != null)
                {
                    CurrentSkillInfo.displayInfoPassiveSkill.uiSpriteBackground.gameObject.SetActive(false);
                }
            }
            return enabled;
        }

        private bool SetupSkillInfoStatus(CostumeDataInfo costumeDataInfo)
        {
            if (costumeDataInfo == null)
            {
                return false;
            }
            if (CurrentSkillInfo.displayInfoStatus == null)
            {
                return false;
            }
            CurrentSkillInfo.displayInfoStatus.textTitle = SingletonGO<StrMGR>.Instance.GetString(0x1d, 0x163);
            // Labels and values are paired by position, so both arrays must keep the same order
            // and length.
            string[] costumeSkillStrings = new string[] { SingletonGO<StrMGR>.Instance.GetString(0xf, 6), SingletonGO<StrMGR>.Instance.GetString(0xf, 5), SingletonGO<StrMGR>.Instance.GetString(0xf, 1), SingletonGO<StrMGR>.Instance.GetString(0xf, 2), SingletonGO<StrMGR>.Instance.GetString(0xf, 3), SingletonGO<StrMGR>.Instance.GetString(0xf, 4) };
            int[] statValues = new int[] { costumeDataInfo.AddStatDiceControlUP_Max, costumeDataInfo.AddStatDiceLucky_Max, costumeDataInfo.AddStatStartMoneyUP_Max, costumeDataInfo.AddStatBuildCostDC_Max, costumeDataInfo.AddStatTollCostDC_Max, costumeDataInfo.AddStatTakeOverDC_Max };
            string statDisplayString = string.Empty;
            // Each stat not equal to -1 adds a "label +value" entry, with a newline before all but
            // the first. For values -1, 3, -1, 5, -1, -1 the text is the second label with +3, a
            // newline, then the fourth label with +5. A value of 0 still adds "+0".
            for (int i = 0; i < statValues.Length; i++)
            {
                if (statValues[i] != -1)
                {
                    if (statDisplayString.Length > 0)
                    {
                        statDisplayString = statDisplayString + string.Format("\n{0} +{1}", costumeSkillStrings[i], statValues[i]);
                    }
                    else
                    {
                        statDisplayString = statDisplayString + string.Format("{0} +{1}", costumeSkillStrings[i], statValues[i]);
                    }
                }
            }
            CurrentSkillInfo.displayInfoStatus.textDescription = statDisplayString;
            // Enabled only when at least one stat produced text; the empty description is still
            // written when none did.
            bool enabled = !string.IsNullOrEmpty(statDisplayString) ? true : false;
            this.CurrentSkillInfo.displayInfoStatus.enabled = enabled;
            if (enabled)
            {
                if (CurrentSkillInfo.displayInfoStatus.uiSpriteBackground != null)
                {
                    CurrentSkillInfo.displayInfoStatus.uiSpriteBackground.gameObject.SetActive(true);
                }
            }
            else if (this.CurrentSkillInfo.displayInfoStatus.uiSpriteBackground != null)
            {
                CurrentSkillInfo.displayInfoStatus.uiSpriteBackground.gameObject.SetActive(false);
            }
            return enabled;
        }

        /// <summary>
        /// Shows the grid for the chosen layout and hides the other; only the shown one runs
        /// Initialize, so the hidden one's list is left as it was.
        /// </summary>
        private void SelectSkillGridGui(bool usingCostumeSkillSystem)
        {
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
        /// Steps back to the previous panel whose background object is active, wrapping from the
        /// first panel to Last. The loop runs at most DisplayInfoCount + 1 times, so with no
        /// visible panel it stops on whatever panel it reached after a full round. Panels hidden by
        /// the Setup methods are skipped because their background is inactive.
        /// </summary>
        private void SetupPreviousDisplayInfo()
        {
            if (this.CurrentSkillInfo == null)
            {
                return;
            }
            if (this.currentDisplayInfo != null)
            {
                int i = 0;
                do
                {
                    // Previous returns null at the start of the list or for a panel not in it;
                    // either way the search continues from Last.
                    this.currentDisplayInfo = this.CurrentSkillInfo.Previous(this.currentDisplayInfo);
                    if (this.currentDisplayInfo == null)
                    {
                        this.currentDisplayInfo = this.CurrentSkillInfo.Last;
                    }
                    if (this.currentDisplayInfo.uiSpriteBackground.gameObject.activeSelf)
                    {
                        break;
                    }
                }
                while (i++ < this.CurrentSkillInfo.DisplayInfoCount);
            }
            if (this.currentDisplayInfo == null)
            {
                this.currentDisplayInfo = this.CurrentSkillInfo.Last;
            }
            this.SetupDisplayInfo(this.currentDisplayInfo);
        }

        /// <summary>
        /// Mirror of SetupPreviousDisplayInfo going forward, wrapping from the last panel to First.
        /// With promotion, passive and status listed and passive hidden, a step from promotion
        /// skips passive and lands on status.
        /// </summary>
        private void SetupNextDisplayInfo()
        {
            if (this.CurrentSkillInfo == null)
            {
                return;
            }
            if (this.currentDisplayInfo != null)
            {
                int i = 0;
                do
                {
                    this.currentDisplayInfo = this.CurrentSkillInfo.Next(this.currentDisplayInfo);
                    if (this.currentDisplayInfo == null)
                    {
                        this.currentDisplayInfo = this.CurrentSkillInfo.First;
                    }
                    if (this.currentDisplayInfo.uiSpriteBackground.gameObject.activeSelf)
                    {
                        break;
                    }
                }
                while (i++ < this.CurrentSkillInfo.DisplayInfoCount);
            }
            if (this.currentDisplayInfo == null)
            {
                this.currentDisplayInfo = this.CurrentSkillInfo.First;
            }
            this.SetupDisplayInfo(this.currentDisplayInfo);
        }

        /// <summary>
        /// Copies a panel into the shared labels. A disabled panel shows fallback title and
        /// description strings and leaves the title sprite color unchanged; an enabled one sets
        /// title, description and the panel's title background color.
        /// </summary>
        private void SetupDisplayInfo(AbilityDisplayInfo displayInfo)
        {
            if (displayInfo == null)
            {
                return;
            }
            if (!displayInfo.enabled)
            {
                this.SkillTitleLabel.text = SingletonGO<StrMGR>.Instance.GetString(0x1d, 0x167);
                this.SkillDescLabel.text = SingletonGO<StrMGR>.Instance.GetString(0x1d, 0x153);
                return;
            }
            else
            {
                if (this.SkillTitleLabel != null)
                {
                    this.SkillTitleLabel.text = displayInfo.textTitle;
                }
                if (this.SkillDescLabel != null)
                {
                    this.SkillDescLabel.text = displayInfo.textDescription;
                }
            }

            if (this.SkillTitleSprite != null)
                this.SkillTitleSprite.color = displayInfo.titleBgColor;
            if (this.SkillDescLabel != null)
            {
                this.SkillDescLabel.text = displayInfo.textDescription;
            }
        }

        /// <summary>
        /// The view is removed before the callback runs, so the callback sees the popup already
        /// closed; if AllowBackKey is false nothing is removed but the callback still runs.
        /// </summary>
        public void OnClickConfirm()
        {
            BackButton();
            if(onButtonMethod != null)
            {
                onButtonMethod();
            }
        }

        /// <summary>
        /// Removes this view only when AllowBackKey is set, which Init does as its last step.
        /// </summary>
        protected override void BackButton()
        {
            if (AllowBackKey)
                SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this, true);
        }


        /// <summary>
        /// No-argument callback run by the confirm button.
        /// </summary>
        public delegate void OnButtonMethod();

        /// <summary>
        /// One skill panel: inspector-set widgets and color plus runtime fields that the Setup
        /// methods fill, which are hidden from the inspector. Arrow navigation treats a panel as
        /// visible by its background's active state, not by enabled.
        /// </summary>
        [Serializable]
        public sealed class AbilityDisplayInfo
        {
            [HideInInspector]
            public bool enabled;
            public UILabel uiLabelTitle;
            public UISprite uiSpriteBackground;
            public Color32 titleBgColor;
            [HideInInspector]
            public string textTitle;
            [HideInInspector]
            public string textDescription;
        }

        /// <summary>
        /// One layout of panels with its icon grid. The navigation list orders panels promotion,
        /// passive, status, skipping unassigned ones, which differs from the field declaration
        /// order.
        /// </summary>
        [Serializable]
        public sealed class SkillInfo
        {
            public UILabel uiLabelTitle;
            public UISprite uiSpriteTitleBackground;
            public AbilityDisplayInfo displayInfoPromotionSkill;
            public AbilityDisplayInfo displayInfoStatus;
            public AbilityDisplayInfo displayInfoPassiveSkill;
            [Space]
            public UIGrid uiGridSkillIcons;

            private System.Collections.Generic.List<AbilityDisplayInfo> displayInfos = new System.Collections.Generic.List<AbilityDisplayInfo>(3);

            /// <summary>
            /// Clears first, so repeated calls rebuild the list rather than adding duplicates.
            /// </summary>
            public void Initialize()
            {
                this.displayInfos.Clear();
                if (this.displayInfoPromotionSkill != null)
                {
                    this.displayInfos.Add(this.displayInfoPromotionSkill);
                }
                if (this.displayInfoPassiveSkill != null)
                {
                    this.displayInfos.Add(this.displayInfoPassiveSkill);
                }
                if (this.displayInfoStatus != null)
                {
                    this.displayInfos.Add(this.displayInfoStatus);
                }
            }

            /// <summary>
            /// Toggles only the grid object, and only when its state differs from the requested
            /// one.
            /// </summary>
            public void SetActive(bool active)
            {
                if (this.uiGridSkillIcons == null)
                {
                    return;
                }
                if (this.uiGridSkillIcons.gameObject.activeSelf != active)
                {
                    this.uiGridSkillIcons.gameObject.SetActive(active);
                }
            }

            public int DisplayInfoCount
            {
                get
                {
                    return this.displayInfos.Count;
                }
            }

            /// <summary>
            /// Counts enabled panels, from 0 to 3; unlike DisplayInfoCount it leaves out panels
            /// that are assigned but disabled.
            /// </summary>
            public int ActiveMenuCount
            {
                get
                {
                    var count = 0;
                    if ((this.displayInfoPromotionSkill != null) && this.displayInfoPromotionSkill.enabled)
                    {
                        count++;
                    }
                    if ((this.displayInfoPassiveSkill != null) && this.displayInfoPassiveSkill.enabled)
                    {
                        count++;
                    }
                    if ((this.displayInfoStatus != null) && this.displayInfoStatus.enabled)
                    {
                        count++;
                    }
                    return count;
                }
            }

            /// <summary>
            /// Returns the panel before the given one, or null when it is first or not in the list;
            /// a null argument returns the status panel.
            /// </summary>
            public AbilityDisplayInfo Previous(AbilityDisplayInfo displayInfo)
            {
                if (displayInfo == null)
                {
                    return this.displayInfoStatus;
                }
                int index = this.displayInfos.FindIndex(target => target == displayInfo);
                return ((index >= 0) ? this.Get(index - 1) : null);
            }

            /// <summary>
            /// Returns the panel after the given one, or null when it is last or not in the list; a
            /// null argument returns the status panel.
            /// </summary>
            public AbilityDisplayInfo Next(AbilityDisplayInfo displayInfo)
            {
                if (displayInfo == null)
                {
                    return this.displayInfoStatus;
                }
                int index = this.displayInfos.FindIndex(target => target == displayInfo);
                return ((index >= 0) ? this.Get(index + 1) : null);
            }

            /// <summary>
            /// Null on an empty list, otherwise the first listed panel.
            /// </summary>
            public AbilityDisplayInfo First
            {
                get
                {
                    return ((this.displayInfos.Count > 0) ? this.Get(0) : null);
                }
            }

            /// <summary>
            /// On an empty list the index is -1, and Get turns that into null.
            /// </summary>
            public AbilityDisplayInfo Last
            {
                get
                {
                    if (this.displayInfos == null)
                    {
                        return null;
                    }
                    int index = this.displayInfos.Count - 1;
                    return this.Get(index);
                }
            }

            /// <summary>
            /// An index outside the list returns null instead of throwing, which Previous and Next
            /// rely on to signal the ends of the list.
            /// </summary>
            public AbilityDisplayInfo Get(int index)
            {
                if ((index < 0) || (index >= this.displayInfos.Count))
                {
                    return null;
                }
                return this.displayInfos[index];
            }
        }
    }
}
