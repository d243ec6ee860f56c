/*
 * Drives the lobby dice screen, which shows the worn dice as animated 3D models on a render
 * texture, fills six stat bars and lists the player's dice slots. CreateContents rebuilds
 * everything only while m_IsCreatContent is true: it points the dice camera at the texture, fills
 * the current dice's name, description and stats, starts the dice drop coroutine and builds the
 * sorted, clickable slot list. Clicking a slot opens a detail popup as a child view, and the
 * popup's return dictionary comes back through CheckReturnCallBack, which may set the flag again
 * or rebuild right away. The max/current buttons recompute the stat bars at the top enhance level
 * or the current level, and stop this component's running coroutines first.
 */
using UnityEngine;
using UnityHelper.AssetBundles;
using UnityHelper;
using System.Collections;
using System.Collections.Generic;
using static dalmeTra.BlueMarbleM.Client.Global;
using System;
using DG.Tweening;

namespace dalmeTra.BlueMarbleM.Client.UI
{
	/// <summary>
	/// DestroyContents hides the dice camera root, clears the models and stats, and sets
	/// IntentReturn with the key return_dice_menu for whoever opened this view.
	/// </summary>
	public sealed class LobbyUI_DiceMenu : ViewController
	{
		#region member valiable

		/// <summary>
		/// Slot data from the latest list click, or the tutorial slot; it is sent to the detail
		/// popup under the key data_ui_dice.
		/// </summary>
		private DataUI_Dice m_DataUI_Dice;
		/// <summary>
		/// Assigned to the dice model camera as its target texture in CreateContents;
		/// m_diceRenderTextureObj is hidden while a rebuild runs and shown again afterwards.
		/// </summary>
		public RenderTexture diceRenderTexture;
		public GameObject m_diceRenderTextureObj;
		public UILabel m_DiceModelName;
		public UILabel m_DiceModelLevel;
		public GameObject m_AbilityMaxButton;
		public GameObject m_AbilityCurrentButton;
		public UISprite m_DiceIcon;
		/// <summary>
		/// Sliders and value labels 01 to 06 match stat order 0 to 5 in SetDiceStat and SetInfo.
		/// </summary>
		public UISlider m_DiceStat01;
		public UILabel m_DiceStatValue01;
		public UISlider m_DiceStat02;
		public UILabel m_DiceStatValue02;
		public UISlider m_DiceStat03;
		public UILabel m_DiceStatValue03;
		public UISlider m_DiceStat04;
		public UILabel m_DiceStatValue04;
		public UISlider m_DiceStat05;
		public UILabel m_DiceStatValue05;
		public UISlider m_DiceStat06;
		public UILabel m_DiceStatValue06;
		public UILabel m_DiceDetailInfo;
		public UIPanel m_DiceListScrollPanel;
		public UIGrid m_DiceListGrid;
		public UIDiceDisplayInfo m_DiceListPrefab;
		/// <summary>
		/// Filled from the inventory's Slot in SetOwnDiceList and sorted in place there with
		/// DiceListSortCallBack.
		/// </summary>
		private List<CUserDice> m_UserDiceList;
		public GameObject m_ListUpObj;
		public UILabel m_ListUpAll;
		public UILabel m_ListUpOwn;
		/// <summary>
		/// Indexed by SetInfo's Idx, so it needs an entry for every index passed there.
		/// </summary>
		public List<UISprite> m_ForegroundList;

		/// <summary>
		/// 3D dice spawned by coShowDice3dModel, which stops adding at two; ResetDice3dModel
		/// destroys them all and clears the list.
		/// </summary>
		List<GameObject> m_Dice3dModelList = new List<GameObject>();
		/// <summary>
		/// Image effect spawned only with the first die; DestroyDiceWorldPaticleObj removes it.
		/// </summary>
		private GameObject m_DiceWorldPaticleObj;

		/// <summary>
		/// Passed by value to SetDiceStatCal; the slider scale there comes from the table's MaxPT
		/// argument instead.
		/// </summary>
		private int m_DiceStatMaxValue01 = 200;
		private int m_DiceStatMaxValue02 = 200;
		private int m_DiceStatMaxValue03 = 200;
		private int m_DiceStatMaxValue04 = 200;
		private int m_DiceStatMaxValue05 = 200;
		private int m_DiceStatMaxValue06 = 200;

		List<GameObject> m_DiceGameObjectList = new List<GameObject>();

		/// <summary>
		/// Nothing shown sets this back to true, so only the first SetDiceList call resets the
		/// scroll view; later filter changes keep the scroll position.
		/// </summary>
		private bool m_isCheckDiceResetPosition = true;
		/// <summary>
		/// True lists every slot, including unowned ones whose UserDiceIdx is -1; false lists owned
		/// slots only.
		/// </summary>
		private bool m_IsBuyDiceShow = true;
		/// <summary>
		/// True means the next CreateContents rebuilds models, stats and list; CreateContents
		/// clears it, and popup returns in CheckReturnCallBack set it again.
		/// </summary>
		private bool m_IsCreatContent = true;

		#region List
		// 주사위 스탯 리스트
		[HideInInspector] public List<int> UsedDiceStatList = new List<int>();
		#endregion

		/// <summary>
		/// Cached in CreateContents; DestroyContents null-checks it because it stays null if no
		/// rebuild ever ran.
		/// </summary>
		LobbySceneController m_LobbySceneController = null;

		/// <summary>
		/// World position of the child dice_effect_position; the dice start 60 units to its left
		/// and land near it.
		/// </summary>
		Vector3 m_EffectPos = Vector3.zero;

		#endregion

		#region System

		// Overridden Return Method, Set Parameter List When Called
		void CheckReturnCallBack(Dictionary<string, object> dic)
		{
			// A null return leaves Intent and the flag untouched.
			if (dic != null)
			{
				if (dic.ContainsKey("lobby_ui_dice_detail_popup"))
				{
					m_IsCreatContent = true;
					if (dic.ContainsKey("return_dice_change"))
					{
						m_IsCreatContent = true;
					}
				}
				// Only an enchant return rebuilds at once; a detail-popup return just marks the
				// content so the next CreateContents rebuilds.
				if (dic.ContainsKey("return_current_dice_enchant"))
				{
					m_IsCreatContent = true;
					CreateContents();
				}

				Intent = null;
			}
		}

		void Start()
		{
			// Puts the top menu at this view's panel depth.
			SingletonGO<ViewControllerMGR>.Instance.LobbyUITopMenu.SetLobbyTopMenuDepth(RootView.GetComponent<UIPanel>().depth);

			// Seeing the screen clears the dice alert and hides the sale label on the top menu's
			// dice button.
			if (SingletonGO<UserAccount>.Instance.DiceAlert == true)
			{
				SingletonGO<UserAccount>.Instance.DiceAlert = false;
				SingletonGO<ViewControllerMGR>.Instance.LobbyUITopMenu.UiManagementMenu.menuDice.uiLabelSale.gameObject.SetActive(false);
			}

			// A nonzero Guide value means a grow-guide reward is pending; IsDontCreateContents
			// stays true until GuideRewardReturnCallBack clears it.
			int GuideValue = SingletonGO<UserAccount>.Instance.ThisResultGame.Guide;
			if (GuideValue != 0)
			{
				IsDontCreateContents = true;

				GrowGuideInfoData.GrowGuideData t_data = SingletonGO<TableMGR>.Instance.GrowGuideInfoData.FindByIndex(GuideValue);

				List<Item> t_itemList = new List<Item>();
				// A reward index of -1 means no reward, so the list holds zero, one or two items;
				// for example, a row with only the first index set gives one item.
				if (t_data.GuideRewardOneIdx != -1)
				{
					Item item = new Item();
					item.ItemIdx = t_data.GuideRewardOneIdx;
					item.ItemType = t_data.GuideRewardOneType;
					item.ItemCount = t_data.GuideRewardOneCnt;
					t_itemList.Add(item);
				}
				if (t_data.GuideRewardTwoIdx != -1)
				{
					Item item = new Item();
					item.ItemIdx = t_data.GuideRewardTwoIdx;
					item.ItemType = t_data.GuideRewardTwoType;
					item.ItemCount = t_data.GuideRewardTwoCnt;
					t_itemList.Add(item);
				}

				var create_prepab = SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(AssetBundlePathes.Ui_Prefab_Lobby, "panel(main_ui_reward_item)", null, null, GuideRewardReturnCallBack) as MainUI_Reward_Item;
				string t_title = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 399);
				create_prepab.InitItemReward(t_itemList, 1, t_title);
			}
		}
		/// <summary>
		/// Runs when the reward panel returns: it opens the grow-guide popup at the CamMGR depth
		/// and allows content creation again.
		/// </summary>
		void GuideRewardReturnCallBack(Dictionary<string, object> dic)
		{
			SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(AssetBundlePathes.Ui_Prefab_Popup, "UI_GrowGuide", SingletonGO<CamMGR>.Instance.GetDepth100(), null);
			IsDontCreateContents = false;
		}
		public override void OnCreate(string assetName)
		{
			base.OnCreate(assetName);

			// When content already exists the flag is false, so the camera root is reactivated and
			// the dice drop replays here instead of in CreateContents.
			if (!m_IsCreatContent)
			{
				LobbySceneController.Instance.m_DiceModelRenderCameraRoot.SetActive(true);
				OnShowDice3dModelClick();
			}
			IGAWorksManager.Instance.ShowPopUp(IGAWorksManager.LiveOperation.LinkDice);
        }

		public void OnClickDiceClose()
		{
			SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this);
		}

		public override void DestroyContents()
		{
			// Both checks are needed because the controller is cached only once a rebuild has run.
			if (m_LobbySceneController != null && m_LobbySceneController.m_DiceModelRenderCameraRoot != null)
			{
				m_LobbySceneController.m_DiceModelRenderCameraRoot.SetActive(false);
			}

			// Destroys the models and the world effect and zeroes the sliders before the return
			// data is set.
			ResetDiceMenu();

			// Self Delete Return, Write Return Parameters
			Dictionary<string, object> ReturnData = new Dictionary<string, object>();
			ReturnData.Add("return_dice_menu", true);

			IntentReturn = ReturnData;
		}

		public override void CreateContents()
		{
			// The plain background is switched off only when the 3D earth is not in use.
			if (LobbySceneController.Instance.IsUseEarth3D() == false)
                LobbySceneController.Instance.PlainBGSetActive(false);

			SingletonGO<ViewControllerMGR>.Instance.LobbyUITopMenu.UpdateToggleTopMenu(true);

			if (m_IsCreatContent)
			{
				// Hidden while the camera, models and list are set up, and shown again at the end
				// of this block.
				m_diceRenderTextureObj.SetActive(false);
				m_IsCreatContent = false;

				// Object Creation is Possible
				// Set Texture to Camera
				m_LobbySceneController = LobbySceneController.Instance;
				if (m_LobbySceneController != null && m_LobbySceneController.m_DiceModelRenderCameraRoot != null)
				{
					m_LobbySceneController.DiceModelCamera.targetTexture = diceRenderTexture;
					m_LobbySceneController.m_DiceModelRenderCameraRoot.SetActive(true);
				}

				// Must be read before ResetUserDice, because coShowDice3dModel places every die
				// relative to m_EffectPos.
				m_EffectPos = ComUtils.GetGameObjectInChildren(m_LobbySceneController.m_DiceModelRenderCameraRoot, "dice_effect_position").transform.position;

				ResetDiceMenu();
				ResetUserDice();

				m_diceRenderTextureObj.SetActive(true);
			}

			// Lets BackButton close the screen.
			AllowBackKey = true;

            AnalyticsManager.Instance.EnterDice();
			// The dice tutorial starts only when no grow guide is active.
			if (SingletonGO<UserAccount>.Instance.ThisResultGame.Guide == 0)
				TutorialManager.Instance.EnterDice();
        }

		/// <summary>
		/// StartCoroutine runs coShowDice3dModel up to its first yield, so the first die is spawned
		/// before SetDiceList builds the list.
		/// </summary>
		void ResetUserDice()
		{
			m_ListUpObj.SetActive(false);

			SetDiceModelInfo();
			ResetDice3dModel();
			StartCoroutine(coShowDice3dModel());

			SetDiceList();
		}

		/// <summary>
		/// Puts the buttons back in the show-max state; zeroed sliders make the next stat animation
		/// start from 0.
		/// </summary>
		void ResetDiceMenu()
		{
			m_AbilityMaxButton.SetActive(true);
			m_AbilityCurrentButton.SetActive(false);
			ResetDice3dModel();
			ResetDiceStatSliderValue();
		}

		/// <summary>
		/// Destroys every spawned die and the world effect, so the next drop starts from an empty
		/// list and can spawn two dice again.
		/// </summary>
		void ResetDice3dModel()
		{
			// Clear Recently Created Model
			if (m_Dice3dModelList.Count > 0 || m_Dice3dModelList != null)
			{
				for (int i = 0; i < m_Dice3dModelList.Count; i++)
				{
					Destroy(m_Dice3dModelList[i]);
				}
				m_Dice3dModelList.Clear();
			}

			DestroyDiceWorldPaticleObj();
		}

		void ResetDiceStatSliderValue()
		{
			// coShowDiceStatChange lerps from the slider's current value, so these zeros set where
			// the animation starts.
			m_DiceStat01.value = 0f;
			m_DiceStat02.value = 0f;
			m_DiceStat03.value = 0f;
			m_DiceStat04.value = 0f;
			m_DiceStat05.value = 0f;
			m_DiceStat06.value = 0f;
		}

		#endregion

		#region Function

		/// <summary>
		/// 주사위 모델 정보 설정
		/// </summary>
		private void SetDiceModelInfo()
		{
			#region 주사위 모델 정보 설정
			// With no current dice, or no table row for it, the name, description, icon and stats
			// keep their previous values.
			CUserDice userDice = SingletonGO<UserAccount>.Instance.UserInfo.CurDice;
			// 현재 주사위 설명 설정
			// 로딩해서 진행
			if (userDice != null)
			{
				CDiceInfo diceInfo = SingletonGO<TableMGR>.Instance.GetDiceInfoByIndex(userDice.DiceIdx);
				if (diceInfo != null)
				{
					m_DiceModelName.text = SingletonGO<StrMGR>.Instance.GetString(diceInfo.DiceNameStrIdx);
					m_DiceDetailInfo.text = SingletonGO<StrMGR>.Instance.GetString(diceInfo.DiceDecStrIdx);

					SetDiceStat(userDice.DiceIdx, userDice.Level);

					CResDIceInfo resDiceInfo = SingletonGO<TableMGR>.Instance.GetResDiceInfoByIndex(diceInfo.ResIdx);
					if (resDiceInfo != null)
					{
						m_DiceIcon.spriteName = resDiceInfo.DiceImageFile;
					}
				}
			}
			#endregion
		}

		/// <summary>
		/// 다이스 슬롯 리스트 Text 색상
		/// </summary>
		void DiceListUpTextColor(bool isBuyDiceShow = true)
		{
            // Both labels are reset to white first, so only the selected filter label carries the
            // highlight color.
            m_ListUpAll.gradientBottom = Color.white;
			m_ListUpOwn.gradientBottom = Color.white;

			if (isBuyDiceShow)
			{
                m_ListUpAll.gradientBottom = ComUtils.SelectedSortType_LabelColor();
			}
			else
			{
                m_ListUpOwn.gradientBottom = ComUtils.SelectedSortType_LabelColor();
            }
        }

		/// <summary>
		/// Sorts in descending order of Used, then OnSale, then OrderIdx, then DiceIdx; returning
		/// -1 puts dice1 first. Example: Used 1 against 0 gives -1, so the worn slot leads; equal
		/// Used and OnSale with OrderIdx 5 against 3 also gives -1. All four equal gives 0, and
		/// List.Sort does not keep the order of such ties.
		/// </summary>
		int DiceListSortCallBack (CUserDice dice1, CUserDice dice2)
        {
			int t_dice1_used = dice1.Used;
			int t_dice2_used = dice2.Used;

			if (t_dice1_used > t_dice2_used)
			{
				return -1;
			}
			else if (t_dice1_used < t_dice2_used)
			{
				return 1;
			}
			else
			{
				if (dice1.OnSale > dice2.OnSale)
				{
					return -1;
				}
				else if (dice1.OnSale < dice2.OnSale)
				{
					return 1;
				}
				else
				{
					// 주사위 소팅 idx 우선 처리
					if (dice1.OrderIdx > dice2.OrderIdx)
					{
						return -1;
					}
					else if (dice1.OrderIdx < dice2.OrderIdx)
					{
						return 1;
					}
					else
					{
						if(dice1.DiceIdx > dice2.DiceIdx)
						{
							return -1;
						}
						else if(dice1.DiceIdx < dice2.DiceIdx)
						{
							return 1;
						}
					}
				}
			}

			return 0;
		}

		/// <summary>
		/// 주사위 리스트 UI
		/// </summary>
		void SetDiceList(bool isBuyDiceShow = true)
		{
            // Colors the filter labels and stores the filter before the rebuild, because
            // SetOwnDiceList reads m_IsBuyDiceShow.
            DiceListUpTextColor(isBuyDiceShow);

            m_IsBuyDiceShow = isBuyDiceShow;

			m_DiceGameObjectList.Clear();
			// Old slot objects are destroyed before new ones are instantiated under the same grid.
			ComUtils.DestroyChildAll(m_DiceListGrid.transform);

			SetOwnDiceList();

			// Lays out the newly created children.
			m_DiceListGrid.Reposition();
			if (m_isCheckDiceResetPosition == true)
			{
				m_isCheckDiceResetPosition = false;
				m_DiceListScrollPanel.GetComponent<UIScrollView>().ResetPosition();
			}
		}

		private void SetOwnDiceList()
		{
			#region 보유한 주사위 목록..
			OwnDiceInven t_ownDice = SingletonGO<UserAccount>.Instance.m_OwnDiceInventory;
			m_UserDiceList = t_ownDice.Slot;

			for (int k = 0; k < m_UserDiceList.Count; k++)
			{
				// OrderIdx is copied from the dice table before sorting because the comparator
				// reads it; every DiceIdx in the slots needs a table row here.
				m_UserDiceList[k].OrderIdx = SingletonGO<TableMGR>.Instance.GetDiceInfoByIndex(m_UserDiceList[k].DiceIdx).OrderIdx;
			}

			m_UserDiceList.Sort(DiceListSortCallBack);

			// An empty inventory instantiates nothing and leaves the grid empty.
			if (m_UserDiceList.Count > 0)
			{
				for (int i = 0; i < m_UserDiceList.Count; i++)
				{
					int t_userdiceidx = m_UserDiceList[i].UserDiceIdx;
					int t_diceIdx = m_UserDiceList[i].DiceIdx;
					int t_resdiceIdx = m_UserDiceList[i].ResIdx;
					int t_diceType = m_UserDiceList[i].Type;
					int t_using = m_UserDiceList[i].Used;
					int t_buygold = m_UserDiceList[i].BuyGold;
					int t_level = m_UserDiceList[i].Level;
					int t_missioncnt = m_UserDiceList[i].MissionCnt;
					int t_orgGemCnt = m_UserDiceList[i].OrgGemCnt;
					int t_orgGoldCnt = m_UserDiceList[i].OrgGoldCnt;
					int t_saleGemCnt = m_UserDiceList[i].SaleGemCnt;
					int t_saleGoldCnt = m_UserDiceList[i].SaleGoldCnt;
					// 0 일경우 몰 판매주사위 아님, 1일경우몰판매주사위(할인half)
					int t_onsale = m_UserDiceList[i].OnSale;
					CDiceInfo t_diceinfo = SingletonGO<TableMGR>.Instance.GetDiceInfoByIndex(t_diceIdx);
					int t_buyGoodsType = t_diceinfo.BuyGoodsType;
					int t_NameStrIdx = t_diceinfo.DiceNameStrIdx;
					int t_PriceStringType = t_diceinfo.BuyGoldMission_StrIdx;
					int t_aparam = t_diceinfo.Aparam;

					// When the filter is set to owned only, m_IsBuyDiceShow is false and only
					// owned dice (UserDiceIdx other than -1) are instantiated.
					if(m_IsBuyDiceShow == true || t_userdiceidx != -1)
                    {
						// One prefab instance per listed slot, parented to the grid.
						var t_objret = Instantiate(m_DiceListPrefab, m_DiceListGrid.transform);
						UILabel wearLbl = t_objret.wearLabel;
						UISprite wearSprite = t_objret.wearSprite;
						UILabel AdventureLbl = t_objret.AdventureLabel;
						UILabel LimitLbl = t_objret.LimitLabel;
						UILabel diceNameLbl = t_objret.nameLabel;
						UILabel diceSalePrice = t_objret.SaleCnt;
						UISprite diceBg = t_objret.DiceTypeBG;
						UISprite gradeSpriteBg = t_objret.gradeSpriteBg;
						UILabel levelTxt = t_objret.levelLabel;
						UILabel ExpLabel = t_objret.ExpLabel;
						UISprite BuySprite = t_objret.BuyGem;
						UISprite BuyGemSprite = t_objret.BuyGold;
						UISprite selectSprite = t_objret.spriteSelect;

						t_objret.Init(t_diceinfo, t_level, t_resdiceIdx,t_diceType);

						wearLbl.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 96);
						// The worn sprite shows only when Used is 1 and the slot's UserDiceIdx
						// matches the current dice's.
						if (t_using == 1)
						{
							int t_walDiceIdx = SingletonGO<UserAccount>.Instance.UserInfo.CurDice.UserDiceIdx;
							if (t_userdiceidx == t_walDiceIdx)
							{
								wearSprite.gameObject.SetActive(true);
							}
							else
							{
								wearSprite.gameObject.SetActive(false);
							}
						}
						else
						{
							wearSprite.gameObject.SetActive(false);
						}

						// Owned slots carry only these fields; the unowned branch below adds
						// purchase data and sets m_IsCheckOwn to false.
						DataUI_Dice callbackDataUI_Dice = new DataUI_Dice();
						callbackDataUI_Dice.m_UserDiceIdx = t_userdiceidx;
						callbackDataUI_Dice.m_Used = t_using;
						callbackDataUI_Dice.m_Level = t_level;
						callbackDataUI_Dice.m_DiceIdx = t_diceIdx;
						callbackDataUI_Dice.m_IsCheckOwn = true;

						// An unowned slot gets both its gold and its gem price; both SetCnt calls
						// write the same discount label, name color and background, so the second
						// call, with gem prices, decides them.
						if (t_userdiceidx == -1)
						{
							SetCnt(t_onsale, AdventureLbl, t_saleGoldCnt, t_orgGoldCnt, diceSalePrice, diceNameLbl, diceBg);
							SetCnt(t_onsale, LimitLbl, t_saleGemCnt, t_orgGemCnt, diceSalePrice, diceNameLbl, diceBg);

							gradeSpriteBg.color = Color.gray;
							levelTxt.gameObject.SetActive(false);
							wearSprite.gameObject.SetActive(false);
							ExpLabel.gameObject.SetActive(false);

							// Type 1 shows both BuySprite and BuyGemSprite, 2 only BuySprite, 3
							// only BuyGemSprite; any other value shows neither.
							if (t_buyGoodsType == 1)
							{
								BuySprite.gameObject.SetActive(true);
								BuyGemSprite.gameObject.SetActive(true);
							}
							else if (t_buyGoodsType == 2) // 캐시만
							{
								BuySprite.gameObject.SetActive(true);
							}
							else if (t_buyGoodsType == 3) // 시드만
							{
								BuyGemSprite.gameObject.SetActive(true);
							}

							// A buygold of -1 hides the selection sprite. Otherwise each prefs
							// entry with the same DiceIdx is checked, and the sprite shows when
							// FXOn is already 1 or First differs from buygold, after which First
							// is set to buygold and FXOn to 1.
							if (t_buygold == -1)
							{
								selectSprite.gameObject.SetActive(false);
							}
							else
							{
								// The bound comes from UserDiceIdx.Count while DiceIdx, First and
								// FXOn are indexed, so those lists must be at least as long.
								for (int i2 = 0; i2 < SingletonGO<UserAccount>.Instance.UserInfoDicePrefs.UserDiceIdx.Count; i2++)
								{
									if (SingletonGO<UserAccount>.Instance.UserInfoDicePrefs.DiceIdx[i2] == t_diceIdx)
									{
										if (SingletonGO<UserAccount>.Instance.UserInfoDicePrefs.FXOn[i2] == 1 ||
											 SingletonGO<UserAccount>.Instance.UserInfoDicePrefs.First[i2] != t_buygold)
										{
											SingletonGO<UserAccount>.Instance.UserInfoDicePrefs.First[i2] = t_buygold;
											SingletonGO<UserAccount>.Instance.UserInfoDicePrefs.FXOn[i2] = 1;
											selectSprite.gameObject.SetActive(true);
										}
									}
								}
							}
							callbackDataUI_Dice.m_IsCheckOwn = false;
							callbackDataUI_Dice.m_buyGoodsType = t_buyGoodsType;
							callbackDataUI_Dice.m_OnSale = t_onsale;
							callbackDataUI_Dice.m_buyPriceCashe = t_orgGemCnt;
							callbackDataUI_Dice.m_buyPriceGold = t_orgGoldCnt;
							callbackDataUI_Dice.m_buySalePriceCashe = t_saleGemCnt;
							callbackDataUI_Dice.m_buySalePriceGold = t_saleGoldCnt;
							callbackDataUI_Dice.m_StringIdx = t_PriceStringType;
							callbackDataUI_Dice.m_Aparam = t_aparam;
							callbackDataUI_Dice.m_buygold = t_buygold;
							callbackDataUI_Dice.m_MissionCount = t_missioncnt;
						}

						// Stored under data_dice, the key OnDiceObjectListClick reads back.
						t_objret.uIUserData.SetValue("data_dice", callbackDataUI_Dice);
						// The handler is bound by method name with one UIUserData parameter;
						// clearing onClick first leaves this handler as the only one.
						EventDelegate itemEvent = new EventDelegate(this, "OnDiceObjectListClick");
						EventDelegate.Parameter para = new EventDelegate.Parameter();
						para.obj = t_objret.uIUserData;
						para.expectedType = typeof(UIUserData);
						itemEvent.parameters[0] = para;
						t_objret.uiEventTrigger.onClick.Clear();
						t_objret.uiEventTrigger.onClick.Add(itemEvent);

						// After the loop this holds the last worn slot in sorted order; with none
						// it keeps the value from an earlier build.
						if (callbackDataUI_Dice.m_Used == 1)
						{
							tutorialDiceData = callbackDataUI_Dice;
						}
					}
				}
			}
			#endregion
		}

		/// <summary>
		/// 할인율 계산
		/// </summary>
		private string SetDiscountLabel(float m_buySalePriceGoods, float m_buyPriceGoods)
		{
			// Shows the percent off, truncated toward zero: sale 750 and price 1000 give 0.75,
			// then 25, so 25%; sale 2 and price 3 give about 33.3, so 33%.
			float discount = m_buySalePriceGoods / m_buyPriceGoods;

			return string.Format("{0}%", (int)((1 - discount) * 100f));
		}

		private void SetCnt(int OnSale, UILabel CntLabel, int SalePrice, int Price, UILabel DiscountLabel, UILabel nameLabel, UISprite SaleBg)
		{
			// OnSale 0 shows the plain price with no sale styling. Otherwise the name and
			// background take the sale color and the discount label shows; a SalePrice of -1 shows
			// the full price and leaves the discount text as it was.
			if (OnSale == 0)
			{
				nameLabel.color = Color.white;
				SaleBg.gameObject.SetActive(false);
				DiscountLabel.gameObject.SetActive(false);
				CntLabel.text = ComUtils.GetComma(Price);
			}
			else
			{
				nameLabel.color = new Color32(254, 192, 68, 255);
				SaleBg.color = new Color32(254, 192, 68, 255);        // FEC044FF
				SaleBg.gameObject.SetActive(true);
				DiscountLabel.gameObject.SetActive(true);
				if (SalePrice != -1)
				{
					DiscountLabel.text = SetDiscountLabel(SalePrice, Price);
					CntLabel.text = ComUtils.GetComma(SalePrice);
				}
				else
				{
					CntLabel.text = ComUtils.GetComma(Price);
				}
			}
		}

		/// <summary>
		/// Opens the same detail popup for tutorialDiceData, but without the used_dice and FXON
		/// keys; it does nothing when no worn slot was recorded.
		/// </summary>
		public void OnTutorialDiceObjectListClick()
		{
			m_DataUI_Dice = tutorialDiceData;

			if (m_DataUI_Dice != null)
			{
				Dictionary<string, object> t_dataintent = new Dictionary<string, object>();
				t_dataintent.Add("data_ui_dice", m_DataUI_Dice);

				m_DiceDetailPopup = SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(AssetBundlePathes.Ui_Prefab_Lobby,
					"panel(lobby_ui_dice_menu_detail_popup)", transform, t_dataintent, CheckReturnCallBack) as LobbyUI_DiceMenu_Detail_Popup;
				// Registers the popup as a child view, and OnShowAbilityMaxClick and
				// OnShowAbilityCurrentClick forward to it through m_DiceDetailPopup.
				AddChild(m_DiceDetailPopup);
			}
		}

		public void OnDiceObjectListClick(UIUserData obj)
		{
			UIUserData userdata = obj;
			// The slot data comes from the UIUserData the click event passes in, under the key
			// stored by SetOwnDiceList.
			DataUI_Dice callbackDataUI_Dice = userdata.GetValue("data_dice") as DataUI_Dice;
			m_DataUI_Dice = callbackDataUI_Dice;

			if (m_DataUI_Dice != null)
			{
				#region FX_ON이 1로 바뀌어있으면 다시 찾아서 FX_ON을 0으로 보냄.
				int t_fxOn = 0;
				// Owned slots always send FXON 0. For an unowned slot the first prefs entry with
				// the same DiceIdx decides: if First is -1 and differs from buygold, First takes
				// buygold, FXOn becomes 1 and 1 is sent; otherwise the stored FXOn is sent.
				// Example: First -1 and buygold 500 store 500 and send 1.
				if (m_DataUI_Dice.m_UserDiceIdx == -1)
                {
					for (int i2 = 0; i2 < SingletonGO<UserAccount>.Instance.UserInfoDicePrefs.UserDiceIdx.Count; i2++)
					{
						if (SingletonGO<UserAccount>.Instance.UserInfoDicePrefs.DiceIdx[i2] == m_DataUI_Dice.m_DiceIdx)
						{
							if (SingletonGO<UserAccount>.Instance.UserInfoDicePrefs.First[i2] == -1)
							{
								if (SingletonGO<UserAccount>.Instance.UserInfoDicePrefs.First[i2] != m_DataUI_Dice.m_buygold)
								{
									SingletonGO<UserAccount>.Instance.UserInfoDicePrefs.First[i2] = m_DataUI_Dice.m_buygold;
									SingletonGO<UserAccount>.Instance.UserInfoDicePrefs.FXOn[i2] = 1;
									t_fxOn = 1;
								}
								else
								{
									t_fxOn = SingletonGO<UserAccount>.Instance.UserInfoDicePrefs.FXOn[i2];
								}
							}
							else
							{
								t_fxOn = SingletonGO<UserAccount>.Instance.UserInfoDicePrefs.FXOn[i2];
							}
							break;
						}
					}
				}
				#endregion
				Dictionary<string, object> t_dataintent = new Dictionary<string, object>();
				t_dataintent.Add("data_ui_dice", m_DataUI_Dice);
				// Passes this view so the popup can call back into it, for example ShowAbilityMax.
				t_dataintent.Add("used_dice", this);
				t_dataintent.Add("FXON", t_fxOn);
				m_DiceDetailPopup = SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(AssetBundlePathes.Ui_Prefab_Lobby,
					"panel(lobby_ui_dice_menu_detail_popup)", transform, t_dataintent, CheckReturnCallBack) as LobbyUI_DiceMenu_Detail_Popup;
				AddChild(m_DiceDetailPopup);
			}
		}

		LobbyUI_DiceMenu_Detail_Popup m_DiceDetailPopup;
		DataUI_Dice tutorialDiceData;

		/// <summary>
		/// Idx 0 to 5 picks a value label to recolor; any other Idx skips the color and still
		/// indexes m_ForegroundList.
		/// </summary>
		public void SetInfo(int Idx, Color LabelColor, string SpriteName)
		{
			switch (Idx)
			{
			case 0:
				m_DiceStatValue01.color = LabelColor;
				break;
			case 1:
				m_DiceStatValue02.color = LabelColor;
				break;
			case 2:
				m_DiceStatValue03.color = LabelColor;
				break;
			case 3:
				m_DiceStatValue04.color = LabelColor;
				break;
			case 4:
				m_DiceStatValue05.color = LabelColor;
				break;
			case 5:
				m_DiceStatValue06.color = LabelColor;
				break;
			}

			m_ForegroundList[Idx].spriteName = SpriteName;
		}

		private void SetDiceStat(int currentDiceIdx, int t_Level)
		{
			CDiceInfo info = SingletonGO<TableMGR>.Instance.GetDiceInfoByIndex(currentDiceIdx);
			// With no table row the level text, stat list and sliders are left unchanged.
			if (info != null)
			{
				// 만약 0강으로 해버렸을때 1강 증가분에 맞춰 1강으로 표시
				UsedDiceStatList.Clear();

				int enchantValue = 0;
				enchantValue = t_Level;
				// Level -1 is shown and computed as level 1.
				if (t_Level == -1)
					enchantValue = 1;

				// 강화값 + / + 최대강화값
				m_DiceModelLevel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 50), enchantValue) + " / " + (info.MaxEnhancing).ToString();

				// 황금 열쇠 행운
				UsedDiceStatList.Add(
					SetDiceStatCal(info.StatGoldKeyLuck_Max,
						info.StatGoldKeyLuck_Min,
						enchantValue,
						info.MaxEnhancing,
						m_DiceStatMaxValue01,
						m_DiceStatValue01,
						m_DiceStat01,
						SingletonGO<TableMGR>.Instance.DiceStatPtData.GetStatGoldKeyLuckValue().MaxPT)
					);

				// 도움 세금
				UsedDiceStatList.Add(
					SetDiceStatCal(info.StatSalaryUP_Max,
						info.StatSalaryUP_Min,
						enchantValue,
						info.MaxEnhancing,
						m_DiceStatMaxValue02,
						m_DiceStatValue02,
						m_DiceStat02,
						SingletonGO<TableMGR>.Instance.DiceStatPtData.GetStatSalaryUPValue().MaxPT)
					);

				// 출발 제자 보너스
				UsedDiceStatList.Add(
					SetDiceStatCal(info.StatGoldBonusUP_Max,
						info.StatGoldBonusUP_Min,
						enchantValue,
						info.MaxEnhancing,
						m_DiceStatMaxValue03,
						m_DiceStatValue03,
						m_DiceStat03,
						SingletonGO<TableMGR>.Instance.DiceStatPtData.GetStatGoldBonusUPValue().MaxPT)
					);

				// 퀘스트 보상
				UsedDiceStatList.Add(
					SetDiceStatCal(info.StatLoanBonusUP_Max,
						info.StatLoanBonusUP_Min,
						enchantValue,
						info.MaxEnhancing,
						m_DiceStatMaxValue04,
						m_DiceStatValue04,
						m_DiceStat04,
						SingletonGO<TableMGR>.Instance.DiceStatPtData.GetStatLoanBonusUPValue().MaxPT)
					);

				// 격리 탈출 확률
				UsedDiceStatList.Add(
					SetDiceStatCal(info.StatIslandEscapeDC_Max,
						info.StatIslandEscapeDC_Min,
						enchantValue,
						info.MaxEnhancing,
						m_DiceStatMaxValue05,
						m_DiceStatValue05,
						m_DiceStat05,
						SingletonGO<TableMGR>.Instance.DiceStatPtData.GetStatIslandEscapeDCValue().MaxPT)
					);

				// 더블 강화
				UsedDiceStatList.Add(
					SetDiceStatCal(info.StatDiceDoubleUP_Max,
						info.StatDiceDoubleUP_Min,
						enchantValue,
						info.MaxEnhancing,
						m_DiceStatMaxValue06,
						m_DiceStatValue06,
						m_DiceStat06,
						SingletonGO<TableMGR>.Instance.DiceStatPtData.GetStatDiceDoubleUPValue().MaxPT)
					);
			}
		}

		/// <summary>
		/// Linear between t_Min at enhance level 1 and t_Max at t_MaxEnchant, using integer
		/// division before FloorToInt, so the result truncates toward zero. Example: min 10, max
		/// 100, level 4, max level 10 gives 10 + 3 * 90 / 9 = 40; level 10 gives 100. The slider
		/// target is this value divided by t_InnerVal.
		/// </summary>
		int SetDiceStatCal(int t_Max, int t_Min, int t_Enchant, int t_MaxEnchant, int t_DiceStatMaxVal, UILabel t_DiceStatValue, UISlider t_DiceStat, int t_InnerVal)
        {
			// 레벨 MIN 
			int t_StatValue = Mathf.FloorToInt(t_Min + ((t_Enchant - 1) * (t_Max - t_Min)) / (t_MaxEnchant - 1));

			t_DiceStatMaxVal = t_Max;

			t_DiceStatValue.text = t_StatValue.ToString() + "pt";
			// Each stat starts its own slider coroutine, so six run at once per SetDiceStat call.
			StartCoroutine(coShowDiceStatChange(t_DiceStat, t_StatValue, t_InnerVal));

			return t_StatValue;
		}

		/// <summary>
		/// 주사위 모델 보여주기(볼텍스 코루틴)
		/// </summary>
		private IEnumerator coShowDice3dModel()
		{
			// Each missing piece, the current dice or either table row, ends the coroutine without
			// spawning anything.
			CUserDice userDice = SingletonGO<UserAccount>.Instance.UserInfo.CurDice;
			// 현재 주사위 설명 설정
			// 로딩해서 진행
			if (userDice != null)
			{
				CDiceInfo diceInfo = SingletonGO<TableMGR>.Instance.GetDiceInfoByIndex(userDice.DiceIdx);
				if (diceInfo != null)
				{
					CResDIceInfo resDiceInfo = SingletonGO<TableMGR>.Instance.GetResDiceInfoByIndex(diceInfo.ResIdx);
					if (resDiceInfo != null)
					{
						// Every die starts 60 units to the left of the effect position and tweens
						// to a point near it.
						Vector3 startPoint = m_EffectPos + new Vector3(-60f, 0, 0f);

						// 3D Model Prefab Load, Cache
						string diceModelPrefabName = resDiceInfo.DiceModelPrefab;

						// null 또는 빈 값일 경우 dice_love로 강제 설정.
						if (string.IsNullOrEmpty(diceModelPrefabName))
						{
							// An empty or null prefab name falls back to dice_love.
							diceModelPrefabName = "dice_love";
						}

						// Dice Effect Create
						string[] diceEffectList = resDiceInfo.DiceEffect;
						string diceEff = string.Empty;
						string groundEff = string.Empty;
						string imageEffect = string.Empty;

						// Dice Effect Create
						// 주사위 이펙트 
						// Dice Effect
						// Set1 Xml에는 NONE으로 적혀있기도 하고 Null로 설정되어 있는 경우도 있어서..
						// 이펙트 이름 자체가 NONE인 경우 Effect 가 없는것으로 체크
						if (string.IsNullOrEmpty(diceEffectList[0]) == false && diceEffectList[0] != "NONE")
						{
							diceEff = diceEffectList[0];
						}
						// Dice Ground Effect
						// Set2
						if (string.IsNullOrEmpty(diceEffectList[1]) == false && diceEffectList[1] != "NONE")
						{
							groundEff = diceEffectList[1];
						}
						// Dice Image Effect
						if (string.IsNullOrEmpty(resDiceInfo.DiceEffectImage) == false && resDiceInfo.DiceEffectImage != "NONE")
						{
							string t_imageeffect = resDiceInfo.DiceEffectImage.ToLower();
							imageEffect = t_imageeffect;
						}

						// Random Dice Value
						// One or Two 
						List<int> diceValueList = new List<int>();
						// Random.Range with ints excludes the upper bound, so each value is 1 to 6
						// and picks the animation clip named dice3d_ plus that value.
						int val01 = UnityEngine.Random.Range(1, 7);
						int val02 = UnityEngine.Random.Range(1, 7);
						diceValueList.Add(val01);
						diceValueList.Add(val02);
						// Dice Image Sound
						AudioSourceControl audioSourceControl = null;
						for (int i = 0; i < diceValueList.Count; i++)
						{
							// Models already in the list count toward the cap of two, so if the
							// list is not empty fewer dice spawn.
							if (m_Dice3dModelList.Count < 2)
							{
								Vector3 endPoint = m_EffectPos;

								// Dice Model Creation
								string assetName = diceModelPrefabName;
								// Loads from the dice3d path combined with the prefab name; the
								// asset name matches the prefab name.
								var dice = AssetBundleManagerExtensions.LoadAndInstantiate(Utility.CombinePath("dice3d", assetName), assetName, null, true).GetComponent<UIStoryDisplayInfo>();
								Animation ani = dice.moveObj;

								// The effects below are attached to dice.moveObj so they follow the drop motion played by the animation.
								if (string.IsNullOrEmpty(diceEff) == false)
								{
									string path = Utility.CombinePath(AssetBundlePathes.Effect_Dice, diceEff);
									AssetBundleManagerExtensions.LoadAndInstantiate(path, diceEff, dice.FXHaveObj.transform, true);
								}

								if (string.IsNullOrEmpty(groundEff) == false)
								{
									string path = Utility.CombinePath(AssetBundlePathes.Effect_Dice, groundEff);
									AssetBundleManagerExtensions.LoadAndInstantiate(path, groundEff, dice.transform, true);
								}

								// Only First Play
								if (string.IsNullOrEmpty(imageEffect) == false && i == 0)
								{
									string path = Utility.CombinePath(AssetBundlePathes.Effect_Dice, imageEffect);
									GameObject obj = AssetBundleManagerExtensions.LoadAndInstantiate(path, imageEffect, null, true);
									if (obj != null)
									{
										// Kept so ResetDice3dModel can destroy it; the world
										// effect sits at the effect position on the Dice layer.
										m_DiceWorldPaticleObj = obj;
										m_DiceWorldPaticleObj.transform.position = m_EffectPos;
										obj.SetLayer(LayerMask.NameToLayer("Dice"), true);
									}
								}

								if (audioSourceControl == null)
								{
									audioSourceControl = dice.AudioSourceController;
								}
								// The Dice layer is set on the whole hierarchy so the dice model
								// camera renders it.
								dice.gameObject.SetLayer(LayerMask.NameToLayer("Dice"), true);
								dice.transform.position = startPoint;

								// The first die lands 3 to 4 units left and 1 to 2 down; the
								// second lands 5 to 6 right and 2 to 3 up, so the two dice do not
								// overlap.
								if (i == 0)
								{
									endPoint = endPoint + new Vector3(UnityEngine.Random.Range(-4f, -3f), UnityEngine.Random.Range(-2f, -1f), 0f);
								}
								else if (i == 1)
								{
									endPoint = endPoint + new Vector3(UnityEngine.Random.Range(5f, 6f), UnityEngine.Random.Range(2f, 3f), 0f);
								}

								if (ani != null)
								{
									ani.Play("dice3d_" + diceValueList[i].ToString());
								}

								// Any tween with this die's instance id is killed before the new
								// move starts.
								if (DOTween.IsTweening(dice.GetInstanceID()))
								{
									DOTween.Kill(dice.GetInstanceID());
								}

								dice.transform.DOMove(endPoint, 1f)
									.SetEase(Ease.OutCubic)
									.SetId(dice.GetInstanceID());

                                m_Dice3dModelList.Add(dice.gameObject);

                                // A 0.2 second gap between the dice; the sound plays after both
                                // are spawned.
                                yield return new WaitForSeconds(0.2f);
                            }
                        }

						// Play Sound
						SoundManager.Instance.PlaySound(resDiceInfo.Sound, SoundInfoData.SoundType.FX);
					}
				}
			}

			yield break;
		}

		/// <summary>
		/// 주사위 능력 수치 변환
		/// </summary>
		private IEnumerator coShowDiceStatChange(UISlider targetSlider, int targetValue, int maxInnerValue)
		{
			// The time it takes to finish
			float loopTimeLimit = 2f;
			// Play Speed
			float speed = 1.5f;
			// Current time
			float timer = 0f;

			float sliderCurrentValue = targetSlider.value;
			float sliderChangeValue = (float)(targetValue) / (float)(maxInnerValue);

			// Loop
			while (true)
			{
				float value = Mathf.Lerp(sliderCurrentValue, sliderChangeValue, timer);
				timer += Time.deltaTime * speed;

				targetSlider.value = value;

				if (targetSlider.value == sliderChangeValue || timer > loopTimeLimit)
				{
					targetSlider.value = sliderChangeValue;
					break;
				}

				yield return new WaitForSeconds(0.01f);
			}

			yield return null;
		}

		#endregion

		#region Event

		/// <summary>
		/// Clears the current dice before replaying the drop, so the cap of two allows a full new
		/// pair.
		/// </summary>
		public void OnShowDice3dModelClick()
		{
			ResetDice3dModel();
			StartCoroutine(coShowDice3dModel());
		}

		/// <summary>
		/// Also mirrors the max view into an open detail popup.
		/// </summary>
		public void OnShowAbilityMaxClick()
		{
			SetStatMax();

			if (m_DiceDetailPopup != null)
			{
				m_DiceDetailPopup.ShowAbilityMax();
			}
		}

		public void OnShowAbilityCurrentClick()
		{
			SetStatCur();

			if (m_DiceDetailPopup != null)
			{
				m_DiceDetailPopup.ShowAbilityCurrent();
			}
		}

		/// <summary>
		/// Called from outside, without mirroring into the popup.
		/// </summary>
		public void ShowAbilityMax()
		{
			SetStatMax();
		}

		public void ShowAbilityCurrent()
		{
			SetStatCur();
		}

		void SetStatMax()
		{
			CUserDice tempUserDice = SingletonGO<UserAccount>.Instance.UserInfo.CurDice;
			CDiceInfo info = SingletonGO<TableMGR>.Instance.GetDiceInfoByIndex(tempUserDice.DiceIdx);
			if(info != null)
            {
				// When the current level is already the top level a toast is shown instead, unless
				// a toast is already up.
				if (tempUserDice.Level >= info.MaxEnhancing)
				{
					// "최대 강화 수치를 이미 보고 있는 상태입니다"
					if (LobbySceneController.Instance.m_IsToast == false)
						SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 140), 0, Global.ToastType.toast_default);
				}
				else
				{
                    // Stops every coroutine on this component, including stat animations and a
                    // dice drop that is still spawning, before new stat coroutines start.
                    StopAllCoroutines();

                    m_AbilityMaxButton.SetActive(false);
					m_AbilityCurrentButton.SetActive(true);
					// Computes the stats at MaxEnhancing, which fills the bars with the top
					// values.
					SetDiceStat((tempUserDice.DiceIdx), (info.MaxEnhancing));
				}
			}
		}

		void SetStatCur()
		{
            // Stops running animations so the current-level values are not overwritten by
            // coroutines started for the max view.
            StopAllCoroutines();

            m_AbilityMaxButton.SetActive(true);
			m_AbilityCurrentButton.SetActive(false);
			CUserDice tempUserDice = SingletonGO<UserAccount>.Instance.UserInfo.CurDice;
			// Reads the current dice with no null check, so a current dice must exist.
			SetDiceStat(tempUserDice.DiceIdx, tempUserDice.Level);
		}

		public void DestroyDiceWorldPaticleObj()
		{
			if(m_DiceWorldPaticleObj != null)
			{
				Destroy(m_DiceWorldPaticleObj);
				m_DiceWorldPaticleObj = null;
			}
		}

		public void OnListUpClick()
		{
			// Toggles the filter dropdown.
			if (m_ListUpObj.activeSelf == true)
			{
				m_ListUpObj.SetActive(false);
			}
			else
			{
				m_ListUpObj.SetActive(true);
			}
		}

		public void OnListUpAllClick()
		{
			// Rebuilds only when the filter really changes; the dropdown closes either way.
			if (m_IsBuyDiceShow == false)
			{
				SetDiceList(true);
			}

			m_ListUpObj.SetActive(false);
		}

		public void OnListUpOwnClick()
		{
			if (m_IsBuyDiceShow == true)
			{
				SetDiceList(false);
			}

			m_ListUpObj.SetActive(false);
		}

		/// <summary>
		/// The back key closes the screen the same way as the close button.
		/// </summary>
		protected override void BackButton()
		{
			OnClickDiceClose();
		}

		#endregion
	}
}
