/*
 * Drives a popup where a target character is composed with a partner picked from the player's
 * other characters of the same grade. CreateContents reads the target from the intent, builds the
 * partner list, fills the target panel and the material cells, and starts the recycled list.
 * Picking, swapping or clearing a partner re-runs SetComposeMaterial, which merges both
 * characters' material needs, compares them with the inventory, and wires each cell to a detail
 * popup or a lack-purchase flow. OnComposeClick checks for lacking materials, then gold, then
 * sends the compose request. The success response stores the result and closes, and
 * DestroyContents packs the result and any adventure-jump data into IntentReturn.
 */
namespace dalmeTra.BlueMarbleM.Client.UI
{
	using System.Collections;
	using System.Collections.Generic;
	using UnityHelper;
	using DG.Tweening;
	using UnityEngine;

	public sealed class LobbyUI_CharacterMenu_Compose_Popup : ViewController
	{
		public SelectCharacter m_SelectChar;

		public SelectCompose m_SelectCompose;

		public ComposeBtn m_ComposeBtn;

		public ComposeMaterial m_ComposeMat;

		/// <summary>
		/// Target's material needs as parallel lists: slot one then slot two, index and count at
		/// the same position; an index of 0 or less marks an empty slot.
		/// </summary>
		private List<int> m_SelectCharacterMaterialIdx = new List<int>();

		private List<int> m_SelectCharacterMaterialCount = new List<int>();

		/// <summary>
		/// The selected partner's material needs, in the same two-slot layout as the target's
		/// lists; left empty while no partner is selected.
		/// </summary>
		private List<int> m_SelectComposeCharacterMaterialIdx = new List<int>();

		private List<int> m_SelectComposeCharacterMaterialCount = new List<int>();

		/// <summary>
		/// Set only after a successful compose response; it tells DestroyContents to add the result
		/// keys, and it is cleared there so they are sent once.
		/// </summary>
		private bool m_IsCheckCompose;

		public UIRecycleListScroll m_UIListScroll;

		public UIPanel m_CharacterScrollView;

		public UIGrid m_CharacterGrid;

		public UILabel m_CharacterListEmptyLabel;

		/// <summary>
		/// The character passed in through the intent; it is kept as given, not as the matching
		/// entry in m_Data_CharList.
		/// </summary>
		private Data_Character m_Data_Char_ComposeTgt;

		private Data_Character m_Data_Char_SelectedCompose;

		private Data_Character m_Data_Char_ComposeResult;

		/// <summary>
		/// Candidates for the partner slot; after CreateContents it holds only characters of the
		/// target's grade, without the target itself.
		/// </summary>
		private List<Data_Character> m_Data_CharList = new List<Data_Character>();

		/// <summary>
		/// The recycled list item that currently shows the partner highlight;
		/// OnCharacterListComposeObjClick resets its tint and marker before another pick.
		/// </summary>
		public UIItemDisplayInfo m_Obj_Char_SelectedCompose;

		private string m_LackTextureName = string.Empty;

		private string m_LackName = string.Empty;

		/// <summary>
		/// The partner's user card index is what is sent to compose, and its table index is what is
		/// sent to the synth-item search; 0 means no partner.
		/// </summary>
		private int m_SelectComposeUserCharIdx;

		private int m_SelectComposeCharIdx;

		/// <summary>
		/// Material-cell effect objects that were switched on because their drop adventure has
		/// state 1; they are hidden while a detail popup is open and shown again on return.
		/// </summary>
		private List<GameObject> FXLineList = new List<GameObject>();

		/// <summary>
		/// Adventure chosen from a material detail popup; DestroyContents passes it back only when
		/// m_IsAdventureDirect is set.
		/// </summary>
		private int m_AdventureIdx;

		private int m_AdventureType;

		/// <summary>
		/// Gold cost of the compose, read from the growth row of the next grade up; OnComposeClick
		/// compares it with the user's gold.
		/// </summary>
		private int m_ComposePrice;

		private CAdventureItemInfo m_LackAdventureItemInfo;

		/// <summary>
		/// True when at least one listed material is short; the m_Lack fields then describe the
		/// last short material in list order.
		/// </summary>
		private bool m_IsLack;

		/// <summary>
		/// Cells of the short materials and, in step, the counts they need; both are rebuilt by
		/// SetComposeMaterial and handed to the lack-purchase popup.
		/// </summary>
		private List<UIItemDisplayListInfo> LackMaterialList = new List<UIItemDisplayListInfo>();

		private List<int> LackMaterialNeedCntList = new List<int>();

		public Transform m_EffectCoinTrans;

		public Collider m_ComposeCol;

		private List<GameObject> dataCharacter;

		private List<CUserAdventureInventory> tutorialMaterial;

		/// <summary>
		/// Set when the detail popup asks to go straight to an adventure; it makes DestroyContents
		/// add the stage keys and is cleared there.
		/// </summary>
		private bool m_IsAdventureDirect;

		/// <summary>
		/// Callback from the material detail popup. A dictionary with the adventure key stores that
		/// adventure and, if the direct flag is true, closes this popup so the caller gets the
		/// stage data. Any other non-null result re-renders the materials and re-shows the effect
		/// lines that OnClickAdventureItem hid. A null result does nothing, so those lines stay
		/// hidden.
		/// </summary>
		private void CheckReturnCallBack(Dictionary<string, object> dic)
		{
			if (dic != null)
			{
				if (dic.ContainsKey("return_adventureItem_detail_popup"))
				{
					if (dic.ContainsKey("adventure_direct_detail_popup"))
					{
						bool isDirect = (bool)dic["adventure_direct_detail_popup"];
						// The adventure index is read before the flag is checked, so it is stored
						// even when the flag is false; it is only passed on when the flag is true.
						this.m_AdventureIdx = (int)dic["return_adventureItem_detail_popup"];
						CAdventureInfo adventureInfoByIdx = SingletonGO<TableMGR>.Instance.GetAdventureInfoByIdx(this.m_AdventureIdx);
						this.m_AdventureType = adventureInfoByIdx.AdventureType;
						if (isDirect)
						{
							this.m_IsAdventureDirect = true;
							this.OnCharacterComposePopupCloseClick();
						}
					}
				}
				else
				{
					this.SetComposeMaterial();
					// SetComposeMaterial has just hidden every line in FXLineList; this loop turns
					// them all back on, including lines whose adventure state changed.
					for (int i = 0; i < this.FXLineList.Count; i++)
					{
						this.FXLineList[i].SetActive(true);
					}
				}
			}
		}

		/// <summary>
		/// Puts the lobby top menu two depth units under this popup's root panel; for example, a
		/// root depth of 50 puts the top menu at 48.
		/// </summary>
		private void Start()
		{
			this.SetUI_Text_OnStart();
			LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(base.RootView.GetComponent<UIPanel>().depth - 2);
		}

		public void OnCharacterComposePopupCloseClick()
		{
			SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this, true);
		}

		/// <summary>
		/// Builds the dictionary handed back to the opener. "character_compose_popup" is always
		/// present; the compose keys are added only after a successful compose, and the stage keys
		/// only for a direct adventure jump. Both flags are cleared so a second call returns only
		/// the base key.
		/// </summary>
		public override void DestroyContents()
		{
			Dictionary<string, object> intentReturn = new Dictionary<string, object>();
			intentReturn.Add("character_compose_popup", true);
			if (this.m_IsCheckCompose)
			{
				this.m_IsCheckCompose = false;
				intentReturn.Add("character_compose", true);
				intentReturn.Add("data_character_compose_result", this.m_Data_Char_ComposeResult);
				intentReturn.Add("data_character_compose_target", this.m_Data_Char_ComposeTgt);
				intentReturn.Add("data_character_compose_selected", this.m_Data_Char_SelectedCompose);
			}
			if (this.m_IsAdventureDirect)
			{
				intentReturn.Add("return_adventure_Go_StageIdx", this.m_AdventureIdx);
				intentReturn.Add("return_adventure_Go_StageType", this.m_AdventureType);
				intentReturn.Add("return_adventure_direct_charCompose", true);
				this.m_IsAdventureDirect = false;
			}
			base.IntentReturn = intentReturn;
		}

		/// <summary>
		/// Only an intent with "data_ui_character_compose" and a non-null target sets up the popup;
		/// otherwise the lists and panels are left as they are. The intent is cleared either way so
		/// it is not processed again.
		/// </summary>
		public override void CreateContents()
		{
			this.m_IsCheckCompose = false;
			if (base.Intent != null)
			{
				if (base.Intent.ContainsKey("data_ui_character_compose"))
				{
					this.InitDataCharList();
					Data_Character intentTarget = (Data_Character)base.Intent["data_ui_character_compose"];
					if (intentTarget != null)
					{
						Data_Character target = intentTarget;
						// Keeps only candidates with the target's grade; for example, a grade 3
						// target leaves only grade 3 cards in the list.
						List<Data_Character> data_CharList = this.m_Data_CharList.FindAll((Data_Character item) => item.m_grade == target.m_grade);
						this.m_Data_CharList = data_CharList;
						this.m_Data_Char_ComposeTgt = target;
						// The lookup by user card index finds the list's own instance, because
						// Remove matches by reference and the intent object is a different
						// instance. If the target is not in the list, Find returns null and
						// nothing is removed.
						target = this.m_Data_CharList.Find((Data_Character item) => item.m_UserCharIdx == target.m_UserCharIdx);
						this.m_Data_CharList.Remove(target);
						this.AddTutorialSelectMaterial();
						// Order matters here: the reset clears any partner, the info step sets the
						// price that the compose check uses, and SetComposeMaterial needs the
						// target to be set already.
						this.ResetCharacterCompose();
						this.SetSelectCharacterComposeInfo();
						this.SetComposeMaterial();
						this.SetCharacterComposeSortList();
					}
				}
				base.Intent = null;
			}
			base.AllowBackKey = true;
			MonoSingleton<AnalyticsManager>.Instance.CharacterComposePopUp();
		}

		private void SetUI_Text_OnStart()
		{
		}

		/// <summary>
		/// Returns the popup to its no-partner state: the partner panel is hidden, the prompt text
		/// is shown, and the price is reset to gold and "0" until SetSelectCharacterComposeInfo
		/// sets the real price. It also clears m_IsCheckCompose.
		/// </summary>
		private void ResetCharacterCompose()
		{
			this.m_SelectCompose.rootObj.SetActive(false);
			this.m_SelectCompose.txt_compose.gameObject.SetActive(true);
			this.m_ComposeBtn.gold.gameObject.SetActive(true);
			this.m_ComposeBtn.cash.gameObject.SetActive(false);
			this.m_ComposeBtn.price.text = "0";
			this.m_Data_Char_SelectedCompose = null;
			this.m_Obj_Char_SelectedCompose = null;
			this.m_SelectComposeUserCharIdx = 0;
			this.m_SelectComposeCharIdx = 0;
			this.m_IsCheckCompose = false;
		}

		/// <summary>
		/// Fills the target panel from the card table. The material lists it fills are cleared and
		/// rebuilt by SetComposeMaterial, so the price is the lasting effect. If the card row is
		/// missing, the panel and price are left unchanged.
		/// </summary>
		private void SetSelectCharacterComposeInfo()
		{
			if (this.m_Data_Char_ComposeTgt != null)
			{
				int level = this.m_Data_Char_ComposeTgt.m_Level;
				int charIdx = this.m_Data_Char_ComposeTgt.m_CharIdx;
				CCharCardInfo charCardInfoByIdx = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(charIdx, true);
				if (charCardInfoByIdx != null)
				{
					this.m_SelectChar.grade.spriteName = "grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(charCardInfoByIdx.Grade).ToLower();
					this.m_SelectChar.spriteBg.spriteName = "img_character_bg_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(charCardInfoByIdx.Grade).ToLower();
					this.m_SelectChar.spriteLine.spriteName = "img_character_frame_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(charCardInfoByIdx.Grade).ToLower();
					this.m_SelectChar.txt_level.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 50), level.ToString());
					CCharInfo charInfoByResIdx = SingletonGO<TableMGR>.Instance.GetCharInfoByResIdx(charCardInfoByIdx.ResIdx);
					if (charInfoByResIdx != null)
					{
						this.m_SelectChar.txt_name.text = SingletonGO<StrMGR>.Instance.GetString(charInfoByResIdx.CharNameStrIdx);
					}
					CostumeDataInfo costumeDataInfo = SingletonGO<TableMGR>.Instance.CostumeData.FindFromCostumeIdx(charCardInfoByIdx.CostumeIdx);
					if (costumeDataInfo != null)
					{
						string iconName = SingletonGO<TableMGR>.Instance.ResCostumeData.FindCharIconStrFromResCostumeIdxnGrade(costumeDataInfo.CostumeResIdx, (Global.GradeIdx)costumeDataInfo.EquipGrade, costumeDataInfo.EquipType, (Global.GradeIdx)charCardInfoByIdx.Grade);
						this.m_SelectChar.icon.mainTexture = ComUtils.AssetBundles.GetCharacterIcon(iconName);
						this.m_SelectCharacterMaterialIdx.Clear();
						this.m_SelectCharacterMaterialCount.Clear();
						int synthItemOne_Idx = charCardInfoByIdx.SynthItemOne_Idx;
						int synthItemTwo_Idx = charCardInfoByIdx.SynthItemTwo_Idx;
						int synthItemOne_cnt = charCardInfoByIdx.SynthItemOne_cnt;
						int synthItemTwo_cnt = charCardInfoByIdx.SynthItemTwo_cnt;
						this.m_SelectCharacterMaterialIdx.Add(synthItemOne_Idx);
						this.m_SelectCharacterMaterialIdx.Add(synthItemTwo_Idx);
						this.m_SelectCharacterMaterialCount.Add(synthItemOne_cnt);
						this.m_SelectCharacterMaterialCount.Add(synthItemTwo_cnt);
					}
					// The cost comes from the row for the next grade, not the target's own grade;
					// for example, a grade 2 target is priced from the grade 3 row's
					// SynthReqMoney.
					CCharGrowupInfo charGrowupInfoByGrade = SingletonGO<TableMGR>.Instance.GetCharGrowupInfoByGrade(charCardInfoByIdx.Grade + 1);
					if (charGrowupInfoByGrade != null)
					{
						this.m_ComposeBtn.price.text = ComUtils.GetComma(charGrowupInfoByGrade.SynthReqMoney);
						this.m_ComposePrice = charGrowupInfoByGrade.SynthReqMoney;
					}
				}
			}
		}

		private void AddTutorialSelectMaterial()
		{
		}

		/// <summary>
		/// Rebuilds the material grid from the target's and the partner's two material slots, then
		/// checks each one against the adventure inventory. Returns true only when a partner is
		/// selected and every listed material is owned in full. It also resets the lack state and
		/// rewires every visible cell's click handlers.
		/// </summary>
		private bool SetComposeMaterial()
		{
			this.m_SelectCharacterMaterialIdx.Clear();
			this.m_SelectCharacterMaterialCount.Clear();
			this.m_SelectComposeCharacterMaterialIdx.Clear();
			this.m_SelectComposeCharacterMaterialCount.Clear();
			bool result = false;
			bool allOwned = true;
			if (this.m_Data_Char_ComposeTgt != null)
			{
				int charIdx = this.m_Data_Char_ComposeTgt.m_CharIdx;
				CCharCardInfo charCardInfoByIdx = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(charIdx, true);
				if (charCardInfoByIdx != null)
				{
					int synthItemOne_Idx = charCardInfoByIdx.SynthItemOne_Idx;
					int synthItemTwo_Idx = charCardInfoByIdx.SynthItemTwo_Idx;
					int synthItemOne_cnt = charCardInfoByIdx.SynthItemOne_cnt;
					int synthItemTwo_cnt = charCardInfoByIdx.SynthItemTwo_cnt;
					this.m_SelectCharacterMaterialIdx.Add(synthItemOne_Idx);
					this.m_SelectCharacterMaterialIdx.Add(synthItemTwo_Idx);
					this.m_SelectCharacterMaterialCount.Add(synthItemOne_cnt);
					this.m_SelectCharacterMaterialCount.Add(synthItemTwo_cnt);
				}
			}
			if (this.m_Data_Char_SelectedCompose != null)
			{
				int charIdx = this.m_Data_Char_SelectedCompose.m_CharIdx;
				CCharCardInfo charCardInfoByIdx = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(charIdx, true);
				if (charCardInfoByIdx != null)
				{
					int synthItemOne_Idx = charCardInfoByIdx.SynthItemOne_Idx;
					int synthItemTwo_Idx = charCardInfoByIdx.SynthItemTwo_Idx;
					int synthItemOne_cnt = charCardInfoByIdx.SynthItemOne_cnt;
					int synthItemTwo_cnt = charCardInfoByIdx.SynthItemTwo_cnt;
					this.m_SelectComposeCharacterMaterialIdx.Add(synthItemOne_Idx);
					this.m_SelectComposeCharacterMaterialIdx.Add(synthItemTwo_Idx);
					this.m_SelectComposeCharacterMaterialCount.Add(synthItemOne_cnt);
					this.m_SelectComposeCharacterMaterialCount.Add(synthItemTwo_cnt);
				}
			}
			List<int> matIdxList = new List<int>();
			List<int> matCntList = new List<int>();
			// Target slots with an index of 0 or less are skipped, so the merged list keeps only
			// the real materials, in slot order.
			for (int i = 0; i < this.m_SelectCharacterMaterialIdx.Count; i++)
			{
				int matIdx = this.m_SelectCharacterMaterialIdx[i];
				int matCnt = this.m_SelectCharacterMaterialCount[i];
				if (matIdx > 0)
				{
					matIdxList.Add(matIdx);
					matCntList.Add(matCnt);
				}
			}
			// A partner material is added into the target's count only when it sits in the same
			// slot number as the same target material. Example: target [5,0] with counts [2,0],
			// partner [5,7] with counts [3,1]. Slot 0 merges, so index 5 needs 5; slot 1 adds
			// index 7 with a count of 1. The result is [5,7] with counts [5,1]. A shared material
			// in the other slot becomes a separate cell.
			for (int j = 0; j < this.m_SelectComposeCharacterMaterialIdx.Count; j++)
			{
				int partnerMatIdx = this.m_SelectComposeCharacterMaterialIdx[j];
				int partnerMatCnt = this.m_SelectComposeCharacterMaterialCount[j];
				if (partnerMatIdx > 0)
				{
					if (this.m_SelectCharacterMaterialIdx[j] == partnerMatIdx)
					{
						// This adds into the merged entry of the target's slot j. Its position is j
						// less the target slots before it that were dropped for having an index of 0.
						int pos = 0;
						for (int k2 = 0; k2 < j; k2++)
						{
							if (this.m_SelectCharacterMaterialIdx[k2] > 0)
							{
								pos++;
							}
						}
						matCntList[pos] += partnerMatCnt;
					}
					else
					{
						matIdxList.Add(partnerMatIdx);
						matCntList.Add(partnerMatCnt);
					}
				}
			}
			List<UIItemDisplayListInfo> matCells = new List<UIItemDisplayListInfo>();
			matCells = this.m_ComposeMat.matList04;
			// Cells beyond the merged count are hidden, and the first matIdxList.Count cells show
			// materials in merged order.
			for (int k = 0; k < matCells.Count; k++)
			{
				if (k < matIdxList.Count)
				{
					matCells[k].gameObject.SetActive(true);
				}
				else
				{
					matCells[k].gameObject.SetActive(false);
				}
			}
			// Grid spacing by cell count: 4 cells use 100, 2 or 3 cells use 127, and 1 cell uses
			// 0. Any other count keeps the width from the previous layout.
			int shownCount = matIdxList.Count;
			if (shownCount != 4)
			{
				if (shownCount != 2 && shownCount != 3)
				{
					if (shownCount == 1)
					{
						this.m_ComposeMat.rootObj04.cellWidth = 0f;
					}
				}
				else
				{
					this.m_ComposeMat.rootObj04.cellWidth = 127f;
				}
			}
			else
			{
				this.m_ComposeMat.rootObj04.cellWidth = 100f;
			}
			this.m_ComposeMat.rootObj04.Reposition();
			// Every effect line is hidden first; the adventure check below switches a cell's
			// effect back on only when its drop adventure is in state 1.
			for (int l = 0; l < this.FXLineList.Count; l++)
			{
				this.FXLineList[l].SetActive(false);
			}
			if (matCells.Count > 0)
			{
				this.m_IsLack = false;
				this.LackMaterialList.Clear();
				this.LackMaterialNeedCntList.Clear();
				for (int m = 0; m < matIdxList.Count; m++)
				{
					int matIdx = matIdxList[m];
					int needCnt = matCntList[m];
					// Each cell prefab has fixed slots: labels for name, owned and needed counts;
					// a texture for the icon; and sprites for frame, background, grade and the
					// lack marker.
					UILabel nameLabel = matCells[m].LabelList[0];
					UITexture iconTexture = matCells[m].TextureList[0];
					UILabel ownedLabel = matCells[m].LabelList[1];
					UILabel needLabel = matCells[m].LabelList[2];
					UISprite frameSprite = matCells[m].SpriteList[0];
					UISprite bgSprite = matCells[m].SpriteList[1];
					UISprite gradeSprite = matCells[m].SpriteList[2];
					UISprite lackSprite = matCells[m].SpriteList[3];
					GameObject fxhaveObj = matCells[m].FXHaveObj;
					CAdventureItemInfo adventureItemInfoByIdx = SingletonGO<TableMGR>.Instance.GetAdventureItemInfoByIdx(matIdx, true);
					if (adventureItemInfoByIdx != null)
					{
						nameLabel.text = SingletonGO<StrMGR>.Instance.GetString(adventureItemInfoByIdx.NameStrIdx);
					}
					CResAdventureItemInfo resAdventureItemInfoByResIdx = SingletonGO<TableMGR>.Instance.GetResAdventureItemInfoByResIdx(matIdx);
					if (resAdventureItemInfoByResIdx != null)
					{
						iconTexture.mainTexture = ComUtils.AssetBundles.GetItemIcon<Texture>(resAdventureItemInfoByResIdx.IconSpriteName);
					}
					gradeSprite.spriteName = "grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(adventureItemInfoByIdx.Grade).ToLower();
					bgSprite.spriteName = "img_character_bg_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(adventureItemInfoByIdx.Grade).ToLower();
					frameSprite.spriteName = "img_character_frame_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(adventureItemInfoByIdx.Grade).ToLower();
					OwnAdventureInven ownAdventureInventory = SingletonGO<UserAccount>.Instance.m_OwnAdventureInventory;
					// Scans a copy of the inventory slots and takes the count from the first slot
					// with this item. With no match the owned count stays 0 and InvenIdx is left
					// unset.
					List<CUserAdventureInventory> inventorySlots = ownAdventureInventory.Slot.ConvertAll<CUserAdventureInventory>((CUserAdventureInventory item) => item);
					CUserAdventureInventory itemData = new CUserAdventureInventory();
					itemData.ItemIdx = matIdx;
					int ownedCnt = 0;
					for (int n = 0; n < inventorySlots.Count; n++)
					{
						int itemIdx = inventorySlots[n].ItemIdx;
						int itemCnt = inventorySlots[n].ItemCnt;
						int invenIdx = inventorySlots[n].InvenIdx;
						if (matIdx == itemIdx)
						{
							ownedCnt = itemCnt;
							itemData.InvenIdx = invenIdx;
							break;
						}
					}
					itemData.ItemCnt = ownedCnt;
					// Finds the adventure that drops this material. The cell's effect is turned on
					// when the user's matching adventure entry has state 1, and off for any other
					// state. With no matching entry, the effect keeps its current active state.
					int dropAdventureIdx = SingletonGO<TableMGR>.Instance.AdventureSpaceRewardInfoData.FindDropAreaFromIndex(matIdx);
					CAdventureInfo adventureInfoByIdx = SingletonGO<TableMGR>.Instance.GetAdventureInfoByIdx(dropAdventureIdx);
					List<AdventureDetail> adventureDetailList = SingletonGO<UserAccount>.Instance.m_AdventureDetailList;
					for (int d = 0; d < adventureDetailList.Count; d++)
					{
						if (adventureDetailList[d].AdventureIdx == adventureInfoByIdx.Idx)
						{
							if (adventureDetailList[d].State == 1)
							{
								fxhaveObj.SetActive(true);
								if (!this.FXLineList.Contains(fxhaveObj))
								{
									this.FXLineList.Add(fxhaveObj);
								}
								break;
							}
							fxhaveObj.SetActive(false);
							break;
						}
					}
					needLabel.text = "/ " + needCnt.ToString();
					ownedLabel.text = ownedCnt.ToString();
					// allOwned stays true only if every listed material is owned in full. It
					// becomes the return value together with a selected partner.
					if (allOwned && ownedCnt < needCnt)
					{
						allOwned = false;
					}
					// A short material colours both counts red and records itself as the current
					// lack item. Later short materials overwrite the record, so the fields end up
					// describing the last one in the list.
					if (ownedCnt < needCnt)
					{
						needLabel.color = Color.red;
						ownedLabel.color = Color.red;
						this.m_IsLack = true;
						this.m_LackName = nameLabel.text;
						this.m_LackTextureName = resAdventureItemInfoByResIdx.IconSpriteName;
						this.m_LackAdventureItemInfo = adventureItemInfoByIdx;
						lackSprite.gameObject.SetActive(true);
						this.LackMaterialList.Add(matCells[m]);
						this.LackMaterialNeedCntList.Add(needCnt);
					}
					else
					{
						needLabel.color = Color.white;
						ownedLabel.color = Color.white;
						// A fully owned material clears the lack record only while nothing short
						// has been seen yet. Example: with [A short, B owned], A stays recorded
						// when B is processed.
						if (!this.m_IsLack)
						{
							this.m_LackName = string.Empty;
							this.m_LackTextureName = string.Empty;
							this.m_LackAdventureItemInfo = null;
						}
						lackSprite.gameObject.SetActive(false);
					}
					UIUserData userData = matCells[m].UserData;
					userData.SetValue("data_adventure_item", itemData);
					UIEventTrigger eventTrigger = matCells[m].EventTriggerList[0];
					// The handlers are cleared first because this method runs again on every
					// partner change and every popup return; without the clear, each run would add
					// more handlers.
					eventTrigger.onClick.Clear();
					EventDelegate eventDelegate = new EventDelegate(this, "ButtonTweenScale");
					EventDelegate.Parameter parameter = new EventDelegate.Parameter();
					parameter.obj = matCells[m].transform;
					parameter.expectedType = typeof(Transform);
					eventDelegate.parameters[0] = parameter;
					eventTrigger.onClick.Add(eventDelegate);
					// A short cell opens the purchase flow; an owned cell opens the item detail
					// popup with the cell's UserData holding the inventory copy built above.
					if (lackSprite.gameObject.activeSelf)
					{
						EventDelegate lackDelegate = new EventDelegate(this, "OnClickLackMaterial");
						eventTrigger.onClick.Add(lackDelegate);
					}
					else
					{
						EventDelegate detailDelegate = new EventDelegate(this, "OnClickAdventureItem");
						EventDelegate.Parameter detailParameter = ViewController.setParamater(matCells[m].UserData, typeof(UIUserData));
						detailDelegate.parameters[0] = detailParameter;
						eventTrigger.onClick.Add(detailDelegate);
					}
				}
			}
			if (this.m_Data_Char_SelectedCompose != null && allOwned)
			{
				result = true;
			}
			else
			{
				result = false;
			}
			return result;
		}

		/// <summary>
		/// Asks the server which items are needed for the target and, if one is set, the partner.
		/// Input and the back key are blocked until ResponseSearchNeedSynthItem runs. With no
		/// non-zero index, no request is sent.
		/// </summary>
		public void OnClickLackMaterial()
		{
			List<int> charIdxList = new List<int>();
			if (this.m_Data_Char_ComposeTgt.m_CharIdx != 0)
			{
				charIdxList.Add(this.m_Data_Char_ComposeTgt.m_CharIdx);
			}
			if (this.m_SelectComposeCharIdx != 0)
			{
				charIdxList.Add(this.m_SelectComposeCharIdx);
			}
			if (charIdxList.Count > 0)
			{
				UICamera.ignoreAllEvents = true;
				base.AllowBackKey = false;
				WebRequest.SearchNeedSynthItem(charIdxList, 101, new UnityEngine.Events.UnityAction<WebResponse.ResponseData>(this.ResponseSearchNeedSynthItem));
			}
		}

		/// <summary>
		/// On success, opens the lack-purchase popup with the short cells from the last
		/// SetComposeMaterial and the server's list of needed items, and re-renders the materials
		/// when that popup returns. On failure, it blocks input again and refreshes the inventory
		/// instead.
		/// </summary>
		private void ResponseSearchNeedSynthItem(WebResponse.ResponseData response)
		{
			UICamera.ignoreAllEvents = false;
			base.AllowBackKey = true;
			if (response.Success)
			{
				WebResponseSearchNeedSynthItem webResponseSearchNeedSynthItem = WebResponseSearchNeedSynthItem.Create(response);
				List<int> charIdxList = new List<int>();
				if (this.m_Data_Char_ComposeTgt.m_CharIdx != 0)
				{
					charIdxList.Add(this.m_Data_Char_ComposeTgt.m_CharIdx);
				}
				if (this.m_SelectComposeCharIdx != 0)
				{
					charIdxList.Add(this.m_SelectComposeCharIdx);
				}
				// The character list is rebuilt rather than kept from the request, so it reflects
				// the partner selected when the response arrives.
				UIPopupLackMaterialPurchase lackPopup = SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(Global.AssetBundlePathes.Ui_Prefab_Popup, "UI_LackMaterialPurchase_Popup", SingletonGO<CamMGR>.Instance.GetDepth100(), null, new ViewController.OnIntentCallBack(this.CheckReturnLackMaterialPopupCallBack), null, false) as UIPopupLackMaterialPurchase;
				lackPopup.Init(this.LackMaterialList, webResponseSearchNeedSynthItem.AdvNeedItem, charIdxList);
			}
			else
			{
				UICamera.ignoreAllEvents = true;
				base.AllowBackKey = false;
				WebRequest.InventoryList(new UnityEngine.Events.UnityAction<WebResponse.ResponseData>(this.ResponseInventoryList));
			}
		}

		/// <summary>
		/// Unblocks input and re-renders the materials only when the inventory request succeeds; on
		/// failure the grid keeps its old counts.
		/// </summary>
		private void ResponseInventoryList(WebResponse.ResponseData response)
		{
			UICamera.ignoreAllEvents = false;
			base.AllowBackKey = true;
			if (response.Success)
			{
				this.SetComposeMaterial();
			}
		}

		private void CheckReturnLackMaterialPopupCallBack(Dictionary<string, object> dic)
		{
			this.SetComposeMaterial();
		}

		/// <summary>
		/// Hides the effect lines while the detail popup is open, then opens that popup as a child
		/// of this view. The cell's inventory copy is passed as "data_adventureItem"; a null
		/// UserData passes an empty CUserAdventureInventory.
		/// </summary>
		public void OnClickAdventureItem(UIUserData UserData)
		{
			for (int i = 0; i < this.FXLineList.Count; i++)
			{
				this.FXLineList[i].SetActive(false);
			}
			UIUserData userData = UserData;
			CUserAdventureInventory itemData = new CUserAdventureInventory();
			if (userData != null)
			{
				itemData = (userData.GetValue("data_adventure_item") as CUserAdventureInventory);
			}
			Dictionary<string, object> intent = new Dictionary<string, object>();
			intent.Add("parent", this);
			intent.Add("data_adventureItem", itemData);
			SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(Global.AssetBundlePathes.Ui_Prefab_Lobby, "panel(lobby_ui_adventureItem_detail_info_popup)", base.transform, intent, new ViewController.OnIntentCallBack(this.CheckReturnCallBack), null, false);
		}

		/// <summary>
		/// Clears the partner and redraws the target panel, price and a target-only material grid.
		/// </summary>
		public void SetSelectCancel()
		{
			this.ResetCharacterCompose();
			this.SetSelectCharacterComposeInfo();
			this.SetComposeMaterial();
		}

		public void OnTutorialComposeClick()
		{
		}

		/// <summary>
		/// Checks run in a fixed order: lacking materials first, then gold, then whether a partner
		/// is selected. Not enough gold shows a popup whose OK opens the gold shop, and the top
		/// menu depth is set again under this popup.
		/// </summary>
		public void OnComposeClick()
		{
			if (this.m_IsLack)
			{
				this.OnClickLackMaterial();
			}
			else if (SingletonGO<UserAccount>.Instance.UserInfo.Gold < this.m_ComposePrice)
			{
				UI_CommonPopup.DelOk delOk = delegate
				{
					Dictionary<string, object> intent = new Dictionary<string, object>();
					intent.Add("category", "gold");
					SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(Global.AssetBundlePathes.Ui_Prefab_Lobby, "panel(lobby_ui_shop_menu_Gold)", GameCommon.m_UiCenter, intent, null, null, false);
				};
				UI_CommonPopup.DelCancel delCancel = delegate
				{
				};
				string message = string.Empty;
				message = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 56);
				SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut(string.Empty, message, delOk, delCancel, null, null, null, string.Empty, string.Empty);
				LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(base.RootView.GetComponent<UIPanel>().depth - 2);
			}
			else if (this.m_SelectComposeUserCharIdx != 0)
			{
				List<int> userCharIdxList = new List<int>();
				userCharIdxList.Add(this.m_Data_Char_ComposeTgt.m_UserCharIdx);
				userCharIdxList.Add(this.m_SelectComposeUserCharIdx);
				// The list always holds the target and the partner here, so the request goes out
				// whenever a partner is selected.
				if (userCharIdxList.Count > 1)
				{
					WebRequest.UserCharacterCompose(userCharIdxList, new UnityEngine.Events.UnityAction<WebResponse.ResponseData>(this.ResponseUserCharacterCompose));
				}
			}
		}

		/// <summary>
		/// Turns on the compose collider, plays the gold-subtract coin effect from
		/// m_EffectCoinTrans for 1.5 seconds, and sends the compose request after a one-second
		/// wait.
		/// </summary>
		private IEnumerator DelayCoinEffect(List<int> userCharIdxList)
		{
			this.m_ComposeCol.enabled = true;
			LobbySceneController.Instance.performanceSubtractGold(this.m_EffectCoinTrans, 1.5f, true);
			yield return new WaitForSeconds(1f);
			WebRequest.UserCharacterCompose(userCharIdxList, new UnityEngine.Events.UnityAction<WebResponse.ResponseData>(this.ResponseUserCharacterCompose));
			yield break;
		}

		/// <summary>
		/// On success, builds the result from the first created card and sets m_IsCheckCompose so
		/// DestroyContents returns the result, target and partner. It then closes the popup. If no
		/// card was created, the popup stays open with an empty result. On failure, nothing
		/// changes.
		/// </summary>
		private void ResponseUserCharacterCompose(WebResponse.ResponseData response)
		{
			if (response.Success)
			{
				this.m_ComposeCol.enabled = false;
				WebResponseUserCharacterCompose webResponseUserCharacterCompose = WebResponseUserCharacterCompose.Create(response);
				List<UserCharCard> created = webResponseUserCharacterCompose.chars.created;
				this.m_Data_Char_ComposeResult = new Data_Character();
				if (created.Count > 0)
				{
					Data_Character composed = new Data_Character();
					composed.m_UserCharIdx = created[0].UserCharIdx;
					composed.m_CharIdx = created[0].CharIdx;
					composed.m_Used = created[0].Used;
					composed.m_Level = created[0].Level;
					composed.m_Exp = created[0].Exp;
					composed.m_Adventure = created[0].Adventure;
					this.m_Data_Char_ComposeResult = composed;
					this.m_IsCheckCompose = true;
					this.OnCharacterComposePopupCloseClick();
				}
			}
		}

		/// <summary>
		/// Shows the partner panel and stores the partner's user and table indices for the compose
		/// and synth-item requests, then rebuilds the merged materials. A null argument only clears
		/// the stored data and leaves the panel and indices as they were.
		/// </summary>
		public void SetSelectComposeCharacter(Data_Character data_Character)
		{
			this.m_Data_Char_SelectedCompose = data_Character;
			if (this.m_Data_Char_SelectedCompose != null)
			{
				this.m_SelectCompose.rootObj.SetActive(true);
				this.m_SelectCompose.txt_compose.gameObject.SetActive(false);
				int userCharIdx = this.m_Data_Char_SelectedCompose.m_UserCharIdx;
				int level = this.m_Data_Char_SelectedCompose.m_Level;
				int charIdx = this.m_Data_Char_SelectedCompose.m_CharIdx;
				this.m_SelectComposeUserCharIdx = userCharIdx;
				this.m_SelectComposeCharIdx = charIdx;
				CCharCardInfo charCardInfoByIdx = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(charIdx, true);
				if (charCardInfoByIdx != null)
				{
					this.m_SelectCompose.grade.spriteName = "grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(charCardInfoByIdx.Grade).ToLower();
					this.m_SelectCompose.txt_level.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 50), level.ToString());
					this.m_SelectCompose.spriteBg.spriteName = "img_character_bg_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(charCardInfoByIdx.Grade).ToLower();
					this.m_SelectCompose.spriteLine.spriteName = "img_character_frame_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(charCardInfoByIdx.Grade).ToLower();
					CCharInfo charInfoByResIdx = SingletonGO<TableMGR>.Instance.GetCharInfoByResIdx(charCardInfoByIdx.ResIdx);
					if (charInfoByResIdx != null)
					{
						this.m_SelectCompose.txt_name.text = SingletonGO<StrMGR>.Instance.GetString(charInfoByResIdx.CharNameStrIdx);
					}
					CostumeDataInfo costumeDataInfo = SingletonGO<TableMGR>.Instance.CostumeData.FindFromCostumeIdx(charCardInfoByIdx.CostumeIdx);
					if (costumeDataInfo != null)
					{
						string iconName = SingletonGO<TableMGR>.Instance.ResCostumeData.FindCharIconStrFromResCostumeIdxnGrade(costumeDataInfo.CostumeResIdx, (Global.GradeIdx)costumeDataInfo.EquipGrade, costumeDataInfo.EquipType, (Global.GradeIdx)charCardInfoByIdx.Grade);
						this.m_SelectCompose.icon.mainTexture = ComUtils.AssetBundles.GetCharacterIcon(iconName);
					}
				}
				this.SetComposeMaterial();
			}
		}

		private void SetCharacterComposeSortList()
		{
			this.SetCharacterComposeList(this.m_Data_Char_ComposeTgt.m_UserCharIdx);
		}

		/// <summary>
		/// Builds the candidate list from a copy of the owned character slots. A card is kept when
		/// its level is at least its grade's MaxLevel, Adventure is 0 and Used is not 1. Each
		/// candidate starts unselected.
		/// </summary>
		private void InitDataCharList()
		{
			List<UserCharCard> slots = new List<UserCharCard>(SingletonGO<UserAccount>.Instance.m_OwnCharacterInventory.Slot);
			this.m_Data_CharList = new List<Data_Character>();
			if (slots.Count > 0)
			{
				for (int i = 0; i < slots.Count; i++)
				{
					int userCharIdx = slots[i].UserCharIdx;
					int used = slots[i].Used;
					int level = slots[i].Level;
					int charIdx = slots[i].CharIdx;
					int exp = slots[i].Exp;
					int adventure = slots[i].Adventure;
					CCharCardInfo charCardInfoByIdx = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(charIdx, true);
					CCharGrowupInfo charGrowupInfoByGrade = SingletonGO<TableMGR>.Instance.GetCharGrowupInfoByGrade(charCardInfoByIdx.Grade);
					if (charCardInfoByIdx != null && charGrowupInfoByGrade != null && level >= charGrowupInfoByGrade.MaxLevel && adventure == 0 && used != 1)
					{
						Data_Character candidate = new Data_Character();
						candidate.m_UserCharIdx = userCharIdx;
						candidate.m_Used = used;
						candidate.m_Level = level;
						candidate.m_CharIdx = charIdx;
						candidate.m_Exp = exp;
						candidate.m_Adventure = adventure;
						candidate.m_grade = charCardInfoByIdx.Grade;
						candidate.isSelected = false;
						this.m_Data_CharList.Add(candidate);
					}
				}
			}
		}

		/// <summary>
		/// Starts the recycled scroll with one item per candidate, or with zero items and the empty
		/// label when there are none. The counting loop gives the same number as
		/// m_Data_CharList.Count.
		/// </summary>
		private void SetCharacterComposeList(int selectUserCharIdx)
		{
			this.m_CharacterListEmptyLabel.gameObject.SetActive(false);
			int charCount = 0;
			for (int i = 0; i < this.m_Data_CharList.Count; i++)
			{
				charCount++;
			}
			if (charCount <= 0)
			{
				this.m_UIListScroll.Init(0, true);
				this.m_CharacterListEmptyLabel.gameObject.SetActive(true);
			}
			else
			{
				// Called for each visible recycled item with its list position seq. It fills the
				// item from m_Data_CharList[seq], stores that entry in UserData, and replaces the
				// click handler, because recycled items carry state from earlier rows.
				UIRecycleListScroll.OnInitializeItem onInitializeItem = delegate(UIItemDisplayInfo go, int seq)
				{
					go.Index = seq;
					int level = this.m_Data_CharList[seq].m_Level;
					int charIdx = this.m_Data_CharList[seq].m_CharIdx;
					bool isSelected = this.m_Data_CharList[seq].isSelected;
					go.spriteSelect.gameObject.SetActive(false);
					go.wearSprite.gameObject.SetActive(false);
					go.spriteNew.gameObject.SetActive(false);
					if (isSelected)
					{
						go.spriteSelect.gameObject.SetActive(true);
					}
					CCharCardInfo charCardInfoByIdx = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(charIdx, true);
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
							string iconName = SingletonGO<TableMGR>.Instance.ResCostumeData.FindCharIconStrFromResCostumeIdxnGrade(costumeDataInfo.CostumeResIdx, (Global.GradeIdx)costumeDataInfo.EquipGrade, costumeDataInfo.EquipType, (Global.GradeIdx)charCardInfoByIdx.Grade);
							go.iconTexture.mainTexture = ComUtils.AssetBundles.GetCharacterIcon(iconName);
						}
					}
					UIUserData userData = go.uIUserData;
					userData.SetValue("data_character", this.m_Data_CharList[seq]);
					EventDelegate eventDelegate = new EventDelegate(this, "OnCharacterListComposeObjClick");
					EventDelegate.Parameter parameter = ViewController.setParamater(go, typeof(UIItemDisplayInfo));
					eventDelegate.parameters[0] = parameter;
					go.uiEventTrigger.onClick.Clear();
					go.uiEventTrigger.onClick.Add(eventDelegate);
				};
				// The first delegate is kept for later calls. It reads m_Data_CharList through
				// this when called, so a replaced list is still seen.
				if (this.m_UIListScroll.onInitializeItem == null)
				{
					this.m_UIListScroll.onInitializeItem = onInitializeItem;
				}
				this.m_UIListScroll.Init(charCount, true);
			}
		}

		public void OnCharacterTutorialClick()
		{
		}

		/// <summary>
		/// Handles three cases. With no partner, the clicked card is greyed and becomes the
		/// partner. Clicking the current partner clears it. Clicking another card moves the
		/// highlight and swaps the partner. A card without data is only logged.
		/// </summary>
		public void OnCharacterListComposeObjClick(UIItemDisplayInfo ItemDisplayInfo)
		{
			UIUserData userData = ItemDisplayInfo.uIUserData;
			Data_Character clicked = userData.GetValue("data_character") as Data_Character;
			Data_Character selectedCompose = this.m_Data_Char_SelectedCompose;
			if (clicked == null)
			{
				UnUse.Debugger.LogError("OnCharacterListComposeObjClick :: data == null");
			}
			else if (selectedCompose == null)
			{
				UISprite spriteSelect = ItemDisplayInfo.spriteSelect;
				UITexture iconTexture = ItemDisplayInfo.iconTexture;
				if (iconTexture != null)
				{
					iconTexture.color = Color.gray;
				}
				spriteSelect.gameObject.SetActive(true);
				this.ReplaceSelectedComposeChar(clicked, ItemDisplayInfo);
			}
			else
			{
				// The old item's grey tint and marker are cleared before the new one is marked, so
				// at most one item shows as selected.
				UISprite prevSpriteSelect = this.m_Obj_Char_SelectedCompose.spriteSelect;
				UITexture prevIconTexture = this.m_Obj_Char_SelectedCompose.iconTexture;
				if (prevIconTexture != null)
				{
					prevIconTexture.color = Color.white;
				}
				prevSpriteSelect.gameObject.SetActive(false);
				if (selectedCompose.m_UserCharIdx == clicked.m_UserCharIdx)
				{
					this.m_Obj_Char_SelectedCompose = null;
					this.SetSelectCancel();
				}
				else
				{
					UISprite spriteSelect = ItemDisplayInfo.spriteSelect;
					UITexture iconTexture = ItemDisplayInfo.iconTexture;
					if (iconTexture != null)
					{
						iconTexture.color = Color.gray;
					}
					spriteSelect.gameObject.SetActive(true);
					this.ReplaceSelectedComposeChar(clicked, ItemDisplayInfo);
				}
			}
		}

		/// <summary>
		/// Stores the clicked item and data together, so a later click can un-highlight this item,
		/// then redraws the partner panel and materials.
		/// </summary>
		private void ReplaceSelectedComposeChar(Data_Character data, UIItemDisplayInfo selectedObj)
		{
			this.m_Obj_Char_SelectedCompose = selectedObj;
			this.m_Data_Char_SelectedCompose = data;
			this.SetSelectComposeCharacter(this.m_Data_Char_SelectedCompose);
		}

		/// <summary>
		/// The back key closes the popup the same way as the close button, so DestroyContents
		/// builds the same return data.
		/// </summary>
		protected override void BackButton()
		{
			this.OnCharacterComposePopupCloseClick();
		}

		/// <summary>
		/// Groups the inspector references of the target panel; SetSelectCharacterComposeInfo fills
		/// them.
		/// </summary>
		[System.Serializable]
		public struct SelectCharacter
		{
			public UILabel txt_name;
			public UILabel txt_level;
			public UISprite grade;
			public UITexture icon;
			public UISprite spriteBg;
			public UISprite spriteLine;
		}

		/// <summary>
		/// Partner panel references; rootObj shows or hides the whole panel, and txt_compose is the
		/// prompt shown while no partner is picked.
		/// </summary>
		[System.Serializable]
		public struct SelectCompose
		{
			public GameObject rootObj;
			public UILabel txt_name;
			public UILabel txt_level;
			public UISprite grade;
			public UITexture icon;
			public UILabel txt_compose;
			public UISprite spriteBg;
			public UISprite spriteLine;
		}

		/// <summary>
		/// Compose button parts; only the gold icon is used, and price shows SynthReqMoney with
		/// comma grouping.
		/// </summary>
		[System.Serializable]
		public struct ComposeBtn
		{
			public UISprite gold;
			public UISprite cash;
			public UILabel price;
			public UIButton button;
		}

		/// <summary>
		/// matList04 is the fixed pool of material cells laid out by rootObj04. SetComposeMaterial
		/// fills them in order and needs enough label, texture, sprite and trigger slots on each
		/// cell.
		/// </summary>
		[System.Serializable]
		public struct ComposeMaterial
		{
			public UIGrid rootObj04;
			public List<UIItemDisplayListInfo> matList04;
		}
	}
}
