/*
 * Drives the hero management screen. On a fresh entry, CreateContents hides the lobby globe,
 * blocks input and requests the hero list. It either sends the request or reuses a reply passed in
 * through Intent. That reply is chained into an adventure detail request, and the second reply
 * sorts the inventory into HeroInven and feeds the recycled scroll list. Picking a card fills the
 * detail popup and loads the hero model, which a separate camera renders into renderTexture.
 * OnPress, Update and OnRelease let the player drag-rotate that model. DestroyContents restores
 * the scene and builds IntentReturn from m_DirectType: 1 returns to the character menu, 2 returns
 * to an adventure stage with m_AdvIdx and m_AdvType.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using dalmeTra.BlueMarbleM.Client.UI;
using UnityHelper.AssetBundles;
using UnityEngine.Events;
using dalmeTra.BlueMarbleM.Client;


namespace dalmeTra.BlueMarbleM.Client.UI
{
	public sealed class LobbyUI_Hero_Manage : ViewController
	{
		public RenderTexture renderTexture;
		public GameObject m_RenderTextureObj;

		public UISprite m_DetailGrade;
		public UILabel m_DetailName;
		public GameObject m_DetailGo;

		public UISprite m_DetailUp;

		public DG.Tweening.DOTweenAnimation m_DetailUpDoTween;
		bool m_bDetailUp = false;

		public UILabel m_HeroHaveCnt;

		public UISprite m_HeroFlag;
		public UILabel m_HeroActivity;
		public UIPanel m_SortPanel;
        public UIButton m_SortBtn;
        public UILabel m_SortAllLbl;
        public UILabel m_SortHaveLbl;
        /// <summary>
        /// When false, heroes whose HeroIdx is below zero are dropped from the list after sorting.
        /// </summary>
        private bool m_IsHeroShowAll = true;

        public List<UIToggle> m_ToggleList = new List<UIToggle>();

		public GameObject m_Hero;
		public GameObject m_HeroSkillInfo;
		public GameObject m_HeroStory;
		public UIPanel m_HeroStoryPanel;
		public UIScrollView m_HeroStoryScrollView;
		public UILabel m_HeroHistory;

        public UIRecycleListScroll m_MainHeroScroll;
		public UIRecycleListScroll m_HeroSkillInfoScroll;
		public LobbyUI_Hero_Detail_Popup m_DetailPopup;

		public GameObject m_HeroList;
		public GameObject m_HeroAniObj;

        public UILabel m_HeroPieceLabel;

        public LobbyUI_HeroGuide m_HeroGuide;

        public UIGrid m_HeroManageBtnGrid;
        public GameObject m_HeroPieceBuyBtnObj;

        Vector3 ModelAngle = Vector3.zero;
		/// <summary>
		/// Passed to every card's SetDisplay. OnClickHeroPiece flips it to switch between card and
		/// piece display.
		/// </summary>
		bool IsCard = true;
        /// <summary>
        /// The hero whose model is currently loaded. OnClickHeroDetail compares against it to skip
        /// reloading the same model.
        /// </summary>
        CharHero m_SelectHero = null;

		Animation m_DetailModelAnimation;
		/// <summary>
		/// Index into the five-clip cycle played by OnDetailModelAnimation. It wraps back to 0
		/// after 4.
		/// </summary>
		int playClipCount = 0;
		GameObject m_DetailModelObject;
        UIUserData m_SelectedHeroUserData;

        bool m_IsCheckCharacterRotation = false;
		float m_InputX = 0;
		float m_PressX = 0;

		int m_AdvIdx = 0;
		int m_AdvType = 0;
		/// <summary>
		/// 0 means a plain exit, 1 means return to the character menu, 2 means return to an
		/// adventure stage. DestroyContents reads it.
		/// </summary>
		int m_DirectType = 0;

		UIUserData tutorialCharacterHero;

        /// <summary>
        /// Set by BuildUpCallBack so the next CreateContents skips the full reload. CreateContents
        /// clears it again at its end.
        /// </summary>
        bool IsBuildUp = false;
        bool IsFirst = false;

        /// <summary>
        /// The pending ReturnIdle coroutine, kept so that starting a new clip can stop an older
        /// return to idle.
        /// </summary>
        Coroutine m_Animation;
        /// <summary>
        /// The sorted, optionally filtered hero slots. Card index seq in the scroll maps directly
        /// to HeroInven[seq].
        /// </summary>
        List<CharHero> HeroInven;

        public override void OnCreate(string assetName)
        {
            base.OnCreate(assetName);

            UnityHelper.MonoSingleton<IGAWorksManager>.Instance.ShowPopUp(IGAWorksManager.LiveOperation.LinkHeroManage);
            IsCard = true;
			m_DirectType = 0;
            m_HeroPieceLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 173);
            m_MainHeroScroll.m_ScrollView.ResetPosition();
        }

		public override void CreateContents()
		{
            // The full reload runs only on a fresh entry. It is skipped when an adventure callback
            // stage is set, when a build-up just refreshed the list, or when the detail popup is
            // open.
            if (m_AdvIdx == 0 && !IsBuildUp 
                && m_DetailPopup.gameObject != null && !m_DetailPopup.gameObject.activeSelf)
            {
                LobbySceneController.Instance.Earth.SetActive(false);

                UICamera.ignoreAllEvents = false;
                AllowBackKey = true;
                IsFirst = false;
                LobbyUI_TopMenu topMenu = SingletonGO<ViewControllerMGR>.Instance.LobbyUITopMenu;
                
                m_RenderTextureObj.SetActive(false);

                SingletonGO<UserAccount>.Instance.HeroAlert = false;
                SingletonGO<UserAccount>.Instance.HeroSkillUp = 0;
                topMenu.UiManagementMenu.menuHero.uiSpriteNoticeNew.gameObject.SetActive(false);
                topMenu.UpdateToggleTopMenu(true, false);

                // A reply passed in through Intent is used directly instead of sending a new hero
                // list request.
                if (Intent != null)
                {
                    if (Intent.ContainsKey("Response"))
                    {
                        IsFirst = true;
                        WebResponse.ResponseData response = Intent["Response"] as WebResponse.ResponseData;

                        AllowBackKey = false;
                        UICamera.ignoreAllEvents = true;
                        ResponseAllHeroList(response);
                    }
                    // Cleared so a later CreateContents sends its own request instead of reusing
                    // the old reply.
                    Intent = null;
                }
                else
                {
                    // Touch and back input stay blocked until ResponseAllHeroList fails or
                    // ResponseUserHeroAdventureDetail finishes.
                    UICamera.ignoreAllEvents = true;
                    AllowBackKey = false;
                    UICamera.ignoreAllEvents = true;
                    WebRequest.AllHeroList(ResponseAllHeroList);
                }
                UnityHelper.MonoSingleton<TutorialManager>.Instance.EnterHeroSet();
                UnityHelper.MonoSingleton<AnalyticsManager>.Instance.EnterHeroManage();
            }

            // Cleared after the check above, so only the first CreateContents after a build-up
            // skips the reload.
            IsBuildUp = false;

            SetHeroListTextColor(true);

            InitHeroManageBtnGrid();
        }

		public override void DestroyContents()
		{
			LobbySceneController.Instance.Earth.SetActive(true);
			LobbySceneController.Instance.m_DetailModelCameraRoot.SetActive(false);
			NGUITools.DestroyChildren(LobbySceneController.Instance.m_DetailModelRoot);
			var returnIntent = new Dictionary<string, object>();
			returnIntent.Add("return_hero_menu", true);

			if (m_DirectType == 2)
			{
				var characterMenuUI = SingletonGO<ViewControllerMGR>.Instance.FindViewController(typeof(LobbyUI_CharacterMenu));
				if (characterMenuUI != null)
				{
					characterMenuUI.IsDontCreateContents = true;
					SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(characterMenuUI, true);
				}

				returnIntent.Add("return_adventure_direct", true);
				returnIntent.Add("return_adventure_Go_StageIdx", m_AdvIdx);
				returnIntent.Add("return_adventure_Go_StageType", m_AdvType);
			}
			else if (m_DirectType == 1) {				
				returnIntent.Add("from_heromanage", true);
			}
			IntentReturn = returnIntent;
		}

		/// <summary>
		/// The hero list reply is chained into the adventure detail request; only that second reply
		/// rebuilds the list. A failed hero list reply lifts the input block at once.
		/// </summary>
		void ResponseAllHeroList(WebResponse.ResponseData response)
		{
            if (response.Success)
            {
                WebRequest.UserAdventureDetail(3, ResponseUserHeroAdventureDetail);
            }
            else
            {
                UICamera.ignoreAllEvents = false;
                AllowBackKey = true;
            }
        }

		void ResponseUserHeroAdventureDetail(WebResponse.ResponseData response)
		{
			// Heroes are grouped, then concatenated in this order: not held with enough pieces
			// (list 4), held with enough pieces for the next star (5), at or above the grade limit
			// (1), held without enough pieces (2), not held without enough pieces (3). For
			// example, with a limit of 5, a held 3-star hero with 40 pieces whose 4-star row needs
			// 30 goes to list 5.
			if (response.Success)
			{
                HeroInven = new List<CharHero>(SingletonGO<UserAccount>.Instance.HeroSkillInven.Slot);

                List<CharHero> SortHerolist1 = new List<CharHero>();
                List<CharHero> SortHerolist2 = new List<CharHero>();
                List<CharHero> SortHerolist3 = new List<CharHero>();
                List<CharHero> SortHerolist4 = new List<CharHero>();
                List<CharHero> SortHerolist5 = new List<CharHero>();

                for (int i = 0; i < HeroInven.Count; i++)
                {
                    CharHero nowslot = HeroInven[i];

                    CCharHeroInfo herodata = null;
                    // A HeroIdx of -1 or below is looked up by its star-1 row instead of its own
                    // row. The have-only filter below removes these entries.
                    if (nowslot.HeroIdx > -1)
                    {
                        herodata = SingletonGO<TableMGR>.Instance.GetCharHeroInfoByIdx(nowslot.HeroIdx, true);
                    }
                    else
                    {
                        herodata = SingletonGO<TableMGR>.Instance.GetCharHeroNextStarUpInfoByIdx(nowslot.ResIdx, 1, true);
                    }

                    CCharHeroInfo nextData = null;

                    if (herodata == null)
                    {
                        // Slots without a table row are skipped, so they drop out of HeroInven
                        // entirely when it is rebuilt below.
                        continue;
                    }

                    if(Application.isEditor)
                    {
                        herodata.SetOnOffAll(true);
                    }
                    
                    if (herodata.Stars < SingletonGO<TableMGR>.Instance.SystemInfoData.GetHeroGradeLimit.val)
                    {
                        nextData = SingletonGO<TableMGR>.Instance.GetCharHeroNextStarUpInfoByIdx(nowslot.ResIdx, herodata.Stars + 1, true);
                        if (nowslot.HeroIdx > -1)
                        {
                            if (nextData.UpgradeReqPiece <= nowslot.PieceCnt)
                            {
                                SortHerolist5.Add(HeroInven[i]);
                            }
                            else
                            {
                                SortHerolist2.Add(HeroInven[i]);
                            }
                        }
                        else
                        {
                            if (herodata.UpgradeReqPiece <= nowslot.PieceCnt)
                            {
                                SortHerolist4.Add(HeroInven[i]);
                            }
                            else
                            {
                                SortHerolist3.Add(HeroInven[i]);
                            }
                        }
                    }
                    else
                    {
                        SortHerolist1.Add(HeroInven[i]);
                    }
                }

                // Clearing is safe because the buckets still hold every kept slot. List 1 is
                // appended in inventory order without sorting.
                HeroInven.Clear();

                SortHerolist4.Sort(new sortHeroSkillAssendingHelper());
                SortHerolist5.Sort(new sortHeroSkillAssendingHelper());
                SortHerolist2.Sort(new sortHeroSkillAssendingHelper());
                SortHerolist3.Sort(new sortHeroSkillAssendingHelper());

                HeroInven.AddRange(SortHerolist4);
                HeroInven.AddRange(SortHerolist5);
                HeroInven.AddRange(SortHerolist1);
                HeroInven.AddRange(SortHerolist2);
                HeroInven.AddRange(SortHerolist3);

				if(m_IsHeroShowAll == false)
				{
					HeroInven.RemoveAll(item => item.HeroIdx < 0);
				}				
				SetHeroList();
			}

            // Runs on failure too, so input is never left blocked after this reply.
            UICamera.ignoreAllEvents = false;
            AllowBackKey = true;
        }

        void InitHeroManageBtnGrid()
        {
            m_HeroPieceBuyBtnObj.SetActive(SingletonGO<AppMGR>.Instance.UseHeroPieceShop);
            m_HeroManageBtnGrid.enabled = true;
        }

		// 영웅 리스트
		void SetHeroList()
		{
			// The delegate reads HeroInven when each row is initialized, so later edits to
			// HeroInven appear once the scroll is re-initialized.
			UIRecycleListScroll.OnInitializeItem poiDele = delegate (UIItemDisplayInfo go, int seq)
			{
                var script = go as UIHeroManageCardInfo;
				script.Index = seq;
				script.uIUserData.SetValue("hero_info", HeroInven[seq]);
				script.SetDisplay(HeroInven[seq], IsCard);
                script.OnInfoMethod = OnClickHeroDetail;
			};

			m_MainHeroScroll.onInitializeItem = poiDele;

			// Shows the held count over the number of listed entries. When only held heroes are
			// shown, the second number is the filtered count.
			m_HeroHaveCnt.text = string.Format("{0} {1}", SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 250), (SingletonGO<UserAccount>.Instance.HeroSkillInven.GetHaveHeroCount().ToString() + " / " + HeroInven.Count.ToString()));

            m_MainHeroScroll.Init(HeroInven.Count, false);
		}

		public void OnToggleHeroInfo()
		{
			if (m_ToggleList[0].value == true)
			{
				m_HeroAniObj.SetActive(true);
				m_Hero.SetActive(true);
				m_HeroStory.SetActive(false);
			}
		}

		/// <summary>
		/// 포커스 영웅 이야기
		/// </summary>
		public void OnToggleHeroStory()
		{
			if (m_ToggleList[1].value == true)
			{
				m_HeroAniObj.SetActive(false);
				m_Hero.SetActive(false);
				m_HeroStory.SetActive(true);

				// Closes the expanded skill panel before switching to the story tab.
				if (m_bDetailUp)
				{
					OnClickSkillDtail();
				}
				// Raises the detail popup's model frame three depth steps above the main scroll
				// panel.
				m_DetailPopup.m_HeroModelFramePanel.depth = m_MainHeroScroll.m_Panel.depth + 3;
			}
		}

        public void OnClickHeroPieceBuy()
        {
            var values = new Dictionary<string, object>();
            values.Add("category", "hero");
            SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(Global.AssetBundlePathes.Ui_Prefab_Lobby, "panel(lobby_ui_shop_menu_Item)",
                GameCommon.m_UiCenter, values, null, null, false);
        }

        /// <summary>
        /// 영웅 조각 화면 체인지
        /// </summary>
        public void OnClickHeroPiece()
		{
			// Flips between card and piece display, changes the button label to match, and
			// rebuilds every row.
			IsCard = !IsCard;
			m_HeroPieceLabel.text = IsCard ? SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 173) : SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 171);
			SetHeroList();
		}

        public void OnClickHeroGuide()
        {
            m_HeroGuide.gameObject.SetActive(true);
        }

		/// <summary>
		/// 캐릭터 창으로 돌아가기
		/// </summary>
		public void OnClickBack()
		{
			if (LobbySceneController.Instance.IsUseEarth3D())
			{
				OnRemoveViewController();
			}
			else
			{
				// 영웅 관리 UI 에서 바로 넘어 왔을때는 마지막 윈도우로 람시다
				if (SingletonGO<ViewControllerMGR>.Instance.m_ActiveList.Count <= 1)
				{
					LobbySceneController.Instance.m_VoidMethod = null;
					LobbySceneController.Instance.ChangeWindow();
				}

				OnRemoveViewController();

			}
		}

		void OnRemoveViewController()
		{
			SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this, false);
        }

		//스킬 상세 열기
        public void OnClickSkillDtail()
        {
            Vector3 pos = m_DetailUp.transform.localPosition;

            // Toggles the skill detail panel. Collapsing plays the tween backwards, hides the
            // skill scroll and restores m_DetailGo; expanding does the reverse.
            if (m_bDetailUp)
            {
                m_DetailUpDoTween.DOPlayBackwards();
                m_HeroSkillInfoScroll.gameObject.SetActive(false);
                m_DetailGo.gameObject.SetActive(true);

                m_DetailUp.spriteName = "img_hero_skill_popup";
            }
            else
            {
                m_DetailUpDoTween.DOPlayForward();
                m_HeroSkillInfoScroll.gameObject.SetActive(true);
                m_DetailGo.gameObject.SetActive(false);

                m_DetailUp.spriteName = "img_hero_skill_popup_s";
            }
            m_bDetailUp = !m_bDetailUp;
        }

        public void OnTutorialHeroSkillUp(UnityAction<bool> callback)
        {
            CharHero heroInfo = tutorialCharacterHero.GetValue("hero_info") as CharHero;
            // The reply first opens the hero-get popup, then reports success to the caller. Only
            // on success does it return this screen to the top with the list visible.
            WebRequest.UserHeroBuildUp(heroInfo.UserHeroIdx, heroInfo.HeroIdx, true, (response) =>
            {
                ResponseUserHeroGet(response);

                callback(response.Success);

                if (response.Success)
                {
                    ViewControllerMGR.SetTopViewController(this);
                    m_DetailPopup.gameObject.SetActive(false);
                    m_HeroList.SetActive(true);
                }                
            });
        }		

        void ResponseUserHeroGet(WebResponse.ResponseData response)
        {
            if (response.Success)
            {
                var response_common = WebResponseUserHeroBuildUp.Create(response);

                var getHeroList = response_common.heros.updated;

                // Only the first updated hero is shown in the popup.
                if (getHeroList != null && getHeroList.Count > 0)
                {
                    var sacb = SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate
                        (Global.AssetBundlePathes.Ui_Prefab_Lobby, "Panel(lobby_ui_hero_get_popup)", null, null, null, null, false);

                    LobbyUI_HeroGetPopup heroGet = (LobbyUI_HeroGetPopup)sacb;
                    if (heroGet != null) heroGet.Init(getHeroList[0].ResIdx);
                }

            }
        }

        public void OnTutorialClickHeroDetail()
        {
            OnClickHeroDetail(tutorialCharacterHero);
        }

		/// <summary>
		/// 영웅의 상세 데이터 열기
		/// </summary>
		public void OnClickHeroDetail(UIUserData userData)
		{
			// Collapses the skill panel so the popup opens in its default state.
			if (m_bDetailUp)
			{
				OnClickSkillDtail();
			}

            m_SelectedHeroUserData = userData;

            if (userData != null)
			{
				var heroInfo = userData.GetValue("hero_info") as CharHero;
                m_RenderTextureObj.SetActive(true);

                var resInfo = SingletonGO<TableMGR>.Instance.GetResCharHeroByIdx(heroInfo.ResIdx);
				var charInfo = SingletonGO<TableMGR>.Instance.GetCharInfoByResIdx(heroInfo.ResIdx);

				var data = heroInfo.HeroIdx > -1 ? SingletonGO<TableMGR>.Instance.GetCharHeroInfoByIdx(heroInfo.HeroIdx, true) : SingletonGO<TableMGR>.Instance.GetCharHeroNextStarUpInfoByIdx(heroInfo.ResIdx, 1, true);
				var heroHomeTownInfo = SingletonGO<TableMGR>.Instance.GetCharHeroHomeTownInfoByResIdx(heroInfo.ResIdx);

                // The popup is refreshed on every call, even when the same hero is picked again.
                m_DetailPopup.SettingHeroDetailInfo(heroInfo, resInfo, charInfo, data, heroHomeTownInfo, m_MainHeroScroll.m_Panel.depth);
				m_DetailPopup.gameObject.SetActive(true);

				//같을 경우, 상세보기 생략 
				if (m_SelectHero != null && (m_SelectHero == heroInfo))
				{
					return;
				}

				m_SelectHero = heroInfo;

				var star = data.Stars;
				m_DetailGrade.spriteName = "img_hero_star_" + star;
                m_DetailName.text = SingletonGO<StrMGR>.Instance.GetString(charInfo.CharNameStrIdx);

				m_HeroFlag.spriteName = resInfo.Flag;
				m_HeroActivity.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 279) + SingletonGO<StrMGR>.Instance.GetString(heroHomeTownInfo.HeroCountry) + "\n" + SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 280) + SingletonGO<StrMGR>.Instance.GetString(heroHomeTownInfo.HeroActivity);

                LobbySceneController.Instance.CharModelCamera.targetTexture = renderTexture;
                LobbySceneController.Instance.m_DetailModelCameraRoot.SetActive(true);

                // Replaces the previous detail model so only one sits under the model root.
                Destroy(m_DetailModelObject);

                string modelName = resInfo.Model;
                var model = AssetBundleManagerExtensions.LoadAndInstantiate(UnityHelper.Utility.CombinePath("character", modelName), modelName, LobbySceneController.Instance.m_DetailModelRoot, true);
                Transform[] tr = model.GetComponentsInChildren<Transform>();

                m_DetailModelObject = model;
                m_DetailModelAnimation = null;
                m_DetailModelAnimation = model.GetComponent<Animation>();

                for (int i = 0; i < tr.Length; i++) tr[i].gameObject.layer = LayerMask.NameToLayer("UI");

				// The new model starts turned 180 degrees about Y. Update eases the yaw back to
				// this value whenever the player is not dragging.
				model.transform.localEulerAngles = Vector3.up * 180;
				model.transform.localPosition = Vector3.forward * 3.12f;

				//영웅 이야기
				m_HeroHistory.text = SingletonGO<StrMGR>.Instance.GetString(heroHomeTownInfo.HeroInfo);
				// Resets the story text to its top for the new hero.
				m_HeroStoryScrollView.ResetPosition();
				m_HeroStoryPanel.transform.localPosition = new Vector3(m_HeroStoryPanel.transform.localPosition.x, 0, m_HeroStoryPanel.transform.localPosition.z);
				m_HeroStoryPanel.clipOffset = Vector2.zero;
			}
		}

		public void SetCallBack(int Idx, int Type)
		{
			m_AdvIdx = Idx;
			m_AdvType = Type;

			// Marks the exit as an adventure return before leaving, so DestroyContents adds the
			// stage index and type.
			m_DirectType = 2;
			OnClickBack();
		}

		public void OnPress()
		{
			// Records where the drag started and the model angle at that moment. Update turns the
			// model relative to both values.
			if (Input.GetMouseButtonDown(0))
			{
				m_IsCheckCharacterRotation = true;
				m_InputX = Input.mousePosition.x;
				ModelAngle = m_DetailModelObject.transform.localEulerAngles;
            }
		}

		public void OnRelease()
		{
			m_IsCheckCharacterRotation = false;
		}

		public void OnDetailModelAnimation()
		{
			// Stops a pending return to idle so it cannot interrupt the clip started here.
			if (m_Animation != null)
			{
				StopCoroutine(m_Animation);
                m_Animation = null;
            }

			string clipName = string.Empty;

			if (m_DetailModelAnimation != null)
			{
				m_DetailModelAnimation.Stop();
				// Each call advances through walk, dice, skill, happy, sad and then starts over.
				switch (playClipCount)
				{
				case 0:
					clipName = "walk";
					break;
				case 1:
					clipName = "dice";
					break;
				case 2:
					clipName = "skill";
					break;
				case 3:
					clipName = "happy";
					break;
				case 4:
					clipName = "sad";
					break;
				}

				m_DetailModelAnimation.CrossFade(clipName, 0.2f);
				playClipCount++;

				// Only non-looping clips go back to idle once they finish.
				if (m_DetailModelAnimation.GetClip(clipName).isLooping == false)
				{
					m_Animation = StartCoroutine (ReturnIdle ());
				}

				if (playClipCount >= 5) playClipCount = 0;
			}
		}

		private IEnumerator ReturnIdle()
        {
			yield return new WaitWhile (() => m_DetailModelAnimation.isPlaying);
			m_DetailModelAnimation.Play("idle");
		}

		private void Update()
		{
			if (m_DetailModelObject != null)
			{
				if (m_IsCheckCharacterRotation)
				{
					// Yaw is the start yaw plus the horizontal drag distance in pixels. Dragging
					// 50 pixels to the left turns the model by +50 degrees.
					m_PressX = Input.mousePosition.x;
					float result = m_InputX - m_PressX;

					if (Mathf.Epsilon < result || Mathf.Epsilon < -result)
					{
						Vector3 angle = ModelAngle;
						angle.y = ModelAngle.y + result;
						m_DetailModelObject.transform.localEulerAngles = angle;
                    }
				}
				else
				{
					// When released, yaw moves 20% of the remaining way toward 180 each frame. For
					// example, 100 becomes 116, then 128.8, and so on.
					ModelAngle = m_DetailModelObject.transform.localEulerAngles;
					ModelAngle.y = Mathf.Lerp(ModelAngle.y, 180, 0.2f);
					m_DetailModelObject.transform.localEulerAngles = ModelAngle;
				}
			}
		}

		/// <summary>
		/// 정렬
		/// </summary>
		public void OnClickSort()
        {
            // The sort button is disabled while the sort panel is open and enabled again when it
            // closes.
            if (m_SortPanel.gameObject.activeInHierarchy)
			{
				m_SortPanel.gameObject.SetActive(false);
                m_SortBtn.isEnabled = true;
			}
			else
			{
				m_SortPanel.gameObject.SetActive(true);
                m_SortBtn.isEnabled = false;
            }
		}

		//모든 영웅
		public void OnClickSortShowAll()
		{
            m_IsHeroShowAll = true;
            SetHeroListTextColor(m_IsHeroShowAll);

            // Requests the list again; the show-all flag is applied when the adventure detail
            // reply rebuilds HeroInven.
            WebRequest.AllHeroList(ResponseAllHeroList);
            OnClickSort();
		}

        //보유 영웅
        public void OnClickSortShowHave()
		{
            m_IsHeroShowAll = false;
            SetHeroListTextColor(m_IsHeroShowAll);

            WebRequest.AllHeroList(ResponseAllHeroList);
            OnClickSort();
        }

        void SetHeroListTextColor(bool bShowAll = true)
        {
            // Both labels are reset to white first, so only the chosen option is highlighted.
            m_SortAllLbl.gradientBottom = Color.white;
            m_SortHaveLbl.gradientBottom = Color.white;

            if (bShowAll == true)
                m_SortAllLbl.gradientBottom = ComUtils.SelectedSortType_LabelColor();
            else
                m_SortHaveLbl.gradientBottom = ComUtils.SelectedSortType_LabelColor();
        }

        public void OnClickInfo()
        {
            ComUtils.ExecuteLink(LinkIDSheetInfo.HERO.ToString());
        }

		public void OnClickDirectCharacterMenu()
		{
			m_DirectType = 1;
			OnClickBack();
		}

		#region Back버튼
		protected override void BackButton()
		{
			if(AllowBackKey == true)
			{
				// Back closes the detail popup first, then the guide, and leaves the screen only
				// when neither is open.
				if(m_DetailPopup.gameObject.activeSelf == true)
				{
					m_DetailPopup.gameObject.SetActive(false);
				}
				else if(m_HeroGuide.gameObject.activeSelf == true)
				{
					m_HeroGuide.gameObject.SetActive(false);
				}
				else
				{
					OnClickBack();
				}
			}
		}
		#endregion

		/// 가지고 있는 영웅 업데이트
		public void SetUpdateHero(CharHero heroInfo)
        {
			for(int i = 0; i < HeroInven.Count; i++)
			{
				// Replaces every entry with a matching UserHeroIdx, then rebuilds the scroll.
				if(HeroInven[i].UserHeroIdx == heroInfo.UserHeroIdx)
				{
                    HeroInven[i] = heroInfo;
				}
			}
			SetHeroList();
		}

        #region 빌드업 관련 영웅 변화
        public void BuildUpCallBack(Dictionary<string, object> dic)
        {
            if(dic != null)
            {
                if(dic.ContainsKey("heroinfo_buildup"))
                {
                    CharHero heroInfo = dic["heroinfo_buildup"] as CharHero;

                    // Uses the star-1 row for a hero that is not held, as in the list sort.
                    var data = heroInfo.HeroIdx > -1 ? SingletonGO<TableMGR>.Instance.GetCharHeroInfoByIdx(heroInfo.HeroIdx, true) : SingletonGO<TableMGR>.Instance.GetCharHeroNextStarUpInfoByIdx(heroInfo.ResIdx, 1, true);

                    m_DetailGrade.spriteName = "img_hero_star_" + data.Stars.ToString();

                    // Refreshes the list and reopens the detail view for the previously selected
                    // card data.
                    WebRequest.AllHeroList(ResponseAllHeroList);

                    OnClickHeroDetail(m_SelectedHeroUserData);

                    // Stops the next CreateContents from running its own reload on top of the one
                    // just requested.
                    IsBuildUp = true;
                }                

                // Shown whenever a result dictionary arrives, even one without the build-up key.
                m_DetailPopup.m_ComposeSynth1.gameObject.SetActive(true);
            }
        }
        #endregion
    }
}
