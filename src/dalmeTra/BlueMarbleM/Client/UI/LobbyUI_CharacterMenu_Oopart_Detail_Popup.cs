/*
 * Shows the details of one ooparts item in a popup and lets the user act on it: enchant, compose,
 * wear, unequip, open the shop, or buy it from the black shop or as a rental. CreateContents reads
 * one of several Intent keys and builds a private DataUI_Ooparts. SettOopartInfo then fills the
 * name, grade art, skill text, material slots and enhancement label, and a button-setup method
 * picks which buttons show. Start reads m_DataUI_Ooparts to style the type badge, so
 * CreateContents must fill that field before Start runs. Action handlers set one m_IsCheck flag
 * and close the popup, and DestroyContents turns that flag into the IntentReturn dictionary for
 * the caller.
 */
using System.Collections.Generic;
using UnityEngine;

namespace dalmeTra.BlueMarbleM.Client.UI
{
	public sealed class LobbyUI_CharacterMenu_Oopart_Detail_Popup : ViewController
	{
		/// <summary>
		/// One row of the rental-period chooser. SetPeriodDisplay fills each of the three rows with
		/// a duration text, a price and a currency icon. It sets UserData.m_Tag to the row's rental
		/// day count, which is the value OnClickPeriodType compares against.
		/// </summary>
		[System.Serializable]
		public class PeriodClass
		{
			public UILabel DescLabel;
			public UILabel PriceLabel;
			public UISprite PriceIconSprite;
			public UIUserData UserData;
		}

		public UILabel m_OopartsEnchanting;

		public UITexture m_OopartsIcon;

		public UISprite m_Grade;

		public UISprite m_Type;

		public UISprite m_SpriteBg;

		public UISprite m_SpriteLine;

		public UILabel m_OopartsName;

		public UILabel m_OopartsSkillInfoText;

		public UILabel m_OopartsDetailInfoText;

		public UILabel m_SelectEnchantLabel;

		public UILabel m_SelectConfirmLabel;

		public UILabel m_SelectRentalLabel;

		public UIEventTrigger m_SelectEnchantButton;

		public UIEventTrigger m_SelectComposeButton;

		public UIEventTrigger m_SelectMaxButton;

		public UIEventTrigger m_SelectChangeButton;

		public UIEventTrigger m_SelectConfirmButton;

		public UIEventTrigger m_SelectPurchaseButton;

		public UILabel m_SynthTitle;

		public UIItemDisplayInfo m_SynthItem1;

		public UIItemDisplayInfo m_SynthItem2;

		public BoxCollider m_ButtonCol;

		public UISprite m_ButtonSprite;

		public UILabel m_ButtonLabel;

		public UISprite m_TypeSprite;

		public UILabel m_TypeLabel;

		public UILabel m_TypeWearRequirement;

		public UILabel m_PurChaseLabel;

		public UILabel m_UseItemLabel;

		public UISprite m_UseItemSprite;

		public UILabel m_EventPeriodLabel;

		public UILabel m_RentalLabel;

		public GameObject m_OverPeriodObj;

		public GameObject m_DetailInfoRootObj;

		public GameObject m_MaterialRootObj;

		public GameObject m_PeriodRootObj;

		/// <summary>
		/// SetPeriodDisplay indexes entries 0 to 2 directly, so the inspector must supply at least
		/// three entries with every reference assigned.
		/// </summary>
		public PeriodClass[] PeriodArray = new PeriodClass[3];

		/// <summary>
		/// Selection marker that OnClickPeriodType moves under the chosen period row.
		/// </summary>
		public Transform SelectTransform;

		/// <summary>
		/// The popup's own copy of the item data. It stays null until CreateContents finds a known
		/// Intent key. The action handlers check it for null, but Start and SettOopartInfo read it
		/// without a check.
		/// </summary>
		private DataUI_Ooparts m_DataUI_Ooparts;

		/// <summary>
		/// The next five flags are set by button handlers just before the popup closes.
		/// DestroyContents tests them in the order change, enchant, compose, unuse, shop, so only
		/// the first one that is true gets reported.
		/// </summary>
		private bool m_IsCheckOopartsChange;

		private bool m_IsCheckOopartsEnchant;

		private bool m_IsCheckOopartsCompose;

		private bool m_IsCheckOopartsUnuse;

		private bool m_IsCheckOopartsShop;

		/// <summary>
		/// The next three are filled by CheckReturnCallBack when the item-detail popup asks to go
		/// straight to an adventure stage. When m_IsAdventureDirect is set, it takes precedence
		/// over every other flag in DestroyContents.
		/// </summary>
		private int m_AdventureIdx;

		private int m_AdventureType;

		private bool m_IsAdventureDirect;

		/// <summary>
		/// Set by SettOopartInfo once the level reaches the grade's MaxEnhance, and never cleared
		/// in this class. While set, the enchant handler shows a toast instead of closing.
		/// </summary>
		private bool m_IsMaxLevel;

		/// <summary>
		/// SettOopartInfo caches four values for each material: its table index, the owned count,
		/// the inventory index, and whether its drop adventure has State 1. The counts stay 0 when
		/// the item isn't in the inventory. OnClickItemInfo reads these values back.
		/// </summary>
		private int m_Synth1Idx;

		private int m_Synth1Count;

		private int m_Synth1InvenIdx;

		private bool m_Synth1GetPossible;

		private int m_Synth2Idx;

		private int m_Synth2Count;

		private int m_Synth2InvenIdx;

		private bool m_Synth2GetPossible;

		/// <summary>
		/// Taken from the "topmenudepth" Intent entry, or 0 when that entry is absent. Start and
		/// OnResume both reapply it to the top menu.
		/// </summary>
		private int m_TopmenuDepth;

		/// <summary>
		/// Both are set only on the black-shop Intent path. A non-null BlackProduct switches
		/// purchasing, item-info intents and the return callback over to the black-shop handling.
		/// </summary>
		private LobbyUI_ShopMenu_GameItem ShopGameItem;

		private BlackShopProduct BlackProduct;

		/// <summary>
		/// True for the SimpleOopartInfo and data_PeriodProduct paths. It turns on the panel's
		/// sorting order, hides owned-material counts, and makes item info open with shop-style
		/// data.
		/// </summary>
		private bool m_IsReplay;

		/// <summary>
		/// The rental product used by SetPeriodDisplay, OnClickPeriodType and the rental purchase.
		/// The parameter of SettOopartInfo has the same name and hides this field inside that
		/// method.
		/// </summary>
		private WebResponseShopList.RentalProducts OopartInfo;

		/// <summary>
		/// The current rental selection, which is sent to Setdisplay and ShopBuyRental.
		/// SetPeriodDisplay sets it to row 0, and OnClickPeriodType changes it when the user picks
		/// another row.
		/// </summary>
		private int m_PeriodUseItemIdx;

		private int m_PeriodUseItemCnt;

		private int m_PeriodItemIdx;

		private int m_PeriodItemType;

		/// <summary>
		/// Item types 1 to 5 each get their own badge color, label and requirement text. Only type
		/// 2 shows the m_Type object; any other value leaves the badge as laid out in the prefab.
		/// </summary>
		private void Start()
		{
			LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(m_TopmenuDepth);
			switch (m_DataUI_Ooparts.m_Type)
			{
			case 2:
			{
				// This is the same test OnOopartsWearClick uses, so the color tells the user in
				// advance whether wearing will succeed. For example, with a matching ResIdx,
				// EquipGrade 3 and card Grade 4 pass and get the first color, while card Grade 2
				// gets the second.
				CCharCardInfo charCardInfoByIdx2 = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(SingletonGO<UserAccount>.Instance.UserInfo.CurDeck.UserChar.CharIdx, true);
				CCharOopartsInfo oopartsInfoByIdx = SingletonGO<TableMGR>.Instance.GetOopartsInfoByIdx(m_DataUI_Ooparts.m_OpartIdx, true);
				CCharInfo charInfoByResIdx = SingletonGO<TableMGR>.Instance.GetCharInfoByResIdx(oopartsInfoByIdx.EquipChar);
				if (oopartsInfoByIdx.EquipChar == charCardInfoByIdx2.ResIdx && oopartsInfoByIdx.EquipGrade <= charCardInfoByIdx2.Grade)
				{
					m_TypeWearRequirement.color = new Color32(146, byte.MaxValue, 0, byte.MaxValue);
				}
				else
				{
					m_TypeWearRequirement.color = new Color32(byte.MaxValue, 98, 98, byte.MaxValue);
				}
				// The requirement text is string 996 with the required grade name and the equip
				// character's name filled in.
				SetTypeDisplay(typeActive: true, new Color32(byte.MaxValue, 0, 102, byte.MaxValue), SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 992), new Color32(189, 0, 76, byte.MaxValue), string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 996), SingletonGO<TableMGR>.Instance.OopartsGradeString(oopartsInfoByIdx.EquipGrade), SingletonGO<StrMGR>.Instance.GetString(charInfoByResIdx.CharNameStrIdx)));
				break;
			}
			// Types 1 and 5 share requirement string 990 filled with string 995. Types 3 and 4
			// share string 991, which has no arguments.
			case 1:
				SetTypeDisplay(typeActive: false, new Color32(170, 170, 170, byte.MaxValue), SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 993), new Color32(149, 149, 149, byte.MaxValue), string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 990), SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 995)));
				break;
			case 3:
				SetTypeDisplay(typeActive: false, new Color32(12, 147, 232, byte.MaxValue), SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 994), new Color32(11, 129, 204, byte.MaxValue), string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 991)));
				break;
			case 4:
				SetTypeDisplay(typeActive: false, new Color32(byte.MaxValue, 206, 0, byte.MaxValue), SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 273), new Color32(163, 64, 0, byte.MaxValue), string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 991)));
				break;
			case 5:
				SetTypeDisplay(typeActive: false, new Color32(byte.MaxValue, 192, 0, byte.MaxValue), SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 191), new Color32(236, 133, 76, byte.MaxValue), string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 990), SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 995)));
				break;
			}
		}

		/// <summary>
		/// Applies the badge in one place. typeActive toggles only the m_Type object, while the
		/// sprite color, label text, label outline color and requirement text are always
		/// overwritten.
		/// </summary>
		private void SetTypeDisplay(bool typeActive, Color32 typeColor, string typeString, Color32 effectColor, string wearRequirement)
		{
			m_Type.gameObject.SetActive(typeActive);
			m_TypeSprite.color = typeColor;
			m_TypeLabel.text = typeString;
			m_TypeLabel.effectColor = effectColor;
			m_TypeWearRequirement.text = wearRequirement;
		}

		/// <summary>
		/// Every exit path in this class ends here. Handlers set their flag before calling this, so
		/// the flag is already in place when DestroyContents builds IntentReturn.
		/// </summary>
		public void OnOopartsDetailInfoPopupCloseClick()
		{
			SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this, true);
		}

		/// <summary>
		/// The adventure-direct branch wins over everything else. Otherwise the dictionary always
		/// holds the "ooparts_detail_info_popup" marker plus at most one action pair; with no flag
		/// set, only the marker is returned.
		/// </summary>
		public override void DestroyContents()
		{
			Dictionary<string, object> intentReturn = new Dictionary<string, object>();
			if (m_IsAdventureDirect)
			{
				intentReturn.Add("ooparts_compose_popup", true);
				intentReturn.Add("return_adventure_Go_StageIdx", m_AdventureIdx);
				intentReturn.Add("return_adventure_Go_StageType", m_AdventureType);
				intentReturn.Add("return_adventure_direct_oopartsCompose", true);
				// Clearing the flag means a later call falls through to the normal branch.
				m_IsAdventureDirect = false;
			}
			else
			{
				intentReturn.Add("ooparts_detail_info_popup", true);
				if (m_IsCheckOopartsChange)
				{
					intentReturn.Add("return_ooparts_change", true);
					intentReturn.Add("data_ui_ooparts_change", m_DataUI_Ooparts);
				}
				else if (m_IsCheckOopartsEnchant)
				{
					intentReturn.Add("return_ooparts_enchant", true);
					intentReturn.Add("data_ui_ooparts_enchant", m_DataUI_Ooparts);
				}
				else if (m_IsCheckOopartsCompose)
				{
					intentReturn.Add("return_ooparts_compose", true);
					intentReturn.Add("data_ui_ooparts_compose", m_DataUI_Ooparts);
				}
				else if (m_IsCheckOopartsUnuse)
				{
					intentReturn.Add("return_ooparts_unuse", true);
				}
				else if (m_IsCheckOopartsShop)
				{
					intentReturn.Add("go_shop_Oopartsmenu", true);
				}
			}
			IntentReturn = intentReturn;
		}

		/// <summary>
		/// The unequip confirmation and the currency-shortage popup lower the top menu depth to
		/// this panel's depth minus 2, so it is restored here.
		/// </summary>
		public override void OnResume()
		{
			LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(m_TopmenuDepth);
		}

		/// <summary>
		/// The four content keys are mutually exclusive through else-if. The black-shop key is
		/// checked separately afterwards and, if present, replaces any m_DataUI_Ooparts built
		/// before it. Intent is cleared at the end so it isn't processed again.
		/// </summary>
		public override void CreateContents()
		{
			if (Intent != null)
			{
				// A default label that OnClickConfirm or the type 3/4 branch of
				// SetOopartsDetailInfo may overwrite.
				m_SelectConfirmLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 20);
				if (Intent.ContainsKey("data_ui_ooparts"))
				{
					DataUI_Ooparts dataUI_Ooparts = (DataUI_Ooparts)Intent["data_ui_ooparts"];
					if (dataUI_Ooparts != null)
					{
						// Copies field by field into a new object, so the caller's object isn't
						// changed by this popup. This copy is the one returned in IntentReturn.
						m_DataUI_Ooparts = new DataUI_Ooparts();
						m_DataUI_Ooparts.m_SlotIdx = dataUI_Ooparts.m_SlotIdx;
						m_DataUI_Ooparts.m_UserOpartIdx = dataUI_Ooparts.m_UserOpartIdx;
						m_DataUI_Ooparts.m_OpartIdx = dataUI_Ooparts.m_OpartIdx;
						m_DataUI_Ooparts.m_Used = dataUI_Ooparts.m_Used;
						m_DataUI_Ooparts.m_Level = dataUI_Ooparts.m_Level;
						m_DataUI_Ooparts.m_MinLevelupRate = dataUI_Ooparts.m_MinLevelupRate;
						m_DataUI_Ooparts.m_Type = dataUI_Ooparts.m_Type;
						m_DataUI_Ooparts.m_LimitPeriod = dataUI_Ooparts.m_LimitPeriod;
						m_DataUI_Ooparts.m_UsageLimitTime = dataUI_Ooparts.m_UsageLimitTime;
						// ResetOopartInfo hides the action buttons first, and SetOopartsDetailInfo
						// then enables only the ones that apply.
						ResetOopartInfo();
						SetOopartsDetailInfo();
					}
				}
				else if (Intent.ContainsKey("OopartInfo"))
				{
					// For a table entry with no owned instance, the level is set to the grade's
					// MaxEnhance, so the item shows as fully enhanced. The only button left leads
					// to the shop.
					CCharOopartsInfo cCharOopartsInfo = Intent["OopartInfo"] as CCharOopartsInfo;
					CCharOopartsGrowupInfo charOopartsGrowupInfoByGrade = SingletonGO<TableMGR>.Instance.GetCharOopartsGrowupInfoByGrade(cCharOopartsInfo.grade);
					m_DataUI_Ooparts = new DataUI_Ooparts();
					m_DataUI_Ooparts.m_Type = cCharOopartsInfo.Type;
					m_DataUI_Ooparts.m_OpartIdx = cCharOopartsInfo.Idx;
					m_DataUI_Ooparts.m_Level = charOopartsGrowupInfoByGrade.MaxEnhance;
					SettOopartInfo(charOopartsGrowupInfoByGrade.MaxEnhance, cCharOopartsInfo.Idx, cCharOopartsInfo);
					SetOopartButton();
				}
				else if (Intent.ContainsKey("SimpleOopartInfo"))
				{
					// Replay view. The level comes from "SimpleOopartlevel", which must be a boxed
					// int, and only a confirm button that closes the popup is shown.
					m_IsReplay = true;
					GetComponent<UIPanel>().useSortingOrder = m_IsReplay;
					CCharOopartsInfo cCharOopartsInfo2 = Intent["SimpleOopartInfo"] as CCharOopartsInfo;
					m_DataUI_Ooparts = new DataUI_Ooparts();
					m_DataUI_Ooparts.m_Type = cCharOopartsInfo2.Type;
					m_DataUI_Ooparts.m_OpartIdx = cCharOopartsInfo2.Idx;
					m_DataUI_Ooparts.m_Level = (int)Intent["SimpleOopartlevel"];
					SettOopartInfo(m_DataUI_Ooparts.m_Level, cCharOopartsInfo2.Idx, cCharOopartsInfo2);
					OnClickConfirm();
				}
				else if (Intent.ContainsKey("data_PeriodProduct"))
				{
					m_IsReplay = true;
					GetComponent<UIPanel>().useSortingOrder = m_IsReplay;
					// Rental product. The item data is looked up by ItemIdx and shown at
					// MaxEnhance, and the detail area is swapped for the period chooser.
					OopartInfo = Intent["data_PeriodProduct"] as WebResponseShopList.RentalProducts;
					CCharOopartsInfo oopartsInfoByIdx = SingletonGO<TableMGR>.Instance.GetOopartsInfoByIdx(OopartInfo.ItemIdx, true);
					CCharOopartsGrowupInfo charOopartsGrowupInfoByGrade2 = SingletonGO<TableMGR>.Instance.GetCharOopartsGrowupInfoByGrade(oopartsInfoByIdx.grade);
					m_DataUI_Ooparts = new DataUI_Ooparts();
					m_DataUI_Ooparts.m_Type = oopartsInfoByIdx.Type;
					m_DataUI_Ooparts.m_OpartIdx = oopartsInfoByIdx.Idx;
					m_DataUI_Ooparts.m_Level = charOopartsGrowupInfoByGrade2.MaxEnhance;
					SettOopartInfo(m_DataUI_Ooparts.m_Level, oopartsInfoByIdx.Idx, oopartsInfoByIdx);
					SetPeriodDisplay();
				}
				// Read after the content branches. The value is applied later by Start and
				// OnResume.
				if (Intent.ContainsKey("topmenudepth"))
				{
					m_TopmenuDepth = (int)Intent["topmenudepth"];
				}
				// For the black shop, "data_Shop" must also be present and hold a
				// LobbyUI_ShopMenu_GameItem. The level is fixed at 0, which makes SettOopartInfo
				// leave the enchant label empty.
				if (Intent.ContainsKey("data_BlackProduct"))
				{
					ShopGameItem = (LobbyUI_ShopMenu_GameItem)Intent["data_Shop"];
					BlackProduct = (BlackShopProduct)Intent["data_BlackProduct"];
					m_DataUI_Ooparts = new DataUI_Ooparts();
					m_DataUI_Ooparts.m_OpartIdx = BlackProduct.ItemIdx;
					m_DataUI_Ooparts.m_Level = 0;
					CCharOopartsInfo oopartsInfoByIdx2 = SingletonGO<TableMGR>.Instance.GetOopartsInfoByIdx(BlackProduct.ItemIdx, true);
					m_DataUI_Ooparts.m_Type = oopartsInfoByIdx2.Type;
					ResetOopartInfo();
					SettOopartInfo(m_DataUI_Ooparts.m_Level, m_DataUI_Ooparts.m_OpartIdx);
					SetBlackShop();
				}
				Intent = null;
			}
			AllowBackKey = true;
		}

		/// <summary>
		/// Hides the rental label and the enchant, max, change and confirm buttons, and resets the
		/// enchant label text. It leaves the compose and purchase buttons as they are.
		/// </summary>
		private void ResetOopartInfo()
		{
			m_SelectRentalLabel.gameObject.SetActive(false);
			m_SelectEnchantButton.gameObject.SetActive(false);
			m_SelectMaxButton.gameObject.SetActive(false);
			m_SelectChangeButton.gameObject.SetActive(false);
			m_SelectConfirmButton.gameObject.SetActive(false);
			m_SelectEnchantLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 16);
		}

		/// <summary>
		/// Reuses the enchant button as a go-to-shop button. NGUI's EventDelegate binds the handler
		/// by method name, so renaming OnClickGoShop would silently break the button.
		/// </summary>
		private void SetOopartButton()
		{
			m_SelectRentalLabel.gameObject.SetActive(false);
			m_SelectComposeButton.gameObject.SetActive(false);
			m_SelectMaxButton.gameObject.SetActive(false);
			m_SelectChangeButton.gameObject.SetActive(false);
			m_SelectConfirmButton.gameObject.SetActive(false);
			m_SelectEnchantButton.gameObject.SetActive(true);
			m_SelectEnchantLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 440);
			EventDelegate eventDelegate = new EventDelegate(this, "OnClickGoShop");
			m_SelectEnchantButton.onClick.Clear();
			m_SelectEnchantButton.onClick.Add(eventDelegate);
		}

		/// <summary>
		/// The purchase label is string 135 filled with ItemCnt, then string 24. The code shows the
		/// gold icon for 100002 and the gem icon for 100001; any other currency keeps the prefab's
		/// sprite.
		/// </summary>
		private void SetBlackShop()
		{
			m_SelectEnchantButton.gameObject.SetActive(false);
			m_SelectComposeButton.gameObject.SetActive(false);
			m_SelectMaxButton.gameObject.SetActive(false);
			m_SelectChangeButton.gameObject.SetActive(false);
			m_SelectConfirmButton.gameObject.SetActive(false);
			m_SelectPurchaseButton.gameObject.SetActive(true);
			string arg = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 135), BlackProduct.ItemCnt);
			m_PurChaseLabel.text = $"{arg} {SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 24)}";
			if (BlackProduct.UseItemIdx == 100002)
			{
				m_UseItemSprite.spriteName = "icon_gold";
			}
			else if (BlackProduct.UseItemIdx == 100001)
			{
				m_UseItemSprite.spriteName = "icon_gem";
			}
			m_UseItemLabel.text = ComUtils.GetComma(BlackProduct.FinalItemCnt);
		}

		/// <summary>
		/// Despite its name this sets up the buttons; it doesn't handle a click. It leaves one
		/// confirm button, centered, that runs BackButton, which is bound by name.
		/// </summary>
		private void OnClickConfirm()
		{
			m_SelectRentalLabel.gameObject.SetActive(false);
			m_SelectComposeButton.gameObject.SetActive(false);
			m_SelectMaxButton.gameObject.SetActive(false);
			m_SelectChangeButton.gameObject.SetActive(false);
			m_SelectConfirmButton.gameObject.SetActive(true);
			m_SelectEnchantButton.gameObject.SetActive(false);
			// Setting x to 0 centers the button horizontally and keeps its layout y.
			m_SelectConfirmButton.transform.localPosition = new Vector3(0f, m_SelectConfirmButton.transform.localPosition.y, 0f);
			m_SelectConfirmLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 13);
			EventDelegate eventDelegate = new EventDelegate(this, "BackButton");
			m_SelectConfirmButton.onClick.Clear();
			m_SelectConfirmButton.onClick.Add(eventDelegate);
		}

		/// <summary>
		/// Hides the detail and material sections, shows the period chooser, and leaves only the
		/// purchase button active. The selection defaults to the first row, using RentalDay1,
		/// UseItemIdx1 and UseItemCnt1.
		/// </summary>
		private void SetPeriodDisplay()
		{
			m_SelectRentalLabel.gameObject.SetActive(false);
			m_DetailInfoRootObj.SetActive(false);
			m_MaterialRootObj.SetActive(false);
			m_PeriodRootObj.SetActive(true);
			m_SelectEnchantButton.gameObject.SetActive(false);
			m_SelectComposeButton.gameObject.SetActive(false);
			m_SelectMaxButton.gameObject.SetActive(false);
			m_SelectChangeButton.gameObject.SetActive(false);
			m_SelectConfirmButton.gameObject.SetActive(false);
			m_OverPeriodObj.SetActive(false);
			m_SelectPurchaseButton.gameObject.SetActive(true);
			m_PeriodItemIdx = OopartInfo.RentalIdx;
			m_PeriodUseItemIdx = OopartInfo.UseItemIdx1;
			m_PeriodUseItemCnt = OopartInfo.UseItemCnt1;
			m_PeriodItemType = OopartInfo.RentalDay1;
			m_RentalLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 191);
			PeriodArray[0].UserData.m_Tag = OopartInfo.RentalDay1;
			PeriodArray[0].DescLabel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 194), OopartInfo.RentalDay1);
			PeriodArray[0].PriceLabel.text = ComUtils.GetComma(OopartInfo.UseItemCnt1);
			PeriodArray[1].UserData.m_Tag = OopartInfo.RentalDay2;
			PeriodArray[1].DescLabel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 194), OopartInfo.RentalDay2);
			PeriodArray[1].PriceLabel.text = ComUtils.GetComma(OopartInfo.UseItemCnt2);
			PeriodArray[2].UserData.m_Tag = OopartInfo.RentalDay3;
			PeriodArray[2].DescLabel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 194), OopartInfo.RentalDay3);
			PeriodArray[2].PriceLabel.text = ComUtils.GetComma(OopartInfo.UseItemCnt3);
			// Every row's currency icon follows UseItemIdx1, whatever UseItemIdx2 and UseItemIdx3
			// hold.
			for (int i = 0; i < PeriodArray.Length; i++)
			{
				if (OopartInfo.UseItemIdx1 == 100002)
				{
					PeriodArray[i].PriceIconSprite.spriteName = "icon_gold";
				}
				else if (OopartInfo.UseItemIdx1 == 100001)
				{
					PeriodArray[i].PriceIconSprite.spriteName = "icon_gem";
				}
			}
			m_PurChaseLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 25);
			if (OopartInfo.UseItemIdx1 == 100002)
			{
				m_UseItemSprite.spriteName = "icon_gold";
			}
			else if (OopartInfo.UseItemIdx1 == 100001)
			{
				m_UseItemSprite.spriteName = "icon_gem";
			}
			// Copies row 0's already formatted price, so the shown price matches the default
			// selection.
			m_UseItemLabel.text = PeriodArray[0].PriceLabel.text;
		}

		/// <summary>
		/// type is compared with RentalDay1, RentalDay2 and RentalDay3 in that order, and the first
		/// match wins. For example, with days 7, 15 and 30, type 15 selects row 1 and shows
		/// UseItemCnt2. A value matching no row only refreshes m_PeriodItemIdx and the marker's
		/// position.
		/// </summary>
		public void OnClickPeriodType(int type)
		{
			m_PeriodItemIdx = OopartInfo.RentalIdx;
			if (type == OopartInfo.RentalDay1)
			{
				SelectTransform.SetParent(PeriodArray[0].UserData.transform);
				m_PeriodUseItemIdx = OopartInfo.UseItemIdx1;
				m_PeriodUseItemCnt = OopartInfo.UseItemCnt1;
				m_PeriodItemType = OopartInfo.RentalDay1;
				m_UseItemLabel.text = ComUtils.GetComma(OopartInfo.UseItemCnt1);
			}
			else if (type == OopartInfo.RentalDay2)
			{
				SelectTransform.SetParent(PeriodArray[1].UserData.transform);
				m_PeriodUseItemIdx = OopartInfo.UseItemIdx2;
				m_PeriodUseItemCnt = OopartInfo.UseItemCnt2;
				m_PeriodItemType = 2;
				m_UseItemLabel.text = ComUtils.GetComma(OopartInfo.UseItemCnt2);
			}
			else if (type == OopartInfo.RentalDay3)
			{
				SelectTransform.SetParent(PeriodArray[2].UserData.transform);
				m_PeriodUseItemIdx = OopartInfo.UseItemIdx3;
				m_PeriodUseItemCnt = OopartInfo.UseItemCnt3;
				m_PeriodItemType = 3;
				m_UseItemLabel.text = ComUtils.GetComma(OopartInfo.UseItemCnt3);
			}
			// SetParent keeps the world position by default, so after reparenting the local y is
			// zeroed to line the marker up with its new row. Its x is kept and z is set to 0.
			SelectTransform.transform.localPosition = new Vector3(SelectTransform.transform.localPosition.x, 0f, 0f);
		}

		/// <summary>
		/// The shop flag makes DestroyContents return "go_shop_Oopartsmenu".
		/// </summary>
		private void OnClickGoShop()
		{
			m_IsCheckOopartsShop = true;
			OnOopartsDetailInfoPopupCloseClick();
		}

		/// <summary>
		/// Used for owned items. Types 3 and 4 get a confirm button that only closes. Other types
		/// show the change button when the item isn't in the current deck and the confirm button
		/// when it is. Type 5 also gets the rental-time label. The method always finishes by
		/// calling SettOopartInfo.
		/// </summary>
		private void SetOopartsDetailInfo()
		{
			if (m_DataUI_Ooparts != null)
			{
				int userOpartIdx = m_DataUI_Ooparts.m_UserOpartIdx;
				int opartIdx = m_DataUI_Ooparts.m_OpartIdx;
				int level = m_DataUI_Ooparts.m_Level;
				int type = m_DataUI_Ooparts.m_Type;
				if (type == 3 || type == 4)
				{
					m_SelectComposeButton.gameObject.SetActive(false);
					m_SelectConfirmButton.gameObject.SetActive(true);
					m_SelectConfirmButton.transform.localPosition = new Vector3(0f, m_SelectConfirmButton.transform.localPosition.y, 0f);
					m_SelectConfirmLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 13);
					EventDelegate eventDelegate = new EventDelegate(this, "OnOopartsDetailInfoPopupCloseClick");
					m_SelectConfirmButton.onClick.Clear();
					m_SelectConfirmButton.onClick.Add(eventDelegate);
				}
				else
				{
					CUserDeck curDeck = SingletonGO<UserAccount>.Instance.UserInfo.CurDeck;
					Oopart[] userOparts = curDeck.UserOparts;
					// Items are matched by UserOpartIdx, the owned instance, not by the table
					// index.
					bool notInDeck = true;
					for (int i = 0; i < userOparts.Length; i++)
					{
						int userOpartIdx2 = userOparts[i].UserOpartIdx;
						if (userOpartIdx == userOpartIdx2)
						{
							notInDeck = false;
							break;
						}
					}
					if (notInDeck)
					{
						m_SelectChangeButton.gameObject.SetActive(true);
					}
					else
					{
						m_SelectConfirmButton.gameObject.SetActive(true);
					}
					if (m_DataUI_Ooparts.m_Type == 5)
					{
						m_SelectComposeButton.gameObject.SetActive(false);
						m_SelectRentalLabel.gameObject.SetActive(true);
						if (m_DataUI_Ooparts.m_UsageLimitTime > 0)
						{
							// Integer division turns seconds into whole days, so 90000 gives 1 and
							// selects the first color tag, while 3600 gives 0 and selects the
							// second.
							int days = m_DataUI_Ooparts.m_UsageLimitTime / 60 / 60 / 24;
							string usageLimitText = string.Empty;
							if (days > 0)
							{
								usageLimitText = $"[B0E926FF]{string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 205), ComUtils.GetFormatTimeEventLimit(m_DataUI_Ooparts.m_UsageLimitTime))}[-]";
							}
							else
							{
								usageLimitText = $"[EB2937FF]{string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 205), ComUtils.GetFormatTimeEventLimit(m_DataUI_Ooparts.m_UsageLimitTime))}[-]";
							}
							m_SelectRentalLabel.text = $"{SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 190)} {usageLimitText}";
						}
						else
						{
							// A zero or negative remaining time falls back to string 133 with no
							// countdown.
							m_SelectRentalLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 133);
						}
					}
				}
				SettOopartInfo(level, opartIdx);
			}
		}

		/// <summary>
		/// Looks up the table entry by opartIdx unless one is passed in. A null result leaves the
		/// view unchanged. The three grade sprite names are built from the lowercased grade name
		/// returned by CharacterGradeConverter.
		/// </summary>
		private void SettOopartInfo(int level, int opartIdx, CCharOopartsInfo OopartInfo = null)
		{
			CCharOopartsInfo cCharOopartsInfo = null;
			if (OopartInfo == null)
			{
				cCharOopartsInfo = SingletonGO<TableMGR>.Instance.GetOopartsInfoByIdx(opartIdx, true);
			}
			else
			{
				cCharOopartsInfo = OopartInfo;
			}
			if (cCharOopartsInfo != null)
			{
				m_OopartsName.text = "[659FFFFF]" + SingletonGO<StrMGR>.Instance.GetString(cCharOopartsInfo.NameStrIdx) + "[-]";
				m_OopartsDetailInfoText.text = SingletonGO<StrMGR>.Instance.GetString(cCharOopartsInfo.DescStrIdx);
				m_Grade.spriteName = "oopart_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(cCharOopartsInfo.grade).ToLower();
				m_SpriteBg.spriteName = "img_ooparts_back_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(cCharOopartsInfo.grade).ToLower();
				m_SpriteLine.spriteName = "img_ooparts_frame_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(cCharOopartsInfo.grade).ToLower();
				CCharOopartsGrowupInfo charOopartsGrowupInfoByGrade = SingletonGO<TableMGR>.Instance.GetCharOopartsGrowupInfoByGrade(cCharOopartsInfo.grade);
				if (charOopartsGrowupInfoByGrade != null)
				{
					// Type 4 shows the event period, type 5 the rental status, and any other type
					// except 3 sets up the enchant and max buttons.
					if (m_DataUI_Ooparts.m_Type == 4)
					{
						m_EventPeriodLabel.gameObject.SetActive(true);
						if (m_DataUI_Ooparts.m_LimitPeriod > 0)
						{
							m_EventPeriodLabel.text = ComUtils.GetFormatTimeEventLimit(m_DataUI_Ooparts.m_LimitPeriod);
						}
						else
						{
							m_EventPeriodLabel.text = $"[969696FF]{SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 133)}[-]";
						}
					}
					else if (m_DataUI_Ooparts.m_Type == 5)
					{
						m_RentalLabel.gameObject.SetActive(true);
						if (m_DataUI_Ooparts.m_UsageLimitTime > 0)
						{
							m_RentalLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 191);
						}
						else
						{
							m_RentalLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 195);
							// A rental with no time left gets string 195 and the expired overlay.
							m_OverPeriodObj.SetActive(true);
						}
					}
					else if (m_DataUI_Ooparts.m_Type != 3)
					{
						// At maximum enhancement, an item whose grade has reached the system grade
						// limit shows the max button instead of enchant; a lower grade keeps
						// enchant for composing. For example, with limit 5, a grade 5 item at
						// MaxEnhance shows max.
						if (charOopartsGrowupInfoByGrade.MaxEnhance <= level)
						{
							m_IsMaxLevel = true;
							if (SingletonGO<TableMGR>.Instance.SystemInfoData.GetOopartsGradeLimit.val <= cCharOopartsInfo.grade)
							{
								m_SelectEnchantButton.gameObject.SetActive(false);
								m_SelectMaxButton.gameObject.SetActive(true);
							}
							else
							{
								m_SelectEnchantButton.gameObject.SetActive(true);
							}
						}
						else
						{
							m_SelectEnchantButton.gameObject.SetActive(true);
						}
					}
					// Only the first skill entry is shown. The second argument is the number of
					// enhancement steps left, for example MaxEnhance 10 and level 7 give 3.
					CCharOopartsSkillInfo oopartsSkillInfoByIdx = SingletonGO<TableMGR>.Instance.GetOopartsSkillInfoByIdx(cCharOopartsInfo.Skill[0]);
					if (oopartsSkillInfoByIdx != null)
					{
						m_OopartsSkillInfoText.text = SingletonGO<StrMGR>.Instance.GetString(oopartsSkillInfoByIdx.ConditionStrIdx) + "\n" + ComUtils.GetOopartsSkillText(oopartsSkillInfoByIdx, charOopartsGrowupInfoByGrade.MaxEnhance - level);
					}
				}
				CCharOopartsResourceInfo oopartsResourceInfoByResIdx = SingletonGO<TableMGR>.Instance.GetOopartsResourceInfoByResIdx(cCharOopartsInfo.ResIdx);
				if (oopartsResourceInfoByResIdx != null)
				{
					m_OopartsIcon.mainTexture = ComUtils.AssetBundles.GetOpartsIcon<Texture>(oopartsResourceInfoByResIdx.IconSpriteName);
				}
				// Materials appear only when the item has a first synthesis item (-1 means none),
				// its grade is below the limit, and its type isn't 3, 4 or 5.
				if (cCharOopartsInfo.SynthItemOne_Idx != -1 && cCharOopartsInfo.grade < SingletonGO<TableMGR>.Instance.SystemInfoData.GetOopartsGradeLimit.val && m_DataUI_Ooparts.m_Type != 3 && m_DataUI_Ooparts.m_Type != 4 && m_DataUI_Ooparts.m_Type != 5)
				{
					m_Synth1Idx = cCharOopartsInfo.SynthItemOne_Idx;
					m_Synth2Idx = cCharOopartsInfo.SynthItemTwo_Idx;
					List<CUserAdventureInventory> slot = SingletonGO<UserAccount>.Instance.m_OwnAdventureInventory.Slot;
					// Takes the first inventory slot with a matching ItemIdx. When none matches,
					// the count and inventory index keep their earlier values, which start at 0.
					for (int i = 0; i < slot.Count; i++)
					{
						if (slot[i].ItemIdx == cCharOopartsInfo.SynthItemOne_Idx)
						{
							m_Synth1Count = slot[i].ItemCnt;
							m_Synth1InvenIdx = slot[i].InvenIdx;
							break;
						}
					}
					for (int j = 0; j < slot.Count; j++)
					{
						if (slot[j].ItemIdx == cCharOopartsInfo.SynthItemTwo_Idx)
						{
							m_Synth2Count = slot[j].ItemCnt;
							m_Synth2InvenIdx = slot[j].InvenIdx;
							break;
						}
					}
					m_SynthItem1.FXCollaboObj.SetActive(false);
					m_SynthItem2.FXCollaboObj.SetActive(false);
					// Finds the adventure where the material drops and lights the material's
					// effect when the user's record for that adventure has State 1. Only the first
					// matching record counts, and the GetPossible flag is only ever set to true
					// here, never back to false.
					int adventureIdxByItemIdx = SingletonGO<TableMGR>.Instance.AdventureHistoricRewardInfoData.FindDropAreaFromIndex(cCharOopartsInfo.SynthItemOne_Idx);
					CAdventureInfo adventureInfoByIdx = SingletonGO<TableMGR>.Instance.GetAdventureInfoByIdx(adventureIdxByItemIdx);
					List<AdventureDetail> adventureDetailList = SingletonGO<UserAccount>.Instance.m_AdventureDetailList;
					for (int k = 0; k < adventureDetailList.Count; k++)
					{
						if (adventureDetailList[k].AdventureIdx != adventureInfoByIdx.Idx)
						{
							continue;
						}
						if (adventureDetailList[k].State == 1)
						{
							m_Synth1GetPossible = true;
							m_SynthItem1.FXCollaboObj.SetActive(true);
							break;
						}
						m_SynthItem1.FXCollaboObj.SetActive(false);
						break;
					}
					adventureIdxByItemIdx = SingletonGO<TableMGR>.Instance.AdventureHistoricRewardInfoData.FindDropAreaFromIndex(cCharOopartsInfo.SynthItemTwo_Idx);
					adventureInfoByIdx = SingletonGO<TableMGR>.Instance.GetAdventureInfoByIdx(adventureIdxByItemIdx);
					for (int l = 0; l < adventureDetailList.Count; l++)
					{
						if (adventureDetailList[l].AdventureIdx != adventureInfoByIdx.Idx)
						{
							continue;
						}
						if (adventureDetailList[l].State == 1)
						{
							m_Synth2GetPossible = true;
							m_SynthItem2.FXCollaboObj.SetActive(true);
							break;
						}
						m_SynthItem2.FXCollaboObj.SetActive(false);
						break;
					}
					m_SynthTitle.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 592);
					// The title is raised 55 units when the materials are shown and sits at the
					// origin otherwise.
					m_SynthTitle.transform.localPosition = Vector3.up * 55f;
					SetSynthItemInfo(m_SynthItem1, cCharOopartsInfo.SynthItemOne_Idx);
					SetSynthItemInfo(m_SynthItem2, cCharOopartsInfo.SynthItemTwo_Idx);
					m_SynthItem1.Index = cCharOopartsInfo.SynthItemOne_Idx;
					m_SynthItem2.Index = cCharOopartsInfo.SynthItemTwo_Idx;
					if (m_IsReplay)
					{
						m_SynthItem1.levelLabel.gameObject.SetActive(false);
						m_SynthItem2.levelLabel.gameObject.SetActive(false);
					}
					else
					{
						m_SynthItem1.levelLabel.gameObject.SetActive(true);
						m_SynthItem2.levelLabel.gameObject.SetActive(true);
						string synth1CountText = m_Synth1Count.ToString();
						string synth2CountText = m_Synth2Count.ToString();
						// Each owned count is wrapped in the first color tag when it meets the
						// required count and in the second when it doesn't. For example, owning 3
						// of 5 gives "[FF0000FF]3[-] / 5".
						synth1CountText = ((m_Synth1Count >= cCharOopartsInfo.SynthItemOne_cnt) ? ("[00FF00FF]" + synth1CountText + "[-]") : ("[FF0000FF]" + synth1CountText + "[-]"));
						synth2CountText = ((m_Synth2Count >= cCharOopartsInfo.SynthItemTwo_cnt) ? ("[00FF00FF]" + synth2CountText + "[-]") : ("[FF0000FF]" + synth2CountText + "[-]"));
						m_SynthItem1.levelLabel.text = $"{synth1CountText} / {cCharOopartsInfo.SynthItemOne_cnt.ToString()}";
						m_SynthItem2.levelLabel.text = $"{synth2CountText} / {cCharOopartsInfo.SynthItemTwo_cnt.ToString()}";
					}
				}
				else
				{
					// With no material section, grade 1 gets string 594 and every other grade gets
					// string 593.
					if (cCharOopartsInfo.grade == 1)
					{
						m_SynthTitle.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 594);
					}
					else
					{
						m_SynthTitle.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 593);
					}
					m_SynthTitle.transform.localPosition = Vector3.zero;
					m_SynthItem1.gameObject.SetActive(false);
					m_SynthItem2.gameObject.SetActive(false);
				}
				// Level 0 or below shows no enhancement label and skips the color lookup.
				if (level <= 0)
				{
					m_OopartsEnchanting.text = string.Empty;
					return;
				}
				CCharOopartsGrowupInfo charOopartsGrowupInfoByGrade2 = SingletonGO<TableMGR>.Instance.GetCharOopartsGrowupInfoByGrade(cCharOopartsInfo.grade);
				// The label uses the grade's color at maximum enhancement and white otherwise, and
				// reads like "+7".
				m_OopartsEnchanting.color = ((charOopartsGrowupInfoByGrade2.MaxEnhance <= level) ? ComUtils.OopartsGradeColorConverter(cCharOopartsInfo.grade) : Color.white);
				m_OopartsEnchanting.text = "+" + level;
			}
		}

		/// <summary>
		/// Idx is matched against material 1 and then material 2; an unknown Idx sends a count of
		/// 0. The intent takes one of three shapes: black shop, replay (shop-style data plus
		/// "IsHistory"), or a normal inventory item with its reward flag. The material effects are
		/// turned off before the child popup opens.
		/// </summary>
		public void OnClickItemInfo(int Idx)
		{
			CUserAdventureInventory cUserAdventureInventory = new CUserAdventureInventory();
			cUserAdventureInventory.ItemIdx = Idx;
			bool getReward = false;
			if (m_Synth1Idx == Idx)
			{
				getReward = m_Synth1GetPossible;
				cUserAdventureInventory.ItemCnt = m_Synth1Count;
				cUserAdventureInventory.InvenIdx = m_Synth1InvenIdx;
			}
			else if (m_Synth2Idx == Idx)
			{
				getReward = m_Synth2GetPossible;
				cUserAdventureInventory.ItemCnt = m_Synth2Count;
				cUserAdventureInventory.InvenIdx = m_Synth2InvenIdx;
			}
			Dictionary<string, object> intent = new Dictionary<string, object>();
			intent.Add("parent", this);
			if (BlackProduct != null)
			{
				BlackShopProduct blackShopProduct = new BlackShopProduct();
				blackShopProduct.ItemIdx = cUserAdventureInventory.ItemIdx;
				blackShopProduct.ItemType = 201;
				blackShopProduct.ItemCnt = cUserAdventureInventory.ItemCnt;
				intent.Add("data_BlackProduct", blackShopProduct);
				intent.Add("data_Shop", ShopGameItem);
			}
			else if (m_IsReplay)
			{
				BlackShopProduct blackShopProduct2 = new BlackShopProduct();
				blackShopProduct2.ItemIdx = cUserAdventureInventory.ItemIdx;
				blackShopProduct2.ItemType = 201;
				blackShopProduct2.ItemCnt = cUserAdventureInventory.ItemCnt;
				intent.Add("data_BlackProduct", blackShopProduct2);
				intent.Add("data_Shop", ShopGameItem);
				intent.Add("IsHistory", m_IsReplay);
			}
			else
			{
				intent.Add("data_adventureItem", cUserAdventureInventory);
				intent.Add("GetReward", getReward);
			}
			m_SynthItem1.FXCollaboObj.SetActive(false);
			m_SynthItem2.FXCollaboObj.SetActive(false);
			// CheckReturnCallBack receives what the item-detail popup returns.
			ViewController viewController = SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(Global.AssetBundlePathes.Ui_Prefab_Lobby, "panel(lobby_ui_adventureItem_detail_info_popup)", GameCommon.m_UiCenter, intent, CheckReturnCallBack, null, false);
			if (m_IsReplay)
			{
				viewController.GetComponent<UIPanel>().useSortingOrder = m_IsReplay;
			}
		}

		/// <summary>
		/// If the child popup asks to go straight to an adventure, the stage index and type are
		/// stored and the popup closes with the adventure keys. Any other non-null return rebuilds
		/// the view, which turns the material effects back on. A null return leaves them off.
		/// </summary>
		private void CheckReturnCallBack(Dictionary<string, object> dic)
		{
			if (dic != null)
			{
				if (dic.ContainsKey("return_adventureItem_detail_popup"))
				{
					if (dic.ContainsKey("adventure_direct_detail_popup"))
					{
						// The return dictionary must hold a boxed bool and a boxed int under these
						// keys, or the casts throw.
						bool isDirect = (bool)dic["adventure_direct_detail_popup"];
						m_AdventureIdx = (int)dic["return_adventureItem_detail_popup"];
						CAdventureInfo adventureInfoByIdx = SingletonGO<TableMGR>.Instance.GetAdventureInfoByIdx(m_AdventureIdx);
						m_AdventureType = adventureInfoByIdx.AdventureType;
						if (isDirect)
						{
							m_IsAdventureDirect = true;
							OnOopartsDetailInfoPopupCloseClick();
						}
					}
				}
				else if (BlackProduct == null)
				{
					// After the rebuild, replay mode is switched back to its confirm-only buttons.
					SetOopartsDetailInfo();
					if (m_IsReplay)
					{
						OnClickConfirm();
					}
				}
				else
				{
					// In the black shop, the view is rebuilt the same way as in CreateContents,
					// with the purchase button.
					SettOopartInfo(m_DataUI_Ooparts.m_Level, m_DataUI_Ooparts.m_OpartIdx);
					SetBlackShop();
				}
			}
		}

		/// <summary>
		/// Uses Idx both as the item table index and as the resource index. The three grade sprites
		/// are named in the same way as the main item's grade art.
		/// </summary>
		private void SetSynthItemInfo(UIItemDisplayInfo SynthInfo, int Idx)
		{
			CAdventureItemInfo adventureItemInfoByIdx = SingletonGO<TableMGR>.Instance.GetAdventureItemInfoByIdx(Idx, true);
			CResAdventureItemInfo resAdventureItemInfoByResIdx = SingletonGO<TableMGR>.Instance.GetResAdventureItemInfoByResIdx(Idx);
			SynthInfo.iconTexture.mainTexture = ComUtils.AssetBundles.GetItemIcon<Texture>(resAdventureItemInfoByResIdx.IconSpriteName);
			SynthInfo.gradeSprite.spriteName = "oopart_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(adventureItemInfoByIdx.Grade).ToLower();
			SynthInfo.gradeSpriteBg.spriteName = "img_ooparts_back_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(adventureItemInfoByIdx.Grade).ToLower();
			SynthInfo.gradeSpriteLine.spriteName = "img_ooparts_frame_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(adventureItemInfoByIdx.Grade).ToLower();
		}

		/// <summary>
		/// The maximum-level toast takes priority over the null check on m_DataUI_Ooparts.
		/// </summary>
		public void OnClickOopartsEnchactButton()
		{
			if (m_IsMaxLevel)
			{
				SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 159), 0, Global.ToastType.toast_default, 1f);
			}
			else if (m_DataUI_Ooparts != null)
			{
				m_IsCheckOopartsEnchant = true;
				OnOopartsDetailInfoPopupCloseClick();
			}
		}

		/// <summary>
		/// The checks run in order: the grade limit is reached, the level is below MaxEnhance (for
		/// example level 9 of 10 gives toast 297), or the item is worn in any deck. The first
		/// failing check shows a toast and stops. Only when all pass is the compose flag set and
		/// the popup closed.
		/// </summary>
		public void OnClickOopartsInfoComposeButton()
		{
			if (m_DataUI_Ooparts != null)
			{
				int userOpartIdx = m_DataUI_Ooparts.m_UserOpartIdx;
				int opartIdx = m_DataUI_Ooparts.m_OpartIdx;
				int level = m_DataUI_Ooparts.m_Level;
				CCharOopartsInfo oopartsInfoByIdx = SingletonGO<TableMGR>.Instance.GetOopartsInfoByIdx(opartIdx, true);
				if (oopartsInfoByIdx != null && SingletonGO<TableMGR>.Instance.SystemInfoData.GetOopartsGradeLimit.val <= oopartsInfoByIdx.grade)
				{
					SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 289), 0, Global.ToastType.toast_default, 1f);
					return;
				}
				CCharOopartsGrowupInfo charOopartsGrowupInfoByGrade = SingletonGO<TableMGR>.Instance.GetCharOopartsGrowupInfoByGrade(oopartsInfoByIdx.grade);
				if (level < charOopartsGrowupInfoByGrade.MaxEnhance)
				{
					SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 297), 0, Global.ToastType.toast_default, 1f);
					return;
				}
				DeckInventory deckInventory = SingletonGO<UserAccount>.Instance.m_DeckInventory;
				List<CUserDeck> decks = deckInventory.Slot.ConvertAll((CUserSlotBaseForCard item) => (CUserDeck)item);
				bool notWorn = true;
				// Holds the DeckIdx of the first deck containing the item, which is shown in toast
				// 298.
				int wornDeckIdx = 0;
				for (int i = 0; i < decks.Count; i++)
				{
					Oopart[] userOparts = decks[i].UserOparts;
					for (int j = 0; j < userOparts.Length; j++)
					{
						if (userOparts[j].UserOpartIdx == userOpartIdx)
						{
							notWorn = false;
							break;
						}
					}
					if (!notWorn)
					{
						wornDeckIdx = decks[i].DeckIdx;
						break;
					}
				}
				if (!notWorn)
				{
					SingletonGO<ViewControllerMGR>.Instance.ShowToast(string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 298), wornDeckIdx), 0, Global.ToastType.toast_default, 1f);
					return;
				}
				m_IsCheckOopartsCompose = true;
				OnOopartsDetailInfoPopupCloseClick();
			}
		}

		/// <summary>
		/// Hides the material widgets while the confirmation popup is open; both the confirm and
		/// cancel callbacks show them again. Confirm sends the unequip request for the current deck
		/// and the item's slot. The top menu is lowered below this panel, and Start and OnResume
		/// set it back to m_TopmenuDepth.
		/// </summary>
		public void OnOopartsUnuseClick()
		{
			if (m_DataUI_Ooparts != null)
			{
				UI_CommonPopup.DelOk confirmCallBack = delegate
				{
					int userOpartIdx = m_DataUI_Ooparts.m_UserOpartIdx;
					int deckIdx = SingletonGO<UserAccount>.Instance.UserInfo.CurDeck.DeckIdx;
					int slotIdx = m_DataUI_Ooparts.m_SlotIdx;
					m_SynthItem1.gameObject.SetActive(true);
					m_SynthItem2.gameObject.SetActive(true);
					WebRequest.UserOpartsUnUse(userOpartIdx, deckIdx, slotIdx, ResponseUserOpartsUnUse);
				};
				UI_CommonPopup.DelCancel cancelCallBack = delegate
				{
					m_SynthItem1.gameObject.SetActive(true);
					m_SynthItem2.gameObject.SetActive(true);
				};
				m_SynthItem1.gameObject.SetActive(false);
				m_SynthItem2.gameObject.SetActive(false);
				SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 91), SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 394), confirmCallBack, cancelCallBack, null, null, null, string.Empty, string.Empty);
				LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(RootView.GetComponent<UIPanel>().depth - 2);
			}
		}

		/// <summary>
		/// On failure nothing changes and the popup stays open with no flag set.
		/// </summary>
		private void ResponseUserOpartsUnUse(WebResponse.ResponseData response)
		{
			if (response.Success)
			{
				m_IsCheckOopartsUnuse = true;
				OnOopartsDetailInfoPopupCloseClick();
			}
		}

		/// <summary>
		/// Does nothing if the current character card or its slot info is missing. A type 2 item
		/// must match the card's ResIdx and have an EquipGrade no higher than the card's grade;
		/// otherwise toast 1000 names the required grade and character.
		/// </summary>
		public void OnOopartsWearClick()
		{
			CUserDeck curDeck = SingletonGO<UserAccount>.Instance.UserInfo.CurDeck;
			UserCharCard userChar = curDeck.UserChar;
			int charIdx = userChar.CharIdx;
			CCharCardInfo charCardInfoByIdx = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(charIdx, true);
			if (charCardInfoByIdx != null)
			{
				CCharSlotInfo charSlotInfoByGrade = SingletonGO<TableMGR>.Instance.GetCharSlotInfoByGrade(charCardInfoByIdx.Grade);
				if (charSlotInfoByGrade != null)
				{
					if (m_DataUI_Ooparts.m_Type == 2)
					{
						CCharOopartsInfo oopartsInfoByIdx = SingletonGO<TableMGR>.Instance.GetOopartsInfoByIdx(m_DataUI_Ooparts.m_OpartIdx, true);
						CCharInfo charInfoByResIdx = SingletonGO<TableMGR>.Instance.GetCharInfoByResIdx(oopartsInfoByIdx.EquipChar);
						if (oopartsInfoByIdx.EquipChar == charCardInfoByIdx.ResIdx && oopartsInfoByIdx.EquipGrade <= charCardInfoByIdx.Grade)
						{
							WearOopart(charSlotInfoByGrade);
						}
						else
						{
							SingletonGO<ViewControllerMGR>.Instance.ShowToast(string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 1000), SingletonGO<TableMGR>.Instance.OopartsGradeString(oopartsInfoByIdx.EquipGrade), SingletonGO<StrMGR>.Instance.GetString(charInfoByResIdx.CharNameStrIdx)), 0, Global.ToastType.toast_default, 1f);
						}
					}
					else
					{
						WearOopart(charSlotInfoByGrade);
					}
				}
			}
		}

		/// <summary>
		/// Counts slot entries other than -1, for example {3, -1, -1} gives 1. With none open it
		/// shows toast 309; otherwise it sets the change flag, and the caller gets the item under
		/// "data_ui_ooparts_change".
		/// </summary>
		private void WearOopart(CCharSlotInfo charSlotInfo)
		{
			int[] oopartsSlot = charSlotInfo.OopartsSlot;
			int openSlotCount = 0;
			for (int i = 0; i < oopartsSlot.Length; i++)
			{
				if (oopartsSlot[i] != -1)
				{
					openSlotCount++;
				}
			}
			if (openSlotCount <= 0)
			{
				SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 309), 0, Global.ToastType.toast_default, 1f);
				return;
			}
			m_IsCheckOopartsChange = true;
			OnOopartsDetailInfoPopupCloseClick();
		}

		/// <summary>
		/// A null BlackProduct means the rental path, which uses OopartInfo and the current period
		/// selection. Both paths log the attempt before the balance check. They then block all UI
		/// input and the back key until the web response arrives.
		/// </summary>
		public void OnClickBlackOKBtninPopUp()
		{
			if (BlackProduct == null)
			{
				UnityHelper.MonoSingleton<AnalyticsManager>.Instance.PeriodItemBuyTry(OopartInfo);
				if (Setdisplay(m_PeriodUseItemIdx, m_PeriodUseItemCnt))
				{
					UICamera.ignoreAllEvents = true;
					AllowBackKey = false;
					// Read before the request so the toast can show string 580 when the inventory
					// was full beforehand and string 579 otherwise.
					bool isfull = SingletonGO<UserAccount>.Instance.OopartsInven.IsFull();
					WebRequest.ShopBuyRental(m_PeriodItemIdx, m_PeriodItemType, OopartInfo, delegate(WebResponse.ResponseData response)
					{
						if (response.Success)
						{
							SingletonGO<ViewControllerMGR>.Instance.ShowToast(isfull ? SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 580) : SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 579), 0, Global.ToastType.toast_default, 1f);
							LobbySceneController.Instance.m_LobbyUITopMenu.PerformanceSeed();
							BackButton();
						}
						// Input is restored whatever the result; on failure the popup stays open.
						UICamera.ignoreAllEvents = false;
						AllowBackKey = true;
					});
				}
			}
			else
			{
				UnityHelper.MonoSingleton<AnalyticsManager>.Instance.BlackMarketBuyTry(BlackProduct);
				if (Setdisplay(BlackProduct.UseItemIdx, BlackProduct.FinalItemCnt))
				{
					UICamera.ignoreAllEvents = true;
					AllowBackKey = false;
					WebRequest.ShopBlackBuy(BlackProduct, delegate(WebResponse.ResponseData response)
					{
						// The black-shop result goes to the shop item, and the popup closes
						// whatever the response was.
						ShopGameItem.ResponseBuyBlack(response, BlackProduct.UseItemIdx);
						BackButton();
					});
				}
			}
		}

		/// <summary>
		/// Returns true when the purchase may go ahead. Otherwise it opens a shortage popup whose
		/// confirm opens the gold shop panel with the matching "category" and closes this popup.
		/// For example, Goods 100002 with Gold 500 and a price of 800 gives false. The local Intent
		/// hides the inherited Intent property.
		/// </summary>
		private bool Setdisplay(int Goods, int FinalItemCnt)
		{
			string message = string.Empty;
			int balance = 0;
			Dictionary<string, object> Intent = new Dictionary<string, object>();
			if (Goods == 100001)
			{
				balance = SingletonGO<UserAccount>.Instance.UserInfo.Seed;
				message = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 57);
				Intent.Add("category", "gem");
			}
			else if (Goods == 100002)
			{
				balance = SingletonGO<UserAccount>.Instance.UserInfo.Gold;
				message = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 56);
				Intent.Add("category", "gold");
			}
			// Only gem and gold are checked against a balance. For any other currency balance stays 0,
			// so the shortage popup opens whenever the price is above 0, unless the currency is
			// 100004, which is always let through.
			if (balance < FinalItemCnt && Goods != 100004)
			{
				UI_CommonPopup.DelOk confirmCallBack = delegate
				{
					SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(Global.AssetBundlePathes.Ui_Prefab_Lobby, "panel(lobby_ui_shop_menu_Gold)", GameCommon.m_UiCenter, Intent, null, null, false);
					BackButton();
				};
				UI_CommonPopup.DelCancel cancelCallBack = delegate
				{
				};
				SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut(string.Empty, message, confirmCallBack, cancelCallBack, null, null, null, string.Empty, string.Empty);
				LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(RootView.GetComponent<UIPanel>().depth - 2);
				return false;
			}
			return true;
		}

		/// <summary>
		/// The back key and the confirm button both close through here without setting a flag, so
		/// DestroyContents returns only the popup marker.
		/// </summary>
		protected override void BackButton()
		{
			OnOopartsDetailInfoPopupCloseClick();
		}
	}
}
