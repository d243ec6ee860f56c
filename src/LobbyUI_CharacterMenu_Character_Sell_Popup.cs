/*
 * Runs a character-selling popup with two recycled scroll lists: the owned characters that can be
 * sold, and the characters picked for sale. Both lists hold the same Data_Character objects, so an
 * object's isSelected flag and its presence in the sell list have to be kept in step by every
 * selection path. These paths are a single tap, a grade-wide batch tap, and a tap on an item in
 * the sell list. Each change rebuilds the sell list and its total price, and the whole screen is
 * rebuilt from the inventory only while the refresh flag is set. A sale is confirmed in a popup
 * and sent as one request; a successful reply clears the selection and rebuilds everything.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using static dalmeTra.BlueMarbleM.Client.Global;
using UnityEngine;

public sealed class LobbyUI_CharacterMenu_Character_Sell_Popup : ViewController
{
	/// <summary>
	/// Sort menu widgets: the panel holding the four sort options and the label for each sort
	/// direction.
	/// </summary>
	[Serializable]
	public struct CharacterListUp
	{
		public GameObject rootObj;

		public UILabel gradeUp;

		public UILabel gradeDown;

		public UILabel levelUp;

		public UILabel levelDown;
	}

	/// <summary>
	/// Batch-select widgets whose lists run in parallel: index i belongs to character grade i + 1,
	/// so every list needs an entry for each grade button.
	/// </summary>
	[Serializable]
	public struct CharacterBatchSelect
	{
		public GameObject rootObj;

		public List<UIButton> gradeBtnList;

		public List<GameObject> SelectList;

		public List<UILabel> gradeLabelList;

		/// <summary>
		/// Per-grade flag for the grade's batch toggle; when true, the next batch tap deselects
		/// that grade instead of selecting it.
		/// </summary>
		public List<bool> isChecked;
	}

	public UILabel m_SortLabel;

	public GameObject m_SortObj;

	public UIRecycleListScroll m_UIListScrollSelect;

	public UIPanel m_CharacterScrollViewSelect;

	public UIGrid m_CharacterGridSelect;

	public UILabel m_SellCharacterLeftEmptyLabel;

	public UILabel m_SellCharacterInfoText;

	public UILabel m_SellCharacterPrice;

	public UISprite m_GoldIcon;

	public UISprite m_CashIcon;

	public UIButton m_SellButton;

	public UISprite m_SellCoin;

	public UIRecycleListScroll m_UIListScroll;

	public UILabel m_CharacterListEmptyLabel;

	public CharacterListUp m_CharListUp;

	public CharacterBatchSelect m_CharBatchSelect;

	/// <summary>
	/// Owned characters that are not on an adventure and not in use; these are the items of the
	/// main scroll list.
	/// </summary>
	private List<Data_Character> m_Data_CharList = new List<Data_Character>();

	/// <summary>
	/// Characters picked for sale, holding the same object references as m_Data_CharList, with no
	/// two sharing an m_UserCharIdx.
	/// </summary>
	private List<Data_Character> m_Data_CharSellList = new List<Data_Character>();

	private bool m_IsCreatContent = true;

	/// <summary>
	/// When true, the next CreateContents rebuilds everything from the inventory; it is cleared
	/// after the rebuild and set again after a successful sale.
	/// </summary>
	private bool refresh = true;

	/// <summary>
	/// Places the lobby top menu two depth steps under this popup's panel; the same adjustment is
	/// repeated after each confirmation popup and on resume.
	/// </summary>
	private void Start()
	{
		LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(RootView.GetComponent<UIPanel>().depth - 2);
	}

	public void OnCharacterSellPopupCloseClick()
	{
		SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this);
	}

	/// <summary>
	/// Unless contents are kept, drops the current selection and reports a "character_sell_popup"
	/// entry back through IntentReturn.
	/// </summary>
	public override void DestroyContents()
	{
		if (!IsDontCreateContents)
		{
			m_Data_CharSellList.Clear();
			Dictionary<string, object> intentReturn = new Dictionary<string, object>();
			intentReturn.Add("character_sell_popup", true);
			IntentReturn = intentReturn;
		}
	}

	/// <summary>
	/// Only the first call, or one made after a successful sale, resets the selection and reloads
	/// the data. Later calls only refresh the sort display and log the analytics event.
	/// </summary>
	public override void CreateContents()
	{
		if (refresh)
		{
			if (Intent != null)
			{
				Intent = null;
			}
			SetUI_Text_OnStart();
			SetUI_Active_OnStart();
			ResetCharacterSell();
			ResetSellSelectList();
			SetCharacterSellInfo();
			// Sorting also binds and initialises the main list, so this has to run after
			// InitDataCharList has refilled m_Data_CharList.
			SetCharacterSortList(LobbySceneController.Instance.m_CharacterSortType);
			refresh = false;
		}
		AllowBackKey = true;
		SetSortUI();
		UnityHelper.MonoSingleton<AnalyticsManager>.Instance.CharacterSellPopUp();
	}

	public override void OnResume()
	{
		LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(RootView.GetComponent<UIPanel>().depth - 2);
	}

	/// <summary>
	/// Hides the sort and batch panels and shows the empty-selection label, since nothing is
	/// selected when the popup opens.
	/// </summary>
	private void SetUI_Active_OnStart()
	{
		if (m_CharListUp.rootObj.activeSelf)
		{
			m_CharListUp.rootObj.SetActive(false);
		}
		m_CharBatchSelect.rootObj.SetActive(false);
		m_SellCharacterLeftEmptyLabel.gameObject.SetActive(true);
		m_CharacterListEmptyLabel.gameObject.SetActive(false);
		m_CashIcon.gameObject.SetActive(false);
	}

	private void SetUI_Text_OnStart()
	{
		m_SellCharacterInfoText.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 287);
		if (m_CharBatchSelect.gradeLabelList.Count <= 0)
		{
			return;
		}
		// Label i shows the name of grade i + 1, matching how the batch buttons map indices to
		// grades.
		for (int i = 0; i < m_CharBatchSelect.gradeLabelList.Count; i++)
		{
			UILabel gradeLabel = m_CharBatchSelect.gradeLabelList[i];
			gradeLabel.text = SingletonGO<TableMGR>.Instance.CharacterGradeConverter(i + 1);
		}
	}

	/// <summary>
	/// Clears the sell widgets, then rebuilds the owned list from inventory and rewires the batch
	/// buttons; ResetSellSelectList does the same widget reset without reloading data.
	/// </summary>
	private void ResetCharacterSell()
	{
		m_SellCharacterLeftEmptyLabel.gameObject.SetActive(true);
		m_GoldIcon.gameObject.SetActive(true);
		m_CashIcon.gameObject.SetActive(false);
		m_SellButton.isEnabled = false;
		m_SellCharacterInfoText.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 287);
		m_SellCharacterPrice.text = ComUtils.GetComma(0);
		InitDataCharList();
		InitBatchSelect();
	}

	private void ResetSellSelectList()
	{
		m_SellButton.isEnabled = false;
		m_SellCharacterLeftEmptyLabel.gameObject.SetActive(true);
		m_GoldIcon.gameObject.SetActive(true);
		m_CashIcon.gameObject.SetActive(false);
		m_SellCharacterInfoText.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 287);
		m_SellCharacterPrice.text = ComUtils.GetComma(0);
	}

	/// <summary>
	/// Does nothing with an empty selection; otherwise asks for confirmation, showing the number of
	/// characters, before any request is sent.
	/// </summary>
	public void OnSellClick()
	{
		if (m_Data_CharSellList.Count <= 0)
		{
			return;
		}
		// Runs only on confirm: it gathers the user character indices, skipping null entries, and
		// sends one sell request if any remain.
		UI_CommonPopup.DelOk pOk = delegate
		{
			List<int> userCharIdxs = new List<int>();
			for (int i = 0; i < m_Data_CharSellList.Count; i++)
			{
				Data_Character data_Character = m_Data_CharSellList[i];
				if (data_Character != null)
				{
					userCharIdxs.Add(data_Character.m_UserCharIdx);
				}
			}
			if (userCharIdxs.Count > 0)
			{
				WebRequest.UserCharacterSell(userCharIdxs, ResponseUserCharacterSell);
			}
		};
		UI_CommonPopup.DelCancel pCancel = delegate
		{
		};
		m_IsCreatContent = false;
		SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 129), string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 136), m_Data_CharSellList.Count), pOk, pCancel);
		LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(RootView.GetComponent<UIPanel>().depth - 2);
	}

	/// <summary>
	/// A failed reply changes nothing, so the selection stays as it was. On success the refresh
	/// flag is set before CreateContents, which makes it reload the inventory instead of only
	/// redrawing.
	/// </summary>
	private void ResponseUserCharacterSell(WebResponse.ResponseData response)
	{
		if (response.Success)
		{
			refresh = true;
			m_Data_CharSellList.Clear();
			SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 134));
			LobbySceneController.Instance.performanceAddGold(m_SellCoin.transform);
			CreateContents();
		}
	}

	/// <summary>
	/// Rebuilds the sell list view and total price from m_Data_CharSellList; an empty selection
	/// falls back to the reset state with zero items.
	/// </summary>
	private void SetCharacterSellInfo()
	{
		// This alias points to the same list object, so the item callback below always reads the
		// current selection.
		List<Data_Character> data_charSellList = m_Data_CharSellList;
		if (data_charSellList.Count > 0)
		{
			m_SellCharacterLeftEmptyLabel.gameObject.SetActive(false);
			// The handler is cleared and then set again, so each rebuild installs a fresh callback
			// for the recycled items.
			m_UIListScrollSelect.onInitializeItem = null;
			UIRecycleListScroll.OnInitializeItem onInitializeItem2 = delegate(UIItemDisplayInfo go, int seq)
			{
				Data_Character data_Character2 = data_charSellList[seq];
				if (data_Character2 != null)
				{
					int level4 = data_Character2.m_Level;
					int charIdx2 = data_Character2.m_CharIdx;
					// Recycled items may still carry state from earlier use, so the selection and
					// new markers are hidden on each init.
					go.spriteSelect.gameObject.SetActive(false);
					go.spriteNew.gameObject.SetActive(false);
					go.Index = seq;
					CCharCardInfo charCardInfoByIdx2 = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(charIdx2);
					if (charCardInfoByIdx2 != null)
					{
						go.gradeSprite.spriteName = "grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(charCardInfoByIdx2.Grade).ToLower();
						go.gradeSpriteLine.spriteName = "img_character_frame_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(charCardInfoByIdx2.Grade).ToLower();
						go.levelLabel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 50), level4.ToString());
						go.gradeSpriteBg.spriteName = "img_character_bg_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(charCardInfoByIdx2.Grade).ToLower();
						CCharInfo charInfoByResIdx3 = SingletonGO<TableMGR>.Instance.GetCharInfoByResIdx(charCardInfoByIdx2.ResIdx);
						if (charInfoByResIdx3 != null)
						{
							go.nameLabel.text = SingletonGO<StrMGR>.Instance.GetString(charInfoByResIdx3.CharNameStrIdx);
						}
						CostumeDataInfo costumeDataInfo2 = SingletonGO<TableMGR>.Instance.CostumeData.FindFromCostumeIdx(charCardInfoByIdx2.CostumeIdx);
						if (costumeDataInfo2 != null)
						{
							string path2 = SingletonGO<TableMGR>.Instance.ResCostumeData.FindCharIconStrFromResCostumeIdxnGrade(costumeDataInfo2.CostumeResIdx, (GradeIdx)costumeDataInfo2.EquipGrade, costumeDataInfo2.EquipType, (GradeIdx)charCardInfoByIdx2.Grade);
							go.iconTexture.mainTexture = ComUtils.AssetBundles.GetCharacterIcon(path2);
						}
					}
					// Stores the character on the item so the click handler can find which entry
					// was tapped.
					UIUserData uIUserData = ComUtils.AddComponent<UIUserData>(go.gameObject);
					uIUserData.SetValue("data_character", data_Character2);
					EventDelegate eventDelegate = new EventDelegate(this, "OnClickSelectSellListObj");
					// EventDelegate.Set replaces any handler already on the item, and oneShot lets
					// the handler fire only once per binding.
					eventDelegate.oneShot = true;
					EventDelegate.Parameter parameter = setParamater(go, typeof(UIItemDisplayInfo));
					eventDelegate.parameters[0] = parameter;
					EventDelegate.Set(go.uiEventTrigger.onClick, eventDelegate);
				}
			};
			if (m_UIListScrollSelect.onInitializeItem == null)
			{
				m_UIListScrollSelect.onInitializeItem = onInitializeItem2;
			}
			m_UIListScrollSelect.Init(data_charSellList.Count);
			// Each character is priced at SalePrice + (level - 1) * SaleAllow for its grade. For
			// example, with SalePrice 100, SaleAllow 20 and level 3, the price is 100 + 2 * 20 =
			// 140. Characters with no card or growth entry add nothing.
			int totalPrice = 0;
			for (int i = 0; i < data_charSellList.Count; i++)
			{
				Data_Character data_Character = data_charSellList[i];
				int level = data_Character.m_Level;
				int charIdx = data_Character.m_CharIdx;
				CCharCardInfo charCardInfoByIdx = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(charIdx);
				if (charCardInfoByIdx != null)
				{
					CCharGrowupInfo charGrowupInfoByGrade = SingletonGO<TableMGR>.Instance.GetCharGrowupInfoByGrade(charCardInfoByIdx.Grade);
					if (charGrowupInfoByGrade != null)
					{
						int salePrice = charGrowupInfoByGrade.SalePrice + (level - 1) * charGrowupInfoByGrade.SaleAllow;
						totalPrice += salePrice;
					}
				}
			}
			m_SellCharacterInfoText.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 136), m_Data_CharSellList.Count);
			m_SellCharacterPrice.text = ComUtils.GetComma(totalPrice);
			m_SellButton.isEnabled = true;
		}
		else
		{
			ResetSellSelectList();
			// Init with zero items clears the rows the selection list showed before.
			m_UIListScrollSelect.Init(data_charSellList.Count);
		}
	}

	/// <summary>
	/// The chosen order is stored on LobbySceneController before sorting, so it carries over to
	/// other screens and to the next opening.
	/// </summary>
	private void SetCharacterSortList(LobbySceneController.CharacterSortType characterSortType = LobbySceneController.CharacterSortType.GradeDown)
	{
		LobbySceneController.Instance.m_CharacterSortType = characterSortType;
		// Resets every sort label to white and then highlights the active one through SetSortUI.
		CharacterListUpTextColor();
		if (m_Data_CharList.Count > 0)
		{
			m_Data_CharList.Sort(ComUtils.DataCharListSortCallBack);
		}
		SetCharacterSellList(m_Data_CharList);
	}

	/// <summary>
	/// Rebuilds m_Data_CharList from a copy of the inventory slots. It keeps only cards with
	/// adventure 0, used not equal to 1, and an existing card table entry.
	/// </summary>
	private void InitDataCharList()
	{
		List<UserCharCard> userCharCards = new List<UserCharCard>(SingletonGO<UserAccount>.Instance.m_OwnCharacterInventory.Slot);
		m_Data_CharList = new List<Data_Character>();
		if (userCharCards.Count <= 0)
		{
			return;
		}
		for (int i = 0; i < userCharCards.Count; i++)
		{
			int userCharIdx = userCharCards[i].UserCharIdx;
			int used = userCharCards[i].Used;
			int level = userCharCards[i].Level;
			int charIdx = userCharCards[i].CharIdx;
			int exp = userCharCards[i].Exp;
			int adventure = userCharCards[i].Adventure;
			// An adventuring or in-use character never reaches either list, so it can't be sold
			// from here.
			if (adventure == 0 && used != 1)
			{
				CCharCardInfo charCardInfoByIdx = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(charIdx);
				if (charCardInfoByIdx != null)
				{
					Data_Character data_Character = new Data_Character();
					data_Character.m_UserCharIdx = userCharIdx;
					data_Character.m_Used = used;
					data_Character.m_Level = level;
					data_Character.m_CharIdx = charIdx;
					data_Character.m_Exp = exp;
					data_Character.m_Adventure = adventure;
					data_Character.m_grade = charCardInfoByIdx.Grade;
					data_Character.m_Type = charCardInfoByIdx.Type;
					data_Character.isSelected = false;
					if (adventure == 0)
					{
						m_Data_CharList.Add(data_Character);
					}
				}
			}
		}
	}

	/// <summary>
	/// The item callback reads m_Data_CharList by index and not the parameter, so callers must pass
	/// that same list for the count and the items to match.
	/// </summary>
	private void SetCharacterSellList(List<Data_Character> userCharacterList)
	{
		if (userCharacterList.Count > 0)
		{
			m_CharacterListEmptyLabel.gameObject.SetActive(false);
			m_UIListScroll.onInitializeItem = null;
			UIRecycleListScroll.OnInitializeItem onInitializeItem = delegate(UIItemDisplayInfo go, int seq)
			{
				int level = m_Data_CharList[seq].m_Level;
				int charIdx = m_Data_CharList[seq].m_CharIdx;
				bool isSelected = m_Data_CharList[seq].isSelected;
				go.Index = seq;
				// Each recycled item is reset to the unselected look first, then greyed with the
				// selection sprite only if its character is in the sell list.
				go.spriteSelect.gameObject.SetActive(false);
				go.wearSprite.gameObject.SetActive(false);
				go.spriteNew.gameObject.SetActive(false);
				go.iconTexture.color = Color.white;
				if (isSelected)
				{
					go.spriteSelect.gameObject.SetActive(true);
					if (go.iconTexture != null)
					{
						go.iconTexture.color = Color.gray;
					}
				}
				CCharCardInfo charCardInfoByIdx = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(charIdx);
				if (charCardInfoByIdx != null)
				{
					go.gradeSprite.spriteName = "grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(charCardInfoByIdx.Grade).ToLower();
					go.gradeSpriteLine.spriteName = "img_character_frame_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(charCardInfoByIdx.Grade).ToLower();
					go.levelLabel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 50), level.ToString());
					go.gradeSpriteBg.spriteName = "img_character_bg_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(charCardInfoByIdx.Grade).ToLower();
					CCharInfo charInfoByResIdx = SingletonGO<TableMGR>.Instance.GetCharInfoByResIdx(charCardInfoByIdx.ResIdx);
					if (charInfoByResIdx != null)
					{
						go.nameLabel.text = SingletonGO<StrMGR>.Instance.GetString(charInfoByResIdx.CharNameStrIdx);
					}
					CostumeDataInfo costumeDataInfo = SingletonGO<TableMGR>.Instance.CostumeData.FindFromCostumeIdx(charCardInfoByIdx.CostumeIdx);
					if (costumeDataInfo != null)
					{
						string path = SingletonGO<TableMGR>.Instance.ResCostumeData.FindCharIconStrFromResCostumeIdxnGrade(costumeDataInfo.CostumeResIdx, (GradeIdx)costumeDataInfo.EquipGrade, costumeDataInfo.EquipType, (GradeIdx)charCardInfoByIdx.Grade);
						go.iconTexture.mainTexture = ComUtils.AssetBundles.GetCharacterIcon(path);
					}
				}
				EventDelegate eventDelegate = new EventDelegate(this, "OnCharacterListSellObjClick");
				EventDelegate.Parameter parameter = setParamater(go, typeof(UIItemDisplayInfo));
				eventDelegate.parameters[0] = parameter;
				// The click list is cleared before adding the handler, so rebinding a recycled
				// item doesn't stack handlers.
				go.uiEventTrigger.onClick.Clear();
				go.uiEventTrigger.onClick.Add(eventDelegate);
				go.uIUserData.SetValue("data_character", m_Data_CharList[seq]);
			};
			if (m_UIListScroll.onInitializeItem == null)
			{
				m_UIListScroll.onInitializeItem = onInitializeItem;
			}
		}
		else
		{
			m_CharacterListEmptyLabel.gameObject.SetActive(true);
		}
		// Runs in both branches, so an empty list still clears the old rows.
		m_UIListScroll.Init(userCharacterList.Count);
	}

	/// <summary>
	/// Toggles one character. Selecting a grade 4+ or above-level-1 character first shows a
	/// confirmation whose OK does the selecting, so here the item is only marked when no popup was
	/// needed.
	/// </summary>
	public void OnCharacterListSellObjClick(UIItemDisplayInfo obj)
	{
		UIUserData uIUserData = obj.uIUserData;
		Data_Character data_Character = uIUserData.GetValue("data_character") as Data_Character;
		if (data_Character == null)
		{
			UnUse.Debugger.LogError("OnCharacterListSellObjClick :: data == null");
			return;
		}
		if (!data_Character.isSelected)
		{
			if (!CheckPopupCondition(data_Character, obj))
			{
				m_IsCreatContent = false;
				ChangeUIState_CharListObj(obj, true);
				CopyToCharSellList(data_Character);
			}
		}
		else
		{
			data_Character.isSelected = false;
			ChangeUIState_CharListObj(obj, false);
			RemoveFromCharSellList(data_Character);
		}
		// The sell view and batch flags are refreshed on every path, including when a popup is now
		// open and nothing has changed yet.
		SetCharacterSellInfo();
		CheckBatchSelectBtnState(data_Character);
	}

	/// <summary>
	/// Tapping an entry in the sell list removes it. The handler is cleared first because the
	/// item's oneShot binding is spent.
	/// </summary>
	public void OnClickSelectSellListObj(UIItemDisplayInfo obj)
	{
		obj.uiEventTrigger.onClick.Clear();
		UIUserData uIUserData = obj.uIUserData;
		Data_Character data_Character = uIUserData.GetValue("data_character") as Data_Character;
		if (data_Character == null)
		{
			UnUse.Debugger.LogError("OnCharacterListSellObjClick :: data == null");
			return;
		}
		if (data_Character.isSelected)
		{
			data_Character.isSelected = false;
			RemoveFromCharSellList(data_Character);
		}
		// The main list is rebound right away so the removed character loses its grey look.
		SetCharacterSellList(m_Data_CharList);
		CheckBatchSelectBtnState(data_Character);
		// The sell list itself is rebuilt in Wait, after this frame ends and so after this click
		// handler has returned.
		StartCoroutine(Wait());
	}

	private IEnumerator Wait()
	{
		yield return new WaitForEndOfFrame();
		SetCharacterSellInfo();
	}

	/// <summary>
	/// Returns true when a confirmation popup was opened instead of selecting. Grade is checked
	/// before level, so a grade 4+ character above level 1 gets only the grade warning. Grade 3 at
	/// level 1 returns false and is selected at once.
	/// </summary>
	private bool CheckPopupCondition(Data_Character data, UIItemDisplayInfo obj)
	{
		if (data.m_grade >= 4)
		{
			UI_CommonPopup.DelOk pOk = delegate
			{
				ChangeUIState_CharListObj(obj, true);
				CopyToCharSellList(data);
				SetCharacterSellInfo();
			};
			UI_CommonPopup.DelCancel pCancel = delegate
			{
			};
			SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 129), string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 126), "높은"), pOk, pCancel);
			LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(RootView.GetComponent<UIPanel>().depth - 2);
			return true;
		}
		if (data.m_Level > 1)
		{
			UI_CommonPopup.DelOk pOk2 = delegate
			{
				ChangeUIState_CharListObj(obj, true);
				CopyToCharSellList(data);
				SetCharacterSellInfo();
			};
			UI_CommonPopup.DelCancel pCancel2 = delegate
			{
			};
			SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 129), SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 128), pOk2, pCancel2);
			LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(RootView.GetComponent<UIPanel>().depth - 2);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Adds by m_UserCharIdx with no duplicates; isSelected is set only when the character is
	/// actually added.
	/// </summary>
	private void CopyToCharSellList(Data_Character data)
	{
		Data_Character data_Character = m_Data_CharSellList.Find((Data_Character item) => item.m_UserCharIdx == data.m_UserCharIdx);
		if (data_Character == null)
		{
			data.isSelected = true;
			m_Data_CharSellList.Add(data);
		}
	}

	/// <summary>
	/// Removes by reference, which works because both lists hold the same objects.
	/// </summary>
	private void RemoveFromCharSellList(Data_Character data)
	{
		m_Data_CharSellList.Remove(data);
	}

	private void ChangeUIState_CharListObj(UIItemDisplayInfo obj, bool isSelected)
	{
		if (isSelected)
		{
			UISprite spriteSelect = obj.spriteSelect;
			UITexture iconTexture = obj.iconTexture;
			if (iconTexture != null)
			{
				iconTexture.color = Color.gray;
			}
			spriteSelect.gameObject.SetActive(true);
		}
		else
		{
			UISprite spriteSelect2 = obj.spriteSelect;
			UITexture iconTexture2 = obj.iconTexture;
			if (iconTexture2 != null)
			{
				iconTexture2.color = Color.white;
			}
			spriteSelect2.gameObject.SetActive(false);
		}
	}

	private void CharacterListUpTextColor()
	{
		m_CharListUp.gradeUp.gradientBottom = Color.white;
		m_CharListUp.gradeDown.gradientBottom = Color.white;
		m_CharListUp.levelUp.gradientBottom = Color.white;
		m_CharListUp.levelDown.gradientBottom = Color.white;
		SetSortUI();
	}

	/// <summary>
	/// Shows or hides the sort option panel; each option below sorts and then closes it.
	/// </summary>
	public void OnCharacterListUpClick()
	{
		if (m_CharListUp.rootObj.activeSelf)
		{
			m_CharListUp.rootObj.SetActive(false);
		}
		else
		{
			m_CharListUp.rootObj.SetActive(true);
		}
	}

	public void OnCharacterListUpGradeUpClick()
	{
		SetCharacterSortList(LobbySceneController.CharacterSortType.GradeUp);
		m_CharListUp.rootObj.SetActive(false);
	}

	public void OnCharacterListUpGradeDownClick()
	{
		SetCharacterSortList(LobbySceneController.CharacterSortType.GradeDown);
		m_CharListUp.rootObj.SetActive(false);
	}

	public void OnCharacterListUpLevelUpClick()
	{
		SetCharacterSortList(LobbySceneController.CharacterSortType.LevelUp);
		m_CharListUp.rootObj.SetActive(false);
	}

	public void OnCharacterListUpLevelDownClick()
	{
		SetCharacterSortList(LobbySceneController.CharacterSortType.LevelDown);
		m_CharListUp.rootObj.SetActive(false);
	}

	/// <summary>
	/// Resets the check flags to false only when there are fewer flags than buttons. Each button is
	/// then rewired to pass its grade, j + 1.
	/// </summary>
	private void InitBatchSelect()
	{
		if (m_CharBatchSelect.isChecked.Count < m_CharBatchSelect.gradeBtnList.Count)
		{
			m_CharBatchSelect.isChecked.Clear();
			for (int i = 0; i < m_CharBatchSelect.gradeBtnList.Count; i++)
			{
				m_CharBatchSelect.isChecked.Add(false);
			}
		}
		for (int j = 0; j < m_CharBatchSelect.gradeBtnList.Count; j++)
		{
			int grade = j + 1;
			m_CharBatchSelect.gradeBtnList[j].onClick.Clear();
			EventDelegate.Parameter param = setParamater(grade, typeof(int));
			AddOnClickEvent(this, m_CharBatchSelect.gradeBtnList[j], "OnClickBatchSelectListObj", param);
		}
	}

	/// <summary>
	/// A second tap closes the panel. Opening it recomputes each grade's button and check state
	/// from the current lists.
	/// </summary>
	public void OnClickBatchSelect()
	{
		if (m_CharBatchSelect.rootObj.activeSelf)
		{
			m_CharBatchSelect.rootObj.SetActive(false);
			return;
		}
		m_CharBatchSelect.rootObj.SetActive(true);
		SetBatchSelectList();
	}

	private void SetBatchSelectList()
	{
		for (int i = 0; i < m_CharBatchSelect.gradeBtnList.Count; i++)
		{
			UILabel gradeLabel = m_CharBatchSelect.gradeLabelList[i];
			// FindAll runs right away, so the lambdas read the current i. Only level 1 characters
			// count toward a grade's batch state.
			List<Data_Character> gradeList = m_Data_CharList.FindAll((Data_Character item) => item.m_grade == i + 1 && item.m_Level == 1);
			int gradeCount = gradeList.Count;
			List<Data_Character> gradeSellList = m_Data_CharSellList.FindAll((Data_Character item) => item.m_grade == i + 1 && item.m_Level == 1);
			int gradeSellCount = gradeSellList.Count;
			// Marks the grade checked when every level 1 character of it is selected. This is also
			// true when there are none (0 == 0), and nothing here ever clears the flag.
			if (gradeSellCount == gradeCount)
			{
				m_CharBatchSelect.isChecked[i] = true;
			}
			if (gradeCount > 0)
			{
				m_CharBatchSelect.gradeBtnList[i].isEnabled = true;
				if (m_CharBatchSelect.isChecked[i])
				{
					m_CharBatchSelect.SelectList[i].SetActive(true);
				}
				else
				{
					gradeLabel.color = Color.white;
					m_CharBatchSelect.SelectList[i].SetActive(false);
				}
			}
			else
			{
				m_CharBatchSelect.gradeBtnList[i].isEnabled = false;
				gradeLabel.color = Color.gray;
				m_CharBatchSelect.SelectList[i].SetActive(false);
			}
		}
	}

	/// <summary>
	/// Clears the grade's check flag once fewer of its level 1 characters are selected than exist.
	/// For example, 2 selected out of 3 unchecks it; the grade must be at least 1 to map to an
	/// index.
	/// </summary>
	private void CheckBatchSelectBtnState(Data_Character data_Character)
	{
		int selectedGrade = data_Character.m_grade;
		List<Data_Character> gradeSellList = m_Data_CharSellList.FindAll((Data_Character item) => item.m_grade == selectedGrade && item.m_Level == 1);
		int gradeSellCount = gradeSellList.Count;
		List<Data_Character> gradeList = m_Data_CharList.FindAll((Data_Character item) => item.m_grade == selectedGrade && item.m_Level == 1);
		int gradeCount = gradeList.Count;
		if (gradeSellCount < gradeCount)
		{
			int gradeIndex = data_Character.m_grade - 1;
			UILabel gradeLabel = m_CharBatchSelect.gradeLabelList[gradeIndex];
			m_CharBatchSelect.isChecked[gradeIndex] = false;
			gradeLabel.color = Color.white;
		}
	}

	/// <summary>
	/// A checked grade is deselected at once. An unchecked grade below 4 is selected at once, and
	/// grade 4+ waits for the confirmation popup's OK. The panel is closed in every case.
	/// </summary>
	public void OnClickBatchSelectListObj(int grade)
	{
		int index = grade - 1;
		if (m_CharBatchSelect.isChecked[index])
		{
			BatchSelect(grade);
		}
		else if (!CheckPopupCondition(grade))
		{
			BatchSelect(grade);
		}
		OnClickBatchSelect();
	}

	/// <summary>
	/// Only grades 4 and above ask for confirmation; in that case BatchSelect runs from the OK
	/// callback.
	/// </summary>
	private bool CheckPopupCondition(int grade)
	{
		if (grade >= 4)
		{
			UI_CommonPopup.DelOk pOk = delegate
			{
				m_IsCreatContent = false;
				BatchSelect(grade);
			};
			UI_CommonPopup.DelCancel pCancel = delegate
			{
				m_IsCreatContent = false;
			};
			SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 129), SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 126), pOk, pCancel);
			LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(RootView.GetComponent<UIPanel>().depth - 2);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Deselecting removes every selected character of the grade, at any level. Selecting adds only
	/// level 1 characters of the grade and skips m_Type 3, so some candidates may stay unselected.
	/// </summary>
	private void BatchSelect(int grade)
	{
		int gradeIndex = grade - 1;
		List<Data_Character> gradeChars = new List<Data_Character>();
		if (m_CharBatchSelect.isChecked[gradeIndex])
		{
			gradeChars = m_Data_CharList.FindAll((Data_Character item) => item.m_grade == grade);
		}
		else
		{
			gradeChars = m_Data_CharList.FindAll((Data_Character item) => item.m_grade == grade && item.m_Level == 1);
		}
		// With no matching characters the method returns before the check flag is flipped, so the
		// grade's toggle stays as it was.
		if (gradeChars.Count == 0)
		{
			UnUse.Debugger.Log("해당 등급에는 강화되어있는 캐릭터 밖에 없음", UnUse.Debugger.DebugLevel.All);
			return;
		}
		m_IsCreatContent = false;
		for (int i = 0; i < gradeChars.Count; i++)
		{
			Data_Character data_Character = m_Data_CharSellList.Find((Data_Character item) => item.m_UserCharIdx == gradeChars[i].m_UserCharIdx);
			if (m_CharBatchSelect.isChecked[gradeIndex])
			{
				if (data_Character != null)
				{
					gradeChars[i].isSelected = false;
					RemoveFromCharSellList(gradeChars[i]);
				}
			}
			else if (data_Character == null)
			{
				if (gradeChars[i].m_Type == 3)
				{
					continue;
				}
				gradeChars[i].isSelected = true;
				CopyToCharSellList(gradeChars[i]);
			}
		}
		// Both views are rebuilt before the flag flips, and the flag is read throughout the loop,
		// so it must not be flipped earlier.
		SetCharacterSellInfo();
		SetCharacterSellList(m_Data_CharList);
		m_CharBatchSelect.isChecked[gradeIndex] = !m_CharBatchSelect.isChecked[gradeIndex];
	}

	/// <summary>
	/// Highlights the active sort label, sets the sort caption and moves the marker to that label's
	/// height. An unmatched sort type is shown the same way as GradeUp.
	/// </summary>
	private void SetSortUI()
	{
		LobbySceneController.CharacterSortType characterSortType = LobbySceneController.Instance.m_CharacterSortType;
		if (characterSortType == LobbySceneController.CharacterSortType.GradeUp)
		{
			m_CharListUp.gradeUp.gradientBottom = ComUtils.SelectedSortType_LabelColor();
			m_SortLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 60);
			m_SortObj.transform.localPosition = new Vector2(m_SortObj.transform.localPosition.x, m_CharListUp.gradeUp.transform.localPosition.y);
		}
		else if (characterSortType == LobbySceneController.CharacterSortType.GradeDown)
		{
			m_CharListUp.gradeDown.gradientBottom = ComUtils.SelectedSortType_LabelColor();
			m_SortLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 61);
			m_SortObj.transform.localPosition = new Vector2(m_SortObj.transform.localPosition.x, m_CharListUp.gradeDown.transform.localPosition.y);
		}
		else if (characterSortType == LobbySceneController.CharacterSortType.LevelUp)
		{
			m_CharListUp.levelUp.gradientBottom = ComUtils.SelectedSortType_LabelColor();
			m_SortLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 64);
			m_SortObj.transform.localPosition = new Vector2(m_SortObj.transform.localPosition.x, m_CharListUp.levelUp.transform.localPosition.y);
		}
		else if (characterSortType == LobbySceneController.CharacterSortType.LevelDown)
		{
			m_CharListUp.levelDown.gradientBottom = ComUtils.SelectedSortType_LabelColor();
			m_SortLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 65);
			m_SortObj.transform.localPosition = new Vector2(m_SortObj.transform.localPosition.x, m_CharListUp.levelDown.transform.localPosition.y);
		}
		else
		{
			m_CharListUp.gradeUp.gradientBottom = ComUtils.SelectedSortType_LabelColor();
			m_SortLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 60);
			m_SortObj.transform.localPosition = new Vector2(m_SortObj.transform.localPosition.x, m_CharListUp.gradeUp.transform.localPosition.y);
		}
	}

	/// <summary>
	/// The device back key closes the popup the same way as the close button.
	/// </summary>
	protected override void BackButton()
	{
		OnCharacterSellPopupCloseClick();
	}
}
