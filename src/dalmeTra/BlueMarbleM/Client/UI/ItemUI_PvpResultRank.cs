/*
 * Shows one player row in a PVP or friendly match result list and animates that player's battle
 * point change. One of two Init overloads records the user id, the point change and the final
 * points, and then SetUI draws the portrait, nickname, arena, friend button and change label.
 * ShowBattlePtAni chooses either the defense animation or the plain count-up and starts it through
 * a shared coroutine manager. The animations, the early exits and SkipFx each invoke the stored
 * end callback at most once, clearing it after use. OnClickRequestFriend sends a friend invite and
 * reports the result as a toast.
 */
using DG.Tweening;
using System;
using System.Collections;
using UnityEngine;

namespace dalmeTra.BlueMarbleM.Client.UI
{
    public sealed class ItemUI_PvpResultRank : ItemUI_Char
    {
        private const string BG_USER        = "img_rank_result_me_back";      // PVP 결과 테이블 - 유저 bg 이미지
        private const string BG_OTHER       = "img_result_chapter_bg";        // PVP 결과 테이블 - 상대방 bg 이미지
        /// <summary>
        /// This outline sprite is used when a downloaded profile picture replaces the character
        /// portrait.
        /// </summary>
        private const string OUTLINE_FACEBOOK = "img_item_frame";

        /// <summary>
        /// Pairs a root object with a point label. In this class, the up and down instances are
        /// only ever hidden, in SetUI.
        /// </summary>
        [Serializable]
        public struct PvpIconFx
        {
            public GameObject rootObj;
            public UILabel varPoint;
        }

        [Space]
        public GameObject rootObj;
        public UILabel nickName;
        public UISprite rankBg;
        public UIPanel uiPanelPortrait;
        public UISprite pvpIcon;
        public UILabel pvpPoint;
        public UILabel changePoint;
        public UIButton btnFriend;
        public UILabel ArenaName;
        public UITexture facebookProfile;   // facebook::텍스쳐 프로필

        public GameObject Fx_Def;

		public PvpIconFx pvpIconFx_Up;
		public PvpIconFx pvpIconFx_Down;

		/// <summary>
		/// playerBattlePt is the starting number shown, endBattlePt is the target of the count-up,
		/// and changedBattlePt is the signed change shown on changePoint. isFxDone stops SkipFx
		/// from firing the callback again after the tween has already completed.
		/// </summary>
		private long userId;
        private int playerBattlePt;
        private int changedBattlePt;
        private int endBattlePt;
        private bool isFxDone;
        private Coroutine battlePtFxRoutine;

        private Tween fxPvpPointTween;
        private Tween fxChangePointTween;

        [SerializeField]
        private GameObject streakObject = null;
        [SerializeField]
        private UILabel streakLabel = null;

		private Action fxEndCallback;

		/// <summary>
		/// True when the result carries a nonzero defense point part, which selects the defense
		/// animation in ShowBattlePtAni.
		/// </summary>
		public bool isUseDef { get; private set; }

        void SetStreak(int count)
        {
            // The streak is shown only when the object exists and the count is positive.
            if (streakObject != null && count > 0)
            {
                streakObject.SetActive(true);
                streakLabel.text = count.ToString();
            }
        }

        public void Init(PVPResultInfo.UserInfo userInfo, CNetPlayerInfo playerInfo)
        {
            userId = userInfo.UserId;
			// The change combines the defense and regular points; for example, GetDefPoint 5 and
			// GetPoint -12 give -7 with isUseDef true. The end points come from RankPoint and are
			// not computed from the change.
			isUseDef = !(userInfo.GetDefPoint == 0);
			changedBattlePt = userInfo.GetDefPoint + userInfo.GetPoint;
            endBattlePt = userInfo.RankPoint;
            isFxDone = false;

            int team = userInfo.Team;

            if (changePoint != null)
                changePoint.gameObject.SetActive(true);

            SetUI(team, playerInfo);

            if (userInfo.IsWinningStreak)
                SetStreak(playerInfo.ConstWin + 1);
        }
        /// <summary>
        /// Friendly results have no defense part, and they take the end points from the player's
        /// current BattlePt. Since SetUI also starts from BattlePt, the count-up runs from a value
        /// to itself, and the change label is hidden.
        /// </summary>
        public void Init(FriendResultInfo.UserInfo resultInfo, CNetPlayerInfo playerInfo)
        {
            this.userId         = resultInfo.UserId;
			this.isUseDef  = false;
			this.changedBattlePt = resultInfo.GetPoint;
			this.endBattlePt = playerInfo.BattlePt;
			this.isFxDone = false;

            int team = resultInfo.Team;
            
            if(changePoint != null)
            changePoint.gameObject.SetActive(false);

            SetUI(team, playerInfo);
        }

        /// <summary>
        /// Must run after an Init overload has set the fields, because it formats changedBattlePt
        /// into the change label.
        /// </summary>
        void SetUI(int team, CNetPlayerInfo playerInfo)
        {
            this.playerBattlePt = playerInfo.BattlePt;

            // Without a profile image id, a level-1 character with the player's costume is drawn
            // through the base Init. Otherwise, the profile picture is downloaded into
            // facebookProfile, and the character background is hidden.
            if (string.IsNullOrEmpty(playerInfo.ProfileImg))
            {
                Data_Character charInfo = new Data_Character();
                charInfo.m_CharIdx      = playerInfo.CharacterId;
                charInfo.m_Level        = 1;
                charInfo.m_CostumeIdx   = playerInfo.CostumeIdx;
                Init(charInfo);

                bg.gameObject.SetActive(true);
                facebookProfile.gameObject.SetActive(false);
            }
            else
            {
                string facebookUrl = string.Format ("https://graph.facebook.com/{0}/picture?type=normal", playerInfo.ProfileImg);
                string facebookPath = ComUtils.GetTempFullPath(facebookUrl, playerInfo.ProfileImg);

                SingletonGO<NetworkMGR>.Instance.DownloadTexture(facebookUrl, facebookPath, this.facebookProfile);
                this.outline.spriteName = OUTLINE_FACEBOOK;
                bg.gameObject.SetActive(false);
                facebookProfile.gameObject.SetActive(true);
            }


            bool isMy       = playerInfo.UserId == SingletonGO<UserAccount>.Instance.UserInfo.UserId;

            // The player's own row is drawn at size 70 and other rows at 52. SetIconSizeByBG then
            // scales the other portrait parts from this bg size.
            int size = isMy ? 70 : 52;

            bg.width = size;
            bg.height = size;
            SetIconSizeByBG();

            if (ArenaName != null)
                ArenaName.text = GetArenaName(playerInfo);

            // The player's own nickname gets a color prefix in the label's markup.
            nickName.text   = isMy ? "[00C6FFFF]" + playerInfo.Nickname : playerInfo.Nickname;
            rankBg.spriteName = isMy ? BG_USER : BG_OTHER;
            pvpPoint.text   = playerInfo.BattlePt.ToString();

            if (changePoint != null)
            {
                // Positive changes get a "+" sign, while zero and negative values print as they
                // are. The color is incColor for zero or more and decColor below zero.
                changePoint.text = changedBattlePt > 0 ? "+" + changedBattlePt.ToString() : changedBattlePt.ToString();
                changePoint.color = GetBattlePtColor(changedBattlePt);
            }

            SetBtnFriend(btnFriend, playerInfo);

            pvpIconFx_Up.rootObj.SetActive(false);
            pvpIconFx_Down.rootObj.SetActive(false);

            if (Fx_Def != null)
                Fx_Def.SetActive(false);

            rootObj.SetActive(true);
        }

        void SetBtnFriend(UIButton btn, CNetPlayerInfo playerInfo)
        {
            // The own row is hidden but the enabled state below is still set (its label found though hidden).
            if (playerInfo.UserId == SingletonGO<UserAccount>.Instance.UserInfo.UserId)
                btn.gameObject.SetActive(false);

            btn.isEnabled = !playerInfo.isMyFriend;
            if (!btn.isEnabled)
                btn.GetComponentInChildren<UILabel>(true).color = btn.disabledColor;
        }

        /// <summary>
        /// Takes the chapter from the first entry of the viewer's own PVP info, not from the row's
        /// player, and looks up a stage using that chapter and the row player's BattlePt. Returns
        /// an empty string when no stage matches; otherwise returns the arena prefix text followed
        /// by StageLV.
        /// </summary>
        string GetArenaName(CNetPlayerInfo playerInfo)
        {
            string arenaName = string.Empty;
            var battleInfoList = SingletonGO<UserAccount>.Instance.UserPvpInfo;

            //잔잔한 전장 : id = 0
            string chapterId = battleInfoList[0].chapterId;

            var pvpStageInfo = SingletonGO<TableMGR>.Instance.GetPvpStageInfoByChapterId(chapterId, playerInfo.BattlePt);

            if (pvpStageInfo != null)
                arenaName = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, (int)EnStr_Res.PVPRESULT_ARENANAME) + pvpStageInfo.StageLV.ToString();

            return arenaName;
        }

        string GetPvpIcon()
        {
            var battleInfoList = SingletonGO<UserAccount>.Instance.UserPvpInfo;
            
            string chapterId = battleInfoList[0].chapterId;

            string icon = ComUtils.GetPvpIconName(chapterId);

            return icon;
        }

        /// <summary>
        /// The callback is stored before anything else. A hidden row calls it at once, so the
        /// callback still fires for rows that do not animate.
        /// </summary>
        public void ShowBattlePtAni(Action endCallback = null)
        {
            this.fxEndCallback = endCallback;

            if(!rootObj.activeSelf)
            {
                if (fxEndCallback != null)
                    fxEndCallback();

                fxEndCallback = null;
                return;
            }

            if (isUseDef == true)
                ShowDefBattlePtAni();
            else
                ShowCalcBattlePtAni();

        }

        void ShowCalcBattlePtAni()
        {
            // If either fx object is missing, the animation is skipped and the effect finishes
            // immediately through the callback.
            if (pvpIconFx_Up.rootObj == null || pvpIconFx_Down.rootObj == null)
            {
                if (fxEndCallback != null)
                    fxEndCallback();


                fxEndCallback = null;
                return;
            }

            if (rootObj.activeSelf)
            {
                // The coroutine runs on the shared CoroutineManager rather than on this component,
                // and its handle is kept for SkipFx.
                battlePtFxRoutine = UnityHelper.MonoSingleton<UnityHelper.CoroutineManager>.Instance.StartCoroutine(coShowBattlePtAni());
            }
        }

        IEnumerator coShowBattlePtAni()
        {
            var startValue = playerBattlePt;
            var endValue = endBattlePt;

            // Counts pvpPoint from playerBattlePt to endBattlePt, for example 1200 to 1185, over
            // 0.5 seconds after a 1-second delay. The tween is tagged PVPResult, and the coroutine
            // itself ends after one frame while the tween runs on.
            fxPvpPointTween = DOTween.To(() => startValue, value => startValue = value, endValue, 0.5f).SetDelay(1f).SetId("PVPResult")
                .OnUpdate(() => 
                {
                    pvpPoint.text = startValue.ToString();
                })
                .OnComplete(() =>
                {
                    // Completion marks the effect done, writes the exact end value and fires the
                    // callback once.
                    isFxDone = true;
                    pvpPoint.text = endValue.ToString();

                    if (fxEndCallback != null)
                        fxEndCallback();

                    fxEndCallback = null;
                });


            yield return null;
        }

        void ShowDefBattlePtAni()
        {
            if (Fx_Def == null)
            {
                if (fxEndCallback != null)
                    fxEndCallback();

                fxEndCallback = null;
                return;
            }

            if (rootObj.activeSelf)
            {
                battlePtFxRoutine = UnityHelper.MonoSingleton<UnityHelper.CoroutineManager>.Instance.StartCoroutine(coShowDefBattlePtAni());
            }
        }

        IEnumerator coShowDefBattlePtAni()
        {
            // The change label counts from the negated change to 0; a change of -7 runs from 7 to
            // 0. changedBattlePt is set to 0 right away.
            var startValue = -changedBattlePt;
            var endValue = 0;
			changedBattlePt = endValue;

			if (Fx_Def != null)
                Fx_Def.SetActive(true);

            fxChangePointTween = DOTween.To(() => startValue, value => startValue = value, endValue, 0.5f).SetDelay(1f).SetId("PVPResult")
                .OnUpdate(() =>
                {
                    changePoint.text = startValue.ToString();
                })
                .OnComplete(() =>
                {
                    changePoint.text = endValue.ToString();
                });

            var startValue2 = playerBattlePt;
            var endValue2 = endBattlePt;

            // The points count in parallel with the same delay and duration. Only this second
            // tween marks the effect done and fires the end callback.
            fxPvpPointTween = DOTween.To(() => startValue2, value => startValue2 = value, endValue2, 0.5f).SetDelay(1f).SetId("PVPResult")
                .OnUpdate(() =>
                {
                    pvpPoint.text = startValue2.ToString();
                })
                .OnComplete(() =>
                {
                    isFxDone = true;
                    pvpPoint.text = endValue2.ToString();

                    if (fxEndCallback != null)
                        fxEndCallback();

                    fxEndCallback = null;
                });


            yield return null;
        }

		/// <summary>
		/// Stops the coroutine if its handle is still stored, then fires the end callback unless
		/// completion already did. After the first call, repeated calls do nothing more.
		/// </summary>
		public void SkipFx()
        {
            if (battlePtFxRoutine != null)
            {
                UnityHelper.MonoSingleton<UnityHelper.CoroutineManager>.Instance.StopCoroutine(battlePtFxRoutine);
                battlePtFxRoutine = null;
            }

            if (isFxDone)
                return;

            isFxDone = true;

            if (fxEndCallback != null)
                fxEndCallback();

            fxEndCallback = null;
        }

        public void OnClickRequestFriend()
        {
            // The button is disabled before the request goes out, so further taps on this row send
            // no second invite. The callback then shows either the success text with this row's
            // nickname or the server's message.
            btnFriend.isEnabled = false;
            btnFriend.GetComponentInChildren<UILabel>().color = btnFriend.disabledColor;

            WebRequest.FriendInvite(userId, RequestFriendCallBack);
        }

        void RequestFriendCallBack(WebResponse.ResponseData response)
        {
            if (response.Success)
                SingletonGO<ViewControllerMGR>.Instance.ShowToast(string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, (int)EnStr_Res.SocialFriendlist_TipToast1),this.nickName.text));
            else
                SingletonGO<ViewControllerMGR>.Instance.ShowToast(response.ResponseMessage);
        }
        
        /// <summary>
        /// Sizes the portrait parts as ratios of bg.width, truncated to whole numbers. With bg 70,
        /// the character icon is 90, the profile picture 66, the outline 74 and the grade 35.
        /// </summary>
        void SetIconSizeByBG()
        {
            SetSpriteSize(icon_Char,    1.286f, UIWidget.Pivot.BottomRight);
            SetSpriteSize(facebookProfile,   0.943f);
            SetSpriteSize(outline,      1.058f);
            SetSpriteSize(grade,        0.514f, UIWidget.Pivot.Center);

            // The clip area is set to 90 percent of the outline size.
            if (uiPanelPortrait != null)
                uiPanelPortrait.SetRect(uiPanelPortrait.clipOffset.x, uiPanelPortrait.clipOffset.y, this.outline.width * 0.9f, this.outline.height * 0.9f);

            // The grade sits up and to the left of center, and the character icon down and to the
            // right. With bg 70, the grade lands at (-22.68, 21.28) and the icon at (32.725,
            // -32.725).
            float width = -(this.bg.width * 0.5f * 0.648f);
            float height = (this.bg.height * 0.5f * 0.608f);
            this.grade.transform.localPosition = new Vector3(width, height, 0);

            width = (this.bg.width * 0.5f * 0.935f);
            height = -(this.bg.height * 0.5f * 0.935f);
            this.icon_Char.transform.localPosition = new Vector3(width, height, 0);


        }

        /// <summary>
        /// Copies bg's local position and then its world position. The world position assigned last
        /// decides where the widget ends up.
        /// </summary>
        void SetSpriteSize(UIWidget ui, float ratio, UIWidget.Pivot pivot = UIWidget.Pivot.Center)
        {
            int size = (int)(bg.width * ratio);
            ui.width = size;
            ui.height = size;
            ui.pivot = pivot;
            ui.transform.localPosition = bg.transform.localPosition;
            ui.transform.position = bg.transform.position;
        }

        /// <summary>
        /// The square size is bg.width plus a fixed amount; for example, 52 plus 4 gives 56.
        /// </summary>
        void SetSpriteSize(UIWidget ui, int expandValue)
        {
            int sourceSize = bg.width;
            ui.width = sourceSize + expandValue;
            ui.height = sourceSize + expandValue;
            ui.pivot = UIWidget.Pivot.Center;
            ui.transform.localPosition = bg.transform.localPosition;
            ui.transform.position = bg.transform.position;
        }

        int GetBattlePtEndValue()
        {
            int endValue = 0;
            int startValue = playerBattlePt;
            int changeValue = changedBattlePt;

            // The start plus the change is clamped at zero, so 10 and -25 give 0.
            endValue = ((startValue + changeValue) < 0) ? 0 : (startValue + changeValue);

            return endValue;
        }

		Color GetBattlePtColor(int pt)
		{
            Color32 incColor = new Color32(255, 216, 0, 255);
            Color32 decColor = new Color32(255, 0, 84, 255);

            return pt >= 0 ? incColor : decColor;
        }
    }
}
