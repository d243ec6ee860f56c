namespace dalmeTra.BlueMarbleM.Client.UI
{
	using System.Collections;
	using System.Collections.Generic;
	using UnityHelper;
	using DG.Tweening;
	using UnityEngine;

	/// <summary>
	/// This popup merges a max-level character with another owned character of the same grade. It
	/// shows the combined materials and their shortfalls, handles buying missing materials and
	/// checks gold before it asks the server to merge.
	/// </summary>
	public sealed class LobbyUI_CharacterMenu_Compose_Popup : ViewController
	{
		public SelectCharacter m_SelectChar;

		public SelectCompose m_SelectCompose;

		public ComposeBtn m_ComposeBtn;

		public ComposeMaterial m_ComposeMat;

		private List<int> m_SelectCharacterMaterialIdx = new List<int>();

		private List<int> m_SelectCharacterMaterialCount = new List<int>();

		private List<int> m_SelectComposeCharacterMaterialIdx = new List<int>();

		private List<int> m_SelectComposeCharacterMaterialCount = new List<int>();

		private bool m_IsCheckCompose;

		public UIRecycleListScroll m_UIListScroll;

		public UIPanel m_CharacterScrollView;

		public UIGrid m_CharacterGrid;

		public UILabel m_CharacterListEmptyLabel;

		private Data_Character m_Data_Char_ComposeTgt;

		private Data_Character m_Data_Char_SelectedCompose;

		private Data_Character m_Data_Char_ComposeResult;

		private List<Data_Character> m_Data_CharList = new List<Data_Character>();

		public UIItemDisplayInfo m_Obj_Char_SelectedCompose;

		private string m_LackTextureName = string.Empty;

		private string m_LackName = string.Empty;

		private int m_SelectComposeUserCharIdx;

		private int m_SelectComposeCharIdx;

		private List<GameObject> FXLineList = new List<GameObject>();

		private int m_AdventureIdx;

		private int m_AdventureType;

		private int m_ComposePrice;

		private CAdventureItemInfo m_LackAdventureItemInfo;

		private bool m_IsLack;

		private List<UIItemDisplayListInfo> LackMaterialList = new List<UIItemDisplayListInfo>();

		private List<int> LackMaterialNeedCntList = new List<int>();

		public Transform m_EffectCoinTrans;

		public Collider m_ComposeCol;

		private List<GameObject> dataCharacter;

		private List<CUserAdventureInventory> tutorialMaterial;

		private bool m_IsAdventureDirect;

		/// <summary>
		/// Closing the item detail popup lands here. A return that carries a stage to go to
		/// directly closes this popup, so that DestroyContents can pass the stage on. Any other
		/// return refreshes the materials and shows again the glow lines that were hidden when the
		/// detail popup opened.
		/// </summary>
		private void CheckReturnCallBack(Dictionary<string, object> dic)
		{
			if (dic != null)
			{
				if (dic.ContainsKey("return_adventureItem_detail_popup"))
				{
					if (dic.ContainsKey("adventure_direct_detail_popup"))
					{
						bool flag = (bool)dic["adventure_direct_detail_popup"];
						this.m_AdventureIdx = (int)dic["return_adventureItem_detail_popup"];
						CAdventureInfo adventureInfoByIdx = SingletonGO<TableMGR>.Instance.GetAdventureInfoByIdx(this.m_AdventureIdx);
						this.m_AdventureType = adventureInfoByIdx.AdventureType;
						if (flag)
						{
							this.m_IsAdventureDirect = true;
							this.OnCharacterComposePopupCloseClick();
						}
					}
				}
				else
				{
					this.SetComposeMaterial();
					for (int i = 0; i < this.FXLineList.Count; i++)
					{
						this.FXLineList[i].SetActive(true);
					}
				}
			}
		}

		private void Start()
		{
			this.SetUI_Text_OnStart();
			// The lobby top menu is placed two depth steps below this popup's panel so the popup
			// draws above it.
			LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(base.RootView.GetComponent<UIPanel>().depth - 2);
		}

		public void OnCharacterComposePopupCloseClick()
		{
			SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this, true);
		}

		/// <summary>
		/// The dictionary built here becomes the result for whoever opened this popup. The compose
		/// result is included only after a successful merge, and the stage jump only after a
		/// direct-go request. Both flags are reset so the data is reported once.
		/// </summary>
		public override void DestroyContents()
		{
			Dictionary<string, object> dictionary = new Dictionary<string, object>();
			dictionary.Add("character_compose_popup", true);
			if (this.m_IsCheckCompose)
			{
				this.m_IsCheckCompose = false;
				dictionary.Add("character_compose", true);
				dictionary.Add("data_character_compose_result", this.m_Data_Char_ComposeResult);
				dictionary.Add("data_character_compose_target", this.m_Data_Char_ComposeTgt);
				dictionary.Add("data_character_compose_selected", this.m_Data_Char_SelectedCompose);
			}
			if (this.m_IsAdventureDirect)
			{
				dictionary.Add("return_adventure_Go_StageIdx", this.m_AdventureIdx);
				dictionary.Add("return_adventure_Go_StageType", this.m_AdventureType);
				dictionary.Add("return_adventure_direct_charCompose", true);
				this.m_IsAdventureDirect = false;
			}
			base.IntentReturn = dictionary;
		}

		/// <summary>
		/// The candidate list holds only owned characters that are at max level, not on an
		/// adventure and not in use. It is then narrowed to the target's grade, and the target
		/// itself is removed so it cannot be picked as its own partner.
		/// </summary>
		public override void CreateContents()
		{
			this.m_IsCheckCompose = false;
			if (base.Intent != null)
			{
				if (base.Intent.ContainsKey("data_ui_character_compose"))
				{
					this.InitDataCharList();
					Data_Character data_Character = (Data_Character)base.Intent["data_ui_character_compose"];
					if (data_Character != null)
					{
						Data_Character target = data_Character;
						List<Data_Character> data_CharList = this.m_Data_CharList.FindAll((Data_Character item) => item.m_grade == target.m_grade);
						this.m_Data_CharList = data_CharList;
						this.m_Data_Char_ComposeTgt = target;
						// The target is looked up again by user index so that Remove gets the
						// instance stored in the list. The object passed in through the intent may
						// be a different instance.
						target = this.m_Data_CharList.Find((Data_Character item) => item.m_UserCharIdx == target.m_UserCharIdx);
						this.m_Data_CharList.Remove(target);
						this.AddTutorialSelectMaterial();
						// Reset runs before the info and material setup, because
						// SetSelectCharacterComposeInfo writes the price label that reset sets to
						// "0".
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
						string text = SingletonGO<TableMGR>.Instance.ResCostumeData.FindCharIconStrFromResCostumeIdxnGrade(costumeDataInfo.CostumeResIdx, (Global.GradeIdx)costumeDataInfo.EquipGrade, costumeDataInfo.EquipType, (Global.GradeIdx)charCardInfoByIdx.Grade);
						this.m_SelectChar.icon.mainTexture = ComUtils.AssetBundles.GetCharacterIcon(text);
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
					// The merge cost comes from the growth entry of the next grade up, that is,
					// the grade the merge produces.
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
		/// This rebuilds the combined material display for the target and the selected partner. It
		/// returns true only when a partner is selected and every required material is owned in the
		/// needed amount.
		/// </summary>
		private bool SetComposeMaterial()
		{
			// All four lists are cleared first. Values refilled from the tables are then never
			// appended to entries left over from the previous call.
			this.m_SelectCharacterMaterialIdx.Clear();
			this.m_SelectCharacterMaterialCount.Clear();
			this.m_SelectComposeCharacterMaterialIdx.Clear();
			this.m_SelectComposeCharacterMaterialCount.Clear();
			bool result = false;
			bool flag = true;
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
				int charIdx2 = this.m_Data_Char_SelectedCompose.m_CharIdx;
				CCharCardInfo charCardInfoByIdx2 = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(charIdx2, true);
				if (charCardInfoByIdx2 != null)
				{
					int synthItemOne_Idx2 = charCardInfoByIdx2.SynthItemOne_Idx;
					int synthItemTwo_Idx2 = charCardInfoByIdx2.SynthItemTwo_Idx;
					int synthItemOne_cnt2 = charCardInfoByIdx2.SynthItemOne_cnt;
					int synthItemTwo_cnt2 = charCardInfoByIdx2.SynthItemTwo_cnt;
					this.m_SelectComposeCharacterMaterialIdx.Add(synthItemOne_Idx2);
					this.m_SelectComposeCharacterMaterialIdx.Add(synthItemTwo_Idx2);
					this.m_SelectComposeCharacterMaterialCount.Add(synthItemOne_cnt2);
					this.m_SelectComposeCharacterMaterialCount.Add(synthItemTwo_cnt2);
				}
			}
			List<int> list = new List<int>();
			List<int> list2 = new List<int>();
			// Item indexes of 0 or below mean an unused slot and are left out. Index and count
			// stay at the same position in both lists.
			for (int i = 0; i < this.m_SelectCharacterMaterialIdx.Count; i++)
			{
				int num = this.m_SelectCharacterMaterialIdx[i];
				int num2 = this.m_SelectCharacterMaterialCount[i];
				if (num > 0)
				{
					list.Add(num);
					list2.Add(num2);
				}
			}
			for (int j = 0; j < this.m_SelectComposeCharacterMaterialIdx.Count; j++)
			{
				int num3 = this.m_SelectComposeCharacterMaterialIdx[j];
				int num4 = this.m_SelectComposeCharacterMaterialCount[j];
				if (num3 > 0)
				{
					// Materials are merged slot by slot, not by item. If the selected character's
					// slot j holds the same item as the target's slot j, the counts are added into
					// that entry. Otherwise the item gets an entry of its own, even if it matches
					// the target's other slot. Example: the target needs A×3 and B×2, and the
					// selected character needs A×1 and C×4. The result is A×4, B×2, C×4, which
					// shows three slots.
					if (this.m_SelectCharacterMaterialIdx[j] == num3)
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
						list2[pos] += num4;
					}
					else
					{
						list.Add(num3);
						list2.Add(num4);
					}
				}
			}
			List<UIItemDisplayListInfo> list4 = new List<UIItemDisplayListInfo>();
			list4 = this.m_ComposeMat.matList04;
			for (int k = 0; k < list4.Count; k++)
			{
				if (k < list.Count)
				{
					list4[k].gameObject.SetActive(true);
				}
				else
				{
					list4[k].gameObject.SetActive(false);
				}
			}
			// The cell width depends on how many materials are shown: 4 gives 100, 2 or 3 gives
			// 127, and 1 gives 0 so the single cell sits centred. Any other count keeps the width
			// from the previous call.
			int num5 = list.Count;
			if (num5 != 4)
			{
				if (num5 != 2 && num5 != 3)
				{
					if (num5 == 1)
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
			for (int l = 0; l < this.FXLineList.Count; l++)
			{
				this.FXLineList[l].SetActive(false);
			}
			// The lack state is rebuilt from scratch on every call, so materials bought or
			// gathered since the last refresh stop counting as missing.
			if (list4.Count > 0)
			{
				this.m_IsLack = false;
				this.LackMaterialList.Clear();
				this.LackMaterialNeedCntList.Clear();
				for (int m = 0; m < list.Count; m++)
				{
					int num6 = list[m];
					int num7 = list2[m];
					UILabel uilabel = list4[m].LabelList[0];
					UITexture uitexture = list4[m].TextureList[0];
					UILabel uilabel2 = list4[m].LabelList[1];
					UILabel uilabel3 = list4[m].LabelList[2];
					UISprite uisprite = list4[m].SpriteList[0];
					UISprite uisprite2 = list4[m].SpriteList[1];
					UISprite uisprite3 = list4[m].SpriteList[2];
					UISprite uisprite4 = list4[m].SpriteList[3];
					GameObject fxhaveObj = list4[m].FXHaveObj;
					CAdventureItemInfo adventureItemInfoByIdx = SingletonGO<TableMGR>.Instance.GetAdventureItemInfoByIdx(num6, true);
					if (adventureItemInfoByIdx != null)
					{
						uilabel.text = SingletonGO<StrMGR>.Instance.GetString(adventureItemInfoByIdx.NameStrIdx);
					}
					CResAdventureItemInfo resAdventureItemInfoByResIdx = SingletonGO<TableMGR>.Instance.GetResAdventureItemInfoByResIdx(num6);
					if (resAdventureItemInfoByResIdx != null)
					{
						uitexture.mainTexture = ComUtils.AssetBundles.GetItemIcon<Texture>(resAdventureItemInfoByResIdx.IconSpriteName);
					}
					uisprite3.spriteName = "grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(adventureItemInfoByIdx.Grade).ToLower();
					uisprite2.spriteName = "img_character_bg_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(adventureItemInfoByIdx.Grade).ToLower();
					uisprite.spriteName = "img_character_frame_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(adventureItemInfoByIdx.Grade).ToLower();
					OwnAdventureInven ownAdventureInventory = SingletonGO<UserAccount>.Instance.m_OwnAdventureInventory;
					List<CUserAdventureInventory> list5 = ownAdventureInventory.Slot.ConvertAll<CUserAdventureInventory>((CUserAdventureInventory item) => item);
					CUserAdventureInventory cuserAdventureInventory = new CUserAdventureInventory();
					cuserAdventureInventory.ItemIdx = num6;
					int num8 = 0;
					// Only the first inventory slot holding this item is counted. An item the
					// player does not own keeps a count of 0 and an inventory index of 0.
					for (int n = 0; n < list5.Count; n++)
					{
						int itemIdx = list5[n].ItemIdx;
						int itemCnt = list5[n].ItemCnt;
						int invenIdx = list5[n].InvenIdx;
						if (num6 == itemIdx)
						{
							num8 = itemCnt;
							cuserAdventureInventory.InvenIdx = invenIdx;
							break;
						}
					}
					cuserAdventureInventory.ItemCnt = num8;
					int num9 = SingletonGO<TableMGR>.Instance.AdventureSpaceRewardInfoData.FindDropAreaFromIndex(num6);
					CAdventureInfo adventureInfoByIdx = SingletonGO<TableMGR>.Instance.GetAdventureInfoByIdx(num9);
					List<AdventureDetail> adventureDetailList = SingletonGO<UserAccount>.Instance.m_AdventureDetailList;
					// The glow object is lit only when the adventure area that drops this item has
					// state 1. Lit objects are remembered in FXLineList so they can be hidden
					// while a detail popup is open and shown again afterwards.
					for (int num10 = 0; num10 < adventureDetailList.Count; num10++)
					{
						if (adventureDetailList[num10].AdventureIdx == adventureInfoByIdx.Idx)
						{
							if (adventureDetailList[num10].State == 1)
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
					uilabel3.text = "/ " + num7.ToString();
					uilabel2.text = num8.ToString();
					// The flag stays true only if every listed material is owned in full. It
					// becomes the return value together with a selected partner.
					if (flag && num8 < num7)
					{
						flag = false;
					}
					if (num8 < num7)
					{
						uilabel3.color = Color.red;
						uilabel2.color = Color.red;
						this.m_IsLack = true;
						this.m_LackName = uilabel.text;
						this.m_LackTextureName = resAdventureItemInfoByResIdx.IconSpriteName;
						this.m_LackAdventureItemInfo = adventureItemInfoByIdx;
						uisprite4.gameObject.SetActive(true);
						this.LackMaterialList.Add(list4[m]);
						this.LackMaterialNeedCntList.Add(num7);
					}
					else
					{
						uilabel3.color = Color.white;
						uilabel2.color = Color.white;
						// Once any earlier material was short, a later sufficient one must not
						// clear the remembered lacking item. The last short material in list order
						// is the one kept.
						if (!this.m_IsLack)
						{
							this.m_LackName = string.Empty;
							this.m_LackTextureName = string.Empty;
							this.m_LackAdventureItemInfo = null;
						}
						uisprite4.gameObject.SetActive(false);
					}
					UIUserData userData = list4[m].UserData;
					userData.SetValue("data_adventure_item", cuserAdventureInventory);
					UIEventTrigger uieventTrigger = list4[m].EventTriggerList[0];
					// The handlers are cleared before they are re-added, because this method runs
					// again after every selection, purchase and inventory refresh. Without the
					// clear, each click would fire stacked handlers.
					uieventTrigger.onClick.Clear();
					EventDelegate eventDelegate = new EventDelegate(this, "ButtonTweenScale");
					EventDelegate.Parameter parameter = new EventDelegate.Parameter();
					parameter.obj = list4[m].transform;
					parameter.expectedType = typeof(Transform);
					eventDelegate.parameters[0] = parameter;
					uieventTrigger.onClick.Add(eventDelegate);
					// A lacking material opens the purchase flow. An owned one opens the item
					// detail popup for its inventory entry.
					if (uisprite4.gameObject.activeSelf)
					{
						EventDelegate item = new EventDelegate(this, "OnClickLackMaterial");
						uieventTrigger.onClick.Add(item);
					}
					else
					{
						EventDelegate eventDelegate2 = new EventDelegate(this, "OnClickAdventureItem");
						EventDelegate.Parameter parameter2 = ViewController.setParamater(list4[m].UserData, typeof(UIUserData));
						eventDelegate2.parameters[0] = parameter2;
						uieventTrigger.onClick.Add(eventDelegate2);
					}
				}
			}
			if (this.m_Data_Char_SelectedCompose != null && flag)
			{
				result = true;
			}
			else
			{
				result = false;
			}
			return result;
		}

		public void OnClickLackMaterial()
		{
			List<int> list = new List<int>();
			// Both character indexes are sent so the server can report the materials needed for
			// this pair. A partner index of 0 means no partner is chosen, and that index is left
			// out.
			if (this.m_Data_Char_ComposeTgt.m_CharIdx != 0)
			{
				list.Add(this.m_Data_Char_ComposeTgt.m_CharIdx);
			}
			if (this.m_SelectComposeCharIdx != 0)
			{
				list.Add(this.m_SelectComposeCharIdx);
			}
			if (list.Count > 0)
			{
				// Input and the back key stay blocked until the response arrives, so the request
				// cannot be sent twice. Every response path turns them back on.
				UICamera.ignoreAllEvents = true;
				base.AllowBackKey = false;
				WebRequest.SearchNeedSynthItem(list, 101, new UnityEngine.Events.UnityAction<WebResponse.ResponseData>(this.ResponseSearchNeedSynthItem));
			}
		}

		private void ResponseSearchNeedSynthItem(WebResponse.ResponseData response)
		{
			UICamera.ignoreAllEvents = false;
			base.AllowBackKey = true;
			if (response.Success)
			{
				WebResponseSearchNeedSynthItem webResponseSearchNeedSynthItem = WebResponseSearchNeedSynthItem.Create(response);
				List<int> list = new List<int>();
				if (this.m_Data_Char_ComposeTgt.m_CharIdx != 0)
				{
					list.Add(this.m_Data_Char_ComposeTgt.m_CharIdx);
				}
				if (this.m_SelectComposeCharIdx != 0)
				{
					list.Add(this.m_SelectComposeCharIdx);
				}
				UIPopupLackMaterialPurchase uipopupLackMaterialPurchase = SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(Global.AssetBundlePathes.Ui_Prefab_Popup, "UI_LackMaterialPurchase_Popup", SingletonGO<CamMGR>.Instance.GetDepth100(), null, new ViewController.OnIntentCallBack(this.CheckReturnLackMaterialPopupCallBack), null, false) as UIPopupLackMaterialPurchase;
				uipopupLackMaterialPurchase.Init(this.LackMaterialList, webResponseSearchNeedSynthItem.AdvNeedItem, list);
			}
			else
			{
				UICamera.ignoreAllEvents = true;
				base.AllowBackKey = false;
				WebRequest.InventoryList(new UnityEngine.Events.UnityAction<WebResponse.ResponseData>(this.ResponseInventoryList));
			}
		}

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

		public void OnClickAdventureItem(UIUserData UserData)
		{
			for (int i = 0; i < this.FXLineList.Count; i++)
			{
				this.FXLineList[i].SetActive(false);
			}
			UIUserData uiuserData = UserData;
			CUserAdventureInventory itemData = new CUserAdventureInventory();
			if (uiuserData != null)
			{
				itemData = (uiuserData.GetValue("data_adventure_item") as CUserAdventureInventory);
			}
			Dictionary<string, object> dictionary = new Dictionary<string, object>();
			dictionary.Add("parent", this);
			dictionary.Add("data_adventureItem", itemData);
			SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(Global.AssetBundlePathes.Ui_Prefab_Lobby, "panel(lobby_ui_adventureItem_detail_info_popup)", base.transform, dictionary, new ViewController.OnIntentCallBack(this.CheckReturnCallBack), null, false);
		}

		/// <summary>
		/// Deselecting the partner restores the price, the target info and the target-only
		/// materials, in the same order CreateContents uses.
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
		/// The checks run in a fixed order: missing materials first, then gold, then whether a
		/// partner is chosen. A merge request is only sent when all three pass.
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
					Dictionary<string, object> dictionary = new Dictionary<string, object>();
					dictionary.Add("category", "gold");
					SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(Global.AssetBundlePathes.Ui_Prefab_Lobby, "panel(lobby_ui_shop_menu_Gold)", GameCommon.m_UiCenter, dictionary, null, null, false);
				};
				UI_CommonPopup.DelCancel delCancel = delegate
				{
				};
				string text = string.Empty;
				text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 56);
				SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut(string.Empty, text, delOk, delCancel, null, null, null, string.Empty, string.Empty);
				// The lobby top menu is pushed below this popup again so the gold prompt and this
				// popup keep their stacking.
				LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(base.RootView.GetComponent<UIPanel>().depth - 2);
			}
			else if (this.m_SelectComposeUserCharIdx != 0)
			{
				List<int> list = new List<int>();
				list.Add(this.m_Data_Char_ComposeTgt.m_UserCharIdx);
				list.Add(this.m_SelectComposeUserCharIdx);
				if (list.Count > 1)
				{
					WebRequest.UserCharacterCompose(list, new UnityEngine.Events.UnityAction<WebResponse.ResponseData>(this.ResponseUserCharacterCompose));
				}
			}
		}

		/// <summary>
		/// The collider is turned on for the coin animation and stays on until the merge response
		/// succeeds. The request is sent one second after the gold animation starts.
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
		/// The popup closes only when the server reports at least one created character. That close
		/// carries the result out through DestroyContents.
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
					Data_Character data_Character = new Data_Character();
					data_Character.m_UserCharIdx = created[0].UserCharIdx;
					data_Character.m_CharIdx = created[0].CharIdx;
					data_Character.m_Used = created[0].Used;
					data_Character.m_Level = created[0].Level;
					data_Character.m_Exp = created[0].Exp;
					data_Character.m_Adventure = created[0].Adventure;
					this.m_Data_Char_ComposeResult = data_Character;
					this.m_IsCheckCompose = true;
					this.OnCharacterComposePopupCloseClick();
				}
			}
		}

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
						string text = SingletonGO<TableMGR>.Instance.ResCostumeData.FindCharIconStrFromResCostumeIdxnGrade(costumeDataInfo.CostumeResIdx, (Global.GradeIdx)costumeDataInfo.EquipGrade, costumeDataInfo.EquipType, (Global.GradeIdx)charCardInfoByIdx.Grade);
						this.m_SelectCompose.icon.mainTexture = ComUtils.AssetBundles.GetCharacterIcon(text);
					}
				}
				bool flag = this.SetComposeMaterial();
			}
		}

		private void SetCharacterComposeSortList()
		{
			this.SetCharacterComposeList(this.m_Data_Char_ComposeTgt.m_UserCharIdx);
		}

		/// <summary>
		/// The inventory slots are copied first, so the loop works on a snapshot even if the
		/// account inventory changes while it runs.
		/// </summary>
		private void InitDataCharList()
		{
			List<UserCharCard> list = new List<UserCharCard>(SingletonGO<UserAccount>.Instance.m_OwnCharacterInventory.Slot);
			this.m_Data_CharList = new List<Data_Character>();
			if (list.Count > 0)
			{
				for (int i = 0; i < list.Count; i++)
				{
					int userCharIdx = list[i].UserCharIdx;
					int used = list[i].Used;
					int level = list[i].Level;
					int charIdx = list[i].CharIdx;
					int exp = list[i].Exp;
					int adventure = list[i].Adventure;
					CCharCardInfo charCardInfoByIdx = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(charIdx, true);
					CCharGrowupInfo charGrowupInfoByGrade = SingletonGO<TableMGR>.Instance.GetCharGrowupInfoByGrade(charCardInfoByIdx.Grade);
					// A character qualifies as a merge candidate only at or above its grade's max
					// level, while not on an adventure, and while its used flag is not 1.
					if (charCardInfoByIdx != null && charGrowupInfoByGrade != null && level >= charGrowupInfoByGrade.MaxLevel && adventure == 0 && used != 1)
					{
						Data_Character data_Character = new Data_Character();
						data_Character.m_UserCharIdx = userCharIdx;
						data_Character.m_Used = used;
						data_Character.m_Level = level;
						data_Character.m_CharIdx = charIdx;
						data_Character.m_Exp = exp;
						data_Character.m_Adventure = adventure;
						data_Character.m_grade = charCardInfoByIdx.Grade;
						data_Character.isSelected = false;
						this.m_Data_CharList.Add(data_Character);
					}
				}
			}
		}

		/// <summary>
		/// The empty label shows when no candidate of the same grade qualifies. The scroll is still
		/// initialised with zero items so that old rows are cleared.
		/// </summary>
		private void SetCharacterComposeList(int selectUserCharIdx)
		{
			this.m_CharacterListEmptyLabel.gameObject.SetActive(false);
			int num = 0;
			for (int i = 0; i < this.m_Data_CharList.Count; i++)
			{
				num++;
			}
			if (num <= 0)
			{
				this.m_UIListScroll.Init(0, true);
				this.m_CharacterListEmptyLabel.gameObject.SetActive(true);
			}
			else
			{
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
							string text = SingletonGO<TableMGR>.Instance.ResCostumeData.FindCharIconStrFromResCostumeIdxnGrade(costumeDataInfo.CostumeResIdx, (Global.GradeIdx)costumeDataInfo.EquipGrade, costumeDataInfo.EquipType, (Global.GradeIdx)charCardInfoByIdx.Grade);
							go.iconTexture.mainTexture = ComUtils.AssetBundles.GetCharacterIcon(text);
						}
					}
					UIUserData uiuserData = go.uIUserData;
					uiuserData.SetValue("data_character", this.m_Data_CharList[seq]);
					EventDelegate eventDelegate = new EventDelegate(this, "OnCharacterListComposeObjClick");
					EventDelegate.Parameter parameter = ViewController.setParamater(go, typeof(UIItemDisplayInfo));
					eventDelegate.parameters[0] = parameter;
					go.uiEventTrigger.onClick.Clear();
					go.uiEventTrigger.onClick.Add(eventDelegate);
				};
				// The item initialiser is set only once, because the scroll keeps the first
				// delegate it was given. It reads m_Data_CharList through this instance each time
				// it runs, so later changes to the list still show up.
				if (this.m_UIListScroll.onInitializeItem == null)
				{
					this.m_UIListScroll.onInitializeItem = onInitializeItem;
				}
				this.m_UIListScroll.Init(num, true);
			}
		}

		public void OnCharacterTutorialClick()
		{
		}

		/// <summary>
		/// Clicking the current partner deselects it. Clicking a different row moves the highlight
		/// and makes that row the partner. With no partner yet, the clicked row simply becomes the
		/// partner.
		/// </summary>
		public void OnCharacterListComposeObjClick(UIItemDisplayInfo ItemDisplayInfo)
		{
			UIUserData uiuserData = ItemDisplayInfo.uIUserData;
			Data_Character data_Character = uiuserData.GetValue("data_character") as Data_Character;
			Data_Character selectedCompose = this.m_Data_Char_SelectedCompose;
			if (data_Character == null)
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
				this.ReplaceSelectedComposeChar(data_Character, ItemDisplayInfo);
			}
			else
			{
				// The previous partner's row is restored to normal before the branch is chosen, so
				// the highlight is never left on two rows at once.
				UISprite spriteSelect2 = this.m_Obj_Char_SelectedCompose.spriteSelect;
				UITexture iconTexture2 = this.m_Obj_Char_SelectedCompose.iconTexture;
				if (iconTexture2 != null)
				{
					iconTexture2.color = Color.white;
				}
				spriteSelect2.gameObject.SetActive(false);
				if (selectedCompose.m_UserCharIdx == data_Character.m_UserCharIdx)
				{
					this.m_Obj_Char_SelectedCompose = null;
					this.SetSelectCancel();
				}
				else
				{
					UISprite spriteSelect3 = ItemDisplayInfo.spriteSelect;
					UITexture iconTexture3 = ItemDisplayInfo.iconTexture;
					if (iconTexture3 != null)
					{
						iconTexture3.color = Color.gray;
					}
					spriteSelect3.gameObject.SetActive(true);
					this.ReplaceSelectedComposeChar(data_Character, ItemDisplayInfo);
				}
			}
		}

		/// <summary>
		/// The row object is stored along with the data so that the next selection can clear that
		/// row's highlight.
		/// </summary>
		private void ReplaceSelectedComposeChar(Data_Character data, UIItemDisplayInfo selectedObj)
		{
			this.m_Obj_Char_SelectedCompose = selectedObj;
			this.m_Data_Char_SelectedCompose = data;
			this.SetSelectComposeCharacter(this.m_Data_Char_SelectedCompose);
		}

		protected override void BackButton()
		{
			this.OnCharacterComposePopupCloseClick();
		}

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

		[System.Serializable]
		public struct ComposeBtn
		{
			public UISprite gold;
			public UISprite cash;
			public UILabel price;
			public UIButton button;
		}

		[System.Serializable]
		public struct ComposeMaterial
		{
			public UIGrid rootObj04;
			public List<UIItemDisplayListInfo> matList04;
		}
	}
}
