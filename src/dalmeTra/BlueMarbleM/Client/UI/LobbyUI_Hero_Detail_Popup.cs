/*
 * Drives the lobby's hero detail popup. SettingHeroDetailInfo caches the hero's records and fills
 * the header, skill and card views. It then builds a recycled star/level list and shows one of
 * three requirement layouts: level-up by pieces, star-up by two adventure materials, or the maxed
 * text. List items call back into SetSelectInfo to preview another star and level. Button handlers
 * block input and the back key, send a level-up, build-up or material search request, and open
 * result popups whose close callbacks call SettingHeroDetailInfo again. The click handlers read
 * the cached records, synth counts, flags and LackMaterialList that setup fills, so
 * SettingHeroDetailInfo must run before any of them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace dalmeTra.BlueMarbleM.Client.UI
{
    /// <summary>
    /// Popup controller whose state is rebuilt in place by SettingHeroDetailInfo instead of being
    /// recreated, so every cached field below is overwritten on each rebuild.
    /// </summary>
    public sealed class LobbyUI_Hero_Detail_Popup : ViewController
    {
		public UIPanel m_RootPanel;
		public UILabel m_Title;
		/// <summary>
		/// Slot for the piece-based level-up requirement; it is shown only while the hero's level
		/// is below the current star's MaxLv.
		/// </summary>
		public UIItemDisplayListInfo m_ComposeSynth1;
		/// <summary>
		/// Slots for the first and second star-up materials; both are shown together only in the
		/// star-up layout.
		/// </summary>
		public UIItemDisplayListInfo m_ComposeSynth2;
		public UIItemDisplayListInfo m_ComposeSynth3;
		/// <summary>
		/// Owning manage screen; this popup switches its render-texture object and toggles and
		/// reports build-up results back to it.
		/// </summary>
		public LobbyUI_Hero_Manage heromanage;
		public UIScrollView m_ScrollView;
		public UIPopupHeroSkillInfo HeroSkillInfo;
		public UIHeroDisplayInfo m_HeroDisplayInfo;
		public UIPanel m_RecycleBGPanel;
		public UIRecycleListScroll m_RecycleListScroll;

		public UITexture HeroillustrateTexture;
		public UIPanel m_HeroModelFramePanel;
		public UIPanel m_HeroModelBGPanel;
		public UILabel m_HeroModelChangeLabel;

		[Header("GradeUpButton")]
		public UILabel m_GradeUpHeroButtonTitleLabel;
		public UILabel m_GradeUpHeroButtonPriceLabel;

		[Space]
		public UILabel m_MaxDescLabel;

		public UILabel m_ExpandingLabel;
		public UITexture m_SelectIconTexture;

		public UILabel m_MaxLimitLabel;
		//===============================
		//내가 정의한 변수들
		private CharHero m_heroInfo = null;
		private CResCharHeroInfo m_resHero = null;
		private CCharInfo m_charInfo = null;
		private CCharHeroInfo m_charHero = null;
		private CCharHeroHomeTownInfo m_homeInfo = null;

		/// <summary>
		/// Filled from a returning adventure item popup in CheckReturnCallBack.
		/// </summary>
		private int m_AdventureIdx;
		private int m_AdventureType;

		/// <summary>
		/// Piece count shown in the level-up slot and passed to the hero item popup.
		/// </summary>
		private int m_HeroPieceCnt = 0;

		/// <summary>
		/// Star-up material index, the player's owned count (0 when the inventory has no entry) and
		/// whether its drop adventure has State 1.
		/// </summary>
		private int m_Synth1Idx;
		private int m_Synth1Count;
		private bool m_Synth1GetPossible = false;

		private int m_Synth2Idx;
		private int m_Synth2Count;
		private bool m_Synth2GetPossible = false;

		/// <summary>
		/// Total entries in the expanded list: the sum of MaxLv + 1 over every star from 1 to the
		/// grade limit.
		/// </summary>
		private int m_Listcount = 0;
		/// <summary>
		/// Star and level of the entry that carries the selection icon; a star of -1 matches no
		/// list entry.
		/// </summary>
		private int m_SelectLevel;
		private int m_SelectStar;

		/// <summary>
		/// Material slots whose owned count is below the requirement; it is cleared on each setup
		/// and handed to the lack-material purchase popup.
		/// </summary>
		private List<UIItemDisplayListInfo> LackMaterialList = new List<UIItemDisplayListInfo>();

		/// <summary>
		/// List item the selection icon was last attached to.
		/// </summary>
		private Transform SelectTransform;
		private static UI_CommonPopup.DelOk chp;
		private static UI_CommonPopup.DelCancel chq;
		/// <summary>
		/// True shows one list entry per level of every star; false shows one entry per star.
		/// </summary>
		private bool m_IsExpanding = true;

		public LobbyUI_Hero_Detail_Popup()
		{

		}

		private void Start()
		{
			// Sets the model toggle label to the same text BackButton restores, matching the 3D
			// model view shown after setup.
			this.m_HeroModelChangeLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 0x1b9);
			this.m_GradeUpHeroButtonTitleLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 0x16);
		}

		/// <summary>
		/// Rebuilds the whole popup from the given records. The depth argument is used as a base
		/// for the panel stack, so callers that pass m_RootPanel.depth move every panel one level
		/// higher on each rebuild (for example 10 gives a root of 11, and the next rebuild gives
		/// 12).
		/// </summary>
		public void SettingHeroDetailInfo(CharHero heroInfo, CResCharHeroInfo resHero, CCharInfo charInfo, CCharHeroInfo charHero, CCharHeroHomeTownInfo homeInfo, int depth)
		{
			m_ExpandingLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 213);
			// Panels are stacked root, model background, model frame, then list, each one depth
			// above the previous.
			this.m_RootPanel.depth = depth + 1;
			this.m_HeroModelBGPanel.depth = depth + 2;
			this.m_HeroModelFramePanel.depth = depth + 3;
			this.m_RecycleListScroll.m_Panel.depth = depth + 4;
			this.m_heroInfo = heroInfo;
			this.m_resHero = resHero;
			this.m_charInfo = charInfo;
			this.m_charHero = charHero;
			this.m_homeInfo = homeInfo;
			AllowBackKey = true;
			// Setup always starts expanded, because the list count computed below is the expanded
			// count.
			this.m_IsExpanding = true;
			// Emptied here because SetStringCount adds to it on every star-up setup.
			LackMaterialList.Clear();

			m_SelectLevel = heroInfo.HeroLv;
			// A HeroIdx above -1 selects the hero's current star; otherwise the icon is hidden and
			// no entry matches until the user picks one.
			if (heroInfo.HeroIdx > -1)
			{
				m_SelectStar = charHero.Stars;
				m_SelectIconTexture.gameObject.SetActive(true);
			}
			else
			{
				m_SelectStar = -1;
				m_SelectIconTexture.gameObject.SetActive(false);
			}
			this.m_Title.text = SingletonGO<StrMGR>.Instance.GetString(charInfo.CharNameStrIdx);
			this.m_HeroPieceCnt = heroInfo.PieceCnt;

			this.HeroSkillInfo.SetInfo(heroInfo, charHero);
			this.m_HeroDisplayInfo.SetDisplayHeroCard(string.Format("Lv.{0}", heroInfo.HeroLv.ToString()), heroInfo, charHero, resHero, 0, false);
			List<CCharHeroInfo> heroStarUpInfo = new List<CCharHeroInfo>();
			m_Listcount = 0;

			// Runs for stars 1 through the grade limit inclusive, so entry i - 1 of heroStarUpInfo
			// holds star i. With a limit of 3 and MaxLv 10 on each star, m_Listcount is 3 * 11 =
			// 33.
			for (int i = 1; i < SingletonGO<TableMGR>.Instance.SystemInfoData.GetHeroGradeLimit.val + 1; i++)
			{
				heroStarUpInfo.Add(SingletonGO<TableMGR>.Instance.GetCharHeroNextStarUpInfoByIdx(heroInfo.ResIdx, i, true));
				m_Listcount += heroStarUpInfo[i - 1].MaxLv + 1;
			}

			// 리스트 아이템 초기화할 때 호출되는 이벤트입니다.
			UIRecycleListScroll.OnInitializeItem onInitializeItem = (go, seq) =>
			{
				var item = go as UIHeroLevelDisplayInfo;
				item.Index = seq;

				int star = -1;
				int level = -1;
				int heroStar = 0;
				if (heroInfo.HeroIdx > -1)
				{
					heroStar = charHero.Stars;
				}
				else
				{
					heroStar = -1;
				}

				// Expanded mode uses eleven entries per star: seq 25 gives star 25 / 11 + 1 = 3
				// and level 25 % 11 = 3. Collapsed mode gives one entry per star at level 0.
				if (m_IsExpanding)
				{
					star = seq / 11 + 1;
					level = seq % 11;
				}
				else
				{
					star = seq + 1;
					level = 0;
				}

				// The icon follows the matching entry as items are recycled: it is reparented onto
				// that item and centred. Level 0 entries take the larger 123 size, and others take
				// 80.
				if (m_SelectStar == star && m_SelectLevel == level)
				{
					if (level == 0)
					{
						this.m_SelectIconTexture.width = 123;
						this.m_SelectIconTexture.height = 123;
					}
					else
					{
						this.m_SelectIconTexture.width = 80;
						this.m_SelectIconTexture.height = 80;
					}
					SelectTransform = item.transform;
					this.m_SelectIconTexture.gameObject.SetActive(true);
					if (this.m_SelectIconTexture.transform.parent != SelectTransform)
					{
						this.m_SelectIconTexture.transform.SetParent(SelectTransform);
						this.m_SelectIconTexture.transform.localPosition = Vector3.zero;
					}
				}
				else
				{
					// A recycled item that still holds the icon but now shows a different entry
					// hides the icon rather than leaving it on the wrong star or level.
					if (this.m_SelectIconTexture.transform.parent == item.transform)
					{
						this.m_SelectIconTexture.gameObject.SetActive(false);
					}
				}
				// 아이템 정보를 설정합니다.
				item.SetDisplay(heroStar, star, level, heroInfo.HeroLv, charHero.charResIdx, m_IsExpanding, SetSelectInfo);
			};
			// The handler must be assigned before Init, because Init builds items through it.
			this.m_RecycleListScroll.onInitializeItem = onInitializeItem;

			// 리스트 스크롤을 초기화합니다.
			this.m_RecycleListScroll.Init(m_Listcount, true);
			// Scrolls the list so that the hero's current entry is in view. For HeroLv 2 and Stars
			// 1: 230 * (3 + 0) + 44.5 = 734.5, so x = 542 - 734.5 = -192.5. The clip offset below
			// takes +192.5, moving opposite to the panel, as NGUI scrolling requires.
			Vector3 directPos = new Vector3(542.0f - ((230.0f * (heroInfo.HeroLv+1 + (m_charHero.Stars-1) * 11) ) + 44.5f), m_RecycleListScroll.m_Panel.transform.localPosition.y, m_RecycleListScroll.m_Panel.transform.localPosition.z);
			this.m_RecycleListScroll.m_Panel.transform.localPosition = directPos;
			directPos.x *= -1;
			this.m_RecycleListScroll.m_Panel.clipOffset = directPos;

			// Positions the pooled items for the new scroll position and keeps retrying on later
			// frames until one is active.
			WaitFrame();
			// Places the list background directly beneath the list panel.
			this.m_RecycleBGPanel.depth = this.m_RecycleListScroll.m_Panel.depth - 1;
			//================================================
			if (heroInfo.HeroLv < charHero.MaxLv)
			{
				m_MaxDescLabel.gameObject.SetActive(false);
				m_ComposeSynth1.gameObject.SetActive(true);
				m_ComposeSynth2.gameObject.SetActive(false);
				m_ComposeSynth3.gameObject.SetActive(false);

				m_ComposeSynth1.LabelList[1].text = m_HeroPieceCnt.ToString();
				if (m_ComposeSynth1.FXHaveObj != null)
				{
					m_ComposeSynth1.FXHaveObj.SetActive(false);
				}
				int needCnt = 0;
				int level = 0;
				// With a HeroIdx above -1, the slot shows "Lv.x → Lv.x+1" and uses LvUpReqPiece.
				// Otherwise the level label is hidden and UpgradeReqPiece is required instead.
				if (heroInfo.HeroIdx > -1)
				{
					level = heroInfo.HeroLv + 1;
					needCnt = charHero.LvUpReqPiece;
					m_ComposeSynth1.LabelList[0].gameObject.SetActive(true);
					m_ComposeSynth1.LabelList[0].text = string.Format("Lv.{0}         Lv.{1}", heroInfo.HeroLv, level);

					if (m_ComposeSynth1.FXHaveObj != null)
					{
						m_ComposeSynth1.FXHaveObj.SetActive(true);
					}

					if (null != m_MaxLimitLabel)
					{
						// Both China service targets get a fixed Chinese-language caption, and
						// every other target gets "MAX Lv." followed by the number.
						if (AppSettings.Instance.ServiceTarget == AppSettings.eServiceTarget.China_Licensed || AppSettings.Instance.ServiceTarget == AppSettings.eServiceTarget.China_NoLicensed)
						{
							m_MaxLimitLabel.text = "最高可以\n升级至Lv." + charHero.MaxLv;
							m_MaxLimitLabel.gameObject.SetActive(true);
						}
						else
						{
							m_MaxLimitLabel.text = "MAX Lv." + charHero.MaxLv;
							m_MaxLimitLabel.gameObject.SetActive(true);
						}
					}
				}
				else
				{
					level = heroInfo.HeroLv;
					needCnt = charHero.UpgradeReqPiece;
					m_ComposeSynth1.LabelList[0].gameObject.SetActive(false);

					if (null != m_MaxLimitLabel)
						m_MaxLimitLabel.gameObject.SetActive(false);
				}

				m_ComposeSynth1.LabelList[2].text = string.Format(" / {0}", needCnt);
				// Fill ratio of owned to required pieces: 15 owned of 20 needed gives 0.75, and
				// owning more than needed gives a value above 1.
				m_ComposeSynth1.SliderList[0].value = (float)m_HeroPieceCnt / needCnt;
				if (m_HeroPieceCnt < needCnt)
				{
					// OnClickHeroLevelUp reads this red colour as the signal that pieces are
					// short, so the colour choice here also controls that handler.
					m_ComposeSynth1.LabelList[1].color = Color.red;
				}
				else
				{
					m_ComposeSynth1.LabelList[1].color = Color.green;
				}

				SetSynthHeroItemInfo(m_ComposeSynth1, charHero.UpgradeReqIdx, charHero.LvUpPrice);
				m_ComposeSynth1.Index = charHero.UpgradeReqIdx;
			}
			else if (charHero.Stars < SingletonGO<TableMGR>.Instance.SystemInfoData.GetHeroGradeLimit.val)
			{
				m_MaxDescLabel.gameObject.SetActive(false);
				m_ComposeSynth1.gameObject.SetActive(false);
				m_ComposeSynth2.gameObject.SetActive(true);
				m_ComposeSynth3.gameObject.SetActive(true);

				// Requirements for the next star come from the next star's table row, not the
				// current one.
				CCharHeroInfo newCharHero = SingletonGO<TableMGR>.Instance.GetCharHeroNextStarUpInfoByIdx(heroInfo.ResIdx, charHero.Stars + 1, true);
				List<CUserAdventureInventory> UserAdventureItemList = SingletonGO<UserAccount>.Instance.m_OwnAdventureInventory.Slot;
				List<AdventureDetail> adventureDetailList = SingletonGO<UserAccount>.Instance.m_AdventureDetailList;

				if (null != m_MaxLimitLabel)
					m_MaxLimitLabel.gameObject.SetActive(false);

				// Counts are reset to 0 before SettingSynthItem, so a material missing from the
				// inventory stays at 0.
				m_Synth1Idx = newCharHero.UpgradeOne_Idx;
				m_Synth1Count = 0;
				m_Synth2Idx = newCharHero.UpgradeTwo_Idx;
				m_Synth2Count = 0;
				// Must run before SetStringCount, which reads the counts this call fills in.
				SettingSynthItem(UserAdventureItemList, adventureDetailList);
				SetStringCount(m_Synth1Idx, m_Synth1Count, newCharHero.UpgradeOne_cnt, m_ComposeSynth2);
				SetStringCount(m_Synth2Idx, m_Synth2Count, newCharHero.UpgradeTwo_cnt, m_ComposeSynth3);

				SetSynthItemInfo(m_ComposeSynth2, newCharHero.UpgradeOne_Idx, charHero.Stars);
				SetSynthItemInfo(m_ComposeSynth3, newCharHero.UpgradeTwo_Idx, charHero.Stars);

				this.m_GradeUpHeroButtonPriceLabel.text = ComUtils.GetComma(newCharHero.UpgradePrice);

				m_ComposeSynth2.Index = newCharHero.UpgradeOne_Idx;
				m_ComposeSynth3.Index = newCharHero.UpgradeTwo_Idx;
			}
			else
			{
				if (null != m_MaxLimitLabel)
					m_MaxLimitLabel.gameObject.SetActive(false);

				m_MaxDescLabel.gameObject.SetActive(true);
				m_ComposeSynth1.gameObject.SetActive(false);
				m_ComposeSynth2.gameObject.SetActive(false);
				m_ComposeSynth3.gameObject.SetActive(false);
				m_MaxDescLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 201);
			}

			CResCharHeroInfo resCharHero = SingletonGO<TableMGR>.Instance.GetResCharHeroByIdx(charHero.charResIdx);
			// The illustration is loaded from the character2d bundle path by prefab name.
			// BackButton unloads it again.
			this.HeroillustrateTexture.mainTexture = UnityHelper.AssetBundles.AssetBundleManagerExtensions.LoadTexture(UnityHelper.Utility.CombinePath("character2d", resCharHero.ImagePrefab), resCharHero.ImagePrefab);
			CharPosmanager.SetPosTexture(resCharHero.ImagePrefab, HeroillustrateTexture);
			this.m_SelectIconTexture.mainTexture = ComUtils.AssetBundles.GetSkillIcon<Texture>(resCharHero.SkillIconSpriteName + "_n");

			// Every setup returns to the 3D model view, hiding the illustration and resetting the
			// manage screen's first two toggles.
			heromanage.m_RenderTextureObj.SetActive(true);
			this.HeroillustrateTexture.gameObject.SetActive(false);

			heromanage.m_ToggleList[1].Set(false,true);
			heromanage.m_ToggleList[0].Set(true, true);

			UnityHelper.MonoSingleton<AnalyticsManager>.Instance.EnterHeroManageDetail();
		}

		/// <summary>
		/// Runs again on the next frame until at least one pooled item is active. OnAllItem is only
		/// called once WrapContent has turned on an item.
		/// </summary>
		private void WaitFrame()
		{
			this.m_RecycleListScroll.WrapContent(this.m_RecycleListScroll.m_Panel);

			bool isEnable = false;
			// 아이템이 다 열리는 시점을 예측합니다.
			var list = this.m_RecycleListScroll.GetObjectList();
			// Looks for any active pooled item; one is enough to treat the list as displayed.
			for (int i = 0; i < list.Count; i++)
			{
				if (list[i].gameObject.activeSelf)
				{
					isEnable = true;
				}
			}
			// 다 열릴 때까지 요청합니다.
			if (!isEnable)
			{
				StartCoroutine(WaitFrameNext());
				return;
			}

			// 아이템이 표시되는 순간을 이벤트로 획득합니다.
			this.m_RecycleListScroll.OnAllItem();
		}

		private System.Collections.IEnumerator WaitFrameNext()
		{
			yield return null;
			WaitFrame();
		}

		/// <summary>
		/// Called by a list item when tapped. It builds a temporary CharHero from the table row for
		/// the tapped star and the tapped level, so the skill and card views preview that entry
		/// without changing m_heroInfo.
		/// </summary>
		private void SetSelectInfo(int star, int level, Transform selectTransform)
		{
			// Rows come from the cached hero's ResIdx, so the preview always stays on the same
			// character.
			CCharHeroInfo charHero = SingletonGO<TableMGR>.Instance.GetCharHeroNextStarUpInfoByIdx(m_heroInfo.ResIdx, star, true);
			CharHero heroInfo = new CharHero();
			heroInfo.HeroLv = level;
			heroInfo.ResIdx = charHero.charResIdx;
			heroInfo.HeroIdx = charHero.HeroIdx;

			this.HeroSkillInfo.SetInfo(heroInfo, charHero);
			this.m_HeroDisplayInfo.SetDisplayHeroCard(string.Format("Lv.{0}", level.ToString()), heroInfo, charHero, m_resHero, 0, false);

			if (level == 0)
			{
				this.m_SelectIconTexture.width = 123;
				this.m_SelectIconTexture.height = 123;
			}
			else
			{
				this.m_SelectIconTexture.width = 80;
				this.m_SelectIconTexture.height = 80;
			}

			m_SelectLevel = level;
			m_SelectStar = star;
			SelectTransform = selectTransform;

			if (this.m_SelectIconTexture.gameObject.activeSelf == false)
			{
				this.m_SelectIconTexture.gameObject.SetActive(true);
			}
			// Reparents and centres the icon on the tapped item even if it was already there, then
			// records the selection so that recycled items keep it.
			this.m_SelectIconTexture.transform.SetParent(selectTransform);
			this.m_SelectIconTexture.transform.localPosition = Vector3.zero;
		}

		/// <summary>
		/// Reads owned counts for both star-up materials from the inventory, labels the two slots
		/// with the materials' names, and sets each get-possible flag and glow from the state of
		/// the adventure that drops it.
		/// </summary>
		private void SettingSynthItem(List<CUserAdventureInventory> UserAdventureItemList, List<AdventureDetail> adventureDetailList)
		{
			bool isSynth1Init = false;
			bool isSynth2Init = false;

			for (int j = 0; j < UserAdventureItemList.Count; j++)
			{
				if (UserAdventureItemList[j].ItemIdx == m_Synth1Idx)
				{
					this.m_Synth1Count = UserAdventureItemList[j].ItemCnt;
					isSynth1Init = true;
				}
				if (UserAdventureItemList[j].ItemIdx == m_Synth2Idx)
				{
					this.m_Synth2Count = UserAdventureItemList[j].ItemCnt;
					isSynth2Init = true;
				}
				// The scan stops once both indices have been found; if both indices are equal, a
				// single entry sets both counts.
				if (isSynth1Init && isSynth2Init)
				{
					break;
				}
			}
			isSynth1Init = false;
			isSynth2Init = false;

			// Maps each material to the adventure area that drops it, and looks up that adventure
			// so its Idx can be matched against the user's adventure details.
			int AdventureIdx = SingletonGO<TableMGR>.Instance.AdventureTimeRewardInfoData.FindDropAreaFromIndex(m_Synth1Idx);
			CAdventureInfo Synth1AdventureInfo = SingletonGO<TableMGR>.Instance.GetAdventureInfoByIdx(AdventureIdx);
			AdventureIdx = SingletonGO<TableMGR>.Instance.AdventureTimeRewardInfoData.FindDropAreaFromIndex(m_Synth2Idx);
			CAdventureInfo Synth2AdventureInfo = SingletonGO<TableMGR>.Instance.GetAdventureInfoByIdx(AdventureIdx);

			m_Synth1GetPossible = false;
			m_Synth2GetPossible = false;

			CAdventureItemInfo code = SingletonGO<TableMGR>.Instance.GetAdventureItemInfoByIdx(m_Synth1Idx, true);
			m_ComposeSynth2.LabelList[0].text = SingletonGO<StrMGR>.Instance.GetString(code.NameStrIdx);
			code = SingletonGO<TableMGR>.Instance.GetAdventureItemInfoByIdx(m_Synth2Idx, true);
			m_ComposeSynth3.LabelList[0].text = SingletonGO<StrMGR>.Instance.GetString(code.NameStrIdx);

			for (int j = 0; j < adventureDetailList.Count; j++)
			{
				if (adventureDetailList[j].AdventureIdx == Synth1AdventureInfo.Idx)
				{
					// Only State 1 marks the material as obtainable; any other state turns the
					// glow off. If no detail matches, the flags stay false and the glow is left as
					// it was.
					if (adventureDetailList[j].State == 1)
					{
						m_Synth1GetPossible = true;
						m_ComposeSynth2.FXHaveObj.SetActive(true);
					}
					else
					{
						m_Synth1GetPossible = false;
						m_ComposeSynth2.FXHaveObj.SetActive(false);
					}
					isSynth1Init = true;
				}
				if (adventureDetailList[j].AdventureIdx == Synth2AdventureInfo.Idx)
				{
					if (adventureDetailList[j].State == 1)
					{
						m_Synth2GetPossible = true;
						m_ComposeSynth3.FXHaveObj.SetActive(true);
					}
					else
					{
						m_Synth2GetPossible = false;
						m_ComposeSynth3.FXHaveObj.SetActive(false);
					}
					isSynth2Init = true;
				}
				if (isSynth1Init && isSynth2Init)
					break;
			}
		}

		/// <summary>
		/// Writes the owned count in NGUI colour markup (red when short, green otherwise), the " /
		/// needed" text and the fill ratio. It also stores the index and count as item data on the
		/// slot under data_adventure_item.
		/// </summary>
		private void SetStringCount(int synthIdx, int synthCount, int upgradeCnt, UIItemDisplayListInfo composeSynth)
		{
			string tempCnt = synthCount.ToString();

			if (synthCount < upgradeCnt)
			{
				// A slot is recorded as lacking when the count is strictly below the requirement;
				// an equal count counts as enough.
				LackMaterialList.Add(composeSynth);
				tempCnt = "[FF0000FF]" + tempCnt + "[-]";
			}
			else
			{
				tempCnt = "[00FF00FF]" + tempCnt + "[-]";
			}
			CAdventureItemInfo code = SingletonGO<TableMGR>.Instance.GetAdventureItemInfoByIdx(m_Synth1Idx, true);
			composeSynth.LabelList[1].text = tempCnt.ToString();
			composeSynth.LabelList[2].text = string.Format(" / {0}", upgradeCnt);
			composeSynth.SliderList[0].value = (float)synthCount / upgradeCnt;

			CUserAdventureInventory item = new CUserAdventureInventory();
			item.ItemIdx = synthIdx;
			item.ItemCnt = synthCount;
			UIUserData userdata = composeSynth.UserData;
			userdata.SetValue("data_adventure_item", item);
		}

		/// <summary>
		/// Fills the level-up slot with the item icon and price. Its caption depends on whether
		/// HeroIdx is above -1, the same split used for the piece requirement.
		/// </summary>
		private void SetSynthHeroItemInfo(UIItemDisplayListInfo SynthInfo, int Idx, int Price)
		{
			CItemNewInfo code = SingletonGO<TableMGR>.Instance.GetItemNewInfoByIdx(Idx);
			CResItemInfo code1 = SingletonGO<TableMGR>.Instance.GetResItemInfoByResIdx(Idx);

			SynthInfo.TextureList[0].mainTexture = ComUtils.AssetBundles.GetItemIcon<Texture>(code1);
			SynthInfo.LabelList[3].text = ComUtils.GetComma(Price);

			if (m_heroInfo.HeroIdx > -1)
			{
				SynthInfo.LabelList[4].text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 335);
			}
			else
			{
				SynthInfo.LabelList[4].text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 202);
			}
		}

		/// <summary>
		/// Sets the material icon and picks background and frame sprites from the material's grade,
		/// converted and lower-cased into the sprite name suffix.
		/// </summary>
		private void SetSynthItemInfo(UIItemDisplayListInfo SynthInfo, int Idx, int Stars)
		{
			CAdventureItemInfo code = SingletonGO<TableMGR>.Instance.GetAdventureItemInfoByIdx(Idx, true);
			CResAdventureItemInfo code1 = SingletonGO<TableMGR>.Instance.GetResAdventureItemInfoByResIdx(Idx);

			SynthInfo.TextureList[0].mainTexture = ComUtils.AssetBundles.GetItemIcon<Texture>(code1.IconSpriteName);
			SynthInfo.SpriteList[2].gameObject.SetActive(false);
			SynthInfo.SpriteList[1].spriteName = "img_character_bg_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(code.Grade).ToLower();
			SynthInfo.SpriteList[0].spriteName = "img_character_frame_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(code.Grade).ToLower();

		}

		/// <summary>
		/// Opens the adventure item detail for a star-up material, or goes to the lack-material
		/// flow if that slot was marked short. An index matching neither material opens the detail
		/// with a count of 0 and no reward flag.
		/// </summary>
		public void OnClickItemInfo(int Idx)
		{
			CUserAdventureInventory item = new CUserAdventureInventory();
			item.ItemIdx = Idx;
			bool getPossible = false;
			bool isLackMaterial = false;

			// Glows are switched off while a child popup is open; CheckReturnCallBack restores
			// them from the cached flags.
			m_ComposeSynth2.FXHaveObj.SetActive(false);
			m_ComposeSynth3.FXHaveObj.SetActive(false);
			if (m_Synth1Idx == Idx)
			{
				getPossible = m_Synth1GetPossible;
				item.ItemCnt = this.m_Synth1Count;
				// Find yields the matching slot or null, and the condition is true only when the
				// slot was recorded as lacking.
				if(LackMaterialList.Find( material => (material == m_ComposeSynth2)))
				{
					isLackMaterial = true;
				}
			}
			else if (m_Synth2Idx == Idx)
			{
				getPossible = m_Synth2GetPossible;
				item.ItemCnt = this.m_Synth2Count;
				if (LackMaterialList.Find(material => (material == m_ComposeSynth3)))
				{
					isLackMaterial = true;
				}
			}

			if (!isLackMaterial)
			{
				Dictionary<string, object> _data = new Dictionary<string, object>();
				_data.Add("data_adventureItem", item);
				_data.Add("FromInventory", false);
				_data.Add("parent", this);
				_data.Add("GetReward", getPossible);
				SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(Global.AssetBundlePathes.Ui_Prefab_Lobby, "panel(lobby_ui_adventureItem_detail_info_popup)", this.transform, _data, CheckReturnCallBack);
			}
			else
			{
				OnClickLackMaterial();
			}
		}

		/// <summary>
		/// Asks the server which items the hero still needs, with input and the back key blocked
		/// until ResponseSearchNeedSynthItem runs.
		/// </summary>
		public void OnClickLackMaterial()
		{
			List<int> heroIdx = new List<int>();
			heroIdx.Add(m_heroInfo.HeroIdx);

			UICamera.ignoreAllEvents = true;
			AllowBackKey = false;
			WebRequest.SearchNeedSynthItem(heroIdx, 301, ResponseSearchNeedSynthItem);
		}

		private void ResponseSearchNeedSynthItem(WebResponse.ResponseData response)
		{
			// Input is re-enabled first in every case, and the failure branch then blocks it again
			// for the inventory request.
			UICamera.ignoreAllEvents = false;
			AllowBackKey = true;

			if (response.Success)
			{
				WebResponseSearchNeedSynthItem responseData = WebResponseSearchNeedSynthItem.Create(response);

				List<int> heroIdx = new List<int>();
				heroIdx.Add(m_heroInfo.HeroIdx);
				var popup = SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(Global.AssetBundlePathes.Ui_Prefab_Popup, "UI_LackMaterialPurchase_Popup", SingletonGO<CamMGR>.Instance.GetDepth100(), null, CheckReturnLackMaterialPopupCallBack) as UIPopupLackMaterialPurchase;
				// The popup receives the current LackMaterialList, so it reflects the last setup
				// rather than a fresh count.
				popup.Init(LackMaterialList, responseData.AdvNeedItem, heroIdx);
			}
			else
			{
				UICamera.ignoreAllEvents = true;
				AllowBackKey = false;
				// On failure the inventory is reloaded, and ResponseInventoryList rebuilds the
				// view from the cached records.
				WebRequest.InventoryList(ResponseInventoryList);
			}
		}

		private void ResponseInventoryList(WebResponse.ResponseData response)
		{
			UICamera.ignoreAllEvents = false;
			AllowBackKey = true;

			if (response.Success)
			{
				SettingHeroDetailInfo(m_heroInfo, m_resHero, m_charInfo, m_charHero, m_homeInfo, m_RootPanel.depth);
			}
		}

		/// <summary>
		/// After the purchase popup closes, glows return to their cached flags and the view is
		/// rebuilt so that counts and lack marks are recomputed.
		/// </summary>
		private void CheckReturnLackMaterialPopupCallBack(Dictionary<string, object> dic)
		{
			m_ComposeSynth2.FXHaveObj.SetActive(m_Synth1GetPossible);
			m_ComposeSynth3.FXHaveObj.SetActive(m_Synth2GetPossible);
			SettingHeroDetailInfo(m_heroInfo, m_resHero, m_charInfo, m_charHero, m_homeInfo, m_RootPanel.depth);
		}

		public void OnClickHeroItemInfo(int Idx)
		{
			Dictionary<string, object> _data = new Dictionary<string, object>();
			_data.Add("data_HeroItem", Idx);
			_data.Add("data_HeroCnt", m_HeroPieceCnt);
			_data.Add("parent", this);
			SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(Global.AssetBundlePathes.Ui_Prefab_Lobby, "panel(lobby_ui_adventureItem_detail_info_popup)", this.transform, _data, CheckReturnCallBack);
		}

		/// <summary>
		/// Shared close handler for the item detail popups. When the popup returns an adventure
		/// index, it caches that index and its adventure type, and closes this popup as well if the
		/// direct-detail flag is true.
		/// </summary>
		private void CheckReturnCallBack(Dictionary<string, object> dic)
		{
			m_ComposeSynth2.FXHaveObj.SetActive(m_Synth1GetPossible);
			m_ComposeSynth3.FXHaveObj.SetActive(m_Synth2GetPossible);

			if (dic != null && dic.ContainsKey("return_adventureItem_detail_popup"))
			{
				bool temp = (bool)dic["adventure_direct_detail_popup"];
				m_AdventureIdx = (int)dic["return_adventureItem_detail_popup"];

				CAdventureInfo code = SingletonGO<TableMGR>.Instance.GetAdventureInfoByIdx(m_AdventureIdx); 
				m_AdventureType = code.AdventureType;
				if (temp)
				{
					BackButton();
				}
			}
		}

		/// <summary>
		/// Handles star-up. At the grade limit, a toast is shown. With a HeroIdx above -1, the
		/// star-up popup opens. Otherwise a build-up request is sent if the pieces meet the star-1
		/// requirement, and a toast is shown if they don't.
		/// </summary>
		public void OnClickHeroSKillUp()
		{
			// A negative HeroIdx has no row of its own, so the star-1 row for the character stands
			// in as both the base and the target.
			CCharHeroInfo baseCharHero = m_heroInfo.HeroIdx > -1 ? SingletonGO<TableMGR>.Instance.GetCharHeroInfoByIdx(m_heroInfo.HeroIdx, true) : SingletonGO<TableMGR>.Instance.GetCharHeroNextStarUpInfoByIdx(m_heroInfo.ResIdx, 1, true);
			CCharHeroInfo starUpCharHero;
			if (m_heroInfo.HeroIdx > -1)
			{
				starUpCharHero = SingletonGO<TableMGR>.Instance.GetCharHeroNextStarUpInfoByIdx(baseCharHero.charResIdx, baseCharHero.Stars + 1, true);
			}
			else
			{
				starUpCharHero = baseCharHero;
			}
			if (baseCharHero.Stars == SingletonGO<TableMGR>.Instance.SystemInfoData.GetHeroGradeLimit.val)
			{
				SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 252), 0, Global.ToastType.toast_default, 1f);
			}
			else if (m_heroInfo.HeroIdx > -1)
			{
				m_ComposeSynth2.FXHaveObj.SetActive(false);
				m_ComposeSynth3.FXHaveObj.SetActive(false);

				DataUI_HeroSkill heroSkillData = new DataUI_HeroSkill();
				heroSkillData.m_SlotIdx = m_heroInfo.SlotIdx;
				heroSkillData.m_UserHeroIdx = m_heroInfo.UserHeroIdx;
				heroSkillData.m_ResIdx = m_heroInfo.ResIdx;
				heroSkillData.m_Used = m_heroInfo.Used;
				heroSkillData.m_HeroIdx = m_heroInfo.HeroIdx;
				heroSkillData.m_PieceCnt = m_heroInfo.PieceCnt;

				if (null != heroSkillData)
				{
					Dictionary<string, object> _data = new Dictionary<string, object>();
					_data.Add("data_ui_hero_skill_star_up", heroSkillData);
					SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(Global.AssetBundlePathes.Ui_Prefab_Lobby, "panel(lobby_ui_character_menu_hero_skill_star_up_popup)", GameCommon.m_UiCenter, _data, BuildUpCallBack, null, false);

				}
			}
			else if (starUpCharHero.UpgradeReqPiece <= m_heroInfo.PieceCnt)
			{
				UICamera.ignoreAllEvents = true;
				AllowBackKey = false;
				// Input stays blocked until ResponseUserHeroGet re-enables it.
				WebRequest.UserHeroBuildUp(m_heroInfo.UserHeroIdx, m_heroInfo.HeroIdx, true, ResponseUserHeroGet);

				m_ComposeSynth2.FXHaveObj.SetActive(false);
				m_ComposeSynth3.FXHaveObj.SetActive(false);
			}
			else
			{
				SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 260), 0, Global.ToastType.toast_default, 1f);
			}
		}

		/// <summary>
		/// Level-up entry point. It first checks the red piece label set during setup, then routes
		/// a negative HeroIdx to the star-up flow, then checks gold against the current level-up
		/// price.
		/// </summary>
		public void OnClickHeroLevelUp()
		{
			if (m_ComposeSynth1.LabelList[1].color == Color.red)
			{
				SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 182), 0, Global.ToastType.toast_default, 1f);
				return;
			}
			else if (m_heroInfo.HeroIdx <= -1)
			{
				OnClickHeroSKillUp();
				return;
			}

			int preGold = SingletonGO<UserAccount>.Instance.UserInfo.Gold;

			// Not enough gold shows a common popup whose confirm button opens the gold shop and
			// whose cancel does nothing.
			if (preGold < m_charHero.LvUpPrice)
			{
				UI_CommonPopup.DelOk cgg = delegate ()
				{
					Dictionary<string, object> _data = new Dictionary<string, object>();
					_data.Add("category", "gold");
					SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(Global.AssetBundlePathes.Ui_Prefab_Lobby, "panel(lobby_ui_shop_menu_Gold)", GameCommon.m_UiCenter, _data);
				};

				UI_CommonPopup.DelCancel cgh = delegate ()
				{
					return;
				};

				string strDesc = string.Empty;
				strDesc = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 56);

				SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut(string.Empty, strDesc, cgg, cgh, null, null, null, string.Empty, string.Empty);
			}
			else
			{
				UICamera.ignoreAllEvents = true;
				AllowBackKey = false;
				WebRequest.UserHeroLevelUp(m_heroInfo.UserHeroIdx, m_heroInfo.HeroLv, ResponseUserHeroLevelUp);
			}
		}

		/// <summary>
		/// Opens the level-up result popup for the first updated hero. prevLevel is read from
		/// m_heroInfo before it is replaced, so the replacement must stay after the popup call.
		/// </summary>
		private void ResponseUserHeroLevelUp(WebResponse.ResponseData response)
		{
			if (response.Success)
			{
				WebResponseUserHeroBuildUp responseData = WebResponseUserHeroBuildUp.Create(response);
				List<CharHero> heroInfo = responseData.heros.updated;

				if (null != heroInfo && heroInfo.Count > 0)
				{
					CCharHeroInfo heroInfoData = SingletonGO<TableMGR>.Instance.GetCharHeroInfoByIdx(heroInfo[0].HeroIdx, true);
				
					if (null != heroInfoData)
					{
						DataUI_HeroSkill heroSkillData = new DataUI_HeroSkill();
						heroSkillData.m_SlotIdx = heroInfo[0].SlotIdx;
						heroSkillData.m_UserHeroIdx = heroInfo[0].UserHeroIdx;
						heroSkillData.m_ResIdx = heroInfo[0].ResIdx;
						heroSkillData.m_Used = heroInfo[0].Used;
						heroSkillData.m_HeroIdx = heroInfo[0].HeroIdx;
						heroSkillData.m_PieceCnt = heroInfo[0].PieceCnt;

						Dictionary<string, object> _data = new Dictionary<string, object>();
						_data.Add("data_UI_HeroLevelup_Result", heroSkillData);
						_data.Add("prevLevel", m_heroInfo.HeroLv);
						_data.Add("curLevel", heroInfo[0].HeroLv);
						SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(Global.AssetBundlePathes.Ui_Prefab_Popup, "hero_levelup_popup", GameCommon.m_UiCenter, _data, BuildUpCallBack, null, false);
						m_heroInfo = heroInfo[0];
					}
				}
			}

			// Input and the back key are re-enabled whether or not the request succeeded.
			UICamera.ignoreAllEvents = false;
			AllowBackKey = true;
		}

		/// <summary>
		/// On success, caches the first updated hero and opens the hero-get popup for its ResIdx.
		/// Its close leads to BuildUpCallBack.
		/// </summary>
		private void ResponseUserHeroGet(WebResponse.ResponseData response)
		{
			if (response.Success)
			{
				WebResponseUserHeroBuildUp responseData = WebResponseUserHeroBuildUp.Create(response);
				List<CharHero> heroInfo = responseData.heros.updated;

				if (null != heroInfo && heroInfo.Count > 0)
				{
					LobbyUI_HeroGetPopup script = SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(Global.AssetBundlePathes.Ui_Prefab_Lobby, "Panel(lobby_ui_hero_get_popup)", null, null, BuildUpCallBack) as LobbyUI_HeroGetPopup;

					if (null != script)
					{
						m_heroInfo = heroInfo[0];
						script.Init(m_heroInfo.ResIdx);
					}
				}
			}
			UICamera.ignoreAllEvents = false;
			AllowBackKey = true;
		}

		/// <summary>
		/// Close handler for the build-up, level-up and get popups. When the popup returns a hero,
		/// all table rows are looked up again for its ResIdx and HeroIdx. In every case the view is
		/// rebuilt and the manage screen receives the hero.
		/// </summary>
		public void BuildUpCallBack(Dictionary<string, object> dic)
		{
			if (dic != null && dic.ContainsKey("heroinfo_buildup"))
			{
				m_heroInfo = (CharHero)dic["heroinfo_buildup"];

				m_resHero = SingletonGO<TableMGR>.Instance.GetResCharHeroByIdx(m_heroInfo.ResIdx);
				m_charInfo = SingletonGO<TableMGR>.Instance.GetCharInfoByResIdx(m_heroInfo.ResIdx);
				// Uses the same rule as OnClickHeroSKillUp: its own row when HeroIdx is above -1,
				// otherwise the star-1 row.
				m_charHero = m_heroInfo.HeroIdx > -1 ? SingletonGO<TableMGR>.Instance.GetCharHeroInfoByIdx(m_heroInfo.HeroIdx, true) : SingletonGO<TableMGR>.Instance.GetCharHeroNextStarUpInfoByIdx(m_heroInfo.ResIdx, 1, true);
				m_homeInfo = SingletonGO<TableMGR>.Instance.GetCharHeroHomeTownInfoByResIdx(m_heroInfo.ResIdx);
			}
			SettingHeroDetailInfo(m_heroInfo, m_resHero , m_charInfo, m_charHero, m_homeInfo, m_RootPanel.depth);
			heromanage.SetUpdateHero(m_heroInfo);
		}
		/// <summary>
		/// Toggles between the 3D model and the illustration. The label is chosen from the state
		/// before the toggle, so it names the view the next tap will switch to.
		/// </summary>
		public void OnClickChangeModel()
		{
			if (heromanage.m_RenderTextureObj.activeSelf)
			{
				this.m_HeroModelChangeLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 197);
			}
			else
			{
				this.m_HeroModelChangeLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 441);
			}
			heromanage.m_RenderTextureObj.SetActive(!heromanage.m_RenderTextureObj.activeSelf);
			this.HeroillustrateTexture.gameObject.SetActive(!this.HeroillustrateTexture.gameObject.activeSelf);
		}

		/// <summary>
		/// Flips the fold state before Init, because Init rebuilds items through the handler that
		/// reads m_IsExpanding. The collapsed list has one entry per star, up to the grade limit.
		/// </summary>
		public void OnClickChangeFoldExpand()
		{
			m_IsExpanding = !m_IsExpanding;
			if (m_IsExpanding)
			{
				this.m_RecycleListScroll.Init(m_Listcount, true);
				m_ExpandingLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 213);
			}
			else
			{
				this.m_RecycleListScroll.Init(SingletonGO<TableMGR>.Instance.SystemInfoData.GetHeroGradeLimit.val, true);
				m_ExpandingLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 214);
			}

			var list = this.m_RecycleListScroll.GetObjectList();
		}

		/// <summary>
		/// Ignored while a request is pending. Otherwise it unloads the illustration texture,
		/// restores the model toggle label and hides the popup without destroying it.
		/// </summary>
		protected override void BackButton()
		{
			if (AllowBackKey == false)
				return;

			Resources.UnloadAsset(this.HeroillustrateTexture.mainTexture);
			this.m_HeroModelChangeLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 0x1b9);
			this.gameObject.SetActive(false);
		}

		/// <summary>
		/// Opens the hero combo popup with the current table row and illustration prefab name.
		/// </summary>
		public void OnClickCombo()
		{
			UIPopupHeroCombo myscript = 
				SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(Global.AssetBundlePathes.Ui_Prefab_Popup,
				"UI_HeroComboPopup", GameCommon.m_UiCenter, null, null, null, true) as UIPopupHeroCombo;
			myscript.Init(m_charHero,m_resHero.ImagePrefab);
		}
	}
}
