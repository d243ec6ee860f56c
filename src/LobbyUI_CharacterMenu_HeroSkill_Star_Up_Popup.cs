/*
 * Runs a popup that compares a hero's current star level with the next one and requests the
 * star-up. CreateContents copies the hero data from the intent into m_DataUI_HeroSkill, then fills
 * the view in a fixed order: reset, star and skill info, then materials. The material step sets
 * m_IsCheckMaterial, and the upgrade button reads it before checking gold and asking for
 * confirmation. A successful server reply updates the shared hero data, redraws the view and opens
 * a result popup whose callback closes this one. DestroyContents then reports back through
 * IntentReturn whether a star-up happened and which hero changed.
 */
using DG.Tweening;
using static dalmeTra.BlueMarbleM.Client.Global;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public sealed class LobbyUI_CharacterMenu_HeroSkill_Star_Up_Popup : ViewController
{
    /// <summary>
    /// Widgets for one material row; entries in m_StarUpMaterialList are matched by position to the
    /// materials that SetHeroSkillStarUpMaterial collects.
    /// </summary>
    [Serializable]
	public class StarUpMaterial
	{
		public UILabel materialName;

		public UITexture materialIcon;

		public UILabel materialOwnValue;

		public UILabel materialNeedValue;

		public UISprite materialGradeBG;

		public UISprite materialGradeLine;
	}

	[Header("Current")]
	public UITexture m_CurrentHeroIcon;

	public UISprite m_CurrentHeroStar;

	public UILabel m_CurrentHeroInfo;

	/// <summary>
	/// Three skill slots, in this order: hero skill, basic skill, dice skill; slot 0 is the
	/// featured slot whose description is shown in m_CurrentHeroInfo.
	/// </summary>
	public UISprite[] m_CurrentSkillIconArray;

	public UILabel[] m_CurrentSkillLabelArray;

	[Header("Next")]
	public UITexture m_NextHeroIcon;

	public UISprite m_NextHeroStar;

	public UILabel m_NextHeroInfo;

	public UISprite[] m_NextSkillIconArray;

	public UILabel[] m_NextSkillLabelArray;

	[Space]
	public UISprite m_StarUpGold;

	public UISprite m_StarUpCash;

	public UILabel m_StarUpPrice;

	public UIGrid m_MaterialGrid;

	public GameObject m_Material01;

	public GameObject m_Material02;

	/// <summary>
	/// Needs at least as many entries as there are materials to show; the fill loop stops at the
	/// shorter of the two lists.
	/// </summary>
	public List<StarUpMaterial> m_StarUpMaterialList;

	/// <summary>
	/// Shared hero state: filled from the intent, refreshed from the server reply, and handed to
	/// the result popup.
	/// </summary>
	public DataUI_HeroSkill m_DataUI_HeroSkill = new DataUI_HeroSkill();

	/// <summary>
	/// Stays null until a star-up succeeds; DestroyContents only returns it when set.
	/// </summary>
	private CharHero HeroInfo;

	/// <summary>
	/// True while every shown material is owned in the needed amount; only
	/// SetHeroSkillStarUpMaterial clears it and only ResetHeroSkillStarUp sets it back.
	/// </summary>
	private bool m_IsCheckMaterial = true;

	/// <summary>
	/// Set once the server accepts a star-up, so the caller learns about the change even if the
	/// reply lists no updated hero.
	/// </summary>
	private bool m_IsCheckStarUp;

	/// <summary>
	/// Gold cost of the next star, compared against the user's gold on click; it keeps its last
	/// value when no next-star row is found.
	/// </summary>
	private int m_SkillupPrice;

	/// <summary>
	/// Descriptions in the same slot order as the icon arrays; index 0 is the text currently shown,
	/// and OnClickSkillIcon swaps entries to keep that true.
	/// </summary>
	private string[] m_CurrentSkillDescArray = new string[3];

	private string[] m_NextSkillDescArray = new string[3];

	private void Start()
	{
		// Keeps the lobby top menu two depth steps below this panel.
		LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(base.RootView.GetComponent<UIPanel>().depth - 2);
		m_CurrentSkillLabelArray[0].text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 167);
		m_CurrentSkillLabelArray[1].text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 165);
		m_CurrentSkillLabelArray[2].text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 166);
		// Next-star labels reuse the current-star labels, since the skill names are the same on
		// both sides.
		m_NextSkillLabelArray[0].text = m_CurrentSkillLabelArray[0].text;
		m_NextSkillLabelArray[1].text = m_CurrentSkillLabelArray[1].text;
		m_NextSkillLabelArray[2].text = m_CurrentSkillLabelArray[2].text;
	}

	public void OnHeroSkillStarUpPopupCloseClick()
	{
		SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this, true);
	}

	/// <summary>
	/// Result for the caller: "hero_skill_popup" is always present, "hero_skill" only after a
	/// successful star-up, and the updated hero only when one was received.
	/// </summary>
	public override void DestroyContents()
	{
		Dictionary<string, object> intentReturn = new Dictionary<string, object>();
		intentReturn.Add("hero_skill_popup", true);
		if (m_IsCheckStarUp)
		{
			intentReturn.Add("hero_skill", true);
		}
		if (HeroInfo != null)
		{
			intentReturn.Add("heroinfo_buildup", HeroInfo);
		}
		IntentReturn = intentReturn;
	}

	public override void OnResume()
	{
		// Depth is applied again on resume, because views shown over this popup change the top
		// menu depth.
		LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(base.RootView.GetComponent<UIPanel>().depth - 2);
	}

	public override void CreateContents()
	{
		// A popup opened with intent data copies it and draws the view. Without intent data, the
		// popup keeps its stored hero data and only checks the star limit again.
		if (base.Intent != null)
		{
			if (base.Intent.ContainsKey("data_ui_hero_skill_star_up"))
			{
				DataUI_HeroSkill dataUI_HeroSkill = (DataUI_HeroSkill)base.Intent["data_ui_hero_skill_star_up"];
				if (dataUI_HeroSkill != null)
				{
					m_DataUI_HeroSkill.m_SlotIdx = dataUI_HeroSkill.m_SlotIdx;
					m_DataUI_HeroSkill.m_UserHeroIdx = dataUI_HeroSkill.m_UserHeroIdx;
					m_DataUI_HeroSkill.m_ResIdx = dataUI_HeroSkill.m_ResIdx;
					m_DataUI_HeroSkill.m_Used = dataUI_HeroSkill.m_Used;
					m_DataUI_HeroSkill.m_HeroIdx = dataUI_HeroSkill.m_HeroIdx;
					m_DataUI_HeroSkill.m_PieceCnt = dataUI_HeroSkill.m_PieceCnt;
					CCharHeroInfo charHeroInfoByIdx = SingletonGO<TableMGR>.Instance.GetCharHeroInfoByIdx(m_DataUI_HeroSkill.m_HeroIdx);
					// A hero already at or above the grade limit gets a toast and the popup closes
					// without being drawn.
					if (charHeroInfoByIdx.Stars >= SingletonGO<TableMGR>.Instance.SystemInfoData.GetHeroGradeLimit.val)
					{
						SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 252));
						OnHeroSkillStarUpPopupCloseClick();
					}
					else
					{
						ResetHeroSkillStarUp();
						SetHeroSkillStarUpInfo();
						SetHeroSkillStarUpMaterial();
					}
				}
			}
			// The intent is cleared once read, so a later CreateContents call takes the no-intent
			// branch.
			base.Intent = null;
		}
		else
		{
			CCharHeroInfo charHeroInfoByIdx2 = SingletonGO<TableMGR>.Instance.GetCharHeroInfoByIdx(m_DataUI_HeroSkill.m_HeroIdx);
			if (charHeroInfoByIdx2.Stars >= SingletonGO<TableMGR>.Instance.SystemInfoData.GetHeroGradeLimit.val)
			{
				SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 252));
				OnHeroSkillStarUpPopupCloseClick();
			}
		}
		AllowBackKey = true;
	}

	private void ResetHeroSkillStarUp()
	{
		// Must run before SetHeroSkillStarUpMaterial, which can only turn the flag off; a flag
		// left off would block every later star-up.
		m_IsCheckMaterial = true;
		m_Material01.SetActive(false);
		m_Material02.SetActive(false);
		m_StarUpGold.gameObject.SetActive(true);
		m_StarUpCash.gameObject.SetActive(false);
		// Price shows 0 until the next-star row supplies the real cost.
		m_StarUpPrice.text = ComUtils.GetComma(0);
	}

	private void SetHeroSkillStarUpInfo()
	{
		if (m_DataUI_HeroSkill != null)
		{
			int heroIdx = m_DataUI_HeroSkill.m_HeroIdx;
			CCharHeroInfo charHeroInfoByIdx = SingletonGO<TableMGR>.Instance.GetCharHeroInfoByIdx(heroIdx);
			// Looks up the row for the same character resource at Stars + 1; for example a 3-star
			// hero yields the 4-star row used for the "next" column.
			CCharHeroInfo charHeroNextStarUpInfoByIdx = SingletonGO<TableMGR>.Instance.GetCharHeroNextStarUpInfoByIdx(charHeroInfoByIdx.charResIdx, charHeroInfoByIdx.Stars + 1);
			if (charHeroInfoByIdx != null)
			{
				// For a valid hero index the star sprites show Stars and Stars + 1; otherwise the
				// current side shows star 0 and the next side shows the table's Stars.
				if (heroIdx > -1)
				{
					m_CurrentHeroStar.spriteName = "img_heroskill_star_" + charHeroInfoByIdx.Stars;
					m_NextHeroStar.spriteName = "img_heroskill_star_" + (charHeroInfoByIdx.Stars + 1);
				}
				else
				{
					m_CurrentHeroStar.spriteName = "img_heroskill_star_0";
					m_NextHeroStar.spriteName = "img_heroskill_star_" + charHeroInfoByIdx.Stars;
				}
				CCharInfo charInfoByResIdx = SingletonGO<TableMGR>.Instance.GetCharInfoByResIdx(charHeroInfoByIdx.charResIdx);
				CResCharHeroInfo resCharHeroByIdx = SingletonGO<TableMGR>.Instance.GetResCharHeroByIdx(charHeroInfoByIdx.charResIdx);
				if (resCharHeroByIdx != null)
				{
					m_CurrentHeroIcon.mainTexture = ComUtils.AssetBundles.GetSkillIcon<Texture>("icon_skill_" + resCharHeroByIdx.ImagePrefab + "_n");
					m_NextHeroIcon.mainTexture = m_CurrentHeroIcon.mainTexture;
				}
				// The current side is described with level argument 10 and the next side with 0;
				// SetInfo uses this only in the basic-skill summon cost.
				SetInfo(heroIdx, charHeroInfoByIdx.charResIdx, 10, charHeroInfoByIdx, m_CurrentSkillDescArray);
				SetInfo(charHeroNextStarUpInfoByIdx.HeroIdx, charHeroNextStarUpInfoByIdx.charResIdx, 0, charHeroNextStarUpInfoByIdx, m_NextSkillDescArray);
				// Slot 0 descriptions fill the info labels first; OnClickSkillIcon later swaps
				// others into slot 0.
				m_CurrentHeroInfo.text = m_CurrentSkillDescArray[0];
				m_NextHeroInfo.text = m_NextSkillDescArray[0];
				// Icons come from the skill-level table, looked up by each skill's level on the
				// matching star row.
				m_CurrentSkillIconArray[0].spriteName = SingletonGO<TableMGR>.Instance.ResourceCharHeroSkillInfoData.FindFromLevel(charHeroInfoByIdx.HeroSkillLv).SkillLvIcon;
				m_CurrentSkillIconArray[1].spriteName = SingletonGO<TableMGR>.Instance.ResourceCharHeroSkillInfoData.FindFromLevel(charHeroInfoByIdx.BasicSkillLv).SkillLvIcon;
				m_CurrentSkillIconArray[2].spriteName = SingletonGO<TableMGR>.Instance.ResourceCharHeroSkillInfoData.FindFromLevel(charHeroInfoByIdx.DiceSkillLv).SkillLvIcon;
				m_NextSkillIconArray[0].spriteName = SingletonGO<TableMGR>.Instance.ResourceCharHeroSkillInfoData.FindFromLevel(charHeroNextStarUpInfoByIdx.HeroSkillLv).SkillLvIcon;
				m_NextSkillIconArray[1].spriteName = SingletonGO<TableMGR>.Instance.ResourceCharHeroSkillInfoData.FindFromLevel(charHeroNextStarUpInfoByIdx.BasicSkillLv).SkillLvIcon;
				m_NextSkillIconArray[2].spriteName = SingletonGO<TableMGR>.Instance.ResourceCharHeroSkillInfoData.FindFromLevel(charHeroNextStarUpInfoByIdx.DiceSkillLv).SkillLvIcon;
			}
		}
	}

	/// <summary>
	/// Fills skilldescarray with one text per slot: the condition string, a newline, then the
	/// action string in NGUI yellow color tags. A slot whose level is -1 instead gets a fixed table
	/// string.
	/// </summary>
	public void SetInfo(int heroidx, int heroresidx, int herolv, CCharHeroInfo charHero, string[] skilldescarray)
	{
		CCharHeroSkillInfo[] skillInfos = new CCharHeroSkillInfo[3];
		skillInfos[0] = SingletonGO<TableMGR>.Instance.CharHeroSkillInfoData.FindFromSkillIndex(charHero.Skill[0]);
		skillInfos[1] = SingletonGO<TableMGR>.Instance.CharHeroSkillInfoData.FindFromSkillIndex(charHero.BasicSkill);
		skillInfos[2] = SingletonGO<TableMGR>.Instance.CharHeroSkillInfoData.FindFromSkillIndex(charHero.DiceSkill);
		int[] skillLevelArray = new int[3];
		skillLevelArray[0] = charHero.HeroSkillLv;
		skillLevelArray[1] = charHero.BasicSkillLv;
		skillLevelArray[2] = charHero.DiceSkillLv;
		int[] skillLevels = skillLevelArray;
		// With a non-negative hero index, the basic skill's cost is computed with the given
		// herolv; otherwise the row's MInLv is used.
		if (heroidx > -1)
		{
			// Runs over as many slots as the current icon array holds, for both the current and
			// the next column; both description arrays have 3 entries.
			for (int i = 0; i < m_CurrentSkillIconArray.Length; i++)
			{
				string skillActionStr = string.Empty;
				if (i == 1)
				{
					// Slot 1 (basic skill) puts a summon cost from MaxLv and the level argument
					// into the action text; the other slots use the skill's Aparam.
					skillActionStr = $"[FFC600FF]{string.Format(SingletonGO<StrMGR>.Instance.GetString(skillInfos[i].ActionStrIdx), ComUtils.GetHeroSkillSummonMoney(skillInfos[i], charHero.MaxLv, herolv))}[-]";
				}
				else if (skillLevels[i] != -1)
				{
					skillActionStr = $"[FFC600FF]{ComUtils.StringFormat(SingletonGO<StrMGR>.Instance.GetString(skillInfos[i].ActionStrIdx), skillInfos[i].Aparam)}[-]";
				}
				if (skillLevels[i] == -1)
				{
					skilldescarray[i] = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 176);
					continue;
				}
				skilldescarray[i] = $"{SingletonGO<StrMGR>.Instance.GetString(skillInfos[i].ConditionStrIdx)}\n{skillActionStr}";
			}
			return;
		}
		// Same layout as above, except that the action text is built even for level -1; it is then
		// replaced by the fixed string.
		for (int j = 0; j < m_CurrentSkillIconArray.Length; j++)
		{
			string skillActionStr = string.Empty;
			if (j == 1)
			{
				skillActionStr = $"[FFC600FF]{string.Format(SingletonGO<StrMGR>.Instance.GetString(skillInfos[j].ActionStrIdx), ComUtils.GetHeroSkillSummonMoney(skillInfos[j], charHero.MaxLv, charHero.MInLv))}[-]";
			}
			else
			{
				skillActionStr = $"[FFC600FF]{ComUtils.StringFormat(SingletonGO<StrMGR>.Instance.GetString(skillInfos[j].ActionStrIdx), skillInfos[j].Aparam)}[-]";
			}
			if (skillLevels[j] == -1)
			{
				skilldescarray[j] = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 176);
				continue;
			}
			skilldescarray[j] = $"{SingletonGO<StrMGR>.Instance.GetString(skillInfos[j].ConditionStrIdx)}\n{skillActionStr}";
		}
	}

	/// <summary>
	/// Collects up to two materials from the next-star row, skipping any index of -1, and shows
	/// owned against needed counts. Any shortfall clears m_IsCheckMaterial.
	/// </summary>
	private void SetHeroSkillStarUpMaterial()
	{
		m_Material01.SetActive(false);
		m_Material02.SetActive(false);
		List<int> materialIdxs = new List<int>();
		List<int> materialCounts = new List<int>();
		if (m_DataUI_HeroSkill != null)
		{
			int heroIdx = m_DataUI_HeroSkill.m_HeroIdx;
			CCharHeroInfo charHeroInfoByIdx = SingletonGO<TableMGR>.Instance.GetCharHeroInfoByIdx(heroIdx);
			// At the grade limit nothing is collected, so both material objects stay hidden and
			// the grid layout is left unchanged.
			if (charHeroInfoByIdx != null && charHeroInfoByIdx.Stars < SingletonGO<TableMGR>.Instance.SystemInfoData.GetHeroGradeLimit.val)
			{
				CCharHeroInfo charHeroNextStarUpInfoByIdx = SingletonGO<TableMGR>.Instance.GetCharHeroNextStarUpInfoByIdx(charHeroInfoByIdx.charResIdx, charHeroInfoByIdx.Stars + 1);
				if (charHeroNextStarUpInfoByIdx != null)
				{
					m_StarUpPrice.text = ComUtils.GetComma(charHeroNextStarUpInfoByIdx.UpgradePrice);
					m_SkillupPrice = charHeroNextStarUpInfoByIdx.UpgradePrice;
					int upgradeOne_Idx = charHeroNextStarUpInfoByIdx.UpgradeOne_Idx;
					int upgradeOne_cnt = charHeroNextStarUpInfoByIdx.UpgradeOne_cnt;
					if (upgradeOne_Idx != -1)
					{
						m_Material01.SetActive(true);
						materialIdxs.Add(upgradeOne_Idx);
						materialCounts.Add(upgradeOne_cnt);
					}
					int upgradeTwo_Idx = charHeroNextStarUpInfoByIdx.UpgradeTwo_Idx;
					int upgradeTwo_cnt = charHeroNextStarUpInfoByIdx.UpgradeTwo_cnt;
					if (upgradeTwo_Idx != -1)
					{
						m_Material02.SetActive(true);
						materialIdxs.Add(upgradeTwo_Idx);
						materialCounts.Add(upgradeTwo_cnt);
					}
				}
			}
		}
		// Two materials get wide cells; with one material, the grid keeps its current cell width.
		switch (materialIdxs.Count)
		{
		case 2:
			m_MaterialGrid.cellWidth = 346f;
			break;
		case 3:
			m_MaterialGrid.cellWidth = 168f;
			break;
		}
		// Example: need 5 and own 3 shows "3" and "/ 5" in red and blocks the star-up; owning 5 or
		// more keeps the label colors unchanged.
		for (int i = 0; i < m_StarUpMaterialList.Count && i < materialIdxs.Count; i++)
		{
			int materialIdx = materialIdxs[i];
			int needValue = materialCounts[i];
			UILabel materialName = m_StarUpMaterialList[i].materialName;
			UITexture materialIcon = m_StarUpMaterialList[i].materialIcon;
			UILabel materialOwnValue = m_StarUpMaterialList[i].materialOwnValue;
			UILabel materialNeedValue = m_StarUpMaterialList[i].materialNeedValue;
			UISprite materialGradeBG = m_StarUpMaterialList[i].materialGradeBG;
			UISprite materialGradeLine = m_StarUpMaterialList[i].materialGradeLine;
			CAdventureItemInfo adventureItemInfoByIdx = SingletonGO<TableMGR>.Instance.GetAdventureItemInfoByIdx(materialIdx);
			if (adventureItemInfoByIdx != null)
			{
				materialName.text = SingletonGO<StrMGR>.Instance.GetString(adventureItemInfoByIdx.NameStrIdx);
			}
			CResAdventureItemInfo resAdventureItemInfoByResIdx = SingletonGO<TableMGR>.Instance.GetResAdventureItemInfoByResIdx(materialIdx);
			if (resAdventureItemInfoByResIdx != null)
			{
				materialIcon.mainTexture = ComUtils.AssetBundles.GetItemIcon<Texture>(resAdventureItemInfoByResIdx.IconSpriteName);
			}
			OwnAdventureInven ownAdventureInventory = SingletonGO<UserAccount>.Instance.m_OwnAdventureInventory;
			// Copies the slot list; the owned count comes from the first slot whose item index
			// matches, and stays 0 if none does.
			List<CUserAdventureInventory> inventorySlots = ownAdventureInventory.Slot.ConvertAll<CUserAdventureInventory>((CUserAdventureInventory item) => item);
			int ownCount = 0;
			for (int j = 0; j < inventorySlots.Count; j++)
			{
				int itemIdx = inventorySlots[j].ItemIdx;
				int itemCnt = inventorySlots[j].ItemCnt;
				if (materialIdx == itemIdx)
				{
					ownCount = itemCnt;
					break;
				}
			}
			// Background and frame sprites are named by the material's grade, converted to text
			// and lowercased.
			materialGradeBG.spriteName = "img_ooparts_back_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(adventureItemInfoByIdx.Grade).ToLower();
			materialGradeLine.spriteName = "img_ooparts_frame_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(adventureItemInfoByIdx.Grade).ToLower();
			materialNeedValue.text = $"/ {needValue.ToString()}";
			materialOwnValue.text = ownCount.ToString();
			if (ownCount < needValue)
			{
				materialNeedValue.color = new Color32(237, 28, 36, 255);
				materialOwnValue.color = new Color32(237, 28, 36, 255);
				if (m_IsCheckMaterial)
				{
					m_IsCheckMaterial = false;
				}
			}
		}
	}

	public void OnHeroSkillStarUpClick()
	{
		// Three outcomes: a missing material shows a notice, too little gold offers the gold shop,
		// otherwise a confirmation sends the request.
		if (m_IsCheckMaterial)
		{
			if (SingletonGO<UserAccount>.Instance.UserInfo.Gold < m_SkillupPrice)
			{
				// Choosing OK opens the shop on its gold category.
				UI_CommonPopup.DelOk ok = delegate
				{
					Dictionary<string, object> intentData2 = new Dictionary<string, object>
					{
						{
							"category",
							"gold"
						}
					};
					SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(AssetBundlePathes.Ui_Prefab_Lobby, "panel(lobby_ui_shop_menu_Gold)", GameCommon.m_UiCenter, intentData2);
				};
				UI_CommonPopup.DelCancel cancel = delegate
				{
				};
				string strMsg3 = string.Empty;
				strMsg3 = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 56);
				SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut(string.Empty, strMsg3, ok, cancel);
				// Each common popup is followed by this depth reset, so the top menu stays under
				// this popup.
				LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(base.RootView.GetComponent<UIPanel>().depth - 2);
			}
			else if (m_DataUI_HeroSkill != null)
			{
				int userHeroIdx = m_DataUI_HeroSkill.m_UserHeroIdx;
				// The user hero index is captured now, while the hero index is read from the
				// shared data when OK is pressed.
				UI_CommonPopup.DelOk ok2 = delegate
				{
					WebRequest.UserHeroBuildUp(userHeroIdx, m_DataUI_HeroSkill.m_HeroIdx, false, ResponseUserHeroBuildUp);
				};
				UI_CommonPopup.DelCancel cancel2 = delegate
				{
				};
				CCharHeroInfo charHeroInfoByIdx = SingletonGO<TableMGR>.Instance.GetCharHeroInfoByIdx(m_DataUI_HeroSkill.m_HeroIdx);
				CCharInfo charInfoByResIdx = SingletonGO<TableMGR>.Instance.GetCharInfoByResIdx(charHeroInfoByIdx.charResIdx);
				string strTitle = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 261);
				// The message names the character and the star count it will reach; for example, a
				// 2-star hero is shown with 3.
				string strMsg2 = "\n" + string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 265), SingletonGO<StrMGR>.Instance.GetString(charInfoByResIdx.CharNameStrIdx) + " " + string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 249), (charHeroInfoByIdx.Stars + 1).ToString()));
				SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut(strTitle, strMsg2, ok2, cancel2);
				LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(base.RootView.GetComponent<UIPanel>().depth - 2);
			}
		}
		else
		{
			UI_CommonPopup.DelOk ok3 = delegate
			{
			};
			SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 261), SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 263), ok3);
			LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(base.RootView.GetComponent<UIPanel>().depth - 2);
		}
	}

	/// <summary>
	/// A failed response changes nothing. On success the first updated hero replaces the shared
	/// data, and the view is redrawn only while the new star count is below the limit.
	/// </summary>
	private void ResponseUserHeroBuildUp(WebResponse.ResponseData response)
	{
		if (!response.Success)
		{
			return;
		}
		// Set before the reply is parsed, so an empty update list still reports a star-up on
		// close.
		m_IsCheckStarUp = true;
		WebResponseUserHeroBuildUp webResponseUserHeroBuildUp = WebResponseUserHeroBuildUp.Create(response);
		List<CharHero> updated = webResponseUserHeroBuildUp.heros.updated;
		if (updated == null || updated.Count <= 0)
		{
			return;
		}
		CCharHeroInfo charHeroInfoByIdx = SingletonGO<TableMGR>.Instance.GetCharHeroInfoByIdx(updated[0].HeroIdx);
		// Stored even when the table lookup below fails, so DestroyContents can return it.
		HeroInfo = updated[0];
		if (charHeroInfoByIdx != null)
		{
			m_DataUI_HeroSkill.m_SlotIdx = updated[0].SlotIdx;
			m_DataUI_HeroSkill.m_UserHeroIdx = updated[0].UserHeroIdx;
			m_DataUI_HeroSkill.m_ResIdx = updated[0].ResIdx;
			m_DataUI_HeroSkill.m_Used = updated[0].Used;
			m_DataUI_HeroSkill.m_HeroIdx = updated[0].HeroIdx;
			m_DataUI_HeroSkill.m_PieceCnt = updated[0].PieceCnt;
			int heroIdx = m_DataUI_HeroSkill.m_HeroIdx;
			CCharHeroInfo charHeroInfoByIdx2 = SingletonGO<TableMGR>.Instance.GetCharHeroInfoByIdx(heroIdx);
			// Clears the material flag and price so the redraw starts from a clean state; at the
			// limit the view stays in this reset state.
			ResetHeroSkillStarUp();
			if (charHeroInfoByIdx2.Stars < SingletonGO<TableMGR>.Instance.SystemInfoData.GetHeroGradeLimit.val)
			{
				SetHeroSkillStarUpInfo();
				SetHeroSkillStarUpMaterial();
			}
			Dictionary<string, object> intentData = new Dictionary<string, object>
			{
				{
					"data_UI_HeroSkillup_Result",
					m_DataUI_HeroSkill
				}
			};
			string assetPath = "hero_upgrade_popup";
			// The result popup gets the updated hero data; when it returns, CheckBuildUpCallBack
			// closes this popup.
			SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(AssetBundlePathes.Ui_Prefab_Popup, assetPath, GameCommon.m_UiCenter, intentData, CheckBuildUpCallBack);
		}
	}

	private void CheckBuildUpCallBack(Dictionary<string, object> dic)
	{
		BackButton();
	}

	/// <summary>
	/// Closes this popup only when the returned data holds both keys and the direct flag is true.
	/// </summary>
	private void CheckReturnCallBack(Dictionary<string, object> dic)
	{
		if (dic != null && dic.ContainsKey("return_adventureItem_detail_popup") && dic.ContainsKey("adventure_direct_detail_popup"))
		{
			bool isDirect = (bool)dic["adventure_direct_detail_popup"];
			if (isDirect)
			{
				OnHeroSkillStarUpPopupCloseClick();
			}
		}
	}

	/// <summary>
	/// Swaps slot idx with the featured slot 0 across icons, labels and descriptions for both
	/// columns, then shows the new slot 0 texts. For example, idx 2 moves the dice skill to slot 0
	/// and the hero skill to slot 2; idx 0 does nothing.
	/// </summary>
	public void OnClickSkillIcon(int idx)
	{
		if (idx != 0)
		{
			string currentSkillIcon = m_CurrentSkillIconArray[0].spriteName;
			string currentSkillLabel = m_CurrentSkillLabelArray[0].text;
			string currentSkillDesc = m_CurrentSkillDescArray[0];
			string nextSkillIcon = m_NextSkillIconArray[0].spriteName;
			string nextSkillLabel = m_NextSkillLabelArray[0].text;
			string nextSkillDesc = m_NextSkillDescArray[0];
			m_CurrentSkillIconArray[0].spriteName = m_CurrentSkillIconArray[idx].spriteName;
			m_CurrentSkillLabelArray[0].text = m_CurrentSkillLabelArray[idx].text;
			m_NextSkillIconArray[0].spriteName = m_NextSkillIconArray[idx].spriteName;
			m_NextSkillLabelArray[0].text = m_NextSkillLabelArray[idx].text;
			m_CurrentSkillIconArray[idx].spriteName = currentSkillIcon;
			m_CurrentSkillLabelArray[idx].text = currentSkillLabel;
			m_NextSkillIconArray[idx].spriteName = nextSkillIcon;
			m_NextSkillLabelArray[idx].text = nextSkillLabel;
			m_CurrentHeroInfo.text = m_CurrentSkillDescArray[idx];
			m_NextHeroInfo.text = m_NextSkillDescArray[idx];
			m_CurrentSkillDescArray[0] = m_CurrentSkillDescArray[idx];
			m_NextSkillDescArray[0] = m_NextSkillDescArray[idx];
			m_CurrentSkillDescArray[idx] = currentSkillDesc;
			m_NextSkillDescArray[idx] = nextSkillDesc;
		}
	}

	/// <summary>
	/// The back key closes the popup by the same path as the close button.
	/// </summary>
	protected override void BackButton()
	{
		OnHeroSkillStarUpPopupCloseClick();
	}
}
